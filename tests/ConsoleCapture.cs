using System;
using System.IO;
using System.Text;

namespace EvroTro.Tests
{
    /// <summary>Records what the app prints (dialogs, toasts, store, analytics) while it still goes to the console.</summary>
    public sealed class ConsoleCapture : TextWriter, IDisposable
    {
        private readonly TextWriter _previous = Console.Out;
        private readonly StringBuilder _text = new StringBuilder();

        public ConsoleCapture() => Console.SetOut(this);

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char value)
        {
            lock (_text) _text.Append(value);
            _previous.Write(value);
        }

        public string Text { get { lock (_text) return _text.ToString(); } }

        /// <summary>Waits until the app has printed the text (it prints from background work too).</summary>
        public async System.Threading.Tasks.Task<bool> WaitForAsync(string text, int seconds = 10)
        {
            for (var waited = 0; waited < seconds * 10 && !Text.Contains(text); waited++)
                await System.Threading.Tasks.Task.Delay(100);
            return Text.Contains(text);
        }

        protected override void Dispose(bool disposing)
        {
            Console.SetOut(_previous);
            base.Dispose(disposing);
        }
    }
}

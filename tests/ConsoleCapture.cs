using System;
using System.IO;
using System.Threading.Tasks;

namespace EvroTro.Tests
{
    /// <summary>
    /// Records what the app prints (dialogs, toasts, e-mails) while it is in use; <see cref="Dispose"/> restores the console.
    /// </summary>
    public sealed class ConsoleCapture : IDisposable
    {
        private readonly TextWriter _previous = Console.Out;
        private readonly StringWriter _text = new StringWriter();
        private readonly TextWriter _synchronized;

        public ConsoleCapture()
        {
            _synchronized = TextWriter.Synchronized(_text);
            Console.SetOut(_synchronized);
        }

        // the synchronized writer locks itself while writing; reading under the same lock sees no half-grown buffer
        public string Text { get { lock (_synchronized) return _text.ToString(); } }

        /// <summary>Waits until the app has printed <paramref name="expected"/>.</summary>
        public async Task WaitForAsync(string expected)
        {
            try
            {
                await Until(() => Text.Contains(expected), "console output containing: " + expected);
            }
            catch (TimeoutException e)
            {
                throw new TimeoutException(e.Message + Environment.NewLine + "printed:" + Environment.NewLine + Text);
            }
        }

        /// <summary>Waits until the condition holds (the app works on background threads), else fails.</summary>
        public static async Task Until(Func<bool> condition, string what = "condition", int seconds = 20)
        {
            for (var waited = 0; waited < seconds * 10; waited++)
            {
                try
                {
                    if (condition())
                    {
                        return;
                    }
                }
                catch (InvalidOperationException)
                {
                    // a list the app was just refilling on its UI thread: look again
                }
                await Task.Delay(100);
            }
            throw new TimeoutException("waited in vain for " + what);
        }

        public void Dispose() => Console.SetOut(_previous);
    }
}

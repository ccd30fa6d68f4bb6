// Stand-in for Acr.UserDialogs' platform implementation of IUserDialogs: there is no screen, so every alert, toast,
// success and error message is written to the console; Confirm, Prompt and ActionSheet print their question and
// options and read the answer from standard input (a line with the option's number or text; end of input = cancel).
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public class ConsoleUserDialogs : IUserDialogs
    {
        internal static readonly object ConsoleLock = new object();

        internal static void Write(string kind, string text)
        {
            lock (ConsoleLock)
            {
                Console.Out.WriteLine("[" + kind + "] " + text);
            }
        }

        static string Heading(string title, string message)
        {
            return string.IsNullOrEmpty(title) ? message : title + ": " + message;
        }

        // Prints the numbered options and reads the chosen one; returns its index, or -1 at end of input.
        static int Choose(string kind, string question, string[] options)
        {
            lock (ConsoleLock)
            {
                Console.Out.WriteLine("[" + kind + "] " + question);
                for (var i = 0; i < options.Length; i++)
                {
                    Console.Out.WriteLine("  " + (i + 1) + ") " + options[i]);
                }
                while (true)
                {
                    Console.Out.Write("> ");
                    Console.Out.Flush();
                    var line = Console.In.ReadLine();
                    if (line == null)
                    {
                        Console.Out.WriteLine();
                        return -1;
                    }
                    line = line.Trim();
                    if (int.TryParse(line, out var number) && number >= 1 && number <= options.Length)
                    {
                        return number - 1;
                    }
                    var index = Array.FindIndex(options, o => string.Equals(o, line, StringComparison.OrdinalIgnoreCase));
                    if (index >= 0)
                    {
                        return index;
                    }
                }
            }
        }

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            // The handle dismisses the alert, as the real one does.
            return new ConsoleProgressDialog("Alert", Heading(title, message), null, true);
        }

        /// <summary>
        /// The returned task completes as soon as the alert is printed, and cancelToken is ignored;
        /// in Acr.UserDialogs the task completes only when the user dismisses the alert.
        /// </summary>
        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            Write("Alert", Heading(title, message));
            return Task.CompletedTask;
        }

        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            var options = buttons.Concat(new[] { destructive, cancel }).Where(o => o != null).ToArray();
            var index = Choose("ActionSheet", title, options);
            return Task.FromResult(index < 0 ? cancel : options[index]);
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            var index = Choose("Confirm", Heading(title, message), new[] { okText ?? "OK", cancelText ?? "Cancel" });
            return Task.FromResult(index == 0);
        }

        public Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            lock (ConsoleLock)
            {
                Console.Out.WriteLine("[Prompt] " + Heading(title, message) + " (enter the text for " + (okText ?? "OK") + "; end of input = " + (cancelText ?? "Cancel") + ")");
                Console.Out.Write("> ");
                Console.Out.Flush();
                var line = Console.In.ReadLine();
                if (line == null)
                {
                    Console.Out.WriteLine();
                }
                return Task.FromResult(new PromptResult(line != null, line ?? string.Empty));
            }
        }

        /// <summary>
        /// onCancel and maskType are ignored here, so onCancel is never called; Acr.UserDialogs
        /// calls onCancel when the dialog's cancel button is tapped.
        /// </summary>
        public IProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            return new ConsoleProgressDialog("Progress", title, cancelText, show);
        }

        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            return new ConsoleProgressDialog("Loading", title, cancelText, show);
        }

        /// <summary>
        /// timeoutMillis is ignored and the message is printed once; Acr.UserDialogs shows it on
        /// screen for that long.
        /// </summary>
        public void ShowSuccess(string message, int timeoutMillis)
        {
            Write("Success", message);
        }

        public void ShowError(string message, int timeoutMillis)
        {
            Write("Error", message);
        }

        /// <summary>
        /// dismissTimer is ignored; Acr.UserDialogs hides the toast once it runs out.
        /// </summary>
        public void Toast(string title, TimeSpan dismissTimer)
        {
            Write("Toast", title);
        }
    }
}

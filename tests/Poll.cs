using System;
using System.Threading.Tasks;

namespace EvroTro.Tests
{
    /// <summary>Waits for what the app does on its background threads.</summary>
    internal static class Poll
    {
        /// <summary>Waits until the condition holds, else fails.</summary>
        public static async Task Until(Func<bool> condition, string what = "condition", int seconds = 30)
        {
            // seconds * 10 tries at 100 ms each: the default 30 seconds makes 300 tries.
            for (var waited = 0; waited < seconds * 10; waited++)
            {
                try
                {
                    // Exceptions other than InvalidOperationException propagate and fail the test
                    // at once.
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

        /// <summary>Waits until the app has printed <paramref name="expected"/> (a dialog, a toast), else fails showing what it printed.</summary>
        public static async Task ForOutput(AppHarness app, string expected)
        {
            try
            {
                await Until(() => app.Output.Contains(expected), "output containing: " + expected);
            }
            catch (TimeoutException e)
            {
                // A new exception with the output appended, so a failing test shows what the app
                // printed instead.
                throw new TimeoutException(e.Message + Environment.NewLine + "printed:" + Environment.NewLine + app.Output);
            }
        }
    }
}

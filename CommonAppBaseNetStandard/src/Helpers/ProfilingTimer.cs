using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CommonAppBaseNetStandard.Helpers
{
    /// <summary>
    /// Measures how long a piece of work and each of its steps take; the steps of all timers
    /// are kept in a global log that can be written to the debug output.
    /// </summary>
    public class ProfilingTimer : IDisposable
    {
        private static readonly List<string> GlobalLog = new List<string>();

        private readonly string _name;
        /// <summary>
        /// Timing starts when the timer is constructed.
        /// </summary>
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();
        /// <summary>
        /// Each step is measured from the previous step, or from the start for the first step.
        /// </summary>
        private TimeSpan _lastStepTime = TimeSpan.Zero;

        public ProfilingTimer() : this(null)
        {
        }

        public ProfilingTimer(string name)
        {
            _name = name ?? "ProfilingTimer";
        }

        public ProfilingTimer(string name, string firstStep) : this(name)
        {
            Step(firstStep);
        }

        public TimeSpan TotalDuration => _stopwatch.Elapsed;

        public void Step(string stepName)
        {
            var now = _stopwatch.Elapsed;
            // Example: steps at 120 ms and 300 ms log the second as "after 180 ms (total 300 ms)".
            Log($"{_name}: {stepName} after {(now - _lastStepTime).TotalMilliseconds:0} ms (total {now.TotalMilliseconds:0} ms)");
            _lastStepTime = now;
        }

        public void Dispose()
        {
            _stopwatch.Stop();
            // The stopwatch stops first, so TotalDuration stays fixed after disposal.
            Log($"{_name}: finished after {TotalDuration.TotalMilliseconds:0} ms");
        }

        private static void Log(string line)
        {
            // Timers on different threads share one list. It keeps growing until
            // DumpGlobalLog(true) empties it.
            lock (GlobalLog)
            {
                GlobalLog.Add(line);
            }
        }

        /// <summary>
        /// writes the steps logged so far to the debug output
        /// </summary>
        /// <param name="clearLog">if true the log is emptied afterwards</param>
        public static void DumpGlobalLog(bool clearLog)
        {
            lock (GlobalLog)
            {
                foreach (var line in GlobalLog.ToList())
                    Debug.WriteLine(line);
                if (clearLog)
                    GlobalLog.Clear();
            }
        }
    }
}

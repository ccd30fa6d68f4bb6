using System;
using CommonAppBaseNetStandard.Helpers;

namespace CommonAppBaseNetStandard.Exceptions
{
    /// <summary>
    /// reported (not thrown) when a piece of work took a slow path; carries the time it took
    /// </summary>
    public class PoorPerformanceException : Exception
    {
        public PoorPerformanceException(string message, ProfilingTimer timer) : base(message)
        {
            // timer must not be null; TimeSpan is a value, so later timing never changes TimeLost.
            TimeLost = timer.TotalDuration;
        }

        public TimeSpan TimeLost { get; }
    }
}

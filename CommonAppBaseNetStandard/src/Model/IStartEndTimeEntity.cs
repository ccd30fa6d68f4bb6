using System;

namespace CommonAppBaseNetStandard.Model
{
    /// <summary>
    /// start/end time entity as independend as possible but not divorced from the time entry business
    /// </summary>
    public interface IStartEndTimeEntity
    {                
        DateTime StartTime { get; set; }        

        /// <summary>
        /// Null marks an entry that is still running.
        /// </summary>
        DateTime? EndTime { get; set; }
    }
}

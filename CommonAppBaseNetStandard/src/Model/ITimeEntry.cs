using CommonAppBaseNetStandard.Enums;
using System;

namespace CommonAppBaseNetStandard.Model
{
    /// <summary>
    /// This is the POCO implementing the backend storable data object Timeentry. 
    /// <code>VirtualEndTime</code> and <code>Duration</code> are
    /// calculated properties and must not be stored persistently. We use a base class for all persistable business objects
    /// because of the <code>ID</code> which is in principle a synthetic key. Since all other table columns share no
    /// single inherit-able property they are defined in the different interfaces.
    /// </summary>       
    public interface ITimeEntry : ICustomFieldEntity, ISoftDeleteableEntity, IStartEndTimeEntity
    {
        /// <summary>
        /// Get-only: the value is calculated and never stored.
        /// </summary>
        TimeSpan Duration { get; }

        /// <summary>
        /// <c>StopWatch</c> if this time entry was made using a Handy-announced <c>StopWatch</c>, <c>Duration</c> if it 
        /// was entered per hand using a duration or <c>StartEnd</c> if it was entered explicitly using a start/end component
        /// </summary>
        TimeEntryType Type { get; set; }

        /// <summary>
        /// For running time entries (<code>EndTime == null</code>) the <code>VirtualEndTime</code> is 
        /// always equal to <code>DateTime.Now</code>. For complete  time entries it always equals the <code>EndTime</code>.
        /// </summary>
        DateTime VirtualEndTime { get; }

        /// <summary>
        /// This field is typically managed by the backend and only used for display purposes in the frontends. A locked 
        /// time entry cannot be altered.
        /// </summary>
        bool Locked { get; }

        bool Billable { get; set; }

        /// <summary>
        /// A plain int, whereas the API version is nullable. A missing task arrives here as 0.
        /// </summary>
        int TaskID { get; set; }

        int ProjectID { get; set; }

        String Comment { get; set; }

        int UserID { get; set; }
    }
}

/*
 * Defines the flat time entry shape exchanged with the server; ApiTimeEntry implements it, and its
 * mappers convert it to and from TimeEntry. It extends IApiCollectionEntity, so implementations
 * also carry ID and LastChangeTime.
 */
using System;

namespace CommonAppBaseNetStandard.Synchronization
{
    /// <summary>
    /// represents a SOAP/REST API entity and therefore only allows primitive data types
    /// </summary>
    public interface IApiTimeEntry : IApiCollectionEntity
    {
        Guid ClientSideID { get; set; }
        /// <summary>
        /// Stored as an int; the TimeEntryType values 0 to 2 fit it directly.
        /// </summary>
        int TypeID { get; set; }
        int UserID { get; set; }
        int ProjectID { get; set; }
        /// <summary>
        /// This is the only nullable int here, and ApiTimeEntry.ToTimeEntry turns null into 0.
        /// </summary>
        int? TaskID { get; set; }
        string Comment { get; set; }
        bool Billable { get; set; }
        bool Locked { get; set; }
        DateTime StartTime { get; set; }
        DateTime? EndTime { get; set; }
        string Custom1 { get; set; }
        string Custom2 { get; set; }
        string Custom3 { get; set; }
        string Custom4 { get; set; }
        string Custom5 { get; set; }
        string Custom6 { get; set; }
        string Custom7 { get; set; }
        string Custom8 { get; set; }
        string Custom9 { get; set; }
        string Custom10 { get; set; }
        string Custom11 { get; set; }
        string Custom12 { get; set; }
        string Custom13 { get; set; }
        string Custom14 { get; set; }
        string Custom15 { get; set; }
        double StartTimeLongitude { get; set; }
        double StartTimeLatitude { get; set; }
        double StartTimeAccuracy { get; set; }
        double EndTimeLongitude { get; set; }
        double EndTimeLatitude { get; set; }
        double EndTimeAccuracy { get; set; }
        /// <summary>
        /// These statuses are plain ints, so the explicit TimeEntryPositionTrackingStatus values
        /// such as 11 or 19 pass through unchanged.
        /// </summary>
        int StartTimePositionStatus { get; set; }
        int EndTimePositionStatus { get; set; }
        /// <summary>
        /// This is an int although the StopWatchCertificationStatus enum is backed by short, so
        /// every enum value from 0 to 5 fits.
        /// </summary>
        int StopWatchCertificationStatus { get; set; }
        string RSSTitle { get; set; }
        string RSSAuthorName { get; set; }
        string RSSSummary { get; set; }

    }
}

/*
 * Converts time entries between the local TimeEntry object and the flat ApiTimeEntry shape used
 * for synchronization. FromTimeEntry builds the API form from a local entity, and ToTimeEntry
 * builds a new TimeEntry from any IApiTimeEntry, so a record can go from local to API and back.
 * Both mappers copy the same fields one by one: identity, change time, the project, task and user
 * links, the times, type, comment, flags, the fifteen custom fields, the GPS coordinates and
 * statuses, and the certification status. Neither mapper sets RSSTitle, RSSAuthorName or
 * RSSSummary, so those stay null on objects built here.
 */
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Synchronization;
using System;
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.APIEntities
{
    /// <summary>
    /// Holds only auto-properties with no checks, so any value is kept exactly as assigned,
    /// including status codes that match no enum member.
    /// </summary>
    public class ApiTimeEntry : IApiTimeEntry
    {
        #region IApiTimeEntry
        public Guid ClientSideID { get; set; }
        public int TypeID { get; set; }
        public int UserID { get; set; }
        public int ProjectID { get; set; }
        /// <summary>
        /// This is nullable here, but ToTimeEntry turns a missing task into 0.
        /// </summary>
        public int? TaskID { get; set; }
        public string Comment { get; set; }
        public bool Billable { get; set; }
        public bool Locked { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string Custom1 { get; set; }
        public string Custom2 { get; set; }
        public string Custom3 { get; set; }
        public string Custom4 { get; set; }
        public string Custom5 { get; set; }
        public string Custom6 { get; set; }
        public string Custom7 { get; set; }
        public string Custom8 { get; set; }
        public string Custom9 { get; set; }
        public string Custom10 { get; set; }
        public string Custom11 { get; set; }
        public string Custom12 { get; set; }
        public string Custom13 { get; set; }
        public string Custom14 { get; set; }
        public string Custom15 { get; set; }
        public double StartTimeLongitude { get; set; }
        public double StartTimeLatitude { get; set; }
        public double StartTimeAccuracy { get; set; }
        public double EndTimeLongitude { get; set; }
        public double EndTimeLatitude { get; set; }
        public double EndTimeAccuracy { get; set; }
        public int StartTimePositionStatus { get; set; }
        public int EndTimePositionStatus { get; set; }
        public int StopWatchCertificationStatus { get; set; }
        public string RSSTitle { get; set; }
        public string RSSAuthorName { get; set; }
        public string RSSSummary { get; set; }

        #endregion
        #region IApiCollectionEntity
        public int ID { get; set; }
        public DateTime LastChangeTime { get; set; }
        #endregion

        #region object mapper
        /// <summary>
        /// Copies a local TimeEntry into a new ApiTimeEntry. A null entity throws
        /// NullReferenceException when its first member is read.
        /// </summary>
        public static ApiTimeEntry FromTimeEntry(TimeEntry entity)
        {
            // A missing ClientSideID becomes Guid.Empty because the API property is a non-nullable
            // Guid. For example, an entity whose ClientSideID is null yields Guid.Empty, and
            // ToTimeEntry then carries Guid.Empty back instead of null.
            var result = new ApiTimeEntry
            {
                ID = entity.ID,
                ClientSideID = entity.ClientSideID ?? Guid.Empty,
                LastChangeTime = entity.LastChangeTime,
                ProjectID = entity.ProjectID,
                TaskID = entity.TaskID,
                UserID = entity.UserID,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                TypeID = entity.TypeID,
                Comment = entity.Comment,
                Billable = entity.Billable,
                Custom1 = entity.Custom1,
                Custom2 = entity.Custom2,
                Custom3 = entity.Custom3,
                Custom4 = entity.Custom4,
                Custom5 = entity.Custom5,
                Custom6 = entity.Custom6,
                Custom7 = entity.Custom7,
                Custom8 = entity.Custom8,
                Custom9 = entity.Custom9,
                Custom10 = entity.Custom10,
                Custom11 = entity.Custom11,
                Custom12 = entity.Custom12,
                Custom13 = entity.Custom13,
                Custom14 = entity.Custom14,
                Custom15 = entity.Custom15,
                Locked = entity.Locked,
                StartTimeLatitude = entity.StartTimeLatitude,
                StartTimeLongitude = entity.StartTimeLongitude,
                StartTimeAccuracy = entity.StartTimeAccuracy,
                StartTimePositionStatus = entity.StartTimePositionStatus,
                EndTimeLatitude = entity.EndTimeLatitude,
                EndTimeLongitude = entity.EndTimeLongitude,
                EndTimeAccuracy = entity.EndTimeAccuracy,
                EndTimePositionStatus = entity.EndTimePositionStatus,
                StopWatchCertificationStatus = entity.StopWatchCertificationStatus
            };
            return result;
        }
        /// <summary>
        /// Accepts any IApiTimeEntry implementation, not only ApiTimeEntry, and always returns a
        /// new TimeEntry. A null argument throws NullReferenceException.
        /// </summary>
        public static TimeEntry ToTimeEntry(IApiTimeEntry entity)
        {
            // GetValueOrDefault maps a null TaskID to 0 and keeps other values, so TaskID 7 stays
            // 7. A null TaskID and a TaskID of 0 therefore produce the same TimeEntry.
            var result = new TimeEntry()
            {
                ID = entity.ID,
                ClientSideID = entity.ClientSideID,
                LastChangeTime = entity.LastChangeTime,
                ProjectID = entity.ProjectID,
                TaskID = entity.TaskID.GetValueOrDefault(),
                UserID = entity.UserID,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                TypeID = entity.TypeID,
                Comment = entity.Comment,
                Billable = entity.Billable,
                Custom1 = entity.Custom1,
                Custom2 = entity.Custom2,
                Custom3 = entity.Custom3,
                Custom4 = entity.Custom4,
                Custom5 = entity.Custom5,
                Custom6 = entity.Custom6,
                Custom7 = entity.Custom7,
                Custom8 = entity.Custom8,
                Custom9 = entity.Custom9,
                Custom10 = entity.Custom10,
                Custom11 = entity.Custom11,
                Custom12 = entity.Custom12,
                Custom13 = entity.Custom13,
                Custom14 = entity.Custom14,
                Custom15 = entity.Custom15,
                Locked = entity.Locked,
                StartTimeLatitude = entity.StartTimeLatitude,
                StartTimeLongitude = entity.StartTimeLongitude,
                StartTimeAccuracy = entity.StartTimeAccuracy,
                StartTimePositionStatus = entity.StartTimePositionStatus,
                EndTimeLatitude = entity.EndTimeLatitude,
                EndTimeLongitude = entity.EndTimeLongitude,
                EndTimeAccuracy = entity.EndTimeAccuracy,
                EndTimePositionStatus = entity.EndTimePositionStatus,
                StopWatchCertificationStatus = entity.StopWatchCertificationStatus
            };
            return result;
        }
        #endregion
    }
}

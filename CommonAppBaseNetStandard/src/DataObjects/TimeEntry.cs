/*
 * A time entry row: project, task and user references, start and optional end time, type, comment,
 * flags, fifteen custom text fields, and the position and status values recorded at start and end.
 * Members marked [Ignore] are computed and not stored as columns: VirtualEndTime treats an entry
 * without an end as ending now, Duration follows from it, DepartmentID comes from the loaded User,
 * and AllowsInsertingBreaks combines type, duration and lock state.
 */
using System;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Interfaces;
using CommonAppBaseNetStandard.Model;
using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CommonAppBaseNetStandard.DataObjects
{
	public class TimeEntry : AbstractDataObject, ITimeEntry, IHideableTimeEntry
	{
		[Indexed(Unique = false)]
		public Guid? ClientSideID { get; set; }

		[ForeignKey(typeof(Project))]
		public int ProjectID { get; set; }

		/// <summary>
		/// 0 if no task is assigned (the server may send null)
		/// </summary>
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int TaskID { get; set; }

		[ForeignKey(typeof(User))]
		public int UserID { get; set; }

		[Indexed(Unique = false)]
		public DateTime StartTime { get; set; }
		public DateTime? EndTime { get; set; }

		public TimeEntryType Type { get; set; }

		/// <summary>
		/// Reads and writes Type as its integer value; the setter casts any int, including one that
		/// no TimeEntryType member has.
		/// </summary>
		[Ignore]
		public int TypeID
		{
			get { return (int)Type; }
			set { Type = (TimeEntryType)value; }
		}

		[MaxLength(4000)]
		public string Comment { get; set; }
		public bool Billable { get; set; }
		public bool Locked { get; set; }
		public bool Deleted { get; set; }

		[MaxLength(50)] public string Custom1 { get; set; }
		[MaxLength(50)] public string Custom2 { get; set; }
		[MaxLength(50)] public string Custom3 { get; set; }
		[MaxLength(50)] public string Custom4 { get; set; }
		[MaxLength(50)] public string Custom5 { get; set; }
		[MaxLength(50)] public string Custom6 { get; set; }
		[MaxLength(50)] public string Custom7 { get; set; }
		[MaxLength(50)] public string Custom8 { get; set; }
		[MaxLength(50)] public string Custom9 { get; set; }
		[MaxLength(50)] public string Custom10 { get; set; }
		[MaxLength(50)] public string Custom11 { get; set; }
		[MaxLength(50)] public string Custom12 { get; set; }
		[MaxLength(50)] public string Custom13 { get; set; }
		[MaxLength(50)] public string Custom14 { get; set; }
		[MaxLength(50)] public string Custom15 { get; set; }

		public double StartTimeLatitude { get; set; }
		public double StartTimeLongitude { get; set; }
		public double StartTimeAccuracy { get; set; }
		public double EndTimeLatitude { get; set; }
		public double EndTimeLongitude { get; set; }
		public double EndTimeAccuracy { get; set; }
		public int StartTimePositionStatus { get; set; }
		public int EndTimePositionStatus { get; set; }
		public int StopWatchCertificationStatus { get; set; }

		[Ignore]
		public DateTime VirtualEndTime => EndTime ?? DateTimeProvider.Now;

		/// <summary>
		/// For a running entry started at 9:00 with now at 10:30, Duration is 1 h 30 min, and it
		/// grows with each read.
		/// </summary>
		[Ignore]
		public TimeSpan Duration => VirtualEndTime - StartTime;

		[ManyToOne(nameof(ProjectID))]
		public Project Project { get; set; }

		[ManyToOne(nameof(TaskID))]
		public Task Task { get; set; }

		[ManyToOne(nameof(UserID))]
		public User User { get; set; }

		/// <summary>
		/// Null when User has not been loaded or has no department.
		/// </summary>
		[Ignore]
		public int? DepartmentID => User?.DepartmentID;

		/// <summary>
		/// the conditions of TimeEntriesEntityService.InsertBreak that depend on the entry alone
		/// </summary>
		[Ignore]
		public bool AllowsInsertingBreaks => Type != TimeEntryType.Duration && Duration < TimeSpan.FromHours(24) && !Locked;
	}
}

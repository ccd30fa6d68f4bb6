/*
 * Validates a TimeEntry with FluentValidation: the constructor registers every rule once, and the
 * injected services are captured in lambdas that FluentValidation runs on each Validate call.
 * Account settings are fetched again through preferencesService.Load() inside each predicate or
 * condition, so every check sees the settings current at validation time rather than at
 * construction. The repository is read for duplicate detection and to compare an existing entry
 * against its stored copy. Custom field rules pass their error text to the message factories
 * through static properties, which the Must predicate writes and the matching WithMessage lambda
 * then reads. Rules cover the booking deadline, clock and permission settings, comments, custom
 * fields, required IDs, time ordering, and consistency of the GPS columns.
 */
using System;

using CommonAppBaseNetStandard.BusinessLayer;
using Xamarin.Forms;
using FluentValidation;

using System.Linq;


using CommonAppBaseNetStandard.Model;

using CommonAppBaseNetStandard.Validation;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Exceptions;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Synchronization.DataConverters;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.Model;

namespace CommonAppBaseNetStandard.Validation
{
	/// <summary>
	/// Also exposed as IEntityValidator&lt;TimeEntry&gt;, so callers can use it through that
	/// interface as well as through FluentValidation's own API.
	/// </summary>
	public class TimeEntryValidator : AbstractValidator<TimeEntry>, IEntityValidator<TimeEntry>
	{
		/// <summary>
		/// Holds the last error text from the Custom1 description's Validate call. It is static, so
		/// it is shared by every validator instance and keeps the value from whichever validation
		/// wrote it last. The same holds for each CustomFieldNErrorMessage property below.
		/// </summary>
		public static string CustomField1ErrorMessage
		{ set; get; }

		public static string CustomField2ErrorMessage
		{ set; get; }

		public static string CustomField3ErrorMessage
		{ set; get; }

		public static string CustomField4ErrorMessage
		{ set; get; }

		public static string CustomField5ErrorMessage
		{ set; get; }

		public static string CustomField6ErrorMessage
		{ set; get; }

		public static string CustomField7ErrorMessage
		{ set; get; }

		public static string CustomField8ErrorMessage
		{ set; get; }

		public static string CustomField9ErrorMessage
		{ set; get; }

		public static string CustomField10ErrorMessage
		{ set; get; }

		public static string CustomField11ErrorMessage
		{ set; get; }

		public static string CustomField12ErrorMessage
		{ set; get; }

		public static string CustomField13ErrorMessage
		{ set; get; }

		public static string CustomField14ErrorMessage
		{ set; get; }

		public static string CustomField15ErrorMessage
		{ set; get; }

		/// <summary>
		/// Rules are only registered here and nothing is validated yet. The one exception is the
		/// AppKind check, which decides once, at construction, whether the cached-day rule exists
		/// at all.
		/// </summary>
		public TimeEntryValidator(IBookingDeadlineService bookingDeadlineService, IAccountSettingsService<AccountSetting> preferencesService, IRepository<TimeEntry> timeEntriesRepository, IClientSpecificParameters clientSpecificParameters)
		{
			// The rule is attached to ClientSideID but inspects the whole entry. It fails when the
			// repository finds any duplicate of this entry.
			RuleFor(t => t.ClientSideID)
				.Must((TimeEntry timeEntry, Guid? clientSideID) => !timeEntriesRepository.FindDuplicates(timeEntry).Any()).WithMessage("Duplicate ClientSideID!");

			// Passes when no extrapolated deadline exists or the start is on or after it. The two
			// When calls must both hold. Stopwatch entries are excluded by TypeID. The second
			// condition applies the rule to new entries (ID 0), or to existing entries whose
			// stored copy, loaded by ID, is not a stopwatch entry. The message reads .Value on the
			// deadline. That point is reached only on failure, and the predicate can fail only
			// when a deadline is set. For existing entries the message appends a second sentence
			// about editing.
			RuleFor(t => t.StartTime)
				.Must((timeEntry, startTime) =>
					bookingDeadlineService.ExtrapolatedBookingDeadline == null || timeEntry.StartTime >= bookingDeadlineService.ExtrapolatedBookingDeadline
				)
				.When(p => p.TypeID != (int)TimeEntryType.StopWatch)
				.When(timeEntry => timeEntry.ID == 0 || (timeEntry.TypeID == (int)TimeEntryType.StopWatch && !preferencesService.Load().UseOfflineStopWatch) || timeEntriesRepository.Load(timeEntry.ID).Type != TimeEntryType.StopWatch)
				.WithMessage(t => string.Format(Localized.Time.Die_Startzeit_des_Zeiteintrags_liegt_vor_dem_Buchungsschluss_ + (t.ID != 0 ? PortableResources.This_time_entry_can_only_be_modified_or_deleted_by_an_administrator_via_the_EvroTro_Website_ : ""), bookingDeadlineService.ExtrapolatedBookingDeadline.Value.ToCalendarDateString()));

			// Registered only for app kinds other than Terminal. Entries not yet on the server
			// must start strictly after the earliest cached day. A start exactly equal to that
			// value fails.
			if (clientSpecificParameters.AppKind != PortableResources.Terminal)
				RuleFor(t => t.StartTime)
					.Must((timeEntry, startTime) => startTime > preferencesService.Load().EarliestDayWithCachedTimeEntries)
					.When(t => !t.ExistsOnServer)
					.WithMessage((timeEntry, startTime) => string.Format(PortableResources.This_app_cannot_display__create_or_edit_time_entries_for_this_day_since_it_is_too_far_in_the_past__The_earliest_day_currently_allowed_is__0_D_, preferencesService.Load().EarliestDayWithCachedTimeEntries));

			// A whole-entry rule that ignores the entry itself. It fails only when the settings
			// record a clock mismatch with the server and GPS tracking is not Disabled. Either
			// condition being false lets it pass.
			RuleFor(t => t)
				.Must(t =>
				{
					var settings = preferencesService.Load();
					return !settings.ClientSideTimeWasDifferentFromServer || settings.GPSTrackingMode == GPSTrackingModes.Disabled;
				})
				.WithMessage(t => PortableResources.The_system_clock_on_your_device_differs_from_the_EvroTro_server_);

			// ForbiddenTimeEntryTypes is a bitmask: bit n set forbids the TimeEntryType whose
			// integer value is n.
			RuleFor(t => t.Type)
				.Must((TimeEntry timeEntry, TimeEntryType type) => {
					var forbiddenTimeEntryType = preferencesService.Load().ForbiddenTimeEntryTypes;
					// An entry whose stopwatch certification period was exceeded is checked as a
					// stopwatch entry, whatever its own Type is.
					var enumType = (int)(timeEntry.StopWatchCertificationStatus == (int)StopwatchCertificationStatus.CertificationPeriodExceeded ? TimeEntryType.StopWatch : type);
					// Worked case: if the checked type's value were 2, the bit is 1 << 2 = 4. A
					// mask of 6 gives 4 & 6 = 4, which is non-zero, so the rule fails. A mask of 3
					// gives 0, so it passes.
					return ((1 << enumType) & forbiddenTimeEntryType) == 0;
				})
				.When(t => (preferencesService.Load().ForbiddenTimeEntryTypes & ((1 << (int)TimeEntryType.StartEnd) + (1 << (int)TimeEntryType.Duration))) > 0)
				.When(t => preferencesService.Load().AccessRights != AccessorRoles.CompanyAdmin)
				.WithMessage((timeentry, timeentryType) => {
					// A mask of exactly the StartEnd and Duration bits, with nothing else set,
					// gets the single stopwatch-only message instead of the per-type ones.
					if(preferencesService.Load().ForbiddenTimeEntryTypes == (1 << (int)TimeEntryType.StartEnd) + (1 << (int)TimeEntryType.Duration))
						return PortableResources.You_are_only_allowed_to_create_stopwatch_time_entries_;
					// The message is chosen from the entry's own Type, not from the substituted
					// type used in the predicate.
					switch(timeentry.Type)
					{
						case TimeEntryType.StartEnd:
							return PortableResources.You_are_not_allowed_to_create_time_entries_with_explicit_start_and_end_times_;
	
						case TimeEntryType.Duration:
							return PortableResources.You_are_not_allowed_to_create_time_entries_without_explicit_start_and_end_times_;
	
						case TimeEntryType.StopWatch:
							return PortableResources.You_are_not_allowed_to_create_time_entries_with_the_stop_watch_;
	
						default:
							// The message factory runs only when the rule fails. A type outside
							// the three cases throws here, out of the Validate call, instead of
							// producing a validation error.
							throw new Exception(string.Format("Unexpected time entry type: {0}", timeentry.Type));
					}
				});

			// Locks the start time of existing entries to the stored value. All four conditions
			// must hold: offline stopwatch is enabled, the entry has an ID, the mask is exactly
			// the stopwatch-only combination, and the user is not a company admin.
			RuleFor(t => t.StartTime)
				.Must((timeEntry, startTime) => timeEntriesRepository.Load(timeEntry.ID).StartTime == startTime)
				.When(t => preferencesService.Load().UseOfflineStopWatch)
				.When(t => t.ID != 0)
				.When(t => preferencesService.Load().ForbiddenTimeEntryTypes == ((1 << (int)TimeEntryType.StartEnd) + (1 << (int)TimeEntryType.Duration)))
				.When(t => preferencesService.Load().AccessRights != AccessorRoles.CompanyAdmin)
				.WithMessage(PortableResources.You_are_not_authorized_to_alter_the_start_time_of_any_time_entries_);

			// A null comment passes. The limit is read from settings on each run, and a length
			// equal to the limit is allowed.
			RuleFor(t => t.Comment)
				.Must(comment => comment == null || comment.Length <= preferencesService.Load().MaxTimeEntryCommentSize)
				.WithMessage(x => string.Format(Localized.Time.Der_Kommentar_darf_hoechstens__0__Zeichen_lang_sein_, preferencesService.Load().MaxTimeEntryCommentSize));

			// Only enforced when settings make comments mandatory. The check relies on the
			// IsNothing extension rather than a plain null test.
			RuleFor(t => t.Comment)
				.Must(t => !t.IsNothing())
				.When(t => preferencesService.Load().CommentsAreMandatory)
				.WithMessage(x => PortableResources.Please_enter_a_comment_);

			// If settings have no CustomFields description, any value passes. Otherwise the
			// TimeEntry1 description decides, and its error text goes to the static property. On
			// failure FluentValidation calls the message lambda after this predicate, so the
			// lambda reads the text written by this run.
			RuleFor(t => t.Custom1)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry1.Validate(customFieldValue, true, ref errorMessage);
						CustomField1ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField1ErrorMessage);

			// Same pattern as Custom1, each field using its own description and its own static
			// message property.
			RuleFor(t => t.Custom2)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry2.Validate(customFieldValue, true, ref errorMessage);
						CustomField2ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField2ErrorMessage);
			
			RuleFor(t => t.Custom3)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry3.Validate(customFieldValue, true, ref errorMessage);
						CustomField3ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField3ErrorMessage);
			
			RuleFor(t => t.Custom4)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry4.Validate(customFieldValue, true, ref errorMessage);
						CustomField4ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField4ErrorMessage);

			RuleFor(t => t.Custom5)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry5.Validate(customFieldValue, true, ref errorMessage);
						CustomField5ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField5ErrorMessage);
			
			RuleFor(t => t.Custom6)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry6.Validate(customFieldValue, true, ref errorMessage);
						CustomField6ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField6ErrorMessage);
			
			RuleFor(t => t.Custom7)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry7.Validate(customFieldValue, true, ref errorMessage);
						CustomField7ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField7ErrorMessage);
			
			RuleFor(t => t.Custom8)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry8.Validate(customFieldValue, true, ref errorMessage);
						CustomField8ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField8ErrorMessage);
			
			RuleFor(t => t.Custom9)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry9.Validate(customFieldValue, true, ref errorMessage);
						CustomField9ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField9ErrorMessage);
			
			RuleFor(t => t.Custom10)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry10.Validate(customFieldValue, true, ref errorMessage);
						CustomField10ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField10ErrorMessage);
			
			RuleFor(t => t.Custom11)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry11.Validate(customFieldValue, true, ref errorMessage);
						CustomField11ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField11ErrorMessage);
			
			RuleFor(t => t.Custom12)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry12.Validate(customFieldValue, true, ref errorMessage);
						CustomField12ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField12ErrorMessage);
			
			RuleFor(t => t.Custom13)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry13.Validate(customFieldValue, true, ref errorMessage);
						CustomField13ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField13ErrorMessage);
			
			RuleFor(t => t.Custom14)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry14.Validate(customFieldValue, true, ref errorMessage);
						CustomField14ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField14ErrorMessage);
			
			RuleFor(t => t.Custom15)
				.Must((TimeEntry timeEntry, string customFieldValue) =>
				{
					var clientSideCustomFieldDescriptions = preferencesService.Load().CustomFields;
					if(clientSideCustomFieldDescriptions != null)
					{
						string errorMessage = null;
						var isValid = clientSideCustomFieldDescriptions.TimeEntry15.Validate(customFieldValue, true, ref errorMessage);
						CustomField15ErrorMessage = errorMessage;
						return isValid;
					}
					return true;
				})
				.WithMessage(x => CustomField15ErrorMessage);
			
			// A zero ID fails. The project, task and user must each be set to a non-zero ID.
			RuleFor(t => t.ProjectID)
				.NotEqual(0)
				.WithMessage(x => Localized.Admin.Bitte_waehlen_Sie_ein_Projekt);

			RuleFor(t => t.TaskID)
				.NotEqual(0)
				.WithMessage(x => Localized.Time.Bitte_waehlen_Sie_eine_Taetigkeit);

			RuleFor(t => t.UserID)
				.NotEqual(0)
				.WithMessage(x => Localized.Admin.Bitte_waehlen_Sie_mindestens_einen_Mitarbeiter_aus_);

			// Comments longer than 4000 characters fail with FluentValidation's default length
			// message. WithMessage attaches only to the Must that follows it. That Must rejects
			// any '<' or '>' once the comment is not nothing.
			RuleFor(p => p.Comment)
				.Length(0, 4000)
				.Must(s => s.IsNothing() || (!s.Contains("<") && !s.Contains(">")))
				.WithMessage(x => Localized.Time.Der_Kommentar_darf_keine_spitzen_Klammern_enthalten);

			// When start and end fall on different days, only the dates are compared. Example: a
			// start of 23:00 on day D with a VirtualEndTime of 01:00 on day D+1 passes, because D
			// <= D+1.
			RuleFor(p => p.StartTime.Date).LessThanOrEqualTo(p => p.VirtualEndTime.Date)
				.When(p => p.Type != TimeEntryType.StopWatch && p.EndTime != null && p.StartTime.Date != p.EndTime.Value.Date)
				.WithMessage(x => Localized.Reports.Das_Startdatum_liegt_nicht_vor_dem_Enddatum_);

			// On the same day the full times are compared. Example: a start of 10:00 and a
			// VirtualEndTime of 09:00 fails. Equal times pass.
			RuleFor(p => p.StartTime).LessThanOrEqualTo(p => p.VirtualEndTime)
				.When(p => p.Type != TimeEntryType.StopWatch && p.EndTime != null && p.StartTime.Date == p.EndTime.Value.Date)
				.WithMessage(x => Localized.Time.Die_Startzeit_muss_vor_der_Endzeit_liegen_);

			// Stopwatch starts are checked against DateTimeProvider.Now, read at validation time.
			RuleFor(p => p.StartTime).LessThanOrEqualTo(p => DateTimeProvider.Now)
				.When(p => p.Type == TimeEntryType.StopWatch)
				.WithMessage(x => Localized.Time.Die_Startzeit_von_Stoppuhrzeiteintraegen_darf_nicht_in_der_Zukunft_liegen_);

			// A fixed lower bound applied to every entry type.
			RuleFor(p => p.StartTime).GreaterThanOrEqualTo(p => new DateTime(2008, 1, 1))
				.WithMessage(x => Localized.Time.Die_Startzeit_darf_nicht_vor_der_Jahr_2008_liegen_);

			// Together with the next rule, this splits on type: non-stopwatch entries need an
			// EndTime, and stopwatch entries must have none.
			RuleFor(p => p.EndTime)
				.NotNull()
				.When(p => p.Type != TimeEntryType.StopWatch)
				.WithMessage(x => Localized.Time.Endzeitpunkt_fehlt);

			// No custom message is set, so FluentValidation's default null message is used.
			RuleFor(p => p.EndTime)
				.Null()
				.When(p => p.Type == TimeEntryType.StopWatch);

			// Each of the fifteen custom fields is capped at 50 characters with the default
			// message. Null values pass the length check.
			RuleFor(p => p.Custom1).Length(0, 50);
			RuleFor(p => p.Custom2).Length(0, 50);
			RuleFor(p => p.Custom3).Length(0, 50);
			RuleFor(p => p.Custom4).Length(0, 50);
			RuleFor(p => p.Custom5).Length(0, 50);
			RuleFor(p => p.Custom6).Length(0, 50);
			RuleFor(p => p.Custom7).Length(0, 50);
			RuleFor(p => p.Custom8).Length(0, 50);
			RuleFor(p => p.Custom9).Length(0, 50);
			RuleFor(p => p.Custom10).Length(0, 50);
			RuleFor(p => p.Custom11).Length(0, 50);
			RuleFor(p => p.Custom12).Length(0, 50);
			RuleFor(p => p.Custom13).Length(0, 50);
			RuleFor(p => p.Custom14).Length(0, 50);
			RuleFor(p => p.Custom15).Length(0, 50);

			// Assert consistency of the GPS-related columns
			RuleFor(p => p.StartTimeLatitude).NotEqual(0)
				.When(p => (CoordinatesStatus)p.StartTimePositionStatus == CoordinatesStatus.Determined ||
					(CoordinatesStatus)p.StartTimePositionStatus == CoordinatesStatus.TimedOut ||
					(CoordinatesStatus)p.StartTimePositionStatus == CoordinatesStatus.StaleUsingIncorrectLocationMethod);

			// Same status set as the latitude rule: a position counted as obtained must carry a
			// non-zero longitude.
			RuleFor(p => p.StartTimeLongitude).NotEqual(0)
				.When(p => (CoordinatesStatus)p.StartTimePositionStatus == CoordinatesStatus.Determined ||
					(CoordinatesStatus)p.StartTimePositionStatus == CoordinatesStatus.TimedOut ||
					(CoordinatesStatus)p.StartTimePositionStatus == CoordinatesStatus.StaleUsingIncorrectLocationMethod);

			// A zero accuracy is rejected for the same three statuses.
			RuleFor(p => p.StartTimeAccuracy).NotEqual(0)
				.When(p => (CoordinatesStatus)p.StartTimePositionStatus == CoordinatesStatus.Determined ||
					(CoordinatesStatus)p.StartTimePositionStatus == CoordinatesStatus.TimedOut ||
					(CoordinatesStatus)p.StartTimePositionStatus == CoordinatesStatus.StaleUsingIncorrectLocationMethod);

			// For any other status, latitude, longitude and accuracy must all be exactly zero.
			// With the three rules above, the start position is either fully filled or fully zero.
			RuleFor(p => p.StartTimeLatitude).Equal(0)
				.When(p => (p.StartTimePositionStatus != (int)CoordinatesStatus.Determined &&
					p.StartTimePositionStatus != (int)CoordinatesStatus.TimedOut &&
					p.StartTimePositionStatus != (int)CoordinatesStatus.StaleUsingIncorrectLocationMethod));

			RuleFor(p => p.StartTimeLongitude).Equal(0)
				.When(p => (p.StartTimePositionStatus != (int)CoordinatesStatus.Determined &&
					p.StartTimePositionStatus != (int)CoordinatesStatus.TimedOut &&
					p.StartTimePositionStatus != (int)CoordinatesStatus.StaleUsingIncorrectLocationMethod));

			RuleFor(p => p.StartTimeAccuracy).Equal(0)
				.When(p => (p.StartTimePositionStatus != (int)CoordinatesStatus.Determined &&
					p.StartTimePositionStatus != (int)CoordinatesStatus.TimedOut &&
					p.StartTimePositionStatus != (int)CoordinatesStatus.StaleUsingIncorrectLocationMethod));

			// For the end position, only EndTimeAccuracy is constrained, and only to be non-null,
			// when the end status is one of the same three values.
			RuleFor(p => p.EndTimeAccuracy).NotNull()
				.When(p => (CoordinatesStatus)p.EndTimePositionStatus == CoordinatesStatus.Determined ||
					(CoordinatesStatus)p.EndTimePositionStatus == CoordinatesStatus.TimedOut ||
					(CoordinatesStatus)p.EndTimePositionStatus == CoordinatesStatus.StaleUsingIncorrectLocationMethod);
		}
	}
}

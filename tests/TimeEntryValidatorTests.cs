/*
 * Calls the time-entry validator directly. Each test builds a valid entry, changes the entry or
 * the account settings, and looks for a given message among the errors. xUnit creates a new
 * instance for each test, so InitializeAsync and DisposeAsync give each test its own started
 * harness.
 */
using System;
using System.Linq;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.PortableLocalized;
using Xunit;

namespace EvroTro.Tests
{
    public class TimeEntryValidatorTests : IAsyncLifetime
    {
        private AppHarness _app;

        public async Task InitializeAsync() => _app = await AppHarness.StartAsync();

        public async Task DisposeAsync() => await _app.DisposeAsync();

        // a new start/end entry of yesterday 9:00-10:00, valid under the default settings
        private static TimeEntry Entry() => new TimeEntry
        {
            ProjectID = 1, TaskID = 1, UserID = 1, Type = TimeEntryType.StartEnd,
            StartTime = DateTime.Today.AddDays(-1).AddHours(9), EndTime = DateTime.Today.AddDays(-1).AddHours(10)
        };

        /// <summary>
        /// Each call first sets the history size to 30 days and then applies the caller's change,
        /// so that change can still override it. Only the error messages are returned.
        /// </summary>
        private string[] Errors(TimeEntry entry, Action<AccountSetting> settings)
        {
            AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s => { s.TimeEntryHistorySizeDays = 30; settings(s); });
            return AppHarness.Get<IEntityValidator<TimeEntry>>().Validate(entry).Errors.Select(e => e.ErrorMessage).ToArray();
        }

        [Fact]
        public void RefusesAnEndTimeBeforeTheStartTime()
        {
            var entry = Entry();
            // The unchanged entry yields no errors, so the later error can only come from the
            // changed end time.
            Assert.Empty(Errors(entry, s => { }));
            // With a 9:00 start, the end becomes 8:30.
            entry.EndTime = entry.StartTime.AddMinutes(-30);
            Assert.Contains(Time.Die_Startzeit_muss_vor_der_Endzeit_liegen_, Errors(entry, s => { }));
        }

        [Fact]
        public void RefusesAMissingCommentWhenCommentsAreMandatory()
        {
            Assert.Contains(PortableResources.Please_enter_a_comment_, Errors(Entry(), s => s.CommentsAreMandatory = true));
        }

        [Fact]
        public void RefusesAForbiddenTimeEntryType()
        {
            // ForbiddenTimeEntryTypes is a bit mask in which each type's bit is 1 shifted left by
            // its enum value.
            var errors = Errors(Entry(), s => s.ForbiddenTimeEntryTypes = 1 << (int)TimeEntryType.StartEnd);
            Assert.Contains(PortableResources.You_are_not_allowed_to_create_time_entries_with_explicit_start_and_end_times_, errors);
        }
    }
}

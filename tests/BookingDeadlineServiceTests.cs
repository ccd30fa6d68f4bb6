/*
 * Checks the extrapolated booking deadline for each deadline policy against a frozen clock.
 * InitializeAsync swaps the process-wide clock provider before the harness starts, and
 * DisposeAsync stops the harness before putting the saved system clock back. Each theory row
 * writes a policy and two dates into the account settings, then reads the deadline back from the
 * booking deadline service.
 */
using System;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using Xunit;

namespace EvroTro.Tests
{
    public class BookingDeadlineServiceTests : IAsyncLifetime
    {
        private AppHarness _app;
        /// <summary>
        /// Captured when the class is constructed, before InitializeAsync replaces the static
        /// provider. This lets DisposeAsync restore the real clock, which would otherwise stay
        /// fixed for every later test in the process.
        /// </summary>
        private readonly INativeDateTimeProvider _systemClock = DateTimeProvider.NativeDateTimeProvider;

        private class FixedClock : INativeDateTimeProvider
        {
            /// <summary>
            /// Every now-relative result in the theory rows is measured from this instant.
            /// </summary>
            public DateTime Now => new DateTime(2024, 5, 15, 14, 0, 0); // a Wednesday
            public string DiagnosticInfo => "fixed";
        }

        public async Task InitializeAsync()
        {
            // Set before StartAsync so that everything the harness starts sees the fixed time from
            // its first read.
            DateTimeProvider.NativeDateTimeProvider = new FixedClock();
            _app = await AppHarness.StartAsync();
        }

        public async Task DisposeAsync()
        {
            await _app.DisposeAsync();
            DateTimeProvider.NativeDateTimeProvider = _systemClock;
        }

        [Theory]
        [InlineData(BookingDeadlinePolicies.NoBookingDeadline, null)]
        [InlineData(BookingDeadlinePolicies.FixedBookingDeadline, "2024-05-01")]
        [InlineData(BookingDeadlinePolicies.FloatingBookingDeadline, "2024-05-06")] // 5 days after sync on the 10th: deadline moved on by 5 days
        [InlineData(BookingDeadlinePolicies.WeeklyBookingDeadline, "2024-05-13")]   // Monday of the week
        public void ExtrapolatesTheDeadlineOfEachType(BookingDeadlinePolicies type, string expected)
        {
            var settings = AppHarness.Get<IAccountSettingsService<AccountSetting>>();
            settings.Update(s =>
            {
                s.BookingDeadlineType = type;
                s.BookingDeadlineAtLastSynchronizationTime = new DateTime(2024, 5, 1);
                s.LastClientSideSynchronizationTime = new DateTime(2024, 5, 10, 8, 0, 0);
            });

            var deadline = AppHarness.Get<IBookingDeadlineService>().ExtrapolatedBookingDeadline;

            // A null string in a row stands for no deadline at all; any other row is parsed to
            // midnight of that date and compared with the nullable result.
            Assert.Equal(expected == null ? (DateTime?)null : DateTime.Parse(expected), deadline);
        }
    }
}

using System;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using Xunit;

namespace EvroTro.Tests
{
    [Collection("data layer")]
    public class BookingDeadlineServiceTests : IDisposable
    {
        private readonly DataLayerContainer _di = new DataLayerContainer();
        private readonly INativeDateTimeProvider _systemClock = DateTimeProvider.NativeDateTimeProvider;

        private class FixedClock : INativeDateTimeProvider
        {
            public DateTime Now => new DateTime(2024, 5, 15, 14, 0, 0); // a Wednesday
            public string DiagnosticInfo => "fixed";
        }

        public BookingDeadlineServiceTests() => DateTimeProvider.NativeDateTimeProvider = new FixedClock();

        public void Dispose()
        {
            DateTimeProvider.NativeDateTimeProvider = _systemClock;
            _di.Dispose();
        }

        [Theory]
        [InlineData(BookingDeadlinePolicies.NoBookingDeadline, null)]
        [InlineData(BookingDeadlinePolicies.FixedBookingDeadline, "2024-05-01")]
        [InlineData(BookingDeadlinePolicies.FloatingBookingDeadline, "2024-05-06")] // 5 days after sync on the 10th: deadline moved on by 5 days
        [InlineData(BookingDeadlinePolicies.WeeklyBookingDeadline, "2024-05-13")]   // Monday of the week
        public void ExtrapolatesTheDeadlineOfEachType(BookingDeadlinePolicies type, string expected)
        {
            var settings = _di.Get<IAccountSettingsService<AccountSetting>>();
            settings.Update(s =>
            {
                s.BookingDeadlineType = type;
                s.BookingDeadlineAtLastSynchronizationTime = new DateTime(2024, 5, 1);
                s.LastClientSideSynchronizationTime = new DateTime(2024, 5, 10, 8, 0, 0);
            });

            var deadline = _di.Get<IBookingDeadlineService>().ExtrapolatedBookingDeadline;

            Assert.Equal(expected == null ? (DateTime?)null : DateTime.Parse(expected), deadline);
        }
    }
}

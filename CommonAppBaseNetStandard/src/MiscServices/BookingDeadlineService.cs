/*
 * Works out the account's current booking deadline from the stored account settings and tells
 * whether a time entry starts before it. The BookingDeadlineType policy picks the calculation, and
 * the result is cached for about five seconds. This keeps frequent checks from reloading settings
 * on every call.
 */
using System;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Model;
using SimpleInjector;

namespace CommonAppBaseNetStandard.MiscServices
{
    public class BookingDeadlineService : IBookingDeadlineService
    {
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;

        public BookingDeadlineService(IAccountSettingsService<AccountSetting> accountSettingsService)
        {
            _accountSettingsService = accountSettingsService;
        }

        /// <summary>
        /// Last computed deadline; null means no deadline applies.
        /// </summary>
        private DateTime? _cachedExtrapolatedBookingDeadline;
        /// <summary>
        /// Starts as default(DateTime), so the first read always finds the cache older than five
        /// seconds and loads settings.
        /// </summary>
        private DateTime _cachedExtrapolatedBookingDeadlineCacheTime;

        public Nullable<DateTime> ExtrapolatedBookingDeadline
        {
            get
            {
                // Recompute only when more than five seconds have passed since the last refresh;
                // otherwise the cached value is returned as is.
                if ((DateTimeProvider.Now - _cachedExtrapolatedBookingDeadlineCacheTime).TotalSeconds > 5)
                {
                    var settings = _accountSettingsService.Load();
                    switch (settings.BookingDeadlineType)
                    {
                        case BookingDeadlinePolicies.WeeklyBookingDeadline:
                            _cachedExtrapolatedBookingDeadline = DateTimeProvider.Today.StartOfWeekDate();
                            break;
                        case BookingDeadlinePolicies.FloatingBookingDeadline:
                            // Floating deadlines move forward by the whole days since the last
                            // sync. For example, a deadline of 3 June with the last sync on 5 June
                            // and today 8 June gives a 3-day diff, so the new deadline is 6 June.
                            var diff = DateTimeProvider.Today - settings.LastClientSideSynchronizationTime.Date;
                            _cachedExtrapolatedBookingDeadline = settings.BookingDeadlineAtLastSynchronizationTime.Value.Add(diff);
                            break;
                        case BookingDeadlinePolicies.FixedBookingDeadline:
                            // The fixed policy returns the stored deadline straight away, without
                            // writing the cache fields.
                            return settings.BookingDeadlineAtLastSynchronizationTime.Value;
                        case BookingDeadlinePolicies.NoBookingDeadline:
                            _cachedExtrapolatedBookingDeadline = null;
                            break;
                        default:
                            // An unknown policy keeps whatever value was cached before, but the
                            // cache time is still refreshed.
                            break;
                    }
                    _cachedExtrapolatedBookingDeadlineCacheTime = DateTime.Now;
                }
                return _cachedExtrapolatedBookingDeadline;
            }
        }

        /// <summary>
        /// Returns true only when a deadline exists, is not default(DateTime), and falls strictly
        /// after the entry's start time. With no deadline the result is always false.
        /// </summary>
        public bool IsBeforeBookingDeadline(IStartEndTimeEntity timeEntry)
        {
            var bookingDeadline = ExtrapolatedBookingDeadline;
            return bookingDeadline.HasValue && bookingDeadline != default(DateTime) &&
                   bookingDeadline > timeEntry.StartTime;
        }
    }
}

/*
 * Exposes a booking deadline that may be absent and tests whether a start/end time entity falls
 * before it.
 */
using System;
using CommonAppBaseNetStandard.Model;

namespace CommonAppBaseNetStandard.BusinessLayer
{
    public interface IBookingDeadlineService
    {
        DateTime? ExtrapolatedBookingDeadline { get; }

        bool IsBeforeBookingDeadline(IStartEndTimeEntity timeEntry);
    }
}

using System;

namespace CommonAppBaseNetStandard.BusinessLayer
{
    public interface IBookingDeadlineService
    {
        DateTime? ExtrapolatedBookingDeadline { get; }
    }
}

/*
 * Decides whether and where to offer an app review and supplies the button text. It is told when a
 * time entry is created and when the review button is clicked.
 */
using System;

namespace CommonAppBaseNetStandard.PlatformServices
{
    public  interface  IUserReviewService
    {
        Boolean IsSupported { get; }
        Boolean ShouldOfferAppReviewProactively { get; }
        Boolean ShouldOfferAppReviewInAdminArea { get; }
        String AppReviewButtonText { get; }

        void OnTimeEntryCreated();
        void OnAppReviewButtonClicked();
    }
}

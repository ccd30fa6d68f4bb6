// Stand-in for the Plugin.StoreReview package (v2 API): CrossStoreReview.IsSupported and Current.RequestReview /
// OpenStoreReviewPage as 001's UserReviewService calls them. The stand-in device has a store; asking it for a review
// prints the request.
using System;

namespace Plugin.StoreReview
{
    public static class CrossStoreReview
    {
        public static bool IsSupported => true;

        public static StoreReviewImplementation Current { get; } = new StoreReviewImplementation();
    }

    public class StoreReviewImplementation
    {
        public void RequestReview()
        {
            Console.Out.WriteLine("[StoreReview] in-app review requested");
        }

        public void OpenStoreReviewPage(string appId)
        {
            Console.Out.WriteLine("[StoreReview] store review page opened for " + appId);
        }
    }
}

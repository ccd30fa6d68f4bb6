/*
 * Reports connectivity by reading CrossConnectivity.Current.IsConnected each time IsOnline is
 * read, without caching.
 */
namespace CommonAppBaseNetStandard.Services
{
    using CommonAppBaseNetStandard.PlatformServices;
    using Plugin.Connectivity;

    public class InternetStatusService : IInternetStatusService
    {
        public bool IsOnline => CrossConnectivity.Current.IsConnected;
    }
}

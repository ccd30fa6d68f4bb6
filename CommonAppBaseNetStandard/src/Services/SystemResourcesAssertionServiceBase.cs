/*
 * Base class for platform-specific resource checks. Subclasses report free disk space in megabytes
 * through DiskSpaceFreeMB, and the constructor stores a dialog service and an analytics service in
 * private fields. It also defines LowDiskSpaceException, which carries only a message.
 */
namespace CommonAppBaseNetStandard.Services
{
    using CommonAppBaseNetStandard.MiscServices;
    using CommonAppBaseNetStandard.PlatformServices;
    using CommonAppBaseNetStandard.UI;

    public abstract class SystemResourcesAssertionServiceBase : ISystemResourcesAssertionService
    {
        private readonly IMyUserDialogs _userDialogs;
        private readonly IAnalyticsService _analyticsService;

        public class LowDiskSpaceException : System.Exception
        {
            public LowDiskSpaceException(string message)
                : base(message)
            {
            }
        }

        public abstract long DiskSpaceFreeMB { get; }

        protected SystemResourcesAssertionServiceBase(IMyUserDialogs userDialogs, IAnalyticsService analyticsService)
        {
            _userDialogs = userDialogs;
            _analyticsService = analyticsService;
        }

        public async void WarnOnLowSystemResouces()
        {
        }
    }
}

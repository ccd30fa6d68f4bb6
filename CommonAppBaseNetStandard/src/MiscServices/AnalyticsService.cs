/*
 * Defines the analytics contract for concrete subclasses, which track named events and exceptions,
 * each with optional string properties. The static Instance property asks DependencyInjectorBase
 * for the registered IAnalyticsService implementation every time it is read.
 */
using System;
using System.Collections.Generic;
using CommonAppBaseNetStandard.Helpers;

namespace CommonAppBaseNetStandard.MiscServices
{
    public abstract class AnalyticsService : IAnalyticsService
    {
        /// <summary>
        ///     Gets the registered analytics service instance
        /// </summary>
        public static IAnalyticsService Instance
        {
            // Nothing is stored here, so whether callers share one object depends on how the type
            // was registered with the injector.
            get { return DependencyInjectorBase.CreateInstance<IAnalyticsService>(); }
        }

        #region Implementation of IAnalyticsService

        public abstract void TrackEvent(string eventName,
            IDictionary<string, string> properties = null);

        public abstract void TrackError(Exception exception,
            IDictionary<string, string> properties = null);

        #endregion
    }
}

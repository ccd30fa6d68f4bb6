/*
 * Records named events and exceptions, each with an optional dictionary of string properties that
 * defaults to null.
 */
using System;
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.MiscServices
{
    public interface IAnalyticsService
    {
        void TrackEvent(String eventName, IDictionary<String, String> properties = null);

        void TrackError(Exception exception, IDictionary<String, String> properties = null);
    }
}

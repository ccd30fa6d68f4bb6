/*
 * Turns a Simple.OData.Client WebRequestException into a WebRequestExceptionSummary.
 */
using CommonAppBaseNetStandard.SyncManagers;
using Simple.OData.Client;

namespace CommonAppBaseNetStandard.Helpers
{
    public interface IWebRequestExceptionParser
    {
        WebRequestExceptionSummary Parse(WebRequestException e);
    }
}

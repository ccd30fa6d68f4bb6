/*
 * Reports online state as a bool; the InternetStatus enum beside it is not used by this interface.
 */
using System;

namespace CommonAppBaseNetStandard.PlatformServices
{
    public enum InternetStatus { Offline, Wlan, Mobile }

    public interface IInternetStatusService
    {
        Boolean IsOnline { get; }
    }
}

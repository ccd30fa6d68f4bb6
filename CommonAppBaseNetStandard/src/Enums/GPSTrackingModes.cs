/*
 * GPS tracking modes numbered 0 to 2; Disabled is the default value 0.
 */
namespace CommonAppBaseNetStandard.Enums
{
    public enum GPSTrackingModes
    {
        Disabled, Optional, Mandatory
    }
}

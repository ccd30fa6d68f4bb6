namespace CommonAppBaseNetStandard.Enums
{
    public enum GPSTrackingModes
    {
        Disabled, Optional, Mandatory, Deactivated = Disabled, Off = Disabled
    }
}

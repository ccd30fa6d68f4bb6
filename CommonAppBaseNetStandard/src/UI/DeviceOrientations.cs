/*
 * Two orientations the app head reports through IClientSpecificParameters.Orientation.
 */
namespace CommonAppBaseNetStandard.UI
{
    public enum DeviceOrientations
    {
        Portrait, Landscape
    }
}

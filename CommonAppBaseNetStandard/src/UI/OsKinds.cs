/*
 * Operating systems an app head can report as IClientSpecificParameters.OSKind.
 */
namespace CommonAppBaseNetStandard.UI
{
    public enum OsKinds
    {
        Android, iOS, Windows
    }
}

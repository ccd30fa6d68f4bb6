/*
 * Backdrop options for loading and progress dialogs, passed as maskType to IMyUserDialogs.
 */
namespace CommonAppBaseNetStandard.UI
{
    public enum MyUserDialogsMaskType
    {
        Black, Clear, None, Gradient
    }
}

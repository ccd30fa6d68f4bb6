/*
 * An Android-side subclass of UserDialogsBase that adds no members and inherits all dialog
 * behaviour.
 */
using Acr.UserDialogs;
using CommonAppBaseNetStandard.UI;


namespace UserDialogs
{
    public class AndroidUserDialogs : UserDialogsBase
    {
        public AndroidUserDialogs()
        {
        }
    }
}

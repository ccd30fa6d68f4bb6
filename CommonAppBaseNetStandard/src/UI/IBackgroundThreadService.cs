/*
 * Hands shared code's actions either to a background thread or to the UI thread.
 */
using System;

namespace CommonAppBaseNetStandard.UI
{
    public interface IBackgroundThreadService
    {
        void RunInBackground(Action theAction);

        void RunOnUIThread(Action theAction);
    }
}

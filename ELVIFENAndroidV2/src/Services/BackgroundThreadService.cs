/*
 * Runs actions on a thread-pool thread or on the Android UI thread of the current activity.
 */
using CommonAppBaseNetStandard.UI;
using Plugin.CurrentActivity;
using System;
using System.Threading;

namespace SharedLibrary.Android.Services
{
    public class BackgroundThreadService : IBackgroundThreadService
    {
        public void RunInBackground(Action theAction)
        {
            // Exceptions thrown by theAction are not caught here and escape on the pool thread.
            ThreadPool.QueueUserWorkItem(o => theAction());
        }

        public void RunOnUIThread(Action theAction)
        {
            var activityService = CrossCurrentActivity.Current;
            // Requires CrossCurrentActivity to hold a live activity. Android runs the action at
            // once if the caller is already on the UI thread, otherwise it queues it.
            activityService.Activity.RunOnUiThread(theAction);
        }
    }
}

/*
 * A progress dialog whose title and percentage the caller updates while it shows; the caller
 * disposes it.
 */
using System;

namespace CommonAppBaseNetStandard.UI
{
    public interface IMyProgressDialog : IDisposable
    {
        string Title { get; set; }
        int PercentComplete { get; set; }
        bool IsShowing { get; }
        void Show();
        void Hide();
    }
}

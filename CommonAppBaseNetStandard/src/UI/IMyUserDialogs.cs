/*
 * Declares the dialogs the shared view models use. Alerts, confirmations, prompts and action
 * sheets can be awaited for the user's answer. Loading indicators, progress dialogs, success and
 * error messages and toasts show without blocking. The Android head registers its
 * AndroidUserDialogs instance as this interface, so shared code reaches the platform dialogs
 * through it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.UI
{
    /// <summary>
    /// the app's dialogs, toasts and loading indicators (implemented by the app head's UserDialogsBase)
    /// </summary>
    public interface IMyUserDialogs
    {
        /// <summary>
        /// Returns an IDisposable handle instead of a task; AlertAsync is the variant callers can
        /// await, as DBUploadPageViewModel does after closing its page.
        /// </summary>
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = default(CancellationToken?));
        /// <summary>
        /// Because buttons is a params array that follows the optional token, passing buttons
        /// positionally requires a cancelToken argument first (null is allowed).
        /// </summary>
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = default(CancellationToken?), params string[] buttons);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = default(CancellationToken?));
        /// <summary>
        /// placeholder defaults to an empty string, not null.
        /// </summary>
        Task<MyPromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", CancellationToken? cancelToken = default(CancellationToken?));
        /// <summary>
        /// The caller drives the returned dialog through Title, PercentComplete, Show and Hide, and
        /// disposes it when finished.
        /// </summary>
        IMyProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MyUserDialogsMaskType? maskType = null);
        void ShowLoadingWithCancelButton(string title = null, Action onCancel = null, string cancelText = null, MyUserDialogsMaskType? maskType = null);
        void ShowLoading(string title = null, MyUserDialogsMaskType? maskType = null);
        void HideLoading();
        /// <summary>
        /// A null timeoutMillis leaves the display time to the implementation.
        /// </summary>
        void ShowSuccess(string message, int? timeoutMillis = null);
        void ShowError(string message, int? timeoutMillis = null);
        void HideAllLoadingDialogs();
        void Toast(string title, TimeSpan? dismissTimer = null);
    }
}

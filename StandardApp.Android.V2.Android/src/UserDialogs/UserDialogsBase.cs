/*
 * Adapts the Acr.UserDialogs library to the app's IMyUserDialogs interface. Alerts, prompts,
 * confirmations, action sheets and toasts are forwarded to an IUserDialogs instance set by Init,
 * which must run before any other member. Loading overlays are a static stack of requests shared
 * by all instances. Each show pushes a request and each hide pops one, while a single live dialog
 * is either retitled or, when cancel-button presence changes, disposed and rebuilt from the top
 * request. Success and error messages first clear every loading request and are skipped while the
 * static pause flag is set.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using System.Threading;
using CommonAppBaseNetStandard.UI;
using System.Collections.Concurrent;
using System.Linq;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard;

namespace UserDialogs
{
    public abstract class UserDialogsBase : IMyUserDialogs
    {
        public virtual void Init(IUserDialogs instance)
        {
            AcrUserDialogsImplementation = instance;
        }

        /// <summary>
        /// Each entry holds the title, cancel callback, cancel text and mask type of one pending
        /// loading request, and the top entry is the one on screen. A null cancel text means that
        /// request has no cancel button.
        /// </summary>
        private static readonly ConcurrentStack<Tuple<string, Action, string, MyUserDialogsMaskType?>> _loadingDialogStack = new ConcurrentStack<Tuple<string, Action, string, MyUserDialogsMaskType?>>();
        /// <summary>
        /// The single dialog shown for the whole stack, or null when nothing is loading.
        /// </summary>
        private static MyProgessDialog currentLoadingDialog = null;

        /// <summary>
        /// Static, so one Init call serves every instance; it stays null until Init runs.
        /// </summary>
        protected static IUserDialogs AcrUserDialogsImplementation { get; set; }

        protected int GetDefaultViewTimeForText(string theText)
        {
            // Two seconds plus one second per 50 characters past 60, never below 2000 ms. For
            // example, 160 characters gives (2 + 100/50) * 1000 = 4000, and 10 characters gives
            // 1000, which is raised to 2000. Dividing by a float keeps partial steps, so 85
            // characters gives 2500.
            return Math.Max(2000, (int)((2 + (theText.Length - 60) / 50f) * 1000));
        }

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            return AcrUserDialogsImplementation.Alert(message, title, okText);
        }

        public async Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = default(CancellationToken?))
        {
            await AcrUserDialogsImplementation.AlertAsync(message, title, okText, cancelToken);
        }

        public async Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = default(CancellationToken?), params string[] buttons)
        {
            return await AcrUserDialogsImplementation.ActionSheetAsync(title, cancel, destructive, cancelToken, buttons);
        }

        public async Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = default(CancellationToken?))
        {
            return await AcrUserDialogsImplementation.ConfirmAsync(message, title, okText, cancelText, cancelToken);
        }

        public async Task<MyPromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", CancellationToken? cancelToken = default(CancellationToken?))
        {
            PromptResult promptResultFromPCLDialogs = null;
            promptResultFromPCLDialogs = await AcrUserDialogsImplementation.PromptAsync(message, title, okText, cancelText);

            // Copies the library's Ok and Text into the app's MyPromptResult type.
            return new MyPromptResult() { OK = promptResultFromPCLDialogs.Ok, Text = promptResultFromPCLDialogs.Text };
        }

        public IMyProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MyUserDialogsMaskType? maskType = null)
        {
            var maskTypeConverted = ConvertMaskType(maskType);

            // This dialog is not tracked in the loading stack, so the caller holds the only
            // reference to it.
            return new MyProgessDialog(AcrUserDialogsImplementation.Progress(title, onCancel, cancelText, show, maskTypeConverted));
        }

        /// <summary>
        /// A null or unlisted value falls back to DefaultMaskType, which recurses once and yields
        /// MaskType.Black.
        /// </summary>
        static MaskType ConvertMaskType(MyUserDialogsMaskType? maskType)
        {
            var maskTypeConverted = MaskType.None;
            if (maskType.HasValue)
            {
                switch (maskType)
                {
                    case MyUserDialogsMaskType.Black: maskTypeConverted = MaskType.Black; break;
                    case MyUserDialogsMaskType.Clear: maskTypeConverted = MaskType.Clear; break;
                    case MyUserDialogsMaskType.None: maskTypeConverted = MaskType.None; break;
                    case MyUserDialogsMaskType.Gradient: maskTypeConverted = MaskType.Gradient; break;
                    default: maskTypeConverted = ConvertMaskType(DefaultMaskType); break;
                }
            }
            else
            {
                maskTypeConverted = ConvertMaskType(DefaultMaskType);
            }

            return maskTypeConverted;
        }

        public void ShowLoadingWithCancelButton(string title = null, Action onCancel = null, string cancelText = null, MyUserDialogsMaskType? maskType = null)
        {
            // Enumerating a ConcurrentStack starts at the top, so this is the request shown before
            // this call, or null if none.
            var originalStack = _loadingDialogStack.FirstOrDefault();
            _loadingDialogStack.Push(new Tuple<string, Action, string, MyUserDialogsMaskType?>(title, onCancel, cancelText, maskType));
            // A new dialog is built only when nothing was loading or exactly one of the old and
            // new requests has cancel text. Otherwise only the title changes, and the live dialog
            // keeps its earlier cancel callback and mask.
            if (originalStack == null || (originalStack.Item3 != null && cancelText == null) || (originalStack.Item3 == null && cancelText != null))
            {
                //Either the original stack was empty or it had a stack with a Cancel button and this one doesn't.
                currentLoadingDialog?.Dispose();
                currentLoadingDialog = new MyProgessDialog(AcrUserDialogsImplementation.Loading(title, onCancel: onCancel, cancelText: cancelText, show: true, maskType: ConvertMaskType(maskType)));
            }
            else if (currentLoadingDialog != null)
            {
                currentLoadingDialog.Title = title;
            }
        }

        public void ShowLoading(string title = null, MyUserDialogsMaskType? maskType = null)
        {
            ShowLoadingWithCancelButton(title, null, null, maskType);
        }

        public void HideLoading()
        {
            Tuple<string, Action, string, MyUserDialogsMaskType?> originalStack = new Tuple<string, Action, string, MyUserDialogsMaskType?>(null, null, null, DefaultMaskType);
            // Removes the request being finished; if the stack was already empty, the else branch
            // below clears the dialog.
            _loadingDialogStack.TryPop(out originalStack);
            if(!_loadingDialogStack.IsEmpty)
            {
                var temp = _loadingDialogStack.First();
                // The revealed request is compared with the popped one by cancel-text presence, as
                // when showing. For example, popping a request that has a cancel button to reveal
                // one that has none rebuilds the dialog without the button.
                if (temp == null || (temp.Item3 != null && originalStack.Item3 == null) || (temp.Item3 == null && originalStack.Item3 != null))
                {
                    //We were loading with no cancel button and are now loading with one, or vice versa, so dismiss the old one and open with the new one.
                    currentLoadingDialog.Dispose();
                    currentLoadingDialog = new MyProgessDialog(AcrUserDialogsImplementation.Loading(temp.Item1, onCancel: temp.Item2, cancelText: temp.Item3, show: true, maskType: ConvertMaskType(temp.Item4)));
                }
                else
                {
                    currentLoadingDialog.Title = temp.Item1;
                }
            }
            else
            {
                // Nothing is left to show, so the live dialog is hidden and dropped, and the next
                // show builds a fresh one.
                if (currentLoadingDialog != null)
                {
                    currentLoadingDialog.Hide();
                }
                currentLoadingDialog = null;
            }
        }

        public virtual void ShowSuccess(string message, int? timeoutMillis = null)
        {
            // Clears every pending loading request so no overlay stays over the message; this
            // happens even while paused.
            HideAllLoadingDialogs();
            if (!AppIsBeingPaused)
            {
                // The library call is posted to the UI thread through the injected
                // background-thread service, so callers may be on any thread.
                DependencyInjectorBase.CreateInstance<IBackgroundThreadService>().RunOnUIThread(() =>
                    AcrUserDialogsImplementation.ShowSuccess(message, timeoutMillis ?? GetDefaultViewTimeForText(message))
                );
            }
        }

        public static void OnAppResume()
        {
            AppIsBeingPaused = false;
        }

        public static void OnAppPause()
        {
            AppIsBeingPaused = true;
        }

        public virtual void ShowError(string message, int? timeoutMillis = null)
        {
            HideAllLoadingDialogs();
            if (!AppIsBeingPaused)
            {
                DependencyInjectorBase.CreateInstance<IBackgroundThreadService>().RunOnUIThread(() =>
                    AcrUserDialogsImplementation.ShowError(message, timeoutMillis ?? GetDefaultViewTimeForText(message))
                );
            }
        }

        public void HideAllLoadingDialogs()
        {
            // Pops one request per HideLoading call until none remain. An intermediate pop may
            // rebuild the dialog for a request that is popped on the next pass.
            while (!_loadingDialogStack.IsEmpty)
            {
                HideLoading();
            }
        }

        public void Toast(string title, TimeSpan? dismissTimer = null)
        {
            if (!AppIsBeingPaused)
            {
                // Unlike ShowSuccess and ShowError, this call is made on the calling thread and
                // leaves loading dialogs in place. The default duration is passed as milliseconds,
                // for example 4000 ms for a 160-character title.
                AcrUserDialogsImplementation.Toast(title, dismissTimer ?? new TimeSpan(0, 0, 0, 0, GetDefaultViewTimeForText(title)));
            }
        }

        /// <summary>
        /// Set by OnAppPause and cleared by OnAppResume; while it is true, success, error and toast
        /// messages are not shown.
        /// </summary>
        private static bool AppIsBeingPaused { get; set; } = false;

        /// <summary>
        /// Used whenever no mask type, or an unmapped one, is given.
        /// </summary>
        public static MyUserDialogsMaskType DefaultMaskType { get; } = MyUserDialogsMaskType.Black;

        /// <summary>
        /// Exposes a library progress dialog through IMyProgressDialog; each member forwards to the
        /// wrapped instance, and Dispose releases it.
        /// </summary>
        public class MyProgessDialog : IMyProgressDialog
        {
            private IProgressDialog _myProgressDialogImplementation;

            public MyProgessDialog(IProgressDialog myProgressDialogImplementation)
            {
                _myProgressDialogImplementation = myProgressDialogImplementation;
            }

            public void Dispose()
            {
                _myProgressDialogImplementation.Dispose();
            }

            public string Title
            {
                get
                {
                    return _myProgressDialogImplementation.Title;
                }

                set
                {
                    _myProgressDialogImplementation.Title = value;
                }
            }

            public int PercentComplete
            {
                get
                {
                    return _myProgressDialogImplementation.PercentComplete;
                }

                set
                {
                    _myProgressDialogImplementation.PercentComplete = value;
                }
            }

            public bool IsShowing
            {
                get
                {
                    return _myProgressDialogImplementation.IsShowing;
                }
            }

            public void Show()
            {
                _myProgressDialogImplementation.Show();
            }

            public void Hide()
            {
                _myProgressDialogImplementation.Hide();
            }
        }
    }
}

/*
 * Lets the user edit a time entry's comment on its own page. Init receives the current text and a
 * callback, and the view binds Comment. Saving passes the text to the callback and then pops the
 * page, while going back leaves without calling the callback.
 */
using System;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// Edits the comment of a time entry; saving hands the comment back to the time-entry page and returns to it.
    /// </summary>
    public class EditCommentPageViewModel : PageViewModel, IDataEntryPageViewModel
    {
        /// <summary>
        /// Set by Init; Save calls it without a null check, so Init must run before the user can
        /// save.
        /// </summary>
        private Action<string> _setCommentAction;

        public EditCommentPageViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters,
            INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService,
            IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher)
            : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager,
                accountSettingsService, internetStatusService, entityIDUpdatePublisher)
        {
        }

        public override string PageTitle => PortableResources.Comment;

        public override string BackButtonTitle => PortableResources.Abbrechen;

        public string Comment { get; set; }

        /// <summary>
        /// Loaded from the account settings on every read, not cached.
        /// </summary>
        public int TotalCharactersAllowed => _accountSettingsService.Load().MaxTimeEntryCommentSize;

        /// <summary>
        /// Each read builds a new Command around Save.
        /// </summary>
        public Command SaveCommand => new Command(Save);

        public void Init(string currentComment, Action<string> setCommentAction)
        {
            Comment = currentComment;
            _setCommentAction = setCommentAction;
        }

        private async void Save()
        {
            // A second tap while the first save is still popping is ignored, so the comment is not
            // handed back twice.
            await ProtectFromDoubleClickAsync(async () =>
            {
                // The comment is handed back before popping, so the previous page already holds it
                // when it reappears.
                _setCommentAction(Comment);
                await Navigation.PopAsync();
            });
        }
    }
}

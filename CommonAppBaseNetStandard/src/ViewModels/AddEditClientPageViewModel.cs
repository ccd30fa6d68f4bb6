/*
 * Backs the page that creates or edits a client. Init either loads an existing client or starts a
 * new one, and the name and comment properties read and write that object directly. Save marks the
 * client as changed, adds it when its ID is 0 and updates it otherwise, reports the ID to the
 * caller's callback, and pops the page. When a client's ID is replaced through the ID update
 * publisher, OnEntityIDChanged keeps the held client in step.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using FluentValidation;
using System;
using System.Linq;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels
{
    public class AddEditClientPageViewModel : PageViewModel, IDataEntryPageViewModel
    {
        private readonly IEntityService<Client> _clientsEntityService;

        public override string BackButtonTitle
        {
            get { return PortableLocalized.PortableResources.Abbrechen; }
        }

        /// <summary>
        /// Starts as an empty client so the bound properties work even before Init runs; Init
        /// replaces it.
        /// </summary>
        private Client _client = new Client();
        /// <summary>
        /// Defaults to 1500 and can be changed through the setter.
        /// </summary>
        public int TotalCharactersAllowed { get; set; } = 1500;

        /// <summary>
        /// Optional callback given the saved client's ID; it may be null.
        /// </summary>
        private Action<int> _onClientSelectedAction;
        private bool _popTwiceOnSave;

        public AddEditClientPageViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters,
            IEntityService<Client> clientsEntityService, INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService,
            IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher)
      : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
        {
            _clientsEntityService = clientsEntityService;
        }

        public string ClientName
        {
            get { return _client.Name; }
            set { _client.Name = value; }
        }

        public string Comment
        {
            get { return _client.Comment; }
            set { _client.Comment = value; }
        }

        public override string PageTitle
        {
            // An ID of 0 marks a client not yet stored, which gives the "new" title, while any
            // other ID gives the "edit" title.
            get { return _client.ID == 0 ? PortableLocalized.PortableResources.New_Client : PortableLocalized.PortableResources.Edit_Client; }
        }

        public Command SaveCommand
        {
            // Each read returns a new Command bound to Save.
            get { return new Command(Save); }
        }

        /// <summary>
        /// Must be called before the page is used; a null clientID starts a fresh client, and any
        /// other value loads that client.
        /// </summary>
        public void Init(int? clientID, bool popTwiceOnSave, Action<int> onClientSelectedAction)
        {
            _popTwiceOnSave = popTwiceOnSave;

            if (clientID != null)
            {
                _client = _clientsEntityService.Load(clientID.Value);
            }
            else
            {
                _client = new Client();
            }
            _onClientSelectedAction = onClientSelectedAction;
        }

        /// <summary>
        /// Matches on both type and old ID. For example, with OldID 5, NewID 42 and a held client
        /// whose ID is 5, the ID becomes 42; updates for other clients or other entity types are
        /// ignored.
        /// </summary>
        protected override void OnEntityIDChanged(object sender, EntityIDUpdateNotificationArgs e)
        {
            if (e.EntityType == typeof(Client) && e.OldID == _client.ID)
            {
                _client.ID = e.NewID;
            }
        }

        async void Save()
        {
            await ProtectFromDoubleClickAsync(async () =>
            {
                await DoWithTransactionAndValidationErrorHandling(async () =>
                {
                    try
                    {
                        // Set before the add or update so that the stored record carries the
                        // changed flag.
                        _client.ChangedSinceLastSynchronization = true;

                        if (_client.ID == 0)
                        {
                            await _clientsEntityService.AddAsync(_client);
                        }
                        else
                        {
                            await _clientsEntityService.UpdateAsync(_client);
                        }

                        // Invoked after the add or update, with the ID as it stands at that point.
                        _onClientSelectedAction?.Invoke(_client.ID);

                        // Also pop add entity dialog on SAVE
                        if (_popTwiceOnSave)
                        {
                            // Index Count-2 is the page just below this one. With a stack of
                            // [List, Picker, AddEdit], Picker is removed and the following pop
                            // returns to List.
                            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                        }

                        await Navigation.PopAsync(true);
                        return;
                    }
                    catch (ValidationException ex)
                    {
                        // Only the first validation error's message is shown.
                        UserDialogs.ShowError(ex.Errors.First().ErrorMessage, 3000);
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.ShowError(ex.Message, 3000);
                    }
                });
            });
        }
    }
}

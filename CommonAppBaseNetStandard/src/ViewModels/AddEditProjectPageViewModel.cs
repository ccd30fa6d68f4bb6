/*
 * Backs the page that creates or edits a project and picks its client. Init loads the project or
 * starts a new one. ClientRowTapped pushes a client list page whose selection callback writes the
 * chosen client back into the project. Save marks the project as changed, adds or updates it
 * depending on whether its ID is 0, optionally removes the page below, calls the ID callback and
 * pops. OnEntityIDChanged follows ID replacements for both the project and its client.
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
    public class AddEditProjectPageViewModel : PageViewModel, IDataEntryPageViewModel
    {
        private readonly IEntityService<Project> _projectsEntityService;
        private readonly IEntityService<Client> _clientsEntityService;

        /// <summary>
        /// Starts as an empty project so the bindings work before Init replaces it.
        /// </summary>
        private Project _project = new Project();
        public int TotalCharactersAllowed { get; set; } = 1500;

        /// <summary>
        /// Optional callback given the saved project's ID; it may be null.
        /// </summary>
        private Action<int> _newProjectIdAction;
        private bool _popTwiceOnSave;

        public AddEditProjectPageViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters,
            IEntityService<Project> projectsEntityService, IEntityService<Client> clientsEntityService,
            INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService,
            IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher)
      : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
        {
            _projectsEntityService = projectsEntityService;
            _clientsEntityService = clientsEntityService;
        }

        public override string BackButtonTitle
        {
            get { return PortableLocalized.PortableResources.Abbrechen; }
        }

        /// <summary>
        /// Both checks run independently, so one notice can update the project's ID or its client
        /// reference. For example, a Client notice with OldID 7 and NewID 30 changes ClientID from
        /// 7 to 30 only when the project currently points at client 7.
        /// </summary>
        protected override void OnEntityIDChanged(object sender, EntityIDUpdateNotificationArgs e)
        {
            if (e.EntityType == typeof(Project) && e.OldID == _project.ID)
            {
                _project.ID = e.NewID;
            }

            if (e.EntityType == typeof(Client) && e.OldID == _project.ClientID)
            {
                _project.ClientID = e.NewID;
            }
        }

        public string ProjectName
        {
            get { return _project.Name; }
            set { _project.Name = value; }
        }

        public string Comment
        {
            get { return _project.Comment; }
            set { _project.Comment = value; }
        }

        public override string PageTitle
        {
            get { return _project.ID == 0 ? PortableLocalized.PortableResources.New_Project : PortableLocalized.PortableResources.Edit_Project; }
        }

        public Command SaveCommand
        {
            get { return new Command(Save); }
        }

        public Command ClientRowTappedCommand
        {
            get { return new Command(ClientRowTapped); }
        }

        /// <summary>
        /// Falls back to the localized "no client assigned" text when the project has no Client
        /// object, even if ClientID is set.
        /// </summary>
        public object ClientName
        {
            get { return _project.Client == null ? PortableLocalized.PortableResources.No_Client_Assigned : _project.Client.Name; }
        }

        /// <summary>
        /// Loads an existing project with true as the second argument; a null projectID starts a
        /// fresh project.
        /// </summary>
        public void Init(int? projectID, bool popTwiceOnSave, Action<int> newProjectIdAction)
        {
            _popTwiceOnSave = popTwiceOnSave;
            _newProjectIdAction = newProjectIdAction;

            if (projectID != null)
            {
                _project = _projectsEntityService.Load(projectID.Value, true);
            }
            else
            {
                _project = new Project();
            }
        }

        /// <summary>
        /// The page is created before the double-click guard, and only the push itself is
        /// protected. The current client's ID is passed, or 0 when there is no client.
        /// </summary>
        async void ClientRowTapped()
        {
            var page = PageFactory.CreateClientListPage(_project.Client?.ID ?? 0, OnNewClientSelected);
            await ProtectFromDoubleClickAsync(() =>
            {
                return Navigation.PushAsync(page);
            });
        }

        /// <summary>
        /// Sets both the Client object and ClientID so that ClientName and the stored foreign key
        /// agree. The change notice refreshes the bound client label.
        /// </summary>
        void OnNewClientSelected(int newClientID)
        {
            _project.Client = _clientsEntityService.Load(newClientID);
            _project.ClientID = newClientID;
            OnPropertyChanged("ClientName");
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
                        _project.ChangedSinceLastSynchronization = true;

                        // ID 0 means the project has not been stored yet, so it is added; any
                        // other ID is updated.
                        if (_project.ID == 0)
                        {
                            await _projectsEntityService.AddAsync(_project);
                        }
                        else
                        {
                            await _projectsEntityService.UpdateAsync(_project);
                        }

                        // Also pop add entity dialog on SAVE
                        if (_popTwiceOnSave)
                        {
                            // Removes the page just below this one, so the following PopAsync goes
                            // back two levels. Here this happens before the callback, unlike the
                            // client page.
                            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                        }

                        _newProjectIdAction?.Invoke(_project.ID);

                        await Navigation.PopAsync(true);
                        return;
                    }
                    catch (ValidationException ex)
                    {
                        // Only the first validation error's message is shown; other exceptions
                        // show their message.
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

/*
 * Shared view-model logic for a page that creates or edits a time entry for one or more users. It
 * holds one TimeEntry being edited, a list of selected users and fifteen custom-field view models
 * bound to that entry. Picking a project, task, team or comment pushes a page from the page
 * factory, and that page's callback (SetProject, SetTaskAndBillableFlag, SetSelectedUsers,
 * SetComment) writes back into the entry and raises change notifications. NFC tag scans add users
 * after checks against stored users and stopwatch entries. Saving copies the edited entry once per
 * selected user, lets subclasses fill in type and times, stores the copies and records highlight
 * data in the account settings.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels.CustomFields;
using Plugin.Connectivity.Abstractions;
using SimpleInjector;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using Xamarin.Forms;
using Color = System.Drawing.Color;
using Task = CommonAppBaseNetStandard.DataObjects.Task;
using CommonAppBaseNetStandard.PortableLocalized;


namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// Subclasses supply the entry type control, the save text, the success message and how type
    /// and start/end times are written into each saved copy. TimeEntry and the Custom1–Custom15
    /// view models must be set, as InitNewTimeEntry does, before OnPageAppearing, ViewIsVisible or
    /// any CustomN property is used, because all of them dereference these without null checks.
    /// </summary>
    public abstract class AddEditTimeEntryPageViewModelBase : AutoSyncPageViewModelBase
    {
        /// <summary>
        /// Supplies the descriptions TimeEntry1–TimeEntry15, one per custom-field slot, which
        /// RebuildCustomFieldViewModels turns into view models.
        /// </summary>
        protected ClientSideCustomFieldDescriptionsContainer _customFields;
        private readonly IBackgroundThreadService _backgroundThreadService;
        /// <summary>
        /// Backing list for SelectedUsers; subclasses may write it directly, which bypasses the
        /// setter's fallback to the account user.
        /// </summary>
        protected List<IUser> _selectedUsers;
        protected readonly IAccountSettingsService<AccountSetting> AccountSettingsService;
        protected readonly IEntityService<Client> ClientsService;
        protected readonly IGPSService GPSService;
        protected readonly ILogger Logger;
        protected readonly INfcService NFCService;
        protected readonly IEntityService<Project> ProjectsService;
        protected readonly IEntityService<Task> TasksService;
        protected readonly ITimeEntriesEntityService TimeEntriesService;
        protected readonly IEntityService<User> UsersService;
        /// <summary>
        /// The entry being edited, which is the template for every saved copy. OnEntityIDChanged
        /// reads this field directly, not through the TimeEntry property.
        /// </summary>
        private TimeEntry _timeEntry;

        /// <summary>
        /// Only stores the services and custom field descriptions; no entry is created and no users
        /// are selected here, so a subclass has to do both before the page appears.
        /// </summary>
        public AddEditTimeEntryPageViewModelBase(IMyUserDialogs userDialogs,
                                                    ITimeEntriesEntityService timeEntriesService,
                                                    IEntityService<User> usersService,
                                                    IEntityService<Task> tasksService, 
                                                    IEntityService<Project> projectsService,
                                                    IAccountSettingsService<AccountSetting> accountSettingsService,
                                                    INfcService nfcService,
                                                    IClientSpecificParameters clientSpecificParameters,
                                                    IGPSService gpsService,
                                                    ILogger logger,
                                                    IEntityService<Client> clientsService,
                                                    INavigation navigation,
                                                    ITimeTrackingPageFactory pageFactory,
                                                    ClientSideCustomFieldDescriptionsContainer customFieldDescriptions,
                                                    INotificationsService notificationsService,
                                                    IDomainSyncManager domainSyncManager,
                                                    IInternetStatusService internetStatusService,
                                                    IBackgroundThreadService backgroundThreadService,
                                                    EntityIDUpdatePublisher entityIDUpdatePublisher) : base(userDialogs: userDialogs,
                                                                                                            clientSpecificParameters: clientSpecificParameters,
                                                                                                            navigation: navigation,
                                                                                                            pageFactory: pageFactory,
                                                                                                            notificationsService: notificationsService,
                                                                                                            domainSyncManager: domainSyncManager,
                                                                                                            accountSettingsService: accountSettingsService,
                                                                                                            internetStatusService: internetStatusService,
                                                                                                            entityIDUpdatePublisher: entityIDUpdatePublisher)
        {
            TimeEntriesService = timeEntriesService;
            UsersService = usersService;
            AccountSettingsService = accountSettingsService;
            NFCService = nfcService;
            GPSService = gpsService;
            Logger = logger;
            ClientsService = clientsService;
            ProjectsService = projectsService;
            TasksService = tasksService;
            _customFields = customFieldDescriptions;
            _backgroundThreadService = backgroundThreadService;
        }

        public abstract bool TimeEntryTypeControlIsVisible { get; }
        public abstract string SaveButtonText { get; }
        
        public override string BackButtonTitle => PortableResources.Abbrechen;
        
        /// <summary>
        /// Keeps the entry's references valid when a project, task or client receives a new ID, for
        /// example after sync replaces a local ID with a server ID. Each block changes the stored
        /// ID and, if the related object is loaded, that object's ID as well, so project and task
        /// descriptions and later saves use the new value.
        /// </summary>
        protected override void OnEntityIDChanged(object sender, EntityIDUpdateNotificationArgs e)
        {
            // Any exception is swallowed, including the null dereference that happens when no
            // entry has been created yet, so an ID update never propagates out of this handler.
            try
            {
                if ((e.EntityType == typeof(Project)) && (e.OldID == _timeEntry.ProjectID))
                {
                    _timeEntry.ProjectID = e.NewID;
                    if (_timeEntry.Project != null)
                        _timeEntry.Project.ID = e.NewID;
                }

                if ((e.EntityType == typeof(Task)) && (e.OldID == _timeEntry.TaskID))
                {
                    _timeEntry.TaskID = e.NewID;
                    if (_timeEntry.Task != null)
                        _timeEntry.Task.ID = e.NewID;
                }

                // The null-conditional chain makes this comparison false when no project is
                // loaded, so the assignments below only run with a non-null Project.
                if ((e.EntityType == typeof(Client)) && (e.OldID == _timeEntry?.Project?.ClientID))
                {
                    _timeEntry.Project.ClientID = e.NewID;
                    if (_timeEntry.Project.Client != null)
                        _timeEntry.Project.Client.ID = e.NewID;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs every time the page is shown, including on return from a selection page. That makes
        /// it the point where earlier choices are checked again against the current user selection.
        /// </summary>
        public override void OnPageAppearing(bool previousPageHasBeenPopped)
        {
            base.OnPageAppearing(previousPageHasBeenPopped);
            // Registers this view model's OnTagScanned as the NFC handler while the page is
            // visible.
            NFCService.SetTagScannedHandler(OnTagScanned);

            // A project with an empty assigned-user list is never cleared here. Example: the
            // project is assigned to users 4 and 9, and the selected users are 2 and 5; the
            // intersection is empty, so the project is removed and its description is refreshed.
            if ((TimeEntry.Project != null) && SelectedUsers.Any() && TimeEntry.Project.GetAssignedUserIDs().Any())
            {
                if (!TimeEntry.Project.GetAssignedUserIDs().Intersect(SelectedUsers.Select(u => u.ID)).Any())
                {
                    TimeEntry.ProjectID = 0;
                    TimeEntry.Project = null;
                    OnPropertyChanged(nameof(ProjectDescription));
                }
            }

            // A task is dropped when the current project does not allow its ID, for example after
            // a different project was chosen on the project list page.
            if ((TimeEntry.Project != null) && (TimeEntry.Task != null) && (!TimeEntry.Project.AllowsSelectingTaskID(TimeEntry.Task.ID)))
            {
                TimeEntry.TaskID = 0;
                TimeEntry.Task = null;
                OnPropertyChanged(nameof(TaskDescription));
            }

            // CustomN auto-properties raise no notifications themselves, so these calls make the
            // bindings read every custom value again when the page appears.
            OnPropertyChanged(nameof(Custom1Value));
            OnPropertyChanged(nameof(Custom2Value));
            OnPropertyChanged(nameof(Custom3Value));
            OnPropertyChanged(nameof(Custom4Value));
            OnPropertyChanged(nameof(Custom5Value));
            OnPropertyChanged(nameof(Custom6Value));
            OnPropertyChanged(nameof(Custom7Value));
            OnPropertyChanged(nameof(Custom8Value));
            OnPropertyChanged(nameof(Custom9Value));
            OnPropertyChanged(nameof(Custom10Value));
            OnPropertyChanged(nameof(Custom11Value));
            OnPropertyChanged(nameof(Custom12Value));
            OnPropertyChanged(nameof(Custom13Value));
            OnPropertyChanged(nameof(Custom14Value));
            OnPropertyChanged(nameof(Custom15Value));
        }

        /// <summary>
        /// Propagates visibility to all fifteen custom field view models, so each of
        /// Custom1–Custom15 must already exist when this setter runs.
        /// </summary>
        public override bool ViewIsVisible
        {
            get => base.ViewIsVisible;
            set
            {
                base.ViewIsVisible = value;
                Custom1.ViewIsVisible = value;
                Custom2.ViewIsVisible = value;
                Custom3.ViewIsVisible = value;
                Custom4.ViewIsVisible = value;
                Custom5.ViewIsVisible = value;
                Custom6.ViewIsVisible = value;
                Custom7.ViewIsVisible = value;
                Custom8.ViewIsVisible = value;
                Custom9.ViewIsVisible = value;
                Custom10.ViewIsVisible = value;
                Custom11.ViewIsVisible = value;
                Custom12.ViewIsVisible = value;
                Custom13.ViewIsVisible = value;
                Custom14.ViewIsVisible = value;
                Custom15.ViewIsVisible = value;
            }
        }

        /// <summary>
        /// The user ID list passed on is the selected users' IDs, or the account settings' UserID
        /// alone when none are selected. The current project ID, or 0 when there is none, is passed
        /// to the factory and also set as the selected item.
        /// </summary>
        private Page CreateProjectListPage()
        {
            var page = PageFactory.CreateProjectListPage(TimeEntry.Project?.ID ?? 0, SetProject, false, (SelectedUsers != null) && SelectedUsers.Any() ? SelectedUsers.Select(u => u.ID).ToList() : new List<int> { _accountSettingsService.Load().UserID });
            ((ProjectListPage)page).SetSelectedItem(TimeEntry.Project?.ID ?? 0);
            return page;
        }

        private Page CreateUserListPage()
        {
            // SelectedUsers must not be null here, because its IDs are read both for the factory
            // call and for the preselection.
            var page = PageFactory.CreateUserListPage(SelectedUsers.Select(u => u.ID).ToList(), SetSelectedUsers, false);
            ((UserListPage)page).SetSelectedItem(SelectedUsers.Select(u => u.ID).ToList());
            return page;
        }

        private Page CreateTaskListPage()
        {
            // Passes the current task and project IDs, each 0 when none is set.
            // SetTaskAndBillableFlag is the callback, so choosing a task also resets Billable.
            return PageFactory.CreateTaskListPage(TimeEntry.Task?.ID ?? 0, SetTaskAndBillableFlag, false, TimeEntry.Project?.ID ?? 0);
        }
        
        /// <summary>
        /// Refills the existing list instead of assigning SelectedUsers. The setter's fallback is
        /// therefore skipped: an empty choice leaves the list empty, and UsersDescription then
        /// shows the "please choose" text.
        /// </summary>
        private void SetSelectedUsers(List<IUser> newlySelectedUsers)
        {
            SelectedUsers.Clear();
            SelectedUsers.AddRange(newlySelectedUsers);
            OnPropertyChanged(nameof(UsersDescription));
            OnPropertyChanged(nameof(UsersLabel));
        }

        public override void OnPageDisappearing(bool pageIsDisappearingByPoppingFromStack)
        {
            base.OnPageDisappearing(pageIsDisappearingByPoppingFromStack);
            // Stops position updates each time the page goes away, whether it is popped or
            // covered.
            StopGPSService();
        }

        private void StartGPSService()
        {
            // Subscribes only when GPS tracking is not disabled in the account settings and this
            // handler is not yet registered. Calling this twice therefore does not double the
            // PositionChanged handler.
            if ((AccountSettingsService.Load().GPSTrackingMode != GPSTrackingModes.Disabled) && !GPSService.IsEventHandlerRegistered(OnPositionChanged))
            {
                GPSService.PositionChanged += OnPositionChanged;
                // The returned task is not awaited; the GPS description is refreshed at once and
                // again on each position change.
                GPSService.StartListeningAsync(10000, 50, false);
                OnPropertyChanged(nameof(GPSDescription));
            }
        }

        private void StopGPSService()
        {
            GPSService.StopListeningAsync();
        }

        /// <summary>
        /// Builds a fresh entry and fills in defaults. The order matters: TimeEntry has to exist
        /// before RebuildCustomFieldViewModels, because each field view model is initialised with
        /// the current entry.
        /// </summary>
        protected virtual void InitNewTimeEntry()
        {
            TimeEntry = new TimeEntry();
            var lastCreatedTimeEntry = TimeEntriesService.LastCreatedTimeEntry;

            RebuildCustomFieldViewModels();

            // Custom field defaults are only taken over when an earlier entry exists; otherwise
            // the fields keep what Init gave them.
            if (lastCreatedTimeEntry != null)
            {
                Custom1.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom2.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom3.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom4.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom5.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom6.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom7.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom8.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom9.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom10.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom11.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom12.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom13.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom14.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
                Custom15.SetDefaultValueForNewTimEntry(lastCreatedTimeEntry);
            }
            
            var accountSettings = _accountSettingsService.Load();
            // The last project and task are restored only if they still exist and are Active.
            // Example: LastProjectID 7 refers to an inactive project, so the new entry starts
            // without a project. The project is set before the task, because
            // SetTaskAndBillableFlag reloads the current project.
            if (ProjectsService.LoadFirstOrDefault(p => p.ID == accountSettings.LastProjectID)?.Active ?? false)
                SetProject(accountSettings.LastProjectID);
            // Restoring the task also copies that task's Billable flag into the new entry.
            if (TasksService.LoadFirstOrDefault(p => p.ID == accountSettings.LastTaskID)?.Active ?? false)
                SetTaskAndBillableFlag(accountSettings.LastTaskID);
        }

        /// <summary>
        /// Replaces all fifteen field view models with new ones bound to the current TimeEntry.
        /// Call it again whenever TimeEntry is replaced, or the fields keep writing into the old
        /// entry.
        /// </summary>
        protected virtual void RebuildCustomFieldViewModels()
        {
            ReadOnlyCustomFieldViewModel CreateCustomField(ClientSideCustomFieldDescription clientSideCustomFieldDescription)
            {
                // Each field gets its own container-created instance, so no state is shared
                // between slots or between rebuilds.
                var customField = DependencyInjectorBase.CreateInstance<ReadOnlyCustomFieldViewModel>();
                customField.Init(clientSideCustomFieldDescription, TimeEntry);

                OnPropertyChanged("readOnlyCustomFieldViewModel");
                customField.NotifyOfChanges();
                // Copies the page's current visibility, because the ViewIsVisible setter only
                // reaches the view models that existed when it ran.
                customField.ViewIsVisible = ViewIsVisible;
                return customField;
            }


            Custom1 = CreateCustomField(_customFields.TimeEntry1);
            Custom2 = CreateCustomField(_customFields.TimeEntry2);
            Custom3 = CreateCustomField(_customFields.TimeEntry3);
            Custom4 = CreateCustomField(_customFields.TimeEntry4);
            Custom5 = CreateCustomField(_customFields.TimeEntry5);
            Custom6 = CreateCustomField(_customFields.TimeEntry6);
            Custom7 = CreateCustomField(_customFields.TimeEntry7);
            Custom8 = CreateCustomField(_customFields.TimeEntry8);
            Custom9 = CreateCustomField(_customFields.TimeEntry9);
            Custom10 = CreateCustomField(_customFields.TimeEntry10);
            Custom11 = CreateCustomField(_customFields.TimeEntry11);
            Custom12 = CreateCustomField(_customFields.TimeEntry12);
            Custom13 = CreateCustomField(_customFields.TimeEntry13);
            Custom14 = CreateCustomField(_customFields.TimeEntry14);
            Custom15 = CreateCustomField(_customFields.TimeEntry15);
        }

        /// <summary>
        /// Each slot N exposes flat pass-through properties over CustomN for binding. They read
        /// CustomN on every access and throw if the slot has not been built yet.
        /// </summary>
        public bool Custom1IsConfigured => Custom1.IsConfigured;
        public Command Custom1EditCustomFieldCommand => Custom1.EditCustomFieldCommand;
        public string Custom1Label => Custom1.Label;
        public string Custom1Value => Custom1.Value;
        public bool Custom1HasBooleanValue => Custom1.CustomFieldHasBooleanValue;
        /// <summary>
        /// Assigning a slot raises no change notification, so bindings to the pass-through
        /// properties are only refreshed by explicit OnPropertyChanged calls.
        /// </summary>
        public ReadOnlyCustomFieldViewModel Custom1 { get; set; }

        /// <summary>
        /// Virtual so a subclass can add behaviour, such as extra notifications, when the boolean
        /// value of a yes/no custom field changes.
        /// </summary>
        public virtual bool Custom1BooleanValue
        {
            get => Custom1.CustomFieldBooleanValue;
            set => Custom1.CustomFieldBooleanValue = value;
        }

        public bool Custom2IsConfigured => Custom2.IsConfigured;
        public Command Custom2EditCustomFieldCommand => Custom2.EditCustomFieldCommand;
        public string Custom2Label => Custom2.Label;
        public string Custom2Value => Custom2.Value;
        public bool Custom2HasBooleanValue => Custom2.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom2 { get; set; }

        public virtual bool Custom2BooleanValue
        {
            get => Custom2.CustomFieldBooleanValue;
            set => Custom2.CustomFieldBooleanValue = value;
        }

        public bool Custom3IsConfigured => Custom3.IsConfigured;
        public Command Custom3EditCustomFieldCommand => Custom3.EditCustomFieldCommand;
        public string Custom3Label => Custom3.Label;
        public string Custom3Value => Custom3.Value;
        public bool Custom3HasBooleanValue => Custom3.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom3 { get; set; }

        public virtual bool Custom3BooleanValue
        {
            get => Custom3.CustomFieldBooleanValue;
            set => Custom3.CustomFieldBooleanValue = value;
        }

        public bool Custom4IsConfigured => Custom4.IsConfigured;
        public Command Custom4EditCustomFieldCommand => Custom4.EditCustomFieldCommand;
        public string Custom4Label => Custom4.Label;
        public string Custom4Value => Custom4.Value;
        public bool Custom4HasBooleanValue => Custom4.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom4 { get; set; }

        public virtual bool Custom4BooleanValue
        {
            get => Custom4.CustomFieldBooleanValue;
            set => Custom4.CustomFieldBooleanValue = value;
        }

        public bool Custom5IsConfigured => Custom5.IsConfigured;
        public Command Custom5EditCustomFieldCommand => Custom5.EditCustomFieldCommand;
        public string Custom5Label => Custom5.Label;
        public string Custom5Value => Custom5.Value;
        public bool Custom5HasBooleanValue => Custom5.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom5 { get; set; }

        public virtual bool Custom5BooleanValue
        {
            get => Custom5.CustomFieldBooleanValue;
            set => Custom5.CustomFieldBooleanValue = value;
        }

        public bool Custom6IsConfigured => Custom6.IsConfigured;
        public Command Custom6EditCustomFieldCommand => Custom6.EditCustomFieldCommand;
        public string Custom6Label => Custom6.Label;
        public string Custom6Value => Custom6.Value;
        public bool Custom6HasBooleanValue => Custom6.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom6 { get; set; }

        public virtual bool Custom6BooleanValue
        {
            get => Custom6.CustomFieldBooleanValue;
            set => Custom6.CustomFieldBooleanValue = value;
        }

        public bool Custom7IsConfigured => Custom7.IsConfigured;
        public Command Custom7EditCustomFieldCommand => Custom7.EditCustomFieldCommand;
        public string Custom7Label => Custom7.Label;
        public string Custom7Value => Custom7.Value;
        public bool Custom7HasBooleanValue => Custom7.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom7 { get; set; }

        public virtual bool Custom7BooleanValue
        {
            get => Custom7.CustomFieldBooleanValue;
            set => Custom7.CustomFieldBooleanValue = value;
        }

        public bool Custom8IsConfigured => Custom8.IsConfigured;
        public Command Custom8EditCustomFieldCommand => Custom8.EditCustomFieldCommand;
        public string Custom8Label => Custom8.Label;
        public string Custom8Value => Custom8.Value;
        public bool Custom8HasBooleanValue => Custom8.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom8 { get; set; }

        public virtual bool Custom8BooleanValue
        {
            get => Custom8.CustomFieldBooleanValue;
            set => Custom8.CustomFieldBooleanValue = value;
        }

        public bool Custom9IsConfigured => Custom9.IsConfigured;
        public Command Custom9EditCustomFieldCommand => Custom9.EditCustomFieldCommand;
        public string Custom9Label => Custom9.Label;
        public string Custom9Value => Custom9.Value;
        public bool Custom9HasBooleanValue => Custom9.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom9 { get; set; }

        public virtual bool Custom9BooleanValue
        {
            get => Custom9.CustomFieldBooleanValue;
            set => Custom9.CustomFieldBooleanValue = value;
        }

        public bool Custom10IsConfigured => Custom10.IsConfigured;
        public Command Custom10EditCustomFieldCommand => Custom10.EditCustomFieldCommand;
        public string Custom10Label => Custom10.Label;
        public string Custom10Value => Custom10.Value;
        public bool Custom10HasBooleanValue => Custom10.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom10 { get; set; }

        public virtual bool Custom10BooleanValue
        {
            get => Custom10.CustomFieldBooleanValue;
            set => Custom10.CustomFieldBooleanValue = value;
        }

        public bool Custom11IsConfigured => Custom11.IsConfigured;
        public Command Custom11EditCustomFieldCommand => Custom11.EditCustomFieldCommand;
        public string Custom11Label => Custom11.Label;
        public string Custom11Value => Custom11.Value;
        public bool Custom11HasBooleanValue => Custom11.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom11 { get; set; }

        public virtual bool Custom11BooleanValue
        {
            get => Custom11.CustomFieldBooleanValue;
            set => Custom11.CustomFieldBooleanValue = value;
        }

        public bool Custom12IsConfigured => Custom12.IsConfigured;
        public Command Custom12EditCustomFieldCommand => Custom12.EditCustomFieldCommand;
        public string Custom12Label => Custom12.Label;
        public string Custom12Value => Custom12.Value;
        public bool Custom12HasBooleanValue => Custom12.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom12 { get; set; }

        public virtual bool Custom12BooleanValue
        {
            get => Custom12.CustomFieldBooleanValue;
            set => Custom12.CustomFieldBooleanValue = value;
        }

        public bool Custom13IsConfigured => Custom13.IsConfigured;
        public Command Custom13EditCustomFieldCommand => Custom13.EditCustomFieldCommand;
        public string Custom13Label => Custom13.Label;
        public string Custom13Value => Custom13.Value;
        public bool Custom13HasBooleanValue => Custom13.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom13 { get; set; }

        public virtual bool Custom13BooleanValue
        {
            get => Custom13.CustomFieldBooleanValue;
            set => Custom13.CustomFieldBooleanValue = value;
        }

        public bool Custom14IsConfigured => Custom14.IsConfigured;
        public Command Custom14EditCustomFieldCommand => Custom14.EditCustomFieldCommand;
        public string Custom14Label => Custom14.Label;
        public string Custom14Value => Custom14.Value;
        public bool Custom14HasBooleanValue => Custom14.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom14 { get; set; }

        public virtual bool Custom14BooleanValue
        {
            get => Custom14.CustomFieldBooleanValue;
            set => Custom14.CustomFieldBooleanValue = value;
        }

        /// <summary>
        /// Last of the fifteen slots. SerializeTimeEntry copies the matching Custom1–Custom15
        /// values of TimeEntry, which these view models edit.
        /// </summary>
        public bool Custom15IsConfigured => Custom15.IsConfigured;
        public Command Custom15EditCustomFieldCommand => Custom15.EditCustomFieldCommand;
        public string Custom15Label => Custom15.Label;
        public string Custom15Value => Custom15.Value;
        public bool Custom15HasBooleanValue => Custom15.CustomFieldHasBooleanValue;
        public ReadOnlyCustomFieldViewModel Custom15 { get; set; }

        public virtual bool Custom15BooleanValue
        {
            get => Custom15.CustomFieldBooleanValue;
            set => Custom15.CustomFieldBooleanValue = value;
        }

        
        /// <summary>
        /// Concatenates the localized title with CompanyNameSuffix from the base class.
        /// </summary>
        public override string PageTitle => PortableResources.Sign_In + CompanyNameSuffix;
        /// <summary>
        /// False by default, so SelectTeam does nothing unless a subclass overrides this.
        /// </summary>
        public virtual bool TeamCanBeChanged => false;
        /// <summary>
        /// Reads the GPS service's last cached position status on each access; OnPositionChanged
        /// and StartGPSService raise the notification that makes the UI read it again.
        /// </summary>
        public string GPSDescription => GPSService.LastCachedPosition.HumanReadableStatus;
        /// <summary>
        /// The setter keeps the list instance it is given and adds to it in place. An empty list
        /// gets the account's own user, so the selection is never empty right after assignment.
        /// Example: assigning new List&lt;IUser&gt;() yields one entry, the user whose ID is the
        /// account settings' UserID. A null value throws on Count.
        /// </summary>
        protected List<IUser> SelectedUsers
        {
            get => _selectedUsers;
            set
            {
                _selectedUsers = value;
                if (value.Count == 0)
                    _selectedUsers.Add(UsersService.Load(AccountSettingsService.Load().UserID, false));

                OnPropertyChanged(nameof(UsersDescription));
                OnPropertyChanged(nameof(UsersLabel));
            }
        }

        public string UsersLabel
        {
            get
            {
                // When the team cannot be changed and at most one user is selected, the plain
                // singular label is shown. Otherwise the count is prefixed. Example:
                // TeamCanBeChanged true and 3 users gives "3 " followed by the plural text; 1 user
                // gives "1 " followed by the singular.
                if (!TeamCanBeChanged && SelectedUsers?.Count <= 1)
                    return PortableResources.User;
                return $"{SelectedUsers?.Count} " + ((SelectedUsers?.Count == 1) ? PortableResources.User : PortableResources.Users);
            }
        }

        public virtual string UsersDescription
        {
            get
            {
                // With several users, each is shown as first initial plus last name, joined by ",
                // ". For example, users A X and C Y give "A. X, C Y" as "A. X, C. Y". Each such
                // user needs a non-empty FirstName, since its first character is read. A single
                // user shows the full name.
                if ((SelectedUsers != null) && SelectedUsers.Any())
                {
                    if (SelectedUsers.Count > 1)
                        return SelectedUsers?.Select(u => $"{u.FirstName[0]}. {u.LastName}").Aggregate((a, b) => $"{a}, {b}");
                    else
                        return SelectedUsers.First().FullName;
                }
                else
                    return PortableResources.Bitte_waehlen;
            }
        }

        public string ProjectDescription
        {
            get
            {
                if (TimeEntry.Project == null)
                    return PortableResources.Bitte_waehlen;

                // When the project has a client, the client name is shortened with DotTrim(18) and
                // placed before the project name, separated by " / ". The loaded Client is used if
                // present; otherwise it is loaded by ClientID.
                return TimeEntry.Project.ClientID.HasValue
                               ? (TimeEntry.Project.Client ?? ClientsService.Load(TimeEntry.Project.ClientID.Value, false)).Name.DotTrim(18) + " / " + TimeEntry.Project.Name
                               : TimeEntry.Project.Name;
            }
        }

        public string TaskDescription
        {
            get
            {
                if (TimeEntry.Task == null)
                    return PortableResources.Bitte_waehlen;
                return TimeEntry.Task.Description;
            }
        }

        /// <summary>
        /// Setting is allowed only through DoIfTimeEntryCanBeAltered. When that refuses, the entry
        /// keeps its old value, the check below finds a mismatch, and the notification makes a
        /// bound toggle read back the unchanged value.
        /// </summary>
        public virtual bool Billable
        {
            get
            {
                return TimeEntry.Billable;
            }
            set
            {
                DoIfTimeEntryCanBeAltered(() =>
                                          {
                                              TimeEntry.Billable = value;
                                              OnPropertyChanged();
                                          });
                if (TimeEntry.Billable != value)
                    OnPropertyChanged(nameof(Billable));
            }
        }

        public virtual bool TimeEntryTypeControlIsHidden => !TimeEntryTypeControlIsVisible;

        /// <summary>
        /// Plain wrapper without change notification: replacing the entry does not refresh any
        /// bound description, and the custom field view models keep the old entry until
        /// RebuildCustomFieldViewModels runs.
        /// </summary>
        protected TimeEntry TimeEntry
        {
            get => _timeEntry;
            set => _timeEntry = value;
        }

        /// <summary>
        /// Shows "-" when IsNothing reports the comment as empty, so the label never collapses.
        /// </summary>
        public string Comment => TimeEntry.Comment.IsNothing() ? "-" : TimeEntry.Comment;

        /// <summary>
        /// Loads the account settings on each read, so a changed override setting takes effect at
        /// the next notification, for example after a task is chosen.
        /// </summary>
        public virtual bool BillableIsVisible => AccountSettingsService.Load().TaskBillableFlagCanBeOverridden;

        /// <summary>
        /// Callback from the project list page, and also used by InitNewTimeEntry. For an unknown
        /// ID only Project is cleared: ProjectID keeps its old value and no notification is raised.
        /// </summary>
        protected void SetProject(int newProjectID)
        {
            if (ProjectsService.Exists(newProjectID))
            {
                TimeEntry.Project = ProjectsService.Load(newProjectID, true);
                TimeEntry.ProjectID = newProjectID;
                OnPropertyChanged(nameof(ProjectDescription));
            }
            else
                TimeEntry.Project = null;
        }

        /// <summary>
        /// Callback from the task list page. The current project is reloaded first, if it still
        /// exists, so the entry holds fresh project data before the task is applied.
        /// </summary>
        protected void SetTaskAndBillableFlag(int newTaskID)
        {
			if (TimeEntry.Project != null && ProjectsService.Exists(TimeEntry.Project.ID))
				TimeEntry.Project = ProjectsService.Load(TimeEntry.Project.ID, false);

			if (TasksService.Exists(newTaskID))
            {
                TimeEntry.Task = TasksService.Load(newTaskID, true);
                TimeEntry.TaskID = newTaskID;
                // Choosing a task always overwrites Billable with the task's own flag, replacing
                // any value the user set by hand before.
                TimeEntry.Billable = TimeEntry.Task.Billable;
            }
            else
                TimeEntry.Task = null;
            OnPropertyChanged(nameof(TaskDescription));
            OnPropertyChanged(nameof(Billable));
            OnPropertyChanged(nameof(BillableIsVisible));
        }

        /// <summary>
        /// Callback for the comment editing page; writes the text and refreshes the Comment
        /// binding.
        /// </summary>
        protected void SetComment(string newComment)
        {
            TimeEntry.Comment = newComment;
            OnPropertyChanged(nameof(Comment));
        }

        /// <summary>
        /// ProtectFromDoubleClickAsync wraps the push, so rapid taps do not open the user list page
        /// twice.
        /// </summary>
        protected virtual async void SelectTeam()
        {
            if (TeamCanBeChanged)
                await ProtectFromDoubleClickAsync(async () => await Navigation.PushAsync(CreateUserListPage()));
        }

        private async void SelectProject()
        {
            // The permission check runs first and the double-click guard inside it. Because the
            // async lambda is passed as an Action, DoIfTimeEntryCanBeAltered returns before the
            // page push finishes.
            DoIfTimeEntryCanBeAltered(async () => await ProtectFromDoubleClickAsync(async () =>
                                                                                     {
                                                                                         var page = CreateProjectListPage();
                                                                                         await Navigation.PushAsync(page);
                                                                                         // Dumps the global profiling log after the project
                                                                                         // list page has been pushed.
                                                                                         ProfilingTimer.DumpGlobalLog(false);
                                                                                     }));
        }

        private async void SelectTask()
        {
            DoIfTimeEntryCanBeAltered(async () => await ProtectFromDoubleClickAsync(async () => await Navigation.PushAsync(CreateTaskListPage())));
        }

        private async void EditComment()
        {
            // Opens the comment page with the current text; the edit comes back through SetComment
            // only if the entry may be altered.
            DoIfTimeEntryCanBeAltered(async () => await ProtectFromDoubleClickAsync(() => Navigation.PushAsync(PageFactory.CreateEditCommentPage(TimeEntry.Comment, SetComment))));
        }

        private void OnPositionChanged(object sender, GeoPosition e)
        {
            OnPropertyChanged(nameof(GPSDescription));
        }

        /// <summary>
        /// Hands two steps to the base class's transaction and validation helper: saving one entry
        /// per selected user, and popping back to the root page.
        /// </summary>
        public virtual async void SaveWithValidationErrorHandling()
        {
            await DoWithTransactionAndValidationErrorHandling(
                                                    async () => { await SaveTimeEntries(); },
                                                    async () => { await Navigation.PopToRootAsync(); });
        }

        /// <summary>
        /// Returns the first StopWatch-type entry of the given user, or null; a non-null result
        /// means that user has a stopwatch entry in the store.
        /// </summary>
        private TimeEntry GetRunningStopWatch(User user)
        {
            return TimeEntriesService.LoadFirstOrDefault(t => (t.Type == TimeEntryType.StopWatch) && (t.UserID == user.ID));
        }

        /// <summary>
        /// Checks a scanned tag in a fixed order, and the first failing check shows an error and
        /// stops. The user is looked up by a Pin equal to the tag's IdString. Then come the
        /// inactive check, the duplicate check and the running stopwatch check. Only a user who
        /// passes all four checks is added.
        /// </summary>
        public virtual void OnTagScanned(object sender, NfcTag nfcTag)
        {
            var user = UsersService.LoadFirstOrDefault(u => u.Pin == nfcTag.IdString);
            if (user == null)
            {
                UserDialogs.ShowError(string.Format(PortableResources.Diese_Chipkarte_ist_keinem_Mitarbeiter_der_Firma__0__zugeordnet_, AccountSettingsService.Load().CompanyName));
                return;
            }

            // An inactive user with a stopwatch entry passes this check, but the stopwatch check
            // below then rejects the same user with the "already clocked in" message that shows
            // the start time.
            if (!user.Active && GetRunningStopWatch(user) == null)
            {
                UserDialogs.ShowError(string.Format(PortableResources.This_user_account_has_been_disabled_on_the_EvroTro_Server__For_more_information__please_contact_your_administrator_, user.FullName));
                return;
            }

            if (SelectedUsers.Any(u => u.ID == user.ID))
            {
                UserDialogs.ShowError(PortableResources.You_have_already_scanned_this_chip_card_, 3000);
                return;
            }

            var runningStopWatch = TimeEntriesService.LoadFirstOrDefault(t => (t.Type == TimeEntryType.StopWatch) && (t.UserID == user.ID));
            if (runningStopWatch != null)
            {
                UserDialogs.ShowError(string.Format(PortableResources._0__ist_bereits_seit__1_f__eingestempelt_, user.FullName, runningStopWatch.StartTime), 3000);
                return;
            }

            // Newly scanned users go to the front of the list, so UsersDescription lists the most
            // recent scan first.
            SelectedUsers.Insert(0, user);
            OnPropertyChanged(nameof(UsersDescription));
            OnPropertyChanged(nameof(UsersLabel));
        }

        /// <summary>
        /// Builds one copy per selected user, so three selected users produce three entries, each
        /// with its own ClientSideID. At least one user must be selected, because First() throws on
        /// an empty list.
        /// </summary>
        protected virtual async Task<IEnumerable<TimeEntry>> SaveTimeEntries()
        {
            var lastCreatedTimeEntryType = TimeEntryType.StartEnd;
            var newTimeEntries = SelectedUsers.Select(user =>
                                                      {
                                                          return SerializeTimeEntry(user.ID);
                                                      }).ToList();
            // The type of the first copy is stored as the last used type; all copies take their
            // Type from the same edited entry before subclasses adjust it.
            lastCreatedTimeEntryType = newTimeEntries.First().Type;
            await SaveTimeEntryToDB(newTimeEntries);

            // The highlight deadline is the current time plus two seconds; the IDs of the saved
            // copies are stored with it.
            var inTenSeconds = DateTimeProvider.Now.AddSeconds(2);
            AccountSettingsService.Update(s =>
                                          {
                                              s.LastTimeEntryType = lastCreatedTimeEntryType;
                                              s.HighlightTimeEntriesUntil = inTenSeconds;
                                              s.TimeEntryToHighlightIDs = newTimeEntries.Select(e => e.ID);
                                          });

            ShowSuccessMessage();

            return newTimeEntries;
        }

        /// <summary>
        /// Overridable persistence step; the base version adds all copies in one AddAsync call.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task SaveTimeEntryToDB(List<TimeEntry> newTimeEntries)
        {
            await TimeEntriesService.AddAsync(newTimeEntries);
        }

        protected abstract void ShowSuccessMessage();
        protected abstract void SerializeTimeEntryType(TimeEntry result);
        protected abstract void SerializeStartAndEndTimes(TimeEntry result);

        /// <summary>
        /// Copies the edited entry's shared values into a new entry for one user. Project and task
        /// IDs come from the loaded objects, with 0 when none is set, not from the ProjectID and
        /// TaskID fields. ChangedSinceLastSynchronization marks the copy for the next sync.
        /// </summary>
        protected virtual TimeEntry SerializeTimeEntry(int userID)
        {
            var result = new TimeEntry
                         {
                             ProjectID = TimeEntry.Project?.ID ?? 0,
                             TaskID = TimeEntry.Task?.ID ?? 0,
                             UserID = userID,
                             Billable = TimeEntry.Billable,
                             Custom1 = TimeEntry.Custom1,
                             Custom2 = TimeEntry.Custom2,
                             Custom3 = TimeEntry.Custom3,
                             Custom4 = TimeEntry.Custom4,
                             Custom5 = TimeEntry.Custom5,
                             Custom6 = TimeEntry.Custom6,
                             Custom7 = TimeEntry.Custom7,
                             Custom8 = TimeEntry.Custom8,
                             Custom9 = TimeEntry.Custom9,
                             Custom10 = TimeEntry.Custom10,
                             Custom11 = TimeEntry.Custom11,
                             Custom12 = TimeEntry.Custom12,
                             Custom13 = TimeEntry.Custom13,
                             Custom14 = TimeEntry.Custom14,
                             Custom15 = TimeEntry.Custom15,
                             Comment = TimeEntry.Comment,
                             ChangedSinceLastSynchronization = true,
                             Type = TimeEntry.Type,
                             ClientSideID = Guid.NewGuid()
                         };

            // The subclass hooks run after the copy, so they can overwrite Type and set the start
            // and end times on the copy.
            SerializeTimeEntryType(result);
            SerializeStartAndEndTimes(result);
            return result;
        }

        /// <summary>
        /// Each getter creates a new Command instance, so every read of a command property returns
        /// a different object.
        /// </summary>
        public ICommand SaveCommand => new Command(SaveWithValidationErrorHandling);
        public ICommand SelectProjectCommand => new Command(SelectProject);
        public ICommand SelectTeamCommand => new Command(SelectTeam);
        public ICommand SelectTaskCommand => new Command(SelectTask);
        public ICommand EditCommentCommand => new Command(EditComment);

        /// <summary>
        /// New entries, with ID 0, can always be changed; stored entries only when the account
        /// settings allow retroactive changes. Otherwise an error is shown, with an extra hint
        /// about deleting when the entry is a StopWatch. Example: editing a stored StartEnd entry
        /// without that permission shows only the first sentence.
        /// </summary>
        public void DoIfTimeEntryCanBeAltered(Action action)
            {
                if ((TimeEntry.ID == 0) || (AccountSettingsService.Load().CanChangeTimeEntriesRetroactively))
                    action();
                else
                    UserDialogs.ShowError(PortableResources.You_are_not_allowed_to_alter_time_entries_retroactively__Please_contact_your_superior_if_you_need_to_make_any_corrections_ + " " + ((TimeEntry.Type == TimeEntryType.StopWatch) ? PortableResources.You_can_also_choose_to_delete_the_the_time_entry_instead_ : ""));
            }
        }
    }

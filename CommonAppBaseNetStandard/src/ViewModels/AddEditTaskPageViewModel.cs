/*
 * Backs the page that creates or edits a task. Init loads an existing task or creates one marked
 * billable, and the name, comment and billable properties map onto that task, with the name stored
 * as its Description. Save sets the changed flag, adds or updates depending on whether the ID is
 * 0, optionally removes the page below, reports the ID through the callback and pops.
 * OnEntityIDChanged keeps the held task's ID current when it is replaced.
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
    public class AddEditTaskPageViewModel : PageViewModel, IDataEntryPageViewModel
    {
        private readonly IEntityService<Task> _tasksEntityService;

        /// <summary>
        /// Empty until Init replaces it, so the bindings never see null.
        /// </summary>
        private Task _task = new Task();
        public int TotalCharactersAllowed { get; set; } = 1500;

        /// <summary>
        /// Optional callback given the saved task's ID; it may be null.
        /// </summary>
        private Action<int> _newTaskIdAction;
        private bool _popTwiceOnSave;

        /// <summary>
        /// The publisher and internet status parameters come in a different order from the base
        /// constructor's, and are passed on in the base's order.
        /// </summary>
        public AddEditTaskPageViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters,
            IEntityService<Task> tasksEntityService, INavigation navigation, ITimeTrackingPageFactory pageFactory,
            INotificationsService notificationsService, IDomainSyncManager domainSyncManager,
            IAccountSettingsService<AccountSetting> accountSettingsService, EntityIDUpdatePublisher entityIDUpdatePublisher, IInternetStatusService internetStatusService)
      : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
        {
            _tasksEntityService = tasksEntityService;
        }

        public override string BackButtonTitle
        {
            get { return PortableLocalized.PortableResources.Abbrechen; }
        }

        /// <summary>
        /// Exposed as the task name but stored in the task's Description field.
        /// </summary>
        public string TaskName
        {
            get { return _task.Description; }
            set { _task.Description = value; }
        }

        public string Comment
        {
            get { return _task.Comment; }
            set { _task.Comment = value; }
        }

        public override string PageTitle
        {
            get { return _task.ID == 0 ? PortableLocalized.PortableResources.New_Task : PortableLocalized.PortableResources.Edit_Task; }
        }

        public Command SaveCommand
        {
            get { return new Command(Save); }
        }

        /// <summary>
        /// A null taskID creates a new task that is billable by default; otherwise the stored task
        /// is loaded as is.
        /// </summary>
        public void Init(int? taskID, bool popTwiceOnSave, Action<int> newTaskIdAction)
        {
            _newTaskIdAction = newTaskIdAction;
            _popTwiceOnSave = popTwiceOnSave;

            if (taskID != null)
            {
                _task = _tasksEntityService.Load(taskID.Value);
            }
            else
            {
                _task = new Task { Billable = true };
            }
        }

        /// <summary>
        /// Only a Task notice whose OldID matches the held task's ID changes it; for example, OldID
        /// 3 and NewID 19 turn a held ID of 3 into 19.
        /// </summary>
        protected override void OnEntityIDChanged(object sender, EntityIDUpdateNotificationArgs e)
        {
            if (e.EntityType == typeof(Task) && e.OldID == _task.ID)
            {
                _task.ID = e.NewID;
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
                        // Set before persisting so that the stored record is flagged as changed.
                        _task.ChangedSinceLastSynchronization = true;

                        if (_task.ID == 0)
                        {
                            await _tasksEntityService.AddAsync(_task);
                        }
                        else
                        {
                            await _tasksEntityService.UpdateAsync(_task);
                        }

                        // Also pop New-Task Page on SAVE
                        if (_popTwiceOnSave)
                        {
                            // Index Count-2 is the page under this one; removing it makes the
                            // single PopAsync return two levels.
                            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                        }

                        // Runs after the page below has been removed and before the pop, with the
                        // ID as it is after the save.
                        _newTaskIdAction?.Invoke(_task.ID);

                        await Navigation.PopAsync(true);
                        return;
                    }
                    catch (ValidationException ex)
                    {
                        // Only the first validation message is shown; any other exception shows
                        // its own message.
                        UserDialogs.ShowError(ex.Errors.First().ErrorMessage, 3000);
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.ShowError(ex.Message, 3000);
                    }
                });
            });
        }

        /// <summary>
        /// Loads the account settings on every read; the value does not depend on the task.
        /// </summary>
        public bool BillableIsVisible
        {
            get { return _accountSettingsService.Load().BillabilityIsVisible; }
        }

        public bool Billable
        {
            get { return _task.Billable; }
            set { _task.Billable = value; }
        }
    }
}

/*
 * Provides a task list grouped by first letter, used either to pick a task for a caller or to
 * administer tasks. The view model hands a private builder to its base class and keeps a static
 * reference to it, so Init can set the project filter and AddEntity can discard the builder's
 * cache. On its first build, the builder loads and filters the tasks and caches them. Every later
 * build filters that cache by search text and groups it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.ViewModels.EntityLists
{
    /// <summary>
    /// Holds the items whose descriptions start with the same upper-cased letter. FirstLetter is
    /// that grouping key.
    /// </summary>
    public class TaskListGroup : List<TaskListItem>
    {
        public TaskListGroup(IEnumerable<TaskListItem> tasks, string firstLetter) : base(tasks)
        {
            FirstLetter = firstLetter;
        }

        public string FirstLetter { get; set; }
    }

    public class TaskListItem
    {
        public int ID { get; set; }
        public bool Billable { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// The label is picked from the localized resources according to Billable.
        /// </summary>
        public string BillabilityString =>
            Billable ? PortableLocalized.PortableResources.Billable : PortableLocalized.PortableResources.Not_billable;

        public bool BillabilityIsVisible { get; set; }

        public bool Selected { get; set; }
    }

    public class TaskListPageViewModel : AbstractEntityListPageViewModel<TaskListGroup, TaskListItem, DataObjects.Task>
    {
        /// <summary>
        /// Static because instance fields cannot be referenced inside the base constructor
        /// arguments where the builder is created. The field is shared by all instances, so each
        /// newly constructed view model replaces it.
        /// </summary>
        private static TaskListBuilder _tasksListBuilder;
        private readonly IEntityService<Project> _projectsService;
        private Action<int> _onTaskSelectedAction;

        public TaskListPageViewModel(IMyUserDialogs userDialogs, IEntityService<DataObjects.Task> entityService,
            IClientSpecificParameters clientSpecificParameters, INavigation navigation, ITimeTrackingPageFactory pageFactory,
            IAccountSettingsService<AccountSetting> accountSettingsService, INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager, IInternetStatusService internetStatusService, IBackgroundThreadService backgroundThreadService,
            IEntityService<Project> projectsService, EntityServices.Base.EntityIDUpdatePublisher entityIDUpdatePublisher)
            : base(userDialogs, entityService, clientSpecificParameters, navigation, pageFactory, accountSettingsService,
            notificationsService, domainSyncManager, internetStatusService, backgroundThreadService, _tasksListBuilder =
            new TaskListBuilder(accountSettingsService, entityService, projectsService), entityIDUpdatePublisher)
        {
            _projectsService = projectsService;
        }

        public override string PageTitle => ForAdministration ? Localized.Admin.Tätigkeitenverwaltung : PortableLocalized.PortableResources.Select_a_Task;

        public override bool AddEntityVisible => _accountSettingsService.Load().TaskAdministrationAllowed && !ClientSpecificParameters.IsMultiUserApp;

        protected override string NoItemsFoundFormatString => PortableLocalized.PortableResources.No_tasks_are_matching___0__;
        protected override string NoEntitiesAssignedContactYourAdminString => PortableLocalized.PortableResources.You_cannot_create_any_time_entries_since_no_tasks_have_been_assigned_to_your_user_account__Please_contact_your_administrator_;
        protected override string AddAnEntityString => PortableLocalized.PortableResources.There_are_no_tasks__Please_click_on_the_plus_sign_to_add_a_new_task;

        /// <summary>
        /// Stores the project filter on the builder and stores the callback. ItemTapped and
        /// AddEntity use the callback to decide between picking mode and editing mode.
        /// </summary>
        public void Init(int selectedTaskId, Action<int> onTaskSelectedAction, bool forAdministration, int? forProjectID)
        {
            base.Init(selectedTaskId, forAdministration);
            _tasksListBuilder.ForProjectID = forProjectID;
            _onTaskSelectedAction = onTaskSelectedAction;
        }

        /// <summary>
        /// Taps are ignored while the view is hidden. In picking mode, the tapped ID is reported,
        /// remembered as LastTaskID and the page is popped. Without a callback, the edit page is
        /// opened instead.
        /// </summary>
        public async Task ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (!ViewIsVisible) return;
            await ProtectFromDoubleClickAsync(async () =>
            {
                var taskID = ((TaskListItem) e.Item).ID;
                if (_onTaskSelectedAction != null)
                {
                    _onTaskSelectedAction(taskID);
                    _accountSettingsService.Update(s => s.LastTaskID = taskID);
                    await Navigation.PopAsync();
                }
                else
                {
                    await Navigation.PushAsync(PageFactory.CreateEditTaskPage(taskID));
                }
            });
        }

        public override void SetSelectedEntity(int selectedEntityId)
        {
            SelectedEntity = _entityService.LoadFirstOrDefault(p => p.ID == selectedEntityId);
            // Raises the notification so bindings reread SelectedItem after SelectedEntity is
            // replaced.
            OnPropertyChanged(nameof(SelectedItem));
        }

        /// <summary>
        /// The page receives a callback that runs with the new task's ID after creation. If the
        /// filtered project does not yet allow that task, the callback links the task to the
        /// project first.
        /// </summary>
        public override async void AddEntity()
        {
            await ProtectFromDoubleClickAsync(async () =>
            {
                await Navigation.PushAsync(PageFactory.CreateAddTaskPage(_onTaskSelectedAction != null, async newTaskID =>
                {
                    // When ForProjectID is null, no project ID equals it, so selectedProject is
                    // null and no project is changed.
                    var selectedProject = _projectsService.LoadFirstOrDefault(p => p.ID == _tasksListBuilder.ForProjectID);
                    if (selectedProject != null && !selectedProject.AllowsSelectingTaskID(newTaskID))
                    {
                        // AssignedTasks is a comma-separated ID list, so "3,5" with new ID 9
                        // becomes "3,5,9". Discarding the cache afterwards makes the next build
                        // reload the tasks and include the new one.
                        selectedProject.AssignedTasks += "," + newTaskID;
                        await _projectsService.UpdateAsync(selectedProject);
                        _tasksListBuilder.DiscardCache();
                    }
                    _onTaskSelectedAction?.Invoke(newTaskID);
                    // LastTaskID is only recorded outside administration mode.
                    if (!ForAdministration) _accountSettingsService.Update(s => s.LastTaskID = newTaskID);
                }));
            });
        }

        private class TaskListBuilder : IEntityListBuilder<TaskListGroup, TaskListItem, DataObjects.Task>
        {
            private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
            private readonly IEntityService<Project> _projectsService;
            private readonly IEntityService<DataObjects.Task> _tasksService;
            /// <summary>
            /// Filled on the first build and reused until DiscardCache. The Selected flags and
            /// billability visibility are therefore fixed at the values from that first build.
            /// </summary>
            private List<TaskListItem> _cachedTaskListItems;
            internal int? ForProjectID = null;

            public TaskListBuilder(IAccountSettingsService<AccountSetting> accountSettingsService, IEntityService<DataObjects.Task> tasksService,
                IEntityService<Project> projectsService)
            {
                _accountSettingsService = accountSettingsService;
                _tasksService = tasksService;
                _projectsService = projectsService;
            }

            public Tuple<List<TaskListGroup>, TaskListItem> BuildListItems(string searchString, DataObjects.Task selectedEntity)
            {
                bool billabilityIsVisible = _accountSettingsService.Load().BillabilityIsVisible;
                // The project is loaded only when the ID is non-zero and exists. Otherwise
                // forProject is null, which turns off the project filter below.
                var forProject = ForProjectID.HasValue && ForProjectID.Value != 0 && _projectsService.Exists(ForProjectID.Value)
                    ? _projectsService.Load(ForProjectID.Value, false)
                    : null;

                int? preselectedID = selectedEntity?.ID;
                // Inactive tasks are excluded unless the task is the preselected one, so a current
                // selection stays visible. Tasks are sorted by description before the list is
                // cached.
                _cachedTaskListItems = _cachedTaskListItems ?? _tasksService.LoadAll(p => p.Active || p.ID == preselectedID, true)
                    .Where(t => !ForProjectID.HasValue || forProject == null || forProject.AllowsSelectingTaskID(t.ID))
                    .OrderBy(t => t.Description)
                    .Select(t => new TaskListItem {ID = t.ID, Description = t.Description, Billable = t.Billable,
                        BillabilityIsVisible = billabilityIsVisible, Selected = selectedEntity?.ID == t.ID })
                    .ToList();

                // The search ignores case, and a null search keeps every item. The key is the
                // upper-cased first character, so "deploy" and "Design" share group "D". Groups
                // follow the order in which their first member appears in the sorted cache.
                var sortedTaskListGroups = (from task in _cachedTaskListItems
                    where searchString == null || task.Description.ToLower().Contains(searchString.ToLower())
                    group task by task.Description.Substring(0, 1).ToUpper()
                    into taskGroup
                    where taskGroup.Any()
                    select new TaskListGroup(taskGroup, taskGroup.Key)).ToList();

                // Flattens the groups and returns the item matching the selected entity. The
                // result is null when nothing is selected or the search hid that item.
                var selectedTask = sortedTaskListGroups.SelectMany(g => g, (g, t) => new {g, t}).Where(a => a.t.ID == selectedEntity?.ID)
                    .Select(a => a.t).FirstOrDefault();

                return Tuple.Create(sortedTaskListGroups, selectedTask);
            }

            public void DiscardCache()
            {
                // Setting the cache to null makes the next BuildListItems reload the tasks from
                // the services.
                _cachedTaskListItems = null;
            }
        }
    }
}

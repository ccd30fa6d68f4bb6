/*
 * Keeps tasks consistent with time entries, the task IDs listed on projects and the last-used task
 * setting. UpdateEntityIDAsync adds the task under the new ID, rewrites every reference to the old
 * ID and then deletes the old row. Time entries are rewritten through the repository directly,
 * while CascadeDelete and Delete's guard go through the time-entry service. Delete refuses a task
 * that has time entries or a positive ID, unless the caller says it existed server-side.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;
using FluentValidation;
using Task = CommonAppBaseNetStandard.DataObjects.Task;

namespace CommonAppBaseNetStandard.EntityServices
{
    public class TasksEntityService : AbstractSoftDeletableEntityService<Task>
    {
        /// <summary>
        /// Lets an ID change rewrite time entries through the repository rather than the service.
        /// </summary>
        private readonly IRepository<TimeEntry> _timeEntriesRepository;
        private readonly IEntityService<TimeEntry> _timeEntriesService;
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        /// <summary>
        /// Projects list explicitly assigned task IDs that must be rewritten when a task's ID
        /// changes.
        /// </summary>
        private readonly IRepository<Project> _projectsRepository;

        public TasksEntityService(IRepository<Task> repository, IEntityValidator<Task> validator, 
            IRepository<TimeEntry> timeEntriesRepository, 
            ILogger logger,
            IEntityService<TimeEntry> timeEntriesService,
            EntityIDUpdatePublisher entityIDUpdatePublisher,
            IAccountSettingsService<AccountSetting> accountSettingsService,
            IRepository<Project> projectsRepository) : base(repository, validator, logger, entityIDUpdatePublisher)
        {
            _timeEntriesRepository = timeEntriesRepository;
            _timeEntriesService = timeEntriesService;
            _accountSettingsService = accountSettingsService;
            _projectsRepository = projectsRepository;
        }

        /// <summary>
        /// Equal IDs do nothing. Otherwise the steps run in order: store under newID, move
        /// references, publish, delete oldID.
        /// </summary>
        public override async System.Threading.Tasks.Task UpdateEntityIDAsync(Task entity, int newID)
        {
            if (entity.ID != newID)
            {
                var oldID = entity.ID;
                entity.ID = newID;
                // Unlike the project service, there is no Exists check here, so the task is always
                // added under newID.
                AddWithoutValidation(entity);

                // Each time entry with TaskID equal to oldID is pointed at newID and saved without
                // validation.
                foreach (var timeEntry in _timeEntriesRepository.LoadAll(t => t.TaskID == oldID, false))
                {
                    timeEntry.TaskID = newID;
                    _timeEntriesRepository.UpdateWithoutValidation(timeEntry);
                }

                if (_accountSettingsService.Load().LastTaskID == oldID)
                    _accountSettingsService.Update(s => s.LastTaskID = newID);

                // Only projects whose AssignedTasks is not null are scanned, and each one's
                // ExplicitlyAssignedTaskIDs is copied to a list before it is checked.
                foreach (var project in _projectsRepository.LoadAll(t => t.AssignedTasks != null, false))
                {
                    var updatedAssignedTaskIDs = project.ExplicitlyAssignedTaskIDs.ToList();
                    if (updatedAssignedTaskIDs.Contains(oldID))
                    {
                        // Remove drops only the first occurrence and Add appends. Example: [3, -2,
                        // 7] with oldID -2 and newID 15 becomes [3, 7, 15].
                        updatedAssignedTaskIDs.Remove(oldID);
                        updatedAssignedTaskIDs.Add(newID);
                        project.ExplicitlyAssignedTaskIDs = updatedAssignedTaskIDs;
                        // The project is marked as changed since the last synchronization before
                        // it is saved.
                        project.ChangedSinceLastSynchronization = true;
                        _projectsRepository.Update(project);
                    }
                }

                // Subscribers are told about the change before the old row is deleted. Passing
                // true skips Delete's guards.
                PublishEntityIDChange(entity.ID, oldID);
                Delete(oldID, true);
            }
        }

        public override void CascadeDelete(int toDelete, bool evenIfEntityExistedOnServerSide, bool evenIfResourceIsLocked = false)
        {
            // Time entries with this TaskID, hidden ones included, are cascade-deleted first with
            // the caller's flags. The task's Delete gets evenIfEntityExistedOnServerSide but not
            // evenIfResourceIsLocked.
            foreach (var timeEntryWhichPointsToTheTask in _timeEntriesService.LoadAllIncludingHiddenEntities(t => t.TaskID == toDelete, false))
                _timeEntriesService.CascadeDelete(timeEntryWhichPointsToTheTask.ID, evenIfEntityExistedOnServerSide, evenIfResourceIsLocked);
            Delete(toDelete, evenIfEntityExistedOnServerSide);
        }

        public override IEntityService<Task> Delete(int id, bool evenIfEntityExistedOnServerSide)
        {
            // With the flag false, any time entry on the task throws, and so does a positive id.
            // Example: id 8 throws even when it has no entries.
            if (!evenIfEntityExistedOnServerSide)
            {
                if (_timeEntriesService.LoadFirstOrDefault(t => t.TaskID == id) != null)
                    throw new ValidationException(PortableResources.It_is_not_possible_to_delete_this_task_from_this_app_since_there_is_at_least_one_time_entry_assigned_to_it_already__You_can_still_rename_the_task_though_);
                if (id > 0)
                    throw new ValidationException(PortableResources.It_is_not_possible_to_delete_this_task_in_this_app_since_it_has_already_been_uploaded_to_the_EvroTro_Website__You_might_still_be_be_able_to_delete_it_if_you_go_to_the_Website_though_);
            }
            // Once the guards pass, base.Delete always gets true, whatever the caller passed.
            return base.Delete(id, true);
        }
    }
}

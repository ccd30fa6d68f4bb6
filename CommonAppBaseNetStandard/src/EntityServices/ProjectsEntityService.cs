/*
 * Keeps projects, their time entries and the last-used project setting consistent when a project
 * is deleted or its ID is replaced. UpdateEntityIDAsync stores the project under the new ID, moves
 * time entries and the account setting off the old ID, publishes the change and then drops the old
 * row. CascadeDelete removes the referencing time entries before the project itself. Delete
 * refuses to remove a project that still has a time entry or has a positive ID, unless told the
 * entity existed server-side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;
using FluentValidation;

namespace CommonAppBaseNetStandard.EntityServices
{
    public class ProjectsEntityService : AbstractSoftDeletableEntityService<Project>
    {
        /// <summary>
        /// Used both to move time entries to a new project ID and to find or cascade-delete the
        /// entries that reference a project.
        /// </summary>
        private readonly IEntityService<TimeEntry> _timeEntriesService;
        /// <summary>
        /// Holds LastProjectID, which must follow the project when its ID changes.
        /// </summary>
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;

        public ProjectsEntityService(IRepository<Project> repository, 
            IEntityValidator<Project> validator, 
            IEntityService<TimeEntry> timeEntriesService,
            ILogger logger,
            EntityIDUpdatePublisher entityIDUpdatePublisher,
            IAccountSettingsService<AccountSetting> accountSettingsService)
            : base(repository, validator, logger, entityIDUpdatePublisher)
        {
            _timeEntriesService = timeEntriesService;
            _accountSettingsService = accountSettingsService;
        }

        /// <summary>
        /// Time entries with this ProjectID, hidden ones included, are cascade-deleted first with
        /// the same flags. The project's own Delete then gets evenIfEntityExistedOnServerSide but
        /// not evenIfResourceIsLocked.
        /// </summary>
        public override void CascadeDelete(int toDelete, bool evenIfEntityExistedOnServerSide, bool evenIfResourceIsLocked = false)
        {
            foreach (var timeEntryWhichPointsToTheProject in _timeEntriesService.LoadAllIncludingHiddenEntities(t => t.ProjectID == toDelete, false))
                _timeEntriesService.CascadeDelete(timeEntryWhichPointsToTheProject.ID, evenIfEntityExistedOnServerSide, evenIfResourceIsLocked);
            Delete(toDelete, evenIfEntityExistedOnServerSide);
        }

        public override async Task UpdateEntityIDAsync(Project entity, int newID)
        {
            // Equal IDs do nothing. Example: old -4, new 12 gives entity ID 12, time entries with
            // ProjectID -4 set to 12, LastProjectID -4 set to 12, and row -4 deleted.
            if (entity.ID != newID)
            {
                var oldID = entity.ID;
                entity.ID = newID;
                // The project is only added when no row with the new ID exists yet, so an existing
                // row is left in place.
                if (!Exists(entity.ID)) // the server's project may be here already (a name conflict maps onto it)
                    AddWithoutValidation(entity);

                foreach (var timeEntry in _timeEntriesService.LoadAll(t => t.ProjectID == oldID, false))
                {
                    timeEntry.ProjectID = newID;
                    await _timeEntriesService.UpdateAsyncWithoutValidation(timeEntry);
                }
                if (_accountSettingsService.Load().LastProjectID == oldID)
                    _accountSettingsService.Update(s => s.LastProjectID = newID);

                PublishEntityIDChange(entity.ID, oldID);
                // The old row goes last, after every reference has moved. Passing true skips this
                // class's time-entry and positive-ID guards.
                Delete(oldID, true);
            }
        }

        public override IEntityService<Project> Delete(int id, bool evenIfEntityExistedOnServerSide)
        {
            // With the flag false there are two guards. Any time entry on the project throws, and
            // so does a positive id. Example: id -3 with no entries passes, while id 5 throws.
            if (!evenIfEntityExistedOnServerSide)
            {
                if (_timeEntriesService.LoadFirstOrDefault(t => t.ProjectID == id) != null)
                    throw new ValidationException(PortableResources.It_is_not_possible_to_delete_this_project_from_this_app_since_there_is_at_least_one_time_entry_assigned_to_it_already__You_can_still_rename_the_project_or_reassign_it_to_a_different_client_though_);
                if (id > 0)
                    throw new ValidationException(PortableResources.It_is_not_possible_to_delete_this_project_in_this_app_since_it_has_already_been_uploaded_to_the_EvroTro_Website__You_might_still_be_be_able_to_delete_it_if_you_go_to_the_Website_though_);
            }
            // The caller's flag is passed on unchanged.
            return base.Delete(id, evenIfEntityExistedOnServerSide);
        }
    }
}

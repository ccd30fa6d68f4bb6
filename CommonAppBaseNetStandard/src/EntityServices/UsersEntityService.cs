/*
 * Adds user-specific handling to the soft-deletable service: moving a user to a new ID also moves
 * its time entries, and a cascade delete removes the user's time entries first.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.MiscServices;
using FluentValidation;

namespace CommonAppBaseNetStandard.EntityServices
{
    public class UsersEntityService : AbstractSoftDeletableEntityService<User>
    {
        readonly IRepository<TimeEntry> _timeEntriesRepository;
        readonly IEntityService<TimeEntry> _timeEntriesService;
        readonly IEntityService<Department> _departmentsService;

        public UsersEntityService(
            IRepository<User> repository,
            IEntityValidator<User> validator,
            IRepository<TimeEntry> timeEntriesRepository,
            ILogger logger,
            IEntityService<TimeEntry> timeEntriesService,
            IEntityService<Department> departmentsService,
            EntityIDUpdatePublisher entityIDUpdatePublisher)
            : base(repository, validator, logger, entityIDUpdatePublisher)
        {
            _timeEntriesRepository = timeEntriesRepository;
            _timeEntriesService = timeEntriesService;
            _departmentsService = departmentsService;
        }

        public override async System.Threading.Tasks.Task UpdateEntityIDAsync(User entity, int newID)
        {
            // An unchanged ID does nothing, which avoids adding and then deleting the same row.
            if (entity.ID != newID)
            {
                // The moves below are several separate writes, so a running transaction is
                // required.
                _repository.AssertTransactionRunning();
                int oldID = entity.ID;

                entity.ID = newID;

                // Make sure the referenced Department is on the server:
                if (entity.DepartmentID.HasValue)
                {
                    _departmentsService.LoadFirstOrDefault(e => e.ID == entity.DepartmentID);
                }

                // The user is added under the new ID before any time entry is repointed, so the
                // new user row already exists when they change.
                AddWithoutValidation(entity);

                // Change all time entries' UserIDs:
                foreach (TimeEntry timeEntry in _timeEntriesRepository.LoadAll(t => t.UserID == oldID))
                {
                    timeEntry.UserID = newID;
                    // Goes through the time entry repository, so the time entry service's hooks
                    // and filtering do not run.
                    _timeEntriesRepository.UpdateWithoutValidation(timeEntry);
                }
                // Unlike the base method, the event is published before the old user row is
                // deleted.
                PublishEntityIDChange(newID, oldID);
                Delete(oldID, true);
            }
        }

        public override void CascadeDelete(int toDelete, bool evenIfEntityExistedOnServerSide, bool evenIfResourceIsLocked)
        {
            //delete all time entries
            foreach (TimeEntry timeEntry in _timeEntriesService.LoadAllIncludingHiddenEntities(t => t.UserID == toDelete))
            {
                _timeEntriesService.CascadeDelete(timeEntry.ID, evenIfEntityExistedOnServerSide, evenIfResourceIsLocked);
            }
            //delete the user
            Delete(toDelete, evenIfEntityExistedOnServerSide);
        }
    }
}

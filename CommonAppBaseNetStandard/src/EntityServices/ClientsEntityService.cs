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
    /// <summary>
    /// Service for managing Client objects
    /// </summary>
    public class ClientsEntityService : AbstractSoftDeletableEntityService<Client>
    {
        private readonly IRepository<Project> _projectsRepository;
        private readonly IEntityService<Project> _projectsService;

        public ClientsEntityService(IRepository<Project> projectsRepository, IEntityValidator<Client> validator, IRepository<Client> clientsRepository, ILogger logger, /* For cascade deletion, provide the services*/
            IEntityService<Project> projectsService, IEntityService<TimeEntry> timeEntriesService, EntityIDUpdatePublisher entityIDUpdatePublisher) :
            base(clientsRepository, validator, logger, entityIDUpdatePublisher)
        {
            _projectsRepository = projectsRepository;
            _projectsService = projectsService;
        }

        /// <summary>
        /// Moves a client to a new ID. It is stored under the new ID if absent, then projects are
        /// pointed at it, the change is published, and the old row is removed last, so projects
        /// never reference a missing client. Delete with true bypasses the project and positive-ID
        /// checks in Delete.
        /// </summary>
        public async override Task UpdateEntityIDAsync(Client entity, int newID)
        {
            if (entity.ID != newID)
            {
                int oldID = entity.ID;

                entity.ID = newID;
                // If a row with the new ID already exists it is kept, not overwritten.
                if (!Exists(entity.ID))
                {
                    AddWithoutValidation(entity); // this uses the new ID, so we don't have to update the task's ID property
                }

                // update references
                foreach (var project in _projectsRepository.LoadAll(t => t.ClientID == oldID))
                {
                    project.ClientID = newID;
                    _projectsRepository.UpdateWithoutValidation(project);
                }

                PublishEntityIDChange(newID, oldID);

                // delete old Obejct
                Delete(oldID, true);
            }
        }

        /// <summary>
        /// Each project, hidden ones included, is cascade-deleted first, then the client itself.
        /// </summary>
        public override void CascadeDelete(int toDelete, bool evenIfEntityExistedOnServerSide, bool evenIfResourceIsLocked)
        {
            // here we need the services in case the available object is not available locally (IncludingAvailableEntities)
            foreach (var project in _projectsService.LoadAllIncludingHiddenEntities(project => project.ClientID == toDelete))
            {
                _projectsService.CascadeDelete(project.ID, evenIfEntityExistedOnServerSide, evenIfResourceIsLocked);
            }

            Delete(toDelete, evenIfEntityExistedOnServerSide);
        }

        /// <summary>
        /// When evenIfEntityExistedOnServerSide is false, deletion is refused if any project
        /// references the client or its ID is positive.
        /// </summary>
        public override IEntityService<Client> Delete(int id, bool evenIfEntityExistedOnServerSide)
        {
            // if the entity did no exist on the server side (deleted locally only) we can simply delete it
            if (!evenIfEntityExistedOnServerSide && !evenIfEntityExistedOnServerSide) // could also use just one
            {
                var projects = _projectsService.LoadFirstOrDefault(t => t.ClientID == id);
                if (projects != null)
                {
                    throw new ValidationException(PortableResources.It_is_not_possible_to_delete_this_client_from_this_app_since_there_is_at_least_one_time_entry_assigned_to_it_already__You_can_still_rename_the_client_though_);
                }

                // A positive ID marks a client already uploaded, as the message states.
                if (id > 0)
                {
                    throw new ValidationException(PortableResources.It_is_not_possible_to_delete_this_client_in_this_app_since_it_has_already_been_uploaded_to_the_LogMyTime_Website__You_might_still_be_be_able_to_delete_it_if_you_go_to_the_Website_though_);
                }
            }

            return base.Delete(id, evenIfEntityExistedOnServerSide);
        }
    }
}

/*
 * Removes departments together with their users: a cascade delete first cascade-deletes every
 * user, hidden ones included, whose DepartmentID matches, and only then deletes the department
 * itself, so no user is left pointing at a removed department.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;

namespace CommonAppBaseNetStandard.EntityServices
{
    public class DepartmentsEntityService : AbstractEntityService<Department>
    {
        /// <summary>
        /// Expression-bodied, so each access resolves a new user service from the dependency
        /// injector instead of keeping one from construction.
        /// </summary>
        private IEntityService<User> _usersService => DependencyInjectorBase.CreateInstance<IEntityService<User>>();

        public DepartmentsEntityService(IRepository<Department> repository, IEntityValidator<Department> validator, ILogger logger, EntityIDUpdatePublisher entityIDUpdatePublisher) : base(repository, validator, logger, entityIDUpdatePublisher)
        {
        }

        public override void CascadeDelete(int toDelete, bool evenIfEntityExistedOnServerSide, bool evenIfResourceIsLocked)
        {
            // Hidden users are loaded as well, so they are cascade-deleted too.
            foreach (var o in _usersService.LoadAllIncludingHiddenEntities(t => t.DepartmentID == toDelete))
            {
                _usersService.CascadeDelete(o.ID, evenIfEntityExistedOnServerSide, evenIfResourceIsLocked);
            }

            // Runs after the loop so that users are removed before their department.
            Delete(toDelete, evenIfEntityExistedOnServerSide);
        }
    }
}

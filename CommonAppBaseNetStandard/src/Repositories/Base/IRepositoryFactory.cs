/*
 * Holds one settable repository for each core entity type: time entries, projects, tasks, clients
 * and users. The task repository names DataObjects.Task explicitly rather than a bare Task.
 */
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;

namespace CommonAppBaseNetStandard.Repositories.Base
{
    public interface IRepositoryFactory
    {
        IRepository<TimeEntry> TimeEntriesRepository { get; set; }
        IRepository<Project> ProjectsRepository { get; set; }
        IRepository<DataObjects.Task> TasksRepository { get; set; }
        IRepository<Client> ClientsRepository { get; set; }
        IRepository<User> UsersRepository { get; set; }
    }
}

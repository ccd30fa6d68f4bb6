// Stand-in for the vendor's EvroTro API server: its database, held in memory and loaded from seed.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace EvroTroServer
{
    public class Store
    {
        public readonly object Lock = new object();
        public List<Company> Companies { get; set; } = new List<Company>();
        public List<User> Users { get; set; } = new List<User>();
        public List<Department> Departments { get; set; } = new List<Department>();
        public List<Client> Clients { get; set; } = new List<Client>();
        public List<Project> Projects { get; set; } = new List<Project>();
        public List<TaskItem> Tasks { get; set; } = new List<TaskItem>();
        public List<TimeEntry> TimeEntries { get; set; } = new List<TimeEntry>();
        // Deleted time entries: ID and when they were deleted (for ChangesDigest.DeletedTimeEntryIDs).
        public List<KeyValuePair<int, DateTime>> DeletedTimeEntries { get; } = new List<KeyValuePair<int, DateTime>>();

        private DateTime _lastStamp;
        private int _lastId;

        public static Store Load()
        {
            using (var stream = typeof(Store).Assembly.GetManifestResourceStream("EvroTroServer.seed.json"))
            {
                var store = JsonSerializer.Deserialize<Store>(stream);
                var now = store.Stamp();
                foreach (var entity in store.Entities())
                    entity.LastChangeTime = now;
                foreach (var timeEntry in store.TimeEntries)
                {
                    var day = DateTime.Today.AddDays(-timeEntry.DaysAgo);
                    timeEntry.StartTime = day + timeEntry.From;
                    timeEntry.EndTime = day + timeEntry.To;
                    timeEntry.TypeID = 2;
                    timeEntry.ClientSideID = Guid.NewGuid();
                    timeEntry.CompanyID = store.Users.First(u => u.ID == timeEntry.UserID).CompanyID;
                }
                store._lastId = store.Entities().Max(e => e.ID);
                return store;
            }
        }

        public IEnumerable<Entity> Entities()
        {
            return Users.Cast<Entity>().Concat(Departments).Concat(Clients).Concat(Projects).Concat(Tasks).Concat(TimeEntries);
        }

        // Server-owned change time: never twice the same, never going back.
        public DateTime Stamp()
        {
            var now = DateTime.Now;
            _lastStamp = now > _lastStamp ? now : _lastStamp.AddTicks(1);
            return _lastStamp;
        }

        public int NewId()
        {
            return ++_lastId;
        }

        // The time entries the user may read.
        public IEnumerable<TimeEntry> ReadableTimeEntries(User user)
        {
            var settings = user.Settings;
            return TimeEntries.Where(t => t.CompanyID == user.CompanyID &&
                                          (t.UserID == user.ID || settings.CanReadTimeEntriesForAllUsers ||
                                           settings.CanReadTimeEntriesForAllUsersOfSameDepartment &&
                                           Users.Any(u => u.ID == t.UserID && u.DepartmentID == user.DepartmentID)));
        }

        // A time entry may refer only to an active project and an active task of its company; the refusal is a
        // write-access one, which the app notes on the entry and continues the synchronisation (a 400 would abort it).
        public void CheckReferences(TimeEntry entry)
        {
            if (!Projects.Any(p => p.ID == entry.ProjectID && p.CompanyID == entry.CompanyID && p.Active))
                throw new ApiError(403, "Forbidden", "Unauthorized write access attempt: the project " + entry.ProjectID + " is unknown or inactive.");
            if (!Tasks.Any(t => t.ID == entry.TaskID && t.CompanyID == entry.CompanyID && t.Active))
                throw new ApiError(403, "Forbidden", "Unauthorized write access attempt: the task " + entry.TaskID + " is unknown or inactive.");
        }

        public ChangesDigest Digest(User user, DateTime since)
        {
            Func<Entity, bool> mine = e => e.CompanyID == user.CompanyID;
            return new ChangesDigest
            {
                TotalClients = Clients.Count(mine),
                ChangedClients = Clients.Count(e => mine(e) && e.LastChangeTime >= since),
                TotalProjects = Projects.Count(mine),
                ChangedProjects = Projects.Count(e => mine(e) && e.LastChangeTime >= since),
                TotalTasks = Tasks.Count(mine),
                ChangedTasks = Tasks.Count(e => mine(e) && e.LastChangeTime >= since),
                TotalUsers = Users.Count(mine),
                ChangedUsers = Users.Count(e => mine(e) && e.LastChangeTime >= since),
                ChangedTimeEntries = ReadableTimeEntries(user).Count(e => e.LastChangeTime >= since),
                DeletedTimeEntryIDs = string.Join(",", DeletedTimeEntries.Where(d => d.Value >= since).Select(d => d.Key)),
                CurrentServerTime = DateTime.Now
            };
        }

        public AccountSetting AccountSettingOf(User user)
        {
            var company = Companies.First(c => c.ID == user.CompanyID);
            var result = JsonSerializer.Deserialize<AccountSetting>(JsonSerializer.Serialize(user.Settings));
            result.CompanyID = company.ID;
            result.CompanyName = company.Name;
            result.Subdomain = company.Subdomain;
            result.UserID = user.ID;
            result.DepartmentID = user.DepartmentID ?? 0;
            result.UserFirstName = user.FirstName;
            result.UserLastName = user.LastName;
            result.UserEmail = user.Email;
            return result;
        }
    }
}

// Stand-in for the vendor's EvroTro API server: the entity sets (query, key look-up, insert, update, delete).
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.AspNetCore.OData.Routing.Controllers;

namespace EvroTroServer
{
    public abstract class SetController<T> : ODataController where T : Entity
    {
        protected readonly Store Store;

        protected SetController(Store store)
        {
            Store = store;
        }

        protected abstract List<T> Rows { get; }
        protected User CurrentUser => (User)HttpContext.Items["User"];
        protected virtual IEnumerable<T> Readable(User user) => Rows.Where(r => r.CompanyID == user.CompanyID);
        protected virtual bool MayWrite(User user, T entity) => false;
        // The natural key two rows may not share (null: none).
        protected virtual string NaturalKey(T entity) => null;
        protected virtual string DuplicateError => "LMTDuplicateResourceError";
        protected virtual void OnDelete(T entity) { }
        // Refuses an added or changed entity whose references the server does not accept.
        protected virtual void CheckReferences(T entity) { }

        [EnableQuery(PageSize = 1000)]
        public IQueryable<T> Get()
        {
            lock (Store.Lock)
                return Readable(CurrentUser).OrderBy(r => r.ID).ToList().AsQueryable();
        }

        public IActionResult Get(int key)
        {
            lock (Store.Lock)
            {
                var entity = Readable(CurrentUser).FirstOrDefault(r => r.ID == key);
                return entity == null ? NotFound() : Ok(entity);
            }
        }

        public async Task<IActionResult> Post()
        {
            var posted = await ReadBody();
            lock (Store.Lock)
            {
                posted.CompanyID = CurrentUser.CompanyID;
                CheckWrite(posted, 0);
                posted.ID = Store.NewId();
                posted.LastChangeTime = Store.Stamp();
                Rows.Add(posted);
                return Created(posted);
            }
        }

        public Task<IActionResult> Put(int key) => Replace(key, false);

        // changes only the properties sent (the website's PATCH; the app's edits go out as PUT)
        public Task<IActionResult> Patch(int key) => Replace(key, true);

        public IActionResult Delete(int key)
        {
            lock (Store.Lock)
            {
                var entity = Readable(CurrentUser).FirstOrDefault(r => r.ID == key);
                if (entity == null)
                    return NotFound();
                if (!MayWrite(CurrentUser, entity))
                    throw Unauthorized();
                Rows.Remove(entity);
                OnDelete(entity);
                return NoContent();
            }
        }

        private async Task<IActionResult> Replace(int key, bool onlySent)
        {
            var sent = new List<string>();
            var posted = await ReadBody(sent);
            lock (Store.Lock)
            {
                var entity = Readable(CurrentUser).FirstOrDefault(r => r.ID == key);
                if (entity == null)
                    return NotFound();
                if (!MayWrite(CurrentUser, entity))
                    throw Unauthorized();
                foreach (var property in typeof(T).GetProperties().Where(p => onlySent && p.CanWrite && !sent.Contains(p.Name)))
                    property.SetValue(posted, property.GetValue(entity));
                posted.CompanyID = entity.CompanyID;
                CheckWrite(posted, key);
                foreach (var property in typeof(T).GetProperties().Where(p => p.CanWrite && p.GetCustomAttribute<NotMappedAttribute>() == null &&
                                                                             p.Name != nameof(Entity.ID) && p.Name != nameof(Entity.LastChangeTime)))
                    property.SetValue(entity, property.GetValue(posted));
                entity.LastChangeTime = Store.Stamp();
                return Ok(entity);
            }
        }

        private void CheckWrite(T posted, int key)
        {
            if (!MayWrite(CurrentUser, posted))
                throw Unauthorized();
            CheckReferences(posted);
            var naturalKey = NaturalKey(posted);
            if (naturalKey != null && Rows.Any(r => r.ID != key && r.CompanyID == posted.CompanyID && NaturalKey(r) == naturalKey))
                throw new ApiError(409, DuplicateError, DuplicateError + ": an entry with the same name already exists (" + naturalKey + ").");
        }

        private static ApiError Unauthorized()
        {
            return new ApiError(403, "Forbidden", "Unauthorized write access attempt.");
        }

        // the entry sent; the names of its properties go into sent
        private async Task<T> ReadBody(List<string> sent = null)
        {
            try
            {
                var body = await JsonSerializer.DeserializeAsync<JsonElement>(Request.Body);
                sent?.AddRange(body.ValueKind == JsonValueKind.Object ? body.EnumerateObject().Select(p => p.Name) : Enumerable.Empty<string>());
                return body.Deserialize<T>(LenientDateTimeConverter.Options) ?? throw new ApiError(400, "BadRequest", "The request has no entry.");
            }
            catch (JsonException e)
            {
                throw new ApiError(400, "BadRequest", "The entry could not be read: " + e.Message);
            }
        }
    }

    public class ClientsController : SetController<Client>
    {
        public ClientsController(Store store) : base(store) { }
        protected override List<Client> Rows => Store.Clients;
        protected override bool MayWrite(User user, Client entity) => user.Settings.ClientAdministrationAllowed;
        protected override string NaturalKey(Client entity) => entity.Name?.Trim();
    }

    public class DepartmentsController : SetController<Department>
    {
        public DepartmentsController(Store store) : base(store) { }
        protected override List<Department> Rows => Store.Departments;
    }

    public class ProjectsController : SetController<Project>
    {
        public ProjectsController(Store store) : base(store) { }
        protected override List<Project> Rows => Store.Projects;
        protected override bool MayWrite(User user, Project entity) => user.Settings.ProjectAdministrationAllowed;
        protected override string NaturalKey(Project entity) => entity.Name?.Trim();
        protected override string DuplicateError => "ELVIFENDuplicateResourceError";
    }

    public class TasksController : SetController<TaskItem>
    {
        public TasksController(Store store) : base(store) { }
        protected override List<TaskItem> Rows => Store.Tasks;
        protected override bool MayWrite(User user, TaskItem entity) => user.Settings.TaskAdministrationAllowed;
        protected override string NaturalKey(TaskItem entity) => entity.Description?.Trim();
        protected override string DuplicateError => "ELVIFENDuplicateResourceError";
    }

    public class UsersController : SetController<User>
    {
        public UsersController(Store store) : base(store) { }
        protected override List<User> Rows => Store.Users;
    }

    public class TimeEntriesController : SetController<TimeEntry>
    {
        public TimeEntriesController(Store store) : base(store) { }
        protected override List<TimeEntry> Rows => Store.TimeEntries;
        protected override IEnumerable<TimeEntry> Readable(User user) => Store.ReadableTimeEntries(user);
        protected override string NaturalKey(TimeEntry entity) => entity.ClientSideID == Guid.Empty ? null : entity.ClientSideID.ToString();

        protected override bool MayWrite(User user, TimeEntry entity)
        {
            var owner = Store.Users.FirstOrDefault(u => u.ID == entity.UserID && u.CompanyID == user.CompanyID);
            return owner != null && (owner == user || user.Settings.CanWriteTimeEntriesForAllUsers ||
                                     user.Settings.CanWriteTimeEntriesForAllUsersOfSameDepartment && owner.DepartmentID == user.DepartmentID);
        }

        protected override void CheckReferences(TimeEntry entity) => Store.CheckReferences(entity);

        protected override void OnDelete(TimeEntry entity)
        {
            Store.DeletedTimeEntries.Add(new KeyValuePair<int, DateTime>(entity.ID, Store.Stamp()));
        }
    }
}

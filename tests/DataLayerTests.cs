using System;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Services;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.SQLiteExtensions;
using FluentValidation;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
    public class DataLayerTests : IAsyncLifetime
    {
        private AppHarness _app;

        public async Task InitializeAsync() => _app = await AppHarness.StartAsync();

        public async Task DisposeAsync() => await _app.DisposeAsync();

        private class TableName { public string name { get; set; } }

        [Fact]
        public void SchemaIsCreatedWithForeignKeysAndSurvivesARestart()
        {
            var db = AppHarness.Get<LMTDB>();
            var tables = db.Query<TableName>("select name from sqlite_master where type='table'").Select(t => t.name).ToList();
            Assert.Subset(tables.ToHashSet(), new[] { "DBSchema", "Department", "Client", "Project", "Task", "User", "TimeEntry", "AccountSettingsTableRow" }.ToHashSet());
            Assert.Contains("REFERENCES project(ID)", db.ExecuteScalar<string>("select sql from sqlite_master where name='TimeEntry'"));

            db.InitDBSchemaIfNecessary();
            Assert.Equal(2, db.ExecuteScalar<int>("select DBSchemaVersion from DBSchema"));
        }

        [Fact]
        public async Task ClientProjectTaskAndTimeEntryAreAddedChangedAndDeletedThroughTheirServices()
        {
            var clients = AppHarness.Get<IEntityService<Client>>();
            var projects = AppHarness.Get<IEntityService<Project>>();
            var tasks = AppHarness.Get<IEntityService<CommonAppBaseNetStandard.DataObjects.Task>>();
            var users = AppHarness.Get<IEntityService<User>>();
            var timeEntries = AppHarness.Get<TimeEntriesEntityService>();
            AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s => { s.UserID = -1; s.TimeEntryHistorySizeDays = 30; });

            var client = new Client { Name = "Acme" };
            var project = new Project { Name = "Website" };
            var task = new CommonAppBaseNetStandard.DataObjects.Task { Description = "Design" };
            var user = new User { Title = "Mr", FirstName = "Max", LastName = "Muster", Email = "max@example.com" };
            var timeEntry = new TimeEntry { Type = TimeEntryType.StartEnd, StartTime = DateTime.Today.AddHours(-20), EndTime = DateTime.Today.AddHours(-19) };
            await clients.RunInTransaction(async () =>
            {
                await clients.AddAsync(client);
                project.ClientID = client.ID;
                await projects.AddAsync(project);
                await tasks.AddAsync(task);
                await users.AddAsync(user);
                timeEntry.ProjectID = project.ID;
                timeEntry.TaskID = task.ID;
                timeEntry.UserID = user.ID;
                await timeEntries.AddAsync(timeEntry);
            });
            Assert.True(client.ID < 0 && project.ID < 0 && task.ID < 0 && timeEntry.ID < 0);
            Assert.NotNull(timeEntry.ClientSideID);

            var loaded = timeEntries.Load(timeEntry.ID, true);
            Assert.Equal("Acme", loaded.Project.Client.Name);
            Assert.Equal("Design", loaded.Task.Description);

            client.Name = "Acme Ltd";
            project.Name = "Web shop";
            task.Description = "Coding";
            loaded.Comment = "changed";
            loaded.EndTime = DateTime.Today.AddHours(-18);
            await clients.RunInTransaction(async () =>
            {
                await clients.UpdateAsync(client);
                await projects.UpdateAsync(project);
                await tasks.UpdateAsync(task);
                await timeEntries.UpdateAsync(loaded);
            });
            Assert.Equal("Acme Ltd", clients.Load(client.ID).Name);
            Assert.Equal("Web shop", projects.Load(project.ID).Name);
            Assert.Equal("Coding", tasks.Load(task.ID).Description);
            Assert.Equal(TimeSpan.FromHours(2), timeEntries.Load(timeEntry.ID).Duration);

            // a project that time entries still reference cannot be deleted
            Assert.Throws<ValidationException>(() => projects.Delete(project.ID, false));

            _app.Answer("1");
            await timeEntries.DeleteWithConfirmation(new[] { timeEntry.ID });
            projects.Delete(project.ID, false);
            tasks.Delete(task.ID, false);
            clients.Delete(client.ID, false);
            Assert.False(timeEntries.Exists(timeEntry.ID) || projects.Exists(project.ID) || tasks.Exists(task.ID) || clients.Exists(client.ID));
        }
    }
}

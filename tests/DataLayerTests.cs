/*
 * Opens the harness app's SQLite database and checks its schema. The expected tables must exist,
 * the TimeEntry DDL must contain a foreign key to project, and running the schema setup again on
 * an existing database must leave the schema version at 2. IAsyncLifetime starts the harness
 * before the test and disposes it afterwards.
 */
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

        /// <summary>
        /// The lowercase property matches the column name in sqlite_master, so Query can map each
        /// row onto it.
        /// </summary>
        private class TableName { public string name { get; set; } }

        [Fact]
        public void SchemaIsCreatedWithForeignKeysAndSurvivesARestart()
        {
            var db = AppHarness.Get<LMTDB>();
            var tables = db.Query<TableName>("select name from sqlite_master where type='table'").Select(t => t.name).ToList();
            // Subset allows extra tables, such as SQLite's own, and requires only the listed ones.
            Assert.Subset(tables.ToHashSet(), new[] { "DBSchema", "Department", "Client", "Project", "Task", "User", "TimeEntry", "AccountSettingsTableRow" }.ToHashSet());
            Assert.Contains("REFERENCES project(ID)", db.ExecuteScalar<string>("select sql from sqlite_master where name='TimeEntry'"));

            // A second run on an already initialised database must neither fail nor change the
            // version.
            db.InitDBSchemaIfNecessary();
            Assert.Equal(2, db.ExecuteScalar<int>("select DBSchemaVersion from DBSchema"));
        }
    }
}

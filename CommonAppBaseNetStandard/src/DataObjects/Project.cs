/*
 * A project row with an optional client, active and deleted flags, and two comma-separated ID
 * lists. The task list is read and written through ExplicitlyAssignedTaskIDs and the user list is
 * read through GetAssignedUserIDs; ParseIDs parses both. AllowsSelectingTaskID treats an empty
 * task list as allowing every task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Interfaces;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PortableLocalized;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CommonAppBaseNetStandard.DataObjects
{
	public class Project : AbstractDataObject, IDeactivatableDataObject, IDataObjectReferencedByTimeEntries, ISoftDeleteableEntity
	{
		private string _name;

		[MaxLength(50)]
		[Indexed(Unique = false)]
		public string Name {
			get { return _name; }
			// Names are stored trimmed, so " Alpha " and "Alpha" are equal after assignment; null
			// stays null.
			set { _name = value?.Trim (); }
		}

		[MaxLength(1500)]
		public string Comment { get; set; }

		[ForeignKey(typeof(Client))]
		public int? ClientID { get; set; }

		[ManyToOne(nameof(ClientID))]
		public Client Client { get; set; }

		public bool Active { get; set; } = true;
		public bool Deleted { get; set; }

		/// <summary>
		/// comma separated IDs of the tasks explicitly assigned to this project (null: all tasks)
		/// </summary>
		public string AssignedTasks { get; set; }

		/// <summary>
		/// comma separated IDs of the users assigned to this project (null: all users)
		/// </summary>
		public string AssignedUsers { get; set; }

		[Ignore]
		public IEnumerable<int> ExplicitlyAssignedTaskIDs
		{
			get { return ParseIDs(AssignedTasks); }
			// A null or empty sequence is stored as null rather than an empty string; e.g. {3, 7}
			// becomes "3,7".
			set { AssignedTasks = value == null || !value.Any() ? null : string.Join(",", value); }
		}

		public IEnumerable<int> GetAssignedUserIDs()
		{
			return ParseIDs(AssignedUsers);
		}

		public bool AllowsSelectingTaskID(int taskID)
		{
			var assignedTaskIDs = ExplicitlyAssignedTaskIDs;
			return !assignedTaskIDs.Any() || assignedTaskIDs.Contains(taskID);
		}

		private static IEnumerable<int> ParseIDs(string csv)
		{
			// Empty entries are dropped, so "3,,7" gives 3 and 7; a non-numeric entry makes
			// int.Parse throw a FormatException.
			return (csv ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
		}

		public IEnumerable<TimeEntry> GetReferencingTimeEntries(BusinessLayer.IEntityService<TimeEntry> timeEntryEntityService, BusinessLayer.IEntityService<Project> projectEntityService)
		{
			return timeEntryEntityService.LoadAll(t => t.ProjectID == this.ID, false);
		}

		public string CallToActionWhenDeletingTheEntryAndTimeEntriesAreStillReferencingIt
		{
			get
			{
				return PortableResources.This_Project_has_been_deleted_on_the_LogMyTime_server_;
			}
		}
	}
}

/*
 * A task row with a trimmed description, a billable flag, and active and deleted flags.
 * GetReferencingTimeEntries loads the time entries whose TaskID matches this task's ID, and the
 * call-to-action property returns a localized message about the task having been deleted on the
 * server.
 */
using System.Collections.Generic;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Interfaces;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PortableLocalized;
using SQLite;

namespace CommonAppBaseNetStandard.DataObjects
{
	public class Task : AbstractDataObject, IDeactivatableDataObject, IDataObjectReferencedByTimeEntries, ISoftDeleteableEntity
	{
		private string _description;

		[MaxLength(100)]
		[Indexed(Unique = false)]
		public string Description {
			get { return _description; }
			set { _description = value?.Trim (); }
		}

		[MaxLength(1500)]
		public string Comment { get; set; }
		public bool Billable { get; set; }
		public bool Active { get; set; } = true;
		public bool Deleted { get; set; }

		public IEnumerable<TimeEntry> GetReferencingTimeEntries(BusinessLayer.IEntityService<TimeEntry> timeEntryEntityService, BusinessLayer.IEntityService<Project> projectEntityService)
		{
			return timeEntryEntityService.LoadAll(t => t.TaskID == this.ID, false);
		}

		public string CallToActionWhenDeletingTheEntryAndTimeEntriesAreStillReferencingIt
		{
			get
			{
				return PortableResources.This_Task_has_been_deleted_on_the_LogMyTime_server_;
			}
		}
	}
}

/*
 * A user row with name parts, e-mail, PIN, an optional department, and active and deleted flags.
 * FullName joins first and last name with a space and is not stored. GetReferencingTimeEntries
 * loads the entries whose UserID is this user's ID, and the call-to-action property returns a
 * localized message about the user having been deleted on the server.
 */
using System.Collections.Generic;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Interfaces;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PortableLocalized;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CommonAppBaseNetStandard.DataObjects
{
	public class User : AbstractDataObject, IUser, IDeactivatableDataObject, IDataObjectReferencedByTimeEntries, ISoftDeleteableEntity
	{
		[MaxLength(50)]
		public string Title { get; set; }

		[MaxLength(80)]
		public string FirstName { get; set; }

		[MaxLength(80)]
		public string LastName { get; set; }

		/// <summary>
		/// A null part becomes empty, so a user with only a last name gets a leading space.
		/// </summary>
		[Ignore]
		public string FullName => FirstName + " " + LastName;

		[MaxLength(80)]
		[Indexed(Unique = false)]
		public string Email { get; set; }

		public string Pin { get; set; }

		[ForeignKey(typeof(Department))]
		public int? DepartmentID { get; set; }

		[ManyToOne(nameof(DepartmentID))]
		public Department Department { get; set; }

		public bool Active { get; set; } = true;
		public bool Deleted { get; set; }

		public IEnumerable<TimeEntry> GetReferencingTimeEntries(BusinessLayer.IEntityService<TimeEntry> timeEntryEntityService, BusinessLayer.IEntityService<Project> projectEntityService)
		{
			return timeEntryEntityService.LoadAll(t => t.UserID == this.ID, false);
		}

		public string CallToActionWhenDeletingTheEntryAndTimeEntriesAreStillReferencingIt
		{
			get
			{
				return PortableResources.This_User_has_been_deleted_on_the_LogMyTime_server_;
			}
		}
	}
}

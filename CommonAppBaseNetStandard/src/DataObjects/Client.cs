using System;
using System.Collections.Generic;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Model;
using SQLite;

#if BLL
using CommonAppBaseNetStandard.BusinessLayer;
#endif
using Xamarin.Forms;
using System.Linq.Expressions;
using CommonAppBaseNetStandard.Interfaces;
using CommonAppBaseNetStandard.PortableLocalized;

namespace CommonAppBaseNetStandard.DataObjects
{
	public class Client : AbstractDataObject, IDeactivatableDataObject, IDataObjectReferencedByTimeEntries, ISoftDeleteableEntity
	{
		private string _name;

		[MaxLength(50)]
		[Indexed(Unique = false)]
		public string Name { 
			get { return _name; }
			set { _name = value?.Trim (); }
		}

		[MaxLength(1500)]
		public string Comment { get; set; }
		public bool Active { get; set; } = true;
		public bool Deleted { get; set; }

        public IEnumerable<TimeEntry> GetReferencingTimeEntries(BusinessLayer.IEntityService<TimeEntry> timeEntryEntityService, BusinessLayer.IEntityService<Project> projectEntityService)
        {
            List<TimeEntry> result = new List<TimeEntry>();
            foreach (Project project in projectEntityService.LoadAll(p => p.ClientID == this.ID, false))
            {
                result.AddRange(timeEntryEntityService.LoadAll(t => t.ProjectID == project.ID, false));
            }
            return result;
        }


        public string CallToActionWhenDeletingTheEntryAndTimeEntriesAreStillReferencingIt
        {
			get
			{
                return PortableResources.This_Client_has_been_deleted_on_the_LogMyTime_server_;
			}
		}
    }
}

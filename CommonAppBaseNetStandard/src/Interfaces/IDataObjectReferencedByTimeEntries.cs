using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.Interfaces
{
    public interface IDataObjectReferencedByTimeEntries
    {        
        /// <summary>
        /// Takes the project service as well as the time entry service.
        /// </summary>
        IEnumerable<TimeEntry> GetReferencingTimeEntries(IEntityService<TimeEntry> timeEntryEntityService, IEntityService<Project> projectEntityService);

        /// <summary>
        /// for example "Bitte wählen Sie 'Löschen' nochmals, falls Sie die gebuchten Zeiteinträge auch löschen wollen"
        /// </summary>
        string CallToActionWhenDeletingTheEntryAndTimeEntriesAreStillReferencingIt { get; }

        /// <summary>
        /// Same signature as in ISoftDeleteableEntity, so one property can satisfy both interfaces.
        /// </summary>
        bool Deleted { get; set; }
    }
}

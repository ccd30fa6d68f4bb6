/*
 * SQLite repository for time entries. It attaches the time entry validator when constructed and
 * looks up other stored entries that share a client-side ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Repositories.Base;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.Validation;

namespace CommonAppBaseNetStandard.Repositories
{
    public class TimeEntriesSqLiteRepository : AbstractSqLiteRepository<TimeEntry>
    {
        public TimeEntriesSqLiteRepository(LMTDB db, IBookingDeadlineService bookingDeadlineService, IAccountSettingsService<AccountSetting> accountSettingsService, IClientSpecificParameters clientSpecificParameters) : base(db)
        {
            // The repository passes itself to the validator along with the deadline, settings and
            // client parameters, so the validator is set before any use.
            SetValidator(new TimeEntryValidator(bookingDeadlineService, accountSettingsService, this, clientSpecificParameters));
        }

        /// <summary>
        /// other time entries with the same client side ID
        /// </summary>
        public override IEnumerable<TimeEntry> FindDuplicates(TimeEntry toCompare)
        {
            // An entry with no client-side ID (null or Guid.Empty) has nothing to match, so it has
            // no duplicates.
            if (toCompare.ClientSideID == null || toCompare.ClientSideID == Guid.Empty)
                return Enumerable.Empty<TimeEntry>();
            // Entries with the same ID are excluded, so the entry never counts as its own
            // duplicate.
            return LoadAll(t => t.ClientSideID == toCompare.ClientSideID && t.ID != toCompare.ID, false);
        }

        public override void DumpEntitiesTable()
        {
            // Uses the SQLite extension that dumps the TimeEntry table.
            this.DumpTable<TimeEntry>();
        }
    }
}

/*
 * Repository for account-settings rows stored in SQLite. It plugs an AccountSettingValidator into
 * the shared SQLite base and supplies the table dump, but offers no duplicate search.
 */
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Repositories.Base;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.Validation;
using SQLite;
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.Repositories
{
    public class AccountSettingsSqLiteRepository : AbstractSqLiteRepository<AccountSettingsTableRow>
    {
        public AccountSettingsSqLiteRepository(LMTDB db) : base(db)
        {
            SetValidator(new AccountSettingValidator());
        }

        public override IEnumerable<AccountSettingsTableRow> FindDuplicates(AccountSettingsTableRow toCompare)
        {
            // Duplicate detection is not offered for these rows, so any caller that invokes it
            // gets a NotSupportedException.
            throw new System.NotSupportedException();
        }

        public override void DumpEntitiesTable()
        {
            this.DumpTable<AccountSettingsTableRow>();
        }
    }
}

/*
 * SQLite repository for User rows. It wires in a UserValidator that is given this repository, and
 * it defines duplicates by email or PIN.
 */
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Repositories.Base;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.Validation;
using SQLite;
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.Repositories
{
    public class UsersSqLiteRepository : AbstractSqLiteRepository<User>
    {
        public UsersSqLiteRepository(LMTDB db) : base(db)
        {
            SetValidator(new UserValidator(this));
        }

        public override IEnumerable<User> FindDuplicates(User toCompare)
        {
            // Either a case-insensitive email match or an equal PIN counts as a duplicate. The
            // null check on the stored PIN keeps two users who both lack a PIN from matching each
            // other.
            return LoadAll(entity => (entity.Email.ToUpper() == toCompare.Email.ToUpper() || (entity.Pin != null && entity.Pin == toCompare.Pin)) && entity.ID != toCompare.ID, false);
        }
        public override void DumpEntitiesTable()
        {
            this.DumpTable<User>();
        }
    }
}

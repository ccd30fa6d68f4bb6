/*
 * SQLite repository for Client rows. It wires in a ClientValidator that is given this repository,
 * and it defines what counts as a duplicate client.
 */
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Repositories.Base;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.Validation;
using SQLite;
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.Repositories
{
    public class ClientsSqLiteRepository : AbstractSqLiteRepository<Client>
    {
        public ClientsSqLiteRepository(LMTDB db) : base(db)
        {
            SetValidator(new ClientValidator(this));
        }

        public override IEnumerable<Client> FindDuplicates(Client toCompare)
        {
            // A duplicate is another row whose name matches ignoring case, so "Acme" and "ACME"
            // collide. The ID test keeps the client itself out of the result.
            return LoadAll(c => c.ID != toCompare.ID && c.Name.ToUpper() == toCompare.Name.ToUpper(), false);
        }
        public override void DumpEntitiesTable()
        {
            this.DumpTable<Client>();
        }
    }
}

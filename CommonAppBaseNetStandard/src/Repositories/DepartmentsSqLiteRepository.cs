/*
 * SQLite repository for Department rows. It wires in a DepartmentValidator and defines duplicates
 * by department name.
 */
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Repositories.Base;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.Validation;
using SQLite;
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.Repositories
{
    public class DepartmentsSqLiteRepository : AbstractSqLiteRepository<Department>
    {
        public DepartmentsSqLiteRepository(LMTDB db) : base(db)
        {
            SetValidator(new DepartmentValidator());
        }

        public override IEnumerable<Department> FindDuplicates(Department toCompare)
        {
            // Names are compared after upper-casing, so "Sales" matches "SALES". Excluding the
            // department's own ID lets an unchanged department be saved again without finding
            // itself.
            return LoadAll(entity => entity.Name.ToUpper() == toCompare.Name.ToUpper() && entity.ID != toCompare.ID, false);
        }
        public override void DumpEntitiesTable()
        {
            this.DumpTable<Department>();
        }
    }
}

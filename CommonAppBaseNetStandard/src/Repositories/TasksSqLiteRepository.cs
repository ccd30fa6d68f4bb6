/*
 * SQLite repository for task rows. It wires in a TaskValidator that is given this repository, and
 * it defines duplicates by description.
 */
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Repositories.Base;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.Validation;
using SQLite;
using System.Collections.Generic;
using Task = CommonAppBaseNetStandard.DataObjects.Task;

namespace CommonAppBaseNetStandard.Repositories
{
    public class TasksSqLiteRepository : AbstractSqLiteRepository<Task>
    {
        public TasksSqLiteRepository(LMTDB db)
            : base(db)
        {
            SetValidator(new TaskValidator(this));
        }

        public override IEnumerable<Task> FindDuplicates(Task toCompare)
        {
            // Descriptions are matched ignoring case, and the task's own ID is excluded.
            return LoadAll(entity => entity.Description.ToUpper() == toCompare.Description.ToUpper() && entity.ID != toCompare.ID, false);
        }
        public override void DumpEntitiesTable()
        {
            this.DumpTable<Task>();
        }
    }
}

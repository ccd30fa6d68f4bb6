/*
 * SQLite repository for Project rows. It wires in a ProjectValidator that is given this
 * repository, and it defines duplicates per client.
 */
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Repositories.Base;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.Validation;
using SQLite;
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.Repositories
{
    public class ProjectsSqLiteRepository : AbstractSqLiteRepository<Project>
    {
        public ProjectsSqLiteRepository(LMTDB db)
            : base(db)
        {
            SetValidator(new ProjectValidator(this));
        }

        public override IEnumerable<Project> FindDuplicates(Project project)
        {
            // Names only clash within the same ClientID. Two clients may each have a project
            // called "Website", but one client may not have both "Website" and "WEBSITE".
            return LoadAll(p => p.Name.ToUpper() == project.Name.ToUpper() && p.ID != project.ID && p.ClientID == project.ClientID, false);
        }

        public override void DumpEntitiesTable()
        {
            this.DumpTable<Project>();
        }
    }
}

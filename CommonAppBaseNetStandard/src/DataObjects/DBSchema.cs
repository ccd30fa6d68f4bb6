using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Model;
using SQLite;

#if BLL
using CommonAppBaseNetStandard.BusinessLayer;
#endif

namespace CommonAppBaseNetStandard.DataObjects
{
	public class DBSchema
	{
		public int DBSchemaVersion { get; set; }
	}
}

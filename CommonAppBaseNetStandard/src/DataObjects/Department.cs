/*
 * A soft-deletable department row in SQLite, with its name column declared at most 80 characters.
 */
using CommonAppBaseNetStandard.Model;
using SQLite;

namespace CommonAppBaseNetStandard.DataObjects
{
	public class Department : AbstractDataObject, ISoftDeleteableEntity
	{
		[MaxLength(80)]
		public string Name { get; set; }

		public bool Deleted { get; set; }
	}
}

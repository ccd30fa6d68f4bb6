/*
 * Holds one project row for the project list: the project, its name, a selection flag and its
 * client.
 */
using CommonAppBaseNetStandard.DataObjects;

namespace CommonAppBaseNetStandard.ViewModels.EntityLists
{
	public class ProjectListItem
	{
		public Project Item { get; set; }

		public string Name => Item.Name;
		
		public bool Selected { get; set; }

		internal Client client;
	}
}

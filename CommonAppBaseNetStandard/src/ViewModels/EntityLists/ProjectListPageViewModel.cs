/*
 * Backs a project list page used both for picking a project and for administering projects. Init
 * passes the selection callback and the user filter. The user filter is applied by a static
 * ProjectListBuilder. That builder caches the filtered projects and regroups them on every call:
 * projects without a client come first, then one group per client, sorted by client name. Choosing
 * a project in picker mode also records it as the account's last project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.PlatformServices;
using Xamarin.Forms;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.ViewModels.EntityLists
{
	public class ProjectListPageViewModel : AbstractEntityListPageViewModel<ProjectListPageViewModel.ClientGroup, ProjectListItem, Project>
	{
		/// <summary>
		/// Shared static builder; Init writes ForUsers onto it.
		/// </summary>
		private static ProjectListBuilder _projectsListBuilder;
		private Action<int> _onProjectSelectedAction;

		public ProjectListPageViewModel(IMyUserDialogs userDialogs, IEntityService<Project> projectsService, IClientSpecificParameters clientSpecificParameters, INavigation navigation, ITimeTrackingPageFactory pageFactory,
		                                IAccountSettingsService<AccountSetting> accountSettingsService, INotificationsService notificationsService, IDomainSyncManager domainSyncManager, IInternetStatusService internetStatusService, IEntityService<Client> clientsService,
		                                IBackgroundThreadService backgroundThreadService, EntityIDUpdatePublisher entityIDUpdatePublisher) 
			: base(userDialogs, projectsService, clientSpecificParameters, 
						navigation, pageFactory, accountSettingsService, notificationsService, domainSyncManager, internetStatusService, backgroundThreadService, _projectsListBuilder = new ProjectListBuilder(projectsService, clientsService, accountSettingsService), 
						entityIDUpdatePublisher)
		{

		}

		/// <summary>
		/// The plus button requires project administration rights and a non-multi-user app.
		/// </summary>
		public override bool AddEntityVisible => _accountSettingsService.Load().ProjectAdministrationAllowed && !ClientSpecificParameters.IsMultiUserApp;

		public override string PageTitle => ForAdministration ? Localized.Admin.Projektverwaltung : PortableResources.Select_a_Project;

		protected override string NoItemsFoundFormatString => PortableResources.No_projects_or_clients_are_matching___0__;

		protected override string NoEntitiesAssignedContactYourAdminString => PortableResources.You_cannot_create_any_time_entries_since_no_projects_have_been_assigned_to_your_user_account__Please_contact_your_administrator_;

		protected override string AddAnEntityString => PortableResources.No_projects_are_currently_assigned_to_your_account__Click_on_the_plus_sign_to_add_a_new_project;

		public void Init (int selectedProjectId, Action<int> onProjectSelectedAction, bool forAdministration, IList<int> forUsers)
		{
			base.Init(selectedProjectId, forAdministration);
			// Takes effect only when the builder next fills its cache, since the user filter runs
			// only during that fill.
			_projectsListBuilder.ForUsers = forUsers;
			_onProjectSelectedAction = onProjectSelectedAction;
		}

		public override void SetSelectedEntity (int selectedEntityId)
		{
			SelectedEntity = _entityService.LoadFirstOrDefault(p => p.ID == selectedEntityId);
			OnPropertyChanged ("SelectedItem"); // having a proprerty with the name 'SelectedItem' in the ViewModel allows the DataContext to be set to *it* rather than to the entire VM in xaml.	
		}

		public async Task ItemTapped (object sender, ItemTappedEventArgs e)
		{
			if (ViewIsVisible)
			{
			    await ProtectFromDoubleClickAsync(async () =>
			    {
			        var projectID = (e.Item as ProjectListItem).Item.ID;
			        // Picker mode: report the ID, remember it as LastProjectID in the account
			        // settings, then return to the previous page.
			        if (_onProjectSelectedAction != null)
			        {
			            _onProjectSelectedAction.Invoke(projectID);
			            _accountSettingsService.Update(s => s.LastProjectID = projectID);
			            await Navigation.PopAsync();
			        }
			        else
			        {
			            await Navigation.PushAsync(PageFactory.CreateEditProjectPage(projectID));
			        }
			    });
			}
		}

		public override async void AddEntity()
		{
            // A project created from this page is passed to the selection callback if one exists.
            // Outside administration mode, it is also saved as LastProjectID.
            await ProtectFromDoubleClickAsync(() => Navigation.PushAsync(PageFactory.CreateAddProjectPage(_onProjectSelectedAction != null, async i => { _onProjectSelectedAction?.Invoke(i); if (!ForAdministration) { _accountSettingsService.Update(s => s.LastProjectID = i); } })));
		}

		/// <summary>
		/// A section of the project list: its rows plus the client heading shown above them.
		/// </summary>
		public class ClientGroup : List<ProjectListItem>
		{
			public ClientGroup (IEnumerable<ProjectListItem> projects, string clientName) : base(projects)
			{
				// A null client name, as used for projects without a client, becomes the localized
				// "no client assigned" label.
				ClientName = clientName ?? PortableResources.No_Client_Assigned;
			}

			public string ClientName { get; set; }

			public string ExplicitShortName { get; set; }

			/// <summary>
			/// An explicit short name wins; otherwise the upper-cased first letter of the client
			/// name is used, e.g. "acme" gives "A", and an empty name gives "".
			/// </summary>
			public string ShortName => ExplicitShortName ?? (ClientName.IsNothing() ? "" : ClientName.Substring(0, 1).ToUpper());	
		}

		class ProjectListBuilder : IEntityListBuilder<ClientGroup, ProjectListItem, Project>
		{
			private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
			private readonly IEntityService<Client> _clientsService;
			private readonly IEntityService<Project> _projectsService;
			
			private List<Project> _cachedProjects;

			/// <summary>
			/// Null means no user filtering; set through ProjectListPageViewModel.Init.
			/// </summary>
			internal IList<int> ForUsers;

			public ProjectListBuilder(IEntityService<Project> projectsService, IEntityService<Client> clientsService, IAccountSettingsService<AccountSetting> accountSettingsService)
			{
				_projectsService = projectsService;
				_clientsService = clientsService;
				_accountSettingsService = accountSettingsService;
			}
			
			public Tuple<List<ClientGroup>, ProjectListItem> BuildListItems (string searchString, Project selectedProject)
			{
				var projectGroups = new List<ClientGroup>();
				
				var selectedProjectsClientID = selectedProject?.ClientID;
				// Reloaded on every call, unlike the projects: active clients plus the selected
				// project's client even if it is inactive.
				var allActiveClients = _clientsService.LoadAll(false).Where(c => c.Active || c.ID == selectedProjectsClientID).ToList();
				
				if (_cachedProjects == null)
				{
					var selectedProjectID = selectedProject?.ID;
					// The cache keeps active projects plus the selected one, ordered by client
					// name then project name. Projects whose client is not in the loaded client
					// list are dropped, then the user filter is applied.
					var list = _projectsService.LoadAll(p => p.Active || p.ID == selectedProjectID, false).OrderBy(p => p.Client?.Name).ThenBy(p => p.Name).ToList()
					                           .Where(p => !p.ClientID.HasValue || allActiveClients.Any(c => c.ID == p.ClientID))
					                           .ToList();
					_cachedProjects = ExcludeUnassignedProjects(list);
				}

				// Projects without a client that match the search go into one group with heading
				// "-", added first and only when it has rows.
				var ungroupedProjects = new ClientGroup(_cachedProjects.Where(p => !p.ClientID.HasValue && (searchString == null || p.Name.ToLower().Contains(searchString.ToLower()))).Select(p => new ProjectListItem { Item = p, Selected = selectedProject?.ID == p.ID }), null)
				{
					ExplicitShortName = "-"
				};

			    if (ungroupedProjects.Count > 0)
				{
					projectGroups.Add(ungroupedProjects);
				}
				// Each client project is paired with its loaded client. Search matches the project
				// name or the client name, so "web" keeps a project "Website" and also every
				// project of client "WebCorp". Rows are sorted by project name and grouped by
				// client name.
				var clientProjects = _cachedProjects
					.Where(p1 => p1.ClientID.HasValue)
					.Select(p1 => new {p1, client = allActiveClients.First (c => c.ID == p1.ClientID)})
					.Where(a => searchString == null || a.p1.Name.ToLower().Contains (searchString.ToLower ()) || a.client.Name.ToLower ().Contains (searchString.ToLower ()))
					.OrderBy(a => a.p1.Name)
					.Select(a => new ProjectListItem { Item = a.p1, Selected = selectedProject?.ID == a.p1.ID, client = a.client })
					.GroupBy(p => p.client.Name)
					.Where(clientGroup => clientGroup.Any())
					.Select(clientGroup => new ClientGroup(clientGroup, clientGroup.Key));

				projectGroups.AddRange (clientProjects.OrderBy(g => g.ClientName));
				
				// Searches the built groups, so the result is null when the selected project is
				// filtered out by the search.
				var selectedItem = projectGroups.SelectMany(c => c, (c, p) => new {c, p}).Where(a => a.p.Item.ID == selectedProject?.ID).Select(a => a.p).FirstOrDefault();
				
				return new Tuple<List<ClientGroup>, ProjectListItem>(projectGroups, selectedItem);
			}

			public void DiscardCache ()
			{
				_cachedProjects = null;
			}

			private List<Project> ExcludeUnassignedProjects(List<Project> toList)
			{
				// Without a user filter every project is kept.
				if (ForUsers == null)
				{
					return toList;
				}
				
				return toList.Where(p =>
				                    {
					                    var assignedUserIDs = p.GetAssignedUserIDs();
					                    // Projects with no assigned users always stay. Otherwise a
					                    // project stays if it shares a user with ForUsers:
					                    // assigned {3, 5} with ForUsers {5} stays, assigned {3} is
					                    // dropped. An empty ForUsers therefore keeps only
					                    // unassigned projects.
					                    return !assignedUserIDs.Any() || assignedUserIDs.Intersect(ForUsers).Any();
				                    }).ToList();
			}
		}
	}
}

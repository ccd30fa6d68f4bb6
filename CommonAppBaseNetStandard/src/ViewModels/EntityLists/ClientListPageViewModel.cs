/*
 * Backs a client list page used both for picking a client and for administering clients. The
 * constructor creates a ClientListBuilder, keeps it in a static field and passes it to the base
 * view model. Init stores a selection callback. When that callback is set, a tap reports the
 * chosen client ID and navigates back; without it, a tap opens the edit page. The builder turns
 * cached client rows into letter-headed groups, filtered by search text on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.PlatformServices;
using Xamarin.Forms;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.ViewModels.EntityLists
{
	public class ClientListPageViewModel : AbstractEntityListPageViewModel<ClientGroup, ClientListItem, Client>
	{
		/// <summary>
		/// Set by Init; null means the page is in browse/edit mode rather than picker mode.
		/// </summary>
		private Action<int> _onClientSelectedAction;
		private static ClientListBuilder _clientsListBuilder;

		public ClientListPageViewModel(IMyUserDialogs userDialogs, IEntityService<Client> entityService, IClientSpecificParameters clientSpecificParameters, INavigation navigation,
		                               ITimeTrackingPageFactory pageFactory, IAccountSettingsService<AccountSetting> accountSettingsService, INotificationsService notificationsService,
		                               IDomainSyncManager domainSyncManager, IInternetStatusService internetStatusService, IBackgroundThreadService backgroundThreadService, EntityIDUpdatePublisher entityIDUpdatePublisher) 
		   : base (userDialogs, entityService, clientSpecificParameters, 
		           navigation, pageFactory, accountSettingsService, notificationsService, domainSyncManager, internetStatusService, backgroundThreadService, _clientsListBuilder = new ClientListBuilder(entityService, accountSettingsService), 
		           entityIDUpdatePublisher)
		{
		}

		public override void OnPageAppearing (bool previousPageHasBeenPopped)
		{
			base.OnPageAppearing (previousPageHasBeenPopped);
		}
		
		public override string PageTitle 
		{
			get 
			{
				// ForAdministration picks the administration title; otherwise the page asks the
				// user to select a client.
				return ForAdministration ? Localized.Admin.Kundenverwaltung : PortableResources.Select_a_Client;
			}
		}

		public override void SetSelectedEntity (int selectedEntityId)
		{
			SelectedEntity = _entityService.LoadFirstOrDefault (p => p.ID == selectedEntityId);
			OnPropertyChanged ("SelectedItem"); // having a proprerty with the name 'SelectedItem' in the ViewModel allows the DataContext to be set to *it* rather than to the entire VM in xaml.	
		}

		/// <summary>
		/// Loads the account settings on every read; the plus button shows only when client
		/// administration is allowed and the app is not a multi-user app.
		/// </summary>
		public override bool AddEntityVisible => _accountSettingsService.Load().ClientAdministrationAllowed && !ClientSpecificParameters.IsMultiUserApp;

		protected override string NoItemsFoundFormatString => PortableResources.No_clients_are_matching___0__;

		/// <summary>
		/// Clients have no per-user assignment, so there is no "contact your admin" message.
		/// </summary>
		protected override string NoEntitiesAssignedContactYourAdminString => null;

		protected override string AddAnEntityString => PortableResources.There_are_no_clients_yet__Click_on_the_plus_sign_to_add_a_new_client_;

		public async Task ItemTapped (object sender, ItemTappedEventArgs e)
		{
			// Taps are ignored while the view is not visible.
			if (ViewIsVisible)
			{
			    await ProtectFromDoubleClickAsync(async () =>
			    {
			        // Picker mode: hand the ID back to the caller, then leave the list.
			        if (_onClientSelectedAction != null)
			        {
			            _onClientSelectedAction((e.Item as ClientListItem).ID);
			            await Navigation.PopAsync();
			        }
			        else
			        {
			            await Navigation.PushAsync(PageFactory.CreateEditClientPage((e.Item as ClientListItem).ID));
			        }
			    });
			}
		}

		public override async void AddEntity()
		{
            // The add page is told whether a selection callback exists, and a newly created
            // client's ID is forwarded to that callback when one is set.
            await ProtectFromDoubleClickAsync(() => Navigation.PushAsync(PageFactory.CreateAddClientPage(_onClientSelectedAction != null, async i => _onClientSelectedAction?.Invoke(i))));
		}

		public void Init (int selectedClientId, Action<int> onClientSelectedAction, bool forAdministration)
		{
			// The base Init runs first with the selected ID and mode; the callback stored
			// afterwards is read later by ItemTapped and AddEntity.
			base.Init(selectedClientId, forAdministration);
			_onClientSelectedAction = onClientSelectedAction;
		}

		class ClientListBuilder : IEntityListBuilder<ClientGroup, ClientListItem, Client>
		{
			private readonly IEntityService<Client> _entityService;
			private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
			
			/// <summary>
			/// Null until the first BuildListItems call and again after DiscardCache; while set, it
			/// is reused regardless of the arguments passed.
			/// </summary>
			private List<ClientListItem> _cachedClients;

			public ClientListBuilder(IEntityService<Client> entityService, IAccountSettingsService<AccountSetting> accountSettingsService)
			{
				_entityService = entityService;
				_accountSettingsService = accountSettingsService;
			}
			
			public Tuple<List<ClientGroup>, ClientListItem> BuildListItems (string searchString, Client selectedClient)
			{
				// With no selected client the ID is null, so only active clients match the load
				// filter.
				var selectedClientID = selectedClient?.ID;
				
                // Loads active clients plus the selected one even if inactive, sorted by name.
                _cachedClients = _cachedClients ?? _entityService.LoadAll(p => p.Active || p.ID == selectedClientID, true).OrderBy(t => t.Name).Select(t => new ClientListItem { ID = t.ID, Name = t.Name, Selected = selectedClientID == t.ID } ).ToList();
				
			    // Case-insensitive substring search on the cached rows, grouped by the upper-cased
			    // first letter of the name. For example, search "ab" keeps "Abel" and "Crab",
			    // giving groups "A" and "C". Substring(0, 1) needs each name to have at least one
			    // character.
			    var clients = _cachedClients
			                  .Where(client => (searchString == null || client.Name.ToLower().Contains(searchString.ToLower())))
			                  .GroupBy(client => client.Name.Substring(0, 1).ToUpper())
			                  .Where(clientGroup => clientGroup.Any())
			                  .Select(clientGroup => new ClientGroup(clientGroup, clientGroup.Key))
			                  .ToList();
				
				// Looked up in the full cache, not the filtered groups, so a selected client
				// hidden by the search is still returned.
				var selectedItem = _cachedClients.Where(c => c.ID == selectedClient?.ID).FirstOrDefault();
				
				return new Tuple<List<ClientGroup>, ClientListItem>(clients, selectedItem);
			}

			public void DiscardCache()
			{
				_cachedClients = null;
			}
		}
	}
}

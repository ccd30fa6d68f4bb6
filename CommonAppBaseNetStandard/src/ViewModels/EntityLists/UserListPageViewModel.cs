/*
 * Drives a team picker that lists active users grouped by department, filtered by a search string
 * and by the current account's write permissions. Init must run before the page appears, because
 * RefreshList reads the stored ID list. That same list object is shared with the caller: taps and
 * removals add and remove IDs in it directly. Users are cached between refreshes, while
 * departments are reloaded each time. Confirm passes the selected users to the caller's callback,
 * stores their IDs in the account settings, and closes the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Task = System.Threading.Tasks.Task;

namespace CommonAppBaseNetStandard.ViewModels.EntityLists
{
	public class UserListPageViewModel : RefreshableListPageViewModelBase
	{
		private readonly IEntityService<User> _usersService;
		private readonly IEntityService<Department> _departmentsService;
		/// <summary>
		/// Null means "reload on the next RefreshList". OnPageAppearing and ClearItemCache reset
		/// it.
		/// </summary>
		private List<User> _cachedUsers;
		private bool _forAdministration;
		private bool _pageIsVisible;
		private string _searchString;
		private User _selectedItem;
		private Action<List<IUser>> _onConfirmAction;
		private List<int> _selectedUserIds;

		public ExtendedObservableCollection<DepartmentGroup> ListItems { get; set; } = new ExtendedObservableCollection<DepartmentGroup>();

		public ExtendedObservableCollection<User> SelectedUsers { get; set; } = new ExtendedObservableCollection<User>();

		public UserListPageViewModel(IMyUserDialogs userDialogs, IEntityService<User> usersService, IClientSpecificParameters departmentSpecificParameters,
			INavigation navigation, ITimeTrackingPageFactory pageFactory, IAccountSettingsService<AccountSetting> accountSettingsService, INotificationsService notificationsService,
			IDomainSyncManager domainSyncManager, IInternetStatusService internetStatusService, IEntityService<Department> departmentsService, EntityIDUpdatePublisher entityIDUpdatePublisher)
			: base(
				userDialogs, departmentSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService,
				internetStatusService, entityIDUpdatePublisher)
		{
			_usersService = usersService;
			_departmentsService = departmentsService;
		}

		public string SearchFieldPlaceholderText => PortableResources.Search___;

		public Command ToggleSearchCommand => new Command(ToggleSearch);

		public Command ConfirmCommand => new Command(Confirm);

		private async void Confirm()
		{
			await ProtectFromDoubleClickAsync(async () =>
			{
				// Built from the cached users, so an ID that is not in the cache is neither passed
				// on nor saved.
				var users = SelectedUserListItems.Cast<IUser>().ToList();
				if (users.Any())
				{
					_onConfirmAction.Invoke(users);
					_accountSettingsService.Update(s => { s.LastSelectedUserIDs = users.Select(u => u.ID).ToArray(); });
					await Navigation.PopAsync();
				}
				else
				{
					UserDialogs.ShowError(PortableResources.Please_select_at_least_one_user);
				}
			});
		}

		public Command<object> RemoveSelectedUserCommand => new Command<object>(RemoveSelectedUser);

		public override string PageTitle => PortableResources.Select_your_Team;

		public User SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				// Ignores the assigned value, so no row stays highlighted. Passing null as the
				// property name signals that all properties changed.
				_selectedItem = null;
				OnPropertyChanged(null);
			}
		}

		public string SearchString
		{
			get { return _searchString; }
			set
			{
				// Blank input is stored as null, which the filters treat as no search. While the
				// page is hidden, only the value is kept and nothing is refreshed.
				_searchString = value.IsNothing() ? null : value;
				if (_pageIsVisible)
				{
					RefreshList();
				}
			}
		}

		public bool SearchVisible { get; private set; }

		/// <summary>
		/// Stays false until the first refresh, so the empty message does not flash before any data
		/// is loaded.
		/// </summary>
		public bool EmptyListLabelVisible => UsersListRefreshed && !ListItems.Any();

		public string EmptyListLabelText => string.Format(NoItemsFoundFormatString, SearchString);

		private static string NoItemsFoundFormatString => PortableResources.No_users_or_departments_are_matching__0_;

		public bool UsersListRefreshed { get; private set; }

		public void ToggleSearch()
		{
			SearchVisible = !SearchVisible;
			OnPropertyChanged("SearchVisible");
		}

		public async Task ItemTapped(object sender, ItemTappedEventArgs e)
		{
			if (_pageIsVisible)
			{
				await ProtectFromDoubleClickAsync(async () =>
				{
					var userItem = (UserListItem)e.Item;

					if (userItem.Selected)
					{
						// The ID is toggled according to the item's state before the tap. The
						// item's own flag is flipped only after the lists are rebuilt.
						_selectedUserIds.Remove(userItem.Item.ID);
					}
					else
					{
						_selectedUserIds.Add(userItem.Item.ID);
					}

					RefreshSelectedUsers();
					RefreshList();
					OnPropertyChanged("SearchVisible");
					userItem.Selected = !userItem.Selected;
				});
			}
		}

		public override void OnPageAppearing(bool previousPageHasBeenPopped)
		{
			base.OnPageAppearing(previousPageHasBeenPopped);

			_cachedUsers = null;
			// The first time the page appears, _pageIsVisible is still false, so this assignment
			// does not refresh. After a disappearance, it is false again. Either way, the explicit
			// RefreshList below is the only reload.
			SearchString = null;
			OnPropertyChanged("SearchString");

			RefreshList();

			_pageIsVisible = true;
		}

		public void Init(List<int> selectedUserIds, Action<List<IUser>> onConfirmAction, bool forAdministration)
		{
			SetSelectedUsers(selectedUserIds);

			_onConfirmAction = onConfirmAction;
			_forAdministration = forAdministration;
		}

		public void SetSelectedUsers(List<int> selectedUserIds)
		{
			_selectedUserIds = selectedUserIds;

			if (ViewIsVisible)
				RefreshList();
		}

		public override void OnPageDisappearing(bool pageIsDisappearingByPoppingFromStack)
		{
			base.OnPageDisappearing(pageIsDisappearingByPoppingFromStack);

			_pageIsVisible = false;
		}

		protected override void RefreshList()
		{
			List<Department> departments = _departmentsService.LoadAll().ToList();

			_cachedUsers = _cachedUsers ?? ExcludeUsersWhichAreNotWriteAccessibleForThisUser(_usersService.LoadAll(u => u.Active).ToList());

			// First requires every user's DepartmentID to exist among the loaded departments.
			// Otherwise it throws.
			_cachedUsers.Where(u => u.DepartmentID != null).ForEach(u => u.Department = departments.First(d => d.ID == u.DepartmentID));

			// A null department name sorts first. Because GroupBy keeps the order in which keys
			// first appear, department groups come out alphabetically, with last and first name
			// order inside each group.
			_cachedUsers = _cachedUsers.OrderBy(u => u.Department?.Name).ThenBy(u => u.LastName).ThenBy(u => u.FirstName).ToList();

			var items = new List<DepartmentGroup>();
			// Users without a department are matched by full name only. Their group is added
			// first, and only when it is non-empty.
			var departmentlessUsers = new DepartmentGroup(_cachedUsers
				.Where(p => p.Department == null
							&& (SearchString == null || p.FullName.ToLower().Contains(SearchString.ToLower())))
				.Select(p => new UserListItem(this) { Item = p, Selected = _selectedUserIds.Contains(p.ID) }), null);

			if (departmentlessUsers.Count > 0)
			{
				items.Add(departmentlessUsers);
			}

			// Users in a department match by full name or by department name. For example, the
			// search "ann" keeps user "Anna Berg" in "Sales" and every user in "Planning".
			var departmentsWithUsers = _cachedUsers.Where(u1 => u1.Department != null)
				.Where(u1 => SearchString == null || u1.FullName.ToLower().Contains(SearchString.ToLower())
												  || u1.Department.Name.ToLower().Contains(SearchString.ToLower()))
				.Select(u1 => new UserListItem(this) { Item = u1, Selected = _selectedUserIds.Contains(u1.ID) })
				.GroupBy(u => u.Item.Department.Name)
				.Where(departmentGroup => departmentGroup.Any())
				.Select(departmentGroup => new DepartmentGroup(departmentGroup, departmentGroup.Key));
			items.AddRange(departmentsWithUsers);

			ListItems.ReplaceRange(items);

			OnPropertyChanged("EmptyListLabelText");
			OnPropertyChanged("EmptyListLabelVisible");
			OnPropertyChanged("ListItems");

			UsersListRefreshed = true;
			RefreshSelectedUsers();
		}

		private void RefreshSelectedUsers()
		{
			// Rebuilt from the cache, so chips for IDs outside the permitted, active users never
			// appear.
			SelectedUsers.ReplaceRange(SelectedUserListItems);
		}

		private IEnumerable<User> SelectedUserListItems => _cachedUsers
			.Where(user => _selectedUserIds.Contains(user.ID)).OrderBy(u => u.LastName).ThenBy(u => u.FirstName);

		protected override void ClearItemCache()
		{
			_cachedUsers = null;
		}

		/// <summary>
		/// One list section for binding. A null name gets the localized "no department" label, and
		/// ShortName is its first letter in upper case, or empty when the name is blank.
		/// </summary>
		public class DepartmentGroup : List<UserListItem>
		{
			public DepartmentGroup(IEnumerable<UserListItem> users, string departmentName) : base(users)
			{
				if (departmentName != null)
				{
					DepartmentName = departmentName;
				}
				else
				{
					DepartmentName = PortableResources.No_department_assigned;
				}
			}

			public string DepartmentName { get; set; }

			public string ShortName => !DepartmentName.IsNothing() ? DepartmentName.Substring(0, 1).ToUpper() : "";
		}

		private void RemoveSelectedUser(object obj)
		{
			var userListItem = (User)obj;
			SelectedUsers.Remove(userListItem);
			// Searches all groups for the row with this ID so its check mark clears without a full
			// refresh.
			var listItem = ListItems.SelectMany(d => d, (d, u) => new { d, u }).Where(a => a.u.Item.ID == userListItem.ID).Select(a => a.u).FirstOrDefault();
			if (listItem != null)
				listItem.Selected = false;

			_selectedUserIds.Remove(userListItem.ID);
		}

		/// <summary>
		/// Users who may write for everyone keep the whole list. Those limited to their department
		/// keep users whose DepartmentID equals their own; if their own is null, this keeps the
		/// users without a department. Everyone else keeps only themselves. First throws if the
		/// current user is not in the list.
		/// </summary>
		private List<User> ExcludeUsersWhichAreNotWriteAccessibleForThisUser(List<User> usersList)
		{
			AccountSetting account = _accountSettingsService.Load();
			if (!account.CanWriteTimeEntriesForAllUsers)
			{
				if (account.CanWriteTimeEntriesForAllUsersOfSameDepartment)
				{
					int? thisUsersDepartmentID = usersList.First(u => u.ID == account.UserID).DepartmentID;
					usersList = usersList.Where(u => u.DepartmentID == thisUsersDepartmentID).ToList();
				}
				else
					usersList = usersList.Where(u => u.ID == account.UserID).ToList();
			}

			return usersList;
		}
	}
}

/*
 * Code-behind for a user list page with a search bar that can be opened and closed. On appearing,
 * it puts the search toolbar item back and scrolls the list to the view model's selected item.
 * Tapping the toolbar item hides the item, shows the search area and focuses the bar after a
 * delay. Search closes after a user item is tapped or when the text is cleared. Closing restores
 * the item, clears the text and hides the area.
 */
using System;
using Xamarin.Forms;
using CommonAppBaseNetStandard.Helpers;
using System.Linq;
using System.Collections.Generic;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.ViewModels;
using CommonAppBaseNetStandard.ViewModels.EntityLists;

namespace CommonAppBaseNetStandard.Pages
{
    public partial class UserListPage : MVVMContentPage
    {
		/// <summary>
		/// Blocks re-entry: CloseSearch sets the text to null, which raises TextChanged and would
		/// call CloseSearch again.
		/// </summary>
		bool _closingSearch;

		public UserListPage(PageViewModel viewModel) : base(viewModel)
        {
			InitializeComponent();
        }

        protected override void OnAppearing()
        {
			base.OnAppearing();
			AddSearchButton();

			try
			{
				// Any exception from scrolling is ignored, so the page still appears.
				Items.ScrollTo(((UserListPageViewModel)ViewModel).SelectedItem, ScrollToPosition.Start, false);
			}
			catch (Exception )
			{
			}
		}

		async void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
		{
			if (e.Item is UserListItem)
			{
				await ((UserListPageViewModel)ViewModel).ItemTapped(sender,e);
				if(SearchContentView.IsVisible)
				{
					CloseSearch(sender, e);
				}
			}
		}

		void AddSearchButton()
		{
			// Removing it first keeps only one search item when OnAppearing runs again.
			RemoveSearchButton();
			ToolbarItems.Insert(0, new ToolbarItem(PortableResources.Search, "ic_search_white_24dp.png", ToggleSearchButton_OnClicked, ToolbarItemOrder.Default, 0));
		}
		void ToggleSearchButton_OnClicked()
		{
			RemoveSearchButton();
			SearchContentView.IsVisible = true;

			//hack to shift the focus due to race condition
			PerformDelayedAction( () => {
				SearchBar.Focus();
			}, 200);

		}

		void RemoveSearchButton()
		{
			// The item is found by its localized text, so this must match the text used in
			// AddSearchButton.
			var searchButton = ToolbarItems.FirstOrDefault(t => t.Text == PortableResources.Search);
			if (searchButton != null)
				ToolbarItems.Remove(searchButton);
		}

		void CloseSearch(object sender, EventArgs e)
		{
			if (!_closingSearch)
			{
				_closingSearch = true;
				AddSearchButton();
				SearchBar.Text = null;

				try
				{
					SearchBar.Unfocus();
				}
                catch (Exception )
                {
                }

				SearchContentView.IsVisible = false;
				_closingSearch = false;
			}
		}

		void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			// Search closes only when the old text has a value and the new text has none, as when
			// the bar is cleared.
			if (!e.OldTextValue.IsNothing() && (e.NewTextValue.IsNothing()))
				CloseSearch(sender, e);
		}

		public void SetSelectedItem(List<int> selectedUserIds)
		{
			((UserListPageViewModel)ViewModel).SetSelectedUsers(selectedUserIds);
		}
	}
}

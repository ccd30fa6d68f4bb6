/*
 * Code-behind for a Xamarin.Forms page that lists tasks and passes taps, deletes and selection to
 * the TaskListPageViewModel its ViewModel is cast to. On each appearance it rebuilds the toolbar.
 * The add item is dropped when the view model hides adding. The search item is removed and then
 * reinserted at the front, so only one copy shows. Tapping search hides that item and shows the
 * search bar. Closing the search, or clearing its text, restores the item and hides the bar.
 */
using System;
using System.Linq;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.ViewModels;
using CommonAppBaseNetStandard.ViewModels.EntityLists;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CommonAppBaseNetStandard.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TaskListPage : MVVMContentPage
	{
		/// <summary>
		/// Stops CloseSearch from running again while it runs: setting SearchBar.Text to null
		/// raises TextChanged, which can call CloseSearch again.
		/// </summary>
		bool _closingSearch;

        public TaskListPage(PageViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
        }

		protected override void OnAppearing()
		{
			base.OnAppearing();

			RemoveAddButton();
			RemoveSearchButton();
			AddSearchButton();

			try
			{
                // Any exception from scrolling to the selected item is swallowed, so the page
                // still appears.
                Items.ScrollTo(((TaskListPageViewModel)ViewModel).SelectedItem, ScrollToPosition.MakeVisible, false);
			}
			catch (Exception)
			{ }
		}

		async void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
		{
			if(e.Item is TaskListItem)
			{
                await ((TaskListPageViewModel)ViewModel).ItemTapped(sender, e);
			}
		}

		void AddSearchButton()
		{
			ToolbarItems.Insert(0, new ToolbarItem(PortableResources.Search, "ic_search_white_24dp.png", ToggleSearchButton_OnClicked));
		}

		void ToggleSearchButton_OnClicked()
		{
			RemoveSearchButton();

			SearchContentView.IsVisible = true;

			// Focus waits 200 ms so that the newly shown bar can take it.
			PerformDelayedAction(() => SearchBar.Focus(), 200);
        }

		private void RemoveSearchButton()
		{
			// Matches on the localized text, the same text AddSearchButton gives the item.
			var search = ToolbarItems.FirstOrDefault(t => t.Text == PortableResources.Search);
            if (search != null)
			{
				ToolbarItems.Remove(search);
            }
		}

		private void CloseSearch(object sender, EventArgs e)
		{
			if (!_closingSearch)
			{
				_closingSearch = true;

                RemoveSearchButton();

                AddSearchButton();

                SearchBar.Text = null;

				try
				{
					SearchBar.Unfocus();
				}
				catch (Exception) { }

                SearchContentView.IsVisible = false;

                _closingSearch = false;
            }
		}

        public void SetSelectedItem(int newProjectID)
        {
            ((TaskListPageViewModel)ViewModel).SetSelectedEntity(newProjectID);
        }

        private void RemoveAddButton()
        {
            if (!((TaskListPageViewModel)ViewModel).AddEntityVisible)
            {
                var addButton = ToolbarItems.FirstOrDefault(t => t.Text == "Add");
                if (addButton != null)
                {
                    ToolbarItems.Remove(addButton);
                }
            }
        }

        /// <summary>
        /// The menu item's CommandParameter must be a TaskListItem. Its ID is passed to the view
        /// model's Delete.
        /// </summary>
        void OnDelete(object sender, EventArgs e)
        {
            ((TaskListPageViewModel)ViewModel).Delete(((TaskListItem)((MenuItem)sender).CommandParameter).ID);
        }

		private void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			// Closes only when text goes from something to nothing, such as clearing "abc". Typing
			// into an empty bar leaves the search open.
			if (!e.OldTextValue.IsNothing() && e.NewTextValue.IsNothing())
			{
				this.CloseSearch(sender, e);
			}
		}
	}
}

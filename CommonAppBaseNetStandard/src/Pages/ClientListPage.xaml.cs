/*
 * Code-behind for a client list page that manages the toolbar's search and add buttons and
 * forwards list taps and deletes to its view model. Each time the page appears, it rebuilds the
 * search toolbar button and removes the "Add" button if the view model hides it. It then scrolls
 * to the selected item. Tapping search hides that button, shows the search panel and focuses the
 * search bar. Clearing the text, or closing, restores the button and hides the panel.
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
    public partial class ClientListPage
    {
        /// <summary>
        /// Set while CloseSearch runs, because setting SearchBar.Text to null raises TextChanged,
        /// which would otherwise call CloseSearch again from inside itself.
        /// </summary>
        private bool _closingSearch;

        public ClientListPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Removing first leaves a single search button when the page reappears, since
            // AddSearchButton always inserts a new one.
            RemoveSearchButton();

            RemoveAddButton();
            
            AddSearchButton();

            // Any exception from the casts or ScrollTo is swallowed, so appearing still completes.
            try
            {
                // ReSharper disable once RedundantCast
                Items.ScrollTo((ClientListItem)((ClientListPageViewModel)ViewModel).SelectedItem, ScrollToPosition.MakeVisible, false);
            }
            catch (Exception)
            {
                // ignored, most likely nothing to do here.
            }
        }
        
        private async void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Taps on items that are not ClientListItem are ignored.
            if (e.Item is ClientListItem)
                await ((ClientListPageViewModel)ViewModel).ItemTapped(sender, e);
        }
        
        private void AddSearchButton()
        {
            // Inserted at index 0 so it sits first, and RemoveSearchButton finds it again by this
            // same localized text.
            ToolbarItems.Insert(0, new ToolbarItem(PortableResources.Search, "ic_search_white_24dp.png", ToggleSearchButton_OnClicked));
        }
        
        private void ToggleSearchButton_OnClicked()
        {
            RemoveSearchButton();
            
            SearchContentView.IsVisible = true;
            // Focus runs through PerformDelayedAction 200 ms after the panel is made visible.
            PerformDelayedAction(() => SearchBar.Focus(), 200);
        }

        private void RemoveSearchButton()
        {
            // Matches on the localized Search text, and only the first such item is removed.
            var searchButton = ToolbarItems.FirstOrDefault(t => t.Text == PortableResources.Search);
            if (searchButton == null)
                return;
            
            ToolbarItems.Remove(searchButton);
        }

        private  void RemoveAddButton()
        {
            // When the view model allows adding, the button stays; otherwise the item titled
            // exactly "Add" is removed.
            if (((ClientListPageViewModel)ViewModel).AddEntityVisible)
                return;

            var addButton = ToolbarItems.FirstOrDefault(t => t.Text == "Add");
            if (addButton == null)
                return;

            ToolbarItems.Remove(addButton);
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
                catch (Exception)
                {
                    // Might not be possible to unfocus if it wasn't focused in the first place.
                }

                SearchContentView.IsVisible = false;
                
                _closingSearch = false;
            }
        }

        private void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Closes only when IsNothing turns from false on the old text to true on the new text,
            // so an already empty bar does not trigger it.
            if (!e.OldTextValue.IsNothing() && e.NewTextValue.IsNothing())
                CloseSearch(sender, e);
        }
        
        private void OnDelete(object sender, EventArgs e)
        {
            // The menu item's CommandParameter must be the row's ClientListItem, and its ID goes
            // to the view model.
            var item = (ClientListItem) ((MenuItem) sender).CommandParameter;
            ((ClientListPageViewModel)ViewModel).Delete(item.ID);
        }
    }
}

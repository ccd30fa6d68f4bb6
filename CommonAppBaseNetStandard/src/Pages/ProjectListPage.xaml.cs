/*
 * Code-behind for a Xamarin.Forms page that lists projects and forwards taps, deletes and
 * selection changes to its view model, cast to ProjectListPageViewModel. Each time the page
 * appears, it rebuilds the toolbar. It removes the search item and, when adding is not allowed,
 * the "Add" item, then puts search back in first place and scrolls to the selected item. Tapping
 * search replaces the toolbar item with a visible search bar and focuses it after a delay. Tapping
 * the X or clearing the text brings the toolbar item back and hides the bar.
 */
using System;
using CommonAppBaseNetStandard.Localization;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.ViewModels;
using CommonAppBaseNetStandard.ViewModels.EntityLists;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using CommonAppBaseNetStandard.Extensions;

namespace CommonAppBaseNetStandard.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectListPage : MVVMContentPage
    {
        /// <summary>
        /// Stays true while CloseSearch runs, so a second call made during closing does nothing.
        /// </summary>
        bool _closingSearch = false;

        public ProjectListPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Removing before adding keeps a single search item no matter how many times the page
            // appears.
            RemoveSearchButton();
            RemoveAddButton();
            AddSearchButton();
            try
            {
                Items.ScrollTo(((ProjectListPageViewModel)ViewModel).SelectedItem, position: ScrollToPosition.Start, animated: false); //Make sure the scrolling works.
            }
            catch (Exception e)
            {
                //This only happens sometimes, this suppresses the error
            }
        }

        async void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Taps on anything other than a ProjectListItem are ignored.
            if (e.Item is ProjectListItem)
            {
                await ((ProjectListPageViewModel)ViewModel).ItemTapped(sender, e);
            }
        }

        private void AddSearchButton()
        {
            // Inserted at index 0 so search is always first; RemoveSearchButton finds it by this
            // same localized text.
            ToolbarItems.Insert(0, new ToolbarItem(PortableResources.Search, "ic_search_white_24dp", ToggleSearchButton_OnClicked, ToolbarItemOrder.Default, 0));
        }

        private void ToggleSearchButton_OnClicked()
        {
            RemoveSearchButton();
            SearchContentView.IsVisible = true;
            // Focus is requested 200 ms after the bar is made visible, not in the same step.
            PerformDelayedAction(() =>
            {
                //Get focus for the keyboard
                SearchBar.Focus();
            }, 200);
        }

        private void RemoveSearchButton()
        {
            var item = ToolbarItems.FirstOrDefault(t => t.Text == PortableResources.Search);
            if (item != null)
            {
                ToolbarItems.Remove(item);
            }
        }

        private void RemoveAddButton()
        {
            if (!((ProjectListPageViewModel)ViewModel).AddEntityVisible)
            {
                // Found by the literal text "Add", while the search item is found by its localized
                // resource text.
                var item = ToolbarItems.FirstOrDefault(t => t.Text == "Add");
                if (item != null)
                {
                    ToolbarItems.Remove(item);
                }
            }
        }

        //Closes the search bar when you tap the X
        private void CloseSearch(object sender, EventArgs e)
        {
            //This method can be called twice because of how tapping works, so this stops it
            if (!_closingSearch)
            {
                _closingSearch = true;
                RemoveSearchButton();
                AddSearchButton();
                // Clearing the text raises SearchBar_OnTextChanged, which calls CloseSearch again;
                // the flag set above makes that nested call return at once.
                SearchBar.Text = null;
                try
                {
                    SearchBar.Unfocus();
                }
                catch
                {
                }
                SearchContentView.IsVisible = false;
                _closingSearch = false;
            }
        }

        public void SetSelectedItem(int newProjectID)
        {
            ((ProjectListPageViewModel)ViewModel).SetSelectedEntity(newProjectID);
        }

        private void OnDelete(object sender, EventArgs e)
        {
            var menuItem = (MenuItem) sender;
            // CommandParameter must hold the row's ProjectListItem, or the cast throws.
            var projectListItem = (ProjectListItem) menuItem.CommandParameter;

            //Call the VM and delete the project for the specific project id
            ((ProjectListPageViewModel)ViewModel).Delete(projectListItem.Item.ID);
        }

        private void ProjectListPage_OnFocused(object sender, FocusEventArgs e)
        {
        }

        private void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only a change from some text to none closes search: "abc" to "" closes it, while ""
            // to "a" does not.
            if (!e.OldTextValue.IsNothing() && e.NewTextValue.IsNothing()) //Close the search if the old text was not empty and the new one is empty
            {
                CloseSearch(sender, e);
            }
        }
    }
}

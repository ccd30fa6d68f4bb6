/*
 * Shows a list of time entries and turns horizontal swipes on the list into animated page changes.
 * The constructor gives the view model callbacks to scroll the list and focus the date picker,
 * builds the XAML, trims the toolbar on Android and registers this page as the swipe listener's
 * callback. Tapped entries go to the view model for editing. Left and right swipes slide the
 * content out, call the view model's matching swipe handler, then slide it back in.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Helpers.Swiping;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;
using StandardAppBase.NetStandard.ViewModels;

namespace StandardAppBase.NetStandard.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeEntriesPage : ISwipeCallBack
    {
        public TimeEntriesPage(TimeEntriesPageViewModel viewModel, Action<string> tabBarTitleSetter) : base(viewModel)
        {
            // The scroll and focus callbacks read ListView and DatePicker only when they are
            // invoked, so they depend on InitializeComponent below having assigned those controls
            // first.
            viewModel.Init(e =>
            {
                try
                {
                    ListView.ScrollTo(e, ScrollToPosition.MakeVisible, true);
                }
                catch (Exception)
                {
                    // ignored, because the scrolling will fail pretty often
                }
            }, () =>
            {
                DatePicker.Focus();
            }, tabBarTitleSetter);
            InitializeComponent();

            if (DependencyInjectorBase.CreateInstance<IClientSpecificParameters>().OSKind == OsKinds.Android)
            {
                // RemoveAt shifts later items down, so these two calls drop the original first and
                // third items: A, B, C becomes B, C, then B. At least three toolbar items must
                // exist here.
                ToolbarItems.RemoveAt(0);
                ToolbarItems.RemoveAt(1);
            }

            // This page receives the listener's swipe callbacks through ISwipeCallBack.
            _swipeListener = new SwipeListener(ListView, this);
        }

        private async void ListView_OnItemTapped(object sender, ItemTappedEventArgs itemTappedEventArgs)
        {
            // Taps on anything other than a time entry do nothing.
            if (itemTappedEventArgs.Item is TimeEntryViewModel timeEntry)
                await ((TimeEntriesPageViewModel)ViewModel).EditTimeEntry(timeEntry);
        }

        private async Task Test(object sender, EventArgs e)
        {
        }

        private double swipeTranslatedX;
        private double swipeTranslatedY;
        private SwipeListener _swipeListener;

        public async void onLeftSwipe(View view)
        {
            //instead of TranslateTo, just do animation after switching page
            //this will not mess up padding of page
            var actualwidth = RootStackLayout.Width;
            // With a width of 400, the content fades and slides from x 0 to -400, jumps instantly
            // to +400, lets the view model handle the swipe, then slides back to 0, so it appears
            // to enter from the right. The width is read before animating so the jump target stays
            // fixed.
            await Task.WhenAll(RootStackLayout.FadeTo(0.4, 250, Easing.SinIn),
                RootStackLayout.LayoutTo(new Rectangle(-RootStackLayout.Width, 0, RootStackLayout.Width,
                    RootStackLayout.Height), 250, Easing.CubicIn));
            await Task.WhenAll(RootStackLayout.LayoutTo(
                new Rectangle(actualwidth,
                    0,
                    RootStackLayout.Width,
                    RootStackLayout.Height), 0));
            ((TimeEntriesPageViewModel)ViewModel).onLeftSwipe(null);
            await Task.WhenAll(RootStackLayout.FadeTo(1, 250, Easing.SinOut),
              RootStackLayout.LayoutTo(
                  new Rectangle(0, 0, RootStackLayout.Width, RootStackLayout.Height), 250, Easing.CubicOut));
        }

        /// <summary>
        /// Mirror of onLeftSwipe: the content leaves to the right and re-enters from the left.
        /// </summary>
        public async void onRightSwipe(View view)
        {
            //instead of TranslateTo, just do animation after switching page
            //this will not mess up padding of page
            var actualwidth = RootStackLayout.Width;
            await Task.WhenAll(RootStackLayout.FadeTo(0.4, 250, Easing.SinIn),
                RootStackLayout.LayoutTo(new Rectangle(RootStackLayout.Width, 0, RootStackLayout.Width,
                    RootStackLayout.Height), 250, Easing.CubicIn));
            await RootStackLayout.LayoutTo(new Rectangle(-actualwidth,
                0, RootStackLayout.Width,
                RootStackLayout.Height), 0);
            ((TimeEntriesPageViewModel)ViewModel).onRightSwipe(null);
            await Task.WhenAll(RootStackLayout.FadeTo(1, 250, Easing.SinOut),
                RootStackLayout.LayoutTo(new Rectangle(0, 0, RootStackLayout.Width, RootStackLayout.Height),
                    250, Easing.CubicOut));
        }

        /// <summary>
        /// Vertical swipes and non-swipes do nothing on this page.
        /// </summary>
        public void onTopSwipe(View view)
        {
        }

        public void onBottomSwipe(View view)
        {
        }

        public void onNothingSwiped(View view)
        {
        }
    }
}

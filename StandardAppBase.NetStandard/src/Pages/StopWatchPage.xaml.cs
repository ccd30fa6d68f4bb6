/*
 * Code-behind for a stopwatch screen that casts its base view model to StopWatchPageViewModel and
 * forwards taps and delete clicks to it. The date and time pickers get focus only through the view
 * model's alteration check. While the page is shown, it watches StopWatchIsRunning and rebuilds
 * the toolbar, which holds a delete item only while the stopwatch runs.
 */
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.ViewModels;
using StandardAppBase.NetStandard.ViewModels;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace StandardAppBase.NetStandard.Pages
{
    public partial class StopWatchPage : MVVMContentPage
    {
        public StopWatchPage(PageViewModel viewModel)
            : base(viewModel)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        void OnStartTimeTapped(object sender, EventArgs e)
        {
            // The view model decides whether this callback runs, so the picker opens only when the
            // time entry may be changed.
            ViewModel.DoIfTimeEntryCanBeAltered(() =>
            {
                StartTimePicker.Focus();
            });
        }

        void OnStartDateTapped(object sender, EventArgs e)
        {
            ViewModel.DoIfTimeEntryCanBeAltered(() => {
                StartDatePicker.Focus();
            });
        }

        void DeleteClicked(object sender, EventArgs e)
        {
            ViewModel.Delete();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the page was built with any other PageViewModel
        /// type.
        /// </summary>
        StopWatchPageViewModel ViewModel => (StopWatchPageViewModel)base.ViewModel;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            UpdateToolbar();
            // The handler is removed in OnDisappearing, so repeated appearances don't stack
            // handlers and a hidden page stops reacting.
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        }

        void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == nameof(ViewModel.StopWatchIsRunning))
            {
                UpdateToolbar();
            }
        }

        void UpdateToolbar()
        {
            // Clearing first keeps each rebuild to at most one delete item.
            ToolbarItems.Clear();

            if (ViewModel.StopWatchIsRunning)
            {
                ToolbarItems.Add(new ToolbarItem("DeleteToolbarItem", ViewModel.DeleteButtonIcon, () =>
                {
                    ViewModel.Delete();
                })
                {
                    Text = ViewModel.DeleteButtonText
                });
            }
        }

        void OnStartDateOrTimeGridTapped(System.Object sender, System.EventArgs e)
        {
            //Command bubbles from one grid onto another grid and no way found to cancel
            //Selection of date or time should be mutually exclusive, so prevent one triggering if the other has focus.
            if (StartTimeLabel.IsVisible && !StartDateLabel.IsVisible)
            {
                // Forwards only when the time label shows and the date label is hidden; any other
                // combination does nothing.
                OnStartTimeTapped(sender, e);
            }
        }
    }
}

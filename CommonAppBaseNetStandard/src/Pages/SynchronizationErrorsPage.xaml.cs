/*
 * Page that loads its compiled XAML, passes its view model to the base page, and forwards list
 * taps on time entries to the synchronization errors view model.
 */
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CommonAppBaseNetStandard.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SynchronizationErrorsPage : MVVMContentPage
    {
        public SynchronizationErrorsPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }

        private async void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Taps on any other item type are ignored; the cast requires the page's ViewModel to
            // be a SynchronizationErrorsPageViewModel.
            if (e.Item is TimeEntryViewModel)
                await ((SynchronizationErrorsPageViewModel) ViewModel).ItemTapped(sender, e);
        }
    }
}

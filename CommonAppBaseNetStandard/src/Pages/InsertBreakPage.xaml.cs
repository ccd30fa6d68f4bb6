/*
 * Code-behind for a XAML page that passes its view model to the MVVM base page and, from two tap
 * handlers, focuses the start or end time picker.
 */
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CommonAppBaseNetStandard.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InsertBreakPage : MVVMContentPage
    {

        public InsertBreakPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }

        private void OnStartTimeTapped(object sender, System.EventArgs e)
        {
            // In Xamarin.Forms, focusing a TimePicker opens its time-selection dialog.
            StartTimePicker.Focus();
        }

        private void OnEndTimeTapped(object sender, System.EventArgs e)
        {
            EndTimePicker.Focus();
        }

    }
}

/*
 * Page code-behind that passes its view model to the MVVMContentPage base constructor, then loads
 * the XAML-defined layout.
 */
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CommonAppBaseNetStandard.Pages
{
    public partial class TimeEntryDetailsPage : MVVMContentPage
    {
        public TimeEntryDetailsPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}

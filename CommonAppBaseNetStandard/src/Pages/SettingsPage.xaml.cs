/*
 * Page code-behind that forwards the view model to MVVMContentPage and loads its
 * build-time-compiled XAML layout.
 */
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms.Xaml;

namespace CommonAppBaseNetStandard.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : MVVMContentPage
    {
        public SettingsPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}

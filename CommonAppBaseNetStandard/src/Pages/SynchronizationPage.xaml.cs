/*
 * Page code-behind that hands its view model to MVVMContentPage and builds the page from XAML
 * compiled at build time.
 */
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms.Xaml;

namespace CommonAppBaseNetStandard.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SynchronizationPage : MVVMContentPage
    {
        public SynchronizationPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}

/*
 * Page code-behind that gives its view model to MVVMContentPage and builds the XAML, which is
 * compiled at build time.
 */
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms.Xaml;

namespace CommonAppBaseNetStandard.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackAndSupportPage : MVVMContentPage
    {
        public FeedbackAndSupportPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}

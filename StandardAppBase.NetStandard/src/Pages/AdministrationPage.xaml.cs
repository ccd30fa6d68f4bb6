/*
 * The administration tab's page: it hands its view model to the MVVM base page and loads its
 * compiled XAML layout.
 */
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms.Xaml;

namespace StandardAppBase.NetStandard.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdministrationPage : MVVMContentPage
    {
        public AdministrationPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}

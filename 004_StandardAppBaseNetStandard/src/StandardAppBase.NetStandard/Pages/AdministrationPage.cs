using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.ViewModels;

namespace StandardAppBase.NetStandard.Pages
{
    public class AdministrationPage : MVVMContentPage
    {
        public AdministrationPage(PageViewModel viewModel) : base(viewModel)
        {
        }
    }
}

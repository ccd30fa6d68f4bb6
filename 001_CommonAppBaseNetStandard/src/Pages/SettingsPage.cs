using CommonAppBaseNetStandard.ViewModels;

namespace CommonAppBaseNetStandard.Pages
{
    public class SettingsPage : MVVMContentPage
    {
        public SettingsPage(PageViewModel viewModel) : base(viewModel)
        {
        }
    }
}

using CommonAppBaseNetStandard.ViewModels;

namespace CommonAppBaseNetStandard.Pages
{
    public class SynchronizationPage : MVVMContentPage
    {
        public SynchronizationPage(PageViewModel viewModel) : base(viewModel)
        {
        }
    }
}

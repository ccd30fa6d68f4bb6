using CommonAppBaseNetStandard.ViewModels;

namespace CommonAppBaseNetStandard.Pages
{
    public class AddOrEditTimeEntryPage : MVVMContentPage
    {
        public AddOrEditTimeEntryPage(PageViewModel viewModel) : base(viewModel)
        {
        }
    }
}

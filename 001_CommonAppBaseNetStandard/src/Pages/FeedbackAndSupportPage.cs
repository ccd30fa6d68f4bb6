using CommonAppBaseNetStandard.ViewModels;

namespace CommonAppBaseNetStandard.Pages
{
    public class FeedbackAndSupportPage : MVVMContentPage
    {
        public FeedbackAndSupportPage(PageViewModel viewModel) : base(viewModel)
        {
        }
    }
}

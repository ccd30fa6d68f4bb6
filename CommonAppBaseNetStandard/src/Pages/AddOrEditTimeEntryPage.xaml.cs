/*
 * Page code-behind that hands the given view model to MVVMContentPage, then builds its controls
 * from XAML.
 */
using CommonAppBaseNetStandard.ViewModels;

namespace CommonAppBaseNetStandard.Pages
{
    public partial class AddOrEditTimeEntryPage : MVVMContentPage
    {
        public AddOrEditTimeEntryPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}

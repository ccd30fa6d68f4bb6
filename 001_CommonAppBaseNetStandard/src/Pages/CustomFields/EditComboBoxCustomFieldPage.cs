using CommonAppBaseNetStandard.ViewModels;

namespace CommonAppBaseNetStandard.Pages.CustomFields
{
    public class EditComboBoxCustomFieldPage : MVVMContentPage
    {
        public EditComboBoxCustomFieldPage(PageViewModel viewModel) : base(viewModel)
        {
        }
    }
}

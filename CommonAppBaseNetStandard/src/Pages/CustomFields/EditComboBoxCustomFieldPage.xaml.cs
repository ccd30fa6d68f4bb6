/*
 * Page code-behind that passes its view model on to MVVMContentPage and loads the page layout from
 * XAML.
 */
using CommonAppBaseNetStandard.ViewModels;

namespace CommonAppBaseNetStandard.Pages.CustomFields
{
    public partial class EditComboBoxCustomFieldPage : MVVMContentPage
    {
        public EditComboBoxCustomFieldPage(PageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}

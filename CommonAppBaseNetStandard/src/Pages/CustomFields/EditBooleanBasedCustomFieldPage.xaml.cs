using Xamarin.Forms;
using CommonAppBaseNetStandard.Services;
using CommonAppBaseNetStandard.ViewModels;
using CommonAppBaseNetStandard.ViewModels.CustomFields;
using CommonAppBaseNetStandard.Localization;

namespace CommonAppBaseNetStandard.Pages.CustomFields
{
    /// <summary>
    /// This view represents a boolean-based custom field.
    /// </summary>
    public partial class EditBooleanBasedCustomFieldPage : MVVMContentPage
    {
        #region Constructor and Overrides
        /// <summary>
        /// Constructs a new view.
        /// </summary>
        public EditBooleanBasedCustomFieldPage(EditBooleanBasedCustomFieldViewModel viewModel) : base(viewModel)
        {
            // Typed to EditBooleanBasedCustomFieldViewModel, so only that view model can back this
            // page.
            InitializeComponent();
        }
        #endregion Constructor and Overrides
    }
}

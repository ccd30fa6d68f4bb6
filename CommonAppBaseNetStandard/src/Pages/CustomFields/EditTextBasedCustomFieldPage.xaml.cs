/*
 * Page for editing a text custom field: it caps entry length from the view model, focuses an empty
 * entry on appearing and saves when input completes.
 */
using CommonAppBaseNetStandard.Behaviors;
using CommonAppBaseNetStandard.ViewModels.CustomFields;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CommonAppBaseNetStandard.Extensions;
namespace CommonAppBaseNetStandard.Pages.CustomFields
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EditTextBasedCustomFieldPage : MVVMContentPage
	{
		public EditTextBasedCustomFieldPage(EditTextBasedCustomFieldViewModel viewModel) :base(viewModel)
		{
			InitializeComponent();

			// The cap is read once from the view model at construction.
			Entry.Behaviors.Add(new EntryLengthRestrictionBehavior
			{
				MaxLength = viewModel.MaxLength
			});
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			if (Entry.Text.IsNothing())
			{
				Entry.Focus();
			}
		}
		void LabelTapped(object sender, System.EventArgs e)
		{
			Entry.Focus();
		}

		/// <summary>
		/// Pressing return runs the view model's save command, with the entry as parameter.
		/// </summary>
		void Entry_OnCompleted(object sender, System.EventArgs e)
		{
			((EditTextBasedCustomFieldViewModel)ViewModel).SaveCommand.Execute(sender);
		}
	}
}

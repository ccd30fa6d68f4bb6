/*
 * Comment-editing page bound to a supplied view model; it puts keyboard focus in the comment
 * editor each time it appears.
 */
using CommonAppBaseNetStandard.Localization;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms.Xaml;

namespace CommonAppBaseNetStandard.Pages
{
	public partial class EditCommentPage : MVVMContentPage
	{
		public EditCommentPage(PageViewModel viewModel) : base(viewModel)
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Focusing here rather than in the constructor means that coming back to the page
			// focuses the editor again.
			CommentEditor.Focus();
		}
	}
}

/*
 * A page for adding or editing a task that binds to a view model passed in through its constructor
 * and moves keyboard focus to the task name entry when that entry is empty.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CommonAppBaseNetStandard.ViewModels;

using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Localization;

namespace CommonAppBaseNetStandard.Pages
{
	public partial class AddEditTaskPage : MVVMContentPage
	{
		public AddEditTaskPage(PageViewModel viewModel) : base(viewModel)
		{
			InitializeComponent();    
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Focusing only when IsNothing holds for the text leaves an existing task name
            // unfocused when editing.
            if(TaskNameEntry.Text.IsNothing())
            {
                TaskNameEntry.Focus();
            }
        }


    }
}

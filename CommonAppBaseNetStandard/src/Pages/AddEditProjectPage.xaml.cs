namespace CommonAppBaseNetStandard.Pages
{
    using CommonAppBaseNetStandard.Extensions;
    using CommonAppBaseNetStandard.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]

    /// <summary>
    /// Add edit project page.
    /// </summary>
    public partial class AddEditProjectPage : MVVMContentPage
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="T:CommonAppBaseNetStandard.Pages.AddEditProjectPage"/> class.
		/// </summary>
		/// <param name="viewModel">View model.</param>
        public AddEditProjectPage(PageViewModel viewModel) : base(viewModel)
        {
            // This creates the XAML-declared controls, including ProjectNameEntry, which
            // OnAppearing reads; it must run before the page is shown.
            InitializeComponent();
        }

		/// <summary>
		/// Elements the on appearing.
		/// </summary>
		/// <remarks>
		/// <para tool="javadoc-to-mdoc">Occurs when the element is about to be displayed.</para>
		/// <altmember cref="E:Xamarin.Forms.VisualElement.Appearing" />
		/// <altmember cref="M:Xamarin.Forms.VisualElement.OnDisappearing" />
		/// </remarks>
		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Focus moves only when IsNothing holds for the entered name, so a page that already
			// has a name keeps its current focus.
			if (this.ProjectNameEntry.Text.IsNothing())
			{
				this.ProjectNameEntry.Focus();
			}
		}
    }
}

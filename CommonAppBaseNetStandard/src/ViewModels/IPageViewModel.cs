namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// The view model of a page as the page sees it.
    /// </summary>
    public interface IPageViewModel
    {
        string PageTitle { get; }
        bool ShowBackButton { get; }
        string BackButtonTitle { get; }
        void OnPageAppearing(bool previousPageHasBeenPopped);
        /// <summary>
        /// PageViewModel unsubscribes from ID updates only when this flag says the page was popped.
        /// </summary>
        void OnPageDisappearing(bool pageIsDisappearingByPoppingFromStack);
    }
}

namespace CommonAppBaseNetStandard.Pages
{
    /// <summary>
    /// A page told by the navigation that it appears or disappears because the stack is popped.
    /// </summary>
    public interface IMVVMContentPage
    {
        /// <summary>
        /// Both must be implemented; a page with nothing to do on a pop may leave them empty.
        /// </summary>
        void OnPageWillAppearByPoppingStack();
        void OnPageWillDisappearByPoppingStack();
    }
}

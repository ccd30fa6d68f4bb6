using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.Pages;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Helpers
{
    /// <summary>
    /// The navigation handed to view models: hands every call on to the navigation of the application's current main page,
    /// and tells the pages concerned when they appear or disappear because the stack is popped.
    /// </summary>
    public class NavigationWrapper : INavigation
    {
        /// <summary>
        /// Looked up on every call, so after MainPage is replaced the calls go to the new page's
        /// navigation. Application.Current and MainPage must be set.
        /// </summary>
        private static INavigation Current => Application.Current.MainPage.Navigation;

        public IReadOnlyList<Page> NavigationStack => Current.NavigationStack;

        public IReadOnlyList<Page> ModalStack => Current.ModalStack;

        public void InsertPageBefore(Page page, Page before) => Current.InsertPageBefore(page, before);

        public void RemovePage(Page page) => Current.RemovePage(page);

        public Task PushAsync(Page page) => Current.PushAsync(page);

        public Task PushAsync(Page page, bool animated) => Current.PushAsync(page, animated);

        public Task PushModalAsync(Page page) => Current.PushModalAsync(page);

        public Task PushModalAsync(Page page, bool animated) => Current.PushModalAsync(page, animated);

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated)
        {
            // Called before popping, while the stack still holds both pages.
            WillPop();
            return Current.PopAsync(animated);
        }

        /// <summary>
        /// Tells the top page and the one below it that the stack is about to be popped: before PopAsync, and before
        /// Android's back button pops the navigation page itself.
        /// </summary>
        public static void WillPop()
        {
            var stack = Current.NavigationStack;
            // Only when there is a page below the top and no modal covers the stack; otherwise the
            // top of the stack is not the page on screen.
            if (stack.Count > 1 && !Current.ModalStack.Any())
            {
                WillDisappear(stack[stack.Count - 1]);
                WillAppear(stack[stack.Count - 2]);
            }
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            var modalStack = Current.ModalStack;
            if (modalStack.Any())
            {
                WillDisappear(modalStack[modalStack.Count - 1]);
                // After the modal closes, the next modal shows, or else the top of the navigation
                // stack. A null page (empty stack) gets no call.
                WillAppear(modalStack.Count > 1 ? modalStack[modalStack.Count - 2] : Current.NavigationStack.LastOrDefault());
            }
            return Current.PopModalAsync(animated);
        }

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated)
        {
            var stack = Current.NavigationStack;
            if (stack.Count > 1 && !Current.ModalStack.Any())
            {
                WillDisappear(stack[stack.Count - 1]);
                // The root becomes visible; the pages in between are not told.
                WillAppear(stack[0]);
            }
            return Current.PopToRootAsync(animated);
        }

        /// <summary>
        /// Pages that are not IMVVMContentPage are skipped.
        /// </summary>
        private static void WillAppear(Page page) => (Shown(page) as IMVVMContentPage)?.OnPageWillAppearByPoppingStack();

        private static void WillDisappear(Page page) => (Shown(page) as IMVVMContentPage)?.OnPageWillDisappearByPoppingStack();

        /// <summary>
        /// The page actually shown for a stack entry: a tabbed page shows its current tab.
        /// </summary>
        private static Page Shown(Page page) => page is TabbedPage tabbedPage ? tabbedPage.CurrentPage : page;
    }
}

/*
 * Two base page classes bind a page to a view model and forward the page's appearing and
 * disappearing events to it. The first takes a view model in its constructor, while the generic
 * one resolves its view model type through DependencyInjectorBase. Each page keeps a pair of
 * one-shot flags. A caller about to pop the navigation stack calls OnPageWillAppearByPoppingStack
 * or OnPageWillDisappearByPoppingStack first, so the next lifecycle event passes true to the view
 * model and then clears the flag.
 */
namespace CommonAppBaseNetStandard.Pages
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using CommonAppBaseNetStandard.Helpers;
    using CommonAppBaseNetStandard.MiscServices;
    using CommonAppBaseNetStandard.UI;
    using CommonAppBaseNetStandard.ViewModels;
    using Xamarin.Forms;

    public abstract class MVVMContentPage : ContentPage, IMVVMContentPage
    {
        private bool _pageIsAppearingByPoppingStack;
        private bool _pageIsDisappearingByPoppingStack;

        protected MVVMContentPage(PageViewModel viewModel)
        {
            // Logs the concrete page type, so derived pages show their own name rather than this
            // base class.
            DependencyInjectorBase.CreateInstance<ILogger>().Debug($"*** Page Ctor: {this.GetType().ToString()}");
            BindingContext = viewModel;

            // ViewModel is a cast of BindingContext, so BindingContext must be set first; a null
            // view model skips the back button setup.
            if (ViewModel != null)
            {
                NavigationPage.SetHasBackButton(this, ViewModel.ShowBackButton);
                SetValue(NavigationPage.BackButtonTitleProperty, ViewModel.BackButtonTitle);
            }
        }

        public string PageTitle => ViewModel.PageTitle;

        public IPageViewModel ViewModel => (IPageViewModel)BindingContext;

        protected async Task PopToNewRootPage(Page newRootPage)
        {
            // An empty stack leaves navigation untouched; otherwise inserting newRootPage before
            // the current first page makes it the root, and PopToRootAsync then removes every page
            // above it, including this one.
            if (this.Navigation.NavigationStack.FirstOrDefault() != null)
            {
                Navigation.InsertPageBefore(newRootPage, Navigation.NavigationStack.First());
                await Navigation.PopToRootAsync();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The flag is read and then reset, so it affects only this one appearance; later
            // appearances report false unless the flag is set again.
            ViewModel.OnPageAppearing(_pageIsAppearingByPoppingStack);
            _pageIsAppearingByPoppingStack = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.OnPageDisappearing(_pageIsDisappearingByPoppingStack);
            _pageIsDisappearingByPoppingStack = false;
        }

        /// <summary>
        /// Set _pageIsAppearingByPoppingStack for use by OnAppearing
        /// </summary>
        public void OnPageWillAppearByPoppingStack()
        {
            // Must be called before the page appears, or OnAppearing reports false.
            _pageIsAppearingByPoppingStack = true;
        }

        /// <summary>
        /// Set _pageIsDisappearingByPoppingStack for use by OnDisappearing
        /// </summary>
        public void OnPageWillDisappearByPoppingStack()
        {
            _pageIsDisappearingByPoppingStack = true;
        }
        /// <summary>
        /// Perform delayed action on the UI thread
        /// </summary>
        /// <param name="delayedAction"></param>
        /// <param name="delay"></param>
        public void PerformDelayedAction(System.Action delayedAction, int delay)
        {
            // The wait runs on a background thread so the UI thread is not blocked; delay is in
            // milliseconds, and the action is then marshalled back to the UI thread.
            DependencyInjectorBase.CreateInstance<IBackgroundThreadService>().RunInBackground(() =>
            {
                Task.Delay(delay).Wait();
                DependencyInjectorBase.CreateInstance<IBackgroundThreadService>().RunOnUIThread(delayedAction);
            });
        }
    }

    /// <summary>
    /// Differs from the non-generic page: the view model comes from the injector, and no back
    /// button title is set.
    /// </summary>
    public class MVVMContentPage<TViewModelType> : ContentPage, IMVVMContentPage where TViewModelType : PageViewModel
    {
        private bool _pageIsAppearingByPoppingStack;
        private bool _pageIsDisappearingByPoppingStack;

        protected MVVMContentPage()
        {
            var viewModel = DependencyInjectorBase.CreateInstance<TViewModelType>();
            BindingContext = viewModel;

            // ViewModel is dereferenced without a null check, so the injector must return an
            // instance of TViewModelType.
            NavigationPage.SetHasBackButton(this, ViewModel.ShowBackButton);
        }

        protected TViewModelType ViewModel => (TViewModelType)BindingContext;

        protected async Task PopToNewRootPage(Page newRootPage)
        {
            if (this.Navigation.NavigationStack.FirstOrDefault() != null)
            {
                Navigation.InsertPageBefore(newRootPage, Navigation.NavigationStack.First());
                await Navigation.PopToRootAsync();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Same one-shot handling as the non-generic page: report the flag, then clear it.
            ViewModel.OnPageAppearing(_pageIsAppearingByPoppingStack);
            _pageIsAppearingByPoppingStack = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.OnPageDisappearing(_pageIsDisappearingByPoppingStack);
            _pageIsDisappearingByPoppingStack = false;
        }

        /// <summary>
        /// Set _pageIsAppearingByPoppingStack for use by OnAppearing
        /// </summary>
        public void OnPageWillAppearByPoppingStack()
        {
            _pageIsAppearingByPoppingStack = true;
        }

        /// <summary>
        /// Set _pageIsDisappearingByPoppingStack for use by OnDisappearing
        /// </summary>
        public void OnPageWillDisappearByPoppingStack()
        {
            // Must be called before the page disappears, or OnDisappearing reports false.
            _pageIsDisappearingByPoppingStack = true;
        }
    }
}

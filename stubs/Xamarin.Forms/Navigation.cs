// Stand-in for Xamarin.Forms' INavigation and its per-element proxy. An element's Navigation acts on the nearest
// NavigationPage among the element and its parents (the stack) and on the Application (the modal stack), as on Android:
// PushAsync without a NavigationPage fails, PushModalAsync works anywhere.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	/// <summary>
	/// The animated flags are accepted but ignored here, and every push or pop is done before its
	/// task is returned; in Xamarin.Forms the flag chooses whether the platform transition is
	/// animated.
	/// </summary>
	public interface INavigation
	{
		IReadOnlyList<Page> NavigationStack { get; }
		IReadOnlyList<Page> ModalStack { get; }
		void InsertPageBefore(Page page, Page before);
		Task<Page> PopAsync();
		Task<Page> PopAsync(bool animated);
		Task<Page> PopModalAsync();
		Task<Page> PopModalAsync(bool animated);
		Task PopToRootAsync();
		Task PopToRootAsync(bool animated);
		Task PushAsync(Page page);
		Task PushAsync(Page page, bool animated);
		Task PushModalAsync(Page page);
		Task PushModalAsync(Page page, bool animated);
		void RemovePage(Page page);
	}

	class NavigationProxy : INavigation
	{
		readonly Element _owner;

		public NavigationProxy(Element owner)
		{
			_owner = owner;
		}

		NavigationPage NavigationPage
		{
			get
			{
				for (var e = _owner; e != null; e = e.Parent)
					if (e is NavigationPage navigationPage)
						return navigationPage;
				return null;
			}
		}

		NavigationPage RequireNavigationPage(string call)
		{
			return NavigationPage ?? throw new InvalidOperationException(call + " is not supported globally on Android, please use a NavigationPage.");
		}

		Application Application
		{
			get
			{
				for (var e = _owner; e != null; e = e.Parent)
					if (e is Application application)
						return application;
				return Application.Current;
			}
		}

		public IReadOnlyList<Page> NavigationStack => (IReadOnlyList<Page>)NavigationPage?.Stack ?? new Page[0];
		public IReadOnlyList<Page> ModalStack => Application.ModalStack;

		public void InsertPageBefore(Page page, Page before) => RequireNavigationPage("InsertPageBefore").InsertPageBefore(page, before);
		public void RemovePage(Page page) => RequireNavigationPage("RemovePage").RemovePage(page);
		public Task<Page> PopAsync() => PopAsync(true);
		public Task<Page> PopAsync(bool animated) => RequireNavigationPage("PopAsync").PopAsync();
		public Task PopToRootAsync() => PopToRootAsync(true);
		public Task PopToRootAsync(bool animated) => RequireNavigationPage("PopToRootAsync").PopToRootAsync();
		public Task PushAsync(Page page) => PushAsync(page, true);
		public Task PushAsync(Page page, bool animated) => RequireNavigationPage("PushAsync").PushAsync(page);
		public Task<Page> PopModalAsync() => PopModalAsync(true);
		public Task<Page> PopModalAsync(bool animated) => Task.FromResult(Application.PopModal());
		public Task PushModalAsync(Page page) => PushModalAsync(page, true);
		public Task PushModalAsync(Page page, bool animated)
		{
			Application.PushModal(page);
			return Task.CompletedTask;
		}
	}
}

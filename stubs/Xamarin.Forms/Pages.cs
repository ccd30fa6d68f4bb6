// Stand-in for Xamarin.Forms' pages. A page appears (OnAppearing, Appearing, then the static AnyPageAppeared hook for
// hosts) when it becomes the visible one: set as MainPage, pushed, popped back to, pushed modally, or selected as a tab;
// the page it covers disappears first. DisplayAlert/DisplayActionSheet ask on the console (end of input = cancel).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	/// <summary>
	/// Page changes here happen at once on the calling thread, with no platform renderer. The
	/// dialog methods print to the console, and the two-answer alert and action sheet wait on a
	/// console read before returning an already completed task, unlike Xamarin.Forms, where the
	/// returned task completes when the user dismisses an on-screen dialog.
	/// </summary>
	public class Page : VisualElement
	{
		public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(Page));
		public static readonly BindableProperty IsBusyProperty = BindableProperty.Create("IsBusy", typeof(bool), typeof(Page), false);

		bool _hasAppeared;

		// Hook for a host (not in Xamarin.Forms): raised after a page has appeared; sender is the page.
		public static event EventHandler AnyPageAppeared;

		public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }
		public bool IsBusy { get { return (bool)GetValue(IsBusyProperty); } set { SetValue(IsBusyProperty, value); } }

		public IList<ToolbarItem> ToolbarItems { get; } = new ObservableCollection<ToolbarItem>();

		public event EventHandler Appearing;
		public event EventHandler Disappearing;

		protected virtual void OnAppearing()
		{
		}

		protected virtual void OnDisappearing()
		{
		}

		protected virtual bool OnBackButtonPressed()
		{
			return false;
		}

		// The page shown inside this one (NavigationPage, TabbedPage), if any.
		internal virtual Page VisibleChild => null;

		public void SendAppearing()
		{
			if (_hasAppeared)
				return;
			_hasAppeared = true;
			OnAppearing();
			Appearing?.Invoke(this, EventArgs.Empty);
			AnyPageAppeared?.Invoke(this, EventArgs.Empty);
			VisibleChild?.SendAppearing();
		}

		public void SendDisappearing()
		{
			if (!_hasAppeared)
				return;
			VisibleChild?.SendDisappearing();
			_hasAppeared = false;
			OnDisappearing();
			Disappearing?.Invoke(this, EventArgs.Empty);
		}

		internal bool HasAppeared => _hasAppeared;

		// What the hardware back button does: true if the page handled it.
		public bool SendBackButtonPressed()
		{
			return OnBackButtonPressed();
		}

		/// <summary>
		/// Only prints the alert and returns a completed task without waiting for any input,
		/// whereas in Xamarin.Forms this task completes when the user dismisses the alert.
		/// </summary>
		public Task DisplayAlert(string title, string message, string cancel)
		{
			Console.WriteLine("[alert] " + title + ": " + message + " [" + cancel + "]");
			return Task.CompletedTask;
		}

		public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
		{
			Console.WriteLine("[alert] " + title + ": " + message);
			return Task.FromResult(Ask(new[] { accept, cancel }) == accept);
		}

		public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
		{
			Console.WriteLine("[action sheet] " + title);
			var options = new[] { destruction }.Concat(buttons ?? new string[0]).Concat(new[] { cancel }).Where(o => o != null).ToArray();
			return Task.FromResult(Ask(options) ?? cancel);
		}

		// Prints the numbered options, reads the number (or the option's text); end of input or no match = null.
		static string Ask(string[] options)
		{
			for (int i = 0; i < options.Length; i++)
				Console.WriteLine("  " + (i + 1) + ") " + options[i]);
			var answer = Console.In.ReadLine();
			if (answer == null)
				return null;
			answer = answer.Trim();
			int n;
			if (int.TryParse(answer, out n) && n >= 1 && n <= options.Length)
				return options[n - 1];
			return options.FirstOrDefault(o => string.Equals(o, answer, StringComparison.OrdinalIgnoreCase));
		}
	}

	public class ContentPage : Page
	{
		public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(ContentPage),
			propertyChanged: (b, o, n) => { if (n != null) ((View)n).Parent = (Element)b; });

		public View Content { get { return (View)GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }

		protected override IEnumerable<Element> ChildElements { get { yield return Content; } }
	}

	public class NavigationPage : Page
	{
		public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create("HasBackButton", typeof(bool), typeof(NavigationPage), true);
		public static readonly BindableProperty BackButtonTitleProperty = BindableProperty.Create("BackButtonTitle", typeof(string), typeof(NavigationPage));

		readonly List<Page> _stack = new List<Page>();

		public NavigationPage() { }

		public NavigationPage(Page root)
		{
			Push(root);
		}

		public static void SetHasBackButton(Page page, bool value) => page.SetValue(HasBackButtonProperty, value);

		internal IReadOnlyList<Page> Stack => _stack;
		public Page CurrentPage => _stack.LastOrDefault();
		public Page RootPage => _stack.FirstOrDefault();
		internal override Page VisibleChild => CurrentPage;

		void Push(Page page)
		{
			if (_stack.Contains(page))
				throw new InvalidOperationException("Page must not already have a parent.");
			var old = CurrentPage;
			if (HasAppeared)
				old?.SendDisappearing();
			_stack.Add(page);
			page.Parent = this;
			if (HasAppeared)
				page.SendAppearing();
		}

		internal Task PushAsync(Page page)
		{
			Push(page);
			return Task.CompletedTask;
		}

		internal Task<Page> PopAsync()
		{
			if (_stack.Count <= 1)
				return Task.FromResult<Page>(null);
			var page = CurrentPage;
			page.SendDisappearing();
			_stack.RemoveAt(_stack.Count - 1);
			page.Parent = null;
			if (HasAppeared)
				CurrentPage.SendAppearing();
			return Task.FromResult(page);
		}

		internal Task PopToRootAsync()
		{
			if (_stack.Count > 1)
			{
				CurrentPage.SendDisappearing();
				foreach (var page in _stack.Skip(1))
					page.Parent = null;
				_stack.RemoveRange(1, _stack.Count - 1);
				if (HasAppeared)
					CurrentPage.SendAppearing();
			}
			return Task.CompletedTask;
		}

		internal void InsertPageBefore(Page page, Page before)
		{
			int index = _stack.IndexOf(before);
			if (index < 0)
				throw new ArgumentException("before must be a child of the NavigationPage", nameof(before));
			if (_stack.Contains(page))
				throw new ArgumentException("Cannot insert page which is already in the navigation stack");
			_stack.Insert(index, page);
			page.Parent = this;
		}

		internal void RemovePage(Page page)
		{
			if (page == CurrentPage && page == RootPage)
				throw new InvalidOperationException("Cannot remove root page when it is also the currently displayed page.");
			if (page == CurrentPage)
			{
				PopAsync();
				return;
			}
			if (!_stack.Remove(page))
				throw new ArgumentException("Page to remove must be contained on this Navigation Page");
			page.Parent = null;
		}

		protected override bool OnBackButtonPressed()
		{
			if (CurrentPage != null && CurrentPage.SendBackButtonPressed())
				return true;
			if (_stack.Count > 1)
			{
				PopAsync();
				return true;
			}
			return false;
		}
	}

	public class TabbedPage : Page
	{
		readonly ObservableCollection<Page> _children = new ObservableCollection<Page>();
		Page _currentPage;

		public TabbedPage()
		{
			_children.CollectionChanged += (s, e) =>
			{
				if (e.NewItems != null)
					foreach (Page page in e.NewItems)
						page.Parent = this;
				if (CurrentPage == null || !_children.Contains(CurrentPage))
					CurrentPage = _children.FirstOrDefault();
			};
		}

		public IList<Page> Children => _children;

		public event EventHandler CurrentPageChanged;

		// Selecting a tab: the tab shown so far disappears, the selected one appears.
		public Page CurrentPage
		{
			get { return _currentPage; }
			set
			{
				if (value == _currentPage)
					return;
				if (HasAppeared)
					_currentPage?.SendDisappearing();
				_currentPage = value;
				OnPropertyChanged();
				if (HasAppeared)
					_currentPage?.SendAppearing();
				CurrentPageChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		internal override Page VisibleChild => CurrentPage;

		protected override bool OnBackButtonPressed()
		{
			return CurrentPage != null && CurrentPage.SendBackButtonPressed();
		}
	}
}

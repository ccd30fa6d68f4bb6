// Stand-in for Xamarin.Forms' Application, ResourceDictionary and Style. The application holds the main page and the
// modal stack; the page on top of them is the visible one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms
{
	public class Application : Element
	{
		Page _mainPage;
		readonly List<Page> _modalStack = new List<Page>();
		ResourceDictionary _resources;

		public Application()
		{
			Current = this;
		}

		public static Application Current { get; set; }

		// Setting the main page makes it appear (the one shown before disappears), and closes any modal page.
		public Page MainPage
		{
			get { return _mainPage; }
			set
			{
				if (value == _mainPage)
					return;
				VisiblePage?.SendDisappearing();
				_modalStack.Clear();
				if (_mainPage != null)
					_mainPage.Parent = null;
				_mainPage = value;
				OnPropertyChanged();
				if (value != null)
				{
					value.Parent = this;
					value.SendAppearing();
				}
			}
		}

		public ResourceDictionary Resources
		{
			get { return _resources ?? (_resources = new ResourceDictionary()); }
			set { _resources = value; }
		}

		internal IReadOnlyList<Page> ModalStack => _modalStack;

		Page VisiblePage => _modalStack.LastOrDefault() ?? _mainPage;

		internal void PushModal(Page page)
		{
			VisiblePage?.SendDisappearing();
			_modalStack.Add(page);
			page.Parent = this;
			page.SendAppearing();
		}

		internal Page PopModal()
		{
			if (_modalStack.Count == 0)
				throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
			var page = _modalStack[_modalStack.Count - 1];
			page.SendDisappearing();
			_modalStack.RemoveAt(_modalStack.Count - 1);
			page.Parent = null;
			VisiblePage?.SendAppearing();
			return page;
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnSleep()
		{
		}

		protected virtual void OnResume()
		{
		}

		// In Xamarin.Forms these three are internal and called by the platform (FormsAppCompatActivity). They are public
		// here so that the Android stand-in (another assembly) can drive the lifecycle.
		public void SendStart()
		{
			OnStart();
		}

		public void SendSleep()
		{
			OnSleep();
		}

		public void SendResume()
		{
			OnResume();
		}
	}

	public class Style
	{
		public Style(Type targetType)
		{
			TargetType = targetType;
		}

		public Type TargetType { get; }
	}

	// What the app reads of a resource dictionary: its keys and entries, and its merged dictionaries.
	public class ResourceDictionary : IEnumerable<KeyValuePair<string, object>>
	{
		readonly Dictionary<string, object> _inner = new Dictionary<string, object>();

		public ICollection<ResourceDictionary> MergedDictionaries { get; } = new ObservableCollection<ResourceDictionary>();

		public bool ContainsKey(string key) => _inner.ContainsKey(key);

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _inner.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

/*
 * Adds pull-to-refresh to list pages: a bindable IsRefreshing flag and a command that runs a
 * synchronization, then clears the subclass's item cache and rebuilds its list.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;
using CommonAppBaseNetStandard.PlatformServices;

namespace CommonAppBaseNetStandard.ViewModels.EntityLists
{
	public abstract class RefreshableListPageViewModelBase : PageViewModel
	{
		private bool _isRefreshing;

		protected RefreshableListPageViewModelBase (IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters, 
			INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService, 
			IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService,
			IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher)
			:base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, 
				domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
		{
		}

		protected abstract void RefreshList ();

		protected abstract void ClearItemCache ();

		public bool IsRefreshing
		{
			get { return _isRefreshing; }
			set
			{
				// Raises a change notification only on a real change.
				if (_isRefreshing == value)
				{
					return;
				}
				_isRefreshing = value;
				OnPropertyChanged("IsRefreshing");
			}
		}

		/// <summary>
		/// A new Command is built on each property read. The cache is cleared and the list rebuilt
		/// inside the sync callback and again after the sync is awaited. IsRefreshing is then reset
		/// so the spinner stops.
		/// </summary>
		public Command<object> RefreshCommand => new Command<object>(async o =>
		{
			IsRefreshing = true;

			await OnSynchronizationRequestedViaPullToRefresh(() =>
			{
				ClearItemCache();
				RefreshList();
			},
			false);

			ClearItemCache();
			RefreshList();

			IsRefreshing = false;
		});
	}
}

/*
 * Intermediate base for the app's page view models: it forwards its constructor arguments to
 * AutoSyncPageViewModelBase and re-exposes the page factory typed as IStandardAppPageFactory. The
 * base takes domainSyncManager before accountSettingsService, the reverse of this constructor's
 * order.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;

namespace StandardAppBase.NetStandard.ViewModels
{
	public abstract class StandardAppPageViewModel : AutoSyncPageViewModelBase
	{
		/// <summary>
		/// Callers pass accountSettingsService before domainSyncManager; the base call swaps them
		/// to match the base constructor's order.
		/// </summary>
		protected StandardAppPageViewModel(IMyUserDialogs userDialogs,
		                                   IClientSpecificParameters clientSpecificParameters,
		                                   INavigation navigation,
		                                   IStandardAppPageFactory pageFactory,
		                                   INotificationsService notificationsService,
		                                   IAccountSettingsService<AccountSetting> accountSettingsService,
		                                   IInternetStatusService internetStatusService,
		                                   IDomainSyncManager domainSyncManager,  EntityIDUpdatePublisher entityIDUpdatePublisher) :
			base(userDialogs,
			                   clientSpecificParameters,
			                   navigation,
			                   pageFactory,
			                   notificationsService,
			                   domainSyncManager,
			                   accountSettingsService,
			                   internetStatusService,
				entityIDUpdatePublisher)
		{
		}

		/// <summary>
		/// Hides the base property with a cast, so derived view models can call the standard-app
		/// page creators. The cast succeeds as long as base.PageFactory returns the factory passed
		/// here, which is typed IStandardAppPageFactory.
		/// </summary>
		protected IStandardAppPageFactory PageFactory
		{
			get
			{
				return (IStandardAppPageFactory) base.PageFactory;
			}
		}
	}
}

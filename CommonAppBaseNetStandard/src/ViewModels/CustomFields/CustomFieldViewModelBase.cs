/*
 * Shared base for view models that show and edit one custom field of an entity. Init stores the
 * field's description and the entity that holds its value, then raises change notifications for
 * Label, Value and IsConfigured. Each later notification round also calls the parent's callback.
 * Subclasses add the typed Value and the saving logic. SetDefaultValueForNewTimEntry fills in a
 * starting value for a new time entry and then notifies.
 */
using System;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels.CustomFields
{
	public abstract class CustomFieldViewModelBase : PageViewModel
	{
		/// <summary>
		/// Null until Init runs. Until then Label reports null, and IsConfigured and
		/// ShouldBeCopiedWhenCreatingNewTimeEntries report false.
		/// </summary>
		protected ClientSideCustomFieldDescription CustomFieldDescription;
		protected ICustomFieldEntity CustomFieldEntity;
		private Action _notifyParentOfChanges;

		public CustomFieldViewModelBase(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters, INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService, IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService, IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher) : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
		{
		}

		public virtual string Label => CustomFieldDescription?.Description;

		public bool IsConfigured => CustomFieldDescription != null && CustomFieldDescription.IsConfigured;

		public bool ShouldBeCopiedWhenCreatingNewTimeEntries =>
			CustomFieldDescription != null && CustomFieldDescription.ShouldBeCopiedWhenCreatingNewTimeEntries;

		public virtual void Init(ClientSideCustomFieldDescription description, ICustomFieldEntity customFieldEntity, Action notifyParentOfChanges)
		{
			CustomFieldEntity = customFieldEntity;
			CustomFieldDescription = description;
			// The parent callback is stored only after this call, so the notification raised
			// during Init does not reach the parent; only later rounds do.
			NotifyOfChanges();
			_notifyParentOfChanges = notifyParentOfChanges;
		}

		public virtual void NotifyOfChanges()
		{
			OnPropertyChanged("Label");
			OnPropertyChanged("Value");
			OnPropertyChanged("IsConfigured");
			_notifyParentOfChanges?.Invoke();
		}

		public void SetDefaultValueForNewTimEntry(TimeEntry lastCreatedTimeEntry)
		{
			// For one fixed company ID and one fixed field description, the value is set to a
			// fixed string instead of following the description's default rule.
			if (_accountSettingsService.Load().CompanyID == 37047 && CustomFieldDescription?.Description == "Zuschlag")
			{
				CustomFieldDescription.SetCustomFieldValue(CustomFieldEntity
					, "kein");
			}
			else
			{
				CustomFieldDescription?.SetDefaultValueForNewTimeEntry(lastCreatedTimeEntry, CustomFieldEntity);
			}

			NotifyOfChanges();
		}
	}
}

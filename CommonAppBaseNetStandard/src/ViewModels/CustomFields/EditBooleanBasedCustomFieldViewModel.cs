/*
 * Edits a custom field that is stored as text but shown as a boolean. The getter reads the stored
 * string through the description, and the setter writes the bool's text back to the entity. Save
 * writes the current value once more, notifies listeners and the parent, and closes the page.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels.CustomFields
{
	public class EditBooleanBasedCustomFieldViewModel : CustomFieldViewModelBase
	{
		public EditBooleanBasedCustomFieldViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters, INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService, IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService, IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher) : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
		{
		}

		public bool Value
		{
			get
			{
				if (CustomFieldEntity != null && CustomFieldDescription != null)
				{
					// The text is compared with "True" without regard to case, so "true" or "TRUE"
					// read as true and any other text, including an empty string, reads as false.
					string valueString = CustomFieldDescription.DeSerializeFromDB(CustomFieldEntity);
					bool result = valueString.ToLower() == bool.TrueString.ToLower();
					return result;
				}

				return false;
			}

			// Writes on every assignment, so the entity changes as soon as the bound control does,
			// even before Save runs. Without an entity or a description, the assigned value is
			// dropped.
			set
			{
				if (CustomFieldEntity != null && CustomFieldDescription != null)
				{
					CustomFieldDescription.SerializeForDB(value.ToString(), CustomFieldEntity);
				}
			}
		}

		public override string Label => CustomFieldDescription?.Description;

		public override string PageTitle => CustomFieldDescription?.Description;

		public Command SaveCommand => new Command(Save);

		public override void NotifyOfChanges()
		{
			base.NotifyOfChanges();

			OnPropertyChanged("Value");
		}

		private async void Save()
		{
			// The double-tap guard ensures the page is popped only once.
			await ProtectFromDoubleClickAsync(async () =>
			{

			CustomFieldDescription.SerializeForDB(Value.ToString(), CustomFieldEntity);

			NotifyOfChanges();

			await Navigation.PopAsync();
			});
		}
	}
}

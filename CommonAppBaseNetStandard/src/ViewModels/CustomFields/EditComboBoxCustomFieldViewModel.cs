/*
 * Edits a custom field whose value is picked from a fixed list. Init copies the description's
 * ComboBoxOptions into ListItems for binding, and assigning Value triggers Save at once. Save
 * checks the picked text through the description's validation. A valid value is written to the
 * entity, listeners and the parent are notified, and the page closes. An invalid value leaves the
 * entity unchanged and shows the error message.
 */
using System;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels.CustomFields
{
	public class EditComboBoxCustomFieldViewModel : CustomFieldViewModelBase
	{
		private string _value;

		/// <summary>
		/// Filled only by Init, which appends the options to whatever the collection already holds.
		/// </summary>
		public ExtendedObservableCollection<string> ListItems { get; set; } = new ExtendedObservableCollection<string>();

		public EditComboBoxCustomFieldViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters, INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService, IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService, IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher) : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
		{
		}

		public override string PageTitle => CustomFieldDescription.Description;

		public string Value
		{
			// The getter is private, so bindings can only push a choice in; they never read a
			// current value back from here.
			private get
			{
				return _value;
			}
			set
			{
				_value = value;
				// Picking an item is the save action, so this view model has no separate save
				// command.
				Save();
			}
		}

		public override void Init(ClientSideCustomFieldDescription description, ICustomFieldEntity customFieldEntity, Action notifyParentOfChanges)
		{
			base.Init(description, customFieldEntity, notifyParentOfChanges);

			ListItems.AddRange(CustomFieldDescription.ComboBoxOptions);
		}

		public override void NotifyOfChanges()
		{
			base.NotifyOfChanges();
			OnPropertyChanged("Value");
		}

		private async void Save()
		{
			await ProtectFromDoubleClickAsync(async () =>
			{
			// Starts as null and is passed by ref, so Validate can supply the text shown when
			// validation fails.
			string errorMessage = null;
			var valid = CustomFieldDescription.Validate(Value, true, ref errorMessage);

			if (valid)
			{

				CustomFieldDescription.SerializeForDB(Value, CustomFieldEntity);

				NotifyOfChanges();
				await Navigation.PopAsync();
			}
			else
			{
				UserDialogs.ShowError(errorMessage);
			}
			});
		}
	}
}

/*
 * Lets the user edit a custom field's value as text and save it back to the entity. Init loads
 * Value from the entity through the field description, and the bound Keyboard switches to numeric
 * for numeric fields. Save checks Value with the description and, only when that succeeds,
 * serializes it into the entity, raises change notifications and leaves the page. On failure it
 * shows the error message and the page stays open.
 */
using System;

using Xamarin.Forms;

using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.EntityServices.Base;

namespace CommonAppBaseNetStandard.ViewModels.CustomFields
{
	public class EditTextBasedCustomFieldViewModel : CustomFieldViewModelBase
	{
		public EditTextBasedCustomFieldViewModel (IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters,
			INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService,
			SyncManagers.IDomainSyncManager domainSyncManager, IAccountSettingsService<DataObjects.AccountSetting> accountSettingsService,
			IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher
		)
			: base (userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
		{ }

		public string Value { get; set; }

		#region Databinding

		public override string Label => CustomFieldDescription.DescriptionPlusUnit;

		public Keyboard Keyboard
		{
			get
			{
				if (CustomFieldDescription.DataType != CustomFieldDescriptionBase.DataTypes.Numeric)
				{
					return Keyboard.Text;
				}
				else
				{
					return Keyboard.Numeric;
				}
			}
		}

		public override string PageTitle => CustomFieldDescription.Description;

		/// <summary>
		/// Fixed at 50 for every field, whatever its data type.
		/// </summary>
		public int MaxLength => 50;

		/// <summary>
		/// Each read of this property creates a new Command that wraps Save.
		/// </summary>
		public Command SaveCommand => new Command (Save);

		#endregion

		public override void Init (Model.ClientSideCustomFieldDescription description, ICustomFieldEntity customFieldEntity, Action notifyParentOfChanges)
		{
			base.Init (description, customFieldEntity, notifyParentOfChanges);
			// Reads through CustomFieldDescription and CustomFieldEntity only after base.Init has
			// received the description and entity.
			Value = CustomFieldDescription.DeSerializeFromDB(CustomFieldEntity);
		}

		public override void NotifyOfChanges()
		{
			base.NotifyOfChanges();
			// Raising Value as well lets bindings show the text that was saved.
			OnPropertyChanged(nameof(Value));
		}

		async void Save()
		{
			await ProtectFromDoubleClickAsync(async () =>
				{
					string validationErrorMessage = null;
					// When Validate returns false, it fills validationErrorMessage through ref and
					// the entity is left unchanged.
					if (CustomFieldDescription.Validate(Value, false, ref validationErrorMessage))
					{
						CustomFieldDescription.SerializeForDB(Value, CustomFieldEntity);
						NotifyOfChanges();
						await Navigation.PopAsync();
					}
					else
					{
						UserDialogs.ShowError(validationErrorMessage);
					}
				});
		}
	}
}

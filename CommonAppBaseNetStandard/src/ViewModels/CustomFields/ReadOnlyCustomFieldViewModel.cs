/*
 * Shows a custom field's value read-only and opens an editor for it. Init binds a description and
 * an entity through the base class and writes false into boolean fields that have no stored value.
 * Value formats the stored value for display, while CustomFieldBooleanValue reads and writes the
 * stored text directly. EditCustomField ignores boolean fields and refuses saved entities when the
 * account setting forbids retroactive changes. Otherwise it pushes an edit page with
 * NotifyOfChanges as the callback, which refreshes Value and the Custom1 to Custom15 value
 * bindings.
 */
using System;

using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.EntityServices.Base;

using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels.CustomFields
{
    public class ReadOnlyCustomFieldViewModel : CustomFieldViewModelBase
    {
        public ReadOnlyCustomFieldViewModel (IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters,
            INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService,
            IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher
        )
            : base (userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
        {
        }

		/// <summary>
		/// This view passes null as its parent callback. For a boolean field with no stored value,
		/// the setter writes "False" into the entity.
		/// </summary>
		public virtual void Init (ClientSideCustomFieldDescription description, ICustomFieldEntity customFieldEntity)
		{
		    base.Init(description, customFieldEntity, null);

            if (CustomFieldHasBooleanValue)
            {
                if (CustomFieldDescription?.GetCustomFieldValue(customFieldEntity) == null)
                {
                    CustomFieldBooleanValue = false;
                }
            }
        }

        public string Value
        {
            get
            {
                // Required is passed to FormatValue as its second argument. When the description
                // is null, stringValue is null.
                var stringValue = CustomFieldDescription?.FormatValue(CustomFieldEntity, CustomFieldDescription.Required);

                // When IsNothing holds for the formatted text, a single space is returned in its
                // place.
                if (stringValue.IsNothing())
                {
                    stringValue = " ";
                }

                return stringValue;
            }
        }

        /// <summary>
        /// Each read of this property creates a new Command that wraps EditCustomField.
        /// </summary>
        public Command EditCustomFieldCommand => new Command(EditCustomField);

        public override string PageTitle => null;

        public override void NotifyOfChanges()
        {
            base.NotifyOfChanges();
            OnPropertyChanged(nameof(Value));
            // Besides Value, raises the fifteen names "Custom1.Value" through "Custom15.Value", so
            // bindings that use those paths on this object refresh too.
            OnPropertyChanged("Custom1.Value");
            OnPropertyChanged("Custom2.Value");
            OnPropertyChanged("Custom3.Value");
            OnPropertyChanged("Custom4.Value");
            OnPropertyChanged("Custom5.Value");
            OnPropertyChanged("Custom6.Value");
            OnPropertyChanged("Custom7.Value");
            OnPropertyChanged("Custom8.Value");
            OnPropertyChanged("Custom9.Value");
            OnPropertyChanged("Custom10.Value");
            OnPropertyChanged("Custom11.Value");
            OnPropertyChanged("Custom12.Value");
            OnPropertyChanged("Custom13.Value");
            OnPropertyChanged("Custom14.Value");
            OnPropertyChanged("Custom15.Value");
        }

	    public bool CustomFieldHasBooleanValue => CustomFieldDescription?.CustomFieldType == Model.CustomFieldTypes.Boolean;

        public bool CustomFieldBooleanValue
        {
	        get
	        {
	            if (CustomFieldEntity != null && CustomFieldDescription != null)
	            {
	                // Compares the lowercased stored text with "true", so "True" from the setter
	                // gives true and anything else, including null, gives false.
	                return CustomFieldDescription.DeSerializeFromDB(CustomFieldEntity)?.ToLower() == "true";
	            }

	            return false;
	        }

            set
            {
                if (CustomFieldEntity != null && CustomFieldDescription != null)
                {
                    // bool.ToString() stores "True" or "False". Nothing is written when either the
                    // entity or the description is missing.
                    CustomFieldDescription.SerializeForDB(value.ToString(), CustomFieldEntity);
                }
            }
        }

        async void EditCustomField()
        {
            // Boolean fields never open the edit page, so this command does nothing for them.
            if (CustomFieldHasBooleanValue)
                return;

            //check changes possible
            if (CustomFieldEntity.ID != 0 && !_accountSettingsService.Load().CanChangeTimeEntriesRetroactively)
            {
                // Reached only for an entity with a nonzero ID when the loaded account setting
                // forbids retroactive changes; entities with ID 0 always get past this check.
                UserDialogs.ShowError(PortableResources.You_are_not_allowed_to_alter_time_entries_retroactively__Please_contact_your_superior_if_you_need_to_make_any_corrections_);
                return;
            }

            // NotifyOfChanges is handed to the edit page as its callback, so this view can refresh
            // Value and the custom-field bindings after an edit.
            await ProtectFromDoubleClickAsync(() => Navigation.PushAsync(PageFactory.CreateEditCustomFieldPage(CustomFieldEntity, CustomFieldDescription, NotifyOfChanges)));
        }
    }
}

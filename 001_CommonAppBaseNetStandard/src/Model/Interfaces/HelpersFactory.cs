using System;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using FluentValidation;

namespace CommonAppBaseNetStandard.Model
{
    /// <summary>
    /// the app's helpers factory; creating it makes it AbstractHelpersFactory.Instance
    /// </summary>
    public class HelpersFactory : AbstractHelpersFactory
    {
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;

        public HelpersFactory(IAccountSettingsService<AccountSetting> accountSettingsService)
        {
            _accountSettingsService = accountSettingsService;
            Instance = this;
        }

        public override ICustomFieldDescriptionBase CreateInstance(string toParse)
        {
            switch (toParse)
            {
                case "TimeEntry1": return _accountSettingsService.Load().CustomFields.TimeEntry1;
                case "TimeEntry2": return _accountSettingsService.Load().CustomFields.TimeEntry2;
                case "TimeEntry3": return _accountSettingsService.Load().CustomFields.TimeEntry3;
                case "TimeEntry4": return _accountSettingsService.Load().CustomFields.TimeEntry4;
                case "TimeEntry5": return _accountSettingsService.Load().CustomFields.TimeEntry5;
                case "TimeEntry6": return _accountSettingsService.Load().CustomFields.TimeEntry6;
                case "TimeEntry7": return _accountSettingsService.Load().CustomFields.TimeEntry7;
                case "TimeEntry8": return _accountSettingsService.Load().CustomFields.TimeEntry8;
                case "TimeEntry9": return _accountSettingsService.Load().CustomFields.TimeEntry9;
                case "TimeEntry10": return _accountSettingsService.Load().CustomFields.TimeEntry10;
                case "TimeEntry11": return _accountSettingsService.Load().CustomFields.TimeEntry11;
                case "TimeEntry12": return _accountSettingsService.Load().CustomFields.TimeEntry12;
                case "TimeEntry13": return _accountSettingsService.Load().CustomFields.TimeEntry13;
                case "TimeEntry14": return _accountSettingsService.Load().CustomFields.TimeEntry14;
                case "TimeEntry15": return _accountSettingsService.Load().CustomFields.TimeEntry15;
                default: throw new Exception("Unexpected Custom Field Name " + toParse);
            }
        }

        public override Exception CreateValidationException(string errorMessage)
        {
            return new ValidationException(errorMessage);
        }
    }
}

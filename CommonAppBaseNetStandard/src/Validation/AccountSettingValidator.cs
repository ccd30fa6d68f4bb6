/*
 * Declares a FluentValidation validator for account settings rows that defines no rules, so every
 * row passes.
 */
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using FluentValidation;

namespace CommonAppBaseNetStandard.Validation
{
    public class AccountSettingValidator : AbstractValidator<AccountSettingsTableRow>, IEntityValidator<AccountSettingsTableRow>
    {
        public AccountSettingValidator()
        {
        }
    }
}

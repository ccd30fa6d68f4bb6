/*
 * Declares a FluentValidation validator for departments that defines no rules, so every department
 * passes.
 */
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using FluentValidation;

namespace CommonAppBaseNetStandard.Validation
{
    public class DepartmentValidator : AbstractValidator<Department>, IEntityValidator<Department>
    {
        public DepartmentValidator()
        {
        }
    }
}

using System;
using FluentValidation;

namespace CommonAppBaseNetStandard.Model
{
    /// <summary>
    /// the app's helpers factory; creating it makes it AbstractHelpersFactory.Instance
    /// </summary>
    public class HelpersFactory : AbstractHelpersFactory
    {
        /// <summary>
        /// Each new instance replaces AbstractHelpersFactory.Instance, so the last one created
        /// wins.
        /// </summary>
        public HelpersFactory()
        {
            Instance = this;
        }

        // nothing calls it: TimeEntriesEntityService resolves the custom fields itself
        public override ICustomFieldDescriptionBase CreateInstance(string toParse)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Validation errors surface as FluentValidation exceptions.
        /// </summary>
        public override Exception CreateValidationException(string errorMessage)
        {
            return new ValidationException(errorMessage);
        }
    }
}

/*
 * A subclass sets the static Instance, then supplies parsing of custom field descriptions and
 * validation exceptions.
 */
using System;

namespace CommonAppBaseNetStandard.Model
{
    public abstract class AbstractHelpersFactory
    {
        public static AbstractHelpersFactory Instance { get; protected set; }
        public abstract ICustomFieldDescriptionBase CreateInstance(string toParse);
        public abstract Exception CreateValidationException(string errorMessage);
    }
}

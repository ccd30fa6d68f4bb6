using System;

namespace CommonAppBaseNetStandard.Helper
{
    /// <summary>
    /// marks a property that is not part of the server's entity (the OData client leaves it out)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotMappedAttribute : Attribute
    {
    }
}

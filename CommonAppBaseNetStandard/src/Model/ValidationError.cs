/*
 * Pairs a message with a property name; a default instance holds two null strings.
 */
namespace CommonAppBaseNetStandard.Model
{
    public struct ValidationError
    {
        public string ErrorMessage;
        public string PropertyName;
    }
}

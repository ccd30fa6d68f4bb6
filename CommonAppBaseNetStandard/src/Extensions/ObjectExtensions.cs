/*
 * Offers ToJson as a plain static call that forwards to Extensions.ToJson.
 */
namespace CommonAppBaseNetStandard.Extensions
{
    public static class ObjectExtensions
    {
        public static string ToJson(object target)
        {
            return Extensions.ToJson(target);
        }
    }
}

/*
 * Finds a Style by key in the first merged dictionary of Application.Current only, or returns null
 * if that dictionary lacks the key.
 */
namespace CommonAppBaseNetStandard.Services
{
    using System.Linq;
    using Xamarin.Forms;

    public static class MergedResourceDictionary
    {
        public static Style GetStyleIfExists(string styleKey)
        {
            // First() throws InvalidOperationException when no merged dictionary exists.
            var mergedDictionary = Application.Current.Resources.MergedDictionaries.First();
            if (mergedDictionary.ContainsKey(styleKey))
            {
                return (Style)mergedDictionary.FirstOrDefault(s => s.Key == styleKey).Value;
            }
            else
            {
                return null;
            }
        }
    }
}

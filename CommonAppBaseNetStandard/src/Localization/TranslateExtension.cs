using System;
using CommonAppBaseNetStandard.PortableLocalized;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CommonAppBaseNetStandard.Localization
{
    /// <summary>
    /// XAML markup extension {Translate Key}: the text of the key in PortableResources.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null key gives an empty string instead of a lookup.
            if (Text == null)
                return string.Empty;

            // A key with no resource falls back to the key itself, so a missing translation shows
            // the key text.
            return PortableResources.ResourceManager.GetString(Text, PortableResources.Culture) ?? Text;
        }
    }
}

using System;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Behaviors
{
    /// <summary>
    /// Lets an image blink while it is attached (the icon of a running stop watch).
    /// </summary>
    public class BlinkingBehavior : Behavior<Image>
    {
        private Image _image;

        protected override void OnAttachedTo(Image image)
        {
            base.OnAttachedTo(image);
            _image = image;

            // Every 500 ms switches opacity between 1 and 0.2. The timer stops itself once this
            // image is no longer the attached one.
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
            {
                if (_image != image)
                    return false;

                image.Opacity = image.Opacity > 0.5 ? 0.2 : 1;
                return true;
            });
        }

        /// <summary>
        /// Clearing _image ends the timer at its next tick. Opacity is reset so the image is not
        /// left dimmed.
        /// </summary>
        protected override void OnDetachingFrom(Image image)
        {
            _image = null;
            image.Opacity = 1;
            base.OnDetachingFrom(image);
        }
    }
}

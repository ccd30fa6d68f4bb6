/*
 * Spins an attached image by 18 degrees every 50 ms, one full turn per second; the timer callback
 * stops once _image no longer refers to the image it was started for, and detaching resets the
 * rotation to 0.
 */
using System;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Behaviors
{
    /// <summary>
    /// Turns an image round and round while it is attached (the "synchronizing" icon).
    /// </summary>
    public class RotatingBehavior : Behavior<Image>
    {
        private Image _image;

        protected override void OnAttachedTo(Image image)
        {
            base.OnAttachedTo(image);
            _image = image;

            Device.StartTimer(TimeSpan.FromMilliseconds(50), () =>
            {
                if (_image != image)
                    return false;

                image.Rotation = (image.Rotation + 18) % 360;
                return true;
            });
        }

        protected override void OnDetachingFrom(Image image)
        {
            _image = null;
            image.Rotation = 0;
            base.OnDetachingFrom(image);
        }
    }
}

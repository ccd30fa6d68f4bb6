/*
 * Custom page renderer that, after each layout pass, paints the hosting activity's action bar with
 * the "background.jpg" drawable.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Terminal.Android
{
    public class ContentPageRenderer : PageRenderer
    {
        public ContentPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            // Assumes the renderer's Context is an Activity; any other context makes this cast
            // throw.
            var vi = (global::Android.App.Activity)Context;
            var actionBar = vi.ActionBar;
            // Pages hosted without an action bar are left unchanged.
            if(actionBar != null)
                actionBar.SetBackgroundDrawable(ResourceManager.GetDrawable(Resources, "background.jpg"));
        }
    }
}

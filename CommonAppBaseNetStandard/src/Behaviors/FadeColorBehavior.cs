/*
 * Gives the row view of a just-changed time entry a highlight colour that fades to transparent.
 * Highlight runs on attach and whenever TimeEntryID changes. It reads the account settings, and if
 * the highlight deadline is still ahead and the ID is listed, it starts a 100 ms timer that lowers
 * the colour's alpha in proportion to the time left. _view is the state the timer checks:
 * detaching clears it, which ends the fade.
 */
using System;
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Behaviors
{
    /// <summary>
    /// Highlights the row of a time entry that was just created or changed (AccountSetting.TimeEntryToHighlightIDs)
    /// and fades the highlight out until AccountSetting.HighlightTimeEntriesUntil.
    /// </summary>
    public class FadeColorBehavior : Behavior<View>
    {
        private static readonly Color HighlightColor = Color.FromRgb(255, 224, 130);

        public static readonly BindableProperty TimeEntryIDProperty =
            BindableProperty.Create(nameof(TimeEntryID), typeof(int), typeof(FadeColorBehavior), 0,
                propertyChanged: (bindable, oldValue, newValue) => ((FadeColorBehavior)bindable).Highlight());

        private View _view;

        public int TimeEntryID
        {
            get { return (int)GetValue(TimeEntryIDProperty); }
            set { SetValue(TimeEntryIDProperty, value); }
        }

        protected override void OnAttachedTo(View view)
        {
            base.OnAttachedTo(view);
            _view = view;
            // The view's binding context is copied onto the behavior so that a TimeEntryID binding
            // resolves against the same item as the row.
            BindingContext = view.BindingContext;
            view.BindingContextChanged += OnViewBindingContextChanged;
            Highlight();
        }

        protected override void OnDetachingFrom(View view)
        {
            view.BindingContextChanged -= OnViewBindingContextChanged;
            _view = null;
            BindingContext = null;
            base.OnDetachingFrom(view);
        }

        private void OnViewBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = ((View)sender).BindingContext;
        }

        private void Highlight()
        {
            var view = _view;
            if (view == null)
                return;

            var accountSetting = DependencyInjectorBase.CreateInstance<IAccountSettingsService<AccountSetting>>().Load();
            var until = accountSetting.HighlightTimeEntriesUntil;
            var total = (until - DateTimeProvider.Now).TotalMilliseconds;

            if (total <= 0 || !accountSetting.TimeEntryToHighlightIDs.Contains(TimeEntryID))
                return;

            view.BackgroundColor = HighlightColor;

            Device.StartTimer(TimeSpan.FromMilliseconds(100), () =>
            {
                var left = (until - DateTimeProvider.Now).TotalMilliseconds;

                // A different _view means the behavior was detached or attached to another view,
                // so the timer stops and this view is reset.
                if (_view != view || left <= 0)
                {
                    view.BackgroundColor = Color.Transparent;
                    return false;
                }

                // Alpha is left / total: with a total of 2000 ms, after 1500 ms have passed left
                // is 500 and alpha is 0.25.
                view.BackgroundColor = new Color(HighlightColor.R, HighlightColor.G, HighlightColor.B, left / total);
                return true;
            });
        }
    }
}

/*
 * Cuts the text of an attached Entry back to MaxLength characters whenever a longer value arrives
 * through TextChanged; the handler is subscribed only between attach and detach.
 */
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Behaviors
{
    /// <summary>
    /// Keeps the text of an Entry at most MaxLength characters long.
    /// </summary>
    public class EntryLengthRestrictionBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry entry)
        {
            base.OnAttachedTo(entry);
            entry.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(entry);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;

            // Setting Text raises TextChanged again, but the shortened value is no longer too
            // long, so the second call changes nothing.
            if (e.NewTextValue != null && e.NewTextValue.Length > MaxLength)
                entry.Text = e.NewTextValue.Substring(0, MaxLength);
        }
    }
}

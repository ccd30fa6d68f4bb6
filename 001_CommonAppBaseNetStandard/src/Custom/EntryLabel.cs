using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Custom
{
    /// <summary>
    /// The label above an Entry of a form; tapping it puts the focus into the Entry named EntryName.
    /// </summary>
    public class EntryLabel : Label
    {
        public static readonly BindableProperty EntryNameProperty =
            BindableProperty.Create(nameof(EntryName), typeof(string), typeof(EntryLabel), null);

        public EntryLabel()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, e) => this.FindByName<Entry>(EntryName)?.Focus();
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        public string EntryName
        {
            get { return (string)GetValue(EntryNameProperty); }
            set { SetValue(EntryNameProperty, value); }
        }
    }
}

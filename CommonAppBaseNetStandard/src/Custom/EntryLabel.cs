using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Custom
{
    /// <summary>
    /// The label above an Entry of a form; EntryName is the x:Name of the Entry it labels.
    /// </summary>
    public class EntryLabel : Label
    {
        /// <summary>
        /// Only stored; this class does nothing with the name itself.
        /// </summary>
        public static readonly BindableProperty EntryNameProperty =
            BindableProperty.Create(nameof(EntryName), typeof(string), typeof(EntryLabel), null);

        public string EntryName
        {
            get { return (string)GetValue(EntryNameProperty); }
            set { SetValue(EntryNameProperty, value); }
        }
    }
}

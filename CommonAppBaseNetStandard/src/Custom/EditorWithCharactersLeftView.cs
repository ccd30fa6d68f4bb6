/*
 * Stacks a label, an Editor and a counter label, and keeps the Editor and the bindable Text in
 * step in both directions. Typing in the Editor writes Text; a change of Text or
 * TotalCharactersAllowed calls Refresh, which pushes Text back into the Editor only when it
 * differs and recomputes the counter as TotalCharactersAllowed minus the text length.
 */
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Custom
{
    /// <summary>
    /// A labelled multi-line text field that shows how many characters may still be typed.
    /// </summary>
    public class EditorWithCharactersLeftView : ContentView
    {
        public static readonly BindableProperty LabelProperty =
            BindableProperty.Create(nameof(Label), typeof(string), typeof(EditorWithCharactersLeftView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((EditorWithCharactersLeftView)bindable)._label.Text = (string)newValue);

        /// <summary>
        /// TwoWay by default so that what the user types in the Editor flows back to a bound
        /// property.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(EditorWithCharactersLeftView), null, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((EditorWithCharactersLeftView)bindable).Refresh());

        public static readonly BindableProperty TotalCharactersAllowedProperty =
            BindableProperty.Create(nameof(TotalCharactersAllowed), typeof(int), typeof(EditorWithCharactersLeftView), 0,
                propertyChanged: (bindable, oldValue, newValue) => ((EditorWithCharactersLeftView)bindable).Refresh());

        private readonly Label _label = new Label();
        private readonly Editor _editor = new Editor();
        private readonly Label _charactersLeftLabel = new Label();

        public EditorWithCharactersLeftView()
        {
            _editor.TextChanged += (sender, e) => Text = e.NewTextValue;

            Content = new StackLayout
            {
                Children = { _label, _editor, _charactersLeftLabel }
            };
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public int TotalCharactersAllowed
        {
            get { return (int)GetValue(TotalCharactersAllowedProperty); }
            set { SetValue(TotalCharactersAllowedProperty, value); }
        }

        /// <summary>
        /// Puts the focus into the text field.
        /// </summary>
        public new bool Focus()
        {
            return _editor.Focus();
        }

        private void Refresh()
        {
            // The comparison ends the loop: Editor TextChanged sets Text, the Text change calls
            // Refresh, and Refresh writes the Editor only when the value differs.
            if (_editor.Text != Text)
                _editor.Text = Text;

            // Null text counts as 0 characters; the count can go below zero, e.g. 10 allowed and
            // 12 typed shows -2, since nothing here limits the length.
            _charactersLeftLabel.Text = (TotalCharactersAllowed - (Text?.Length ?? 0)).ToString();
        }
    }
}

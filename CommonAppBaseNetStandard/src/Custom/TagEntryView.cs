/*
 * Builds one tappable child view per item of TagItems from TagItemTemplate, and rebuilds the whole
 * set whenever the items, the template or the contents of an observable collection change.
 * CreateTags clears the children, creates a view per item with the item as binding context, and
 * attaches a tap recogniser that runs TagTappedCommand with that item if the command can execute.
 * OnTagItemsChanged moves the CollectionChanged subscription from the old collection to the new
 * one, so a replaced collection no longer triggers rebuilds.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Custom
{
    /// <summary>
    /// Shows one tag per item of TagItems, made from TagItemTemplate; tapping a tag runs TagTappedCommand with its item.
    /// </summary>
    public class TagEntryView : StackLayout
    {
        public static readonly BindableProperty TagItemsProperty =
            BindableProperty.Create(nameof(TagItems), typeof(IEnumerable), typeof(TagEntryView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((TagEntryView)bindable).OnTagItemsChanged((IEnumerable)oldValue, (IEnumerable)newValue));

        public static readonly BindableProperty TagTappedCommandProperty =
            BindableProperty.Create(nameof(TagTappedCommand), typeof(ICommand), typeof(TagEntryView), null);

        public static readonly BindableProperty TagItemTemplateProperty =
            BindableProperty.Create(nameof(TagItemTemplate), typeof(DataTemplate), typeof(TagEntryView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((TagEntryView)bindable).CreateTags());

        public IEnumerable TagItems
        {
            get { return (IEnumerable)GetValue(TagItemsProperty); }
            set { SetValue(TagItemsProperty, value); }
        }

        public ICommand TagTappedCommand
        {
            get { return (ICommand)GetValue(TagTappedCommandProperty); }
            set { SetValue(TagTappedCommandProperty, value); }
        }

        public DataTemplate TagItemTemplate
        {
            get { return (DataTemplate)GetValue(TagItemTemplateProperty); }
            set { SetValue(TagItemTemplateProperty, value); }
        }

        private void OnTagItemsChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            if (oldItems is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= OnTagItemsCollectionChanged;

            if (newItems is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += OnTagItemsCollectionChanged;

            CreateTags();
        }

        private void OnTagItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CreateTags();
        }

        private void CreateTags()
        {
            Children.Clear();

            // Either value missing leaves the view empty; the children were already cleared above,
            // so stale tags do not remain.
            if (TagItems == null || TagItemTemplate == null)
                return;

            foreach (var item in TagItems)
            {
                // The template's content must be a View; a template whose root is a Cell or
                // another non-View element makes this cast throw.
                var tag = (View)TagItemTemplate.CreateContent();
                tag.BindingContext = item;

                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += (sender, e) =>
                {
                    // TagTappedCommand is read when the tag is tapped, not when it is built, so
                    // setting the command later needs no rebuild.
                    if (TagTappedCommand != null && TagTappedCommand.CanExecute(item))
                        TagTappedCommand.Execute(item);
                };
                tag.GestureRecognizers.Add(tapGestureRecognizer);

                Children.Add(tag);
            }
        }
    }
}

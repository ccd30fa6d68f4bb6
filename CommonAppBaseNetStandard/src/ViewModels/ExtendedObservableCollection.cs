/*
 * Lets a bound list take many items at once. Items go straight into the inner list without
 * per-item events, and then one Reset notification, together with the Count and indexer changes,
 * tells the view to reload.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// ObservableCollection that adds or replaces many items with a single change notification.
    /// </summary>
    public class ExtendedObservableCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                Items.Add(item);

            // Raised even when the sequence is empty.
            OnCollectionReset();
        }

        public void ReplaceRange(IEnumerable<T> items)
        {
            // Clearing Items raises nothing; the single reset from AddRange covers both the clear
            // and the additions.
            Items.Clear();
            AddRange(items);
        }

        private void OnCollectionReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            // Item[] is the property name that bindings use for the indexer.
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}

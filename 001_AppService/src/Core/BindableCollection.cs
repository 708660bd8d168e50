/*
 * A list whose change events can be switched off. Both notification overrides drop every event
 * while IsNotifying is false. AddRange and RemoveRange use this to make many changes quietly and
 * then announce them once through Refresh.
 */
namespace AppService.Core
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// 可注视集合
    /// </summary>
    /// <typeparam name="T">泛型</typeparam>
    public class BindableCollection<T> : ObservableCollection<T>, IObservableCollection<T>
    {
        public BindableCollection()
        {
            // Starts on, so until it is switched off the collection behaves like a plain
            // ObservableCollection.
            this.IsNotifying = true;
        }

        /// <summary>
        /// While false, no property or collection change is raised.
        /// </summary>
        public bool IsNotifying { get; set; }

        public void NotifyOfPropertyChange(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public void Refresh()
        {
            // Count and Item[] are the property names WPF bindings watch for the count and the
            // indexer, and Reset tells views to reread the whole list.
            this.NotifyOfPropertyChange("Count");
            this.NotifyOfPropertyChange("Item[]");
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Adds every item with notifications held back, then raises one Reset.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            this.ChangeAll(items, item => this.Add(item));
        }

        /// <summary>
        /// Removes every item with notifications held back, then raises one Reset.
        /// </summary>
        public void RemoveRange(IEnumerable<T> items)
        {
            this.ChangeAll(items, item => this.Remove(item));
        }

        private void ChangeAll(IEnumerable<T> items, System.Action<T> change)
        {
            // Restoring the saved flag, not true, keeps a collection its caller has already muted
            // muted, and then Refresh raises nothing either.
            var previous = this.IsNotifying;
            this.IsNotifying = false;
            foreach (var item in items)
            {
                change(item);
            }
            this.IsNotifying = previous;
            // For example, AddRange of three items to an empty list: the three Adds raise nothing,
            // then Count, Item[] and one Reset are raised. An empty items list still raises all
            // three.
            this.Refresh();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.IsNotifying)
            {
                base.OnCollectionChanged(e);
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.IsNotifying)
            {
                base.OnPropertyChanged(e);
            }
        }
    }
}

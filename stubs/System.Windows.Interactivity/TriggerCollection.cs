// Stand-in for the Blend SDK's System.Windows.Interactivity (not served by NuGet): the triggers
// of one element; each trigger added is attached to that element.
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    public class TriggerCollection : FreezableCollection<EventTrigger>
    {
        private readonly DependencyObject _owner;

        internal TriggerCollection(DependencyObject owner)
        {
            _owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += OnTriggersChanged;
        }

        private void OnTriggersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
            {
                return;
            }
            foreach (EventTrigger trigger in e.NewItems)
            {
                trigger.Attach(_owner);
            }
        }
    }
}

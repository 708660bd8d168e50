// Stand-in for the Blend SDK's System.Windows.Interactivity (not served by NuGet): the actions of
// one EventTrigger; an action added after the trigger is attached is attached at once.
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    public class TriggerActionCollection : FreezableCollection<TriggerAction>
    {
        private readonly EventTrigger _owner;

        internal TriggerActionCollection(EventTrigger owner)
        {
            _owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += OnActionsChanged;
        }

        private void OnActionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null || _owner.AssociatedElement == null)
            {
                return;
            }
            foreach (TriggerAction action in e.NewItems)
            {
                action.Attach(_owner.AssociatedElement);
            }
        }
    }
}

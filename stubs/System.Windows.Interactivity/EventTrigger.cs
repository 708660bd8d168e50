// Stand-in for the Blend SDK's System.Windows.Interactivity (not served by NuGet): when attached
// to an element it subscribes to the event named EventName and runs each of its actions with the
// event's args.
using System.Reflection;
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    [ContentProperty("Actions")]
    public class EventTrigger : Freezable
    {
        private static readonly DependencyProperty ActionsProperty =
            DependencyProperty.Register("ShadowActions", typeof(TriggerActionCollection), typeof(EventTrigger));

        public EventTrigger()
        {
            SetValue(ActionsProperty, new TriggerActionCollection(this));
        }

        public string EventName { get; set; }

        public TriggerActionCollection Actions
        {
            get { return (TriggerActionCollection)GetValue(ActionsProperty); }
        }

        internal DependencyObject AssociatedElement { get; private set; }

        internal void Attach(DependencyObject element)
        {
            AssociatedElement = element;
            foreach (var action in Actions)
            {
                action.Attach(element);
            }
            EventInfo eventInfo = element.GetType().GetEvent(EventName);
            MethodInfo handler = typeof(EventTrigger).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic);
            eventInfo.AddEventHandler(element, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler));
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (var action in Actions)
            {
                action.CallInvoke(e);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new EventTrigger();
        }
    }
}

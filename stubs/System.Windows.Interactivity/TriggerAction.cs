// Stand-in for the Blend SDK's System.Windows.Interactivity (not served by NuGet): the base of an
// action that an EventTrigger runs on the element it is attached to.
namespace System.Windows.Interactivity
{
    public abstract class TriggerAction : Freezable
    {
        internal DependencyObject AssociatedElement { get; private set; }

        internal void Attach(DependencyObject element)
        {
            AssociatedElement = element;
        }

        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        /// <summary>
        /// Runs the action; parameter is the args of the event that fired.
        /// </summary>
        protected abstract void Invoke(object parameter);

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        /// <summary>
        /// The element whose trigger runs this action.
        /// </summary>
        protected T AssociatedObject
        {
            get { return AssociatedElement as T; }
        }
    }
}

/*
 * Wraps one value and raises a Value change notification on every assignment, even when the value
 * is unchanged.
 */
namespace AppService.Core
{
    public class NotifyData<T> : PropertyChangedBase
    {
        public NotifyData()
        {
        }

        public NotifyData(T t)
        {
            _value = t;
        }

        private T _value;
        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                this.NotifyOfPropertyChange("Value");
            }
        }
    }
}

namespace AppService.Core
{
    using System.ComponentModel;

    /// <summary>
    /// 属性变更通知基类
    /// </summary>
    public class PropertyChangedBase : INotifyPropertyChangedEx
    {
        public PropertyChangedBase()
        {
            this.IsNotifying = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsNotifying { get; set; }

        /// <summary>
        /// Raised only while IsNotifying is true.
        /// </summary>
        public void NotifyOfPropertyChange(string propertyName)
        {
            if (this.IsNotifying)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// An empty name tells the bindings that every property changed.
        /// </summary>
        public void Refresh()
        {
            this.NotifyOfPropertyChange(string.Empty);
        }
    }
}

namespace AppService.Core
{
    using System.ComponentModel;

    /// <summary>
    /// 当可注视的属性发生变更时通知视图
    /// </summary>
    public interface INotifyPropertyChangedEx : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating whether 允许通知绑定
        /// </summary>
        bool IsNotifying { get; set; }

        /// <summary>
        /// 通过发生属性变更时通知界面
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        void NotifyOfPropertyChange(string propertyName);

        /// <summary>
        /// 刷新当前绑定
        /// </summary>
        void Refresh();
    }
}

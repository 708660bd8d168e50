namespace AppService.VVM.Interface
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// 拥有RibbonContent属性的View实现的接口
    /// </summary>
    public interface IRibbonContent
    {
        /// <summary>
        /// Gets or sets RibbonContent属性
        /// </summary>
        ContentControl RibbonContentProperty { get; set; }

        /// <summary>
        /// Gets or sets 自定义ShowRibbonContent属性判定RibbionContent属性是否被选中
        /// </summary>
        bool ShowRibbonContent { get; set; }

        /// <summary>
        /// 显示RibbonContent改变的事件
        /// </summary>
        event EventHandler<bool> ShowRibbonContentChangedEvent;
    }
}

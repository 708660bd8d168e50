namespace AppService.VVM
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// 视图基础接口
    /// </summary>
    public interface IView : IDisposable
    {
        /// <summary>
        /// Gets or sets 视图容器
        /// </summary>
        ContentControl NavigationFrame { get; set; }

        /// <summary>
        /// Gets 视图正在绑定的对象
        /// </summary>
        object ViewModel { get; set; }

        /// <summary>
        /// Gets or sets View的加载事件
        /// </summary>
        EventHandler ViewLoadEvent { get; set; }

        /// <summary>
        /// Gets 成功导航完成时触发的事件
        /// </summary>
        EventHandler OnNavigated { get; }

        /// <summary>
        /// Gets 导航时触发的事件
        /// </summary>
        EventHandler OnNavigating { get; }

        /// <summary>
        /// Gets 当导航报错时触发的事件
        /// </summary>
        EventHandler OnNavigationFailed { get; }

        /// <summary>
        /// 获取资源文件中的字符串值
        /// </summary>
        /// <param name="rdKey">资源文件key值</param>
        /// <returns>资源字符串值</returns>
        string GetRDString(string rdKey);
    }
}

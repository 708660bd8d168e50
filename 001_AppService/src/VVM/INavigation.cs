namespace AppService.VVM
{
    using System;

    /// <summary>
    /// 视图导航接口
    /// </summary>
    public interface INavigation
    {
        /// <summary>
        /// 执行导航完成
        /// </summary>
        /// <param name="view">视图对象</param>
        void OnNavigated(IView view);

        /// <summary>
        /// 当导航报错时触发的事件
        /// </summary>
        /// <param name="Error">错误异常</param>
        void OnNavigationFailed(Exception Error);

        /// <summary>
        /// 当导航时触发的事件
        /// </summary>
        /// <param name="view">视图对象</param>
        /// <returns>是否放行执行导航</returns>
        bool OnNavigating(IView view);

        /// <summary>
        /// 获取指定当前视图的数据绑定对象
        /// </summary>
        /// <param name="view">视图对象</param>
        /// <returns>数据绑定对象</returns>
        IViewModel GetViewModel(IView view);

        /// <summary>
        /// 设置VVM关联规则(纷拥MVC搭配)
        /// </summary>
        /// <param name="viewSuffix">View的名称后缀</param>
        /// <param name="viewModelSuffix">ViewModel名称后缀</param>
        void SetVVMAssociationRule(string viewSuffix, string viewModelSuffix);
    }
}

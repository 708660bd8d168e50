namespace AppService.VVM
{
    /// <summary>
    /// 视图对象模型接口
    /// </summary>
    public interface IViewModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether 是否允许导航
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can navigation; otherwise, <c>false</c>.
        /// </value>
        bool CanNavigation { get; set; }

        /// <summary>
        /// 当视图加装完成时
        /// </summary>
        /// <param name="view">视图对象</param>
        void OnViewLoaded(IView view);

        /// <summary>
        /// 视图激活事件
        /// </summary>
        void OnActivate();

        /// <summary>
        /// 视图被销毁是
        /// </summary>
        void OnDeactivate();

        /// <summary>
        /// 视图关闭方法
        /// </summary>
        /// <param name="isCancel">是否取消关闭</param>
        void OnClosing(ref bool isCancel);
    }
}

namespace AppService.VVM.Interface
{
    /// <summary>
    /// 窗口关闭接口
    /// </summary>
    public interface IWindowClosing
    {
        /// <summary>
        /// 窗口关闭方法
        /// </summary>
        /// <param name="isCancel">是否取消关闭</param>
        void OnClosing(ref bool isCancel);
    }
}

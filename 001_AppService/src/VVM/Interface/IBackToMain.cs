namespace AppService.VVM.Interface
{
    /// <summary>
    /// 返回主界面接口
    /// </summary>
    public interface IBackToMain
    {
        /// <summary>
        /// 系统请求回主界面方法
        /// </summary>
        /// <param name="isCancel">是否取消关闭</param>
        void OnBackToMain(ref bool isCancel);
    }
}

namespace AppService
{
    using System;

    /// <summary>
    /// 系统应用接口
    /// </summary>
    public interface ITSApplication
    {
        /// <summary>
        /// app.deploy与config目录系统配置文件合并
        /// </summary>
        /// <returns>AppConfig实例</returns>
        AppConfig InitConfig();

        /// <summary>
        /// 当发生异常时退出系统
        /// </summary>
        /// <param name="ex">异常对象</param>
        void OnExceptionExitMessage(Exception ex);

        /// <summary>
        /// 重启系统
        /// </summary>
        [Obsolete("不再处理重启相关操作")]
        void OnRestart();

        /// <summary>
        /// 当外部文件被修改时执行
        /// </summary>
        void OnCheckFilesBeModified();
    }
}

namespace AppService.Component
{
    /// <summary>
    /// 非常简单的 Log 接口
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// 信息
        /// </summary>
        /// <param name="info">信息Info内容</param>
        void Info(string info);

        /// <summary>
        /// 警告
        /// </summary>
        /// <param name="format">记录格式</param>
        /// <param name="args">格式参数</param>
        void Warn(string format, params object[] args);

        /// <summary>
        /// 错误信息
        /// </summary>
        /// <param name="exception">异常</param>
        void Error(System.Exception exception);
    }
}

namespace AppService.Component
{
    using System;

    /// <summary>
    /// 错误角跟踪接口
    /// </summary>
    public interface IBugSplat
    {
        /// <summary>
        /// 初始化BugSplat
        /// </summary>
        /// <param name="app">系统应用程序实现接口</param>
        void InitBugSplat(ITSApplication app);

        /// <summary>
        /// 发生错误跟踪角的跟踪事件
        /// </summary>
        event EventHandler HappendBugSplateEvent;
    }
}

/*
 * Supports running a single instance: RunningInstance finds another process with the same name as
 * this one, and HandleRunningInstance restores that process's main window and brings it to the
 * front through User32 calls, while KillProcess ends processes by name.
 */
namespace AppService.Component
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 防止程序多开帮助类
    /// </summary>
    public static class MultProcessHelper
    {
        /// <summary>
        /// Member 
        /// </summary>
        private const int WS_SHOWNORMAL = 1;

        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// 查找系统进程
        /// </summary>
        /// <returns>获取第一个存在的进程</returns>
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            foreach (Process process in processes)
            {
                // The current process is skipped by Id; the first other match in the returned
                // array wins, and null means no other instance.
                if (process.Id != current.Id)
                {
                    return process;
                }
            }

            return null;
        }

        /// <summary>
        /// 根据名称结束进程
        /// </summary>
        /// <param name="name">进程名称</param>
        public static void KillProcess(string name)
        {
            Process[] processes = Process.GetProcessesByName(name);

            foreach (Process process in processes)
            {
                // Every process with this name is killed, the calling process included when its
                // name matches.
                process.Kill();
            }
        }

        /// <summary>
        /// 处理系统进程运行函数
        /// </summary>
        /// <param name="instance">获取程序的实例</param>
        /// <returns>操作是否成功</returns>
        public static bool HandleRunningInstance(Process instance)
        {
            bool flag = false;

            if (instance != null)
            {
                // flag is overwritten by the next call, so the result reflects only
                // SetForegroundWindow; it stays false for a null instance.
                flag = ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL); // 显示
                flag = SetForegroundWindow(instance.MainWindowHandle); // 把当前进程放置在所有其它的上面
            }

            return flag;
        }
    }
}

namespace AppService
{
    using System;

    /// <summary>
    /// 系统配置
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// Gets or sets BugSplat数据库名称
        /// </summary>
        public string Bugsplat_DataBase { get; set; }

        /// <summary>
        /// Gets or sets BugSplat应用程序名称
        /// </summary>
        public string Bugsplat_Name { get; set; }

        /// <summary>
        /// Gets or sets 日志目录，其中的文件随错误报告一起发送
        /// </summary>
        public string Bugsplat_loggerFolder { get; set; }

        /// <summary>
        /// Gets or sets 应用程序版本
        /// </summary>
        public Version Version { get; set; }
    }
}

namespace AppService.Component
{
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;

    /// <summary>
    /// 语言适配接口
    /// </summary>
    public interface ILanguageService
    {
        /// <summary>
        /// 语言设置修改事件
        /// </summary>
        event System.EventHandler<LanguageChangedEventArgs> LanguageChangedEvent;

        /// <summary>
        /// 设置主注册表路径
        /// </summary>
        /// <param name="registerKey">主注册表路径</param>
        void SetLanguageRegisterKey(string registerKey);

        /// <summary>
        /// 获取系统默认语言
        /// </summary>
        /// <returns>返回系统默认语言</returns>
        string GetRegisterLanguageName();

        /// <summary>
        /// 初始化语言服务对象
        /// </summary>
        /// <param name="root">需要设置多语言的控件</param>
        /// <param name="uris">需要加装的语言字典集合</param>
        void Init(FrameworkElement root, List<System.Uri> uris);

        /// <summary>
        /// Gets 已经加装的语种列表
        /// </summary>
        List<LanguageItemInfo> Languages { get; }

        /// <summary>
        /// Gets 获取当前的语言对象
        /// </summary>
        LanguageItemInfo CurrentInfo { get; }

        /// <summary>
        /// 修改语言
        /// </summary>
        /// <param name="name">语言名称</param>
        void ChangeLanguage(string name);

        /// <summary>
        /// 获取指定控件的当前字符串值
        /// </summary>
        /// <param name="key">多语言字典Key值</param>
        /// <param name="root">需要替换多语言的控件</param>
        /// <returns>当前语言字符串</returns>
        string GetString(string key, FrameworkElement root);

        /// <summary>
        /// 获取指定控件的当前字符串值
        /// </summary>
        /// <param name="key">多语言字典Key值</param>
        /// <returns>当前语言字符串</returns>
        string GetString(string key);

        /// <summary>
        /// 设置字符串
        /// </summary>
        /// <param name="key">Key值</param>
        /// <param name="value">设置的资源值</param>
        void SetString(string key, string value);

        /// <summary>
        /// 获取指定控件的默认字典
        /// </summary>
        /// <param name="root">指定操作的控件</param>
        /// <returns>字典</returns>
        ResourceDictionary GetDefaultResourceDictionary(FrameworkElement root);

        /// <summary>
        /// 获取指定程序集的默认资源字典
        /// </summary>
        /// <param name="assembly">指定程序集</param>
        /// <returns>默认资源字典</returns>
        ResourceDictionary[] GetDefaultResourceDictionarys(Assembly assembly);
    }
}

/*
 * Extends a dynamic resource reference so that the language service's string under the same key is
 * rewritten with AppName filled in. The stored text is used as a format pattern with AppName as
 * {0}, and the result is stored back under that key each time AppName is set or the language
 * changes.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Baml2006;
using System.Xaml;

namespace AppService.Extensions
{
    /// <summary>
    /// AppName資源擴展.
    /// </summary>
    public class DynamicAppNameResourceExtension : DynamicResourceExtension
    {
        public DynamicAppNameResourceExtension(object resourceKey)
            : base(resourceKey)
        {
            // resourceKey must be non-null, since its text form is used as the language-service
            // key.
            resKey = resourceKey.ToString();
            Component.Components.LanSer.LanguageChangedEvent -= LanSer_LanguageChangedEvent;
            Component.Components.LanSer.LanguageChangedEvent += LanSer_LanguageChangedEvent;
        }
        void LanSer_LanguageChangedEvent(object sender, Component.LanguageChangedEventArgs e)
        {
            ChangeResValue();
        }
        string appName;
        string resKey = string.Empty;

        /// <summary>
        /// 獲取語言字符串.
        /// </summary>
        /// <returns></returns>
        string GetString()
        {
            return string.Format(Component.Components.LanSer.GetString(resKey), AppName);
        }
        /// <summary>
        /// 語言里自定義標識的Key.
        /// </summary>
        public string AppName
        {
            get { return appName; }
            set
            {
                appName = value;
                ChangeResValue();
            }
        }

        /// <summary>
        /// 改變資源的值.
        /// </summary>
        void ChangeResValue() 
        {
            // A null or empty AppName leaves the stored string unchanged.
            if (!string.IsNullOrEmpty(AppName))
            {
                Component.Components.LanSer.SetString(resKey, GetString());
            }
        }
    }
}

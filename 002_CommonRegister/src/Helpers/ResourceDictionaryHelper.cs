/*
 * Fills WPF application-level resources for the register UI. Init runs once from the static
 * constructor and merges Brushes.xaml and ButtonStyle.xaml. It then overrides colors, font size,
 * title height and icon from an optional CommonRegisterColorAndFont.json beside the entry
 * executable. InitLanguageResource copies the item strings of an embedded XML file for a culture
 * into the same resources, keyed by their Key attribute. The public setters let a host replace
 * brushes, styles and image paths afterwards. Because any setter first triggers the static
 * constructor, a setter's value always replaces the one Init wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.IO;
using CommonRegister.ViewModels;
using System.Windows;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace CommonRegister.Helpers
{
    public class ResourceDictionaryHelper
    {
        /// <summary>
        /// Keys for values written directly into application resources. Lookups of these resources
        /// must use the same strings.
        /// </summary>
        private const string ResourceKey_CheckBoxBrush = "CommonRg_CheckBoxAndAddImageColor";

        private const string ResourceKey_RegisterButtonStyle = "CommonRg_NormalButtonStyle";

        private const string ResourceKey_BuyButtonStyle = "CommonRg_BuyButtonStyle";

        private const string ResourceKey_BorderButtonStyle = "CommonRg_TextButtonStyle";

        private const string ResourceKey_MsgBoxStyle = "CommonRg_MsgBoxStyle";

        /// <summary>
        /// Both SetErrorBrush and the JSON BuyButtonBackColor write to this key.
        /// </summary>
        private const string ResourceKey_ErrorBrush = "CommonRg_BuyButtonBackground";

        /// <summary>
        /// Both SetFocusBorderBrush and the JSON ButtonBackColor write to this key.
        /// </summary>
        private const string ResourceKey_FocusBorderBrush = "CommonRg_TextBoxBorderBrush";

        private const string ResourceKey_TextForeground = "CommonRg_TextForeground";

        private const string ResourceKey_TitleBackground = "CommonRg_TitleBackground";

        private const string ResourceKey_TitleHeight = "CommonRg_TitleHeight";

        private const string ResourceKey_LinkForeground = "CommonRg_LinkForeground";

        private const string ResourceKey_FontSize = "CommonRg_FontSize";

        private const string ResourceKey_IsShowDeviceLimit = "CommonRg_IsShowDeviceLimit";

        /// <summary>
        /// 窗体圆角
        /// </summary>
        internal static CornerRadius WindowCorner { get; private set; } = new CornerRadius(10);

        /// <summary>
        /// 窗体阴影
        /// </summary>
        internal static Effect WindowShadow { get; private set; } = null;

        /// <summary>
        /// Icon
        /// </summary>
        internal static string IconPath { get; private set; } = @"Resource\icon.png";

        /// <summary>
        /// 未连接网络图
        /// </summary>
        internal static string ErrorImagePath { get; private set; } = "pack://application:,,,/CommonRegister;component/Resources/Images/OffNetWork.png";

        /// <summary>
        /// 小的未连接网络图
        /// </summary>
        internal static string SmallErrorImagePath { get; private set; } = "pack://application:,,,/CommonRegister;component/Resources/Images/OffNetWork.png";

        /// <summary>
        /// 立即支付成功图标
        /// </summary>
        internal static string SuccessImagePath { get; private set; } = "pack://application:,,,/CommonRegister;component/Resources/Images/Success.png";

        /// <summary>
        /// Set once Init has run through, even if merging failed and was logged, so Init never
        /// retries.
        /// </summary>
        static bool _isInit = false;

        static ResourceDictionaryHelper()
        {
            Init();
        }

        /// <summary>
        /// 切换语言资源
        /// <param name="culture">语言信息</param>
        /// </summary>
        public static void InitLanguageResource(System.Globalization.CultureInfo culture)
        {
            try
            {
                WriteLog(string.Format("InitLanguageResource CultureInfo={0}",culture));

                var assembly = Assembly.GetExecutingAssembly();
                // The resource name comes from the culture's flag. For example, zh-CN gives
                // "CommonRegister.Language.zhcn.xml" and fr-FR gives "...fr.xml".
                var stream = assembly.GetManifestResourceStream(string.Format(@"CommonRegister.Language.{0}.xml", GetLangugeFlag(culture)));
                if (stream == null)
                {
                    //没有匹配的语言时，使用英文
                    stream = assembly.GetManifestResourceStream(@"CommonRegister.Language.en.xml");
                    if(stream==null)
                    {
                        // With neither the culture file nor English embedded, resources stay
                        // unchanged and earlier strings remain.
                        return;
                    }
                }
                var reader = System.Xml.XmlReader.Create(stream);
                if (reader == null)
                {
                    return;
                }
                // A running Application is required, because the strings are stored in its
                // resources.
                if (System.Windows.Application.Current == null)
                {
                    return;
                }
                try
                {
                    // If reading fails partway, items already applied stay in place and the error
                    // is swallowed.
                    while (reader.Read())
                    {
                        //每一行
                        if (System.Xml.XmlNodeType.Element == reader.NodeType &&
                            reader.Name.Equals("item"))
                        {
                            var key = reader.GetAttribute("Key");
                            // ReadString stops on the element's end tag, so the next Read moves to
                            // the following node, even an item right after this one.
                            var value = reader.ReadString().Trim();
                            // New keys are added and existing keys are replaced, so a later item
                            // with the same key wins.
                            if (!System.Windows.Application.Current.Resources.Contains(key))
                            {
                                System.Windows.Application.Current.Resources.Add(key, value);
                            }
                            else
                            {
                                System.Windows.Application.Current.Resources[key] = value;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Dispose();
                        reader = null;
                    }
                }
            }
            catch (Exception e)
            {
                WriteLog("InitLanguageResource exception:" + e.Message + " ");
            }
        }

        /// <summary>
        /// Only cultures whose Windows three-letter name matches zh-Hans or zh-TW map to "zhcn" or
        /// "zhtw". Every other culture, including other Chinese variants, gets its two-letter ISO
        /// code.
        /// </summary>
        static string GetLangugeFlag(System.Globalization.CultureInfo culture)
        {
            string flag = string.Empty;
            var zhHansCulture = new System.Globalization.CultureInfo("zh-Hans");
            var zhHantCulture = new System.Globalization.CultureInfo("zh-TW");          //繁体的ISOLanguage中的语言为"zh"，无法区分
            if (zhHansCulture.ThreeLetterWindowsLanguageName == culture.ThreeLetterWindowsLanguageName)
            {
                flag = "zhcn";
            }
            else if (zhHantCulture.ThreeLetterWindowsLanguageName == culture.ThreeLetterWindowsLanguageName)
            {
                flag = "zhtw";
            }
            else
            {
                flag = culture.TwoLetterISOLanguageName;
            } 
            
            return flag;
        }

        /// <summary>
        /// A blank color uses colorDefault, and a string the converter rejects also falls back to
        /// it. For example, "#12345" yields the default brush.
        /// </summary>
        static SolidColorBrush GetColorBrush(BrushConverter converter, string color, string colorDefault = "#000000")
        {
            try
            {
                if (String.IsNullOrWhiteSpace(color))
                {
                    color = colorDefault;
                }
                return (SolidColorBrush)converter.ConvertFromString(color);
            }
            catch
            {
                return (SolidColorBrush)converter.ConvertFromString(colorDefault);
            }
        }

        /// <summary>
        /// 加载皮肤信息
        /// </summary>
        public static void Init()
        {
            if(_isInit)
            {
                return;
            }
            try
            {
                var resourceName = new List<string>();
                resourceName.Add("Brushes.xaml");
                resourceName.Add("ButtonStyle.xaml");
                foreach (var item in resourceName)
                {
                    // Pack URIs into the CommonRegister assembly. If Application.Current is null,
                    // this throws and the failure is only logged.
                    var source = new Uri("pack://application:,,,/CommonRegister;component/Resources/" + item, UriKind.RelativeOrAbsolute);
                    Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = source });
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("InitResourceAssets exception:" + e.Message + " ");
            }

            //自定义方案将覆盖之前设置的值
            DesignColorOrFont();

            _isInit = true;
        }

        static void DesignColorOrFont()
        {
            try
            {
                // The file is looked for beside the entry executable, not beside this library.
                var file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "CommonRegisterColorAndFont.json");
                RegisterData data = null;
                if(System.IO.File.Exists(file))
                {
                    using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        using (var sr = new System.IO.StreamReader(fs))
                        {
                            var json = sr.ReadToEnd();
                            if(!string.IsNullOrEmpty(json))
                            {
                                data = Newtonsoft.Json.JsonConvert.DeserializeObject<RegisterData>(json);
                            }
                        }
                    }
                }
                if(data==null)
                {
                    // A missing, empty or null-deserializing file still yields an object. Every
                    // resource below is then written from its values, or from the fallbacks where
                    // those are blank or invalid.
                    data = new RegisterData();
                }
                // Resource writes are marshalled to the UI thread and block until done.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        var converter = new BrushConverter();
                        var fontSize = 0.0;
                        var titleHeight =0.0;
                        // Font size and title height arrive as strings with a decimal point,
                        // whatever the system culture. Unparsable or missing values fall back to
                        // 14 and 28.
                        if(!double.TryParse(data.TextFontSize, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fontSize))
                        {
                            fontSize = 14;
                        }
                        if(!double.TryParse(data.TitleHeightPx, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out titleHeight))
                        {
                            titleHeight = 28;
                        }

                        System.Windows.Application.Current.Resources[ResourceKey_FocusBorderBrush] = GetColorBrush(converter, data.ButtonBackColor,"#1895F7");//蓝

                        System.Windows.Application.Current.Resources[ResourceKey_TextForeground] = GetColorBrush(converter, data.TextForeColor, "#FF333333");

                        System.Windows.Application.Current.Resources[ResourceKey_TitleBackground] = GetColorBrush(converter, data.TitleBackColor, "#FFFFFF");

                        System.Windows.Application.Current.Resources[ResourceKey_ErrorBrush] =  GetColorBrush(converter, data.BuyButtonBackColor, "#FF612E");//红色

                        System.Windows.Application.Current.Resources[ResourceKey_LinkForeground] = GetColorBrush(converter, data.LinkForeColor, "#1895F7");//蓝

                        System.Windows.Application.Current.Resources[ResourceKey_TitleHeight] = titleHeight;

                        System.Windows.Application.Current.Resources[ResourceKey_FontSize] = fontSize;

                        // Stored as read from the settings, with no fallback.
                        System.Windows.Application.Current.Resources[ResourceKey_IsShowDeviceLimit] = data.IsShowDeviceLimit;

                        System.Windows.Application.Current.Resources[ResourceKey_CheckBoxBrush] = GetColorBrush(converter, data.CheckBoxAndAddImageColor, "#1895F7");//蓝

                        // A blank IconPath keeps the current default path.
                        if (!String.IsNullOrWhiteSpace(data.IconPath))
                        {
                            IconPath = data.IconPath;
                        }
                    }
                    catch (Exception e)
                    {
                        WriteLog("DesignColorOrFont exception:" + e.Message + " ");
                    }
                });
            }
            catch (Exception e)
            {
                WriteLog("DesignColorOrFont exception:" + e.Message + " ");
            }
        }

        internal static void WriteLog(string log)
        {
            LogHelper.WriteLog("CommonStyleHelper Log:" + log);
        }

        private static void ChangeResource(string resourceName, object resourceValue)
        {
            // Keys are written straight into application resources, so they override the merged
            // dictionaries and the JSON values for the same key.
            System.Windows.ResourceDictionary resource = Application.Current.Resources;
            resource.BeginInit();
            if (resource.Contains(resourceName))
            {
                resource.Remove(resourceName);
            }

            resource[resourceName] = resourceValue;
            resource.EndInit();
        }

        public static void SetCheckBoxAndAddImageColor(Brush value)
        {
            ChangeResource(ResourceKey_CheckBoxBrush, value);
        }

        public static void SetRegisterButtonStyle(Style value)
        {
            ChangeResource(ResourceKey_RegisterButtonStyle, value);
        }

        public static void SetBorderButtonStyle(Style value)
        {
            ChangeResource(ResourceKey_BorderButtonStyle, value);
        }

        public static void SetBuyButtonStyle(Style value)
        {
            ChangeResource(ResourceKey_BuyButtonStyle, value);
        }

        public static void SetMsgBoxStyle(Style value)
        {
            ChangeResource(ResourceKey_MsgBoxStyle, value);
        }

        public static void SetErrorBrush(Brush value)
        {
            ChangeResource(ResourceKey_ErrorBrush, value);
        }

        public static void SetFocusBorderBrush(Brush value)
        {
            ChangeResource(ResourceKey_FocusBorderBrush, value);
        }

        public static void SetLinkBrush(Brush value)
        {
            ChangeResource(ResourceKey_LinkForeground, value);
        }

        public static void SetTextBrush(Brush value)
        {
            ChangeResource(ResourceKey_TextForeground, value);
        }

        public static void SetTitleBackgroundBrush(Brush value)
        {
            ChangeResource(ResourceKey_TitleBackground, value);
        }

        public static void SetFontSize(double value)
        {
            ChangeResource(ResourceKey_FontSize, value);
        }

        public static void SetTitleHeight(double value)
        {
            ChangeResource(ResourceKey_TitleHeight, value);
        }

        public static void SetIconPath(string imagePath)
        {
            // Only the static property changes. No application resource is written.
            IconPath = imagePath;
        }

        public static void SetErrorImagePath(string imagePath)
        {
            ErrorImagePath = imagePath;
        }

        public static void SetSmallErrorImagePath(string imagePath)
        {
            SmallErrorImagePath = imagePath;
        }

        public static void SetSuccessImagePath(string imagePath)
        {
            SuccessImagePath = imagePath;
        }

        /// <summary>
        /// 设置窗体圆角大小
        /// </summary>
        /// <param name="corner"></param>
        public static void SetWindowCorner(CornerRadius corner)
        {
            // Only the static value changes. It defaults to 10 on every corner.
            WindowCorner = corner;
        }

        /// <summary>
        /// 设置窗口阴影大小
        /// </summary>
        /// <param name="effect"></param>
        public static void SetWindowShadow(Effect effect)
        {
            // Defaults to null until a host sets it.
            WindowShadow = effect;
        }
    }
}

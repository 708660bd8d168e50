/*
 * Loads WPF language packs (resource dictionaries), copies the chosen pack into a working
 * dictionary merged into the application or into a given element, and switches packs at run time.
 * Init gathers packs from the given URIs and the languages folder and passes them to
 * InitResources. InitResources creates the working dictionary, records it against its root, lists
 * the available languages on its first call and applies the language named in the registry.
 * ChangeLanguage copies the named pack into the registered working dictionaries, stores the name
 * in the registry and raises LanguageChangedEvent. The values of moduleDefaultLanguages are also
 * keys of defaultLanguages, and a null-root InitResources relies on this to find the
 * application-level entry it replaces.
 */
namespace AppService.Component
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.ComponentModel.Composition;
    using AppService.Helper;
    using System.Globalization;
    using System.Linq;
    using System.IO;
    using System.Reflection;
    using log4net;

    /// <summary>
    /// Exported through MEF as ILanguageService; all state is per instance, so languages registered
    /// through one instance are not seen by another.
    /// </summary>
    [Export(typeof(ILanguageService))]
    public class LanguageService : ILanguageService
    {
        #region Member

        /// <summary>
        /// 记录语言服务的日志接口
        /// </summary>
        private log4net.ILog logger = Component.LogManager.GetLog4logger("LanguageService");

        /// <summary>
        /// Gets or sets 已经装载的语言列表
        /// </summary>
        private List<LanguageItemInfo> languages = new List<LanguageItemInfo>();

        /// <summary>
        /// Gets or sets 语言注册表路径
        /// </summary>
        private string _languageRegistryPath = string.Empty;

        /// <summary>
        /// 用于记录已经装载的控件的默认语言字典
        /// </summary>
        private Dictionary<FrameworkElement, ResourceDictionary> moduleDefaultLanguages
            = new Dictionary<FrameworkElement, ResourceDictionary>();

        /// <summary>
        /// 记录语言包和默认语言项字典
        /// </summary>
        private Dictionary<ResourceDictionary, List<ResourceDictionary>> defaultLanguages
            = new Dictionary<ResourceDictionary, List<ResourceDictionary>>();

        #endregion

        #region Property

        /// <summary>
        /// Gets 已经装载的语言列表
        /// </summary>
        public List<LanguageItemInfo> LanguageItemInfo
        {
            // Returns the same list object as Languages.
            get { return this.languages; }
        }

        /// <summary>
        /// Gets 获取当前的语言对象
        /// </summary>
        public LanguageItemInfo CurrentInfo
        {
            get
            {
                // Built from the registry only while no language has been applied; after
                // ChangeLanguage finds a match, _current is that list entry instead.
                if (_current == null)
                {
                    var currentLanguge = this.GetRegisterLanguageName();
                    // The short names are compared case-insensitively, so "ZHCN" also becomes
                    // "zh-CN"; any other value goes to CultureInfo unchanged and must be a culture
                    // name it accepts.
                    if (currentLanguge.ToLower() == "zhcn")
                    {
                        currentLanguge = "zh-CN";
                    }
                    else if (currentLanguge.ToLower() == "zhtw")
                    {
                        currentLanguge = "zh-TW";
                    }

                    // This cached entry has no DisplayName, unlike the entries InitResources
                    // builds.
                    _current = new LanguageItemInfo
                    {
                        Name = currentLanguge,
                        Culture = new CultureInfo(currentLanguge)
                    };
                }

                return _current;
            }
        }

        /// <summary>
        /// Gets 已经加装的语种列表
        /// </summary>
        public List<LanguageItemInfo> Languages
        {
            get
            {
                return this.languages;
            }
        }

        /// <summary>
        /// 应用语言字典
        /// </summary>
        /// <param name="newRes">新语言字典</param>
        /// <param name="oldRes">老的语言字典</param>
        private void ApplyLanguage(ResourceDictionary newRes, ResourceDictionary oldRes)
        {
            // Existing keys are overwritten, missing keys added, and a key that throws is skipped
            // silently; keys present only in the old contents stay, so a string missing from the
            // new pack keeps the previous language's text.
            foreach (var key in newRes.Keys)
            {
                try
                {
                    if (oldRes.Contains(key))
                    {
                        oldRes[key] = newRes[key];
                    }
                    else
                    {
                        oldRes.Add(key, newRes[key]);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 检查语言资源是否合法
        /// </summary>
        /// <param name="RD"> 语言资源 </param>
        protected void CheckResource(ResourceDictionary RD)
        {
            // A null dictionary passes unchecked; otherwise both keys must exist because
            // InitResources reads them to build each LanguageItemInfo.
            if (RD != null)
            {
                if (!RD.Contains("DisplayName"))
                {
                    throw new ResourceReferenceKeyNotFoundException("Not found key", "DisplayName");
                }

                if (!RD.Contains("CultureName"))
                {
                    throw new ResourceReferenceKeyNotFoundException("Not found key", "CultureName");
                }
            }
        }

        #endregion

        #region Implementation of ILanguageService

        /// <summary>
        /// 语言设置修改事件
        /// </summary>
        public event EventHandler<LanguageChangedEventArgs> LanguageChangedEvent;

        /// <summary>
        /// 修改语言
        /// </summary>
        /// <param name="name">语言名称</param>
        public void ChangeLanguage(string name)
        {
            // Once module roots are registered through Init, every registered dictionary is
            // switched, the application-level one included.
            if (this.moduleDefaultLanguages.Count > 0)
            {
                // The first entry whose pack list lacks the name throws, so entries visited
                // earlier already hold the new language while later ones keep the old one.
                foreach (var item in this.defaultLanguages)
                {
                    if (item.Value != null)
                    {
                        // Packs match by file name without extension, e.g. a pack loaded from
                        // en-US.xaml matches "en-US".
                        var newRes =
                            item.Value.Find(
                                p => Path.GetFileNameWithoutExtension(p.Source.OriginalString) == name);

                        if (newRes == null)
                        {
                            throw new FileNotFoundException("The " + name + " resource file does not exist.");
                        }

                        this.ApplyLanguage(newRes, item.Key);
                    }
                }
            }
            else
            {
                // With no module roots the only entry is the application-level one, because a
                // null-root InitResources removes the previous one before adding its own.
                var newRes =
                   this.defaultLanguages.FirstOrDefault().Value.Find(p => Path.GetFileNameWithoutExtension(p.Source.OriginalString) == name);

                if (newRes == null)
                {
                    throw new FileNotFoundException("The " + name + " resource file does not exist.");
                }

                this.ApplyLanguage(newRes, this.defaultLanguages.FirstOrDefault().Key);
            }

            // Registry and _current change only when the name is also in the language list; a pack
            // missing from that list is applied without being recorded.
            var current = this.languages.Find(p => p.Name == name);

            if (current != null)
            {
                this.SetRegisterLanguageName(current.Name);

                if (this.LanguageChangedEvent != null)
                {
                    // Handlers get the new entry and the previous _current, which may be null;
                    // since _current changes after the event, CurrentInfo read in a handler
                    // returns the previous entry, or, if there was none, one built from the
                    // registry value just written.
                    this.LanguageChangedEvent(this, new LanguageChangedEventArgs(current, this._current));
                }

                this._current = current;
            }
        }
        /// <summary>
        /// Working dictionary from the most recent InitResources call; SetString writes only to
        /// this one.
        /// </summary>
        ResourceDictionary applyAppSource;

        /// <summary>
        /// 获取指定控件的当前字符串值
        /// </summary>
        /// <param name="key">多语言字典Key值</param>
        /// <param name="root">需要替换多语言的控件</param>
        /// <returns>当前语言字符串</returns>
        public string GetString(string key, FrameworkElement root)
        {
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    // TryFindResource searches the element, its ancestors and application
                    // resources and returns null for a missing key; a null root throws here and
                    // yields the key.
                    object strVal = root.TryFindResource(key);
                    if (strVal != null)
                    {
                        return strVal.ToString();
                    }
                    else
                    {
                        // A missing key or any exception falls back to the key text; only a null
                        // or empty key gives an empty string.
                        return key;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception)
            {
                return key;
            }
        }

        /// <summary>
        /// 获取指定控件的当前字符串值
        /// </summary>
        /// <param name="key">多语言字典Key值</param>
        /// <returns>当前语言字符串</returns>
        public string GetString(string key)
        {
            // Module working dictionaries are searched first, in enumeration order, so the first
            // module defining the key wins; the application-level dictionary is reached only
            // through Application.Current below.
            var rd = this.moduleDefaultLanguages.Values.FirstOrDefault(p => p.Contains(key));
            if (rd != null)
            {
                return rd[key].ToString();
            }

            object strVal = Application.Current.TryFindResource(key);
            if (strVal != null)
            {
                return strVal.ToString();
            }
            else
            {
                return key;
            }
        }

        /// <summary>
        /// 设置字符串
        /// </summary>
        /// <param name="key">Key值</param>
        /// <param name="value">设置的资源值</param>
        public void SetString(string key, string value)
        {
            // Only keys already present are changed; the next ChangeLanguage overwrites the value
            // if the new pack defines that key.
            if (this.applyAppSource != null && this.applyAppSource.Contains(key))
            {
                this.applyAppSource[key] = value;
            }
        }

        /// <summary>
        /// 设置系统语言注册表路径
        /// </summary>
        /// <param name="registerKey">注册表Key值</param>
        public void SetLanguageRegisterKey(string registerKey)
        {
            _languageRegistryPath = registerKey;
        }

        #endregion

        #region Method

        /// <summary>
        /// 初始化语言服务对象
        /// </summary>
        /// <param name="root">需要设置多语言的控件</param>
        /// <param name="uris">需要加装的语言字典集合</param>
        public void Init(FrameworkElement root, List<Uri> uris)
        {
            var res = new List<ResourceDictionary>();
            // Explicit URIs come before the folder's files, so the first URI becomes the default
            // pack InitResources copies; with no URIs the first file returned by
            // Directory.GetFiles takes that role.
            if (uris != null && uris.Count != 0)
            {
                uris.ForEach(p =>
                {
                    res.Add(new ResourceDictionary { Source = p });
                });
            }

            // Every file in this folder is used as a dictionary source, whatever its extension.
            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "languages");
            if (Directory.Exists(dir))
            {
                var files = Directory.GetFiles(dir);
                foreach (var file in files)
                {
                    res.Add(new ResourceDictionary { Source = new Uri(file, UriKind.RelativeOrAbsolute) });
                }
            }

            this.InitResources(root, res);
        }

        private bool isInitialized = false;
        /// <summary>
        /// 初始化资源
        /// </summary>
        /// <param name="root">加装视图控件</param>
        /// <param name="res">加装资源字典</param>
        private void InitResources(FrameworkElement root, List<ResourceDictionary> res)
        {
            // A new working dictionary is created on every call, even one that then throws for
            // lack of packs.
            this.applyAppSource = new ResourceDictionary();

            if (res == null || res.Count == 0)
            {
                throw new FileNotFoundException("Can not find the language resource.");
            }

            // Only the first pack is checked here; the others are checked only on the first call,
            // when the language list is built.
            this.CheckResource(res.FirstOrDefault());
            // 首先把第一个语言设置为系统默认语言
            this.ApplyLanguage(res.FirstOrDefault(), applyAppSource);

            // The language list is filled only by the first Init; later calls still register and
            // merge their dictionary and apply the current language to it.
            if (this.languages.Count == 0)
            {
                foreach (var item in res)
                {
                    this.CheckResource(item);
                    // Name comes from the file name, while Culture and DisplayName come from the
                    // pack's own entries; ChangeLanguage matches both packs and list entries by
                    // this Name.
                    this.languages.Add(new LanguageItemInfo
                    {
                        Name = Path.GetFileNameWithoutExtension(item.Source.OriginalString),
                        Culture = new CultureInfo(item[@"CultureName"].ToString()),
                        DisplayName = item[@"DisplayName"].ToString()
                    });
                }
            }


            // 添加多语言资源加载
            if (root == null)
            {
                // A null root replaces any earlier application-level entry, keeps the module
                // roots' entries, and merges into Application.Current.Resources.
                foreach (var key in this.defaultLanguages.Keys.Except(this.moduleDefaultLanguages.Values).ToList())
                {
                    // ToList copies the keys first, because removing entries while enumerating
                    // Keys would throw.
                    this.defaultLanguages.Remove(key);
                }
                this.defaultLanguages.Add(this.applyAppSource, res);
                Application.Current.Resources.MergedDictionaries.Add(this.applyAppSource);
            }
            else
            {
                // Re-registering a root replaces its map entry; the earlier working dictionary
                // stays a key of defaultLanguages and stays merged into root.Resources.
                if (this.moduleDefaultLanguages.ContainsKey(root))
                {
                    this.moduleDefaultLanguages.Remove(root);
                }

                this.moduleDefaultLanguages.Add(root, this.applyAppSource);
                this.defaultLanguages.Add(this.applyAppSource, res);
                root.Resources.MergedDictionaries.Add(this.applyAppSource);
            }

            // 应用语言
            var name = GetRegisterLanguageName();
            // With no registry value the current language is reapplied so the new dictionary
            // matches the others, or the first listed language is used if none has been chosen.
            if (string.IsNullOrEmpty(name))
            {
                if (_current == null)
                {
                    this.ChangeLanguage(this.languages.FirstOrDefault().Name);
                }
                else
                {
                    this.ChangeLanguage(_current.Name);
                }
            }
            else
            {
                // CurrentInfo maps the installer's short name, e.g. "zhcn" to "zh-CN".
                this.ChangeLanguage(this.CurrentInfo.Name);
            }
        }
        #endregion

        /// <summary>
        /// 获取指定控件的默认字典
        /// </summary>
        /// <param name="root">指定操作的控件</param>
        /// <returns>字典</returns>
        public ResourceDictionary GetDefaultResourceDictionary(FrameworkElement root)
        {
            if (root != null)
            {
                if (this.moduleDefaultLanguages.ContainsKey(root))
                {
                    return this.moduleDefaultLanguages[root];
                }
            }
            else
            {
                // A null root gives the first pack loaded for the first registered entry, not a
                // working dictionary as a module root does.
                return this.defaultLanguages.FirstOrDefault().Value.FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// 设置系统默认语言
        /// </summary>
        /// <param name="name">语言名称</param>
        public void SetRegisterLanguageName(string name)
        {
            RegisterHelper rh = new RegisterHelper();
            // Written under HKEY_LOCAL_MACHINE only when the key already exists; otherwise the
            // change is just logged and reads keep returning the old value.
            if (rh.IsExist(RegisterHelper.KeyType.HKEY_LOCAL_MACHINE, this._languageRegistryPath))
            {
                rh.SetValue(RegisterHelper.KeyType.HKEY_LOCAL_MACHINE, this._languageRegistryPath, "Inno Setup: Language", name);
                return;
            }

            this.logger.Info(this._languageRegistryPath + " is not found.");
        }

        /// <summary>
        /// 获取系统默认语言
        /// </summary>
        /// <returns>返回系统默认语言</returns>
        public string GetRegisterLanguageName()
        {
            string name = string.Empty;

            RegisterHelper rh = new RegisterHelper();
            if (rh.IsExist(RegisterHelper.KeyType.HKEY_LOCAL_MACHINE, this._languageRegistryPath))
            {
                // Reads the value SetRegisterLanguageName writes; when the key is absent
                // string.Empty is returned, which InitResources treats as no stored language.
                name = rh.GetValue(RegisterHelper.KeyType.HKEY_LOCAL_MACHINE, this._languageRegistryPath, "Inno Setup: Language");
            }

            return name;
        }

        /// <summary>
        /// 获取指定程序集的默认资源字典
        /// </summary>
        /// <param name="assembly">指定程序集</param>
        /// <returns>默认资源字典</returns>
        public ResourceDictionary[] GetDefaultResourceDictionarys(Assembly assembly)
        {
            // Matches by the runtime type of each registered root; the application-level
            // dictionary has no root, so it is never returned.
            return moduleDefaultLanguages.Where(res=> res.Key.GetType().Assembly == assembly).Select(res=>res.Value).ToArray();
        }

        /// <summary>
        /// Null until CurrentInfo builds it or ChangeLanguage finds the requested name in the
        /// language list.
        /// </summary>
        private LanguageItemInfo _current;
    }
}

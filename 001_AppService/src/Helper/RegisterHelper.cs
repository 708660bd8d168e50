/*
 * Reads and writes string values under HKEY_LOCAL_MACHINE, the only root KeyType offers. Each
 * public method opens the subkey through OpenSubKey, uses it and closes it when its using block
 * ends. IsExist and GetValue open the key read-only, while SetValue opens it writable, so writing
 * needs write rights on that key.
 */
namespace AppService.Helper
{
    using Microsoft.Win32;

    /// <summary>
    /// 注册表读写帮助类
    /// </summary>
    public class RegisterHelper
    {
        /// <summary>
        /// 注册表根键
        /// </summary>
        public enum KeyType
        {
            /// <summary>
            /// The member's value is RegistryHive.LocalMachine itself, so OpenSubKey can cast it
            /// straight back.
            /// </summary>
            HKEY_LOCAL_MACHINE = RegistryHive.LocalMachine
        }

        /// <summary>
        /// 子键是否存在
        /// </summary>
        /// <param name="keyType">根键</param>
        /// <param name="subKey">子键路径</param>
        /// <returns>存在返回true</returns>
        public bool IsExist(KeyType keyType, string subKey)
        {
            using (var key = OpenSubKey(keyType, subKey, false))
            {
                return key != null;
            }
        }

        /// <summary>
        /// 读取字符串值，值不存在时返回空字符串
        /// </summary>
        /// <param name="keyType">根键</param>
        /// <param name="subKey">子键路径</param>
        /// <param name="name">值名称</param>
        /// <returns>值的文本</returns>
        public string GetValue(KeyType keyType, string subKey, string name)
        {
            using (var key = OpenSubKey(keyType, subKey, false))
            {
                var value = key.GetValue(name);
                // A value of another kind comes back through ToString, so a DWORD of 1 gives "1".
                return value == null ? string.Empty : value.ToString();
            }
        }

        /// <summary>
        /// 在已存在的子键中写入字符串值
        /// </summary>
        /// <param name="keyType">根键</param>
        /// <param name="subKey">子键路径</param>
        /// <param name="name">值名称</param>
        /// <param name="value">写入的值</param>
        public void SetValue(KeyType keyType, string subKey, string name, string value)
        {
            using (var key = OpenSubKey(keyType, subKey, true))
            {
                // Replaces any value of that name and always stores it as REG_SZ, whatever kind it
                // had before.
                key.SetValue(name, value, RegistryValueKind.String);
            }
        }

        private static RegistryKey OpenSubKey(KeyType keyType, string subKey, bool writable)
        {
            // RegistryView.Default follows the process's bitness, so a 32-bit process on 64-bit
            // Windows sees the redirected 32-bit branch. The returned subkey is closed by the
            // caller's using.
            using (var root = RegistryKey.OpenBaseKey((RegistryHive)keyType, RegistryView.Default))
            {
                return root.OpenSubKey(subKey, writable);
            }
        }
    }
}

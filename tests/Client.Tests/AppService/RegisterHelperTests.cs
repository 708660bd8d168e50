/*
 * Writes, reads and probes a value through RegisterHelper under a fresh HKEY_LOCAL_MACHINE subkey,
 * then deletes that subkey. A second test checks IsExist on a key that was never made.
 */
using System;
using AppService.Helper;
using Microsoft.Win32;
using Xunit;

namespace Client.Tests.AppService
{
    public class RegisterHelperTests
    {
        [Fact]
        public void ReadsBackWhatSetValueWroteUnderAnExistingKey()
        {
            // The Guid in "N" form gives a new subkey name on each run, so no earlier value can
            // satisfy the asserts.
            var subKey = @"SOFTWARE\ClientTests\" + Guid.NewGuid().ToString("N");
            // The key is created and disposed first, so SetValue writes under a key that already
            // exists.
            Registry.LocalMachine.CreateSubKey(subKey).Dispose();
            try
            {
                var helper = new RegisterHelper();

                helper.SetValue(RegisterHelper.KeyType.HKEY_LOCAL_MACHINE, subKey, "Inno Setup: Language", "zh-CN");

                Assert.True(helper.IsExist(RegisterHelper.KeyType.HKEY_LOCAL_MACHINE, subKey));
                Assert.Equal("zh-CN", helper.GetValue(RegisterHelper.KeyType.HKEY_LOCAL_MACHINE, subKey, "Inno Setup: Language"));
                // A missing value name is expected to read back as an empty string, not null.
                Assert.Equal(string.Empty, helper.GetValue(RegisterHelper.KeyType.HKEY_LOCAL_MACHINE, subKey, "absent"));
            }
            finally
            {
                // Runs even when an assert fails, removing the subkey and its value.
                Registry.LocalMachine.DeleteSubKeyTree(subKey);
            }
        }

        [Fact]
        public void IsExistIsFalseForAMissingKey()
        {
            Assert.False(new RegisterHelper().IsExist(RegisterHelper.KeyType.HKEY_LOCAL_MACHINE, @"SOFTWARE\ClientTests\" + Guid.NewGuid().ToString("N")));
        }
    }
}

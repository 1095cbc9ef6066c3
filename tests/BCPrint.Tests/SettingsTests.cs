using BCPrint.Common;
using Microsoft.Win32;
using Xunit;

namespace BCPrint.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void RegistrySetting_IsSavedAndReadBack_OrGivesTheDefault()
        {
            CommonTools.SaveRegistrySetting("companyName", "Acme Fleet");
            Assert.Equal("Acme Fleet", CommonTools.GetRegistrySetting("companyName", "none"));
            Assert.Equal("none", CommonTools.GetRegistrySetting("NoSuchSetting", "none"));
            CommonTools.SaveRegistrySetting("companyName", "");
        }

        [Fact]
        public void RegistrationRequired_WhenThereIsNoKey()
        {
            using (var key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\BCPRINT"))
            {
                var saved = key.GetValue("Key");
                key.DeleteValue("Key", false);
                try
                {
                    Assert.True(CommonTools.RegistrationRequired());
                }
                finally
                {
                    if (saved != null) key.SetValue("Key", saved);
                }
            }
        }
    }
}

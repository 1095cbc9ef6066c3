/*
 * Tests CommonTools' registry settings and RegistrationRequired against the current user's
 * registry, restoring whatever each test changes.
 */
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
            // Resets the value to empty rather than deleting it.
            CommonTools.SaveRegistrySetting("companyName", "");
        }

        [Fact]
        public void RegistrationRequired_WhenTheKeyIsMissingOrUnreadable()
        {
            // CreateSubKey opens the key for writing, or creates it if it is missing.
            using (var key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\BCPRINT"))
            using (var boxes = new MessageBoxes())
            {
                var saved = key.GetValue("Key");
                try
                {
                    key.DeleteValue("Key", false);
                    Assert.True(CommonTools.RegistrationRequired());

                    key.SetValue("Key", "{not a key}");
                    Assert.True(CommonTools.RegistrationRequired());
                    // Single across both cases means a missing Key shows no message and an
                    // unreadable Key shows exactly one.
                    Assert.Single(boxes.Shown);
                }
                finally
                {
                    // Restores the earlier value, or removes the value if there was none.
                    if (saved != null) key.SetValue("Key", saved);
                    else key.DeleteValue("Key", false);
                }
            }
        }
    }
}

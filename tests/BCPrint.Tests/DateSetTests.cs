using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BCPrint.Common;
using CommonLib;
using DevExpress.XtraEditors;
using Microsoft.VisualBasic;
using Xunit;

namespace BCPrint.Tests
{
    /// <summary>frmDateSet as frmMain opens it, against the BrakeCheck stand-in and a local time server.</summary>
    public class DateSetTests : IDisposable
    {
        /// <summary>
        /// The unit's starting clock in dd-MM-yyyy form. It is far from the real time, so a write
        /// is easy to see, and it is the same format that Device.Clock is parsed with later.
        /// </summary>
        private const string OldClock = "01-02-2020 10:00:00";
        private readonly WebServer m_timeServer = new WebServer();
        /// <summary>
        /// Field initialisers run before the constructor body, so this captures the earlier value
        /// before the constructor replaces it.
        /// </summary>
        private readonly string m_savedTimeServer = CommonTools.GetRegistrySetting("TimeServer");

        public DateSetTests()
        {
            CommonTools.SaveRegistrySetting("TimeServer", m_timeServer.Url);
        }

        public void Dispose()
        {
            CommonTools.SaveRegistrySetting("TimeServer", m_savedTimeServer);
            m_timeServer.Dispose();
        }

        /// <summary>
        /// Parses the shown time in the current culture and accepts it if it is between 5 seconds
        /// ahead of the real time and 15 seconds behind it. For example, a clock read 3 s after it
        /// was set gives 3, which is in range.
        /// </summary>
        private static void AssertNow(string clock, string format)
        {
            var time = DateTime.ParseExact(clock, format, CultureInfo.CurrentCulture);
            Assert.InRange((DateTime.Now - time).TotalSeconds, -5, 15);
        }

        [Fact]
        public void Opening_ShowsTheDeviceClockAndTheInternetTime()
        {
            using (var device = new Device($"--clock \"{OldClock}\""))
            using (new MessageBoxes())
            {
                var form = new frmDateSet(new unitFullInfo(), device.Port);
                Ui.ShowDialog(form, () =>
                {
                    // The test compares only up to the minute, so a second that ticks over while
                    // the form is open doesn't fail it.
                    Assert.StartsWith("01-02-2020 10:00", Ui.Get<TextEdit>(form, "txtDeviceTime").Text);
                    var localTime = Ui.Get<TextEdit>(form, "txtLocalTime").Text;
                    // The local time box uses the culture's short date followed by a 24-hour time.
                    AssertNow(localTime, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " HH:mm:ss");
                });
            }
        }

        [Fact]
        public void Opening_WhenTheUnitDoesNotAnswer_SaysSo()
        {
            using (var device = new Device())
            using (var boxes = new MessageBoxes())
            {
                device.Pause();
                // The action is empty, so the form closes as soon as it has been shown; only the
                // message box it raised is checked.
                Ui.ShowDialog(new frmDateSet(new unitFullInfo(), device.Port), () => { });
                Assert.Equal(new[] { "Could not detect a BrakeCheck on this port." }, boxes.Shown);
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("--slow-clock-write 300")]
        public void SetDateAndTime_AuthorisesAndWritesTheInternetTime(string slowUnit)
        {
            using (var device = new Device($"--clock \"{OldClock}\" {slowUnit}"))
            using (var boxes = new MessageBoxes())
            {
                var form = new frmDateSet(new unitFullInfo(), device.Port);
                Ui.ShowDialog(form, () => Ui.Get<SimpleButton>(form, "btnSetTime").PerformClick());

                // MessageBoxes answers OK by default, so the confirmation is accepted and the
                // success message follows it.
                Assert.Equal(new[] { "Set the BrakeCheck date and time to the internet time?", "The date and time have been set." }, boxes.Shown);
                AssertNow(device.Clock(), "dd-MM-yyyy HH:mm:ss");
            }
        }

        [Fact]
        public void SetDateAndTime_RefusedAuthorisation_LeavesTheClock()
        {
            using (var device = new Device($"--clock \"{OldClock}\" --key 000102030405060708090A0B0C0D0E0F"))
            using (var boxes = new MessageBoxes())
            {
                var form = new frmDateSet(new unitFullInfo(), device.Port);
                Ui.ShowDialog(form, () => Ui.Get<SimpleButton>(form, "btnSetTime").PerformClick());

                Assert.Contains("Could not authorise with the BrakeCheck.", boxes.Shown);
                Assert.Contains("Failed to set the date and time.", boxes.Shown);
                Assert.StartsWith("01-02-2020 10:0", device.Clock());
            }
        }

        [Fact]
        public void SetDateAndTime_Cancelled_WritesNothing()
        {
            using (var device = new Device($"--clock \"{OldClock}\""))
            using (var boxes = new MessageBoxes(text => text.StartsWith("Set the BrakeCheck") ? "Cancel" : "OK"))
            {
                var form = new frmDateSet(new unitFullInfo(), device.Port);
                Ui.ShowDialog(form, () => Ui.Get<SimpleButton>(form, "btnSetTime").PerformClick());

                // Only the confirmation appeared, so nothing was sent afterwards.
                Assert.Single(boxes.Shown);
                Assert.StartsWith("01-02-2020 10:0", device.Clock());
            }
        }

        [Fact]
        public void TimeZones_PreselectTheUnitsZone_ElseTheSavedOne()
        {
            // Saves the fallback zone index, 17.
            Interaction.SaveSetting("BCPrint", "Settings", "Timezone", "17");
            // A unit that reports "IST +0530" should select index 31. A unit that reports no zone
            // should fall back to the saved 17.
            foreach (var (zone, expected) in new[] { ("IST +0530", 31), (null, 17) })
            {
                using (var boxes = new MessageBoxes())
                {
                    // The port does not exist, so the form opens without a unit and shows only its
                    // open error.
                    var form = new frmDateSet(new unitFullInfo { Timezone = zone }, "/dev/no-such-port");
                    Ui.ShowDialog(form, () =>
                    {
                        Assert.Equal(expected, Ui.Get<ComboBoxEdit>(form, "cboTimeZones").SelectedIndex);
                        // The wait form must not be left open after the failed open.
                        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is WaitForm1);
                    });
                    Assert.Equal(new[] { "Could not open port /dev/no-such-port." }, boxes.Shown);
                }
            }
            // Removes the saved zone so that later tests start without one.
            Interaction.DeleteSetting("BCPrint", "Settings", "Timezone");
        }
    }
}

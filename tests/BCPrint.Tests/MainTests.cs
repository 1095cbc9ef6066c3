using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace BCPrint.Tests
{
    /// <summary>Reading the stored tests through frmMain and frmProgress, against the BrakeCheck stand-in.</summary>
    public class MainTests
    {
        private static List<string> ReadTests(string port, ResultReadHandler onResult)
        {
            using (var main = new frmMain())
            {
                var list = Ui.Get<ListBox>(main, "lstTests");
                Ui.ShowDialog(main, () =>
                {
                    main.ResultRead += (sender, total) => onResult(main, (int)sender, total);
                    Ui.Get<ComboBoxEdit>(main, "cboPort").Text = port;
                    Ui.Get<SimpleButton>(main, "btnRead").PerformClick();
                });
                return list.Items.Cast<string>().ToList();
            }
        }

        private delegate void ResultReadHandler(frmMain main, int count, string total);

        [Fact]
        public void PortBox_ListsTheSerialPorts()
        {
            using (var main = new frmMain())
            {
                Ui.ShowDialog(main, () => Assert.Equal(SerialPort.GetPortNames(),
                    Ui.Get<ComboBoxEdit>(main, "cboPort").Properties.Items.Cast<string>()));
            }
        }

        [Fact]
        public void ReadTests_ShowsProgressAndListsEachTest()
        {
            var results = new List<string>();
            using (var device = new Device($"--tests \"{Repo.Data("stored_tests.txt")}\""))
            using (new MessageBoxes())
            {
                var listed = ReadTests(device.Port, (main, count, total) =>
                {
                    Assert.Contains(main.OwnedForms, f => f is frmProgress && f.Visible);
                    results.Add(count + "/" + total);
                });

                Assert.Equal(new[] { "1/3", "2/3", "3/3" }, results);
                Assert.Equal(new[] { "AB12CDE - Road Brake", "XY34ZZZ - Incline Brake", "CD56EFG - Road Brake" }, listed);
            }
        }

        [Fact]
        public void ReadTests_CancelStopsTheReading()
        {
            using (var device = new Device($"--tests \"{Repo.Data("stored_tests.txt")}\""))
            using (new MessageBoxes())
            {
                var listed = ReadTests(device.Port, (main, count, total) =>
                {
                    var progress = main.OwnedForms.OfType<frmProgress>().Single();
                    Ui.Get<SimpleButton>(progress, "btnCancel").PerformClick();
                });

                Assert.Equal(new[] { "AB12CDE - Road Brake" }, listed);
            }
        }

        [Fact]
        public void ReadTests_FromAPortThatCannotBeOpened_SaysSo()
        {
            using (var boxes = new MessageBoxes())
            {
                Assert.Empty(ReadTests("/dev/no-such-port", (main, count, total) => { }));
                Assert.Equal(new[] { "Could not open port /dev/no-such-port." }, boxes.Shown);
            }
        }
    }
}

/*
 * Tests frmMain's reading of stored tests and the ComPortWatcher. ReadTests shows the main form,
 * subscribes to its ResultRead event, picks a port and clicks Read, then returns the texts left in
 * lstTests. The callback runs on each result, so a test can look at the owned frmProgress while
 * reading is in progress or cancel it there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BCPrint.Common;
using DevExpress.XtraEditors;
using Xunit;

namespace BCPrint.Tests
{
    /// <summary>Reading the stored tests through frmMain and frmProgress, against the BrakeCheck stand-in.</summary>
    public class MainTests
    {
        /// <summary>
        /// The list control is taken before the dialog opens, because Ui.ShowDialog disposes the
        /// form; its items are read afterwards.
        /// </summary>
        private static List<string> ReadTests(string port, ResultReadHandler onResult)
        {
            using (var main = new frmMain())
            {
                var list = Ui.Get<ListBox>(main, "lstTests");
                Ui.ShowDialog(main, () =>
                {
                    // ResultRead passes the running count as its sender, boxed as an int, and the
                    // total as a string. Passing main lets the callback inspect the forms that
                    // main owns.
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
                // The port box must hold exactly the names SerialPort reports, in the same order.
                Ui.ShowDialog(main, () => Assert.Equal(SerialPort.GetPortNames(),
                    Ui.Get<ComboBoxEdit>(main, "cboPort").Properties.Items.Cast<string>()));
            }
        }

        /// <summary>
        /// A console writer that discards text and only signals when WriteLine(string) is called.
        /// </summary>
        private sealed class LineSignal : StringWriter
        {
            public readonly ManualResetEventSlim Written = new ManualResetEventSlim();
            public override void WriteLine(string value) => Written.Set();
        }

        [Fact]
        public void PortWatcher_DisposedWhileReporting_ReportsNoMore()
        {
            // A random number reduces the chance of colliding with a real device file.
            var port = "/dev/ttyUSB" + new Random().Next(100, 1000);
            var reports = 0;
            var console = Console.Out;
            var signal = new LineSignal();
            var watcher = new ComPortWatcher();
            watcher.ActionChangedEvent += s => Interlocked.Increment(ref reports);
            Console.SetOut(signal);
            try
            {
                // Gives the watcher time to start before the port appears.
                Thread.Sleep(500);
                // Creating the file is the change the watcher should notice.
                File.WriteAllText(port, "");
                // The watcher writes a line as the change arrives, then waits a second to report it.
                Assert.True(signal.Written.Wait(5000));
                // Disposes the watcher after the change has been seen but before its delayed
                // report has been made.
                watcher.Dispose();
                // The report that was already pending still arrives, exactly once.
                Assert.True(SpinWait.SpinUntil(() => reports == 1, 5000));
                Thread.Sleep(500);
                // Removing the file is a second change. The 3 s wait covers a poll plus the delay,
                // so a report made after Dispose would raise the count to 2.
                File.Delete(port);
                Thread.Sleep(3000);
                Assert.Equal(1, reports);
            }
            finally
            {
                // The console and the file are restored even if an assertion fails; File.Delete
                // does not throw when the file is already gone.
                Console.SetOut(console);
                File.Delete(port);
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
                    // While results arrive, the progress form is owned by main and visible.
                    Assert.Contains(main.OwnedForms, f => f is frmProgress && f.Visible);
                    results.Add(count + "/" + total);
                });

                // stored_tests.txt holds three tests, and the count runs 1 to 3 against a total of
                // 3.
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
                    // Cancels at the first result, so only the first test is listed.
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
                // When the port cannot be opened, no tests are listed and exactly one error is
                // shown.
                Assert.Empty(ReadTests("/dev/no-such-port", (main, count, total) => { }));
                Assert.Equal(new[] { "Could not open port /dev/no-such-port." }, boxes.Shown);
            }
        }
    }
}

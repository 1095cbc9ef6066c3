/*
 * Tests the update check and the CLUtils.exe updater. Release.Check is run against a version.xml
 * written into a local WebServer's folder. The updater runs under mono in the test's own folder
 * and is judged by its standard output and the files it writes.
 */
using System.Diagnostics;
using System.IO;
using Releases;
using Xunit;

namespace BCPrint.Tests
{
    /// <summary>The update check and CLUtils.exe, against a local web server.</summary>
    public class UpdateTests
    {
        /// <summary>
        /// The program is version 1.0.0.0. One revision newer is found; the same version or an
        /// older one is not.
        /// </summary>
        [Theory]
        [InlineData("1.0.0.1", true)]
        [InlineData("1.0.0.0", false)]
        [InlineData("0.9.5.0", false)]
        public void Check_FindsOnlyANewerVersion(string served, bool expected)
        {
            // The running program is version 1.0.0.0.
            Assert.Equal("1.0.0.0", System.Windows.Forms.Application.ProductVersion);
            using (var server = new WebServer())
            {
                // The four dot-separated parts fill the Major, Minor, Build and Revision elements.
                var parts = served.Split('.');
                File.WriteAllText(Path.Combine(server.Folder, "version.xml"),
                    $"<Version><Major>{parts[0]}</Major><Minor>{parts[1]}</Minor><Build>{parts[2]}</Build><Revision>{parts[3]}</Revision></Version>");

                var release = new Release(server.Url + "version.xml", server.Url + "setup.msi", "BCPrint.exe");
                Assert.Equal(expected, release.Check(false));
            }
        }

        private static string RunUpdater(string arguments)
        {
            var info = new ProcessStartInfo("mono", $"CLUtils.exe {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = System.AppDomain.CurrentDomain.BaseDirectory
            };
            // MONO_IOMAP=all has Mono map Windows-style path separators and letter case.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var updater = Process.Start(info))
            {
                // Closing standard input means any read the updater makes ends at once instead of
                // waiting.
                updater.StandardInput.Close();
                // Output is read to the end before WaitForExit, so a full pipe cannot stall the
                // updater.
                var output = updater.StandardOutput.ReadToEnd();
                updater.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void Updater_DownloadsTheInstallerIntoTheCallersFolder()
        {
            using (var server = new WebServer())
            {
                File.WriteAllText(Path.Combine(server.Folder, "setup.msi"), "installer 1.0.0.1");
                var caller = Path.Combine(server.Folder, "app");
                Directory.CreateDirectory(caller);

                var output = RunUpdater($"{server.Url}version.xml {server.Url}setup.msi \"{Path.Combine(caller, "BCPrint.exe")}\"");

                Assert.Contains("Downloading update", output);
                // The installer's exact text must land beside the caller, under the name
                // BCPrint_Setup.msi.
                Assert.Equal("installer 1.0.0.1", File.ReadAllText(Path.Combine(caller, "BCPrint_Setup.msi")));
            }
        }

        [Fact]
        public void Updater_RefusesAWrongCommand()
        {
            // A command the updater doesn't know gets only an error line.
            Assert.Contains("Invalid update command.", RunUpdater("update-now"));
        }
    }
}

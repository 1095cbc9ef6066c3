/*
 * Tests the PDF that PreviewForm saves for one or two stored tests. Each stored test is a line of
 * stored_tests.txt, split on '|'. The PDF goes to a temporary file, and pdftotext extracts its
 * text so the assertions can search it as plain strings.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using BCPrint.Common;
using Xunit;

namespace BCPrint.Tests
{
    /// <summary>The report that PreviewForm saves, checked in the PDF's text (pdftotext).</summary>
    public class ReportTests
    {
        private static ArrayList StoredTest(int line)
        {
            // The line index is zero-based. Its '|'-separated fields go into the ArrayList that
            // PreviewForm takes.
            return new ArrayList(File.ReadAllLines(Repo.Data("stored_tests.txt"))[line].Split('|'));
        }

        private static string Report(ArrayList test1, ArrayList test2)
        {
            var file = Path.GetTempFileName();
            using (var preview = new PreviewForm(test1, test2))
                preview.SavePdf(file);
            // With "-" as the output, pdftotext writes to standard output. That output is read to
            // the end before WaitForExit, so a full pipe cannot stall the tool.
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", $"\"{file}\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            var text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            // GetTempFileName created the file and SavePdf wrote over it; it is removed once the
            // text has been read.
            File.Delete(file);
            return text;
        }

        [Fact]
        public void RoadTest_ShowsItsMeasurements()
        {
            var text = Report(StoredTest(0), null);
            Assert.Contains("Vehicle Registration: AB12CDE", text);
            Assert.Contains("Road Brake Test", text);
            Assert.Contains("Stopping Distance: 12.4 m", text);
            Assert.Contains("Adj Brake Distance(20mph): 11.9 m", text);
            Assert.Contains("Vehicle Pulls: Left", text);
            Assert.Contains("J Smith", text);
        }

        [Fact]
        public void InclineTest_ShowsTheInclineLayout()
        {
            var text = Report(StoredTest(1), null);
            Assert.Contains("Incline Brake Test", text);
            Assert.Contains("Incline: 18 %", text);
            Assert.Contains("Ground Condition: Wet", text);
            // The incline layout leaves out the test speed.
            Assert.DoesNotContain("Test Speed", text);
        }

        [Fact]
        public void TwoTests_StandSideBySide()
        {
            var text = Report(StoredTest(0), StoredTest(2));
            Assert.Contains("Test Performed: 14-12-2026 10:15", text);
            Assert.Contains("Test Performed: 14-12-2026 11:30", text);
            Assert.Contains("Stopping Distance: 14.0 m", text);
            // Two road tests give the heading twice, once for each column.
            Assert.Equal(2, Regex.Matches(text, "Road Brake Test").Count);
        }

        [Fact]
        public void TwoTests_ShowEachLineOfTheAddress()
        {
            // Both settings are saved here and restored in finally, because the registry is shared
            // by every test.
            var saved = (CommonTools.GetRegistrySetting("showaddress", "false"), CommonTools.GetRegistrySetting("companyAddress"));
            CommonTools.SaveRegistrySetting("showaddress", "true");
            // The address is stored with CRLF; pdftotext gives each address line on a line of its
            // own, ending in LF.
            CommonTools.SaveRegistrySetting("companyAddress", "1 High Street\r\nLeeds");
            try
            {
                var text = Report(StoredTest(0), StoredTest(1));
                Assert.Contains("1 High Street\nLeeds\n", text);
            }
            finally
            {
                CommonTools.SaveRegistrySetting("showaddress", saved.Item1);
                CommonTools.SaveRegistrySetting("companyAddress", saved.Item2);
            }
        }
    }
}

/*
 * Checks whether a newer release exists and installs it. Check reads the server's XML version
 * document, compares it part by part with the running application's product version and optionally
 * asks the user to confirm. Update downloads the installer into the caller's directory, starts it
 * and ends the current process. OpenUpdater instead hands the three constructor values to a helper
 * executable in that same directory, started with elevation. Every step appends progress and
 * errors to a fixed log file, and any failure ends in a false result rather than an exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace Releases
{

    public class Release
    {
        /// <summary>
        /// Location of the XML version document. It is also passed as the first argument to the
        /// helper executable.
        /// </summary>
        private readonly string m_versionCheck;
        /// <summary>
        /// Address the installer is downloaded from. It is also passed as the second argument to
        /// the helper executable.
        /// </summary>
        private readonly string m_releaseSource;
        private const string FileName = "BCPrint_Setup.msi";
        /// <summary>
        /// Path whose directory is where the helper executable is looked up, the installer is saved
        /// and the installer is started.
        /// </summary>
        private readonly string m_caller;
        private readonly string m_appName;

        
        /// <summary>
        /// Leaves the three path fields null. MainApp is the only method that does not read them.
        /// </summary>
        public Release(string appName)
        {
            m_appName = appName;
        }

        public Release(string versionCheck, string releaseSource,string caller)
        {
            m_versionCheck = versionCheck;
            m_releaseSource = releaseSource;
            m_caller = caller;
        }

        public void OpenUpdater()
        {
            // DirectoryName is null for a root path, and Directory.Exists returns false for null,
            // so that case shows the message below.
            var wDir = new FileInfo(m_caller).DirectoryName;
            WriteLog("looking in : "+wDir);
            if (Directory.Exists(wDir))
            {
                if (!File.Exists(wDir + "\\CLUtils.exe"))
                    MessageBox.Show("Sorry, the update process is not available in this release..");
                else
                {
                    WriteLog("Startig : " + wDir + "\\\\CLUtils.exe");
                    // On success StartUpdater ends the process. On failure it returns false, which
                    // is ignored here, so the application keeps running.
                    StartUpdater(Path.Combine(wDir, "CLUtils.exe"));
                }
            }
            else
            {
                MessageBox.Show("Sorry, the update process is not available in this release.");
            }
        }

        /// <summary>
        /// Opens, appends to and closes the file on every call. Any error, such as a missing folder
        /// or a locked file, is only printed to the console, so logging never stops an update.
        /// </summary>
        private void WriteLog(string line)
        {
            try
            {
                using (var fileStream = File.Open("C:\\adw\\test.log", FileMode.Append))
                {
                    using (var fileWriter = new StreamWriter(fileStream))
                    {
                        fileWriter.WriteLine(line);
                        fileWriter.Flush();
                        fileWriter.Close();
                    }
                    fileStream.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Returns true only when the server version is newer and either ask is false or the user
        /// picks Yes. Network, XML or number-parsing failures are printed and yield false.
        /// </summary>
        public bool Check(bool ask=true)
        {
            var checkStatus = false;
            try
            {
                var version = ReadVersion();
                WriteLog(String.Format("server version : {0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Rev));
                if (IsNewVersion(version))
                {
                    if (ask)
                    {
                        var check = MessageBox.Show(@"A new version has been found. Do you want to update now?",
                        @"New release", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (check == DialogResult.Yes)
                        {
                            checkStatus = true;
                        }
                    }
                    else
                    {
                        checkStatus = true;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return checkStatus;
        }

        /// <summary>
        /// DownloadFile either returns true or throws. When the installer starts, the process ends
        /// inside StartAndKill before anything is returned here. Any thrown exception is caught and
        /// gives false.
        /// </summary>
        public bool Update()
        {
            var status = false;
            try
            {
                if (DownloadFile())
                {
                    status = StartAndKill();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return status;
        }

        /// <summary>
        /// Wraps the value in double quotes and escapes inner quotes with a backslash. For example,
        /// a"b becomes "a\"b" and null becomes "".
        /// </summary>
        public static string QuoteArgument(string value)
        {
            return "\"" + (value ?? "").Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// With shell execute, the runas verb asks Windows to start the helper elevated, so the
        /// user sees a consent prompt. If the user declines, Process.Start throws; that is logged
        /// and false is returned.
        /// </summary>
        private bool StartUpdater(string fileName)
        {
            try
            {
                var workingDir = new FileInfo(fileName).DirectoryName;
                if (workingDir != null)
                {

                    var info = new ProcessStartInfo()
                    {
                        UseShellExecute = true,
                        WorkingDirectory = workingDir,
                        FileName = fileName,
                        Verb = "runas",
                        Arguments = QuoteArgument(m_versionCheck) + " " + QuoteArgument(m_releaseSource) + " " + QuoteArgument(m_caller)
                    };

                    try
                    {
                        Process.Start(info);
                        Console.WriteLine(@"Successfully elevated!");
                        // Exit code 0 ends this process right after the helper starts, so the
                        // return below is never reached.
                        Environment.Exit(0);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        WriteLog(string.Format(@"Start Failed : {0}", ex));
                    }

                }
                else
                {
                    WriteLog(@"Working dir is null");
                }
                
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp);
                // Errors outside the start attempt, such as an invalid path given to FileInfo, are
                // rethrown to the caller.
                throw;
            }
            return false;
        }

        /// <summary>
        /// Starts the named executable from this application's base directory, then ends the
        /// current process. Start failures are logged and give false.
        /// </summary>
        public bool MainApp()
        {
            try
            {
                const string fileName = @"BCPrint.exe";
                var directoryName = AppDomain.CurrentDomain.BaseDirectory ?? "";
                if (directoryName != null)
                {
                    var info = new ProcessStartInfo()
                    {
                        UseShellExecute = true,
                        WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                        FileName = AppDomain.CurrentDomain.BaseDirectory + fileName
                    };

                    try
                    {
                        Process.Start(info);
                        Environment.Exit(0);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        WriteLog(string.Format(@"Start Failed : {0}", ex));
                    }

                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp);
                throw;
            }
            return false;
        }

        /// <summary>
        /// Shell execute lets Windows open the downloaded .msi with its associated installer. This
        /// process then exits immediately after the installer starts.
        /// </summary>
        private bool StartAndKill()
        {
            try
            {
                var workingDir = new FileInfo(m_caller).DirectoryName;

                var info = new ProcessStartInfo()
                {
                    UseShellExecute = true,
                    WorkingDirectory = workingDir,
                    FileName = workingDir + "\\"+FileName
                };

                try
                {
                    Process.Start(info);
                    Console.WriteLine(@"Successfully elevated!");
                    Environment.Exit(0);
                    return true;
                }
                catch (Exception ex)
                {
                    WriteLog(string.Format(@"Start and Kill failed : {0}", ex));
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp);
                throw;
            }
            return false;
        }




        /// <summary>
        /// WebClient.DownloadFile overwrites any existing installer of the same name in the
        /// caller's directory. Failures are logged, printed and rethrown, so Update's catch turns
        /// them into false.
        /// </summary>
        private bool DownloadFile()
        {
            try
            {
                var workingDir = new FileInfo(m_caller).DirectoryName;

                using (var client = new WebClient())
                {
                    client.DownloadFile(m_releaseSource, workingDir + "\\" + FileName);
                }

            }
            catch (Exception exp)
            {
                WriteLog(string.Format(@"Doanload file failed : {0}", exp));
                Console.WriteLine(exp);
                throw;
            }
            return true;
        }


        private bool IsNewVersion(CheckVersion ver)
        {
            var newVer = false;
            var appVersion = GetAssemblyFileVersion();
            WriteLog(String.Format("app file version : {0}.{1}.{2}.{3}", appVersion.Major, appVersion.Minor, appVersion.Build, appVersion.Rev));
            if (appVersion.Major != ver.Major)
                newVer = appVersion.Major < ver.Major;
            else if (appVersion.Minor != ver.Minor)
                newVer = appVersion.Minor < ver.Minor;
            else if (appVersion.Build != ver.Build)
                newVer = appVersion.Build < ver.Build;
            else if (appVersion.Rev < ver.Rev)
                newVer = true;

            WriteLog(String.Format("New Version : {0}", newVer));
            return newVer;
        }

        private CheckVersion ReadVersion()
        {
            try
            {
                var xmlDoc = new XmlDocument();
                // A document containing a DTD makes Load throw an XmlException, which is rethrown
                // and reaches Check's catch.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit };
                // The appended query string holds a fresh GUID, so every request uses a distinct
                // address.
                using (var reader = XmlReader.Create(m_versionCheck + "?" + Guid.NewGuid().ToString(), settings))
                {
                    xmlDoc.Load(reader);
                }

                var rootElement = xmlDoc.DocumentElement;
                int major = 0, minor = 0, build = 0, rev = 0;

                // Only direct children of the root element are read, and unknown names are
                // ignored. Missing parts stay 0, and the fourth part's element is named Revision.
                // Non-numeric text makes int.Parse throw.
                foreach (XmlNode node in rootElement.ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "Major":
                            major = int.Parse(node.InnerText);
                            break;
                        case "Minor":
                            minor = int.Parse(node.InnerText);
                            break;
                        case "Build":
                            build = int.Parse(node.InnerText);
                            break;
                        case "Revision":
                            rev = int.Parse(node.InnerText);
                            break;
                    }
                }
                return new CheckVersion(major, minor, build, rev);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        private CheckVersion GetAssemblyFileVersion()
        {
            var ver = Application.ProductVersion;
            var cols = ver.Split('.');
            return new CheckVersion(int.Parse(cols[0]), int.Parse(cols[1]), int.Parse(cols[2]), int.Parse(cols[3]));
        }
    }
}

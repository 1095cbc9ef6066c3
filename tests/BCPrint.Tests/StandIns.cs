using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using BCPrint.Comms;

namespace BCPrint.Tests
{
    internal static class Repo
    {
        public static string Root
        {
            get
            {
                var dir = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up one folder at a time. TrimEnd removes the trailing slash that
                // BaseDirectory carries, so that GetDirectoryName gives the parent rather than the
                // same folder.
                while (!File.Exists(Path.Combine(dir, "stubs", "BrakeCheck", "device.py")))
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                return dir;
            }
        }

        public static string Data(string name) => Path.Combine(Root, "tests", "data", name);

        public static int FreePort()
        {
            // Binding port 0 makes the system choose a free port; the listener is stopped so that
            // the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>The BrakeCheck stand-in (stubs/BrakeCheck/device.py) on a pseudo-terminal of its own.</summary>
    internal sealed class Device : IDisposable
    {
        /// <summary>
        /// Eight hex digits of a GUID give each Device its own port path.
        /// </summary>
        public readonly string Port = Path.Combine(Path.GetTempPath(), "ttyBC" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly Process m_process;

        public Device(string arguments = "")
        {
            m_process = Process.Start(new ProcessStartInfo("python3",
                $"\"{Path.Combine(Repo.Root, "stubs", "BrakeCheck", "device.py")}\" \"{Port}\" {arguments}")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // The first line says the link is made; the exchanges after it are drained.
            m_process.StandardOutput.ReadLine();
            Task.Run(() => m_process.StandardOutput.ReadToEnd());
        }

        /// <summary>Stops the stand-in, so that nothing answers on its port.</summary>
        public void Pause()
        {
            // SIGSTOP leaves the process and its port in place; Dispose's Kill still ends it.
            Process.Start("kill", "-STOP " + m_process.Id).WaitForExit();
        }

        /// <summary>The stand-in's clock, read over the serial link.</summary>
        public string Clock()
        {
            // Opens a link of its own on the port, so the clock can be read after the form has
            // closed its link.
            using (var link = new BrakeCheck(null))
            {
                link.OpenOnPort(Port);
                return link.TlpCommand("cR" + Environment.NewLine, 1050);
            }
        }

        public void Dispose()
        {
            m_process.Kill();
            m_process.WaitForExit();
            // Removes the port path.
            File.Delete(Port);
        }
    }

    /// <summary>A local HTTP server (python3 -m http.server) serving a folder of its own.</summary>
    internal sealed class WebServer : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "web" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        private readonly Process m_process;

        public WebServer()
        {
            Directory.CreateDirectory(Folder);
            var port = Repo.FreePort();
            Url = $"http://127.0.0.1:{port}/";
            m_process = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory \"{Folder}\"")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            // Reading both streams asynchronously keeps the server from blocking on full pipes.
            m_process.BeginErrorReadLine();
            m_process.BeginOutputReadLine();
            // Tries up to 100 connections, 100 ms apart (about 10 s), and returns at the first one
            // that succeeds. After 100 failures it returns without an error.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            m_process.Kill();
            m_process.WaitForExit();
            // The delete is recursive, so files that tests wrote into the folder go with it.
            Directory.Delete(Folder, true);
        }
    }
}

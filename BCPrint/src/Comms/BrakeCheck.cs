using System;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace BCPrint.Comms
{
    /// <summary>
    /// Serial link to a BrakeCheck unit. Each command is one line ending CRLF and the unit answers
    /// it with one line ending CRLF.
    /// </summary>
    public class BrakeCheck : IDisposable
    {
        private readonly Form m_owner;
        private readonly object m_lock = new object();
        private SerialPort m_port;
        private Thread m_reader;
        private StringBuilder m_message;

        public BrakeCheck(Form owner)
        {
            m_owner = owner;
        }

        /// <summary>What the port has received since the last command; null until something arrives.</summary>
        public string GetCurrentMessage
        {
            get
            {
                lock (m_lock)
                    return m_message?.ToString();
            }
        }

        public bool OpenOnPort(string port)
        {
            try
            {
                m_port = new SerialPort(port, 9600, Parity.None, 8, StopBits.One) { ReadTimeout = 100 };
                m_port.Open();
                m_reader = new Thread(ReadPort) { IsBackground = true };
                m_reader.Start();
                return true;
            }
            catch (Exception)
            {
                m_port?.Dispose();
                m_port = null;
                return false;
            }
        }

        /// <summary>The model and firmware that the unit reports, or null when nothing answers.</summary>
        public string Detect()
        {
            var model = TlpCommand("pv" + Environment.NewLine, 1050);
            return string.IsNullOrEmpty(model) ? null : model;
        }

        /// <summary>
        /// Sends the command and waits until a whole reply line has arrived or the timeout has
        /// passed. Returns the reply line without its line end, what part of it came, or null.
        /// </summary>
        public string TlpCommand(string command, int timeoutMs)
        {
            lock (m_lock)
                m_message = null;
            m_port.Write(command);

            var deadline = DateTime.Now.AddMilliseconds(timeoutMs);
            while (true)
            {
                var message = GetCurrentMessage;
                // Blank lines before the reply are passed over.
                var reply = message?.TrimStart('\r', '\n');
                var end = reply?.IndexOf("\r\n", StringComparison.Ordinal) ?? -1;
                if (end >= 0)
                    return reply.Substring(0, end);
                if (DateTime.Now >= deadline)
                    return message;
                Thread.Sleep(10);
            }
        }

        private void ReadPort()
        {
            var buffer = new byte[256];
            var port = m_port;
            while (port.IsOpen)
            {
                try
                {
                    var count = port.Read(buffer, 0, buffer.Length);
                    lock (m_lock)
                        (m_message ?? (m_message = new StringBuilder())).Append(Encoding.ASCII.GetString(buffer, 0, count));
                }
                catch (TimeoutException)
                {
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        public void Dispose()
        {
            if (m_port == null) return;
            m_port.Close();
            m_reader?.Join(1000);
            m_port.Dispose();
            m_port = null;
        }
    }
}

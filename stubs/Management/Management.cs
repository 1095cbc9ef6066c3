// Stand-in for System.Management (WMI), which Mono does not implement: the event watcher raises
// EventArrived when the set of serial ports on this machine changes; the searcher throws
// ManagementException, as there is no WMI here.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

        /// <summary>
        /// Always empty in this stub, so any name throws KeyNotFoundException; real WMI objects
        /// return the property value.
        /// </summary>
        public object this[string propertyName] => m_properties[propertyName];
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string m_query;

        public ManagementObjectSearcher(string queryString)
        {
            m_query = queryString;
        }

        public IEnumerable<ManagementBaseObject> Get()
        {
            // Throws for every query; the real searcher runs the query against WMI.
            throw new ManagementException("WMI is not available on this machine: " + m_query);
        }

        public void Dispose()
        {
        }
    }

    public class WqlEventQuery
    {
        public WqlEventQuery(string queryOrEventClassName)
        {
            QueryString = queryOrEventClassName;
        }

        public string QueryString { get; }
    }

    public class EventArrivedEventArgs : EventArgs
    {
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class ManagementEventWatcher
    {
        private readonly object m_lock = new object();
        private Thread m_thread;
        private bool m_running;

        public ManagementEventWatcher(WqlEventQuery query)
        {
            Query = query;
        }

        public WqlEventQuery Query { get; }

        public event EventArrivedEventHandler EventArrived;

        /// <summary>
        /// Ignores the query and polls serial port names each second; the real watcher raises the
        /// events that match the query.
        /// </summary>
        public void Start()
        {
            lock (m_lock)
            {
                m_running = true;
                if (m_thread != null) return;
                m_thread = new Thread(Watch) { IsBackground = true };
                m_thread.Start();
            }
        }

        public void Stop()
        {
            lock (m_lock) m_running = false;
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>Compares the serial ports once a second and raises EventArrived on each change.</summary>
        private void Watch()
        {
            var known = new HashSet<string>(SerialPort.GetPortNames());
            while (true)
            {
                Thread.Sleep(1000);
                lock (m_lock)
                {
                    if (!m_running)
                    {
                        m_thread = null;
                        return;
                    }
                }
                var now = new HashSet<string>(SerialPort.GetPortNames());
                if (now.SetEquals(known)) continue;
                known = now;
                EventArrived?.Invoke(this, new EventArrivedEventArgs());
            }
        }
    }
}

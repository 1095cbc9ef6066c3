/*
 * Listens for WMI Win32_DeviceChangeEvent notifications and passes each one to ActionChangedEvent
 * subscribers as a fixed message string. The constructor starts the watcher. If that fails with a
 * ManagementException, it shows a message box instead of throwing. HandleEvent waits one second,
 * notifies subscribers, then restarts the watcher. Exit and Dispose both unhook, stop and release
 * the watcher.
 */
using System;
using System.Management;
using System.Windows.Forms;

namespace BCPrint.Common
{
    public class ComPortWatcher : IDisposable
    {

        public delegate void ActionChanged(string str);

        private ManagementEventWatcher m_watcher;

        public event ActionChanged ActionChangedEvent;

        public ComPortWatcher()
        {
            try
            {
                StartWatching();

            }
            catch (ManagementException mex)
            {
                MessageBox.Show("An error occurred while trying to receive an event: " + mex.Message);
            }
        }

        /// <summary>
        /// The finalizer passes false, so the watcher is left alone, since it may already have been
        /// finalized.
        /// </summary>
        ~ComPortWatcher()
        {
            this.Dispose(false);
        }

        public void Exit()
        {
            if (m_watcher != null)
            {
                m_watcher.EventArrived -= new EventArrivedEventHandler(HandleEvent);
                m_watcher.Stop();
                m_watcher.Dispose();
            }
            m_watcher = null;
        }

        /// <summary>
        /// The first call creates the watcher and attaches HandleEvent. Later calls stop the
        /// existing watcher and start it again, so the handler is never attached twice.
        /// </summary>
        void StartWatching()
        {
            if (m_watcher == null)
            {
                WqlEventQuery q;
                q = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent");

                m_watcher = new ManagementEventWatcher(q);

                m_watcher.EventArrived +=new EventArrivedEventHandler(HandleEvent);
            }
            else
            {
                m_watcher.Stop();
            }
            m_watcher.Start();
        }

        private void HandleEvent(object sender, EventArrivedEventArgs e)
        {
            Console.WriteLine("Win32_DeviceChangeEvent event occurred.");
            // Blocks the WMI callback thread for one second before subscribers run.
            System.Threading.Thread.Sleep(1000);
            // Nothing is raised when there are no subscribers.
            ActionChangedEvent?.Invoke("Win32_DeviceChangeEvent event occurred.");
            // Restarts the same watcher with Stop then Start, without adding HandleEvent again, so
            // each event still arrives once; a watcher stopped by Exit or Dispose stays stopped.
            if (m_watcher != null)
                StartWatching();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Exit does the same steps, so whichever runs second finds m_watcher null and does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_watcher != null)
                {
                    m_watcher.EventArrived -= new EventArrivedEventHandler(HandleEvent);
                    m_watcher.Stop();
                    m_watcher.Dispose();
                }
                m_watcher = null;
            }
        }


    }
}

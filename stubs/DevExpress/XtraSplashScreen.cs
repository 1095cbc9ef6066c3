// Stand-in for DevExpress.XtraSplashScreen and DevExpress.XtraWaitForm (DevExpress is not served
// here): the manager shows, captions and closes an instance of the wait-form type it is given.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    public class WaitForm : Form
    {
        public virtual void SetCaption(string caption)
        {
            Text = caption;
        }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreenManager
    {
        private readonly Form m_parent;
        private readonly Type m_waitFormType;
        private XtraWaitForm.WaitForm m_waitForm;

        public SplashScreenManager(Form parentForm, Type waitFormType, bool useFadeIn, bool useFadeOut)
        {
            m_parent = parentForm;
            m_waitFormType = waitFormType;
        }

        public int ClosingDelay { get; set; }

        public bool IsSplashFormVisible => m_waitForm != null && m_waitForm.Visible;

        public void ShowWaitForm()
        {
            // The stub creates and shows the wait form on the caller's thread, while DevExpress
            // runs it on a thread of its own. Here, while the caller is busy, the form repaints
            // only through these Refresh calls.
            m_waitForm = (XtraWaitForm.WaitForm)Activator.CreateInstance(m_waitFormType);
            m_waitForm.Show(m_parent);
            m_waitForm.Refresh();
        }

        public void SetWaitFormCaption(string caption)
        {
            m_waitForm?.SetCaption(caption);
            m_waitForm?.Refresh();
        }

        public void CloseWaitForm()
        {
            m_waitForm?.Close();
            m_waitForm?.Dispose();
            m_waitForm = null;
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace BCPrint
{
    /// <summary>The wait form that frmDateSet's splash screen manager shows over the dialog.</summary>
    public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm
    {
        /// <summary>Bounds of the form to cover, set by the caller before the wait form is shown.</summary>
        public static Rectangle ParentBounds { get; set; }

        private readonly Label lblCaption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public WaitForm1()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(240, 60);
            Controls.Add(lblCaption);
            Location = new Point(ParentBounds.Left + (ParentBounds.Width - Width) / 2,
                ParentBounds.Top + (ParentBounds.Height - Height) / 2);
        }

        public override void SetCaption(string caption)
        {
            lblCaption.Text = caption;
        }
    }
}

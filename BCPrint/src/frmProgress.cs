/*
 * Shows scan progress in a dialog. When given an owner form, it centers itself over that form and
 * listens to the owner's ResultRead event, updating the label and progress bar as each result
 * arrives. Cancel raises CancelOperation and hides the dialog.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
namespace BCPrint
{
	public partial class frmProgress
		: DevExpress.XtraEditors.XtraForm
	{

		/// <summary>
		/// When null, Load skips both the event subscription and the centering.
		/// </summary>
		private readonly frmMain m_owner = null;

		public int Counter = 0;

		private System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProgress));

		public delegate void cancelDelegate(Object s);
		public event cancelDelegate CancelOperation;
		public frmProgress(frmMain owner)
		{
			m_owner = owner;
			InitializeComponent();
			lblResults.Text = resources.GetString("lblResults.Text");
			btnCancel.Text = resources.GetString("btnCancel.Text");
		}


		private void frmProgress_Load(Object eventSender, EventArgs eventArgs)
		{
			if (m_owner != null)
			{

				m_owner.ResultRead += ReadResult;

				StartPosition = FormStartPosition.Manual;
				Left = m_owner.Left + m_owner.Width / 2 - Width / 2;
				Top = m_owner.Top + m_owner.Height / 2 - Height / 2;
			}
			progressBar1.Properties.Step = 1;
			// Sets the value of each increment
			progressBar1.Properties.Minimum = 0; // Sets the minimum value

			Counter = 0;

		}

		private void btnCancel_Click(Object eventSender, EventArgs eventArgs)
		{

			if (CancelOperation != null)
			{
				CancelOperation(eventSender);
			}

			this.Hide();
		}

		public void ReadResult(object sender, string e)
		{
			try
			{
				// The sender carries the current result number; a non-int sender throws and is
				// swallowed by the empty catch.
				Counter = (int) sender;
				if (e == null)
				{
					e = "0";
				}
				int count = 0;
				int.TryParse(e, out count);
				// A known total between 1 and 97 sets the bar's maximum, e.g. e="40" with Counter
				// 10 shows 10 of 40. Anything else falls back to a fixed maximum of 99.
				if (count > 0 && count < 98 && Counter <= progressBar1.Properties.Maximum)
				{
					lblResults.Text = resources.GetString("resultsFoundOfCount.String").Replace("{Counter}", Counter.ToString())
						.Replace("{count}", count.ToString());
					progressBar1.Properties.Maximum = count;
					progressBar1.EditValue = Counter;
					progressBar1.Refresh();

					if (progressBar1.Properties.Maximum == Counter)
					{
						lblResults.Text = resources.GetString("finishingProcess.String");
					}
				}
				else
				{
					lblResults.Text = resources.GetString("resultsFound.String").Replace("{Counter}", Counter.ToString());
					progressBar1.Properties.Maximum = 99;
					progressBar1.EditValue = Counter;
				}

				this.Refresh();
				// Processes pending window messages, such as a Cancel click, before returning.
				System.Windows.Forms.Application.DoEvents();
			}
			catch
			{
			}
		}
	}
}

/*
 * Runs the main window. On load it lists the serial ports and refills that list whenever
 * ComPortWatcher reports a change, passing the work back to the UI thread. Reading asks the unit
 * for a count with "tc", then reads each test with "tr" and its number, splits each reply on '|'
 * and keeps the fields in m_tests, in step with the rows of lstTests. Preview passes one or two of
 * those field lists to PreviewForm. Date & Time hands frmDateSet only the port text and an empty
 * unitFullInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BCPrint.Common;
using BCPrint.Comms;
using Releases;

namespace BCPrint
{
	/// <summary>
	/// The main window: choose the unit's port, read its stored tests, preview the report of one
	/// or two of them, and set the unit's date and time.
	/// </summary>
	public partial class frmMain : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Listeners get the number of tests read so far as a boxed int in sender, and the total as
		/// text in e.
		/// </summary>
		public delegate void resultReadDelegate(object sender, string e);
		/// <summary>Raised after each test read: sender is the number read so far, e the total.</summary>
		public event resultReadDelegate ResultRead;

		/// <summary>
		/// Entry i holds the '|' fields of the test shown in row i of lstTests, and
		/// btnPreview_Click depends on that order.
		/// </summary>
		private readonly List<ArrayList> m_tests = new List<ArrayList>();
		private ComPortWatcher m_watcher;
		/// <summary>
		/// The progress form's cancel event sets this flag, and the read loop checks it before each
		/// test.
		/// </summary>
		private bool m_cancelled;

		private ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));

		public frmMain()
		{
			InitializeComponent();
			Text = resources.GetString("title.Text");
			lblPort.Text = resources.GetString("lblPort.Text");
			btnRead.Text = resources.GetString("btnRead.Text");
			btnPreview.Text = resources.GetString("btnPreview.Text");
			btnDateTime.Text = resources.GetString("btnDateTime.Text");
		}

		private void frmMain_Load(object sender, EventArgs e)
		{
			FillPorts();
			m_watcher = new ComPortWatcher();
			// The watcher reports on its own thread.
			m_watcher.ActionChangedEvent += s =>
			{
				// BeginInvoke needs a window handle, so nothing is posted before the handle exists
				// or after the form is disposed.
				if (IsHandleCreated && !IsDisposed) BeginInvoke(new Action(FillPorts));
			};

			var release = new Release(CommonTools.GetRegistrySetting("VersionCheck"), CommonTools.GetRegistrySetting("ReleaseSource"), Application.ExecutablePath);
			if (release.Check())
				release.OpenUpdater();
		}

		private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			m_watcher?.Dispose();
		}

		/// <summary>Lists the ports again, keeping a port that was chosen or typed.</summary>
		private void FillPorts()
		{
			// The text is saved before the items are cleared and put back afterwards, so a chosen
			// or typed port survives the refresh. With no earlier text the first listed port is
			// chosen, and with no ports none is.
			var port = cboPort.Text;
			cboPort.Properties.Items.Clear();
			cboPort.Properties.Items.AddRange(new ComPortTools().GetPorts());
			if (!string.IsNullOrEmpty(port))
				cboPort.Text = port;
			else if (cboPort.Properties.Items.Count > 0)
				cboPort.SelectedIndex = 0;
		}

		private void btnRead_Click(object sender, EventArgs e)
		{
			var port = cboPort.Text;
			// The using block disposes the link on every return path, which closes the port and
			// waits up to a second for the reader thread.
			using (var lCom = new BrakeCheck(this))
			{
				if (!lCom.OpenOnPort(port))
				{
					CommonTools.ShowMessageExclamation(this, resources.GetString("couldNotOpenPort.Message").Replace("{port}", port), Text);
					return;
				}
				if (lCom.Detect() == null)
				{
					CommonTools.ShowMessageExclamation(this, resources.GetString("noDevice.Message"), Text);
					return;
				}

				// If the reply is null or not a number, TryParse leaves total at 0. The loop then
				// never runs and the list stays empty. A reply of "12" reads tests "tr1" through
				// "tr12".
				int.TryParse(lCom.TlpCommand("tc" + Environment.NewLine, 1050), out var total);
				m_tests.Clear();
				lstTests.Items.Clear();
				m_cancelled = false;
				using (var progress = new frmProgress(this))
				{
					progress.CancelOperation += s => m_cancelled = true;
					progress.Show(this);
					// Tests are numbered from 1. The loop stops at the total, at a cancel, or at
					// the first empty reply.
					for (var n = 1; n <= total && !m_cancelled; n++)
					{
						var reply = lCom.TlpCommand("tr" + n + Environment.NewLine, 1050);
						if (string.IsNullOrEmpty(reply))
							break;
						// A reply of "a|b|c" gives three fields, and its list row reads "a - b".
						var test = new ArrayList(reply.Split('|'));
						m_tests.Add(test);
						lstTests.Items.Add(test[0] + " - " + test[1]);
						ResultRead?.Invoke(n, total.ToString());
					}
					// The progress form's handler is detached before that form is disposed, so
					// later reads do not call into it. If it was never attached, this does
					// nothing.
					ResultRead -= progress.ReadResult;
				}
			}
		}

		private void btnPreview_Click(object sender, EventArgs e)
		{
			var chosen = lstTests.SelectedIndices.Cast<int>().Select(i => m_tests[i]).ToList();
			// Only one or two chosen tests are accepted. None, or three or more, shows the message
			// instead.
			if (chosen.Count < 1 || chosen.Count > 2)
			{
				CommonTools.ShowMessageExclamation(this, resources.GetString("chooseTests.Message"), Text);
				return;
			}
			// A null second test makes PreviewForm draw the single-test report.
			using (var preview = new PreviewForm(chosen[0], chosen.Count > 1 ? chosen[1] : null))
				preview.ShowDialog(this);
		}

		private void btnDateTime_Click(object sender, EventArgs e)
		{
			// The new unitFullInfo has a null Timezone, which means the zone is not known.
			using (var dateSet = new frmDateSet(new CommonLib.unitFullInfo(), cboPort.Text))
				dateSet.ShowDialog(this);
		}
	}
}

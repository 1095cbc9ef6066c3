/*
 * Reads a unit's clock over a serial port, shows it next to the current internet time, and can
 * write the internet time back to the unit. Load enables the Set button only when a port is given,
 * fills the time-zone combo through LoadControls, then clicks Refresh. Refresh and Set each open
 * their own BrakeCheck on m_comPort, run Detect, and end in GetDate, which fills both read-only
 * boxes. Set also confirms with the user, authorises, sends the new time and waits for the unit's
 * reply. SetupTimeZones must fill gTimezones before LoadControls or GetTimeOffset read it, because
 * both index the table by combo position.
 */
using BCPrint.Comms;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using UpgradeHelpers.Helpers;

namespace BCPrint
{
	public partial class frmDateSet : DevExpress.XtraEditors.XtraForm
	{

		/// <summary>
		/// Holds 86 rows of code, signed offset and description. The offset is stored as "+HHMM "
		/// with a trailing space, and zero rows also have a leading space, so readers Trim it. It
		/// stays empty until SetupTimeZones runs, and row order is the combo's item order.
		/// </summary>
		private string[,] gTimezones = new string[86, 3];
		private readonly string m_comPort;
		private readonly CommonLib.unitFullInfo m_info;
		/// <summary>
		/// Static, so every instance of the form shares one clsTEA. The getter creates it on first
		/// use, and assigning null makes the next get build a new one.
		/// </summary>
		private static clsTEA CAuthEncrypt;
		internal static clsTEA AuthEncrypt
		{
			get
			{
				if (CAuthEncrypt == null)
				{
					CAuthEncrypt = new clsTEA();
				}
				return CAuthEncrypt;
			}
			set
			{
				CAuthEncrypt = value;
			}
		}

		/// <summary>
		/// Supplies the localized texts. The constructor uses it to overwrite the captions set by
		/// InitializeComponent.
		/// </summary>
		ComponentResourceManager resources = new ComponentResourceManager(typeof(frmDateSet));

		/// <summary>
		/// Stores the unit info and port number in readonly fields, then applies the localized
		/// captions. The right edge is recorded only after btnSetTime's caption has been replaced.
		/// </summary>
		public frmDateSet(CommonLib.unitFullInfo info, string comPortNo)
		{
			InitializeComponent();
			m_info = info;
			m_comPort = comPortNo;

			lblTZ.Text = resources.GetString("lblTZ.Text");
			groupControl1.Text = resources.GetString("groupControl1.Text");
			labelControl1.Text = resources.GetString("labelControl1.Text");
			labelControl2.Text = resources.GetString("labelControl2.Text");
			btnSetTime.Text = resources.GetString("btnSetTime.Text");
			btnClose.Text = resources.GetString("btnClose.Text");
			Text = resources.GetString("title.Text");

			this.btnSetTimeFixedRight = this.btnSetTime.Right;
		}
		private int btnSetTimeFixedRight;

		//When btnSetTime changes its size : keep its right edge in place
		private void btnSetTime_SizeChanged(object sender, EventArgs e)
		{
			// btnSetTime has AutoSize on, so longer caption text widens it; moving Left keeps the
			// right edge fixed and makes it grow leftwards.
			// Resizes made before the constructor records the right edge leave the button in place.
			if (this.btnSetTimeFixedRight == 0) return;
			// With the designer's right edge of 345 (228 + 117), a caption that widens the button
			// to 130 moves Left to 215.
			btnSetTime.Left = this.btnSetTimeFixedRight - this.btnSetTime.Width;
		}
		/// <summary>
		/// Returns the same unit-info object that was passed to the constructor.
		/// </summary>
		public CommonLib.unitFullInfo info
		{
			get
			{
				return m_info;
			}
		}

		/// <summary>
		/// Rebuilds the combo from the table and picks its selection. A row matches when
		/// m_info.Timezone contains both its trimmed code and its trimmed offset. For example, "BST
		/// +0100" matches row 48 but not row 62 (BST, -0300). Later matches overwrite earlier ones,
		/// so the last matching row wins.
		/// </summary>
		private void LoadControls()
		{
			SetupTimeZones();
			cboTimeZones.Properties.Items.Clear();

			// GetUpperBound(0) returns 85, an inclusive bound, which is why the loop uses <=.
			int TZArraySize = gTimezones.GetUpperBound(0);
			int SelectedIndex = -1;
			for (int i = gTimezones.GetLowerBound(0); i <= TZArraySize; i++)
			{
				if (m_info.Timezone != null && m_info.Timezone.Contains(gTimezones[i, 0].Trim()) && m_info.Timezone.Contains(gTimezones[i, 1].Trim()))
				{
					SelectedIndex = i;
				}
				// Row 54 becomes " 0000  (GMT) Greenwich Mean", because the offset keeps its
				// padding spaces. Inserting at i into the cleared list appends, so item i always
				// matches table row i.
				cboTimeZones.Properties.Items.Insert(i, gTimezones[i, 1] + " (" + gTimezones[i, 0] + ") " + gTimezones[i, 2]);
			}

			if (SelectedIndex < 0)
			{
				// Runs only when no row matched or Timezone is null. It reads the saved "Timezone"
				// setting, with a default of "54", which selects table row 54 (GMT). A non-numeric
				// stored value makes Double.Parse throw a FormatException.
				SelectedIndex = Convert.ToInt32(Double.Parse(InteractionHelper.GetSettingRegistryKey(AssemblyHelper.GetTitle(System.Reflection.Assembly.GetExecutingAssembly()), "Settings", "Timezone", "54")));
			}
			cboTimeZones.SelectedIndex = SelectedIndex;

		}

		/// <summary>
		/// Fills the table from +1300 down to -1200. Several codes repeat with different offsets
		/// (BST at 48 and 62, GST at 11 and 64, NST at 27 and 66). This is why LoadControls needs
		/// both the code and the offset to match.
		/// </summary>
		private void SetupTimeZones()
		{

			gTimezones[0, 0] = "NZDT";
			gTimezones[0, 1] = "+1300 ";
			gTimezones[0, 2] = "New Zealand Daylight";

			gTimezones[1, 0] = "IDLE";
			gTimezones[1, 1] = "+1200 ";
			gTimezones[1, 2] = "International Date Line East";

			gTimezones[2, 0] = "NZST";
			gTimezones[2, 1] = "+1200 ";
			gTimezones[2, 2] = "New Zealand Standard";

			gTimezones[3, 0] = "NZT";
			gTimezones[3, 1] = "+1200 ";
			gTimezones[3, 2] = "New Zealand";

			gTimezones[4, 0] = "AEDT";
			gTimezones[4, 1] = "+1100 ";
			gTimezones[4, 2] = "Australian East Daylight";

			gTimezones[5, 0] = "NZ";
			gTimezones[5, 1] = "+1100 ";
			gTimezones[5, 2] = "";

			gTimezones[6, 0] = "UZ10";
			gTimezones[6, 1] = "+1100 ";
			gTimezones[6, 2] = "";

			gTimezones[7, 0] = "ACDT";
			gTimezones[7, 1] = "+1030 ";
			gTimezones[7, 2] = "Australian Central Daylight";

			gTimezones[8, 0] = "CADT";
			gTimezones[8, 1] = "+1030 ";
			gTimezones[8, 2] = "Central Australian Daylight";

			gTimezones[9, 0] = "AEST";
			gTimezones[9, 1] = "+1000 ";
			gTimezones[9, 2] = "Australian East Standard";

			gTimezones[10, 0] = "EAST";
			gTimezones[10, 1] = "+1000 ";
			gTimezones[10, 2] = "Eastern Australian Standard";

			gTimezones[11, 0] = "GST";
			gTimezones[11, 1] = "+1000 ";
			gTimezones[11, 2] = "Guam Standard";

			gTimezones[12, 0] = "SAD";
			gTimezones[12, 1] = "+1000 ";
			gTimezones[12, 2] = "";

			gTimezones[13, 0] = "SDT";
			gTimezones[13, 1] = "+1000 ";
			gTimezones[13, 2] = "";

			gTimezones[14, 0] = "ACST";
			gTimezones[14, 1] = "+0930 ";
			gTimezones[14, 2] = "Australian Central Standard";

			gTimezones[15, 0] = "CAST";
			gTimezones[15, 1] = "+0930 ";
			gTimezones[15, 2] = "Central Australian Standard";

			gTimezones[16, 0] = "AWDT";
			gTimezones[16, 1] = "+0900 ";
			gTimezones[16, 2] = "Australian West Daylight";

			gTimezones[17, 0] = "JST";
			gTimezones[17, 1] = "+0900 ";
			gTimezones[17, 2] = "Japan Standard";

			gTimezones[18, 0] = "ROK";
			gTimezones[18, 1] = "+0900 ";
			gTimezones[18, 2] = "Republic of Korea";

			gTimezones[19, 0] = "SAST";
			gTimezones[19, 1] = "+0900 ";
			gTimezones[19, 2] = "";

			gTimezones[20, 0] = "SAT";
			gTimezones[20, 1] = "+0900 ";
			gTimezones[20, 2] = "";

			gTimezones[21, 0] = "AWST";
			gTimezones[21, 1] = "+0800 ";
			gTimezones[21, 2] = "Australian West Standard";

			gTimezones[22, 0] = "CCT";
			gTimezones[22, 1] = "+0800 ";
			gTimezones[22, 2] = "China Coast";

			gTimezones[23, 0] = "MT";
			gTimezones[23, 1] = "+0800 ";
			gTimezones[23, 2] = "";

			gTimezones[24, 0] = "WST";
			gTimezones[24, 1] = "+0800 ";
			gTimezones[24, 2] = "West Australian Standard";

			gTimezones[25, 0] = "JT";
			gTimezones[25, 1] = "+0700 ";
			gTimezones[25, 2] = "";

			gTimezones[26, 0] = "USZ6";
			gTimezones[26, 1] = "+0700 ";
			gTimezones[26, 2] = "";

			gTimezones[27, 0] = "NST";
			gTimezones[27, 1] = "+0630 ";
			gTimezones[27, 2] = "North Sumatra";

			gTimezones[28, 0] = "USZ5";
			gTimezones[28, 1] = "+0600 ";
			gTimezones[28, 2] = "";

			gTimezones[29, 0] = "ZP6";
			gTimezones[29, 1] = "+0600 ";
			gTimezones[29, 2] = "USSR Zone 5";

			gTimezones[30, 0] = "NEP";
			gTimezones[30, 1] = "+0545 ";
			gTimezones[30, 2] = "Nepal Standard";

			gTimezones[31, 0] = "IST";
			gTimezones[31, 1] = "+0530 ";
			gTimezones[31, 2] = "Indian Standard";

			gTimezones[32, 0] = "USZ4";
			gTimezones[32, 1] = "+0500 ";
			gTimezones[32, 2] = "";

			gTimezones[33, 0] = "ZP5";
			gTimezones[33, 1] = "+0500 ";
			gTimezones[33, 2] = "USSR Zone 4";

			gTimezones[34, 0] = "USZ3";
			gTimezones[34, 1] = "+0400 ";
			gTimezones[34, 2] = "";

			gTimezones[35, 0] = "ZP4";
			gTimezones[35, 1] = "+0400 ";
			gTimezones[35, 2] = "USSR Zone 3";

			gTimezones[36, 0] = "IT";
			gTimezones[36, 1] = "+0330 ";
			gTimezones[36, 2] = "Iran";

			gTimezones[37, 0] = "BAT";
			gTimezones[37, 1] = "+0300 ";
			gTimezones[37, 2] = "";

			gTimezones[38, 0] = "BT";
			gTimezones[38, 1] = "+0300 ";
			gTimezones[38, 2] = "Baghdad";

			gTimezones[39, 0] = "EED";
			gTimezones[39, 1] = "+0300 ";
			gTimezones[39, 2] = "";

			gTimezones[40, 0] = "EEST";
			gTimezones[40, 1] = "+0300 ";
			gTimezones[40, 2] = "Eastern Europe Summer";

			gTimezones[41, 0] = "BDST";
			gTimezones[41, 1] = "+0200 ";
			gTimezones[41, 2] = "";

			gTimezones[42, 0] = "CED";
			gTimezones[42, 1] = "+0200 ";
			gTimezones[42, 2] = "";

			gTimezones[43, 0] = "EET";
			gTimezones[43, 1] = "+0200 ";
			gTimezones[43, 2] = "Eastern Europe";

			gTimezones[44, 0] = "FST";
			gTimezones[44, 1] = "+0200 ";
			gTimezones[44, 2] = "French Summer";

			gTimezones[45, 0] = "MED";
			gTimezones[45, 1] = "+0200 ";
			gTimezones[45, 2] = "";

			gTimezones[46, 0] = "MEST";
			gTimezones[46, 1] = "+0200 ";
			gTimezones[46, 2] = "Middle European Summer";

			gTimezones[47, 0] = "SST";
			gTimezones[47, 1] = "+0200 ";
			gTimezones[47, 2] = "Swedish Summer";

			gTimezones[48, 0] = "BST";
			gTimezones[48, 1] = "+0100 ";
			gTimezones[48, 2] = "British Summer";

			gTimezones[49, 0] = "CET";
			gTimezones[49, 1] = "+0100 ";
			gTimezones[49, 2] = "Central European";

			gTimezones[50, 0] = "FWT";
			gTimezones[50, 1] = "+0100 ";
			gTimezones[50, 2] = "French Winter";

			gTimezones[51, 0] = "MET";
			gTimezones[51, 1] = "+0100 ";
			gTimezones[51, 2] = "Middle European";

			gTimezones[52, 0] = "MEWT";
			gTimezones[52, 1] = "+0100 ";
			gTimezones[52, 2] = "Middle European Winter";

			gTimezones[53, 0] = "SWT";
			gTimezones[53, 1] = "+0100 ";
			gTimezones[53, 2] = "Swedish Winter";

			gTimezones[54, 0] = "GMT";
			gTimezones[54, 1] = " 0000 ";
			gTimezones[54, 2] = "Greenwich Mean";

			gTimezones[55, 0] = "UT";
			gTimezones[55, 1] = " 0000 ";
			gTimezones[55, 2] = "Universal Coordinated";

			gTimezones[56, 0] = "UTC";
			gTimezones[56, 1] = " 0000 ";
			gTimezones[56, 2] = "Universal Coordinated";

			gTimezones[57, 0] = "WET";
			gTimezones[57, 1] = " 0000 ";
			gTimezones[57, 2] = "West European";

			gTimezones[58, 0] = "WAT";
			gTimezones[58, 1] = "-0100 ";
			gTimezones[58, 2] = "West Africa";

			gTimezones[59, 0] = "AT";
			gTimezones[59, 1] = "-0200 ";
			gTimezones[59, 2] = "Azores";

			gTimezones[60, 0] = "NDT";
			gTimezones[60, 1] = "-0230 ";
			gTimezones[60, 2] = "Newfoundland Daylight";

			gTimezones[61, 0] = "ADT";
			gTimezones[61, 1] = "-0300 ";
			gTimezones[61, 2] = "(US) Atlantic Daylight";

			gTimezones[62, 0] = "BST";
			gTimezones[62, 1] = "-0300 ";
			gTimezones[62, 2] = "Brazil Standard";

			gTimezones[63, 0] = "BZT2";
			gTimezones[63, 1] = "-0300 ";
			gTimezones[63, 2] = "";

			gTimezones[64, 0] = "GST";
			gTimezones[64, 1] = "-0300 ";
			gTimezones[64, 2] = "Greenland Standard";

			gTimezones[65, 0] = "NFT";
			gTimezones[65, 1] = "-0330 ";
			gTimezones[65, 2] = "Newfoundland";

			gTimezones[66, 0] = "NST";
			gTimezones[66, 1] = "-0330 ";
			gTimezones[66, 2] = "Newfoundland Standard";

			gTimezones[67, 0] = "AST";
			gTimezones[67, 1] = "-0400 ";
			gTimezones[67, 2] = "(US) Atlantic Standard";

			gTimezones[68, 0] = "EDT";
			gTimezones[68, 1] = "-0400 ";
			gTimezones[68, 2] = "(US) Eastern Daylight";

			gTimezones[69, 0] = "CDT";
			gTimezones[69, 1] = "-0500 ";
			gTimezones[69, 2] = "(US) Central Daylight";

			gTimezones[70, 0] = "EST";
			gTimezones[70, 1] = "-0500 ";
			gTimezones[70, 2] = "(US) Eastern Standard";

			gTimezones[71, 0] = "CST";
			gTimezones[71, 1] = "-0600 ";
			gTimezones[71, 2] = "(US) Central Standard";

			gTimezones[72, 0] = "MDT";
			gTimezones[72, 1] = "-0600 ";
			gTimezones[72, 2] = "(US) Mountain Daylight";

			gTimezones[73, 0] = "MST";
			gTimezones[73, 1] = "-0700 ";
			gTimezones[73, 2] = "(US) Mountain Standard";

			gTimezones[74, 0] = "PDT";
			gTimezones[74, 1] = "-0700 ";
			gTimezones[74, 2] = "(US) Pacific Daylight";

			gTimezones[75, 0] = "PST";
			gTimezones[75, 1] = "-0800 ";
			gTimezones[75, 2] = "(US) Pacific Standard";

			gTimezones[76, 0] = "YDT";
			gTimezones[76, 1] = "-0800 ";
			gTimezones[76, 2] = "Yukon Daylight";

			gTimezones[77, 0] = "AHDT";
			gTimezones[77, 1] = "-0900 ";
			gTimezones[77, 2] = "";

			gTimezones[78, 0] = "HDT";
			gTimezones[78, 1] = "-0900 ";
			gTimezones[78, 2] = "Hawaii Daylight";

			gTimezones[79, 0] = "YST";
			gTimezones[79, 1] = "-0900 ";
			gTimezones[79, 2] = "Yukon Standard";

			gTimezones[80, 0] = "AHST";
			gTimezones[80, 1] = "-1000 ";
			gTimezones[80, 2] = "";

			gTimezones[81, 0] = "CAT";
			gTimezones[81, 1] = "-1000 ";
			gTimezones[81, 2] = "Central Alaska";

			gTimezones[82, 0] = "HST";
			gTimezones[82, 1] = "-1000 ";
			gTimezones[82, 2] = "Hawaii Standard";

			gTimezones[83, 0] = "BET";
			gTimezones[83, 1] = "-1100 ";
			gTimezones[83, 2] = "";

			gTimezones[84, 0] = "NT";
			gTimezones[84, 1] = "-1100 ";
			gTimezones[84, 2] = "Nome";

			gTimezones[85, 0] = "IDLW";
			gTimezones[85, 1] = "-1200 ";
			gTimezones[85, 2] = "Internation Date Line West";

		}


		/// <summary>
		/// Sends "pv" framed by blank lines to the unit. An empty reply shows a warning and leaves
		/// the device box unchanged. Otherwise the raw "cR" reply, or a localized no-response text,
		/// goes into txtDeviceTime. The internet time is then shown in txtLocalTime. If that time
		/// is null, the method shows an error and closes the form.
		/// </summary>
		private void GetDate(BrakeCheck lCom)
		{
			string lState = lCom.TlpCommand(Environment.NewLine + Environment.NewLine + "pv" + Environment.NewLine, 250);
			if (String.IsNullOrEmpty(lState))
			{
				MessageBox.Show(resources.GetString("failedCheck.MessageBox"), AssemblyHelper.GetTitle(System.Reflection.Assembly.GetExecutingAssembly()), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				string lLatestDateTime = lCom.TlpCommand("cR" + Environment.NewLine, 1350);
				if (!String.IsNullOrEmpty(lLatestDateTime))
				{
					txtDeviceTime.Text = lLatestDateTime;
				}
				else
				{
					txtDeviceTime.Text = resources.GetString("noResponceError.Message");
				}
			}

			try
			{
				// DateTimeOffset.DateTime has Kind Unspecified, and ToLocalTime treats Unspecified
				// as UTC. So the clock value is shifted by this machine's UTC offset.
				DateTime? lLocalTime = InternetTime.GetCurrentTime()?.DateTime.ToLocalTime();
				if (lLocalTime != null)
				{
					// "d" is the current culture's short date, and "HH:mm:ss" is 24-hour, so
					// 9:07:03 PM shows as 21:07:03.
					txtLocalTime.Text = lLocalTime?.ToString("d") + " " + lLocalTime?.ToString("HH:mm:ss");
				}
				else
				{
					MessageBox.Show(resources.GetString("connectionNotFoundError.Message"), resources.GetString("Error.Message"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					Close();
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				// Any exception is written to the console and rethrown, so the calling click
				// handler's catch shows it.
				throw;
			}
		}

		/// <summary>
		/// Shows the wait form and a wait cursor, reads both times, and in finally always restores
		/// the cursor and closes the wait form if it is still up. The using block disposes the port
		/// object on every exit, including the early returns.
		/// </summary>
		private void btnRefresh_Click(Object sender, EventArgs e)
		{
			try
			{

				Cursor = Cursors.WaitCursor;
				// Set before ShowWaitForm, presumably so the wait form can position itself over
				// this form's current bounds.
				WaitForm1.ParentBounds = this.Bounds;
				if (!splashScreenManager1.IsSplashFormVisible)
				{
					splashScreenManager1.ShowWaitForm();
				}
				splashScreenManager1.SetWaitFormCaption(resources.GetString("waitForm.Caption"));
				// Lets the wait form paint before the serial calls below block the UI thread.
				Application.DoEvents();

				using (BrakeCheck lCom = new BrakeCheck(null))
				{
					string lPortNum = m_comPort;
					if (!lCom.OpenOnPort(lPortNum))
					{
						// The "{comPort}" placeholder must appear verbatim in this resource text,
						// or the port number is not shown.
						MessageBox.Show(resources.GetString("couldNotOpenPortError.Message").Replace("{comPort}", lPortNum));
						return;
					}

					string lBCModel = lCom.Detect();
					if (lBCModel == null)
					{
						MessageBox.Show(resources.GetString("couldNotDetectError.Message"));
						return;
					}

					GetDate(lCom);

				}

			}
			catch (Exception lErr)
			{
				MessageBox.Show(lErr.Message);
			}
			finally
			{
				if (splashScreenManager1.IsSplashFormVisible)
				{
					splashScreenManager1.CloseWaitForm();
				}
				// Show Standard Cursor
				Cursor = Cursors.Default;
			}
		}

		private void btnClose_Click(Object sender, EventArgs e)
		{
			Close();
		}


		private void frmDateSet_KeyPress(Object sender, KeyPressEventArgs e)
		{

		}

		/// <summary>
		/// KeyPreview is on in the designer, so F5 refreshes even when a child control has focus.
		/// </summary>
		private void frmDateSet_KeyUp(Object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F5)
			{
				btnRefresh.PerformClick();
			}
		}

		/// <summary>
		/// Checks run in this order: confirmation, internet time, port, Detect, "pv" probe,
		/// authorisation, write, then re-read. Each failure before the port opens returns before
		/// the unit is touched. GetDate runs after any attempt on an open port, successful or not.
		/// The form closes only when the unit replied exactly "OK\r\n".
		/// </summary>
		private void btnSetTime_Click(Object sender, EventArgs e)
		{
			bool lResult = false;


			// Button2, Cancel, is the default, so pressing Enter does not start a write.
			if (MessageBox.Show(resources.GetString("confirmDateTime.MessageBox"), AssemblyHelper.GetTitle(System.Reflection.Assembly.GetExecutingAssembly()), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
			{
				return;
			}

			DateTimeOffset? lInternetTime = null;

			// A thrown exception and a null result both end in the same connection message, and no
			// port is opened.
			try
			{
				lInternetTime = InternetTime.GetCurrentTime()?.ToLocalTime();
			}
			catch (Exception)
			{
				MessageBox.Show(resources.GetString("connectionRequired.MessageBox"), resources.GetString("connectionFailed.Message"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (lInternetTime == null)
			{
				MessageBox.Show(resources.GetString("connectionRequired.MessageBox"), resources.GetString("connectionFailed.Message"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			try
			{
				if (!splashScreenManager1.IsSplashFormVisible)
				{
					splashScreenManager1.ShowWaitForm();
				}
				splashScreenManager1.SetWaitFormCaption(resources.GetString("splashScreenManager1.Caption"));
				Application.DoEvents();


				using (BrakeCheck lCom = new BrakeCheck(null))
				{
					if (!lCom.OpenOnPort(m_comPort))
					{
						MessageBox.Show(resources.GetString("couldNotOpenPort.MessageBox").Replace("{m_comPort}", m_comPort));
						return;
					}

					string lBCModel = lCom.Detect();
					if (lBCModel == null)
					{
						MessageBox.Show(resources.GetString("couldNotDetectError.Message"));
						return;
					}

					string lState = lCom.TlpCommand(Environment.NewLine + Environment.NewLine + "pv" + Environment.NewLine, 50);
					if (String.IsNullOrEmpty(lState))
					{
						MessageBox.Show(resources.GetString("nothingDetectedError.Message") + " (NULL)", AssemblyHelper.GetTitle(System.Reflection.Assembly.GetExecutingAssembly()));
					}
					else
					{
						// Both brake-check keys are set on every attempt, before
						// AuthTmeAuthorise_api runs.
						ModAuthorise.SetBrakeCheckKey();
						AuthEncrypt.SetBrakeCheckKey();

						if (!ModAuthorise.AuthTmeAuthorise_api(lCom))
						{
							MessageBox.Show(resources.GetString("couldNotAuthoriseError.Message"), AssemblyHelper.GetTitle(System.Reflection.Assembly.GetExecutingAssembly()));
							lResult = false;
						}
						else
						{
							// Fetched again after the port, detect and authorisation steps, so the
							// written value reflects the time after them. A null here reports
							// failure without writing.
							lInternetTime = InternetTime.GetCurrentTime()?.ToLocalTime();

							if (lInternetTime != null)
							{
								DateTime lLocalTime = lInternetTime.Value.DateTime;

								// The invariant culture gives a two-digit day and month, a
								// four-digit year and 24-hour time with fixed separators, whatever
								// the machine's culture.
								lCom.TlpCommand(String.Format(System.Globalization.CultureInfo.InvariantCulture, "cW{0:dd-MM-yyyy HH:mm:ss}{1}", lLocalTime, Environment.NewLine), 50);
								var retryCount = 0;

								// Polls every 100 ms, up to 21 times, so about 2.1 s at most. It
								// stops early once the current message ends its line with CRLF.
								do
								{
									retryCount += 1;
									System.Threading.Thread.Sleep(100);
									if (lCom.GetCurrentMessage != null && lCom.GetCurrentMessage.Contains("\r\n"))
									{
										break;
									}
								}
								while (retryCount <= 20);
								// Needs an exact match, so a reply with extra text, a different
								// case, or no CRLF within about 2.1 s counts as failure.
								lResult = lCom.GetCurrentMessage == "OK\r\n";

								// This reply is discarded; GetDate below reads the device time
								// again and shows it.
								lCom.TlpCommand("cR" + Environment.NewLine, 550);
							}
							else
							{
								MessageBox.Show(resources.GetString("unableToGetDateError.Message"), "BCPrint", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								lResult = false;
							}
						}
					}

					// Sends its own "pv" probe, so the device box is refreshed even after a failed
					// probe or failed authorisation here.
					GetDate(lCom);
				}
				Application.DoEvents();

				// Closed before the result message, so the wait form does not cover it. The
				// finally block covers the early returns and exceptions.
				splashScreenManager1.CloseWaitForm();
				if (lResult == true)
				{
					MessageBox.Show(resources.GetString("timeSet.Message"), "BCPrint", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					Close();
				}
				else
				{
					MessageBox.Show(resources.GetString("failedSettingDateTimeError.Message"), "BCPrint", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}


			}
			catch (Exception lErr)
			{
				// Shows the full exception text including the stack trace, where Refresh shows
				// only Message.
				MessageBox.Show(lErr.ToString());
			}
			finally
			{
				if (splashScreenManager1.IsSplashFormVisible)
				{
					splashScreenManager1.CloseWaitForm();
				}
			}
		}

		/// <summary>
		/// Returns the zone's offset in signed minutes. With no code it reads the row at the
		/// combo's SelectedIndex. With a code it counts combo items up to the match and uses that
		/// count as the table row, which relies on LoadControls keeping items and rows in the same
		/// order.
		/// </summary>
		private int GetTimeOffset(string code = null)
		{
			int result = 0;
			string lTimeZoneString = null;
			if (string.IsNullOrEmpty(code))
			{
				lTimeZoneString = gTimezones[cboTimeZones.SelectedIndex, 1].Trim();
			}
			else
			{
				int i = 0;
				foreach (var item in cboTimeZones.Properties.Items)
				{
					if (item == (object)code)
					{
						break;
					}
					i += 1;
				}
				lTimeZoneString = gTimezones[i, 1].Trim();
			}

			string lDisplacement = null;
			bool lTZSign = false;
			// A leading "-" makes the result negative, a "+" is dropped, and an unsigned zero row
			// is used as is.
			if (lTimeZoneString.StartsWith("-"))
			{
				lDisplacement = lTimeZoneString.Substring(1);
				lTZSign = true;
			}
			else if (lTimeZoneString.StartsWith("+"))
			{
				lDisplacement = lTimeZoneString.Substring(1);
			}
			else
			{
				lDisplacement = lTimeZoneString;
			}
			// Anything other than four digits after the sign gives 0.
			if (lDisplacement.Length != 4)
			{
				return result;
			}
			// "+0545" gives 5×60 + 45 = 345, and "-0330" gives -(3×60 + 30) = -210.
			result = (int.Parse(lDisplacement.Substring(0, 2)) * 60);
			result += int.Parse(lDisplacement.Substring(2, 2));
			if (lTZSign)
			{
				result *= -1;
			}
			return result;
		}

		private void frmDateSet_Load(Object eventSender, EventArgs eventArgs)
		{
			// Refresh still runs when the port is empty; only the Set button depends on it.
			btnSetTime.Enabled = !String.IsNullOrEmpty(m_comPort);
			LoadControls();

			// Show and DoEvents paint the form before Refresh blocks on serial I/O. PerformClick
			// sends errors through Refresh's own catch.
			Show();
			Application.DoEvents();
			btnRefresh.PerformClick();
		}

		/// <summary>
		/// The designer hides this button, so a user cannot click it. It adds each combo entry's
		/// offset in minutes to the DateTime part of the fetched internet time.
		/// </summary>
		private void simpleButton1_Click(object sender, EventArgs e)
		{
			DateTimeOffset? lUTC = InternetTime.GetCurrentTime();
			if (lUTC != null)
			{
				foreach (var lTimezone in cboTimeZones.Properties.Items)
				{
					DateTime? lLocal = lUTC?.DateTime.AddMinutes(GetTimeOffset(lTimezone.ToString()));
					DateTime lDT = (DateTime)lLocal;
				}
			}
		}
	}
}

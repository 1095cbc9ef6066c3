/*
 * Starts the application, but first asks CommonTools whether registration is required; if so, it
 * shows a not-registered message and exits without opening the main form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BCPrint.Common;

namespace BCPrint
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			if (CommonTools.RegistrationRequired())
			{
				// The message and its title are read from frmMain's resources, so both strings
				// must stay defined there.
				var resources = new ComponentResourceManager(typeof(frmMain));
				CommonTools.ShowMessageExclamation(resources.GetString("notRegistered.Message"), resources.GetString("title.Text"));
				return;
			}

			Application.Run(new frmMain());
		}
	}
}

using System;
using System.Windows.Forms;
namespace BCPrint
{
	partial class frmProgress
	{
		#region "Windows Form Designer generated code "
		private System.ComponentModel.IContainer components;
		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		private DevExpress.XtraEditors.LabelControl lblResults;
		private DevExpress.XtraEditors.ProgressBarControl progressBar1;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			lblResults = new DevExpress.XtraEditors.LabelControl();
			progressBar1 = new DevExpress.XtraEditors.ProgressBarControl();
			btnCancel = new DevExpress.XtraEditors.SimpleButton();
			SuspendLayout();
			//
			// lblResults
			// 
			this.lblResults.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			lblResults.Location = new System.Drawing.Point(75, 23);
			lblResults.Name = "lblResults";
			lblResults.Size = new System.Drawing.Size(146, 13);
			lblResults.TabIndex = 1;
			lblResults.Text = "Scanning device... Please wait";
			//
			// progressBar1
			//
			this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.progressBar1.Location = new System.Drawing.Point(12, 51);
			this.progressBar1.Properties.Maximum = 0;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(284, 23);
			this.progressBar1.TabIndex = 2;
			//
			// btnCancel
			//
			btnCancel.Location = new System.Drawing.Point(117, 98);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(btnCancel_Click);
			//
			// frmProgress
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(308, 133);
			ControlBox = false;
			Controls.Add(btnCancel);
			Controls.Add(progressBar1);
			Controls.Add(lblResults);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			IconOptions.ShowIcon = false;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmProgress";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Load += new System.EventHandler(frmProgress_Load);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}

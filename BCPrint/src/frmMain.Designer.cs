namespace BCPrint
{
	partial class frmMain
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblPort = new DevExpress.XtraEditors.LabelControl();
			this.cboPort = new DevExpress.XtraEditors.ComboBoxEdit();
			this.btnRead = new DevExpress.XtraEditors.SimpleButton();
			this.lstTests = new System.Windows.Forms.ListBox();
			this.btnPreview = new DevExpress.XtraEditors.SimpleButton();
			this.btnDateTime = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// lblPort
			// 
			this.lblPort.Location = new System.Drawing.Point(12, 15);
			this.lblPort.Name = "lblPort";
			this.lblPort.TabIndex = 0;
			this.lblPort.Text = "Port :";
			// 
			// cboPort
			// 
			this.cboPort.Location = new System.Drawing.Point(60, 12);
			this.cboPort.Name = "cboPort";
			this.cboPort.Size = new System.Drawing.Size(200, 20);
			this.cboPort.TabIndex = 1;
			// 
			// btnRead
			// 
			this.btnRead.Location = new System.Drawing.Point(270, 10);
			this.btnRead.Name = "btnRead";
			this.btnRead.Size = new System.Drawing.Size(117, 23);
			this.btnRead.TabIndex = 2;
			this.btnRead.Text = "Read Tests";
			this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
			// 
			// lstTests
			// 
			this.lstTests.Location = new System.Drawing.Point(12, 44);
			this.lstTests.Name = "lstTests";
			this.lstTests.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstTests.Size = new System.Drawing.Size(375, 199);
			this.lstTests.TabIndex = 3;
			// 
			// btnPreview
			// 
			this.btnPreview.Location = new System.Drawing.Point(147, 252);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(117, 23);
			this.btnPreview.TabIndex = 4;
			this.btnPreview.Text = "Preview";
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// btnDateTime
			// 
			this.btnDateTime.Location = new System.Drawing.Point(270, 252);
			this.btnDateTime.Name = "btnDateTime";
			this.btnDateTime.Size = new System.Drawing.Size(117, 23);
			this.btnDateTime.TabIndex = 5;
			this.btnDateTime.Text = "Date && Time";
			this.btnDateTime.Click += new System.EventHandler(this.btnDateTime_Click);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(399, 287);
			this.Controls.Add(this.btnDateTime);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.lstTests);
			this.Controls.Add(this.btnRead);
			this.Controls.Add(this.cboPort);
			this.Controls.Add(this.lblPort);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BCPrint";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private DevExpress.XtraEditors.LabelControl lblPort;
		private DevExpress.XtraEditors.ComboBoxEdit cboPort;
		private DevExpress.XtraEditors.SimpleButton btnRead;
		private System.Windows.Forms.ListBox lstTests;
		private DevExpress.XtraEditors.SimpleButton btnPreview;
		private DevExpress.XtraEditors.SimpleButton btnDateTime;
	}
}

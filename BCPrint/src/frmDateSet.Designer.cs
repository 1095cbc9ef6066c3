namespace BCPrint
{
	partial class frmDateSet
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDateSet));
			DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition3 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
			DevExpress.XtraLayout.RowDefinition rowDefinition2 = new DevExpress.XtraLayout.RowDefinition();
			DevExpress.XtraLayout.RowDefinition rowDefinition3 = new DevExpress.XtraLayout.RowDefinition();
			this.lblTZ = new DevExpress.XtraEditors.LabelControl();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
			this.txtLocalTime = new DevExpress.XtraEditors.TextEdit();
			this.txtDeviceTime = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.cboTimeZones = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.btnSetTime = new DevExpress.XtraEditors.SimpleButton();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::BCPrint.WaitForm1), true, true);
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtLocalTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDeviceTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboTimeZones.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTZ
			// 
			this.lblTZ.Location = new System.Drawing.Point(4, 4);
			this.lblTZ.Name = "lblTZ";
			this.lblTZ.Size = new System.Drawing.Size(18, 13);
			this.lblTZ.StyleController = this.layoutControl1;
			this.lblTZ.TabIndex = 16;
			this.lblTZ.Text = "Time Zone :";
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.btnRefresh);
			this.layoutControl1.Controls.Add(this.txtLocalTime);
			this.layoutControl1.Controls.Add(this.txtDeviceTime);
			this.layoutControl1.Controls.Add(this.labelControl1);
			this.layoutControl1.Controls.Add(this.cboTimeZones);
			this.layoutControl1.Controls.Add(this.lblTZ);
			this.layoutControl1.Controls.Add(this.labelControl2);
			this.layoutControl1.Location = new System.Drawing.Point(2, 24);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(213, 0, 650, 400);
			this.layoutControl1.Root = this.Root;
			this.layoutControl1.Size = new System.Drawing.Size(330, 90);
			this.layoutControl1.TabIndex = 23;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// btnRefresh
			// 
			this.btnRefresh.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.ImageOptions.Image")));
			this.btnRefresh.Location = new System.Drawing.Point(285, 29);
			this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(41, 21);
			this.btnRefresh.StyleController = this.layoutControl1;
			this.btnRefresh.TabIndex = 20;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// txtLocalTime
			// 
			this.txtLocalTime.Location = new System.Drawing.Point(26, 54);
			this.txtLocalTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.txtLocalTime.Name = "txtLocalTime";
			this.txtLocalTime.Properties.ReadOnly = true;
			this.txtLocalTime.Size = new System.Drawing.Size(255, 20);
			this.txtLocalTime.StyleController = this.layoutControl1;
			this.txtLocalTime.TabIndex = 22;
			// 
			// txtDeviceTime
			// 
			this.txtDeviceTime.Location = new System.Drawing.Point(26, 29);
			this.txtDeviceTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.txtDeviceTime.Name = "txtDeviceTime";
			this.txtDeviceTime.Properties.ReadOnly = true;
			this.txtDeviceTime.Size = new System.Drawing.Size(255, 20);
			this.txtDeviceTime.StyleController = this.layoutControl1;
			this.txtDeviceTime.TabIndex = 19;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(4, 54);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(18, 13);
			this.labelControl1.StyleController = this.layoutControl1;
			this.labelControl1.TabIndex = 21;
			this.labelControl1.Text = "Local Time :";
			// 
			// cboTimeZones
			// 
			this.cboTimeZones.Enabled = false;
			this.cboTimeZones.Location = new System.Drawing.Point(26, 4);
			this.cboTimeZones.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cboTimeZones.Name = "cboTimeZones";
			this.cboTimeZones.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cboTimeZones.Size = new System.Drawing.Size(300, 20);
			this.cboTimeZones.StyleController = this.layoutControl1;
			this.cboTimeZones.TabIndex = 17;
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(4, 29);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(18, 13);
			this.labelControl2.StyleController = this.layoutControl1;
			this.labelControl2.TabIndex = 18;
			this.labelControl2.Text = "Device Time :";
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem4,
			this.layoutControlItem2,
			this.layoutControlItem5,
			this.layoutControlItem7,
			this.layoutControlItem3,
			this.layoutControlItem6});
			this.Root.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
			this.Root.Name = "Root";
			columnDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition1.Width = 22D;
			columnDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition2.Width = 259D;
			columnDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
			columnDefinition3.Width = 45D;
			this.Root.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
			columnDefinition1,
			columnDefinition2,
			columnDefinition3});
			rowDefinition1.Height = 25D;
			rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition2.Height = 25D;
			rowDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition3.Height = 25D;
			rowDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
			this.Root.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
			rowDefinition1,
			rowDefinition2,
			rowDefinition3});
			this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.Root.Size = new System.Drawing.Size(330, 90);
			this.Root.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.lblTZ;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(22, 25);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.cboTimeZones;
			this.layoutControlItem4.Location = new System.Drawing.Point(22, 0);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutControlItem4.OptionsTableLayoutItem.ColumnSpan = 2;
			this.layoutControlItem4.Size = new System.Drawing.Size(304, 25);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.labelControl2;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 25);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutControlItem2.Size = new System.Drawing.Size(22, 25);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.txtDeviceTime;
			this.layoutControlItem5.Location = new System.Drawing.Point(22, 25);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutControlItem5.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutControlItem5.Size = new System.Drawing.Size(259, 25);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.btnRefresh;
			this.layoutControlItem7.Location = new System.Drawing.Point(281, 25);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.OptionsTableLayoutItem.ColumnIndex = 2;
			this.layoutControlItem7.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutControlItem7.Size = new System.Drawing.Size(45, 25);
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.labelControl1;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.OptionsTableLayoutItem.RowIndex = 2;
			this.layoutControlItem3.Size = new System.Drawing.Size(22, 36);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.txtLocalTime;
			this.layoutControlItem6.Location = new System.Drawing.Point(22, 50);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutControlItem6.OptionsTableLayoutItem.RowIndex = 2;
			this.layoutControlItem6.Size = new System.Drawing.Size(259, 36);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.layoutControl1);
			this.groupControl1.Location = new System.Drawing.Point(10, 10);
			this.groupControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(334, 119);
			this.groupControl1.TabIndex = 20;
			this.groupControl1.Text = "Serial Number :";
			// 
			// btnSetTime
			// 
			this.btnSetTime.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnSetTime.AutoSize = true;
			this.btnSetTime.Location = new System.Drawing.Point(228, 134);
			this.btnSetTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.btnSetTime.MinimumSize = new System.Drawing.Size(117, 23);
			this.btnSetTime.Name = "btnSetTime";
			this.btnSetTime.Size = new System.Drawing.Size(117, 23);
			this.btnSetTime.TabIndex = 21;
			this.btnSetTime.Text = "Set Date && Time";
			this.btnSetTime.Click += new System.EventHandler(this.btnSetTime_Click);
			this.btnSetTime.SizeChanged += new System.EventHandler(this.btnSetTime_SizeChanged);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.AutoSize = true;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(228, 170);
			this.btnClose.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.btnClose.MinimumSize = new System.Drawing.Size(117, 23);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(117, 23);
			this.btnClose.TabIndex = 24;
			this.btnClose.Text = "&Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// splashScreenManager1
			// 
			this.splashScreenManager1.ClosingDelay = 500;
			// 
			// simpleButton1
			// 
			this.simpleButton1.Location = new System.Drawing.Point(121, 156);
			this.simpleButton1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(77, 23);
			this.simpleButton1.TabIndex = 25;
			this.simpleButton1.Text = "simpleButton1";
			this.simpleButton1.Visible = false;
			this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			// 
			// frmDateSet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(377, 210);
			this.Controls.Add(this.simpleButton1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSetTime);
			this.Controls.Add(this.groupControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("frmDateSet.IconOptions.Image")));
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDateSet";
			this.Text = "Date & Time Set";
			this.Load += new System.EventHandler(this.frmDateSet_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmDateSet_KeyPress);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmDateSet_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtLocalTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDeviceTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboTimeZones.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private DevExpress.XtraEditors.LabelControl lblTZ;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.SimpleButton btnRefresh;
		private DevExpress.XtraEditors.TextEdit txtDeviceTime;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.ComboBoxEdit cboTimeZones;
		private DevExpress.XtraEditors.SimpleButton btnSetTime;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private DevExpress.XtraEditors.TextEdit txtLocalTime;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
	}
}

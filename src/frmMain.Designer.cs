namespace UpdateDownloader
{
	partial class frmMain
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnDownload = new System.Windows.Forms.Button();
            this.cmbUSBDrive = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rdbMIVATIX3 = new System.Windows.Forms.RadioButton();
            this.rdbMIVATIX4 = new System.Windows.Forms.RadioButton();
            this.btnCleanDisk = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDownload
            // 
            this.btnDownload.BackColor = System.Drawing.SystemColors.Control;
            this.btnDownload.Enabled = false;
            this.btnDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownload.Location = new System.Drawing.Point(209, 79);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(277, 38);
            this.btnDownload.TabIndex = 3;
            this.btnDownload.Text = "Checking internet connection...";
            this.btnDownload.UseVisualStyleBackColor = false;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // cmbUSBDrive
            // 
            this.cmbUSBDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUSBDrive.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbUSBDrive.FormattingEnabled = true;
            this.cmbUSBDrive.Location = new System.Drawing.Point(294, 14);
            this.cmbUSBDrive.Name = "cmbUSBDrive";
            this.cmbUSBDrive.Size = new System.Drawing.Size(116, 24);
            this.cmbUSBDrive.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(206, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "USB drive:";
            // 
            // rdbMIVATIX3
            // 
            this.rdbMIVATIX3.AutoSize = true;
            this.rdbMIVATIX3.BackColor = System.Drawing.Color.Transparent;
            this.rdbMIVATIX3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbMIVATIX3.ForeColor = System.Drawing.Color.White;
            this.rdbMIVATIX3.Location = new System.Drawing.Point(216, 50);
            this.rdbMIVATIX3.Name = "rdbMIVATIX3";
            this.rdbMIVATIX3.Size = new System.Drawing.Size(124, 20);
            this.rdbMIVATIX3.TabIndex = 10;
            this.rdbMIVATIX3.TabStop = true;
            this.rdbMIVATIX3.Text = "ObroRix 3";
            this.rdbMIVATIX3.UseVisualStyleBackColor = false;
            // 
            // rdbMIVATIX4
            // 
            this.rdbMIVATIX4.AutoSize = true;
            this.rdbMIVATIX4.BackColor = System.Drawing.Color.Transparent;
            this.rdbMIVATIX4.Checked = true;
            this.rdbMIVATIX4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbMIVATIX4.ForeColor = System.Drawing.Color.White;
            this.rdbMIVATIX4.Location = new System.Drawing.Point(359, 50);
            this.rdbMIVATIX4.Name = "rdbMIVATIX4";
            this.rdbMIVATIX4.Size = new System.Drawing.Size(124, 20);
            this.rdbMIVATIX4.TabIndex = 11;
            this.rdbMIVATIX4.TabStop = true;
            this.rdbMIVATIX4.Text = "ObroRix 4";
            this.rdbMIVATIX4.UseVisualStyleBackColor = false;
            // 
            // btnCleanDisk
            // 
            this.btnCleanDisk.BackColor = System.Drawing.SystemColors.Control;
            this.btnCleanDisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCleanDisk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCleanDisk.Image = global::UpdateDownloader.Properties.Resources.trash;
            this.btnCleanDisk.Location = new System.Drawing.Point(454, 10);
            this.btnCleanDisk.Name = "btnCleanDisk";
            this.btnCleanDisk.Size = new System.Drawing.Size(32, 32);
            this.btnCleanDisk.TabIndex = 7;
            this.btnCleanDisk.UseVisualStyleBackColor = false;
            this.btnCleanDisk.Click += new System.EventHandler(this.btnCleanDisk_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRefresh.Image = global::UpdateDownloader.Properties.Resources.refresh;
            this.btnRefresh.Location = new System.Drawing.Point(416, 10);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(32, 32);
            this.btnRefresh.TabIndex = 7;
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::UpdateDownloader.Properties.Resources.mivatix;
            this.pictureBox1.Location = new System.Drawing.Point(0, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(198, 115);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 132);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip1.Size = new System.Drawing.Size(501, 22);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(260, 17);
            this.toolStripStatusLabel1.Text = "install-updatemanager-4.0.19.exe";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(200, 16);
            // 
            // frmMain
            // 
            this.AcceptButton = this.btnDownload;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ClientSize = new System.Drawing.Size(501, 154);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.rdbMIVATIX4);
            this.Controls.Add(this.rdbMIVATIX3);
            this.Controls.Add(this.btnCleanDisk);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbUSBDrive);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update Downloader";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmMain_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnDownload;
		private System.Windows.Forms.ComboBox cmbUSBDrive;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnCleanDisk;
		private System.Windows.Forms.RadioButton rdbMIVATIX3;
		private System.Windows.Forms.RadioButton rdbMIVATIX4;
		private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
	}
}

namespace ALTELIX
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mnu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuManualCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.bootModeSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bootReadyQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applicationRunToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.findModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tools = new System.Windows.Forms.ToolStrip();
            this.cmbPort = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.btnFindPort = new System.Windows.Forms.ToolStripButton();
            this.labFileName = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.openDlg = new System.Windows.Forms.OpenFileDialog();
            this.listMessage = new System.Windows.Forms.ListBox();
            this.chkConnect = new System.Windows.Forms.CheckBox();
            this.processDownLoad = new System.Windows.Forms.ProgressBar();
            this.labDownLoadPercent = new System.Windows.Forms.Label();
            this.tmRS232 = new System.Windows.Forms.Timer(this.components);
            this.labMode = new System.Windows.Forms.Label();
            this.labPortStatus = new System.Windows.Forms.ToolStripLabel();
            this.mnu.SuspendLayout();
            this.tools.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnu
            // 
            this.mnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.mnuManualCheck});
            this.mnu.Location = new System.Drawing.Point(0, 0);
            this.mnu.Name = "mnu";
            this.mnu.Size = new System.Drawing.Size(524, 24);
            this.mnu.TabIndex = 1;
            this.mnu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpen,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // mnuOpen
            // 
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new System.Drawing.Size(103, 22);
            this.mnuOpen.Text = "&Open";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(100, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // mnuManualCheck
            // 
            this.mnuManualCheck.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bootModeSetToolStripMenuItem,
            this.bootReadyQueryToolStripMenuItem,
            this.applicationRunToolStripMenuItem,
            this.toolStripMenuItem2,
            this.findModeToolStripMenuItem});
            this.mnuManualCheck.Enabled = false;
            this.mnuManualCheck.Name = "mnuManualCheck";
            this.mnuManualCheck.Size = new System.Drawing.Size(96, 20);
            this.mnuManualCheck.Text = "Manual Check";
            // 
            // bootModeSetToolStripMenuItem
            // 
            this.bootModeSetToolStripMenuItem.Name = "bootModeSetToolStripMenuItem";
            this.bootModeSetToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.bootModeSetToolStripMenuItem.Text = "Boot Mode Set";
            this.bootModeSetToolStripMenuItem.Click += new System.EventHandler(this.bootModeSetToolStripMenuItem_Click);
            // 
            // bootReadyQueryToolStripMenuItem
            // 
            this.bootReadyQueryToolStripMenuItem.Name = "bootReadyQueryToolStripMenuItem";
            this.bootReadyQueryToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.bootReadyQueryToolStripMenuItem.Text = "Boot Ready Query";
            this.bootReadyQueryToolStripMenuItem.Click += new System.EventHandler(this.bootReadyQueryToolStripMenuItem_Click);
            // 
            // applicationRunToolStripMenuItem
            // 
            this.applicationRunToolStripMenuItem.Name = "applicationRunToolStripMenuItem";
            this.applicationRunToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.applicationRunToolStripMenuItem.Text = "Application Run";
            this.applicationRunToolStripMenuItem.Click += new System.EventHandler(this.applicationRunToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(168, 6);
            // 
            // findModeToolStripMenuItem
            // 
            this.findModeToolStripMenuItem.Name = "findModeToolStripMenuItem";
            this.findModeToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.findModeToolStripMenuItem.Text = "Find Mode";
            this.findModeToolStripMenuItem.Click += new System.EventHandler(this.findModeToolStripMenuItem_Click_1);
            // 
            // tools
            // 
            this.tools.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labPortStatus,
            this.cmbPort,
            this.toolStripLabel1,
            this.btnFindPort});
            this.tools.Location = new System.Drawing.Point(0, 445);
            this.tools.Name = "tools";
            this.tools.Size = new System.Drawing.Size(524, 25);
            this.tools.TabIndex = 2;
            this.tools.Text = "tools";
            // 
            // cmbPort
            // 
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new System.Drawing.Size(121, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(183, 22);
            this.toolStripLabel1.Text = "2016@Copyright RADON BRASAVAN";
            // 
            // btnFindPort
            // 
            this.btnFindPort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnFindPort.Image = ((System.Drawing.Image)(resources.GetObject("btnFindPort.Image")));
            this.btnFindPort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFindPort.Name = "btnFindPort";
            this.btnFindPort.Size = new System.Drawing.Size(60, 22);
            this.btnFindPort.Text = "Find Port";
            this.btnFindPort.Click += new System.EventHandler(this.btnFindPort_Click);
            // 
            // labFileName
            // 
            this.labFileName.BackColor = System.Drawing.Color.Black;
            this.labFileName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labFileName.Font = new System.Drawing.Font("굴림", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labFileName.ForeColor = System.Drawing.Color.Lime;
            this.labFileName.Location = new System.Drawing.Point(5, 32);
            this.labFileName.Margin = new System.Windows.Forms.Padding(0);
            this.labFileName.Name = "labFileName";
            this.labFileName.Padding = new System.Windows.Forms.Padding(3);
            this.labFileName.Size = new System.Drawing.Size(515, 40);
            this.labFileName.TabIndex = 3;
            this.labFileName.Text = "File Load";
            this.labFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new System.Drawing.Point(385, 78);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(135, 52);
            this.btnUpdate.TabIndex = 4;
            this.btnUpdate.Text = "Auto. F/W Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 112);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "Message";
            // 
            // openDlg
            // 
            this.openDlg.FileName = "openDlg";
            // 
            // listMessage
            // 
            this.listMessage.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.listMessage.FormattingEnabled = true;
            this.listMessage.Location = new System.Drawing.Point(5, 134);
            this.listMessage.Margin = new System.Windows.Forms.Padding(10);
            this.listMessage.Name = "listMessage";
            this.listMessage.Size = new System.Drawing.Size(515, 303);
            this.listMessage.TabIndex = 7;
            // 
            // chkConnect
            // 
            this.chkConnect.AutoSize = true;
            this.chkConnect.Location = new System.Drawing.Point(263, 450);
            this.chkConnect.Name = "chkConnect";
            this.chkConnect.Size = new System.Drawing.Size(71, 16);
            this.chkConnect.TabIndex = 8;
            this.chkConnect.Text = "Connect";
            this.chkConnect.UseVisualStyleBackColor = true;
            this.chkConnect.CheckedChanged += new System.EventHandler(this.chkConnect_CheckedChanged);
            // 
            // processDownLoad
            // 
            this.processDownLoad.Location = new System.Drawing.Point(140, 115);
            this.processDownLoad.Name = "processDownLoad";
            this.processDownLoad.Size = new System.Drawing.Size(190, 13);
            this.processDownLoad.TabIndex = 9;
            this.processDownLoad.Visible = false;
            // 
            // labDownLoadPercent
            // 
            this.labDownLoadPercent.AutoSize = true;
            this.labDownLoadPercent.Location = new System.Drawing.Point(341, 115);
            this.labDownLoadPercent.Name = "labDownLoadPercent";
            this.labDownLoadPercent.Size = new System.Drawing.Size(21, 12);
            this.labDownLoadPercent.TabIndex = 10;
            this.labDownLoadPercent.Text = "0%";
            this.labDownLoadPercent.Visible = false;
            // 
            // tmRS232
            // 
            this.tmRS232.Enabled = true;
            this.tmRS232.Interval = 1;
            this.tmRS232.Tick += new System.EventHandler(this.tmRS232_Tick);
            // 
            // labMode
            // 
            this.labMode.AutoSize = true;
            this.labMode.Location = new System.Drawing.Point(5, 80);
            this.labMode.Name = "labMode";
            this.labMode.Size = new System.Drawing.Size(87, 12);
            this.labMode.TabIndex = 13;
            this.labMode.Text = "MODE : BOOT";
            // 
            // labPortStatus
            // 
            this.labPortStatus.Name = "labPortStatus";
            this.labPortStatus.Size = new System.Drawing.Size(62, 22);
            this.labPortStatus.Text = "Serial Port";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 470);
            this.Controls.Add(this.labMode);
            this.Controls.Add(this.labDownLoadPercent);
            this.Controls.Add(this.processDownLoad);
            this.Controls.Add(this.chkConnect);
            this.Controls.Add(this.listMessage);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.labFileName);
            this.Controls.Add(this.tools);
            this.Controls.Add(this.mnu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnu;
            this.Name = "frmMain";
            this.Text = "BRASAVAN UART BootLoader (2016.02.22 V0.9.0)";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.mnu.ResumeLayout(false);
            this.mnu.PerformLayout();
            this.tools.ResumeLayout(false);
            this.tools.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip mnu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStrip tools;
        private System.Windows.Forms.ToolStripComboBox cmbPort;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton btnFindPort;
        private System.Windows.Forms.Label labFileName;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.OpenFileDialog openDlg;
        private System.Windows.Forms.ListBox listMessage;
        private System.Windows.Forms.CheckBox chkConnect;
        private System.Windows.Forms.ProgressBar processDownLoad;
        private System.Windows.Forms.Label labDownLoadPercent;
        private System.Windows.Forms.Timer tmRS232;
        private System.Windows.Forms.Label labMode;
        private System.Windows.Forms.ToolStripMenuItem mnuManualCheck;
        private System.Windows.Forms.ToolStripMenuItem bootModeSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bootReadyQueryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem applicationRunToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem findModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel labPortStatus;
    }
}

namespace PrinoVex.MailMigration
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.actionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lotusNotesPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importMSGToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerLotusNotesComponentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutUsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateProductToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerComponentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkLogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preRequisiteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.folderMappingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbl_Main = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMainBody = new System.Windows.Forms.Panel();
            this.WelCome = new PrinoVex.UIFramework.WelCome();
            this.ToolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStrpHomeBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrpMigrationBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Support = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Helpbtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.Exit = new System.Windows.Forms.ToolStripButton();
            this.picHeader = new System.Windows.Forms.PictureBox();
            this.mainMenu.SuspendLayout();
            this.tbl_Main.SuspendLayout();
            this.pnlMainBody.SuspendLayout();
            this.ToolStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "FOLDER05.ICO");
            this.imageList.Images.SetKeyName(1, "Person.ico");
            // 
            // mainMenu
            // 
            this.mainMenu.BackColor = System.Drawing.SystemColors.Control;
            this.mainMenu.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.actionsToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.mainMenu.Size = new System.Drawing.Size(796, 24);
            this.mainMenu.TabIndex = 25;
            this.mainMenu.Text = "menuStrip1";
            // 
            // actionsToolStripMenuItem
            // 
            this.actionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";
            this.actionsToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
            this.actionsToolStripMenuItem.Text = "Actions";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::PrinoVex.MailMigration.Properties.Resources.m_exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(95, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lotusNotesPasswordToolStripMenuItem,
            this.importMSGToolStripMenuItem,
            this.registerLotusNotesComponentToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // lotusNotesPasswordToolStripMenuItem
            // 
            this.lotusNotesPasswordToolStripMenuItem.Image = global::PrinoVex.MailMigration.Properties.Resources.m_configure;
            this.lotusNotesPasswordToolStripMenuItem.Name = "lotusNotesPasswordToolStripMenuItem";
            this.lotusNotesPasswordToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.lotusNotesPasswordToolStripMenuItem.Text = "Configure";
            this.lotusNotesPasswordToolStripMenuItem.Click += new System.EventHandler(this.lotusNotesPasswordToolStripMenuItem_Click);
            // 
            // importMSGToolStripMenuItem
            // 
            this.importMSGToolStripMenuItem.Image = global::PrinoVex.MailMigration.Properties.Resources.m_export_pst;
            this.importMSGToolStripMenuItem.Name = "importMSGToolStripMenuItem";
            this.importMSGToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.importMSGToolStripMenuItem.Text = "Import Mails";
            this.importMSGToolStripMenuItem.Visible = false;
            this.importMSGToolStripMenuItem.Click += new System.EventHandler(this.importMSGToolStripMenuItem_Click);
            // 
            // registerLotusNotesComponentToolStripMenuItem
            // 
            this.registerLotusNotesComponentToolStripMenuItem.Name = "registerLotusNotesComponentToolStripMenuItem";
            this.registerLotusNotesComponentToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.registerLotusNotesComponentToolStripMenuItem.Text = "RegisterLotusCOM";
            this.registerLotusNotesComponentToolStripMenuItem.Click += new System.EventHandler(this.registerLotusNotesComponentToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.aboutUsToolStripMenuItem,
            this.activateProductToolStripMenuItem,
            this.registerComponentToolStripMenuItem,
            this.checkLogFileToolStripMenuItem,
            this.viewReportToolStripMenuItem,
            this.preRequisiteToolStripMenuItem1,
            this.folderMappingToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Image = global::PrinoVex.MailMigration.Properties.Resources.helpp;
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.contentsToolStripMenuItem.Text = "Help Contents";
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // aboutUsToolStripMenuItem
            // 
            this.aboutUsToolStripMenuItem.Image = global::PrinoVex.MailMigration.Properties.Resources.m_about;
            this.aboutUsToolStripMenuItem.Name = "aboutUsToolStripMenuItem";
            this.aboutUsToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.aboutUsToolStripMenuItem.Text = "About Us";
            this.aboutUsToolStripMenuItem.Click += new System.EventHandler(this.aboutUsToolStripMenuItem_Click);
            // 
            // activateProductToolStripMenuItem
            // 
            this.activateProductToolStripMenuItem.Image = global::PrinoVex.MailMigration.Properties.Resources.m_activate;
            this.activateProductToolStripMenuItem.Name = "activateProductToolStripMenuItem";
            this.activateProductToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.activateProductToolStripMenuItem.Text = "Activate Product";
            this.activateProductToolStripMenuItem.Click += new System.EventHandler(this.activateProductToolStripMenuItem_Click);
            // 
            // registerComponentToolStripMenuItem
            // 
            this.registerComponentToolStripMenuItem.Image = global::PrinoVex.MailMigration.Properties.Resources.m_registered_component;
            this.registerComponentToolStripMenuItem.Name = "registerComponentToolStripMenuItem";
            this.registerComponentToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.registerComponentToolStripMenuItem.Text = "Register Component";
            this.registerComponentToolStripMenuItem.Click += new System.EventHandler(this.registerComponentToolStripMenuItem_Click);
            // 
            // checkLogFileToolStripMenuItem
            // 
            this.checkLogFileToolStripMenuItem.Image = global::PrinoVex.MailMigration.Properties.Resources.m_check_log_file;
            this.checkLogFileToolStripMenuItem.Name = "checkLogFileToolStripMenuItem";
            this.checkLogFileToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.checkLogFileToolStripMenuItem.Text = "Check Log File";
            this.checkLogFileToolStripMenuItem.Visible = false;
            this.checkLogFileToolStripMenuItem.Click += new System.EventHandler(this.checkLogFileToolStripMenuItem_Click);
            // 
            // viewReportToolStripMenuItem
            // 
            this.viewReportToolStripMenuItem.Image = global::PrinoVex.MailMigration.Properties.Resources.m_view_report;
            this.viewReportToolStripMenuItem.Name = "viewReportToolStripMenuItem";
            this.viewReportToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.viewReportToolStripMenuItem.Text = "View Report";
            this.viewReportToolStripMenuItem.Click += new System.EventHandler(this.viewReportToolStripMenuItem_Click);
            // 
            // preRequisiteToolStripMenuItem1
            // 
            this.preRequisiteToolStripMenuItem1.Image = global::PrinoVex.MailMigration.Properties.Resources.m_pre_requisite;
            this.preRequisiteToolStripMenuItem1.Name = "preRequisiteToolStripMenuItem1";
            this.preRequisiteToolStripMenuItem1.Size = new System.Drawing.Size(191, 22);
            this.preRequisiteToolStripMenuItem1.Text = "Pre-Requisite";
            this.preRequisiteToolStripMenuItem1.Click += new System.EventHandler(this.preRequisiteToolStripMenuItem1_Click);
            // 
            // folderMappingToolStripMenuItem
            // 
            this.folderMappingToolStripMenuItem.Image = global::PrinoVex.MailMigration.Properties.Resources.m_export_pst;
            this.folderMappingToolStripMenuItem.Name = "folderMappingToolStripMenuItem";
            this.folderMappingToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.folderMappingToolStripMenuItem.Text = "Folder Mapping";
            this.folderMappingToolStripMenuItem.Click += new System.EventHandler(this.folderMappingToolStripMenuItem_Click);
            // 
            // tbl_Main
            // 
            this.tbl_Main.ColumnCount = 1;
            this.tbl_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tbl_Main.Controls.Add(this.pnlMainBody, 0, 1);
            this.tbl_Main.Controls.Add(this.ToolStripMain, 0, 0);
            this.tbl_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbl_Main.Location = new System.Drawing.Point(0, 106);
            this.tbl_Main.Name = "tbl_Main";
            this.tbl_Main.RowCount = 2;
            this.tbl_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.198443F));
            this.tbl_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 92.80156F));
            this.tbl_Main.Size = new System.Drawing.Size(796, 477);
            this.tbl_Main.TabIndex = 28;
            // 
            // pnlMainBody
            // 
            this.pnlMainBody.Controls.Add(this.WelCome);
            this.pnlMainBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainBody.Location = new System.Drawing.Point(0, 34);
            this.pnlMainBody.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMainBody.Name = "pnlMainBody";
            this.pnlMainBody.Size = new System.Drawing.Size(796, 443);
            this.pnlMainBody.TabIndex = 31;
            // 
            // WelCome
            // 
            this.WelCome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WelCome.FifthLink = null;
            this.WelCome.FifthLinkText = null;
            this.WelCome.FirstLink = "Migrate Lotus Notes File";
            this.WelCome.FirstLinkText = "Migrate Lotus Notes file to Microsoft Outlook and Microsoft Exchange.";
            this.WelCome.Location = new System.Drawing.Point(0, 0);
            this.WelCome.Margin = new System.Windows.Forms.Padding(0);
            this.WelCome.Name = "WelCome";
            this.WelCome.SecondLink = null;
            this.WelCome.SecondLinkText = "Read about PrinoVex Mail Migration 2010 tool and its usage.";
            this.WelCome.Size = new System.Drawing.Size(796, 443);
            this.WelCome.TabIndex = 0;
            this.WelCome.SendHelpLinkEvent += new PrinoVex.UIFramework.WelCome.SendEventHandler(this.WelCome_SendHelpLinkEvent);
            this.WelCome.SendProductLinkEvent += new PrinoVex.UIFramework.WelCome.SendEventHandler(this.WelCome_SendProductLinkEvent);
            // 
            // ToolStripMain
            // 
            this.ToolStripMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ToolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStrpHomeBtn,
            this.toolStripSeparator3,
            this.toolStrpMigrationBtn,
            this.toolStripSeparator1,
            this.Support,
            this.toolStripSeparator2,
            this.Helpbtn,
            this.toolStripSeparator4,
            this.Exit});
            this.ToolStripMain.Location = new System.Drawing.Point(0, 0);
            this.ToolStripMain.Name = "ToolStripMain";
            this.ToolStripMain.Size = new System.Drawing.Size(796, 34);
            this.ToolStripMain.TabIndex = 30;
            // 
            // toolStrpHomeBtn
            // 
            this.toolStrpHomeBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrpHomeBtn.Image = global::PrinoVex.MailMigration.Properties.Resources.m_home;
            this.toolStrpHomeBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrpHomeBtn.Name = "toolStrpHomeBtn";
            this.toolStrpHomeBtn.Size = new System.Drawing.Size(44, 31);
            this.toolStrpHomeBtn.Text = "Home";
            this.toolStrpHomeBtn.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.toolStrpHomeBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStrpHomeBtn.Click += new System.EventHandler(this.toolStrpDashboardBtn_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 34);
            // 
            // toolStrpMigrationBtn
            // 
            this.toolStrpMigrationBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrpMigrationBtn.Image = global::PrinoVex.MailMigration.Properties.Resources.m_export_pst;
            this.toolStrpMigrationBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrpMigrationBtn.Name = "toolStrpMigrationBtn";
            this.toolStrpMigrationBtn.Size = new System.Drawing.Size(48, 31);
            this.toolStrpMigrationBtn.Text = "Export";
            this.toolStrpMigrationBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStrpMigrationBtn.Click += new System.EventHandler(this.toolStrpMigrationBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 34);
            // 
            // Support
            // 
            this.Support.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Support.Image = global::PrinoVex.MailMigration.Properties.Resources.m_suport_F_online;
            this.Support.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Support.Name = "Support";
            this.Support.Size = new System.Drawing.Size(56, 31);
            this.Support.Text = "Support";
            this.Support.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Support.ToolTipText = "Support";
            this.Support.Click += new System.EventHandler(this.Support_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 34);
            // 
            // Helpbtn
            // 
            this.Helpbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Helpbtn.Image = global::PrinoVex.MailMigration.Properties.Resources.helpp;
            this.Helpbtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Helpbtn.Name = "Helpbtn";
            this.Helpbtn.Size = new System.Drawing.Size(36, 31);
            this.Helpbtn.Text = "Help";
            this.Helpbtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Helpbtn.Click += new System.EventHandler(this.Help_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 34);
            // 
            // Exit
            // 
            this.Exit.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Exit.Image = global::PrinoVex.MailMigration.Properties.Resources.m_exit;
            this.Exit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Exit.Name = "Exit";
            this.Exit.Size = new System.Drawing.Size(32, 31);
            this.Exit.Text = "Exit";
            this.Exit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Exit.Click += new System.EventHandler(this.Exit_Click);
            // 
            // picHeader
            // 
            this.picHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.picHeader.Image = global::PrinoVex.MailMigration.Properties.Resources.Header;
            this.picHeader.Location = new System.Drawing.Point(0, 24);
            this.picHeader.Margin = new System.Windows.Forms.Padding(0);
            this.picHeader.Name = "picHeader";
            this.picHeader.Size = new System.Drawing.Size(796, 82);
            this.picHeader.TabIndex = 26;
            this.picHeader.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(796, 583);
            this.Controls.Add(this.tbl_Main);
            this.Controls.Add(this.picHeader);
            this.Controls.Add(this.mainMenu);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrinoVex Mail Migration 2010";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.tbl_Main.ResumeLayout(false);
            this.tbl_Main.PerformLayout();
            this.pnlMainBody.ResumeLayout(false);
            this.ToolStripMain.ResumeLayout(false);
            this.ToolStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ImageList imageList;
        public System.Windows.Forms.MenuStrip mainMenu;
        public System.Windows.Forms.ToolStripMenuItem actionsToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem aboutUsToolStripMenuItem;
        public System.Windows.Forms.PictureBox picHeader;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lotusNotesPasswordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importMSGToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activateProductToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registerComponentToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem checkLogFileToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem viewReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preRequisiteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem folderMappingToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tbl_Main;
        public System.Windows.Forms.Panel pnlMainBody;
        private System.Windows.Forms.ToolStrip ToolStripMain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private PrinoVex.UIFramework.WelCome WelCome;
        internal System.Windows.Forms.ToolStripButton toolStrpHomeBtn;
        internal System.Windows.Forms.ToolStripButton toolStrpMigrationBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton Support;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton Helpbtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton Exit;
        private System.Windows.Forms.ToolStripMenuItem registerLotusNotesComponentToolStripMenuItem;
    }
}

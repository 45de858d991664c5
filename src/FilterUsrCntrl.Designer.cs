using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Domino;
using System.DirectoryServices;
using System.Management.Automation;
using log4net;
using PrinoVex;
using PrinoVex.MailMigration.Properties;
using System.Net.Mail;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;

namespace PrinoVex.MailMigration {
    partial class FilterUsrCntrl {
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterUsrCntrl));
            this.selectDestinationFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlThird = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnImportToExchange = new System.Windows.Forms.Button();
            this.exportBtn = new System.Windows.Forms.Button();
            this.pnlSecond = new System.Windows.Forms.Panel();
            this.tblFilterGroups = new System.Windows.Forms.TableLayoutPanel();
            this.gbxFilter = new System.Windows.Forms.GroupBox();
            this.chkJournal = new System.Windows.Forms.CheckBox();
            this.lblCategories = new System.Windows.Forms.Label();
            this.chkTasks = new System.Windows.Forms.CheckBox();
            this.chkCalenders = new System.Windows.Forms.CheckBox();
            this.chkContacts = new System.Windows.Forms.CheckBox();
            this.chkMails = new System.Windows.Forms.CheckBox();
            this.gbxToDoFilter = new System.Windows.Forms.GroupBox();
            this.dtToDoTo = new System.Windows.Forms.DateTimePicker();
            this.dtToDoFrom = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblToDoFrom = new System.Windows.Forms.Label();
            this.chkBoxToDoInterval = new System.Windows.Forms.CheckBox();
            this.gbxEmailFilter = new System.Windows.Forms.GroupBox();
            this.ChkBxHtmlFormat = new System.Windows.Forms.CheckBox();
            this.chkAllowDocLinks = new System.Windows.Forms.CheckBox();
            this.chkDisableLineWrapper = new System.Windows.Forms.CheckBox();
            this.chkExportSentItemsOnly = new System.Windows.Forms.CheckBox();
            this.lblEncryptionNote = new System.Windows.Forms.Label();
            this.chkBoxRemoveEncryption = new System.Windows.Forms.CheckBox();
            this.lblFolderSelect = new System.Windows.Forms.Label();
            this.txtExcludeFolders = new System.Windows.Forms.TextBox();
            this.chkBoxExcludeFolders = new System.Windows.Forms.CheckBox();
            this.dtEmailTo = new System.Windows.Forms.DateTimePicker();
            this.dtEmailFrom = new System.Windows.Forms.DateTimePicker();
            this.lblEmailTo = new System.Windows.Forms.Label();
            this.lblEmailFrom = new System.Windows.Forms.Label();
            this.chkBoxExcludeSentItems = new System.Windows.Forms.CheckBox();
            this.chkBoxExcludedDeletedItems = new System.Windows.Forms.CheckBox();
            this.chkBoxEmailInterval = new System.Windows.Forms.CheckBox();
            this.gbxCalenderFilter = new System.Windows.Forms.GroupBox();
            this.dtCalenderTo = new System.Windows.Forms.DateTimePicker();
            this.dtCalenderFrom = new System.Windows.Forms.DateTimePicker();
            this.lblCalenderTo = new System.Windows.Forms.Label();
            this.lblCalenderFrom = new System.Windows.Forms.Label();
            this.chkBoxCalenderInterval = new System.Windows.Forms.CheckBox();
            this.pnlFirst = new System.Windows.Forms.Panel();
            this.lblFilter = new System.Windows.Forms.Label();
            this.tblMain.SuspendLayout();
            this.pnlThird.SuspendLayout();
            this.pnlSecond.SuspendLayout();
            this.tblFilterGroups.SuspendLayout();
            this.gbxFilter.SuspendLayout();
            this.gbxToDoFilter.SuspendLayout();
            this.gbxEmailFilter.SuspendLayout();
            this.gbxCalenderFilter.SuspendLayout();
            this.pnlFirst.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "FOLDER05.ICO");
            this.imageList.Images.SetKeyName(1, "Person.ico");
            // 
            // tblMain
            // 
            this.tblMain.BackColor = System.Drawing.Color.Transparent;
            this.tblMain.BackgroundImage = global::PrinoVex.MailMigration.Properties.Resources.back;
            this.tblMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tblMain.ColumnCount = 1;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Controls.Add(this.pnlThird, 0, 2);
            this.tblMain.Controls.Add(this.pnlSecond, 0, 1);
            this.tblMain.Controls.Add(this.pnlFirst, 0, 0);
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Margin = new System.Windows.Forms.Padding(0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 3;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tblMain.Size = new System.Drawing.Size(807, 489);
            this.tblMain.TabIndex = 28;
            // 
            // pnlThird
            // 
            this.pnlThird.BackColor = System.Drawing.Color.Transparent;
            this.pnlThird.BackgroundImage = global::PrinoVex.MailMigration.Properties.Resources.back3;
            this.pnlThird.Controls.Add(this.btnCancel);
            this.pnlThird.Controls.Add(this.btnPrevious);
            this.pnlThird.Controls.Add(this.btnImportToExchange);
            this.pnlThird.Controls.Add(this.exportBtn);
            this.pnlThird.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlThird.Location = new System.Drawing.Point(0, 445);
            this.pnlThird.Margin = new System.Windows.Forms.Padding(0);
            this.pnlThird.Name = "pnlThird";
            this.pnlThird.Size = new System.Drawing.Size(807, 44);
            this.pnlThird.TabIndex = 33;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(680, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 29);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click_1);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnPrevious.BackColor = System.Drawing.Color.White;
            this.btnPrevious.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrevious.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnPrevious.Location = new System.Drawing.Point(437, 9);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(115, 29);
            this.btnPrevious.TabIndex = 5;
            this.btnPrevious.Text = " < Previous";
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click_1);
            // 
            // btnImportToExchange
            // 
            this.btnImportToExchange.Location = new System.Drawing.Point(8, 13);
            this.btnImportToExchange.Name = "btnImportToExchange";
            this.btnImportToExchange.Size = new System.Drawing.Size(141, 26);
            this.btnImportToExchange.TabIndex = 4;
            this.btnImportToExchange.Text = "Import to Exchange";
            this.btnImportToExchange.UseVisualStyleBackColor = true;
            this.btnImportToExchange.Visible = false;
            // 
            // exportBtn
            // 
            this.exportBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.exportBtn.BackColor = System.Drawing.Color.White;
            this.exportBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportBtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.exportBtn.Location = new System.Drawing.Point(558, 9);
            this.exportBtn.Name = "exportBtn";
            this.exportBtn.Size = new System.Drawing.Size(115, 29);
            this.exportBtn.TabIndex = 3;
            this.exportBtn.Text = "Export  >";
            this.exportBtn.UseVisualStyleBackColor = false;
            this.exportBtn.Click += new System.EventHandler(this.exportBtn_Click);
            // 
            // pnlSecond
            // 
            this.pnlSecond.Controls.Add(this.tblFilterGroups);
            this.pnlSecond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSecond.Location = new System.Drawing.Point(0, 20);
            this.pnlSecond.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSecond.Name = "pnlSecond";
            this.pnlSecond.Size = new System.Drawing.Size(807, 425);
            this.pnlSecond.TabIndex = 31;
            // 
            // tblFilterGroups
            // 
            this.tblFilterGroups.ColumnCount = 1;
            this.tblFilterGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblFilterGroups.Controls.Add(this.gbxFilter, 0, 0);
            this.tblFilterGroups.Controls.Add(this.gbxToDoFilter, 0, 3);
            this.tblFilterGroups.Controls.Add(this.gbxEmailFilter, 0, 1);
            this.tblFilterGroups.Controls.Add(this.gbxCalenderFilter, 0, 2);
            this.tblFilterGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblFilterGroups.Location = new System.Drawing.Point(0, 0);
            this.tblFilterGroups.Name = "tblFilterGroups";
            this.tblFilterGroups.RowCount = 4;
            this.tblFilterGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tblFilterGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblFilterGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tblFilterGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tblFilterGroups.Size = new System.Drawing.Size(807, 425);
            this.tblFilterGroups.TabIndex = 12;
            // 
            // gbxFilter
            // 
            this.gbxFilter.BackColor = System.Drawing.Color.Transparent;
            this.gbxFilter.Controls.Add(this.chkJournal);
            this.gbxFilter.Controls.Add(this.lblCategories);
            this.gbxFilter.Controls.Add(this.chkTasks);
            this.gbxFilter.Controls.Add(this.chkCalenders);
            this.gbxFilter.Controls.Add(this.chkContacts);
            this.gbxFilter.Controls.Add(this.chkMails);
            this.gbxFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxFilter.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxFilter.ForeColor = System.Drawing.Color.MidnightBlue;
            this.gbxFilter.Location = new System.Drawing.Point(3, 3);
            this.gbxFilter.Name = "gbxFilter";
            this.gbxFilter.Size = new System.Drawing.Size(801, 69);
            this.gbxFilter.TabIndex = 0;
            this.gbxFilter.TabStop = false;
            this.gbxFilter.Text = "Select Categories";
            // 
            // chkJournal
            // 
            this.chkJournal.AutoSize = true;
            this.chkJournal.BackColor = System.Drawing.Color.Transparent;
            this.chkJournal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.chkJournal.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkJournal.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkJournal.ForeColor = System.Drawing.Color.Black;
            this.chkJournal.Image = global::PrinoVex.MailMigration.Properties.Resources.journal;
            this.chkJournal.Location = new System.Drawing.Point(650, 16);
            this.chkJournal.Name = "chkJournal";
            this.chkJournal.Size = new System.Drawing.Size(81, 49);
            this.chkJournal.TabIndex = 5;
            this.chkJournal.Text = "Journals";
            this.chkJournal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkJournal.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.chkJournal.UseVisualStyleBackColor = false;
            // 
            // lblCategories
            // 
            this.lblCategories.AutoSize = true;
            this.lblCategories.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCategories.ForeColor = System.Drawing.Color.Black;
            this.lblCategories.Location = new System.Drawing.Point(13, 28);
            this.lblCategories.Name = "lblCategories";
            this.lblCategories.Size = new System.Drawing.Size(0, 13);
            this.lblCategories.TabIndex = 4;
            // 
            // chkTasks
            // 
            this.chkTasks.AutoSize = true;
            this.chkTasks.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkTasks.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkTasks.ForeColor = System.Drawing.Color.Black;
            this.chkTasks.Image = global::PrinoVex.MailMigration.Properties.Resources.task;
            this.chkTasks.Location = new System.Drawing.Point(490, 16);
            this.chkTasks.Name = "chkTasks";
            this.chkTasks.Size = new System.Drawing.Size(64, 49);
            this.chkTasks.TabIndex = 3;
            this.chkTasks.Text = "Tasks";
            this.chkTasks.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkTasks.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.chkTasks.UseVisualStyleBackColor = true;
            this.chkTasks.CheckedChanged += new System.EventHandler(this.chkTasks_CheckedChanged);
            // 
            // chkCalenders
            // 
            this.chkCalenders.AutoSize = true;
            this.chkCalenders.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkCalenders.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkCalenders.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCalenders.ForeColor = System.Drawing.Color.Black;
            this.chkCalenders.Image = global::PrinoVex.MailMigration.Properties.Resources.calender;
            this.chkCalenders.Location = new System.Drawing.Point(330, 16);
            this.chkCalenders.Name = "chkCalenders";
            this.chkCalenders.Size = new System.Drawing.Size(91, 49);
            this.chkCalenders.TabIndex = 2;
            this.chkCalenders.Text = "Calendars";
            this.chkCalenders.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.chkCalenders.UseVisualStyleBackColor = true;
            this.chkCalenders.CheckedChanged += new System.EventHandler(this.chkCalenders_CheckedChanged);
            // 
            // chkContacts
            // 
            this.chkContacts.AutoSize = true;
            this.chkContacts.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkContacts.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkContacts.ForeColor = System.Drawing.Color.Black;
            this.chkContacts.Image = global::PrinoVex.MailMigration.Properties.Resources.contacts;
            this.chkContacts.Location = new System.Drawing.Point(170, 16);
            this.chkContacts.Name = "chkContacts";
            this.chkContacts.Size = new System.Drawing.Size(82, 49);
            this.chkContacts.TabIndex = 1;
            this.chkContacts.Text = "Contacts";
            this.chkContacts.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.chkContacts.UseVisualStyleBackColor = true;
            // 
            // chkMails
            // 
            this.chkMails.AutoSize = true;
            this.chkMails.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkMails.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkMails.ForeColor = System.Drawing.Color.Black;
            this.chkMails.Image = global::PrinoVex.MailMigration.Properties.Resources.email;
            this.chkMails.Location = new System.Drawing.Point(10, 16);
            this.chkMails.Name = "chkMails";
            this.chkMails.Size = new System.Drawing.Size(59, 49);
            this.chkMails.TabIndex = 0;
            this.chkMails.Text = "Mails";
            this.chkMails.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.chkMails.UseVisualStyleBackColor = true;
            this.chkMails.CheckedChanged += new System.EventHandler(this.chkMails_CheckedChanged);
            // 
            // gbxToDoFilter
            // 
            this.gbxToDoFilter.BackColor = System.Drawing.Color.Transparent;
            this.gbxToDoFilter.Controls.Add(this.dtToDoTo);
            this.gbxToDoFilter.Controls.Add(this.dtToDoFrom);
            this.gbxToDoFilter.Controls.Add(this.lblTo);
            this.gbxToDoFilter.Controls.Add(this.lblToDoFrom);
            this.gbxToDoFilter.Controls.Add(this.chkBoxToDoInterval);
            this.gbxToDoFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxToDoFilter.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxToDoFilter.ForeColor = System.Drawing.Color.MidnightBlue;
            this.gbxToDoFilter.Location = new System.Drawing.Point(3, 381);
            this.gbxToDoFilter.Name = "gbxToDoFilter";
            this.gbxToDoFilter.Size = new System.Drawing.Size(801, 41);
            this.gbxToDoFilter.TabIndex = 11;
            this.gbxToDoFilter.TabStop = false;
            this.gbxToDoFilter.Text = "To Do Filters";
            // 
            // dtToDoTo
            // 
            this.dtToDoTo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtToDoTo.Location = new System.Drawing.Point(539, 14);
            this.dtToDoTo.Name = "dtToDoTo";
            this.dtToDoTo.Size = new System.Drawing.Size(222, 21);
            this.dtToDoTo.TabIndex = 4;
            // 
            // dtToDoFrom
            // 
            this.dtToDoFrom.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtToDoFrom.Location = new System.Drawing.Point(262, 14);
            this.dtToDoFrom.Name = "dtToDoFrom";
            this.dtToDoFrom.Size = new System.Drawing.Size(224, 21);
            this.dtToDoFrom.TabIndex = 3;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTo.ForeColor = System.Drawing.Color.Black;
            this.lblTo.Location = new System.Drawing.Point(503, 18);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(30, 13);
            this.lblTo.TabIndex = 2;
            this.lblTo.Text = "To :";
            // 
            // lblToDoFrom
            // 
            this.lblToDoFrom.AutoSize = true;
            this.lblToDoFrom.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToDoFrom.ForeColor = System.Drawing.Color.Black;
            this.lblToDoFrom.Location = new System.Drawing.Point(214, 19);
            this.lblToDoFrom.Name = "lblToDoFrom";
            this.lblToDoFrom.Size = new System.Drawing.Size(45, 13);
            this.lblToDoFrom.TabIndex = 1;
            this.lblToDoFrom.Text = "From :";
            // 
            // chkBoxToDoInterval
            // 
            this.chkBoxToDoInterval.AutoSize = true;
            this.chkBoxToDoInterval.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxToDoInterval.ForeColor = System.Drawing.Color.Black;
            this.chkBoxToDoInterval.Location = new System.Drawing.Point(10, 19);
            this.chkBoxToDoInterval.Name = "chkBoxToDoInterval";
            this.chkBoxToDoInterval.Size = new System.Drawing.Size(96, 17);
            this.chkBoxToDoInterval.TabIndex = 0;
            this.chkBoxToDoInterval.Text = "Start From";
            this.chkBoxToDoInterval.UseVisualStyleBackColor = true;
            this.chkBoxToDoInterval.CheckedChanged += new System.EventHandler(this.chkBoxToDoInterval_CheckedChanged);
            // 
            // gbxEmailFilter
            // 
            this.gbxEmailFilter.BackColor = System.Drawing.Color.Transparent;
            this.gbxEmailFilter.Controls.Add(this.ChkBxHtmlFormat);
            this.gbxEmailFilter.Controls.Add(this.chkAllowDocLinks);
            this.gbxEmailFilter.Controls.Add(this.chkDisableLineWrapper);
            this.gbxEmailFilter.Controls.Add(this.chkExportSentItemsOnly);
            this.gbxEmailFilter.Controls.Add(this.lblEncryptionNote);
            this.gbxEmailFilter.Controls.Add(this.chkBoxRemoveEncryption);
            this.gbxEmailFilter.Controls.Add(this.lblFolderSelect);
            this.gbxEmailFilter.Controls.Add(this.txtExcludeFolders);
            this.gbxEmailFilter.Controls.Add(this.chkBoxExcludeFolders);
            this.gbxEmailFilter.Controls.Add(this.dtEmailTo);
            this.gbxEmailFilter.Controls.Add(this.dtEmailFrom);
            this.gbxEmailFilter.Controls.Add(this.lblEmailTo);
            this.gbxEmailFilter.Controls.Add(this.lblEmailFrom);
            this.gbxEmailFilter.Controls.Add(this.chkBoxExcludeSentItems);
            this.gbxEmailFilter.Controls.Add(this.chkBoxExcludedDeletedItems);
            this.gbxEmailFilter.Controls.Add(this.chkBoxEmailInterval);
            this.gbxEmailFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxEmailFilter.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxEmailFilter.ForeColor = System.Drawing.Color.MidnightBlue;
            this.gbxEmailFilter.Location = new System.Drawing.Point(3, 78);
            this.gbxEmailFilter.Name = "gbxEmailFilter";
            this.gbxEmailFilter.Size = new System.Drawing.Size(801, 246);
            this.gbxEmailFilter.TabIndex = 9;
            this.gbxEmailFilter.TabStop = false;
            this.gbxEmailFilter.Text = "Email Filters";
            // 
            // ChkBxHtmlFormat
            // 
            this.ChkBxHtmlFormat.AutoSize = true;
            this.ChkBxHtmlFormat.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChkBxHtmlFormat.ForeColor = System.Drawing.Color.Black;
            this.ChkBxHtmlFormat.Location = new System.Drawing.Point(10, 172);
            this.ChkBxHtmlFormat.Name = "ChkBxHtmlFormat";
            this.ChkBxHtmlFormat.Size = new System.Drawing.Size(60, 17);
            this.ChkBxHtmlFormat.TabIndex = 16;
            this.ChkBxHtmlFormat.Text = "HTML";
            this.ChkBxHtmlFormat.UseVisualStyleBackColor = true;
            this.ChkBxHtmlFormat.CheckStateChanged += new System.EventHandler(this.ChkBxHtmlFormat_CheckStateChanged);
            // 
            // chkAllowDocLinks
            // 
            this.chkAllowDocLinks.AutoSize = true;
            this.chkAllowDocLinks.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAllowDocLinks.ForeColor = System.Drawing.Color.Black;
            this.chkAllowDocLinks.Location = new System.Drawing.Point(10, 143);
            this.chkAllowDocLinks.Name = "chkAllowDocLinks";
            this.chkAllowDocLinks.Size = new System.Drawing.Size(127, 17);
            this.chkAllowDocLinks.TabIndex = 15;
            this.chkAllowDocLinks.Text = "Allow Doc Links";
            this.chkAllowDocLinks.UseVisualStyleBackColor = true;
            // 
            // chkDisableLineWrapper
            // 
            this.chkDisableLineWrapper.AutoSize = true;
            this.chkDisableLineWrapper.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDisableLineWrapper.ForeColor = System.Drawing.Color.Black;
            this.chkDisableLineWrapper.Location = new System.Drawing.Point(10, 201);
            this.chkDisableLineWrapper.Name = "chkDisableLineWrapper";
            this.chkDisableLineWrapper.Size = new System.Drawing.Size(165, 17);
            this.chkDisableLineWrapper.TabIndex = 14;
            this.chkDisableLineWrapper.Text = "Disable Line Wrapper";
            this.chkDisableLineWrapper.UseVisualStyleBackColor = true;
            // 
            // chkExportSentItemsOnly
            // 
            this.chkExportSentItemsOnly.AutoSize = true;
            this.chkExportSentItemsOnly.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkExportSentItemsOnly.ForeColor = System.Drawing.Color.Black;
            this.chkExportSentItemsOnly.Location = new System.Drawing.Point(262, 172);
            this.chkExportSentItemsOnly.Name = "chkExportSentItemsOnly";
            this.chkExportSentItemsOnly.Size = new System.Drawing.Size(144, 17);
            this.chkExportSentItemsOnly.TabIndex = 13;
            this.chkExportSentItemsOnly.Text = "Export Sent Items";
            this.chkExportSentItemsOnly.UseVisualStyleBackColor = true;
            this.chkExportSentItemsOnly.Visible = false;
            this.chkExportSentItemsOnly.CheckedChanged += new System.EventHandler(this.chkExportSentItemsOnly_CheckedChanged);
            // 
            // lblEncryptionNote
            // 
            this.lblEncryptionNote.AutoSize = true;
            this.lblEncryptionNote.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEncryptionNote.ForeColor = System.Drawing.Color.Black;
            this.lblEncryptionNote.Location = new System.Drawing.Point(259, 133);
            this.lblEncryptionNote.Name = "lblEncryptionNote";
            this.lblEncryptionNote.Size = new System.Drawing.Size(331, 13);
            this.lblEncryptionNote.TabIndex = 12;
            this.lblEncryptionNote.Text = "This option may slow the overall migration performance.";
            // 
            // chkBoxRemoveEncryption
            // 
            this.chkBoxRemoveEncryption.AutoSize = true;
            this.chkBoxRemoveEncryption.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxRemoveEncryption.ForeColor = System.Drawing.Color.OrangeRed;
            this.chkBoxRemoveEncryption.Location = new System.Drawing.Point(262, 113);
            this.chkBoxRemoveEncryption.Name = "chkBoxRemoveEncryption";
            this.chkBoxRemoveEncryption.Size = new System.Drawing.Size(192, 17);
            this.chkBoxRemoveEncryption.TabIndex = 11;
            this.chkBoxRemoveEncryption.Text = "Remove Email Encryption";
            this.chkBoxRemoveEncryption.UseVisualStyleBackColor = true;
            this.chkBoxRemoveEncryption.CheckedChanged += new System.EventHandler(this.chkBoxRemoveEncryption_CheckedChanged);
            // 
            // lblFolderSelect
            // 
            this.lblFolderSelect.AutoSize = true;
            this.lblFolderSelect.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFolderSelect.ForeColor = System.Drawing.Color.Black;
            this.lblFolderSelect.Location = new System.Drawing.Point(259, 74);
            this.lblFolderSelect.Name = "lblFolderSelect";
            this.lblFolderSelect.Size = new System.Drawing.Size(378, 13);
            this.lblFolderSelect.TabIndex = 9;
            this.lblFolderSelect.Text = "Enter comma separated folder names (For ex : Folder1, Folder2)";
            // 
            // txtExcludeFolders
            // 
            this.txtExcludeFolders.Location = new System.Drawing.Point(262, 53);
            this.txtExcludeFolders.Name = "txtExcludeFolders";
            this.txtExcludeFolders.Size = new System.Drawing.Size(499, 21);
            this.txtExcludeFolders.TabIndex = 8;
            // 
            // chkBoxExcludeFolders
            // 
            this.chkBoxExcludeFolders.AutoSize = true;
            this.chkBoxExcludeFolders.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxExcludeFolders.ForeColor = System.Drawing.Color.Black;
            this.chkBoxExcludeFolders.Location = new System.Drawing.Point(10, 53);
            this.chkBoxExcludeFolders.Name = "chkBoxExcludeFolders";
            this.chkBoxExcludeFolders.Size = new System.Drawing.Size(146, 17);
            this.chkBoxExcludeFolders.TabIndex = 7;
            this.chkBoxExcludeFolders.Text = "Exclude Folder(s) ";
            this.chkBoxExcludeFolders.UseVisualStyleBackColor = true;
            this.chkBoxExcludeFolders.CheckedChanged += new System.EventHandler(this.chkBoxExcludeFolders_CheckedChanged);
            // 
            // dtEmailTo
            // 
            this.dtEmailTo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtEmailTo.Location = new System.Drawing.Point(539, 19);
            this.dtEmailTo.Name = "dtEmailTo";
            this.dtEmailTo.Size = new System.Drawing.Size(222, 21);
            this.dtEmailTo.TabIndex = 6;
            // 
            // dtEmailFrom
            // 
            this.dtEmailFrom.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtEmailFrom.Location = new System.Drawing.Point(262, 19);
            this.dtEmailFrom.Name = "dtEmailFrom";
            this.dtEmailFrom.Size = new System.Drawing.Size(224, 21);
            this.dtEmailFrom.TabIndex = 5;
            // 
            // lblEmailTo
            // 
            this.lblEmailTo.AutoSize = true;
            this.lblEmailTo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmailTo.ForeColor = System.Drawing.Color.Black;
            this.lblEmailTo.Location = new System.Drawing.Point(502, 23);
            this.lblEmailTo.Name = "lblEmailTo";
            this.lblEmailTo.Size = new System.Drawing.Size(30, 13);
            this.lblEmailTo.TabIndex = 4;
            this.lblEmailTo.Text = "To :";
            // 
            // lblEmailFrom
            // 
            this.lblEmailFrom.AutoSize = true;
            this.lblEmailFrom.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmailFrom.ForeColor = System.Drawing.Color.Black;
            this.lblEmailFrom.Location = new System.Drawing.Point(214, 22);
            this.lblEmailFrom.Name = "lblEmailFrom";
            this.lblEmailFrom.Size = new System.Drawing.Size(45, 13);
            this.lblEmailFrom.TabIndex = 3;
            this.lblEmailFrom.Text = "From :";
            // 
            // chkBoxExcludeSentItems
            // 
            this.chkBoxExcludeSentItems.AutoSize = true;
            this.chkBoxExcludeSentItems.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxExcludeSentItems.ForeColor = System.Drawing.Color.Black;
            this.chkBoxExcludeSentItems.Location = new System.Drawing.Point(10, 113);
            this.chkBoxExcludeSentItems.Name = "chkBoxExcludeSentItems";
            this.chkBoxExcludeSentItems.Size = new System.Drawing.Size(152, 17);
            this.chkBoxExcludeSentItems.TabIndex = 2;
            this.chkBoxExcludeSentItems.Text = "Exclude Sent Items";
            this.chkBoxExcludeSentItems.UseVisualStyleBackColor = true;
            this.chkBoxExcludeSentItems.CheckedChanged += new System.EventHandler(this.chkBoxExcludeSentItems_CheckedChanged);
            // 
            // chkBoxExcludedDeletedItems
            // 
            this.chkBoxExcludedDeletedItems.AutoSize = true;
            this.chkBoxExcludedDeletedItems.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxExcludedDeletedItems.ForeColor = System.Drawing.Color.Black;
            this.chkBoxExcludedDeletedItems.Location = new System.Drawing.Point(10, 83);
            this.chkBoxExcludedDeletedItems.Name = "chkBoxExcludedDeletedItems";
            this.chkBoxExcludedDeletedItems.Size = new System.Drawing.Size(173, 17);
            this.chkBoxExcludedDeletedItems.TabIndex = 1;
            this.chkBoxExcludedDeletedItems.Text = "Exclude Deleted Items";
            this.chkBoxExcludedDeletedItems.UseVisualStyleBackColor = true;
            // 
            // chkBoxEmailInterval
            // 
            this.chkBoxEmailInterval.AutoSize = true;
            this.chkBoxEmailInterval.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxEmailInterval.ForeColor = System.Drawing.Color.Black;
            this.chkBoxEmailInterval.Location = new System.Drawing.Point(10, 23);
            this.chkBoxEmailInterval.Name = "chkBoxEmailInterval";
            this.chkBoxEmailInterval.Size = new System.Drawing.Size(163, 17);
            this.chkBoxEmailInterval.TabIndex = 0;
            this.chkBoxEmailInterval.Text = "Received On Interval";
            this.chkBoxEmailInterval.UseVisualStyleBackColor = true;
            this.chkBoxEmailInterval.CheckedChanged += new System.EventHandler(this.chkBoxEmailInterval_CheckedChanged);
            // 
            // gbxCalenderFilter
            // 
            this.gbxCalenderFilter.BackColor = System.Drawing.Color.Transparent;
            this.gbxCalenderFilter.Controls.Add(this.dtCalenderTo);
            this.gbxCalenderFilter.Controls.Add(this.dtCalenderFrom);
            this.gbxCalenderFilter.Controls.Add(this.lblCalenderTo);
            this.gbxCalenderFilter.Controls.Add(this.lblCalenderFrom);
            this.gbxCalenderFilter.Controls.Add(this.chkBoxCalenderInterval);
            this.gbxCalenderFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxCalenderFilter.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxCalenderFilter.ForeColor = System.Drawing.Color.MidnightBlue;
            this.gbxCalenderFilter.Location = new System.Drawing.Point(3, 330);
            this.gbxCalenderFilter.Name = "gbxCalenderFilter";
            this.gbxCalenderFilter.Size = new System.Drawing.Size(801, 45);
            this.gbxCalenderFilter.TabIndex = 10;
            this.gbxCalenderFilter.TabStop = false;
            this.gbxCalenderFilter.Text = "Calendar Filters";
            // 
            // dtCalenderTo
            // 
            this.dtCalenderTo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtCalenderTo.Location = new System.Drawing.Point(539, 15);
            this.dtCalenderTo.Name = "dtCalenderTo";
            this.dtCalenderTo.Size = new System.Drawing.Size(222, 21);
            this.dtCalenderTo.TabIndex = 4;
            // 
            // dtCalenderFrom
            // 
            this.dtCalenderFrom.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtCalenderFrom.Location = new System.Drawing.Point(262, 16);
            this.dtCalenderFrom.Name = "dtCalenderFrom";
            this.dtCalenderFrom.Size = new System.Drawing.Size(224, 21);
            this.dtCalenderFrom.TabIndex = 3;
            // 
            // lblCalenderTo
            // 
            this.lblCalenderTo.AutoSize = true;
            this.lblCalenderTo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalenderTo.ForeColor = System.Drawing.Color.Black;
            this.lblCalenderTo.Location = new System.Drawing.Point(503, 19);
            this.lblCalenderTo.Name = "lblCalenderTo";
            this.lblCalenderTo.Size = new System.Drawing.Size(30, 13);
            this.lblCalenderTo.TabIndex = 2;
            this.lblCalenderTo.Text = "To :";
            // 
            // lblCalenderFrom
            // 
            this.lblCalenderFrom.AutoSize = true;
            this.lblCalenderFrom.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalenderFrom.ForeColor = System.Drawing.Color.Black;
            this.lblCalenderFrom.Location = new System.Drawing.Point(214, 20);
            this.lblCalenderFrom.Name = "lblCalenderFrom";
            this.lblCalenderFrom.Size = new System.Drawing.Size(45, 13);
            this.lblCalenderFrom.TabIndex = 1;
            this.lblCalenderFrom.Text = "From :";
            // 
            // chkBoxCalenderInterval
            // 
            this.chkBoxCalenderInterval.AutoSize = true;
            this.chkBoxCalenderInterval.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxCalenderInterval.ForeColor = System.Drawing.Color.Black;
            this.chkBoxCalenderInterval.Location = new System.Drawing.Point(10, 20);
            this.chkBoxCalenderInterval.Name = "chkBoxCalenderInterval";
            this.chkBoxCalenderInterval.Size = new System.Drawing.Size(96, 17);
            this.chkBoxCalenderInterval.TabIndex = 0;
            this.chkBoxCalenderInterval.Text = "Start From";
            this.chkBoxCalenderInterval.UseVisualStyleBackColor = true;
            this.chkBoxCalenderInterval.CheckedChanged += new System.EventHandler(this.chkBoxCalenderInterval_CheckedChanged);
            // 
            // pnlFirst
            // 
            this.pnlFirst.BackColor = System.Drawing.Color.Black;
            this.pnlFirst.Controls.Add(this.lblFilter);
            this.pnlFirst.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFirst.Location = new System.Drawing.Point(0, 0);
            this.pnlFirst.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFirst.Name = "pnlFirst";
            this.pnlFirst.Size = new System.Drawing.Size(807, 20);
            this.pnlFirst.TabIndex = 32;
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilter.ForeColor = System.Drawing.Color.White;
            this.lblFilter.Location = new System.Drawing.Point(5, 4);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(149, 13);
            this.lblFilter.TabIndex = 0;
            this.lblFilter.Text = "Step 3: Select Criteria";
            // 
            // FilterUsrCntrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.tblMain);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FilterUsrCntrl";
            this.Size = new System.Drawing.Size(807, 489);
            this.Load += new System.EventHandler(this.FilterUsrCntrl_Load);
            this.tblMain.ResumeLayout(false);
            this.pnlThird.ResumeLayout(false);
            this.pnlSecond.ResumeLayout(false);
            this.tblFilterGroups.ResumeLayout(false);
            this.gbxFilter.ResumeLayout(false);
            this.gbxFilter.PerformLayout();
            this.gbxToDoFilter.ResumeLayout(false);
            this.gbxToDoFilter.PerformLayout();
            this.gbxEmailFilter.ResumeLayout(false);
            this.gbxEmailFilter.PerformLayout();
            this.gbxCalenderFilter.ResumeLayout(false);
            this.gbxCalenderFilter.PerformLayout();
            this.pnlFirst.ResumeLayout(false);
            this.pnlFirst.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.Panel pnlSecond;
        private System.Windows.Forms.GroupBox gbxFilter;
        private System.Windows.Forms.Label lblCategories;
        private System.Windows.Forms.CheckBox chkTasks;
        private System.Windows.Forms.CheckBox chkCalenders;
        private System.Windows.Forms.CheckBox chkContacts;
        private System.Windows.Forms.CheckBox chkMails;
        private System.Windows.Forms.Panel pnlFirst;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.GroupBox gbxToDoFilter;
        private System.Windows.Forms.DateTimePicker dtToDoTo;
        private System.Windows.Forms.DateTimePicker dtToDoFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblToDoFrom;
        private System.Windows.Forms.CheckBox chkBoxToDoInterval;
        private System.Windows.Forms.GroupBox gbxCalenderFilter;
        private System.Windows.Forms.DateTimePicker dtCalenderTo;
        private System.Windows.Forms.DateTimePicker dtCalenderFrom;
        private System.Windows.Forms.Label lblCalenderTo;
        private System.Windows.Forms.Label lblCalenderFrom;
        private System.Windows.Forms.CheckBox chkBoxCalenderInterval;
        private System.Windows.Forms.GroupBox gbxEmailFilter;
        private System.Windows.Forms.DateTimePicker dtEmailTo;
        private System.Windows.Forms.DateTimePicker dtEmailFrom;
        private System.Windows.Forms.Label lblEmailTo;
        private System.Windows.Forms.Label lblEmailFrom;
        private System.Windows.Forms.CheckBox chkBoxExcludeSentItems;
        private System.Windows.Forms.CheckBox chkBoxExcludedDeletedItems;
        private System.Windows.Forms.CheckBox chkBoxEmailInterval;
        private System.Windows.Forms.TableLayoutPanel tblFilterGroups;
        private System.Windows.Forms.Label lblFolderSelect;
        public System.Windows.Forms.TextBox txtExcludeFolders;
        private System.Windows.Forms.CheckBox chkBoxExcludeFolders;
        public System.Windows.Forms.ImageList imageList;
        public System.Windows.Forms.Panel pnlThird;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnImportToExchange;
        public System.Windows.Forms.Button exportBtn;
        private System.Windows.Forms.CheckBox chkBoxRemoveEncryption;
        private System.Windows.Forms.Label lblEncryptionNote;
        private System.Windows.Forms.CheckBox chkJournal;
        private System.Windows.Forms.CheckBox chkExportSentItemsOnly;
        private System.Windows.Forms.CheckBox chkDisableLineWrapper;
        private System.Windows.Forms.CheckBox chkAllowDocLinks;
        public System.Windows.Forms.CheckBox ChkBxHtmlFormat;

    }
}

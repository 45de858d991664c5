/*
 * Shows the migration status as two read-only grids, one for mailboxes in progress and one for
 * completed ones, and saves the outcome as XML files in the application's startup folder. On load
 * it builds three DataTables and fills two of them from earlier XML files. OK writes all three
 * tables back, first adding this run's row count to today's entry in the retain-dates table, and
 * then closes the main form. Cancel asks for confirmation, sets the main form's cancel flag and
 * closes both forms. Export writes the completed grid to a CSV file the user picks.
 */
namespace PrinoVex.MailMigration
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using log4net;

    using PrinoVex.Gadgets;
    using PrinoVex.MailMigration.Properties;

    /// <summary>
    /// Shows the current and final status of the mailbox migration.
    /// </summary>
    public class StatusReport : Form
    {
        #region Members

        #region Public Members

        /// <summary>
        /// One shared logger for every instance; each catch block in this form writes the message
        /// and the stack trace to it.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger("StatusReport class");
        public DataGridView grdvwCurrent;
        public DataGridView grdvwComplete;
        public Label lblTotalProgress;
        public StatusStrip statusStripForImportMailboxes;
        public ToolStripStatusLabel toolStripStatusLabel1;
        public Button btnOk;
        /// <summary>
        /// Placed below the 414-pixel client area and hidden at design time.
        /// </summary>
        public DataGridView dataGridView1;
        public Label lblCurrectStatus;

        #endregion

        #region Private Members
        private System.ComponentModel.IContainer components;
        private Panel pnlAction;
        public ProgressBar prgBarFinalStatus;
        public Button btnCancel;
        private FolderBrowserDialog folderBrowserForSaveCSV;
        private SaveFileDialog saveReportFileDialog;
        /// <summary>
        /// Form Variable
        /// </summary>
        private MainForm m_objMainForm;

        /// <summary>
        /// Holds the MigrationReport.xml rows. Every column is a string, and the table is rewritten
        /// to the same file when OK is clicked.
        /// </summary>
        public DataTable m_objReportDataTable;
        /// <summary>
        /// Holds the rows for CurrMigrationReport.xml. Its row count is the number added to today's
        /// retain-date entry.
        /// </summary>
        public DataTable m_objCurrReportTable;
        private DataTable m_objRetainDateTable;
        /// <summary>
        /// Replaced by each upload method that finds its file, so it ends up holding whichever
        /// table was loaded last.
        /// </summary>
        private DataSet m_objDataSet;
        public int m_iTotalNsfFileCount;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewImageColumn1;
        private DataGridViewTextBoxColumn dataGridViewImageColumn2;
        private DataGridViewTextBoxColumn dataGridViewImageColumn3;
        private DataGridViewTextBoxColumn dataGridViewImageColumn5;
        private DataGridViewTextBoxColumn colJournals;
        private DataGridViewTextBoxColumn colSize;
        private DataGridViewTextBoxColumn colTime;
        private DataGridViewTextBoxColumn colMailboxName;
        private DataGridViewImageColumn colMails;
        private DataGridViewImageColumn colContacts;
        private DataGridViewImageColumn colCalender;
        private DataGridViewImageColumn colTasks;
        private DataGridViewImageColumn colJournal;
        /// <summary>
        /// Hidden by StatusReport_Load; because the field is public, code outside this form can
        /// change that.
        /// </summary>
        public Button btnExport;
        #endregion
        #endregion

        #region Construction & Deletion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates a container and the constructor sets components to
            // null, so this check is what stops a NullReferenceException during Dispose.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusReport));
            this.grdvwCurrent = new System.Windows.Forms.DataGridView();
            this.colMailboxName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMails = new System.Windows.Forms.DataGridViewImageColumn();
            this.colContacts = new System.Windows.Forms.DataGridViewImageColumn();
            this.colCalender = new System.Windows.Forms.DataGridViewImageColumn();
            this.colTasks = new System.Windows.Forms.DataGridViewImageColumn();
            this.colJournal = new System.Windows.Forms.DataGridViewImageColumn();
            this.grdvwComplete = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colJournals = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblTotalProgress = new System.Windows.Forms.Label();
            this.statusStripForImportMailboxes = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.lblCurrectStatus = new System.Windows.Forms.Label();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.prgBarFinalStatus = new System.Windows.Forms.ProgressBar();
            this.folderBrowserForSaveCSV = new System.Windows.Forms.FolderBrowserDialog();
            this.saveReportFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.grdvwCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvwComplete)).BeginInit();
            this.statusStripForImportMailboxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.pnlAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdvwCurrent
            // 
            this.grdvwCurrent.AllowUserToAddRows = false;
            this.grdvwCurrent.AllowUserToDeleteRows = false;
            this.grdvwCurrent.AllowUserToResizeRows = false;
            this.grdvwCurrent.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdvwCurrent.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grdvwCurrent.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdvwCurrent.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMailboxName,
            this.colMails,
            this.colContacts,
            this.colCalender,
            this.colTasks,
            this.colJournal});
            this.grdvwCurrent.Location = new System.Drawing.Point(3, 23);
            this.grdvwCurrent.Margin = new System.Windows.Forms.Padding(0);
            this.grdvwCurrent.MultiSelect = false;
            this.grdvwCurrent.Name = "grdvwCurrent";
            this.grdvwCurrent.ReadOnly = true;
            this.grdvwCurrent.RowHeadersVisible = false;
            this.grdvwCurrent.Size = new System.Drawing.Size(752, 148);
            this.grdvwCurrent.TabIndex = 0;
            // 
            // colMailboxName
            // 
            this.colMailboxName.HeaderText = "Name";
            this.colMailboxName.Name = "colMailboxName";
            this.colMailboxName.ReadOnly = true;
            this.colMailboxName.Width = 170;
            // 
            // colMails
            // 
            this.colMails.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colMails.HeaderText = "Mails";
            this.colMails.Name = "colMails";
            this.colMails.ReadOnly = true;
            this.colMails.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colMails.Width = 115;
            // 
            // colContacts
            // 
            this.colContacts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colContacts.HeaderText = "Contacts";
            this.colContacts.Name = "colContacts";
            this.colContacts.ReadOnly = true;
            this.colContacts.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colContacts.Width = 115;
            // 
            // colCalender
            // 
            this.colCalender.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCalender.HeaderText = "Calendars";
            this.colCalender.Name = "colCalender";
            this.colCalender.ReadOnly = true;
            this.colCalender.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colCalender.Width = 115;
            // 
            // colTasks
            // 
            this.colTasks.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colTasks.HeaderText = "Tasks";
            this.colTasks.Name = "colTasks";
            this.colTasks.ReadOnly = true;
            this.colTasks.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colTasks.Width = 115;
            // 
            // colJournal
            // 
            this.colJournal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colJournal.HeaderText = "Journals";
            this.colJournal.Name = "colJournal";
            this.colJournal.ReadOnly = true;
            this.colJournal.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colJournal.Width = 115;
            // 
            // grdvwComplete
            // 
            this.grdvwComplete.AllowUserToAddRows = false;
            this.grdvwComplete.AllowUserToDeleteRows = false;
            this.grdvwComplete.AllowUserToResizeRows = false;
            this.grdvwComplete.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdvwComplete.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grdvwComplete.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdvwComplete.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewImageColumn1,
            this.dataGridViewImageColumn2,
            this.dataGridViewImageColumn3,
            this.dataGridViewImageColumn5,
            this.colJournals,
            this.colSize,
            this.colTime});
            this.grdvwComplete.Location = new System.Drawing.Point(3, 199);
            this.grdvwComplete.Margin = new System.Windows.Forms.Padding(0);
            this.grdvwComplete.MultiSelect = false;
            this.grdvwComplete.Name = "grdvwComplete";
            this.grdvwComplete.ReadOnly = true;
            this.grdvwComplete.RowHeadersVisible = false;
            this.grdvwComplete.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdvwComplete.Size = new System.Drawing.Size(752, 153);
            this.grdvwComplete.TabIndex = 1;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.Width = 160;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewImageColumn1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewImageColumn1.HeaderText = "Mails";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewImageColumn1.Width = 85;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewImageColumn2.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewImageColumn2.HeaderText = "Contacts";
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewImageColumn2.Width = 85;
            // 
            // dataGridViewImageColumn3
            // 
            this.dataGridViewImageColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewImageColumn3.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewImageColumn3.HeaderText = "Calendars";
            this.dataGridViewImageColumn3.Name = "dataGridViewImageColumn3";
            this.dataGridViewImageColumn3.ReadOnly = true;
            this.dataGridViewImageColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewImageColumn3.Width = 85;
            // 
            // dataGridViewImageColumn5
            // 
            this.dataGridViewImageColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewImageColumn5.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewImageColumn5.HeaderText = "Tasks";
            this.dataGridViewImageColumn5.Name = "dataGridViewImageColumn5";
            this.dataGridViewImageColumn5.ReadOnly = true;
            this.dataGridViewImageColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewImageColumn5.Width = 85;
            // 
            // colJournals
            // 
            this.colJournals.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colJournals.DefaultCellStyle = dataGridViewCellStyle8;
            this.colJournals.HeaderText = "Journals";
            this.colJournals.Name = "colJournals";
            this.colJournals.ReadOnly = true;
            this.colJournals.Width = 85;
            // 
            // colSize
            // 
            this.colSize.HeaderText = "Size";
            this.colSize.Name = "colSize";
            this.colSize.ReadOnly = true;
            this.colSize.Width = 80;
            // 
            // colTime
            // 
            this.colTime.HeaderText = "Duration";
            this.colTime.Name = "colTime";
            this.colTime.ReadOnly = true;
            this.colTime.Width = 80;
            // 
            // lblTotalProgress
            // 
            this.lblTotalProgress.AutoSize = true;
            this.lblTotalProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalProgress.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalProgress.Location = new System.Drawing.Point(0, 178);
            this.lblTotalProgress.Name = "lblTotalProgress";
            this.lblTotalProgress.Size = new System.Drawing.Size(94, 13);
            this.lblTotalProgress.TabIndex = 3;
            this.lblTotalProgress.Text = "Final Report :";
            // 
            // statusStripForImportMailboxes
            // 
            this.statusStripForImportMailboxes.GripMargin = new System.Windows.Forms.Padding(0);
            this.statusStripForImportMailboxes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStripForImportMailboxes.Location = new System.Drawing.Point(0, 392);
            this.statusStripForImportMailboxes.Name = "statusStripForImportMailboxes";
            this.statusStripForImportMailboxes.Size = new System.Drawing.Size(758, 22);
            this.statusStripForImportMailboxes.TabIndex = 4;
            this.statusStripForImportMailboxes.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(264, 17);
            this.toolStripStatusLabel1.Text = "Exporting Domino Server Mailboxe(s)...";
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnOk.Location = new System.Drawing.Point(262, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(115, 29);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(3, 414);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(564, 14);
            this.dataGridView1.TabIndex = 6;
            this.dataGridView1.Visible = false;
            // 
            // lblCurrectStatus
            // 
            this.lblCurrectStatus.AutoSize = true;
            this.lblCurrectStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrectStatus.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrectStatus.Location = new System.Drawing.Point(0, 5);
            this.lblCurrectStatus.Name = "lblCurrectStatus";
            this.lblCurrectStatus.Size = new System.Drawing.Size(101, 13);
            this.lblCurrectStatus.TabIndex = 2;
            this.lblCurrectStatus.Text = "Current Status";
            // 
            // pnlAction
            // 
            this.pnlAction.BackColor = System.Drawing.Color.Transparent;
            this.pnlAction.BackgroundImage = Resources.back3;
            this.pnlAction.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlAction.Controls.Add(this.btnExport);
            this.pnlAction.Controls.Add(this.btnCancel);
            this.pnlAction.Controls.Add(this.btnOk);
            this.pnlAction.Location = new System.Drawing.Point(0, 353);
            this.pnlAction.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(758, 38);
            this.pnlAction.TabIndex = 7;
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.White;
            this.btnExport.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExport.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnExport.Location = new System.Drawing.Point(383, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(115, 29);
            this.btnExport.TabIndex = 7;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(382, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 29);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // prgBarFinalStatus
            // 
            this.prgBarFinalStatus.Location = new System.Drawing.Point(97, 177);
            this.prgBarFinalStatus.Margin = new System.Windows.Forms.Padding(0);
            this.prgBarFinalStatus.Name = "prgBarFinalStatus";
            this.prgBarFinalStatus.Size = new System.Drawing.Size(658, 16);
            this.prgBarFinalStatus.TabIndex = 8;
            // 
            // StatusReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(758, 414);
            this.ControlBox = false;
            this.Controls.Add(this.prgBarFinalStatus);
            this.Controls.Add(this.pnlAction);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.statusStripForImportMailboxes);
            this.Controls.Add(this.lblTotalProgress);
            this.Controls.Add(this.lblCurrectStatus);
            this.Controls.Add(this.grdvwComplete);
            this.Controls.Add(this.grdvwCurrent);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "StatusReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Status Report";
            this.Load += new System.EventHandler(this.StatusReport_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StatusReport_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.grdvwCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvwComplete)).EndInit();
            this.statusStripForImportMailboxes.ResumeLayout(false);
            this.statusStripForImportMailboxes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.pnlAction.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_objMainForm"></param>
        public StatusReport(MainForm p_objMainForm)
        {
            this.components = null;
            this.m_objReportDataTable = null;
            this.m_objCurrReportTable = null;
            this.m_objRetainDateTable = null;
            this.m_objDataSet = null;
            this.m_iTotalNsfFileCount = 0;
            // Builds the controls and wires the Load, FormClosing and click handlers. No DataTable
            // exists until the Load event fires.
            this.InitializeComponent();
            this.m_objMainForm = p_objMainForm;
        }

        #endregion

        /// <summary>
        /// Order matters: each table is created before the XML that fills it is read, because
        /// ReadXml loads rows only into the table already added to the DataSet under the matching
        /// name.
        /// </summary>
        private void StatusReport_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = MessageClass.strAppTitle;

                // OK stays disabled here, and nothing in this class enables it again.
                this.btnOk.Enabled = false;

                // Hide the export button
                this.btnExport.Visible = false;

                // display cancel button
                this.btnCancel.Visible = true; 

                // Clear the current status grid
                grdvwCurrent.Rows.Clear();

                // Set the status message.
                toolStripStatusLabel1.Text = "Exporting Domino Server Mailbox(s)...";

                // Create datatble for overview report
                this.createReportTable();

                // Upload overview xml data
                this.uploadXMLData();

                // force the build-up status to be displayed
                System.Windows.Forms.Application.DoEvents();

                // Create datatble for current report
                this.createCurrReportTable();
                // DoEvents handles pending window messages so the form can repaint between the
                // setup steps.
                System.Windows.Forms.Application.DoEvents();

                // Create datatable for retaind dates.
                this.createRetainDateTable();

                // Upload retaindate xml data.
                this.uploadRetainDateXml();
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the form still opens with whichever tables
                // were built before the failure.
                m_objLogFile.Error("StatusReport class : StatusReport_Load() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void createReportTable()
        {
            try
            {
                // The table name "MigrationReport" must match the row element in
                // MigrationReport.xml, or ReadXml leaves this table empty. WriteXml encodes column
                // names with spaces, such as "NSF Path", as valid XML names.
                m_objReportDataTable = new DataTable("MigrationReport");             
                m_objReportDataTable.Columns.Add("NSF Path", typeof(System.String));
                m_objReportDataTable.Columns.Add("Mails", typeof(System.String));
                m_objReportDataTable.Columns.Add("Contacts", typeof(System.String));
                m_objReportDataTable.Columns.Add("Calendar", typeof(System.String));
                m_objReportDataTable.Columns.Add("Tasks", typeof(System.String));
                m_objReportDataTable.Columns.Add("Journal", typeof(System.String));
                m_objReportDataTable.Columns.Add("Size", typeof(System.String));
                m_objReportDataTable.Columns.Add("Duration", typeof(System.String));
                m_objReportDataTable.Columns.Add("Status", typeof(System.String));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : createReportTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void uploadOverviewXMLData()
        {
            try
            {
                // Does the same work as uploadXMLData and uses the same file.
                string m_strPathTocheck = Path.Combine(Application.StartupPath, "MigrationReport.xml");
                if(File.Exists(m_strPathTocheck))
                {
                    m_objDataSet = new DataSet();
                    m_objDataSet.Tables.Add(m_objReportDataTable);
                    m_objDataSet.ReadXml(m_strPathTocheck);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : uploadOverviewXMLData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void uploadXMLData()
        {
            try
            {
                string m_strPathTocheck = Path.Combine(Application.StartupPath, "MigrationReport.xml");
                if (File.Exists(m_strPathTocheck))
                {
                    // A DataTable can belong to only one DataSet, so this must run once per table.
                    // A second call would try to add m_objReportDataTable to a new set while it
                    // still belongs to the old one.
                    m_objDataSet = new DataSet();
                    m_objDataSet.Tables.Add(m_objReportDataTable);
                    // If the file is missing, none of this runs and the table stays empty, so the
                    // next save writes only this run's rows.
                    m_objDataSet.ReadXml(m_strPathTocheck);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : uploadXMLData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Sets the completion flag on the main form before this form closes, so the main
                // form can read it once it regains control.
                m_objMainForm.m_bIsCompleted = true;
                this.Close();

                // Export datatble data to Xml for overview report
                exportDataToReportXml();

                // Export datatble data to Xml for status report
                exportDataToCurrtReportXml();

                // Update RetainData data table about the mailboxes count.
                this.updateRetainDataTable();

                // Export datatble data to Xml for retain dates.
                this.ExportDataToRetainDates();

                // The main form is re-enabled and then closed, after all three files have been
                // written.
                m_objMainForm.Enabled = true;
                m_objMainForm.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : btnOk_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void exportDataToReportXml()
        {
            try
            {
                string m_strPathTocheck = Path.Combine(Application.StartupPath, "MigrationReport.xml");
                // WriteXml replaces the whole file with the table's current rows. No schema is
                // written, so reading it back depends on createReportTable defining the same
                // columns.
                m_objReportDataTable.WriteXml(m_strPathTocheck);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : exportDataToReportXml() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                // Unlike the other save methods, this one also tells the user when the write
                // fails.
                Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "The migration report could not be saved: " + ex.Message, Choice.OK, IconType.ERROR);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Answering No returns at once, so the migration state and both forms stay as they
                // are.
                if (Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Are you sure, you like to cancel the migration process ?", Choice.YESNO, IconType.INFORMATION) == DialogResult.No)
                {
                    return;
                }
                // The cancel flag is set before either form closes, so the main form sees it
                // during its own close.
                m_objMainForm.m_bIsCancel = true;
                this.Close();
                m_objMainForm.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : btnCancel_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                string m_strPath = null;
                saveReportFileDialog.Filter = "CSV files .csv|*.csv";
                // With AddExtension set, a name typed without an extension gets ".csv" added from
                // the filter.
                saveReportFileDialog.AddExtension = true;
                if (saveReportFileDialog.ShowDialog() != DialogResult.OK) return;
                
                // An empty file name ends the export without creating a file.
                if(saveReportFileDialog.FileName == "") return;

                m_strPath = saveReportFileDialog.FileName;
                this.exportToCSV(m_strPath);
                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : btnExport_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void createCurrReportTable()
        {
            try
            {
                m_objCurrReportTable = new DataTable("CurrMigrationReport");                
                m_objCurrReportTable.Columns.Add("NSF Path", typeof(System.String));
                m_objCurrReportTable.Columns.Add("Mails", typeof(System.String));
                m_objCurrReportTable.Columns.Add("Contacts", typeof(System.String));
                m_objCurrReportTable.Columns.Add("Calendar", typeof(System.String));
                m_objCurrReportTable.Columns.Add("Tasks", typeof(System.String));
                m_objCurrReportTable.Columns.Add("Journal", typeof(System.String));
                // Unlike the overview table, these columns are typed (Single, Int64, DateTime), so
                // any value stored in them must convert to that type.
                m_objCurrReportTable.Columns.Add("Size_in_MB", typeof(System.Single));
                m_objCurrReportTable.Columns.Add("Duration", typeof(System.Int64));
                m_objCurrReportTable.Columns.Add("Status", typeof(System.String));
                m_objCurrReportTable.Columns.Add("Date", typeof(System.DateTime));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : createCurrReportTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void createRetainDateTable()
        {
            try
            {
                // updateRetainDataTable casts Date and FileCount straight to DateTime and int, so
                // these column types must stay as they are.
                m_objRetainDateTable = new DataTable("RetainDates");
                m_objRetainDateTable.Columns.Add("Date", typeof(System.DateTime));
                m_objRetainDateTable.Columns.Add("FileCount", typeof(System.Int32));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : createRetainDateTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void updateRetainDataTable()
        {
            try
            {
                bool p_bIsDateFound = false;
                // Uses only today's date at midnight, so it matches any stored entry that was also
                // saved at midnight. For example, if today's row holds FileCount 3 and the current
                // table has 2 rows, the row becomes 5.
                DateTime p_dtCurrDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                foreach (DataRow p_objDetails in m_objRetainDateTable.Rows)
                {
                    if (((DateTime)p_objDetails["Date"]) == p_dtCurrDate)
                    {
                        p_bIsDateFound = true;
                        int p_iCount = (int)p_objDetails["FileCount"];
                        p_iCount = p_iCount + m_objCurrReportTable.Rows.Count;
                        p_objDetails["FileCount"] = p_iCount;
                        // AcceptChanges marks the row as unchanged. WriteXml still writes the new
                        // count, because it writes current values.
                        m_objRetainDateTable.AcceptChanges();
                        break;
                    }
                }

                if (!p_bIsDateFound)
                {
                    // With no entry for today, a new row is added. Its count is 0 if the current
                    // table is empty.
                    m_objRetainDateTable.Rows.Add(p_dtCurrDate, m_objCurrReportTable.Rows.Count);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : updateRetainDataTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void uploadRetainDateXml()
        {
            try
            {
                // If RetainDates.xml does not exist, the table stays empty and the first OK adds a
                // single row for today.
                string m_strPathTocheck = Path.Combine(Application.StartupPath, "RetainDates.xml");
                if (File.Exists(m_strPathTocheck))
                {
                    m_objDataSet = new DataSet();
                    m_objDataSet.Tables.Add(m_objRetainDateTable);
                    m_objDataSet.ReadXml(m_strPathTocheck);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : uploadRetainDateXml() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void exportToCSV(string p_strPathToSave)
        {
            TextWriter p_objTextWriter = null;
            try
            {
                // StreamWriter replaces any existing file at this path.
                p_objTextWriter = new StreamWriter(p_strPathToSave);

                // The header names six fields, and the loop writes only the first six cells of
                // each completed row, so the Size and Duration columns are not exported.
                p_objTextWriter.WriteLine("Mailbox Name,Mails,Contacts,Calender,Tasks,Journal");

                foreach (DataGridViewRow dgvRowDetails in grdvwComplete.Rows)
                {
                    // If a cell's Value is null, ToString throws. The catch then logs the error
                    // and shows the alert, and finally closes the partly written file.
                    p_objTextWriter.WriteLine(quoteCsvField(dgvRowDetails.Cells[0].Value.ToString()) + ","
                        + quoteCsvField(dgvRowDetails.Cells[1].Value.ToString()) + ","
                        + quoteCsvField(dgvRowDetails.Cells[2].Value.ToString()) + ","
                        + quoteCsvField(dgvRowDetails.Cells[3].Value.ToString()) + ","
                        + quoteCsvField(dgvRowDetails.Cells[4].Value.ToString()) + ","
                        + quoteCsvField(dgvRowDetails.Cells[5].Value.ToString()));
                }

                p_objTextWriter.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : exportToCSV() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "The report could not be exported: " + ex.Message, Choice.OK, IconType.ERROR);
            }
            finally
            {
                if (p_objTextWriter != null)
                {
                    // Runs on both the success and error paths. A second Close on an already
                    // closed StreamWriter has no effect.
                    p_objTextWriter.Close();
                }
            }
        }

        private static string quoteCsvField(string p_strValue)
        {
            // A value with no comma, quote or line break is returned unchanged. Otherwise it is
            // wrapped in quotes and each inner quote is doubled: Smith, J becomes "Smith, J", and
            // 5"disk becomes "5""disk".
            if (p_strValue.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
            {
                return p_strValue;
            }
            return "\"" + p_strValue.Replace("\"", "\"\"") + "\"";
        }

        private void exportDataToCurrtReportXml()
        {
            try
            {
                string m_strPathTocheck = Path.Combine(Application.StartupPath, "CurrMigrationReport.xml");
                // Nothing in this class reads CurrMigrationReport.xml back, so each save replaces
                // it with only the rows held at the time OK is clicked.
                m_objCurrReportTable.WriteXml(m_strPathTocheck);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : exportDataToCurrtReportXml() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            
        }

        private void ExportDataToRetainDates()
        {
            try
            {
                string m_strPathTocheck = Path.Combine(Application.StartupPath, "RetainDates.xml");
                // Called after updateRetainDataTable so that the file includes today's updated
                // count.
                m_objRetainDateTable.WriteXml(m_strPathTocheck);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("StatusReport class : RetainDates() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            
        }

        /// <summary>
        /// Wired to FormClosing but has no body, so closing is never cancelled here.
        /// </summary>
        private void StatusReport_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}

/*
 * Presents a wizard step where the user builds a list of NSF files and, for the exchange option,
 * assigns each one a sAMAccountName that is checked against Active Directory. Three stores are
 * kept in step: the grid rows, the selectedNSF dictionary keyed by full path, and
 * m_objSelNsfDataTable, whose rows are appended and removed at the same positions as the grid's.
 * On Next, the table is written out as Migration.xml with every entry marked Pending, the state is
 * binary-serialized to MaintainBulkData.lnf, and the main panel is swapped for the filter step.
 * The second constructor reads that file back to rebuild the list. Directory lookups run on a
 * short-lived thread that the UI thread joins straight away.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Configuration;
using System.Collections;
using System.DirectoryServices;
using System.Drawing;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using PrinoVex;
using PrinoVex.MailMigration;
using PrinoVex.Gadgets;
using log4net;
using log4net.Config;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Lives inside MainForm.pnlMainBody, and moves to another step by replacing itself in that
    /// panel.
    /// </summary>
    public class BulkMigrationUsrCntrl : UserControl
    {
        #region Declaration
        /// <summary>
        /// The main form whose pnlMainBody this control is replaced in when moving to the previous
        /// or next step.
        /// </summary>
        MainForm m_objMainForm;

        /// <summary>
        /// Created fresh for each View request in startProgressBar.
        /// </summary>
        BulkNSFManager objBulkNsfManager;
        /// <summary>
        /// The directory entry found by the last getUserEntry run. It is reset to null before each
        /// search and read by checkUserInActiveDirectory only after the worker thread has been
        /// joined.
        /// </summary>
        DirectoryEntry m_result;
        /// <summary>
        /// Set by getUserEntry when binding to or searching the directory throws. It makes
        /// checkUserInActiveDirectory show a connection error and leave the row style unchanged.
        /// </summary>
        private bool m_isUserDirectoryEntryNotFound;
        /// <summary>
        /// The demo flag. It limits additions to one file below the SzLimit size and disables Add
        /// Folder on load.
        /// </summary>
        private bool m_bIsDemoVersion;
        /// <summary>
        /// Reset at every cell edit. While it is true, the export handler refuses to proceed and an
        /// edited value is not copied into the table.
        /// </summary>
        bool m_bIsSpecialChar;
        /// <summary>
        /// Set when an edited mailbox name equals the name in another row.
        /// </summary>
        bool m_bIsDuplicate;
        /// <summary>
        /// Counts the files the demo user has tried to add since the last removal; Remove_btn_Click
        /// sets it back to 0.
        /// </summary>
        int m_iDemoPstCnt = 0;
        /// <summary>
        /// Compared against "NsfToPst" and "NsfToExchange". Some checks compare case-insensitively,
        /// while the export and manifest checks compare exactly.
        /// </summary>
        string m_strOptionSelected = null;
        /// <summary>
        /// Columns are "NSF Name", "Mailbox Name" and "Type" ("File" or "Folder"). Row i mirrors
        /// grid row i, which Remove_btn_Click and NSfGridView_CellEndEdit rely on when they index
        /// by grid position.
        /// </summary>
        DataTable m_objSelNsfDataTable;
        /// <summary>
        /// Writer for Migration.xml, opened and closed within createMigrationXmlFile.
        /// </summary>
        XmlTextWriter objManifestWriter;
        /// <summary>
        /// Maps each full NSF path to its file name without extension. It is used to detect repeats
        /// in Add Files and is serialized alongside the table.
        /// </summary>
        private System.Collections.Specialized.ListDictionary selectedNSF = new System.Collections.Specialized.ListDictionary();
        
        public ExportFilterOptions ExportFilter;
        /// <summary>
        /// Shared by all instances; constructor 1 calls XmlConfigurator.Configure to load its
        /// configuration.
        /// </summary>
        public static log4net.ILog m_objLogFile = LogManager.GetLogger("BulkMigrationCntrl");

        public delegate void AddInitialRowDelegate(string AddInitialRow);
        public delegate void UpdateDataGridControlDel(DataTable NSFTable);
        /// <summary>
        /// Matches the signature of startProgressBar, so contexMenuView can marshal that method to
        /// the UI thread through Invoke.
        /// </summary>
        public delegate void showProgressBar(BulkFormProgress objFormProgress, string nsfPath);

        #endregion

        #region constructor 1

        /// <summary>
        /// Starts a fresh list by building an empty three-column table and taking the demo flag
        /// from the caller. "NsfToPst" hides the mailbox column and widens the path column to 840
        /// pixels; any other option shows the mailbox column. It also disables the main form's
        /// check-log-file menu item. Any exception is logged, which can leave the control partly
        /// set up.
        /// </summary>
        public BulkMigrationUsrCntrl(MainForm p_objMainForm, bool p_bIsDemo, string p_strOptionSelected)
        {
            m_result = null;
            m_isUserDirectoryEntryNotFound = false;

            InitializeComponent();
            try
            {
                p_objMainForm.checkLogFileToolStripMenuItem.Enabled = false;
                if (p_strOptionSelected == "NsfToPst")
                {
                    NSfGridView.Columns[0].Width = 840;
                    NSfGridView.Columns[1].Visible = false;
                    lblBulkMigrationHeader.Text = "Step 2: Bulk Conversion for Lotus Notes to Microsoft Outlook.";
                }
                else
                {
                    NSfGridView.Columns[1].Visible = true;
                    lblBulkMigrationHeader.Text = "Step 2: Bulk Conversion for Lotus Notes to Microsoft Exchange Server.";
                }
                
                m_objMainForm = p_objMainForm;
                m_bIsDemoVersion = p_bIsDemo;
                XmlConfigurator.Configure();
                Remove_btn.Enabled = false;
                m_strOptionSelected = p_strOptionSelected;

                m_objSelNsfDataTable = new DataTable();
                m_objSelNsfDataTable.Columns.Add("NSF Name", typeof(string));
                m_objSelNsfDataTable.Columns.Add("Mailbox Name", typeof(string));
                m_objSelNsfDataTable.Columns.Add("Type", typeof(string));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class -> BulkMigrationUsrCntrl() [Constructor 1]: " + ex.Message);
                m_objLogFile.Error("Stack Strace :" + ex.StackTrace);
            }
        }

        #endregion

        #region constructor 2

        /// <summary>
        /// Rebuilds the list that ExportToPst_btn_Click saved in MaintainBulkData.lnf under the
        /// startup folder; the demo flag, the table and the path dictionary all come from that
        /// file. Each restored row is added to the grid. For the exchange option, its mailbox name
        /// is rechecked against the directory so that its underline or strikeout style is
        /// reapplied. Exceptions are logged, not rethrown.
        /// </summary>
        public BulkMigrationUsrCntrl(MainForm p_objMainForm, string p_strOptionSelected)
        {
            m_result = null;
            m_isUserDirectoryEntryNotFound = false;

            InitializeComponent();
            try
            {
                if (p_strOptionSelected == "NsfToPst")
                {
                    NSfGridView.Columns[0].Width = 840;
                    NSfGridView.Columns[1].Visible = false;
                    lblBulkMigrationHeader.Text = "Step 2: Bulk Conversion for Lotus Notes to Microsoft Outlook.";
                }
                else
                {
                    NSfGridView.Columns[1].Visible = true;
                    lblBulkMigrationHeader.Text = "Step 2: Bulk Conversion for Lotus Notes to Microsoft Exchange Server.";
                }

                m_objMainForm = p_objMainForm;
                m_strOptionSelected = p_strOptionSelected;
                
                SerializeBulkMigrationClass objBulkMigration = null;

                Stream ioStreamRead = null;

                // The stream is opened only when the file exists; deserialization reads from it.
                if (File.Exists(System.IO.Path.Combine(Application.StartupPath, "MaintainBulkData.lnf")))
                {
                    ioStreamRead = File.Open(System.IO.Path.Combine(Application.StartupPath, "MaintainBulkData.lnf"), FileMode.Open);
                }

                BinaryFormatter bfDeSerializer = new BinaryFormatter();

                //Read from binary
                try
                {
                    objBulkMigration = (SerializeBulkMigrationClass)bfDeSerializer.Deserialize(ioStreamRead);
                }
                finally
                {
                    // Closes the file whether or not deserialization succeeded.
                    ioStreamRead.Close();
                }

                m_bIsDemoVersion = objBulkMigration.b_isDemoVer;
                m_objSelNsfDataTable = null;
                m_objSelNsfDataTable = objBulkMigration.objSelNsfDataTable;

                foreach (DataRow dr in m_objSelNsfDataTable.Rows)
                {
                    // Only columns 0 and 1 go into the grid; the Type column stays in the table.
                    int indx = NSfGridView.Rows.Add(dr[0].ToString(), dr[1].ToString());
                    if (m_strOptionSelected.ToUpper() == "NSFTOEXCHANGE")
                        checkUserInActiveDirectory(dr[1].ToString(), indx);
                }
                selectedNSF = objBulkMigration.objLstOfNsf;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class -> BulkMigrationUsrCntrl() [Constructor 2]: " + ex.Message);
                m_objLogFile.Error("Stack Strace :" + ex.StackTrace);
            }
        } 

        #endregion

        #region ExportToPst_btn_Click

        /// <summary>
        /// The Next button. It checks, in order, that at least one file is selected and, for the
        /// exchange option, that no mailbox cell is empty and no special-character flag is pending.
        /// It then writes the manifest, saves the state file, and swaps in FilterUsrCntrl only
        /// after both succeed. A failure in either step is logged and leaves this step on screen.
        /// </summary>
        private void ExportToPst_btn_Click(object sender, System.EventArgs e)
        {

            try
            {
                bool isDuplicate = false;
                if (selectedNSF.Count == 0)
                {
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please select NSF file(s) to proceed further.", Choice.OK, IconType.INFORMATION);
                    return;
                }

                // This is an exact, case-sensitive comparison, so the mailbox checks apply only
                // when the option is spelled "NsfToExchange".
                if(m_strOptionSelected == "NsfToExchange")                 
                {
                    isDuplicate = checkMailBoxNames();
                    if (isDuplicate)
                    {
                        Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please enter the mailbox names in the table corresponding to each NSF name.", Choice.OK, IconType.INFORMATION);
                        return;
                    }
                    else if (m_bIsSpecialChar)
                    {
                        Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please enter only alphabets from {A to Z} or {a to z}.", Choice.OK, IconType.INFORMATION);
                        return;
                    }
                }

                // createMigrationXmlFile rethrows its errors, so a failed manifest skips both the
                // save and the navigation below.
                createMigrationXmlFile();

                SerializeBulkMigrationClass objBulkMigration = new SerializeBulkMigrationClass();
                objBulkMigration.b_isDemoVer = m_bIsDemoVersion;
                objBulkMigration.objSelNsfDataTable = m_objSelNsfDataTable ;
                objBulkMigration.objLstOfNsf = selectedNSF;

                // Removes any previously saved list, which the second constructor would otherwise
                // load.
                if (File.Exists(System.IO.Path.Combine(Application.StartupPath, "MaintainBulkData.lnf")))
                {
                    File.Delete(System.IO.Path.Combine(Application.StartupPath, "MaintainBulkData.lnf"));
                }
                //Serialize in binary
                Stream ioStreamWrite = File.Open(System.IO.Path.Combine(Application.StartupPath, "MaintainBulkData.lnf"), FileMode.Create);

                BinaryFormatter bfSerializer = new BinaryFormatter();
                // The serialized object carries the demo flag, the table and the dictionary; the
                // second constructor reads the same three fields back.
                bfSerializer.Serialize(ioStreamWrite, objBulkMigration);
                ioStreamWrite.Close();

                // Clearing the panel removes this control. The filter step receives the demo flag,
                // the option and the main form.
                m_objMainForm.pnlMainBody.Controls.Clear();
                FilterUsrCntrl objFilterUsrCntrl = new FilterUsrCntrl(m_bIsDemoVersion, m_strOptionSelected, m_objMainForm);
                objFilterUsrCntrl.Dock = DockStyle.Fill;
                m_objMainForm.pnlMainBody.Controls.Add(objFilterUsrCntrl);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class -> ExportToPst_btn_Click() ::" + ex.Message);
                m_objLogFile.Error("Stack Strace :" + ex.StackTrace);
            }
        }

        #endregion

        #region AddNsf_btn_Click

        /// <summary>
        /// Adds the chosen NSF files, one row per file, with the mailbox name defaulting to the
        /// file name without extension; for example, "C:\mail\jsmith.nsf" gives "jsmith". Each
        /// accepted file is appended to the grid, the dictionary and the table (Type "File")
        /// together, and for the exchange option it is checked against the directory at once.
        /// </summary>
        private void AddNsf_btn_Click(object sender, EventArgs e)
        {
            try
            {
                openNsfFileDialog.Multiselect = true;
                openNsfFileDialog.FileName = "";
                openNsfFileDialog.DefaultExt = ".nsf";
                openNsfFileDialog.Filter = "NSF Files (*.nsf)|*.nsf";
                if (openNsfFileDialog.ShowDialog(this) == DialogResult.Cancel) return;

                string nsfPath;

                foreach (string fileName in openNsfFileDialog.FileNames)
                {
                    nsfPath = fileName;
                    
                    //Demo Version
                    if (m_bIsDemoVersion)
                    {

                        System.IO.FileInfo fInfo = new FileInfo(nsfPath);
                        long Szstr = fInfo.Length;
                        long Szstr1 = Convert.ToInt64(ConfigurationManager.AppSettings.Get("SzLimit"));

                        // The file must be strictly smaller than the configured SzLimit, so a file
                        // whose length equals the limit is rejected. The return also abandons the
                        // rest of the selection.
                        if (!(Szstr < Szstr1))
                        {
                            Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Demo version Limitation : Allow NSF file having size less than 500 MB.", Choice.OK, IconType.INFORMATION);
                            return;
                        }
                        // The counter rises on every attempt that passes the size check. Trace:
                        // with an empty grid, the first file makes the count 1 with 0 rows and is
                        // accepted. A second file, in the same or a later selection, makes the
                        // count 2 and stops. A grid that already holds one row, for example one
                        // restored by the second constructor, also stops.
                        m_iDemoPstCnt = m_iDemoPstCnt + 1;
                        if (m_iDemoPstCnt > 1 || NSfGridView.Rows.Count == 1)
                        {
                            Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Demo version Limitation : Allow only 1 NSF file to export.", Choice.OK, IconType.INFORMATION);
                            Remove_btn.Enabled = true;
                            return;
                        }

                    }

                    // A repeated path is reported and skipped without stopping the loop. This
                    // guard also keeps ListDictionary.Add from throwing on an existing key.
                    if (selectedNSF.Contains(nsfPath))
                    {
                        Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Selected NSF file is already present in the list.", Choice.OK, IconType.INFORMATION);
                    }
                    else
                    {
                        // The returned row index is used to style this row after the directory
                        // check.
                        int index = NSfGridView.Rows.Add(nsfPath, System.IO.Path.GetFileNameWithoutExtension(nsfPath));
                        selectedNSF.Add(nsfPath, System.IO.Path.GetFileNameWithoutExtension(nsfPath));
                        // Upper-casing here accepts any spelling of the exchange option.
                        if (m_strOptionSelected.ToUpper() == "NSFTOEXCHANGE")
                            checkUserInActiveDirectory(System.IO.Path.GetFileNameWithoutExtension(nsfPath), index);

                        m_objSelNsfDataTable.Rows.Add(nsfPath, System.IO.Path.GetFileNameWithoutExtension(nsfPath), "File");
                    }
                }
                Remove_btn.Enabled = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : AddNsf_btn_Click() :  On " + ex.StackTrace + ex.Message);
            }
        }

        #endregion

        #region AddFolder_btn_Click

        /// <summary>
        /// Adds every .nsf file under the chosen folder, subfolders included, as rows of Type
        /// "Folder". Repeats are found by comparing against the grid's path column rather than the
        /// dictionary, and these rows are not checked against the directory here.
        /// </summary>
        private void AddFolder_btn_Click(object sender, EventArgs e)
        {
            try
            {
                if (NSFFolderBrowserDialog.ShowDialog() == DialogResult.Cancel) return;

                if (NSFFolderBrowserDialog.SelectedPath == "")
                {
                    return;
                }

                string folderPath = NSFFolderBrowserDialog.SelectedPath;
                string[] nsfList = Directory.GetFiles(folderPath, "*.nsf", System.IO.SearchOption.AllDirectories);

                foreach (string fileName in nsfList)
                {
                    bool isExist = false;
                    
                    foreach (DataGridViewRow row in NSfGridView.Rows)
                    {
                        // The path comparison is exact and case-sensitive, and the loop keeps
                        // scanning after a match.
                        if (row.Cells[0].Value.ToString() == fileName)
                        {
                            isExist = true;
                        }
                    }

                    if (isExist)
                    {
                        Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "NSF file named \"" + fileName + "\" is already present in the list.", Choice.OK, IconType.INFORMATION);
                    }
                    else
                    {
                        NSfGridView.Rows.Add(fileName, System.IO.Path.GetFileNameWithoutExtension(fileName));
                        selectedNSF.Add(fileName, System.IO.Path.GetFileNameWithoutExtension(fileName));

                        m_objSelNsfDataTable.Rows.Add(fileName, System.IO.Path.GetFileNameWithoutExtension(fileName), "Folder");

                    }

                }
                Remove_btn.Enabled = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : AddFolder_btn_Click() :  On " + ex.StackTrace + ex.Message);
            }
        }

        #endregion

        #region Remove_btn_Click

        /// <summary>
        /// Removes the selected rows from all three stores. Indices are collected first, and then
        /// the grid is walked from the last row down so that each RemoveAt leaves lower indices
        /// unchanged. For example, with rows 1 and 3 selected out of rows 0 to 3, row 3 goes first
        /// and row 1 is still row 1 when it is reached. The table row is removed at the same index,
        /// which holds only while the table's rows stay in grid order.
        /// </summary>
        private void Remove_btn_Click(object sender, EventArgs e)
        {
            try
            {
                ArrayList rows = new ArrayList();
                DataGridViewSelectedRowCollection drc = NSfGridView.SelectedRows;

                for (int x = 0; x < drc.Count; x++)
                {
                    rows.Add(drc[x].Index);
                }

                for (int index = NSfGridView.Rows.Count - 1; index >= 0; index--)
                {
                    DataGridViewRow r = NSfGridView.Rows[index];

                    if (rows.Contains(index))
                    {
                        string path = r.Cells[0].Value as string;
                        // Removing a key that is absent does nothing.
                        selectedNSF.Remove(path);
                        NSfGridView.Rows.RemoveAt(index);
                        m_objSelNsfDataTable.Rows.RemoveAt(index);
                        NSfGridView.Refresh();

                    }

                }
                NSfGridView.Refresh();

                // With an empty grid there is nothing left to remove, so the button is disabled.
                if (NSfGridView.Rows.Count == 0)
                {
                    Remove_btn.Enabled = false;
                    clearDataGrid();

                }
                //Demo Version
                if (m_bIsDemoVersion)
                {
                    // Any removal resets the demo counter, which lets the demo user add one file
                    // again.
                    m_iDemoPstCnt = 0;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : Remove_btn_Click() :  On " + ex.StackTrace + ex.Message);
            }
        }
        #endregion

        #region clearDataGrid

        public void clearDataGrid()
        {
            try
            {
                DataTable objDataTable = new DataTable();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : ClearDataGrid() :  On " + ex.StackTrace + ex.Message);
            }
        }

        #endregion

        #region pnlBulkMigrationHeading_Click

        /// <summary>
        /// Clicking the heading panel re-enables Remove even when the grid is empty.
        /// </summary>
        private void pnlBulkMigrationHeading_Click(object sender, System.EventArgs e)
        {
            try
            {
                Remove_btn.Enabled = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : pnlBulkMigrationHeading_Click() :: " + ex.StackTrace + ex.Message);
            }
        }
        #endregion

        #region btnPrevious_Click

        /// <summary>
        /// Replaces this control with the options step, passing along the demo flag and the chosen
        /// option.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                m_objMainForm.pnlMainBody.Controls.Clear();
                OptionUsrControls objOptionUsrControls = new OptionUsrControls(m_objMainForm, m_bIsDemoVersion, m_strOptionSelected);
                objOptionUsrControls.Dock = DockStyle.Fill;
                m_objMainForm.pnlMainBody.Controls.Add(objOptionUsrControls);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : btnPrevious_Click() :: " + ex.StackTrace + ex.Message);
            }
        }
        #endregion

        #region View_NsfContextMenu_Click
        /// <summary>
        /// Takes the path from the first selected row and starts the background worker with it.
        /// With no row selected, the index throws and the catch logs the error.
        /// </summary>
        private void View_NsfContextMenu_Click(object sender, EventArgs e)
        {
            try
            {

                string nsfPath = NSfGridView.SelectedRows[0].Cells[0].Value as string;
                loadNSFThread.DoWork += new DoWorkEventHandler(loadNSFThread_DoWork);
                loadNSFThread.ProgressChanged += new ProgressChangedEventHandler(loadNSFThread_ProgressChanged);
                loadNSFThread.RunWorkerAsync(nsfPath);

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : View_NsfContextMenu_Click :  On " + ex.StackTrace + ex.Message);
            }
        }
        #endregion

        #region loadNSFThread_DoWork
        /// <summary>
        /// Runs on the worker thread and only passes the path on; contexMenuView marshals the
        /// actual work back to the UI thread.
        /// </summary>
        void loadNSFThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string nsfPath = (string)e.Argument;
                contexMenuView(nsfPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : loadNSFThread_DoWork :  On " + ex.StackTrace + ex.Message);
            }

        }
        #endregion

        #region loadNSFThread_Progresschanged
        /// <summary>
        /// Empty; it is attached only so that progress reports have a receiver.
        /// </summary>
        void loadNSFThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }
        #endregion

        #region contexMenuView
        /// <summary>
        /// Invoke blocks this worker thread until startProgressBar has finished on the UI thread.
        /// </summary>
        public void contexMenuView(string nsfPath)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                BulkFormProgress objBulkFormProgress = new BulkFormProgress();
                showProgressBar showProgressBarfun = new showProgressBar(startProgressBar);
                object[] Args = { objBulkFormProgress, nsfPath };
                this.Invoke(showProgressBarfun, Args);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : contexMenuView :  On " + ex.StackTrace + ex.Message);
            }
        }
        #endregion

        #region ShowProgressBar
        /// <summary>
        /// Runs on the UI thread. It shows the progress form owned by this control, disables the
        /// control, and reads the NSF through a new BulkNSFManager. It then steps the bar through
        /// 25, 50, 75 and 100 while naming the mail, contact, calendar and to-do folders. The
        /// control is re-enabled and the form closed both on success and in the catch. The DoEvents
        /// calls let the form repaint while the UI thread is busy.
        /// </summary>
        private void startProgressBar(BulkFormProgress f_objProgressForm, string nsfPath)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();

                f_objProgressForm.Show(this);
                this.Enabled = false;

                f_objProgressForm.progressStatus.Value = 25;

                System.Windows.Forms.Application.DoEvents();
                BulkNSFClass objBulkNSFClass = null;
               
                string strName = null;
                string[] givenpath = null;
                DataTable mailTable, contactsTable, calenderTable, todoTable;
                // Takes the last path segment after splitting on backslashes; for example,
                // "C:\mail\jsmith.nsf" gives "jsmith.nsf", which is shown as the mailbox label.
                givenpath = nsfPath.Split('\\');
                strName = givenpath[givenpath.Length - 1];                

                objBulkNsfManager = new BulkNSFManager(this);
                // The read finishes before the bar passes 25, so the later step values are fixed
                // labels rather than measured progress.
                objBulkNSFClass = objBulkNsfManager.ReadNsf(nsfPath);

                mailTable = objBulkNSFClass.objMailTable;
                contactsTable = objBulkNSFClass.objContactsTable;
                calenderTable = objBulkNSFClass.objCalenderTable;
                todoTable = objBulkNSFClass.objToDoTable;

                System.Windows.Forms.Application.DoEvents();


                f_objProgressForm.Mailbox.Text = strName;
                f_objProgressForm.Folder.Text = "Mail Folder";

                System.Windows.Forms.Application.DoEvents();

                f_objProgressForm.progressStatus.Value = 50;

                System.Windows.Forms.Application.DoEvents();

                f_objProgressForm.Folder.Text = "Contact Folder";
                System.Windows.Forms.Application.DoEvents();

                f_objProgressForm.progressStatus.Value = 75;

                System.Windows.Forms.Application.DoEvents();

                f_objProgressForm.Folder.Text = "Calendar Folder";
                System.Windows.Forms.Application.DoEvents();

                f_objProgressForm.progressStatus.Value = 100;

                System.Windows.Forms.Application.DoEvents();

                f_objProgressForm.Folder.Text = "ToDo Folder";
                System.Windows.Forms.Application.DoEvents();
                f_objProgressForm.Folder.Text = " ";

                this.Enabled = true;

                f_objProgressForm.Close();
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Main Form : startProgressBar :  On " + ex.StackTrace + ex.Message);
                this.Enabled = true;
                f_objProgressForm.Close();
            }

        }
        #endregion

        #region BtnCancel_Click

        /// <summary>
        /// Closes the whole main form, not just this step.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_objMainForm.Close();
        }

        #endregion


        #region NSFGridView

        /// <summary>
        /// Validates an edited cell, resetting both flags first so that an earlier failure does not
        /// linger. For the mailbox column, a value equal to another row's mailbox (exact,
        /// case-sensitive) sets m_bIsDuplicate, shows an alert and returns without touching the
        /// table. Otherwise, the value is checked against the directory and, unless the
        /// special-character flag is set, copied into the table at the same row and column index.
        /// This relies on grid columns 0 and 1 matching the table's first two columns.
        /// </summary>
        private void NSfGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            m_bIsDuplicate = false;
            m_bIsSpecialChar = false;
            try
            {
                // A cleared cell stops here, which leaves the table holding its previous value.
                if (NSfGridView.CurrentCell.Value == null)
                    return;
                Application.DoEvents();
                if (NSfGridView.CurrentCell.ColumnIndex == 1 )
                {
                    foreach (DataGridViewRow dgRow in NSfGridView.Rows)
                    {
                        if (dgRow.Cells[1].Value.ToString() == NSfGridView.CurrentCell.Value.ToString())
                        {
                            // The edited row always matches itself, so only other rows count as
                            // duplicates.
                            if (dgRow.Index == NSfGridView.CurrentCell.RowIndex)
                            {
                            }
                            else
                            {
                                m_bIsDuplicate = true;
                                Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Mailbox named \"" + NSfGridView.CurrentCell.Value.ToString() + "\" already added in the list", Choice.OK, IconType.INFORMATION);
                                return;
                            }
                        }
                    }
                }

                checkUserInActiveDirectory(NSfGridView.CurrentCell.Value.ToString(), NSfGridView.CurrentCell.RowIndex);

                if (!m_bIsSpecialChar)
                {
                    m_objSelNsfDataTable.Rows[NSfGridView.CurrentCell.RowIndex][NSfGridView.CurrentCell.ColumnIndex] = NSfGridView.CurrentCell.Value.ToString();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class NSfGridView_CellEndEdit() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Looks up p_MailboxName by sAMAccountName on a separate thread and joins that thread at
        /// once, so the UI thread waits for the search. The join also makes the worker's writes to
        /// m_result and m_isUserDirectoryEntryNotFound visible here. The row at index rowcount is
        /// underlined when the found account's name matches case-insensitively and has a non-empty
        /// homeMDB. It is struck out in every other case except a connection failure, which only
        /// shows an error.
        /// </summary>
        private void checkUserInActiveDirectory(string p_MailboxName, int rowcount)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                bool isUserPresent = false;
                // Cleared so that a result left by an earlier search cannot style this row.
                m_result = null;
                if (p_MailboxName != null)
                {
                    System.Threading.Thread getUserEntryThread = new System.Threading.Thread(getUserEntry);
                    getUserEntryThread.Start(p_MailboxName);
                    getUserEntryThread.Join();
                }
                if (m_isUserDirectoryEntryNotFound)
                {
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Unable to connect Active Directory, The specified domain either does not exist or could not be contacted.", Choice.OK, IconType.ERROR);
                    return;
                }

                if (m_result != null)
                {
                    string searchedsAMAccountName = null;
                    string mailboxName = p_MailboxName;
                    string homeMDB = null;
                    if (m_result.Properties["sAMAccountName"].Value != null)
                        searchedsAMAccountName = m_result.Properties["sAMAccountName"].Value.ToString();
                    if (m_result.Properties["homeMDB"].Value != null)
                        homeMDB = m_result.Properties["homeMDB"].Value.ToString();

                    // The comparison is case-insensitive, so "JSmith" matches "jsmith".
                    if (mailboxName.ToUpper() == searchedsAMAccountName.ToUpper())
                    {
                        if (!string.IsNullOrEmpty(homeMDB))
                            isUserPresent = true;
                        else
                            Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "User " + searchedsAMAccountName + " does not have mailbox.", Choice.OK, IconType.INFORMATION);

                    }
                }

                if (isUserPresent)
                {
                    DataGridViewCellStyle csNewCell = new DataGridViewCellStyle();
                    csNewCell.Font = new System.Drawing.Font(NSfGridView.Font, FontStyle.Underline);
                    // Replacing DefaultCellStyle drops any earlier underline or strikeout on the
                    // row.
                    NSfGridView.Rows[rowcount].DefaultCellStyle = csNewCell;
                }
                else
                {
                    DataGridViewCellStyle csNewCell = new DataGridViewCellStyle();
                    csNewCell.Font = new System.Drawing.Font(NSfGridView.Font, FontStyle.Strikeout);
                    NSfGridView.Rows[rowcount].DefaultCellStyle = csNewCell;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class checkUserInActiveDirectory() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

            }
        }

        /// <summary>
        /// The thread body for checkUserInActiveDirectory. It binds to rootDSE, builds an LDAP path
        /// from defaultNamingContext, and searches for a user object whose sAMAccountName equals
        /// the escaped name, storing the first hit in m_result. Both directory entries are disposed
        /// in the finally block. Any exception, COM or otherwise, is logged and sets the not-found
        /// flag.
        /// </summary>
        private void getUserEntry(object uName)
        {
            try
            {
                string userName = (string)uName;
                m_isUserDirectoryEntryNotFound = false;
                DirectoryEntry dRootDse = null;
                DirectoryEntry dirconnection = new DirectoryEntry("LDAP://rootDSE");
                try
                {
                if (dirconnection.Properties["defaultNamingContext"].Value != null)
                {
                    dRootDse = new DirectoryEntry("LDAP://" + (string)dirconnection.Properties["defaultNamingContext"].Value);
                }
                DirectorySearcher searcher = new DirectorySearcher(dRootDse);
                // For example, the name "a*b" gives "(&(objectClass=USER)(sAMAccountName=a\2ab))",
                // so the star is matched literally instead of acting as a wildcard.
                searcher.Filter = "(&(objectClass=USER)(sAMAccountName=" + escapeLdapFilterValue(userName) + "))";
                if (searcher != null)
                    if (searcher.FindOne() != null)
                        m_result = searcher.FindOne().GetDirectoryEntry();
                }
                finally
                {
                    if (dRootDse != null)
                        dRootDse.Dispose();
                    dirconnection.Dispose();
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class getUserEntry() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                m_isUserDirectoryEntryNotFound = true;
            }
            catch (Exception e)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class getUserEntry() :Search AD if user exist" + e.Message);
                m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                m_isUserDirectoryEntryNotFound = true;
            }
        }

        /// <summary>
        /// Escapes the characters that have special meaning in an LDAP search filter as a backslash
        /// plus two hex digits: backslash becomes 5c, star 2a, the parentheses 28 and 29, and NUL
        /// 00. All other characters pass through unchanged; for example, "j(s)" becomes "j\28s\29".
        /// A null input returns null.
        /// </summary>
        private static string escapeLdapFilterValue(string value)
        {
            if (value == null)
                return null;
            StringBuilder escaped = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Returns true when any row's mailbox cell is empty. A null cell throws on ToString, and
        /// the catch then returns true as well. The Next button uses the result to require a
        /// mailbox for every file.
        /// </summary>
        private bool checkMailBoxNames()
        {
            bool isdupkey = false;

            try
            {
                foreach (DataGridViewRow dgRow in NSfGridView.Rows)
                {
                    if (dgRow.Cells[1].Value.ToString() == null || dgRow.Cells[1].Value.ToString() == "")
                    {
                        isdupkey = true;
                    }

                }
            }

            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class -> checkMailBoxNames() : " + ex.Message);
                isdupkey = true;
            }

            return isdupkey;
        }
        #endregion

        #region createMigrationXmlFile
        /// <summary>
        /// Writes Migration.xml to the startup folder as UTF-8 with a standalone declaration. The
        /// Migrator root carries a Type attribute naming the option, followed by one NSF element
        /// per table row with Path, ExchangeMailbox, Status "Pending" and DestFileType taken from
        /// the Type column. Rows follow table order, and the file is overwritten on each call. Any
        /// error is logged and rethrown so that the caller does not move on.
        /// </summary>
        private void createMigrationXmlFile()
        {
            try
            {
                objManifestWriter = new XmlTextWriter(System.IO.Path.Combine(Application.StartupPath, "Migration.xml"), System.Text.Encoding.UTF8);
                objManifestWriter.WriteStartDocument(true);
                objManifestWriter.WriteStartElement("Migrator");
                // An option that matches neither string leaves the root element without a Type
                // attribute.
                if (m_strOptionSelected == "NsfToPst")
                {
                    objManifestWriter.WriteAttributeString("Type", "NsfToPst");
                }
                else if (m_strOptionSelected == "NsfToExchange")
                {
                    objManifestWriter.WriteAttributeString("Type", "NsfToExchange");
                }
                
                foreach (DataRow objDataRow in m_objSelNsfDataTable.Rows)
                {
                    string strNsf = objDataRow[0].ToString();
                    string strExchange = objDataRow[1].ToString();
                    objManifestWriter.WriteStartElement("NSF");
                    objManifestWriter.WriteAttributeString("Path", strNsf);
                    objManifestWriter.WriteAttributeString("ExchangeMailbox", strExchange);
                    objManifestWriter.WriteAttributeString("Status", "Pending");
                    objManifestWriter.WriteAttributeString("DestFileType", objDataRow[2].ToString());
                    objManifestWriter.WriteEndElement();
                }
                
                // Close ends the still-open root element and flushes the document to disk.
                objManifestWriter.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("LogonUserControl class -> createMigrationXmlFile() : " + ex.Message + ex.StackTrace);
                throw;
            }

        }
        #endregion
          
        /// <summary>
        /// Demo builds may only add single files, so Add Folder is disabled once the control loads.
        /// </summary>
        private void BulkMigrationUsrCntrl_Load(object sender, EventArgs e)
       {
            try
            {
                if (m_bIsDemoVersion)
                {
                    AddFolder_btn.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("LogonUserControl class -> BulkMigrationUsrCntrl_Load() : " + ex.Message + ex.StackTrace);
            }
       }

        #region Component Designer generated code

        /// <summary>
        /// The designer container that owns imageList, so that Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel mainTable;
        private System.Windows.Forms.Panel pnlBulkMigrationHeading;
        private System.Windows.Forms.Label lblBulkMigrationHeader;
        private System.Windows.Forms.Panel pnlSelectNsfFiles;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Column 0 holds the full path and is read-only, while column 1 holds the editable mailbox
        /// name. Full-row selection lets Remove and View act on whole rows.
        /// </summary>
        private System.Windows.Forms.DataGridView NSfGridView;
        public System.Windows.Forms.FolderBrowserDialog selectDestinationFolder;
        /// <summary>
        /// Reports progress, but its DoWork and ProgressChanged handlers are attached only when
        /// View is used.
        /// </summary>
        private System.ComponentModel.BackgroundWorker loadNSFThread;
        private System.Windows.Forms.OpenFileDialog openNsfFileDialog;
        private System.Windows.Forms.FolderBrowserDialog NSFFolderBrowserDialog;
        public System.Windows.Forms.ImageList imageList;
        public System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button ExportToPst_btn;
        private System.Windows.Forms.TableLayoutPanel tblInnerView;
        private System.Windows.Forms.Panel pnlInnerLeft;
        private System.Windows.Forms.Panel pnlInnerRight;
        private System.Windows.Forms.Button AddNsf_btn;
        private System.Windows.Forms.Button AddFolder_btn;
        private System.Windows.Forms.Button Remove_btn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNsfName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMailboxName;

        /// <summary>
        /// Disposes the designer container, and with it imageList, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a table with the heading, the grid beside the Add and Remove buttons,
        /// and the navigation buttons. It also wires every click, cell-edit and load handler used
        /// above, so a handler renamed in code must be renamed here too.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BulkMigrationUsrCntrl));
            this.mainTable = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSelectNsfFiles = new System.Windows.Forms.Panel();
            this.tblInnerView = new System.Windows.Forms.TableLayoutPanel();
            this.pnlInnerLeft = new System.Windows.Forms.Panel();
            this.NSfGridView = new System.Windows.Forms.DataGridView();
            this.colNsfName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMailboxName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlInnerRight = new System.Windows.Forms.Panel();
            this.AddNsf_btn = new System.Windows.Forms.Button();
            this.AddFolder_btn = new System.Windows.Forms.Button();
            this.Remove_btn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlBulkMigrationHeading = new System.Windows.Forms.Panel();
            this.lblBulkMigrationHeader = new System.Windows.Forms.Label();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.ExportToPst_btn = new System.Windows.Forms.Button();
            this.selectDestinationFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.loadNSFThread = new System.ComponentModel.BackgroundWorker();
            this.openNsfFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.NSFFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.mainTable.SuspendLayout();
            this.pnlSelectNsfFiles.SuspendLayout();
            this.tblInnerView.SuspendLayout();
            this.pnlInnerLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NSfGridView)).BeginInit();
            this.pnlInnerRight.SuspendLayout();
            this.pnlBulkMigrationHeading.SuspendLayout();
            this.pnlAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTable
            // 
            this.mainTable.ColumnCount = 1;
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTable.Controls.Add(this.pnlSelectNsfFiles, 0, 1);
            this.mainTable.Controls.Add(this.pnlBulkMigrationHeading, 0, 0);
            this.mainTable.Controls.Add(this.pnlAction, 0, 2);
            this.mainTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTable.Location = new System.Drawing.Point(0, 0);
            this.mainTable.Margin = new System.Windows.Forms.Padding(0);
            this.mainTable.Name = "mainTable";
            this.mainTable.RowCount = 3;
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.952381F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 94.04762F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 89F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            for (int i = 0; i < 37; i++)
            {
                this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            }
            this.mainTable.Size = new System.Drawing.Size(805, 467);
            this.mainTable.TabIndex = 1;
            // 
            // pnlSelectNsfFiles
            // 
            this.pnlSelectNsfFiles.BackColor = System.Drawing.Color.Transparent;
            this.pnlSelectNsfFiles.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlSelectNsfFiles.Controls.Add(this.tblInnerView);
            this.pnlSelectNsfFiles.Controls.Add(this.label1);
            this.pnlSelectNsfFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSelectNsfFiles.Location = new System.Drawing.Point(0, 24);
            this.pnlSelectNsfFiles.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSelectNsfFiles.Name = "pnlSelectNsfFiles";
            this.pnlSelectNsfFiles.Size = new System.Drawing.Size(805, 394);
            this.pnlSelectNsfFiles.TabIndex = 32;
            // 
            // tblInnerView
            // 
            this.tblInnerView.BackColor = System.Drawing.Color.Transparent;
            this.tblInnerView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tblInnerView.ColumnCount = 2;
            this.tblInnerView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 82.19178F));
            this.tblInnerView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.80822F));
            this.tblInnerView.Controls.Add(this.pnlInnerLeft, 0, 0);
            this.tblInnerView.Controls.Add(this.pnlInnerRight, 1, 0);
            this.tblInnerView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblInnerView.Location = new System.Drawing.Point(0, 13);
            this.tblInnerView.Name = "tblInnerView";
            this.tblInnerView.RowCount = 1;
            this.tblInnerView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblInnerView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblInnerView.Size = new System.Drawing.Size(805, 381);
            this.tblInnerView.TabIndex = 32;
            // 
            // pnlInnerLeft
            // 
            this.pnlInnerLeft.Controls.Add(this.NSfGridView);
            this.pnlInnerLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInnerLeft.Location = new System.Drawing.Point(3, 3);
            this.pnlInnerLeft.Name = "pnlInnerLeft";
            this.pnlInnerLeft.Size = new System.Drawing.Size(655, 375);
            this.pnlInnerLeft.TabIndex = 0;
            // 
            // NSfGridView
            // 
            this.NSfGridView.AllowDrop = true;
            this.NSfGridView.AllowUserToAddRows = false;
            this.NSfGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.NSfGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.NSfGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.NSfGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.NSfGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.NSfGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.NSfGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNsfName,
            this.colMailboxName});
            this.NSfGridView.Cursor = System.Windows.Forms.Cursors.Default;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.NSfGridView.DefaultCellStyle = dataGridViewCellStyle3;
            this.NSfGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NSfGridView.GridColor = System.Drawing.SystemColors.Control;
            this.NSfGridView.Location = new System.Drawing.Point(0, 0);
            this.NSfGridView.Margin = new System.Windows.Forms.Padding(0);
            this.NSfGridView.Name = "NSfGridView";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.NSfGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.NSfGridView.RowHeadersVisible = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.NSfGridView.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.NSfGridView.RowTemplate.Height = 24;
            this.NSfGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.NSfGridView.ShowEditingIcon = false;
            this.NSfGridView.Size = new System.Drawing.Size(655, 375);
            this.NSfGridView.TabIndex = 2;
            this.NSfGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.NSfGridView_CellEndEdit);
            // 
            // colNsfName
            // 
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.White;
            this.colNsfName.DefaultCellStyle = dataGridViewCellStyle6;
            this.colNsfName.HeaderText = "NSF File";
            this.colNsfName.Name = "colNsfName";
            this.colNsfName.ReadOnly = true;
            // 
            // colMailboxName
            // 
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.colMailboxName.DefaultCellStyle = dataGridViewCellStyle7;
            this.colMailboxName.HeaderText = "sAMAccountName";
            this.colMailboxName.Name = "colMailboxName";
            // 
            // pnlInnerRight
            // 
            this.pnlInnerRight.BackColor = System.Drawing.Color.Transparent;
            this.pnlInnerRight.Controls.Add(this.AddNsf_btn);
            this.pnlInnerRight.Controls.Add(this.AddFolder_btn);
            this.pnlInnerRight.Controls.Add(this.Remove_btn);
            this.pnlInnerRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInnerRight.Location = new System.Drawing.Point(661, 0);
            this.pnlInnerRight.Margin = new System.Windows.Forms.Padding(0);
            this.pnlInnerRight.Name = "pnlInnerRight";
            this.pnlInnerRight.Size = new System.Drawing.Size(144, 381);
            this.pnlInnerRight.TabIndex = 1;
            // 
            // AddNsf_btn
            // 
            this.AddNsf_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddNsf_btn.BackColor = System.Drawing.Color.White;
            this.AddNsf_btn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddNsf_btn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.AddNsf_btn.Location = new System.Drawing.Point(18, 1);
            this.AddNsf_btn.Name = "AddNsf_btn";
            this.AddNsf_btn.Size = new System.Drawing.Size(115, 29);
            this.AddNsf_btn.TabIndex = 3;
            this.AddNsf_btn.Text = "Add Files";
            this.AddNsf_btn.UseVisualStyleBackColor = false;
            this.AddNsf_btn.Click += new System.EventHandler(this.AddNsf_btn_Click);
            // 
            // AddFolder_btn
            // 
            this.AddFolder_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFolder_btn.BackColor = System.Drawing.Color.White;
            this.AddFolder_btn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddFolder_btn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.AddFolder_btn.Location = new System.Drawing.Point(18, 39);
            this.AddFolder_btn.Name = "AddFolder_btn";
            this.AddFolder_btn.Size = new System.Drawing.Size(115, 29);
            this.AddFolder_btn.TabIndex = 4;
            this.AddFolder_btn.Text = "Add Folder";
            this.AddFolder_btn.UseVisualStyleBackColor = false;
            this.AddFolder_btn.Click += new System.EventHandler(this.AddFolder_btn_Click);
            // 
            // Remove_btn
            // 
            this.Remove_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Remove_btn.BackColor = System.Drawing.Color.White;
            this.Remove_btn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_btn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.Remove_btn.Location = new System.Drawing.Point(18, 78);
            this.Remove_btn.Name = "Remove_btn";
            this.Remove_btn.Size = new System.Drawing.Size(115, 29);
            this.Remove_btn.TabIndex = 5;
            this.Remove_btn.Text = "Remove";
            this.Remove_btn.UseVisualStyleBackColor = false;
            this.Remove_btn.Click += new System.EventHandler(this.Remove_btn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(455, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "Select Lotus Notes NSF files by clicking on Add File(s) or Add Folder.\r\n";
            // 
            // pnlBulkMigrationHeading
            // 
            this.pnlBulkMigrationHeading.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlBulkMigrationHeading.BackColor = System.Drawing.Color.Black;
            this.pnlBulkMigrationHeading.Controls.Add(this.lblBulkMigrationHeader);
            this.pnlBulkMigrationHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBulkMigrationHeading.Location = new System.Drawing.Point(0, 0);
            this.pnlBulkMigrationHeading.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBulkMigrationHeading.Name = "pnlBulkMigrationHeading";
            this.pnlBulkMigrationHeading.Size = new System.Drawing.Size(805, 24);
            this.pnlBulkMigrationHeading.TabIndex = 29;
            this.pnlBulkMigrationHeading.Click += new System.EventHandler(this.pnlBulkMigrationHeading_Click);
            // 
            // lblBulkMigrationHeader
            // 
            this.lblBulkMigrationHeader.AutoSize = true;
            this.lblBulkMigrationHeader.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBulkMigrationHeader.ForeColor = System.Drawing.Color.White;
            this.lblBulkMigrationHeader.Location = new System.Drawing.Point(4, 5);
            this.lblBulkMigrationHeader.Name = "lblBulkMigrationHeader";
            this.lblBulkMigrationHeader.Size = new System.Drawing.Size(399, 13);
            this.lblBulkMigrationHeader.TabIndex = 0;
            this.lblBulkMigrationHeader.Text = "Step 2: Bulk Conversion for Lotus Notes to Microsoft Outlook";
            // 
            // pnlAction
            // 
            this.pnlAction.BackColor = System.Drawing.Color.Transparent;
            this.pnlAction.BackgroundImage = global::PrinoVex.MailMigration.Properties.Resources.back3;
            this.pnlAction.Controls.Add(this.btnCancel);
            this.pnlAction.Controls.Add(this.btnPrevious);
            this.pnlAction.Controls.Add(this.ExportToPst_btn);
            this.pnlAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAction.Location = new System.Drawing.Point(0, 418);
            this.pnlAction.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(805, 49);
            this.pnlAction.TabIndex = 33;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(678, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 29);
            this.btnCancel.TabIndex = 30;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnPrevious.BackColor = System.Drawing.Color.White;
            this.btnPrevious.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrevious.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnPrevious.Location = new System.Drawing.Point(435, 11);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(115, 29);
            this.btnPrevious.TabIndex = 5;
            this.btnPrevious.Text = "< Previous";
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // ExportToPst_btn
            // 
            this.ExportToPst_btn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ExportToPst_btn.BackColor = System.Drawing.Color.White;
            this.ExportToPst_btn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ExportToPst_btn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.ExportToPst_btn.Location = new System.Drawing.Point(556, 11);
            this.ExportToPst_btn.Name = "ExportToPst_btn";
            this.ExportToPst_btn.Size = new System.Drawing.Size(115, 29);
            this.ExportToPst_btn.TabIndex = 4;
            this.ExportToPst_btn.Text = "Next >";
            this.ExportToPst_btn.UseVisualStyleBackColor = false;
            this.ExportToPst_btn.Click += new System.EventHandler(this.ExportToPst_btn_Click);
            // 
            // loadNSFThread
            // 
            this.loadNSFThread.WorkerReportsProgress = true;
            // 
            // openNsfFileDialog
            // 
            this.openNsfFileDialog.FileName = "openNsfFileDialog";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "FOLDER05.ICO");
            this.imageList.Images.SetKeyName(1, "Person.ico");
            // 
            // BulkMigrationUsrCntrl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::PrinoVex.MailMigration.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.mainTable);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BulkMigrationUsrCntrl";
            this.Size = new System.Drawing.Size(805, 467);
            this.Load += new System.EventHandler(this.BulkMigrationUsrCntrl_Load);
            this.mainTable.ResumeLayout(false);
            this.pnlSelectNsfFiles.ResumeLayout(false);
            this.pnlSelectNsfFiles.PerformLayout();
            this.tblInnerView.ResumeLayout(false);
            this.pnlInnerLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NSfGridView)).EndInit();
            this.pnlInnerRight.ResumeLayout(false);
            this.pnlBulkMigrationHeading.ResumeLayout(false);
            this.pnlBulkMigrationHeading.PerformLayout();
            this.pnlAction.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

/*
 * Collects the export filter choices of one wizard step, checks them, saves them to FilterData.lnf
 * and starts a migration for the option held in m_strOptionSelected. For the two Domino options,
 * convertXmlToArrayList reads the pending mailboxes from Migration.xml. parentThread then runs on
 * its own thread, queues one pool work item per table row, and waits until the shared busy counter
 * m_siNumBusy drops to zero. For the two NSF options, convertXmlToNSFDataTable builds the row
 * table and NsfCommonFunction prepares the Notes session, with an optional decrypted copy of each
 * file, before StartConversion exports the rows one after another. Workers mark their
 * Migration.xml entries Inprogress and Done under currLockObj. At the end, rows still in the
 * status grid are marked Error, the XML is renamed with a timestamp, and the UI is enabled again
 * through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using System.IO;
using System.Threading;
using Domino;
using System.Configuration;
using System.DirectoryServices;
using System.Management.Automation;
using log4net;
using Microsoft.Win32;
using PrinoVex;
using PrinoVex.Gadgets;
using PrinoVex.MailMigration.Properties;
using System.Data;
using System.Collections.Specialized;
using System.Net.Mail;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;

namespace PrinoVex.MailMigration
{
    public partial class FilterUsrCntrl : UserControl
    {
        /// <summary>
        /// Designer container that Dispose releases; the image list is created inside it, so it is
        /// disposed with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Folder picker shown by exportBtn_Click for the PST targets when not restarting; the
        /// chosen path becomes the base under which a new output folder is made.
        /// </summary>
        public System.Windows.Forms.FolderBrowserDialog selectDestinationFolder;
        #region Constructors and Finalizers
        //*********************** START : constructors and finalizers

        public FilterUsrCntrl(MainForm p_objMainForm, bool p_bIsRestart)
        {
            // Restart path: only the main form and the restart flag are set here. Option, server,
            // password and destination come from FilterData.lnf in resetPreviousFilterOptions when
            // Load finds that file, and exportBtn_Click is then fired from Load without user
            // input.
            InitializeComponent();

            m_objMainForm = p_objMainForm;
            // When true, Load restores the option and connection fields from the saved file and
            // calls exportBtn_Click, and exportBtn_Click skips the folder dialog and reuses the
            // saved destination path.
            m_bIsRestart = p_bIsRestart;
        }

        public FilterUsrCntrl(ArrayList p_arrLstOfNsf, DataTable dataTable, string p_strServerName,
            string p_strPwd, bool p_bIsDemo, string p_strOptionSelected, MainForm p_objMainForm)
        {
            InitializeComponent();

            // The encryption option is hidden for this entry path, but Visible does not affect
            // Checked, so a saved b_RemoveEncryption value restored in resetPreviousFilterOptions
            // still reaches NsfCommonFunction.
            lblEncryptionNote.Visible = false;
            chkBoxRemoveEncryption.Visible = false;

            // For Domino runs, parentThread expects this table as column 0 mailbox name, 1
            // NotesSession, 2 NotesDatabase, 3 Exchange mailbox name. For the NSF options,
            // exportBtn_Click replaces it with the table built from Migration.xml.
            m_objSelNsfDataTable = dataTable;
            m_arrMailBoxes = p_arrLstOfNsf;
            m_strDominoServerName = p_strServerName;
            m_strDominoPwd = p_strPwd;
            m_bIsDemoVersion = p_bIsDemo;
            m_strOptionSelected = p_strOptionSelected;
            m_objMainForm = p_objMainForm;

            // Each From picker starts 90 days before now with the current time of day; the To
            // pickers keep their default of the current moment. Load may overwrite both from the
            // saved file.
            dtEmailFrom.Value = System.DateTime.Now - new System.TimeSpan(90, 0, 0, 0);
            dtCalenderFrom.Value = System.DateTime.Now - new System.TimeSpan(90, 0, 0, 0);
            dtToDoFrom.Value = System.DateTime.Now - new System.TimeSpan(90, 0, 0, 0);


        }

        /// <summary>
        /// No mailbox table, server or password is passed here, so m_objSelNsfDataTable stays null
        /// until exportBtn_Click builds it from Migration.xml for the chosen option.
        /// </summary>
        public FilterUsrCntrl(bool p_bIsDemo, string p_strOptionSelected, MainForm p_objMainForm)
        {
            InitializeComponent();

            m_bIsDemoVersion = p_bIsDemo;
            m_strOptionSelected = p_strOptionSelected;
            m_objMainForm = p_objMainForm;

            dtEmailFrom.Value = System.DateTime.Now - new System.TimeSpan(90, 0, 0, 0);
            dtCalenderFrom.Value = System.DateTime.Now - new System.TimeSpan(90, 0, 0, 0);
            dtToDoFrom.Value = System.DateTime.Now - new System.TimeSpan(90, 0, 0, 0);
        }

        //*********************** END : constructors and finalizers
        #endregion
        #region Methods Declaration
        /// <summary>
        /// resets filterOptions
        /// </summary>
        private void resetPreviousFilterOptions()
        {
            // Any exception, such as an unreadable file or an unexpected type, is logged below.
            // Controls assigned before the failure keep their new values and the rest keep their
            // old ones.
            try
            {
                SerializeFilterObject objSerializeFilterObject = null;
                // Opened with FileMode.Open, so the file must already exist; Load checks for it
                // before calling this method.
                Stream stream = File.Open(Path.Combine(Application.StartupPath, "FilterData.lnf"), FileMode.Open);
                BinaryFormatter bf = new BinaryFormatter();
                // The binder maps only the SerializeFilterObject type name; any other type named
                // in the stream throws SerializationException, which the catch below logs.
                bf.Binder = new FilterDataBinder();
                objSerializeFilterObject = (SerializeFilterObject)bf.Deserialize(stream);

                stream.Close();
                m_bIsDemoVersion = objSerializeFilterObject.b_isDemoVer;
                // Setting Checked raises CheckedChanged when the value changes, so the category
                // handlers enable or disable the matching group boxes. Unchecking Mails also
                // clears all email sub-options, so categories are restored first and the email
                // options after them.
                chkTasks.Checked = objSerializeFilterObject.b_ToDoSelected;
                chkMails.Checked = objSerializeFilterObject.b_MailSelected;
                chkCalenders.Checked = objSerializeFilterObject.b_CalendarSelected;
                chkContacts.Checked = objSerializeFilterObject.b_ContactSelected;
                chkJournal.Checked = objSerializeFilterObject.b_JournalSelected;

                chkBoxExcludedDeletedItems.Checked = objSerializeFilterObject.b_Email_DeletedItems;
                chkBoxExcludeSentItems.Checked = objSerializeFilterObject.b_Email_SentItems;

                // CheckedChanged fires only on a change, so restoring false onto an already
                // unchecked box raises no event and leaves the pickers enabled; the explicit
                // disable below covers that case.
                chkBoxEmailInterval.Checked = objSerializeFilterObject.b_EmailDateFilter;
                if (!chkBoxEmailInterval.Checked)
                {
                    dtEmailFrom.Enabled = false;
                    dtEmailTo.Enabled = false;
                }
                // The dates are restored whether or not the interval is on, so ticking the box
                // later brings back the saved range.
                dtEmailFrom.Value = objSerializeFilterObject.dt_Email_ReceivedOn_From;
                dtEmailTo.Value = objSerializeFilterObject.dt_Email_ReceivedOn_To;


                // Same pattern as the email range: the explicit disable covers a saved false that
                // raises no event.
                chkBoxCalenderInterval.Checked = objSerializeFilterObject.b_CalendarDateFilter;
                if (!chkBoxCalenderInterval.Checked)
                {
                    dtCalenderFrom.Enabled = false;
                    dtCalenderTo.Enabled = false;
                }
                dtCalenderFrom.Value = objSerializeFilterObject.dt_Calendar_CreatedOn_From;
                dtCalenderTo.Value = objSerializeFilterObject.dt_Calendar_CreatedOn_To;


                // Same pattern for the task range.
                chkBoxToDoInterval.Checked = objSerializeFilterObject.b_ToDoDateFilter;
                if (!chkBoxToDoInterval.Checked)
                {
                    dtToDoFrom.Enabled = false;
                    dtToDoTo.Enabled = false;
                }
                dtToDoFrom.Value = objSerializeFilterObject.dt_ToDo_CreatedOn_From;
                dtToDoTo.Value = objSerializeFilterObject.dt_ToDo_CreatedOn_To;

                // Same pattern for the folder list: the text box is disabled directly when the
                // saved flag is false, and the saved text is kept either way.
                chkBoxExcludeFolders.Checked = objSerializeFilterObject.b_ExcludeFolders;
                if (!chkBoxExcludeFolders.Checked)
                {
                    txtExcludeFolders.Enabled = false;
                }
                txtExcludeFolders.Text = objSerializeFilterObject.str_ExcludeFolders;
                chkBoxRemoveEncryption.Checked = objSerializeFilterObject.b_RemoveEncryption;

                // Only a restart takes the option, server, password and destination from the file.
                // A normal start keeps the values passed to the constructor.
                if (m_bIsRestart)
                {
                    m_strOptionSelected = objSerializeFilterObject.strMigrationOptionSel;
                    m_strDominoServerName = objSerializeFilterObject.strDominoServerName;
                    // The saved password was encrypted with DPAPI in the CurrentUser scope, so
                    // only the same Windows user can decrypt it. Any other user gets a
                    // CryptographicException, which skips the destination path line and lands in
                    // the catch. A null saved password stays null.
                    m_strDominoPwd = objSerializeFilterObject.strDominoPassword == null ? null : Encoding.UTF8.GetString(System.Security.Cryptography.ProtectedData.Unprotect(Convert.FromBase64String(objSerializeFilterObject.strDominoPassword), null, System.Security.Cryptography.DataProtectionScope.CurrentUser));
                    m_strPathToSave = objSerializeFilterObject.strDestinationPath;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not shown; the control continues with whatever was restored.
                m_objLogFile.Error("FilterUsrCntrl class -> resetPreviousFilterOptions() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.Message);
            }

        }

        /// <summary>
        /// restricts the saved filter data to the filter object type
        /// </summary>
        private sealed class FilterDataBinder : SerializationBinder
        {
            /// <summary>
            /// Only the type name is compared, and assemblyName is ignored. A stream naming
            /// SerializeFilterObject from any assembly binds to the local type, and any other name
            /// throws.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(SerializeFilterObject).FullName)
                {
                    return typeof(SerializeFilterObject);
                }
                throw new SerializationException("Unexpected type in filter data : " + typeName);
            }
        }

        /// <summary>
        /// export starting button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportBtn_Click(object sender, EventArgs e)
        {
            // Order of steps: build the filter options, validate them, choose the output folder
            // for PST targets, save the settings, then start the run for the selected option. A
            // validation failure or a cancelled dialog returns before anything is saved or
            // started.
            try
            {
                // The report menu item is disabled here when the export starts.
                m_objMainForm.viewReportToolStripMenuItem.Enabled = false;
                // MigrationReport.xml in the startup folder is created empty when missing.
                string migrationFilePath = Path.Combine(Application.StartupPath, "MigrationReport.xml");
                if (!File.Exists(migrationFilePath))
                {
                    File.Create(migrationFilePath);
                }



                //Initializing FilterOptions
                initializeFilterOptions();

                #region Validations for Filter Options..

                // At least one of the five categories must be ticked; otherwise an alert is shown
                // and nothing runs.
                if ((m_objFilterOptions.MailSelected == false) && (m_objFilterOptions.CalendarSelected == false) && (m_objFilterOptions.ToDoSelected == false) && (m_objFilterOptions.ContactSelected == false) && (m_objFilterOptions.JournalSelected == false))
                {
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please select atleast one option to proceed further.", Choice.OK, IconType.INFORMATION);
                    return;
                }

                // The range is checked only when its interval box is ticked. Values include time
                // of day, so a From on the 10th against a To on the 1st of the same month fails,
                // while equal values pass.
                if (m_objFilterOptions.EmailDateFilter)
                {
                    if (m_objFilterOptions.Email_ReceivedOn_From > m_objFilterOptions.Email_ReceivedOn_To)
                    {
                        Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Email date filter 'From-Date' cannot be greater than 'To-Date'.", Choice.OK, IconType.INFORMATION);
                        return;
                    }
                }
                if (m_objFilterOptions.CalendarDateFilter)
                {
                    if (m_objFilterOptions.Calendar_CreatedOn_From > m_objFilterOptions.Calendar_CreatedOn_To)
                    {
                        Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Calendar date filter 'From-Date' cannot be greater than 'To-Date'.", Choice.OK, IconType.INFORMATION);
                        return;
                    }
                }
                if (m_objFilterOptions.ToDoDateFilter)
                {

                    if (m_objFilterOptions.ToDo_CreatedOn_From > m_objFilterOptions.ToDo_CreatedOn_To)
                    {
                        Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Task date filter 'From-Date' cannot be greater than 'To-Date'.", Choice.OK, IconType.INFORMATION);
                        return;
                    }
                }
                #endregion

                // Only the PST targets need a local output folder. On a restart, m_strPathToSave
                // already holds the folder created by the earlier run.
                if (m_strOptionSelected == "DominoToPst" || m_strOptionSelected == "NsfToPst")
                {
                    if (!m_bIsRestart)
                    {
                        if (selectDestinationFolder.ShowDialog() == DialogResult.Cancel)
                        {
                            return;
                        }
                        // An OK with no folder chosen is treated like Cancel.
                        if (selectDestinationFolder.SelectedPath == string.Empty)
                        {
                            return;
                        }

                        m_strPathToSave = selectDestinationFolder.SelectedPath;
                        // MessageClass.strFolderName is the base name of the per-run output folder
                        // created under the chosen path.
                        string strFolderName = MessageClass.strFolderName;

                        string strTotalPath = System.IO.Path.Combine(m_strPathToSave, strFolderName);
                        // If the base name exists, names with (1) up to (99) are tried. For
                        // example, with the base and (1) taken, (2) is used. If all 99 exist, the
                        // loop leaves (99), and CreateDirectory on an existing folder reuses it.
                        if (System.IO.Directory.Exists(strTotalPath))
                        {
                            for (int i = 1; i < 100; i++)
                            {
                                strFolderName = null;
                                strFolderName = MessageClass.strFolderName + "(" + i + ")";
                                // Pumps pending UI messages while probing folder names.
                                System.Windows.Forms.Application.DoEvents();
                                strTotalPath = System.IO.Path.Combine(m_strPathToSave, strFolderName);
                                if (!System.IO.Directory.Exists(strTotalPath))
                                {
                                    break;
                                }
                            }
                        }
                        System.IO.Directory.CreateDirectory(strTotalPath);
                        // The new subfolder becomes the save path, and serializeFilterOptions
                        // stores it so a restart writes into the same folder.
                        m_strPathToSave = strTotalPath;
                    }
                }

                // Saved after validation and folder choice but before the run starts, so a restart
                // can resume with identical settings and destination.
                serializeFilterOptions();

                #region according to option selected
                // parentThread runs on a new thread so the UI thread stays free to run the Invoke
                // calls that workers make on the status window and on this control.
                if (m_strOptionSelected == "DominoToExchange")
                {
                    convertXmlToArrayList();
                    m_objStatusReport = new StatusReport(m_objMainForm);
                    m_objStatusReport.Show();
                    System.Threading.Thread thrd1 = new System.Threading.Thread(new ThreadStart(parentThread));
                    thrd1.Start();
                }
                else if (m_strOptionSelected == "DominoToPst")
                {
                    convertXmlToArrayList();
                    m_objStatusReport = new StatusReport(m_objMainForm);
                    m_objStatusReport.Show();
                    // Only the PST path disables this control during the run; parentThread enables
                    // it again through enableParentForm.
                    this.Enabled = false;
                    System.Threading.Thread thrd1 = new System.Threading.Thread(new ThreadStart(parentThread));
                    thrd1.Start();
                }
                else if (m_strOptionSelected == "NsfToPst")
                {
                    // The NSF options run NsfCommonFunction on the UI thread, and it returns only
                    // when StartConversion has finished.
                    convertXmlToNSFDataTable();
                    NsfCommonFunction();
                }
                else if (m_strOptionSelected == "NsfToExchange")
                {
                    convertXmlToNSFDataTable();
                    NsfCommonFunction();
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> exportBtn_Click() : " + ex.Message);
            }
        }
        /// <summary>
        /// nsf to pst common functions
        /// </summary>
        private void NsfCommonFunction()
        {
            try
            {
                // The registry version picks which interop assembly loadDominoAssembly loads; that
                // method also creates _lotesNotesSession, which exportNsf and removeNSFEncrytion
                // pass on.
                m_strLotusNotesVer = readRegistry();
                loadDominoAssembly();
                // With encryption removal, each selected file is first copied under EncryptedNsf,
                // and the copies are decrypted before export. m_objListDictionary maps original
                // path to copy, and StartConversion later reads the copies through it.
                if (chkBoxRemoveEncryption.Checked == true)
                {
                    ConnectingToDomino objConnectToDominoWin = new ConnectingToDomino();
                    objConnectToDominoWin.Text = "Copying NSF File(s)";
                    objConnectToDominoWin.Show();
                    System.Windows.Forms.Application.DoEvents();
                    CopyNsfFiles();
                    iterateEncryptedNsfFiles(m_objListDictionary);
                    objConnectToDominoWin.Close();
                }
                // The status window is created after the copying step so its grid starts empty for
                // the export.
                m_objStatusReport = new StatusReport(m_objMainForm);
                m_objStatusReport.Show();
                if (m_strOptionSelected == "NsfToPst")
                {
                    m_objStatusReport.toolStripStatusLabel1.Text = "Exporting NSF file(s) to MS Outlook PST file(s).";
                }
                else if (m_strOptionSelected == "NsfToExchange")
                {
                    m_objStatusReport.toolStripStatusLabel1.Text = "Exporting NSF file(s) to Exchange Server mailbox(s).";
                }
                // Both this control and the main form are disabled for the synchronous run;
                // StartConversion enables this control again through enableParentForm.
                this.Enabled = false;
                m_objMainForm.Enabled = false;
                // Blocks until every row has been exported, because StartConversion calls
                // exportNsf directly.
                StartConversion();
                // Mono ignores Close on a disabled form, so the Close of Cancel > Yes in the status
                // window is done here, once the run has returned, with the form enabled again.
                if (m_objMainForm.m_bIsCancel && !m_objMainForm.IsDisposed)
                {
                    m_objMainForm.Enabled = true;
                    m_objMainForm.Close();
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Error("FilterUsrCntrl ->  ExportToPst_btn_Click()  : " + e.Message);
                m_objLogFile.Error("Stack Strace : " + e.StackTrace);
            }
        }

        /// <summary>
        /// starts the Nsf to Pst conversion
        /// </summary>
        public void StartConversion()
        {
            // Exports every row of m_objSelNsfDataTable by calling exportNsf directly on the
            // calling thread, one row after another, then cleans the temp folders and reports the
            // result.
            System.Diagnostics.Stopwatch sw;
            try
            {
                sw = new System.Diagnostics.Stopwatch();
                sw.Start();
                m_objLogFile.Debug(" ----------- Time Start : " + sw.ElapsedMilliseconds.ToString() + "---------");

                int numThreads = 0;
                // The pool limit is set here, but the rows below are not queued to the pool; they
                // run in this loop.
                System.Threading.ThreadPool.SetMaxThreads(m_iThreadPoolLimit, m_iThreadPoolLimit);
                // exportNsf decrements this counter in its finally block, and the call that
                // reaches zero sets doneEvent. For example, with 3 rows the count goes 3, 2, 1, 0,
                // and the third call sets the event.
                m_siNumBusy = m_objSelNsfDataTable.Rows.Count;
                // Total row count given to the status window.
                m_objStatusReport.m_iTotalNsfFileCount = m_objSelNsfDataTable.Rows.Count;
                foreach (DataRow mailbox in m_objSelNsfDataTable.Rows)
                {
                    ThreadData p_ThreadData = new ThreadData();
                    if (chkBoxRemoveEncryption.Checked)
                    {
                        // Decrypted copies are looked up by original path, so every row needs an
                        // entry that CopyNsfFiles added; a missing one returns null and the
                        // exception ends the whole loop in the catch below.
                        p_ThreadData.NSFPath = (m_objListDictionary[mailbox[0].ToString()]).ToString();
                    }
                    else
                    {
                        p_ThreadData.NSFPath = mailbox[0].ToString();
                    }
                    // Columns from convertXmlToNSFDataTable: 0 NSF path, 1 ExchangeMailbox
                    // attribute, 2 DestFileType.
                    p_ThreadData.MailboxName = mailbox[1].ToString();
                    p_ThreadData.NSFPassword = m_strNotesPassword;
                    p_ThreadData.ThreadIndex = numThreads;
                    p_ThreadData.DestFileType = mailbox[2].ToString();

                    // A fresh event is made per row. Only the one created last is set by the final
                    // decrement and waited on below.
                    doneEvent = new ManualResetEvent(false);
                    exportNsf(p_ThreadData);
                    numThreads++;
                }
                // All exportNsf calls have returned by now and the last one set the event, so this
                // returns at once.
                doneEvent.WaitOne();
                sw.Stop();
                m_objLogFile.Debug(" ----------- Time Stop : " + sw.ElapsedMilliseconds.ToString() + "---------");
                try
                {
                    // The Temp and EncryptedNsf folders under the startup path are removed with
                    // all their contents, including the decrypted copies; a failure here is logged
                    // and the report still runs.
                    if (System.IO.Directory.Exists(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Temp")))
                    {
                        Directory.Delete(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Temp"), true);
                    }
                    if (System.IO.Directory.Exists(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "EncryptedNsf")))
                    {
                        Directory.Delete(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "EncryptedNsf"), true);
                    }
                }
                catch (Exception ex)
                {

                    m_objLogFile.Error("FilterUsrCntrl ->  StartConversion()[Deleting EncryptedNsfFolder] : " + ex.Message);
                }
                // Invoke runs the count on the status window's thread and returns it boxed. Rows
                // still in the current grid count as unfinished, and zero means the success
                // message.
                int iArrows = (int)m_objStatusReport.Invoke(new CheckDataGridStatus(checkDataGridStatus));

                if (iArrows == 0)
                {
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Migration completed successfully.", Choice.OK, IconType.INFORMATION);
                }
                else
                {
                    // Leftover rows are moved to the completed grid and report table as Error, and
                    // their XML entries are marked Error.
                    m_objStatusReport.Invoke(new AddPendingRowsToFinalReport(addErrorRowsToFinalGridView));
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Unable to export the below NSF file(s).", Choice.OK, IconType.INFORMATION);

                }
                // Migration.xml is moved to a timestamped name, so the next run finds no file at
                // the fixed name.
                renameMigrationXML();
                // Invoke is used because this method may run off the UI thread.
                this.Invoke(new EnableForm(enableParentForm));
                m_objStatusReport.Invoke(new EnableOkBtn(enableStatusOkBtn));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl ->  StartConversion() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// converts the nsf to pst
        /// <param>NSFPath,Password</param>
        /// </summary>
        private void exportNsf(object passedThreadData)
        {
            // Exports one NSF file to PST or to an Exchange mailbox, records its state in
            // Migration.xml, and always counts itself off the shared busy counter, even on
            // failure.
            try
            {
                ThreadData mData = (ThreadData)passedThreadData;
                BulkNSFManager objBulkNSFManager = new BulkNSFManager();
                objBulkNSFManager._lotesNotesSession = _lotesNotesSession;
                // Taken from the path actually read, which is the numbered copy when encryption
                // removal is on.
                string strNsfName = Path.GetFileNameWithoutExtension(mData.NSFPath);
                // With encryption removal the export reads the copy; Migration.xml lists the original.
                string strXmlPath = mData.NSFPath;
                // Reverse lookup of copy to original. If no entry matches, the copy path is used,
                // and the XML update finds no node and changes nothing.
                if (chkBoxRemoveEncryption.Checked)
                    foreach (DictionaryEntry objEntry in m_objListDictionary)
                        if ((string)objEntry.Value == mData.NSFPath) strXmlPath = (string)objEntry.Key;
                // Marked Inprogress before converting, so an interrupted run finds it again, since
                // convertXmlToNSFDataTable picks up Pending and Inprogress entries.
                updateBulkMigrationXML(strXmlPath, "Inprogress");
                if (m_strOptionSelected == "NsfToPst")
                {
                    string strPath = null;
                    string strFolderName = null;
                    // For DestFileType Folder, output goes into a subfolder named after the source
                    // file's parent folder. For example, a file in a folder named sales, with save
                    // path P, writes into P\sales, created if absent.
                    if (mData.DestFileType == "Folder")
                    {
                        FileInfo curFile = new FileInfo(mData.NSFPath);
                        strFolderName = curFile.Directory.Name;
                        strPath = Path.Combine(m_strPathToSave, strFolderName);
                        if (!Directory.Exists(strPath))
                        {
                            Directory.CreateDirectory(strPath);
                        }
                    }
                    else
                    {
                        strPath = m_strPathToSave;
                    }
                    // The status row is named by file name for PST and by mailbox name for
                    // Exchange; addErrorRowsToFinalGridView later reads that name back.
                    m_objStatusReport.Invoke(new AddInitialRowDelegate(addInitialRow), new object[] { strNsfName });
                    objBulkNSFManager.ConvertToPST(mData.NSFPath, mData.NSFPassword, strPath, m_objFilterOptions, m_objStatusReport, m_strLotusNotesVer, m_bIsUnicode, ChkBxHtmlFormat.Checked);
                }
                else if (m_strOptionSelected == "NsfToExchange")
                {
                    m_objStatusReport.Invoke(new AddInitialRowDelegate(addInitialRow), new object[] { mData.MailboxName });
                    objBulkNSFManager.convertToExchangeServer(mData.NSFPath, m_objFilterOptions, m_objStatusReport, mData.MailboxName, m_strLotusNotesVer, ChkBxHtmlFormat.Checked,m_bIsDemoVersion);
                }
                // A cancelled run leaves the entry Inprogress, so it is picked up again next time.
                if (!m_objMainForm.m_bIsCancel)
                {
                    updateBulkMigrationXML(strXmlPath, "Done");
                }
                // Counts files that finished without an exception; updateFinalProgressbar divides
                // it by the row count.
                ++m_iFileCounter;
                m_objStatusReport.Invoke(new UpdateFinalProgressbar(updateFinalProgressbar));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl ->   convertNSFToPST() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }
            finally
            {
                // The decrement in finally runs on success and on failure, so the counter always
                // reaches zero after the last row.
                GC.Collect();
                if (Interlocked.Decrement(ref m_siNumBusy) == 0)
                {
                    doneEvent.Set();
                }
            }
        }
        /// <summary>
        /// starts the parent thread
        /// </summary>
        private void parentThread()
        {
            // Queues one pool work item per mailbox row, waits on dominoResetEvent until all have
            // finished, then reports, archives Migration.xml and enables the UI again through
            // Invoke.
            string strNSFFileName = null;
            NotesSession obj_NotesSession = null;
            NotesDatabase obj_notesDB = null;
            string strExchMailboxName = null;
            try
            {
                ThreadPool.SetMaxThreads(m_iThreadPoolLimit, m_iThreadPoolLimit);

                int numThreads = 0;
                resetEvents = new ManualResetEvent[m_arrMailBoxes.Count];
                // Set before any item is queued, so an early-finishing worker cannot drive it to
                // zero while items are still being added.
                m_siNumBusy = m_objSelNsfDataTable.Rows.Count;
                // Without a mailbox list, an alert is shown and the method returns.
                if (m_arrMailBoxes != null)
                {
                    // Already set when there is no row, as no worker would set it.
                    dominoResetEvent = new ManualResetEvent(m_siNumBusy == 0);
                    for (int i = 0; i < m_objSelNsfDataTable.Rows.Count; i++)
                    {
                        try
                        {
                            // Column 0 holds the bare mailbox name; .nsf is appended here and
                            // removed again in updateDominoMigrationXML.
                            strNSFFileName = m_objSelNsfDataTable.Rows[i][0] + ".nsf";
                            obj_NotesSession = (NotesSession)m_objSelNsfDataTable.Rows[i][1];
                            obj_notesDB = (NotesDatabase)m_objSelNsfDataTable.Rows[i][2];
                            strExchMailboxName = (m_objSelNsfDataTable.Rows[i][3]).ToString();
                            // Carries the session, database and Exchange mailbox name of this row
                            // to convertToPST.
                            PSTThreadData pdata = new PSTThreadData(strNSFFileName, obj_NotesSession, obj_notesDB, strExchMailboxName);

                            pdata.ThreadIndex = numThreads;


                            // At most m_iThreadPoolLimit work items run at once, as set above. A
                            // failure while building one row's data is swallowed, and that row is
                            // not queued, so it is counted off here.
                            ThreadPool.QueueUserWorkItem(new WaitCallback(convertToPST), pdata);
                            numThreads++;
                        }
                        catch (Exception)
                        {
                            if (Interlocked.Decrement(ref m_siNumBusy) == 0)
                            {
                                dominoResetEvent.Set();
                            }
                        }
                    }
                    // Released by the work item, or the catch above, that brings the counter to
                    // zero.
                    dominoResetEvent.WaitOne();
                    string expOptSelected = "";
                    // Only used to word the failure message.
                    if (m_strOptionSelected == "DominoToExchange")
                        expOptSelected = "MS Exchange Server";
                    else
                        expOptSelected = "MS Outlook PST file(s)";
                    int iArrows = (int)m_objStatusReport.Invoke(new CheckDataGridStatus(checkDataGridStatus));

                    if (iArrows == 0)
                    {
                        Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Migration Completed successfully.", Choice.OK, IconType.INFORMATION);
                    }
                    else
                    {
                        m_objStatusReport.Invoke(new AddPendingRowsToFinalReport(addErrorRowsToFinalGridView));
                        // Unlike the NSF path, this failure alert uses the error icon.
                        Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Unable to export the following Domino mailbox(s) to " + expOptSelected + ".", Choice.OK, IconType.ERROR);

                    }
                    renameMigrationXML();
                    this.Invoke(new EnableForm(enableParentForm));
                    m_objStatusReport.Invoke(new EnableOkBtn(enableStatusOkBtn));
                }
                else
                {
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please select Mailbox for Conversion", Choice.OK, IconType.ERROR);
                    return;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> parentThread() : " + ex.Message);
            }
        }
        /// <summary>
        /// converts the NSF to pst
        /// </summary>
        /// <param name="threadData"></param>
        private void convertToPST(object threadData)
        {
            // Pool work item for one Domino mailbox: converts it to Exchange or PST and marks it
            // in Migration.xml, counting itself off in finally.
            NotesSession obj_NotesSession = null;
            NotesDatabase obj_notesDB = null;
            try
            {
                PSTThreadData pData = (PSTThreadData)threadData;
                // Holds the mailbox name with .nsf added in parentThread, not a file system path.
                string mailNSFPath = pData.strMailboxName;
                obj_NotesSession = pData.objNotesSession;
                obj_notesDB = pData.objNotesDB;
                string exchMailboxName = pData.strExchMailboxName;
                // The Exchange grid row is named after the Exchange mailbox, and the PST row after
                // the Domino name; addErrorRowsToFinalGridView maps the Exchange name back through
                // column 3.
                if (m_strOptionSelected == "DominoToExchange")
                {
                    m_objStatusReport.Invoke(new AddInitialRowDelegate(addInitialRow), new object[] { exchMailboxName });
                    // The XML is keyed by the Domino mailbox name, as the Done update below.
                    updateDominoMigrationXML(mailNSFPath, "Inprogress");
                    NsfToExchangeConversion objNsfToExchange = new NsfToExchangeConversion(m_objFilterOptions);
                    objNsfToExchange.convertNsfToExchange(obj_NotesSession, mailNSFPath, exchMailboxName, m_objStatusReport, ChkBxHtmlFormat.Checked,m_bIsDemoVersion, obj_notesDB);
                }
                else
                {
                    // PST output is written directly into m_strPathToSave, the per-run folder made
                    // in exportBtn_Click.
                    string strNsfName = Path.GetFileNameWithoutExtension(mailNSFPath);
                    m_objStatusReport.Invoke(new AddInitialRowDelegate(addInitialRow), new object[] { strNsfName });
                    updateDominoMigrationXML(mailNSFPath, "Inprogress");

                    NsfToPstConversion objConverter = new NsfToPstConversion(m_objFilterOptions);
                    objConverter.convertNsfToPst(obj_NotesSession, mailNSFPath, m_strPathToSave, m_objStatusReport, m_bIsUnicode, ChkBxHtmlFormat.Checked, obj_notesDB);
                }

                // Marked Done whenever the conversion call returns without an exception.
                updateDominoMigrationXML(mailNSFPath, "Done");
            }
            catch (Exception ex)
            {

                m_objLogFile.Error("FilterUsrCntrl class -> convertToPST() : " + ex.Message);
            }
            finally
            {
                // Runs on success and failure, so the last item to finish releases parentThread.
                if (Interlocked.Decrement(ref m_siNumBusy) == 0)
                {
                    dominoResetEvent.Set();
                }
            }
        }

        /// <summary>
        /// Initializes all the Filter Options in ExportFilterOption class
        /// </summary>
        private void initializeFilterOptions()
        {
            //Initializing m_objFilterOptionss
            try
            {
                // A new options object on every export click, copied from the current control
                // states. Dates are copied even when their interval is off; the flags tell the
                // converters whether to use them.
                m_objFilterOptions = new ExportFilterOptions();
                m_objFilterOptions.ToDoSelected = chkTasks.Checked;
                m_objFilterOptions.MailSelected = chkMails.Checked;
                m_objFilterOptions.CalendarSelected = chkCalenders.Checked;
                m_objFilterOptions.ContactSelected = chkContacts.Checked;
                m_objFilterOptions.JournalSelected = chkJournal.Checked;

                // These two flags hold the exclude deleted items and exclude sent items choices.
                m_objFilterOptions.Email_DeletedItems = chkBoxExcludedDeletedItems.Checked;
                m_objFilterOptions.Email_SentItems = chkBoxExcludeSentItems.Checked;
                m_objFilterOptions.EmailDateFilter = chkBoxEmailInterval.Checked;
                m_objFilterOptions.Email_ReceivedOn_From = dtEmailFrom.Value;
                m_objFilterOptions.Email_ReceivedOn_To = dtEmailTo.Value;

                m_objFilterOptions.CalendarDateFilter = chkBoxCalenderInterval.Checked;
                m_objFilterOptions.Calendar_CreatedOn_From = dtCalenderFrom.Value;
                m_objFilterOptions.Calendar_CreatedOn_To = dtCalenderTo.Value;

                m_objFilterOptions.ToDoDateFilter = chkBoxToDoInterval.Checked;
                m_objFilterOptions.ToDo_CreatedOn_From = dtToDoFrom.Value;
                m_objFilterOptions.ToDo_CreatedOn_To = dtToDoTo.Value;

                // The folder list is passed as typed; the label asks for comma-separated names.
                m_objFilterOptions.ExcludeFoldersSelected = chkBoxExcludeFolders.Checked;
                m_objFilterOptions.ExcludeFolders = txtExcludeFolders.Text;

                m_objFilterOptions.ExportSentItemsOnly = chkExportSentItemsOnly.Checked;
                m_objFilterOptions.DisableLineWrapper = chkDisableLineWrapper.Checked;
                m_objFilterOptions.AllowDocLinks = chkAllowDocLinks.Checked;

                // The option and server name also travel with the filters to the converters.
                m_objFilterOptions.m_strOptionSeleted = this.m_strOptionSelected;
                m_objFilterOptions.m_strDominoServerName = this.m_strDominoServerName;

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> initializeFilterOptions() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// serializes filter Options
        /// </summary>
        private void serializeFilterOptions()
        {
            try
            {
                // Mirrors initializeFilterOptions plus the run state that
                // resetPreviousFilterOptions needs to resume: demo flag, option, destination,
                // server, password and file counter.
                SerializeFilterObject objSerializeFilterObject = new SerializeFilterObject();
                objSerializeFilterObject.b_isDemoVer = m_bIsDemoVersion;
                objSerializeFilterObject.strMigrationOptionSel = m_strOptionSelected;
                objSerializeFilterObject.strDestinationPath = m_strPathToSave;
                objSerializeFilterObject.b_ToDoSelected = chkTasks.Checked;
                objSerializeFilterObject.b_MailSelected = chkMails.Checked;
                objSerializeFilterObject.b_CalendarSelected = chkCalenders.Checked;
                objSerializeFilterObject.b_ContactSelected = chkContacts.Checked;
                objSerializeFilterObject.b_JournalSelected = chkJournal.Checked;

                objSerializeFilterObject.b_Email_DeletedItems = chkBoxExcludedDeletedItems.Checked;
                objSerializeFilterObject.b_Email_SentItems = chkBoxExcludeSentItems.Checked;
                objSerializeFilterObject.b_EmailDateFilter = chkBoxEmailInterval.Checked;
                objSerializeFilterObject.dt_Email_ReceivedOn_From = dtEmailFrom.Value;
                objSerializeFilterObject.dt_Email_ReceivedOn_To = dtEmailTo.Value;

                objSerializeFilterObject.b_CalendarDateFilter = chkBoxCalenderInterval.Checked;
                objSerializeFilterObject.dt_Calendar_CreatedOn_From = dtCalenderFrom.Value;
                objSerializeFilterObject.dt_Calendar_CreatedOn_To = dtCalenderTo.Value;

                objSerializeFilterObject.b_ToDoDateFilter = chkBoxToDoInterval.Checked;
                objSerializeFilterObject.dt_ToDo_CreatedOn_From = dtToDoFrom.Value;
                objSerializeFilterObject.dt_ToDo_CreatedOn_To = dtToDoTo.Value;

                objSerializeFilterObject.b_ExcludeFolders = chkBoxExcludeFolders.Checked;
                objSerializeFilterObject.str_ExcludeFolders = txtExcludeFolders.Text;

                objSerializeFilterObject.b_RemoveEncryption = chkBoxRemoveEncryption.Checked;
                // The server password is kept encrypted for the current Windows user, never as plain text.
                objSerializeFilterObject.strDominoPassword = m_strDominoPwd == null ? null : Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(Encoding.UTF8.GetBytes(m_strDominoPwd), null, System.Security.Cryptography.DataProtectionScope.CurrentUser));
                objSerializeFilterObject.strDominoServerName = m_strDominoServerName;

                // The number of files finished so far is stored with the settings.
                objSerializeFilterObject.i_FileCounter = m_iFileCounter;

                // The old file is deleted first, and FileMode.Create below writes a new one.
                if (File.Exists(Path.Combine(Application.StartupPath, "FilterData.lnf")))
                {
                    File.Delete(Path.Combine(Application.StartupPath, "FilterData.lnf"));
                }

                Stream stream = File.Open(Path.Combine(Application.StartupPath, "FilterData.lnf"), FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                // Written as a whole object; resetPreviousFilterOptions reads it back through
                // FilterDataBinder.
                bf.Serialize(stream, objSerializeFilterObject);
                stream.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> serializeFilterOptions() : " + ex.Message);
                m_objLogFile.Error("Sack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Import To Exchange parent thread
        /// </summary>
        private void importToExchParentThread()
        {
            // Queues one pool item per entry of m_arrMailBoxes, each with its own ManualResetEvent
            // in resetEvents, then waits for all of them before reporting and archiving
            // Migration.xml.
            try
            {
                string strMailboxName = null;
                ThreadPool.SetMaxThreads(m_iThreadPoolLimit, m_iThreadPoolLimit);

                int numThreads = 0;
                // One event slot per mailbox, indexed by ThreadIndex.
                resetEvents = new ManualResetEvent[m_arrMailBoxes.Count];
                if (m_arrMailBoxes != null)
                {
                    for (int i = 0; i < m_arrMailBoxes.Count; i++)
                    {
                        strMailboxName = m_arrMailBoxes[i].ToString() + ".nsf";
                        ExchangeThreadData exchThreadData = new ExchangeThreadData(strMailboxName);
                        exchThreadData.ThreadIndex = numThreads;
                        resetEvents[numThreads] = new ManualResetEvent(false);
                        WaitCallback objWaitForThread1 = new WaitCallback(importToExchangeMailbox);
                        ThreadPool.QueueUserWorkItem(objWaitForThread1, exchThreadData);
                        numThreads++;
                    }
                }
                // WaitHandle.WaitAll accepts at most 64 handles, so more than 64 mailboxes make it
                // throw NotSupportedException, which the catch below logs.
                WaitHandle.WaitAll(resetEvents);

                int iArrows = (int)m_objStatusReport.Invoke(new CheckDataGridStatus(checkDataGridStatus));

                if (iArrows == 0)
                {
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Exported the Domino mailbox(s) to Exchange mailbox(s) successfully.", Choice.OK, IconType.INFORMATION);
                }
                else
                {
                    m_objStatusReport.Invoke(new AddPendingRowsToFinalReport(addErrorRowsToFinalGridView));
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Unable to export the Domino mailbox(s) to Exchange mailbox(s).", Choice.OK, IconType.INFORMATION);

                }
                renameMigrationXML();
                this.Invoke(new EnableForm(enableParentForm));
                m_objStatusReport.Invoke(new EnableOkBtn(enableStatusOkBtn));

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> importToExchParentThread() : " + ex.Message);
            }
        }

        /// <summary>
        /// Pool item for one mailbox: adds its status row, signals its event, marks it Done and
        /// sends a notice mail.
        /// </summary>
        private void importToExchangeMailbox(object p_objExchThreadData)
        {
            string strMailboxName = null;
            try
            {
                ExchangeThreadData objExchThreadData = (ExchangeThreadData)p_objExchThreadData;
                strMailboxName = objExchThreadData.strMailboxName;

                m_objStatusReport.Invoke(new AddInitialRowDelegate(addInitialRow), new object[] { strMailboxName });
                // The event is set before the XML update and the mail, so the waiting thread may
                // go on while those two are still running.
                resetEvents[objExchThreadData.ThreadIndex].Set();
                updateDominoMigrationXML(strMailboxName, "Done");
                strEmailBody = "The Domino Mailbox having Name : " + strMailboxName + "is migrated successfully";
                // Sent to the EmailAddress setting read in Load; sendMail logs any failure and
                // returns.
                sendMail(emailID, "Migration Successfull", strEmailBody);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> importToExchParentThread() : " + ex.Message);
            }
        }
        /// <summary>
        /// copies the NSF files to a new directory
        /// </summary>
        private void CopyNsfFiles()
        {
            // Copies each selected NSF into EncryptedNsf under the startup path and records
            // original to copy in a new m_objListDictionary.
            try
            {
                m_objListDictionary = new ListDictionary();
                string strStartupPath = null;
                string strDesFilePath = null;
                string strSrcFilePath = null;

                strStartupPath = Path.Combine(Application.StartupPath, "EncryptedNsf");
                if (!Directory.Exists(strStartupPath))
                {
                    Directory.CreateDirectory(strStartupPath);
                }
                string strFileName = null;
                foreach (DataRow mailbox in m_objSelNsfDataTable.Rows)
                {
                    strSrcFilePath = mailbox[0].ToString();
                    strFileName = Path.GetFileName(strSrcFilePath);
                    // Name clashes only arise among files copied in this call, since only the
                    // dictionary's values are checked. For example, two selected files both named
                    // a.nsf become a.nsf and a(1).nsf.
                    strDesFilePath = strStartupPath + "\\" + strFileName;
                    // A second selected file of the same name gets a numbered copy, and a copy
                    // left over from an earlier run is overwritten.
                    for (int i = 1; new ArrayList(m_objListDictionary.Values).Contains(strDesFilePath); i++)
                    {
                        strDesFilePath = strStartupPath + "\\" + Path.GetFileNameWithoutExtension(strFileName) + "(" + i + ")" + Path.GetExtension(strFileName);
                    }
                    File.Copy(strSrcFilePath, strDesFilePath, true);
                    // ListDictionary.Add throws on a duplicate key, so the same source path
                    // selected twice stops the copying in the catch below, and later rows get no
                    // copy.
                    m_objListDictionary.Add(strSrcFilePath, strDesFilePath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class : CopyNsfFiles() :  On " + ex.StackTrace + ex.Message);
            }

        }

        /// <summary>
        /// Gets the next daySequence value
        /// </summary>
        /// <returns> Sequence string value</returns>
        private string getNextSequence()
        {
            // Turns the current date and time, in the current culture's default format, into a
            // string without spaces, colons or slashes.
            string strline = null;
            string dateFile = null;

            try
            {
                dateFile = System.DateTime.Now.ToString();
                // For example, a value shaped M/d/yyyy h:mm:ss tt becomes M-d-yyyy_h-mm-ss_tt.
                strline = dateFile.Replace(" ", "_");
                strline = strline.Replace(":", "-");
                strline = strline.Replace("/", "-");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class : getNextSequence() :  On " + ex.StackTrace + ex.Message);
            }

            return strline;
        }

        private void iterateEncryptedNsfFiles(ListDictionary obj_ListDictionary)
        {
            string p_strNsfPassword = null;
            try
            {
                // NSF runs use the NotesPassword setting, and the other options use the Domino
                // server password.
                if (m_strOptionSelected == "NsfToPst" || m_strOptionSelected ==  "NsfToExchange")
                {
                    p_strNsfPassword = m_strNotesPassword;
                }
                else
                {
                    p_strNsfPassword = m_strDominoPwd;
                }
                // Values are the copy paths, so only the copies are decrypted, one after another
                // on this thread.
                IDictionaryEnumerator enumerator = obj_ListDictionary.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string nsfFilePath = enumerator.Value.ToString();
                    // The field is reused for each file and ends up holding the last one.
                    m_objThreadData1 = new ThreadData();
                    m_objThreadData1.NSFPath = nsfFilePath;
                    m_objThreadData1.NSFPassword = p_strNsfPassword;
                    removeNSFEncrytion(m_objThreadData1);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class iterateEncryptedNsfFiles() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// removes the encryption attributes in NSF file
        /// </summary>
        /// <param name="passedThreadData"></param>
        private void removeNSFEncrytion(object passedThreadData)
        {
            try
            {
                ThreadData data = (ThreadData)passedThreadData;
                string strNSFPath = data.NSFPath;
                string strNSFPassword = data.NSFPassword;
                // A new RemoveEncryption per file, given the session that loadDominoAssembly
                // created.
                m_objRemoveEncryption = new RemoveEncryption();
                m_objRemoveEncryption._EncryptionNotesSession = this._lotesNotesSession;
                m_objRemoveEncryption.removeEncryption(strNSFPath, strNSFPassword);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> removeNSFEncrytion() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// add row to the create user form
        /// </summary>
        /// <param name="p_strNsfName"></param>
        private void addRowToCreateUserForm(string p_strNsfName)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                // Adds a row with the name and the processing image; DoEvents lets the grid
                // repaint around the change.
                m_objCreateUserStatus.dgviewCreateUser.Rows.Add(new object[] { p_strNsfName, PrinoVex.MailMigration.Properties.Resources.Processing_bar });
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class addRowToCreateUserStatus() : " + ex.Message);
            }
        }

        /// <summary>
        /// updates the create user status
        /// </summary>
        /// <param name="p_strNsfName"></param>
        private void updateCreateUserStatus(string p_strNsfName)
        {
            try
            {

                // Every row whose first cell matches gets the Complete image, not only the first
                // match.
                foreach (DataGridViewRow row in m_objCreateUserStatus.dgviewCreateUser.Rows)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (row.Cells[0].Value.ToString() == p_strNsfName)
                    {
                        row.Cells[1].Value = PrinoVex.MailMigration.Properties.Resources.Complete;
                    }
                    System.Windows.Forms.Application.DoEvents();
                }


            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class updateCreateUserStatus() : " + ex.Message);
            }
        }
        /// <summary>
        /// adds firstRow for the user status form
        /// </summary>
        /// <param name="strMailBoxName"></param>
        private void addInitialRow(string strMailBoxName)
        {
            try
            {
                Application.DoEvents();
                // One name cell followed by five Pending images. Workers reach this method through
                // Invoke, so it runs on the status window's thread.
                m_objStatusReport.grdvwCurrent.Rows.Add(new object[] { strMailBoxName, PrinoVex.MailMigration.Properties.Resources.Pending, PrinoVex.MailMigration.Properties.Resources.Pending, PrinoVex.MailMigration.Properties.Resources.Pending, PrinoVex.MailMigration.Properties.Resources.Pending, PrinoVex.MailMigration.Properties.Resources.Pending });
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> addInitialRow() : " + ex.Message);
            }
        }
        private void disableMainForm()
        {
            try
            {
                // Disables this control; the main form's own Enabled state is not changed here.
                this.Enabled = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> disableMainForm() : " + ex.Message);
            }
        }
        private void enableParentForm()
        {
            try
            {
                // Called through Invoke from worker threads at the end of a run.
                this.Enabled = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> enableParentForm() : " + ex.Message);
            }
        }
        private int checkDataGridStatus()
        {
            int iDatagridRows = 0;
            try
            {
                // Also returns 0 when the grid access throws, which the callers read as success.
                iDatagridRows = m_objStatusReport.grdvwCurrent.Rows.Count;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> checkDataGridStatus() : " + ex.Message);
            }
            return iDatagridRows;
        }
        private void enableStatusOkBtn()
        {
            try
            {
                // Finishes the status window: OK is enabled, the export button is shown, Cancel is
                // hidden and the status text is set.
                m_objStatusReport.btnOk.Enabled = true;
                m_objStatusReport.btnExport.Visible = true;
                m_objStatusReport.toolStripStatusLabel1.Text = "Migration completed successfully.";
                m_objStatusReport.btnCancel.Visible = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class closeStatusForm() : " + ex.Message);
            }
        }
        private void addErrorRowsToFinalGridView()
        {
            try
            {
                foreach (DataGridViewRow row in m_objStatusReport.grdvwCurrent.Rows)
                {
                    // The completed grid gets six cells and the report table nine, all of them
                    // Error after the name.
                    m_objStatusReport.grdvwComplete.Rows.Add(new object[] { row.Cells[0].Value.ToString(), "Error", "Error", "Error", "Error", "Error" });
                    m_objStatusReport.m_objReportDataTable.Rows.Add(new object[] { row.Cells[0].Value.ToString(), "Error", "Error", "Error", "Error", "Error", "Error", "Error", "Error" });
                    if (m_strOptionSelected == "DominoToPst" || m_strOptionSelected == "DominoToExchange")
                    {
                        // The grid shows the Exchange mailbox (column 3), the XML the Domino name (column 0).
                        string strName = row.Cells[0].Value.ToString();
                        foreach (DataRow objRow in m_objSelNsfDataTable.Rows)
                            if (objRow[3].ToString() == row.Cells[0].Value.ToString()) strName = objRow[0].ToString();
                        updateDominoMigrationXML(strName, "Error");
                    }
                    else if (m_strOptionSelected == "NsfToPst" || m_strOptionSelected == "NsfToExchange")
                    {
                        // The grid name is the file name for PST and the mailbox for Exchange,
                        // while updateBulkMigrationXML matches Error on the ExchangeMailbox
                        // attribute.
                        updateBulkMigrationXML(row.Cells[0].Value.ToString(), "Error");
                    }

                }
                // Clears the current grid, so a second count would return zero.
                m_objStatusReport.grdvwCurrent.Rows.Clear();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class addErrorRowsToFinalGridView() : " + ex.Message);
            }
        }
        #endregion

        #region Form Events
        private void btnImportToExchange_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// reads the settings and restores or initializes the filter options
        /// </summary>
        private void FilterUsrCntrl_Load(object sender, EventArgs e)
        {
            try
            {
                // Settings come from the application config file.
                emailID = ConfigurationManager.AppSettings["EmailAddress"];
                // Convert.ToInt32 of a missing key gives 0 and Convert.ToBoolean gives false,
                // which replaces the field defaults of 3 and true.
                m_iThreadPoolLimit = Convert.ToInt32(ConfigurationManager.AppSettings["ThreadPoolLimit"]);
                m_strNotesPassword = ConfigurationManager.AppSettings["NotesPassword"];
                m_bIsUnicode = Convert.ToBoolean(ConfigurationManager.AppSettings["IsUnicode"]);
                bool bEnableLineWrapper = Convert.ToBoolean(ConfigurationManager.AppSettings["EnableLineWrapperOption"]);
                chkDisableLineWrapper.Visible = bEnableLineWrapper;
                // An empty NotesPassword setting becomes null; the value is passed on as the
                // password for NSF runs and their decryption.
                if (m_strNotesPassword == "")
                {
                    m_strNotesPassword = null;
                }
                // A saved file restores the last choices; a restart also starts the export at once
                // with them.
                if (File.Exists(Path.Combine(Application.StartupPath, "FilterData.lnf")))
                {
                    resetPreviousFilterOptions();
                    if (m_bIsRestart)
                    {
                        exportBtn_Click(sender, e);
                    }
                }
                else
                {
                    // First-run defaults: all five categories ticked, every interval and the
                    // folder exclusion off, with their inputs disabled.
                    chkMails.Checked = true;
                    chkContacts.Checked = true;
                    chkCalenders.Checked = true;
                    chkTasks.Checked = true;
                    chkJournal.Checked = true;

                    chkBoxEmailInterval.Checked = false;
                    dtEmailFrom.Enabled = false;
                    dtEmailTo.Enabled = false;

                    chkBoxCalenderInterval.Checked = false;
                    dtCalenderFrom.Enabled = false;
                    dtCalenderTo.Enabled = false;

                    chkBoxToDoInterval.Checked = false;
                    dtToDoFrom.Enabled = false;
                    dtToDoTo.Enabled = false;

                    chkBoxExcludeFolders.Checked = false;
                    txtExcludeFolders.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class FilterUsrCntrl_Load() : " + ex.Message);
            }
        }

        private void dtToDoFrom_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unchecking Mails clears the listed email options before disabling the group. Each clear
        /// fires its own handler; for example, clearing HTML re-enables the options it had
        /// disabled.
        /// </summary>
        private void chkMails_CheckedChanged(object sender, EventArgs e)
        {
            if (chkMails.Checked)
            {
                gbxEmailFilter.Enabled = true;
            }
            else
            {
                chkBoxRemoveEncryption.Checked = false;
                ChkBxHtmlFormat.Checked = false;
                chkBoxExcludedDeletedItems.Checked = false;
                chkBoxExcludeFolders.Checked = false;
                chkBoxEmailInterval.Checked = false;
                chkBoxExcludeSentItems.Checked = false;
                chkAllowDocLinks.Checked = false;
                gbxEmailFilter.Enabled = false;
            }
        }

        /// <summary>
        /// Unchecking Calendars clears the interval, which fires its handler to disable the
        /// pickers, and then disables the group.
        /// </summary>
        private void chkCalenders_CheckedChanged(object sender, EventArgs e)
        {
            if (chkCalenders.Checked)
            {
                gbxCalenderFilter.Enabled = true;
            }
            else
            {
                chkBoxCalenderInterval.Checked = false;
                gbxCalenderFilter.Enabled = false;
            }
        }

        /// <summary>
        /// Same pattern for Tasks and the task range.
        /// </summary>
        private void chkTasks_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTasks.Checked)
            {
                gbxToDoFilter.Enabled = true;
            }
            else
            {
                chkBoxToDoInterval.Checked = false;
                gbxToDoFilter.Enabled = false;
            }
        }

        /// <summary>
        /// The pickers follow the checkbox; the values themselves are kept.
        /// </summary>
        private void chkBoxEmailInterval_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBoxEmailInterval.Checked)
            {
                dtEmailFrom.Enabled = true;
                dtEmailTo.Enabled = true;
            }
            else
            {
                dtEmailFrom.Enabled = false;
                dtEmailTo.Enabled = false;
            }
        }

        private void chkBoxCalenderInterval_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBoxCalenderInterval.Checked)
            {
                dtCalenderFrom.Enabled = true;
                dtCalenderTo.Enabled = true;
            }
            else
            {
                dtCalenderFrom.Enabled = false;
                dtCalenderTo.Enabled = false;
            }
        }

        private void chkBoxToDoInterval_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBoxToDoInterval.Checked)
            {
                dtToDoFrom.Enabled = true;
                dtToDoTo.Enabled = true;
            }
            else
            {
                dtToDoFrom.Enabled = false;
                dtToDoTo.Enabled = false;
            }
        }

        /// <summary>
        /// goes back to the previous step of the selected migration option
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                // DominoToExchange goes back to the shared MessageClass.objDominoExch instance,
                // the NSF options get a new BulkMigrationUsrCntrl, and every other option,
                // DominoToPst included, gets a new LogonUserControl.
                if (m_strOptionSelected == "DominoToExchange")
                {
                    m_objMainForm.pnlMainBody.Controls.Clear();
                    MessageClass.objDominoExch.Dock = DockStyle.Fill;
                    m_objMainForm.pnlMainBody.Controls.Add(MessageClass.objDominoExch);
                }
                else if (m_strOptionSelected == "NsfToPst" || m_strOptionSelected == "NsfToExchange")
                {
                    m_objMainForm.pnlMainBody.Controls.Clear();
                    BulkMigrationUsrCntrl objBulkMigration = new BulkMigrationUsrCntrl(m_objMainForm, m_strOptionSelected);
                    objBulkMigration.Dock = DockStyle.Fill;
                    m_objMainForm.pnlMainBody.Controls.Add(objBulkMigration);
                }
                else
                {
                    m_objMainForm.pnlMainBody.Controls.Clear();
                    LogonUserControl objLogonUserControl = new LogonUserControl(m_objMainForm, m_strOptionSelected, m_bIsDemoVersion);
                    objLogonUserControl.Dock = DockStyle.Fill;
                    m_objMainForm.pnlMainBody.Controls.Add(objLogonUserControl);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class Prev Btn() : " + ex.Message + ex.StackTrace);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing the main form ends the wizard from this step.
            m_objMainForm.Close();
        }

        private void btnPrevious_Click_1(object sender, EventArgs e)
        {
            // The designer wires the _1 handler, which forwards here.
            btnPrevious_Click(sender, e);
        }

        private void chkBoxExcludeFolders_CheckedChanged(object sender, EventArgs e)
        {
            // The folder text box follows the checkbox, and its text is kept when disabled.
            if (chkBoxExcludeFolders.Checked)
            {
                txtExcludeFolders.Enabled = true;
            }
            else
            {
                txtExcludeFolders.Enabled = false;
            }
        }
        #endregion

        #region ChildForm Delegates
        /// <summary>
        /// used to invoke AddInitialRow()
        /// </summary>
        /// <param name="AddInitialRow"></param>
        /// 
        public delegate void AddInitialRowDelegate(String AddInitialRow);
        public delegate void UpdateRowToCreateUserForm(string strNsfName);
        public delegate void AddRowToCreateUserForm(string strNsfName);
        /// <summary>
        /// Returns int so the object that Control.Invoke returns can be cast back by the callers.
        /// </summary>
        public delegate int CheckDataGridStatus();
        /// <summary>
        /// Used by exportNsf to refresh the overall progress bar on the status window's thread.
        /// </summary>
        public delegate void UpdateFinalProgressbar();
        public delegate void ClearDataGridView();
        public delegate void DisableForm();
        public delegate void EnableForm();
        public delegate void EnableOkBtn();
        public delegate void AddPendingRowsToFinalReport();
        #endregion
        #region Declarations

        /// <summary>
        /// Created by loadDominoAssembly and handed to every BulkNSFManager and RemoveEncryption.
        /// </summary>
        private NotesSession _lotesNotesSession = null;
        /// <summary>
        /// Serializes every load, modify and save of Migration.xml among the worker threads.
        /// </summary>
        private object currLockObj = new object();
        /// <summary>
        /// Its column layout depends on the option; see parentThread and convertXmlToNSFDataTable.
        /// </summary>
        private DataTable m_objSelNsfDataTable = null;
        private bool m_bIsRestart = false;
        /// <summary>
        /// Replaced in Load by the IsUnicode setting and passed to the PST converters.
        /// </summary>
        bool m_bIsUnicode = true;

        ThreadData m_objThreadData1 = null;
        ManualResetEvent[] m_Events = null;
        /// <summary>
        /// Static, so shared by every instance of this control; a run sets it to its row count
        /// before any work starts.
        /// </summary>
        private static int m_siNumBusy = 0;
        /// <summary>
        /// Static event that StartConversion waits on and the last exportNsf call sets.
        /// </summary>
        private static ManualResetEvent doneEvent;
        /// <summary>
        /// Created per Domino run in parentThread and set by the last work item to finish.
        /// </summary>
        ManualResetEvent dominoResetEvent;
        public StatusReport m_objStatusReport;
        private MainForm m_objMainForm;
        private ExchangeInfoClass m_objExchInfo;
        private RemoveEncryption m_objRemoveEncryption;
        private CreateUserStatusForm m_objCreateUserStatus;
        /// <summary>
        /// Maps original NSF path to decrypted copy path, filled by CopyNsfFiles.
        /// </summary>
        ListDictionary m_objListDictionary = null;
        public ExportFilterOptions m_objFilterOptions;

        /// <summary>
        /// Static, one event per mailbox, used by importToExchParentThread and its items.
        /// </summary>
        private static ManualResetEvent[] resetEvents;

        private string m_strPathToSave = null;
        private string m_strDominoPwd = null;
        private string m_strDominoServerName = null;
        public string m_strOptionSelected = null;


        private string m_strExchServerName = null;
        private string m_strExchDomainName = null;
        ArrayList m_arrMailBoxes = null;//mailbox
        bool m_bIsDemoVersion = false;
        //Email
        string strEmailBody = null;
        string emailID = null;
        string m_strNotesPassword = null;
        string m_strLotusNotesVer = null;
        /// <summary>
        /// Pool limit, replaced in Load by the ThreadPoolLimit setting.
        /// </summary>
        int m_iThreadPoolLimit = 3;
        /// <summary>
        /// Files finished so far; it drives the progress bar and is saved in FilterData.lnf.
        /// </summary>
        int m_iFileCounter = 0;
        public static ILog m_objLogFile = LogManager.GetLogger("FilterUsrCntrl class");
        #endregion
        /// <summary>
        /// updates Domino Migration xml
        /// </summary>
        /// <param name="p_strMailboxName"></param>
        /// <param name="p_strStatus"></param>

        private void updateDominoMigrationXML(string p_strMailboxName, string p_strStatus)
        {
            try
            {
                // Removes every occurrence of .nsf, so a name like box.nsf matches the Name
                // attribute box.
                p_strMailboxName = p_strMailboxName.Replace(".nsf", "");
                // The whole load, modify and save runs under the lock, so two workers cannot
                // overwrite each other's changes.
                lock (currLockObj)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(Path.Combine(Application.StartupPath, "Migration.xml"));
                    // The value is quoted by toXPathLiteral, so names containing quotes still form
                    // a valid query.
                    XmlNode gradeNode = xmlDoc.SelectSingleNode("Migrator/Mailbox[@Name=" + toXPathLiteral(p_strMailboxName) + " ]");
                    if (gradeNode != null)
                    {
                        // The second attribute, by position, holds the status; a different
                        // attribute order in the file changes which value is overwritten.
                        gradeNode.Attributes[1].Value = p_strStatus;
                    }
                    // The file is saved even when no node matched, leaving its content unchanged.
                    xmlDoc.Save(Path.Combine(Application.StartupPath, "Migration.xml"));
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> updateXMLFile() : " + ex.Message);
            }
        }

        private void updateBulkMigrationXML(string p_strNsfPath, string p_strStatus)
        {
            try
            {
                lock (currLockObj)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(Path.Combine(Application.StartupPath, "Migration.xml"));
                    XmlNode gradeNode;
                    // Error calls pass the name shown in the status grid, so they match on
                    // ExchangeMailbox, and other calls match on the NSF path.
                    if (p_strStatus == "Error")
                    {
                        gradeNode = xmlDoc.SelectSingleNode("Migrator/NSF[@ExchangeMailbox=" + toXPathLiteral(p_strNsfPath) + " ]");
                    }
                    else
                    {
                        gradeNode = xmlDoc.SelectSingleNode("Migrator/NSF[@Path=" + toXPathLiteral(p_strNsfPath) + " ]");
                    }
                    if (gradeNode != null)
                    {
                        // The third attribute, by position, holds the status of an NSF entry.
                        gradeNode.Attributes[2].Value = p_strStatus;
                    }
                    xmlDoc.Save(Path.Combine(Application.StartupPath, "Migration.xml"));
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> updateXMLFile() : " + ex.Message);
            }
        }

        /// <summary>
        /// quotes a value for use inside an XPath expression
        /// </summary>
        private static string toXPathLiteral(string p_strValue)
        {
            // XPath 1.0 has no escape character, so the quote style is chosen from the content,
            // and null becomes an empty literal.
            if (p_strValue == null)
            {
                p_strValue = "";
            }
            if (!p_strValue.Contains("'"))
            {
                return "'" + p_strValue + "'";
            }
            if (!p_strValue.Contains("\""))
            {
                return "\"" + p_strValue + "\"";
            }
            // A value with both quote kinds is split at each single quote and rebuilt with concat.
            // For example, a'b"c becomes concat('a', "'", 'b"c').
            return "concat('" + p_strValue.Replace("'", "', \"'\", '") + "')";
        }


        private void updateFinalProgressbar()
        {
            float floatVal = 0.0f;
            int intTempVal = 0;

            try
            {


                // For example, 2 files done out of 3 gives 66.66, which is cut to 66.
                floatVal = (float)m_iFileCounter / (float)m_objSelNsfDataTable.Rows.Count * 100.0f;
                intTempVal = (int)floatVal;
                // Values above 100 are capped at 100, the bar's maximum.
                if (intTempVal <= 100)
                {
                    m_objStatusReport.prgBarFinalStatus.Value = intTempVal;
                }
                else if (intTempVal > 100)
                {
                    m_objStatusReport.prgBarFinalStatus.Value = 100;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> updateFinalProgressbar() : " + ex.Message);
            }
        }

        /// <summary>
        /// Collects the Name of each Mailbox entry whose Status is Pending or Inprogress, so an
        /// interrupted run picks up where it stopped.
        /// </summary>
        private void convertXmlToArrayList()
        {
            try
            {
                m_arrMailBoxes = new ArrayList();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Path.Combine(Application.StartupPath, "Migration.xml"));

                XmlNodeList xNodeLst = xmlDoc.GetElementsByTagName("Mailbox");
                foreach (XmlNode xndTemp in xNodeLst)
                {
                    // An entry without a Status attribute throws here and ends the method in the
                    // catch, leaving the list as far as it got.
                    if (xndTemp.Attributes["Status"].Value == "Pending" || xndTemp.Attributes["Status"].Value == "Inprogress")
                    {
                        m_arrMailBoxes.Add(xndTemp.Attributes["Name"].Value);
                    }
                }
                // On resume no mailbox table was handed over: it is rebuilt from these entries on
                // the saved server and password, in the layout parentThread reads.
                if (m_objSelNsfDataTable == null)
                {
                    NotesSession objNotesSession = new NotesSessionClass();
                    // The session is opened with the stored Domino password, on this thread.
                    objNotesSession.Initialize(m_strDominoPwd);
                    m_objSelNsfDataTable = new DataTable();
                    // Four columns with null names get default names from DataTable; parentThread
                    // reads them by index only.
                    for (int i = 0; i < 4; i++)
                        m_objSelNsfDataTable.Columns.Add(null, typeof(object));
                    // Column 3 is the Exchange mailbox chosen for the entry, else its Domino name.
                    foreach (XmlNode xndTemp in xNodeLst)
                    {
                        string strMailbox = xndTemp.Attributes["Name"].Value;
                        if (m_arrMailBoxes.Contains(strMailbox))
                            m_objSelNsfDataTable.Rows.Add(strMailbox, objNotesSession, objNotesSession.GetDatabase(m_strDominoServerName, "mail\\" + strMailbox + ".nsf", false), (xndTemp.Attributes["ExchangeMailbox"] ?? xndTemp.Attributes["Name"]).Value);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> convertXmlToArrayList() : " + ex.Message);
            }
        }
        /// <summary>
        /// load the xml in the datatable
        /// </summary>
        private void convertXmlToNSFDataTable()
        {
            try
            {
                // Columns read by StartConversion by index: 0 path, 1 mailbox, 2 destination type;
                // column 3 is left empty.
                m_objSelNsfDataTable = new DataTable();
                m_objSelNsfDataTable.Columns.Add("NSF Name", typeof(string));
                m_objSelNsfDataTable.Columns.Add("SAMAccount Name", typeof(string));
                m_objSelNsfDataTable.Columns.Add("Dest FileType", typeof(string));
                m_objSelNsfDataTable.Columns.Add("MailNick Name", typeof(string));
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Path.Combine(Application.StartupPath, "Migration.xml"));
                XmlNodeList xNodeLst = xmlDoc.GetElementsByTagName("NSF");
                foreach (XmlNode xndTemp in xNodeLst)
                {
                    // Only Pending and Inprogress entries are loaded, so finished ones are skipped
                    // on a resumed run.
                    if (xndTemp.Attributes["Status"].Value == "Pending" || xndTemp.Attributes["Status"].Value == "Inprogress")
                    {
                        m_objSelNsfDataTable.Rows.Add(new object[] { xndTemp.Attributes["Path"].Value, xndTemp.Attributes["ExchangeMailbox"].Value, xndTemp.Attributes["DestFileType"].Value, "" });
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> convertXmlToNSFDataTable() : " + ex.Message);
            }
        }
        private void sendMail(string toEmailAddress, string subject, string emailContent)
        {
            try
            {
                // MailAddress throws for a null or malformed address, so an empty EmailAddress
                // setting means no mail, only a log entry.
                MailAddress ToEmailAddress = new MailAddress(toEmailAddress);
                MailAddress fromEmailAddress = new MailAddress("migration.sender@mailer.example", "PrinoVex Software");
                MailMessage message = new MailMessage(fromEmailAddress, ToEmailAddress);
                message.Subject = subject;
                message.IsBodyHtml = false;
                message.Body = emailContent;
                message.BodyEncoding = System.Text.Encoding.UTF8;
                String outgoingServer = "smtp.gmail.com";
                SmtpClient smtpClient = new SmtpClient();
                // Port 587 with EnableSsl set uses STARTTLS on a plain connection.
                smtpClient.Port = 587;
                smtpClient.EnableSsl = true;
                smtpClient.UseDefaultCredentials = false;
                // The SMTP password comes from the SmtpPassword setting.
                smtpClient.Credentials = new System.Net.NetworkCredential("migration.sender@mailer.example", ConfigurationManager.AppSettings["SmtpPassword"]);
                smtpClient.Host = outgoingServer;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                // The value is in milliseconds, about 24.8 days, so Send waits for the server
                // without a practical limit.
                smtpClient.Timeout = int.MaxValue;
                // Both the message and the client are disposed once Send returns or throws.
                using (message)
                using (smtpClient)
                {
                    smtpClient.Send(message);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> sendMail() : " + ex.Message);
            }
        }
        private void renameMigrationXML()
        {
            try
            {
                string strPath = Path.Combine(Application.StartupPath, "Migration.xml");
                string strDestFilePath = Application.StartupPath;
                // The parts are not zero-padded; for example, hour 9, minute 7 and second 2 give
                // _9_7_2. A second run in the same second finds the target taken, File.Move
                // throws, and the file keeps its name.
                File.Move(strPath, Path.Combine(strDestFilePath, "Migration_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Year.ToString() + "_" + System.DateTime.Now.Hour.ToString() + "_" + System.DateTime.Now.Minute.ToString() + "_" + System.DateTime.Now.Second.ToString() + ".xml"));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> renameMigrationXML() : " + ex.Message);
            }
        }
        private void btnCancel_Click_1(object sender, EventArgs e)
        {
            btnCancel_Click(sender, e);
        }
        /// <summary>
        /// returns the latest version of software to use
        ///<returns> Lotus Notes Ver</returns>
        /// </summary>
        public string readRegistry()
        {
            string strLotusNotesVer = null;
            // Reads HKEY_CLASSES_ROOT\Lotus.NotesSession\CurVer, which names the current
            // registered version.
            string strSubKey = "Lotus.NotesSession" + "\\" + "CurVer";
            try
            {
                RegistryKey objSubKey = Registry.ClassesRoot.OpenSubKey(strSubKey);
                // No key means null, which loadDominoAssembly treats like any unknown version.
                if (objSubKey == null)
                {
                    return strLotusNotesVer;
                }
                String[] names = objSubKey.GetValueNames();
                foreach (String name in names)
                {
                    // Only the first value name returned is used.
                    strLotusNotesVer = objSubKey.GetValue(name).ToString();
                    break;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> readRegistry() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return strLotusNotesVer;
        }

        /// <summary>
        /// Loads the Assembley based on the version 
        /// </summary>
        private void loadDominoAssembly()
        {
            try
            {
                Assembly asmb = null;
                m_objLogFile.Error(" -> Lotus Notes Ver :: " + m_strLotusNotesVer);
                // Known version strings pick a matching interop folder under Assembly, and
                // anything else, null included, loads the Default one.
                switch (m_strLotusNotesVer)
                {
                    case "Lotus.NotesSession.6.5":
                        asmb = Assembly.LoadFrom(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Assembly\\6.5\\Interop.Domino.dll"));
                        break;
                    case "Lotus.NotesSession.6.53":
                        asmb = Assembly.LoadFrom(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Assembly\\6.53\\Interop.Domino.dll"));
                        break;
                    case "Lotus.NotesSession.7.0":
                        asmb = Assembly.LoadFrom(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Assembly\\7.0\\Interop.Domino.dll"));
                        break;
                    default:
                        asmb = Assembly.LoadFrom(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Assembly\\Default\\Interop.Domino.dll"));
                        break;
                }
                Type[] types = asmb.GetTypes();
                Type firstClass = null;
                string strTypeName = null;
                foreach (Type asmbType in types)
                {
                    if (asmbType.Name == "NotesSessionClass")
                    {
                        firstClass = asmbType;
                        break;
                    }
                }
                // The session is initialized with a null password, whatever NotesPassword holds.
                _lotesNotesSession = new NotesSessionClass();
                _lotesNotesSession.Initialize(null);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FilterUsrCntrl class -> loadDominoAssembly() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

            }
        }

        private void chkExportSentItemsOnly_CheckedChanged(object sender, EventArgs e)
        {
            // Mutual exclusion: ticking one box unchecks and disables the other. The uncheck fires
            // the other handler, which re-enables this box before this handler continues, and
            // unticking re-enables the other box.
            if (chkExportSentItemsOnly.Checked)
            {
                chkBoxExcludeSentItems.Checked = false;
                chkBoxExcludeSentItems.Enabled = false;
            }
            else
            {
                chkBoxExcludeSentItems.Enabled = true;
            }

        }

        private void chkBoxExcludeSentItems_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBoxExcludeSentItems.Checked)
            {
                chkExportSentItemsOnly.Checked = false;
                chkExportSentItemsOnly.Enabled = false;
            }
            else
            {
                chkExportSentItemsOnly.Enabled = true;
            }
        }

        private void chkBoxRemoveEncryption_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void ChkBxHtmlFormat_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // HTML disables these five options but keeps their checked state, and exceptions
                // here are swallowed without a log entry.
                if (ChkBxHtmlFormat.Checked == true)
                {
                    chkBoxExcludeFolders.Enabled = false;
                    chkBoxExcludeSentItems.Enabled = false;
                    chkAllowDocLinks.Enabled = false;
                    chkDisableLineWrapper.Enabled = false;
                    chkBoxExcludedDeletedItems.Enabled = false;
                }
                else if (ChkBxHtmlFormat.Checked == false)
                {
                    chkBoxExcludeFolders.Enabled = true;
                    chkBoxExcludeSentItems.Enabled = true;
                    chkAllowDocLinks.Enabled = true;
                    chkDisableLineWrapper.Enabled = true;
                    chkBoxExcludedDeletedItems.Enabled = true;
                }
            }
            catch (Exception)
            {

            }
        }
    }
}

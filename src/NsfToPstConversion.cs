/*
 * Converts one Lotus Notes NSF database into a new Outlook PST through a Redemption RDO session.
 * The first convertNsfToPst overload opens the database from the given Notes session and hands it
 * to the second overload, which runs the whole job. That job creates the PST, the report files and
 * a temporary attachment folder, then runs each category the export filter selects. For each
 * category it posts Processing/Completed updates to the StatusReport form and calls a table reader
 * that shares this object's fields. It then saves the PST, logs off, reports the elapsed seconds,
 * removes the temporary folder and signals a static counter shared by parallel conversions.
 * ReadDocumentCPP walks the standard mail views and then every other folder through the native
 * reader.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.Configuration;
using Domino;
using Redemption;  
using System.Diagnostics;
using log4net;
using System.DirectoryServices;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Globalization;
using System.Data;
using System.Data.SqlClient;  
using System.Net.Mail;
using System.Resources;


namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region Variable Declaration
        string m_strEmailID = null;
        /// <summary>
        /// Compared with "DominoToPst" to decide whether the native reader is opened against
        /// m_strDominoServerName or against a local path.
        /// </summary>
        string m_strOptionSelected = null;
        string m_strDominoServerName = null;
        /// <summary>
        /// Temporary attachment folder under Application.StartupPath, named after the NSF file; it
        /// is deleted recursively when the conversion ends or fails.
        /// </summary>
        public string m_strAttachmentPath = null;
        string m_strNSFName = null;
        string m_strDestFoldPath = null;
        private string m_domainName = null;
        /// <summary>
        /// Migration log and report writers; both are closed in the finally block of the main
        /// overload, whichever path the run takes.
        /// </summary>
        StreamWriter m_objCsvWriter = null;
        StreamWriter m_objCsvReport = null;
        string m_strNsfFolderPath = null;
        /// <summary>
        /// Compared case-insensitively with "YES"; any other value skips the migration log, while
        /// the migration report is always created.
        /// </summary>
        string m_strEnableMigrationLog = null;
        int m_iPstMailCnt = 0;
        int m_iPstCalendarCount = 0;
        int m_iPstContactCount = 0;
        int m_iPstDistListCount = 0;
        int m_iPstJournalCount = 0;
        int m_iPstToDoCount = 0;
        int m_iCalendarViewCnt = 0;
        /// <summary>
        /// Copied from the native reader's otherFolderIndex on each pass of the other-folder loop
        /// in ReadDocumentCPP.
        /// </summary>
        int m_OtherFolderIndex = 0;
        Object obj = new Object();
        string m_ConfigContactCNValue = null;
        /// <summary>
        /// When true, m_notesReader is opened once before the mail pass and stays open until the
        /// other-folder pass has finished.
        /// </summary>
        bool m_inlineImages;
        bool m_LDAPCheck;
        public ExportFilterOptions m_ExportFilter;
        /// <summary>
        /// Static, so every instance converting in parallel writes to the same logger.
        /// </summary>
        static public ILog m_objLogFile = LogManager.GetLogger("NsfToPstConversion class");
        public static int m_siAttachCnt = 0;
        Stopwatch m_sw = new Stopwatch();
        PrinoVexInternalLib.LotusNotesReader m_notesReader = null;
        /// <summary>
        /// Appointment and to-do lists are recreated empty before the calendar and to-do readers
        /// run, so nothing carries over from an earlier run on the same instance.
        /// </summary>
        ArrayList m_objListOfAppt = null;
        ArrayList m_objListOfToDoUNID = null;
        string m_StrPstName = "";
        string m_CurrentPstName = "";
        string m_StrPstPath = "";
        // Setting PST unicode-by default its true
        bool m_IsUnicode = true;
        /// <summary>
        /// Size limit in MB, reset to 20480 at the start of every conversion.
        /// </summary>
        long m_PstMaxSize;
        DataTable MailTable = null;
        DataTable ToDoTable = null;
        DataTable CalendarTable = null;
        DataTable ContactTable = null;
        DataTable GroupTable = null;

        private NotesDatabase _serverDatabase;

        NotesSession m_lotesNotesSession = null;

        public NotesDocument _DocInbox = null;
        public NotesDocument _DocSent = null;
        public NotesDocument _DocDrafts = null;
        public NotesDocument _DocTrash = null;
        public NotesDocument _DocJunk = null;

        public NotesView _InboxView = null;
        public NotesView _SentView = null;
        public NotesView _DraftsView = null;
        public NotesView _TrashView = null;
        public NotesView _JunkMailsView = null;

        public NotesView _ToDoView = null;
        public NotesDocument _DocToDo = null;

        public NotesView _CalendarView = null;
        public NotesDocument _DocCalendar = null;

        public NotesView _ContactsView = null;
        public NotesDocument _ContactsDoc = null;

        public NotesView _JournalView = null;
        public NotesDocument _JournalDoc = null;

        public NotesDocument _FolderDoc = null;

        public NotesDocument _EDocInbox = null;
        public NotesDocument _EDocSent = null;
        public NotesView _EInboxView = null;
        public NotesView _ESentView = null;
        public NotesView _GroupView = null;

        public NotesDocument _GroupDoc = null;

        public NotesDatabase _EncryptionDatabase = null;
        public NotesSession _EncryptionNotesSession;

        /// <summary>
        /// Names of the folders to skip in the other-folder pass, rebuilt on every run that has
        /// mail selected.
        /// </summary>
        ArrayList m_arrExcludedFolders = null;

        int m_iMailCnt = 0;
        /// <summary>
        /// m_iCalenderCnt is passed as both counts to addFolderReport after the calendar pass.
        /// </summary>
        int m_iCalenderCnt = 0;
        int m_iContactCnt = 0;
        int m_iTasksCnt = 0;
        int m_iJournalCnt = 0;
        int m_iOtherCalender = 0;
        int m_iOtherTask = 0;
        int m_iOtherJournal = 0;
        int m_iOtherContact = 0;
        int m_iEncryptedCalendar = 0;

        // Object of Bulk NSF Class
        BulkNSFClass m_objNSFClass = null;

        // Object of status report class
        StatusReport m_objStatusReport = null;

        // Initialize redemption objects        

        RDOSession m_objRDOSession = null;
        /// <summary>
        /// The PST store is saved near the end of the main overload, after all category passes and
        /// ReleaseAllResources have run.
        /// </summary>
        RDOPstStore m_objDestPstStore = null;
        RDOFolder m_objDestFolder = null;
        RDOFolder m_objParentFolder = null;

        ArrayList m_DXLAttachmentName = new ArrayList();

        RDOFolder m_objCurrFolder = null;

        /// <summary>
        /// Static count of conversions in progress; each run of the main overload decrements it in
        /// its finally block, and the run that brings it to zero sets doneEvent.
        /// </summary>
        private static int m_siNumBusy = 0;

        private static ManualResetEvent doneEvent;

        #endregion


        #region  --- Constructor ---
        /// <summary>
        /// Copies the filter options and reads the LDAPCheck and DomainName app settings. A missing
        /// LDAPCheck converts to false. A non-boolean value throws, and the error is logged, which
        /// leaves m_domainName unset because it is read afterwards.
        /// </summary>
        public NsfToPstConversion(ExportFilterOptions ExportFilter)
        {
            try
            {
                m_ExportFilter = ExportFilter;
                m_strOptionSelected = m_ExportFilter.m_strOptionSeleted;
                m_strDominoServerName = m_ExportFilter.m_strDominoServerName;

                m_LDAPCheck = Convert.ToBoolean(ConfigurationSettings.AppSettings["LDAPCheck"]);
                m_domainName = ConfigurationSettings.AppSettings["DomainName"];
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class : NsfToPstConversion()[Constructor] : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        #endregion

        #region --- Method convertNsfToPst for the migration of Lotus Notes emails to outlook pst---

        // converts NSF file to PST file
        public void convertNsfToPst(
            NotesSession _lotesNotesSession,
            string p_strSourceNsfPath,
            string p_strPathToSave,
            StatusReport p_objStatusReport,
            bool p_bIsUnicode,
            bool inlineImages
        )
        {
            // Opens the NSF through the Notes session and delegates to the overload that takes a
            // NotesDatabase; a null session or database is logged and the call returns without
            // converting.
            try
            {
                if (_lotesNotesSession == null)
                {
                    m_objLogFile.Error("[NsfToPstConversion Class] -> The Server Session is null.");
                    return;
                }

                m_lotesNotesSession = _lotesNotesSession;

                // The last argument false means no new database is created when the path does not
                // open.
                _serverDatabase = _lotesNotesSession.GetDatabase("", p_strSourceNsfPath, false);
                if (_serverDatabase == null)
                {
                    m_objLogFile.Error("[NsfToPstConversion Class] -> The Server Database object is null.");
                    return;
                }

                // The delegate overload assigns the session and database fields again, so their
                // values here only matter for the null check.
                convertNsfToPst(_lotesNotesSession, p_strSourceNsfPath, p_strPathToSave, p_objStatusReport, p_bIsUnicode, inlineImages, _serverDatabase);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class : convertNsfToPst() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        #endregion

        #region --- Method convertNsfToPst for the migration of Lotus Notes emails to outlook pst---
        /// <summary>
        /// This method is the kernel of the entire migration.
        /// As has been implied by the Name, this method does the conversion of Lotus Notes NSF to Microsoft Outlook PST.
        /// p_strSourceNsfPath is the parameter which has the path of the NSF file for migration.
        /// p_strPathToSave is the parameter which has the path to which the migrated PST file will be saved.
        /// </summary>
        public void convertNsfToPst(
            NotesSession _lotesNotesSession,
            string p_strSourceNsfPath,
            string p_strPathToSave,
            StatusReport p_objStatusReport,
            bool p_bIsUnicode,
            bool inlineImages,
            NotesDatabase p_serverDatabase
        )
        {
            // sw times this single conversion for the status row, separately from the m_sw field.
            long timeMillis = 0;
            long timeSeconds = 0;
            Stopwatch sw = new Stopwatch();
            try
            {
                m_lotesNotesSession = _lotesNotesSession;

                _serverDatabase = p_serverDatabase;

                // Getting the Destination path from UI
                m_strDestFoldPath = p_strPathToSave;

                m_inlineImages = inlineImages;

                m_PstMaxSize = 20480; // 20480 MB i.e. 20GB is the default size of PST

                if (_serverDatabase == null)
                {
                    m_objLogFile.Error("[NsfToPstConversion Class] -> The Server Database object is null.");
                    return;
                }

                // Getting the file name- NSF file
                m_strNSFName = Path.GetFileNameWithoutExtension(p_strSourceNsfPath);

                // MessageClass.strFileName is static and shared; with inline images on, it is
                // overwritten below with the name taken from the database's own file path.
                MessageClass.strFileName = m_strNSFName;

                // Getting the path to save attachments temporarily while migration is on
                m_strAttachmentPath = Path.Combine(Application.StartupPath, m_strNSFName);
                // Timing starts before the PST is created, so creation time is included in the
                // reported seconds.
                sw.Start();
                // Getting the reference of status report form
                m_objStatusReport = p_objStatusReport;

                // Initialize redemption objects
                m_objRDOSession = new RDOSession();

                // Create new PST used for migration and initialize the object needed to process the PST
                createNewPST(p_strPathToSave, m_strNSFName, p_bIsUnicode);

                // If the EnableMigrationLog key is absent, ToString throws and the outer catch
                // logs the error and runs its cleanup.
                m_strEnableMigrationLog = ConfigurationManager.AppSettings["EnableMigrationLog"].ToString();
                if (m_strEnableMigrationLog.ToUpper() == "YES") createMigrationLogFile(p_strPathToSave);
                createMigrationReport(p_strPathToSave);

                // Checking the attachment temp folder is existing or not
                if (Directory.Exists(m_strAttachmentPath) == false)
                {
                    Directory.CreateDirectory(m_strAttachmentPath);
                }

                m_sw.Start();

                // DoEvents lets the WinForms message loop run between long steps so the status
                // form stays responsive.
                Application.DoEvents();

                // Update the status in the Status Report Delegate

                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), "Processing", m_strNSFName);


                Application.DoEvents();

                // Failures while setting up inline images or reading mail are shown in a
                // MessageBox rather than ending the run, so the contact, calendar, task and
                // journal passes still execute.
                try
                {
                    // Opening up the Lotus Notes Database
                    if (m_inlineImages == true)
                    {
                        try
                        {
                            m_notesReader = new PrinoVexInternalLib.LotusNotesReaderClass();

                            m_objLogFile.Info("Before Initialize");

                            // Replacing the parameter with the database's FilePath also changes
                            // the path later passed to removeRowStatus when inline images are on.
                            p_strSourceNsfPath = _serverDatabase.FilePath;
                            if (m_strOptionSelected == "DominoToPst")
                                m_notesReader.Initialize(m_strDominoServerName, p_strSourceNsfPath, null);
                            else
                                m_notesReader.Initialize(null, p_strSourceNsfPath, null);                            

                            m_objLogFile.Info("End Initialize");

                            string p_strNSFName = Path.GetFileNameWithoutExtension(p_strSourceNsfPath);

                            MessageClass.strFileName = p_strNSFName;

                            string AttachmentFolderName = Path.Combine(Application.StartupPath, p_strNSFName);

                            // Checking the attachment temp folder is existing or not
                            if (Directory.Exists(AttachmentFolderName) == false)
                                Directory.CreateDirectory(AttachmentFolderName);

                            // The reader's temp folder is the same folder as m_strAttachmentPath,
                            // because both are StartupPath joined with the NSF name; an
                            // "Attachments" subfolder is created inside it.
                            m_notesReader.TempFolderPath = AttachmentFolderName;
                            string AttachmentFolderPath = Path.Combine(AttachmentFolderName, "Attachments");
                            // Checking the attachment temp folder is existing or not
                            if (Directory.Exists(AttachmentFolderPath) == false)
                                Directory.CreateDirectory(AttachmentFolderPath);

                            // The reader reports problems through ErrorMsg instead of throwing, so
                            // a non-empty value is only logged and processing continues.
                            if (m_notesReader.ErrorMsg != null && m_notesReader.ErrorMsg != "")
                                m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + m_notesReader.ErrorMsg);
                        }
                        catch (Exception ex1)
                        {
                            m_objLogFile.Error("NsfToPstConversion class -> convertNsfToPst()[m_inlineImages] : " + ex1.Message);
                        }
                    }

                    if (m_ExportFilter.MailSelected)
                    {
                        m_iPstMailCnt = 0;
                        // ContactCNValue is read before getMailTable, so the mail reader can use
                        // it through the field.
                        m_ConfigContactCNValue = ConfigurationManager.AppSettings["ContactCNValue"].ToString();

                        getMailTable(m_strAttachmentPath);
                    }
                  
                }
                catch (Exception ex1)
                {
                    MessageBox.Show(Convert.ToString(ex1));
                }

                // Contacts and then groups are read; the contacts status is set to Completed
                // whether or not contacts were selected.
                if (m_ExportFilter.ContactSelected)
                {
                    m_iPstContactCount = 0;
                    m_iPstDistListCount = 0;
                    m_strNsfFolderPath = "Contacts";

                    getContactTable();

                    getGroupTable(_serverDatabase);
                }

                Application.DoEvents();
                m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), "Completed", m_strNSFName);
                Application.DoEvents();

                // Read all Calendar entries from the database...
                Application.DoEvents();
                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), "Processing", m_strNSFName);
                Application.DoEvents();

                // Each category follows the same pattern: post Processing, reset its counter and
                // folder label, run the reader only if the filter selects it, then post Completed.
                if (m_ExportFilter.CalendarSelected)
                {
                    m_iPstCalendarCount = 0;
                    m_strNsfFolderPath = "Calendars";
                    m_objListOfAppt = new ArrayList();

                    getCalenderTable(m_strAttachmentPath);

                    addFolderReport(m_strNsfFolderPath, m_iCalenderCnt.ToString(), m_iCalenderCnt.ToString());
                }

                Application.DoEvents();
                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), "Completed", m_strNSFName);
                Application.DoEvents();

                // Read all Tasks entries from the database...
                Application.DoEvents();
                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), "Processing", m_strNSFName);
                Application.DoEvents();

                if (m_ExportFilter.ToDoSelected)
                {
                    m_iPstToDoCount = 0;
                    m_strNsfFolderPath = "ToDo";
                    m_objListOfToDoUNID = new ArrayList();

                    getToDoTable(m_strAttachmentPath);
                }

                Application.DoEvents();
                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), "Completed", m_strNSFName);
                Application.DoEvents();

                // Read all Journal entries from the database...
                Application.DoEvents();
                m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), "Processing", m_strNSFName);
                Application.DoEvents();

                if (m_ExportFilter.JournalSelected)
                {
                    m_iPstJournalCount = 0;
                    m_strNsfFolderPath = "Journals";

                    getJournalTable();
                }

                Application.DoEvents();
                m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), "Completed", m_strNSFName);
                Application.DoEvents();

                // Other folders run last, after calendar, tasks and journal, and only when mail is
                // selected.
                if (m_ExportFilter.MailSelected)
                {
                    m_arrExcludedFolders = new ArrayList();

                    if (m_ExportFilter.ExcludeFoldersSelected)
                    {
                        m_arrExcludedFolders = getExcludedFolders(m_ExportFilter.ExcludeFolders);
                    }

                    else
                    {
                        // Without an exclusion choice the list holds the single entry "arrayempty"
                        // rather than being empty.
                        m_arrExcludedFolders.Add("arrayempty");
                    }

                    getOtherFolderTable(m_strAttachmentPath, m_arrExcludedFolders);
                }

                // The shared native reader is closed only after the other-folder pass, because
                // that pass comes after the mail pass that first used it.
                if (m_inlineImages == true && m_notesReader != null)
                {
                    m_notesReader.CloseDBConnection();
                }

                Application.DoEvents();
                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), "Completed", m_strNSFName);
                Application.DoEvents(); ;

                // Resources are released before the store is saved and the session logs off.
                ReleaseAllResources();

                // Switching stopwatch off
                sw.Stop();

                // Calculating the time taken to create this PST
                timeMillis = sw.ElapsedMilliseconds;
                // Conversion of time into seconds
                timeSeconds = Convert.ToInt64(timeMillis / 1000);

                // A failed save is logged but not rethrown, so logoff, the status row update and
                // temp-folder deletion still run.
                try
                {
                    // Save the PST file by calling the Save() function.
                    m_objDestPstStore.Save();
                }
                catch (Exception saveEx)
                {
                    m_objLogFile.Error("NsfToPstConversion class -> convertNsfToPst()" +

                    "[Unable to Remove PST from Outlook]" +

                    " : " + saveEx.Message);
                }

                // Logging of redemption
                m_objRDOSession.Logoff();
                Application.DoEvents();
                // Removes this NSF's row from the status form, passing the file name, source path
                // and whole seconds taken.
                m_objStatusReport.Invoke(new RemoveRowDelegate(removeRowStatus),
                    m_strNSFName, p_strSourceNsfPath, timeSeconds);
                Application.DoEvents();

                // Stopping the stop watch which has been started to calculate the migration time
                m_sw.Stop();

                // A failed deletion is logged only; the PST has already been saved at this point.
                if (m_strAttachmentPath != null)
                {
                    try
                    {
                        // Deleting the Temp Folder
                        if (Directory.Exists(m_strAttachmentPath) == true)
                        {
                            Directory.Delete(m_strAttachmentPath, true);
                        }
                    }
                    catch (Exception Ex)
                    {
                        m_objLogFile.Error("NsfToPstConversion class -> convertNsfToPst()[Delete Attachment Folder] :: " + Ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Each cleanup step has its own try so a failure in one, such as logoff, does not
                // stop the reader close or the folder deletion.
                m_objLogFile.Error("NsfToPstConversion class : convertNsfToPst() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                try { if (m_objRDOSession != null) m_objRDOSession.Logoff(); } catch (Exception) { }
                try { if (m_inlineImages && m_notesReader != null) m_notesReader.CloseDBConnection(); } catch (Exception) { }
                try { if (m_strAttachmentPath != null && Directory.Exists(m_strAttachmentPath)) Directory.Delete(m_strAttachmentPath, true); } catch (Exception) { }
            }
            finally
            {
                // Runs on every exit from this overload, including the early return when the
                // database is null.
                if (m_objCsvWriter != null)
                    m_objCsvWriter.Close();
                if (m_objCsvReport != null)
                    m_objCsvReport.Close();
                GC.Collect();
                // Interlocked keeps the shared counter correct when several conversions finish at
                // the same time; only the caller that reaches zero signals doneEvent.
                if (Interlocked.Decrement(ref m_siNumBusy) == 0)
                {
                    doneEvent.Set();
                }
            }
        }

        #endregion

        #region --- Opens a Lotus Notes NSF file ---

        /// <summary>
        /// Opens its own native reader on the NSF, reads the Inbox, Sent, Drafts, Trash and Junk
        /// views into PST folders named from app settings, then walks every other folder until the
        /// reader reports the end, and closes the connection, also on failure.
        /// </summary>
        private void ReadDocumentCPP(string p_strSourceNsfPath)
        {
            string FolderNameToExclude = "";
            string CppFolderName = "";
            string folderConfigName = "";
            // Creating object to Lotus C++ wrapper

            PrinoVexInternalLib.LotusNotesReader l_pobjNotesC = null;
            try
            {
                l_pobjNotesC = new PrinoVexInternalLib.LotusNotesReaderClass();
                // isEOFolder is read again after InitialiseOtherFolder, and the loop below checks
                // the property directly on each pass.
                int EOFolder = l_pobjNotesC.isEOFolder;
                m_objLogFile.Info("Before Initialize");

                // Initialise 
                if (m_strOptionSelected == "DominoToPst")
                    l_pobjNotesC.Initialize(m_strDominoServerName, p_strSourceNsfPath, null);
                else
                    l_pobjNotesC.Initialize(null, p_strSourceNsfPath, null);

                l_pobjNotesC.InitialiseOtherFolder();
                EOFolder = l_pobjNotesC.isEOFolder;
                m_objLogFile.Info("End Initialize");

                string p_strNSFName = Path.GetFileNameWithoutExtension(p_strSourceNsfPath);

                MessageClass.strFileName = p_strNSFName;

                string AttachmentFolderName = Path.Combine(Application.StartupPath, p_strNSFName);

                // Checking the attachment temp folder is existing or not
                if (Directory.Exists(AttachmentFolderName) == false)

                    Directory.CreateDirectory(AttachmentFolderName);

                l_pobjNotesC.TempFolderPath = AttachmentFolderName;
                string AttachmentFolderPath = Path.Combine(AttachmentFolderName, "Attachments");
                // Checking the attachment temp folder is existing or not
                if (Directory.Exists(AttachmentFolderPath) == false)
                    Directory.CreateDirectory(AttachmentFolderPath);

                if (l_pobjNotesC.ErrorMsg != null && l_pobjNotesC.ErrorMsg != "")
                    m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + l_pobjNotesC.ErrorMsg);

                // Getting Inbox folder name
                folderConfigName = ConfigurationManager.AppSettings["Inbox"].ToString();
                // An empty setting falls back to the default name; for example, an Inbox setting
                // of "Received" names the PST folder "Received" while the Notes view read stays
                // ($Inbox).
                if (!(string.IsNullOrEmpty(folderConfigName)))
                    CppFolderName = folderConfigName;
                else
                    CppFolderName = "Inbox";
                // The second ReadView argument is the Notes view to read, and the first is the PST
                // folder name.
                FolderNameToExclude = "($Inbox)";

                // Call for Inbox Processing
                ReadView(CppFolderName, FolderNameToExclude, l_pobjNotesC);

                // Getting Sent folder name
                folderConfigName = "";
                // Each standard folder repeats the Inbox pattern with its own setting key, default
                // name and Notes view name.
                folderConfigName = ConfigurationManager.AppSettings["Sent Items"].ToString();
                if (!(string.IsNullOrEmpty(folderConfigName)))
                    CppFolderName = folderConfigName;
                else
                    CppFolderName = "Sent Items";
                FolderNameToExclude = "($Sent)";

                // Call for Sent Items Processing
                ReadView(CppFolderName, FolderNameToExclude, l_pobjNotesC);

                // Getting Drafts Items folder name
                folderConfigName = "";
                folderConfigName = ConfigurationManager.AppSettings["Drafts"].ToString();
                if (!(string.IsNullOrEmpty(folderConfigName)))
                    CppFolderName = folderConfigName;
                else
                    CppFolderName = "Drafts";
                FolderNameToExclude = "($Drafts)";

                // Call for Drafts Processing
                ReadView(CppFolderName, FolderNameToExclude, l_pobjNotesC);

                // Getting Trash Items folder name
                folderConfigName = "";
                folderConfigName = ConfigurationManager.AppSettings["Deleted Items"].ToString();
                if (!(string.IsNullOrEmpty(folderConfigName)))
                    CppFolderName = folderConfigName;
                else
                    CppFolderName = "Deleted Items";
                FolderNameToExclude = "($Trash)";

                // Call for Trash Processing
                ReadView(CppFolderName, FolderNameToExclude, l_pobjNotesC);

                // Getting JunkMail Items folder name
                folderConfigName = "";

                folderConfigName = ConfigurationManager.AppSettings["Junk E-mail"].ToString();

                if (!(string.IsNullOrEmpty(folderConfigName)))
                    CppFolderName = folderConfigName;
                else
                    CppFolderName = "Junk E-mail";

                FolderNameToExclude = "($JunkMail)";

                // Call for Junk Mail Processing
                ReadView(CppFolderName, FolderNameToExclude, l_pobjNotesC);


                // Each ReadOtherFolder call advances to the next folder. A pass that yields an
                // empty name is skipped, but the loop continues until isEOFolder becomes 1.
                while (l_pobjNotesC.isEOFolder != 1)
                {
                    l_pobjNotesC.ReadOtherFolder();

                    m_OtherFolderIndex = l_pobjNotesC.otherFolderIndex;

                    if (l_pobjNotesC.OtherFolderName != "")
                    {
                        CppFolderName = l_pobjNotesC.OtherFolderName;

                        // For other folders the Notes folder name serves as both the PST folder
                        // name and the view to read.
                        ReadView(CppFolderName, CppFolderName, l_pobjNotesC);
                    }
                    // Errors are logged after every folder so a failing folder does not stop the
                    // remaining ones.
                    if (l_pobjNotesC.ErrorMsg != null && l_pobjNotesC.ErrorMsg != "")
                        m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + l_pobjNotesC.ErrorMsg);
                }
                if (l_pobjNotesC.ErrorMsg != null && l_pobjNotesC.ErrorMsg != "")
                    m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + l_pobjNotesC.ErrorMsg);

                // ErrorMsg is checked again after closing, so errors raised by the close itself
                // are logged too.
                l_pobjNotesC.CloseDBConnection();

                if (l_pobjNotesC.ErrorMsg != null && l_pobjNotesC.ErrorMsg != "")
                    m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + l_pobjNotesC.ErrorMsg);

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP() " + ex.Message + ex.StackTrace);
                // On an exception the connection is still closed, and a failure there is logged
                // separately.
                if (l_pobjNotesC != null)
                {
                    try
                    {
                        l_pobjNotesC.CloseDBConnection();
                    }
                    catch (Exception closeEx)
                    {
                        m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()[CloseDBConnection] " + closeEx.Message);
                    }
                }
            }
        }

        #endregion

    }
}

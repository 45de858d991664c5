/*
 * Moves the contents of a Notes mail database into a destination mailbox opened through a
 * Redemption session. The short entry overload opens the database from the Notes session and hands
 * it to the main overload. The main overload logs on, prepares a working folder and report files,
 * and then runs the mail, contact, calendar, to-do, journal and other-folder sections in order,
 * each gated by the export filter, posting Processing and Completed states to the status report
 * between them. ReadDocumentCPP and ReadView walk the standard mail views and then the other
 * folders through the native Notes reader. Each item read becomes an EML file that is added with
 * AddEMLtoPST, subject to the received-date filter and to an item cap outside the full version.
 * Instance fields carry the session, the reader, the counters, the current section label and the
 * CSV writers from one step to the next, so one instance serves one conversion at a time.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace PrinoVex.MailMigration
{
    internal partial class NsfToExchangeConversion
    {
        #region Class Level Variables

        private string m_strEmailID;
        public string m_strAttachmentPath;
        private string m_strNSFName;
        private string m_domainName;
        private string m_strDestFoldPath;
        private string m_strOptionSelected;
        private string m_strDominoServerName;

        public ExportFilterOptions m_ExportFilter = null;
        /// <summary>
        /// Static and shared by all instances. The constructor does not set it, yet every method
        /// here logs through it, including the early null-session exit. It therefore has to be
        /// assigned before any conversion starts.
        /// </summary>
        public static log4net.ILog m_objLogFile;
        public static int m_siAttachCnt;

        private System.Diagnostics.Stopwatch m_sw = new System.Diagnostics.Stopwatch();
        private System.Collections.ArrayList m_objListOfAppt = null;
        private System.Collections.ArrayList m_objListOfToDoUNID;
        private System.Collections.ArrayList m_DXLAttachmentName = new System.Collections.ArrayList();

        private System.IO.StreamWriter m_objCsvWriter = null;
        private System.IO.StreamWriter m_objCsvReport = null;

        private string m_strNsfFolderPath;

        private string m_strEnableMigrationLog;

        /// <summary>
        /// Native Notes reader opened only when inline images are enabled. The main overload closes
        /// it with CloseDBConnection after the sections finish, or in its catch block if they fail.
        /// </summary>
        private PrinoVexInternalLib.LotusNotesReader m_notesReader = null;

        private int m_iPstMailCnt = 0;
        private int m_iPstCalendarCount = 0;
        private int m_iPstContactCount = 0;
        private int m_iPstDistListCount = 0;
        private int m_iPstJournalCount = 0;
        private int m_iPstToDoCount = 0;
        private int m_iCalendarViewCnt = 0;

        /// <summary>
        /// Index of the other folder the reader is positioned on. The folder loop in
        /// ReadDocumentCPP copies it from the reader just before ReadView passes it to
        /// ReadOtherFolderView, so it is only meaningful inside that loop.
        /// </summary>
        private int m_OtherFolderIndex = 0;

        private bool m_inlineImages;
        private bool m_bIsDemoVersion = false;

        private bool m_LDAPCheck;

        private DataTable MailTable = null;

        private DataTable ToDoTable = null;

        private DataTable CalendarTable = null;

        private DataTable ContactTable = null;

        private DataTable GroupTable = null;

        private Domino.NotesDatabase _serverDatabase = null;

        private Domino.NotesSession m_lotesNotesSession = null;

        #region NSF Class Variables/Objects
        //Inbox View
        public Domino.NotesDocument _DocInbox = null;

        public Domino.NotesDocument _DocSent = null;

        public Domino.NotesDocument _DocDrafts = null;

        public Domino.NotesDocument _DocTrash = null;

        public Domino.NotesDocument _DocJunk = null;

        public Domino.NotesView _InboxView = null;

        //Sent View
        public Domino.NotesView _SentView = null;

        //Drafts View
        public Domino.NotesView _DraftsView = null;

        //Trash View
        public Domino.NotesView _TrashView = null;

        //Junk Mails View
        public Domino.NotesView _JunkMailsView = null;

        //TO Do View
        public Domino.NotesView _ToDoView = null;

        public Domino.NotesDocument _DocToDo = null;

        //Calendar View
        public Domino.NotesView _CalendarView = null;

        public Domino.NotesDocument _DocCalendar = null;

        //Contacts View

        public Domino.NotesView _ContactsView = null;

        public Domino.NotesDocument _ContactsDoc = null;

        //Journal View
        public Domino.NotesView _JournalView = null;

        public Domino.NotesDocument _JournalDoc = null;

        //Folder View
        public Domino.NotesDocument _FolderDoc = null;

        public Domino.NotesView _FolderView = null;

        public Domino.NotesDocument _EDocInbox = null;

        public Domino.NotesDocument _EDocSent = null;

        public Domino.NotesView _EInboxView = null;

        //Sent View
        public Domino.NotesView _ESentView = null;


        //Group View
        public Domino.NotesView _GroupView = null;

        public Domino.NotesDocument _GroupDoc = null;


        //Encryption Database
        public Domino.NotesDatabase _EncryptionDatabase = null;

        public Domino.NotesSession _EncryptionNotesSession = null;


        #endregion NSF Class Variables/Objects

        //List of folders to be excluded
        private System.Collections.ArrayList m_arrExcludedFolders = null;

        private StatusReport m_objStatusReport = null;

        #endregion Class Level Variables

        #region Organizing mails to the Corresponding Folders

        #region PST Class Variables/Objects

        private Redemption.RDOSession m_objExchSession = null;

        private Redemption.RDOStore m_objExchMailBox = null;
        //Inbox of the outlook to access folders
        private Redemption.RDOFolder m_objDestFolder = null;
        //Parent
        private Redemption.RDOFolder m_objParentFolder = null;
        //Current Folder
        private Redemption.RDOFolder m_objCurrFolder = null;

        #region Counter Variables

        private int m_iMailCnt;
        private int m_iCalenderCnt;
        private int m_iContactCnt;
        private int m_iTasksCnt;
        private int m_iJournalCnt;
        private int m_iOtherCalender;
        private int m_iOtherTask;
        private int m_iOtherJournal;
        private int m_iOtherContact;
        private int m_iEncryptedCalendar;

        #endregion Counter Variables

        #endregion PST Class Variables/Objects

        #endregion Organizing mails to the Corresponding Folders

        #region Settings Properties for Exchange

        private string m_strServerName;

        private string m_strDomainName;

        private string m_strExchUserName;

        private string m_strExchPassword;

        /// <summary>
        /// Read immediately after logOnToExchMailBox to decide whether any migration work runs. The
        /// catch block also reads it to decide whether cleanup is needed.
        /// </summary>
        private bool m_bExchLogon = false;

        private string m_ConfigContactCNValue;

        #endregion Settings Properties for Exchange

        /// <summary>
        /// Resets every field to null or zero. It then copies the selected option and the Domino
        /// server name from the filter, which must not be null because it is dereferenced right
        /// away.
        /// </summary>
        public NsfToExchangeConversion(ExportFilterOptions ExportFilter)
        {
            m_strEmailID = null;
            m_strAttachmentPath = null;
            m_strNSFName = null;
            m_domainName = string.Empty;
            m_strDestFoldPath = null;
            m_strOptionSelected = null;
            m_strDominoServerName = null;
            m_objListOfAppt = null;
            m_objListOfToDoUNID = null;
            m_objCsvWriter = null;
            m_objCsvReport = null;
            m_strNsfFolderPath = null;
            m_strEnableMigrationLog = null;

            m_iPstMailCnt = 0;
            m_iPstCalendarCount = 0;
            m_iPstContactCount = 0;
            m_iPstDistListCount = 0;
            m_iPstJournalCount = 0;
            m_iPstToDoCount = 0;
            m_iCalendarViewCnt = 0;
            m_OtherFolderIndex = 0;

            MailTable = null;
            ToDoTable = null;
            CalendarTable = null;
            ContactTable = null;
            GroupTable = null;

            _DocInbox = null;
            _DocSent = null;
            _DocDrafts = null;
            _DocTrash = null;
            _DocJunk = null;
            _InboxView = null;
            _SentView = null;
            _DraftsView = null;
            _TrashView = null;
            _JunkMailsView = null;
            _ToDoView = null;
            _DocToDo = null;
            _CalendarView = null;
            _DocCalendar = null;
            _ContactsView = null;
            _ContactsDoc = null;
            _JournalView = null;
            _JournalDoc = null;
            _FolderDoc = null;
            _FolderView = null;
            _EDocInbox = null;
            _EDocSent = null;
            _EInboxView = null;
            _ESentView = null;
            _GroupView = null;
            _GroupDoc = null;
            _EncryptionDatabase = null;

            m_objStatusReport = null;

            m_objExchSession = null;
            m_objExchMailBox = null;
            m_objDestFolder = null;
            m_objParentFolder = null;
            m_objCurrFolder = null;

            m_iMailCnt = 0;
            m_iCalenderCnt = 0;
            m_iContactCnt = 0;
            m_iTasksCnt = 0;
            m_iJournalCnt = 0;
            m_iOtherCalender = 0;
            m_iOtherTask = 0;
            m_iOtherJournal = 0;
            m_iOtherContact = 0;
            m_iEncryptedCalendar = 0;

            m_strServerName = null;
            m_strDomainName = null;
            m_strExchUserName = null;
            m_strExchPassword = null;
            m_bExchLogon = false;

            m_ConfigContactCNValue = null;

            m_ExportFilter = ExportFilter;

            m_strOptionSelected = m_ExportFilter.m_strOptionSeleted;

            m_strDominoServerName = m_ExportFilter.m_strDominoServerName;

            // A missing LDAPCheck setting reaches Convert.ToBoolean as null and yields false. A
            // value other than true or false throws FormatException, and nothing here catches it,
            // so the constructor itself fails.
            m_LDAPCheck = Convert.ToBoolean(System.Configuration.ConfigurationSettings.AppSettings["LDAPCheck"]);

            // The AppSettings indexer returns null for a missing key rather than throwing, so
            // m_domainName can still be null after this block. The catch only handles
            // configuration read errors.
            try
            {
                m_domainName = System.Configuration.ConfigurationSettings.AppSettings["DomainName"];
            }
            catch (Exception ex)
            {
                m_domainName = "";
            }
        }

        #region Convert Nsf to Exchange

        /// <summary>
        /// Entry overload. It returns quietly after logging when the session or the opened database
        /// is null; otherwise all the work happens in the seven-argument overload.
        /// </summary>
        public void convertNsfToExchange(Domino.NotesSession _lotesNotesSession, string p_strSourceNsfPath,
            string p_strMailboxName, StatusReport p_objStatusReport, bool inlineImages, bool p_bIsDemoVersion)
        {
            try
            {
                if (_lotesNotesSession == null)
                {
                    m_objLogFile.Error("[NsfToExchangeConversion Class] -> The Server Session is null.");
                    return;
                }
                else
                    m_lotesNotesSession = _lotesNotesSession;

                // The false argument asks Notes not to create a database when the path cannot be
                // opened.
                _serverDatabase = _lotesNotesSession.GetDatabase("", p_strSourceNsfPath, false);

                if (_serverDatabase == null)
                {
                    m_objLogFile.Error("[NsfToExchangeConversion Class] -> The Server Database object is null.");
                    return;
                }

                // The called overload catches and logs its own exceptions, so this catch mostly
                // sees failures from GetDatabase.
                convertNsfToExchange(_lotesNotesSession, p_strSourceNsfPath, p_strMailboxName, p_objStatusReport,
                    inlineImages, p_bIsDemoVersion, _serverDatabase);
            }
            catch (Exception excp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> convertNsfToExchange() : " + excp.Message);
                m_objLogFile.Error("Stack Strace :: " + excp.StackTrace);
            }
            finally
            {
                // The writers were already closed by the inner overload's finally block. Calling
                // StreamWriter.Close again on a closed writer does not throw.
                if (m_objCsvWriter != null)
                    m_objCsvWriter.Close();
                if (m_objCsvReport != null)
                    m_objCsvReport.Close();
            }
        }

        /// <summary>
        /// Main conversion. Logon comes first, and nothing else runs unless m_bExchLogon is true
        /// afterwards. The sections then run in a fixed order, followed by logoff, closing the
        /// reader, deleting the attachment folder and ReleaseAllResources. The elapsed seconds are
        /// reported when the caller's row is removed from the status report.
        /// </summary>
        public void convertNsfToExchange(Domino.NotesSession _lotesNotesSession, string p_strSourceNsfPath,
            string p_strMailboxName, StatusReport p_objStatusReport, bool inlineImages, bool p_bIsDemoVersion, Domino.NotesDatabase p_serverDatabase)
        {
            long TimeDifference = 0;
            long noOfSeconds = 0;
            bool bResourcesReleased = false;

            // Times the whole run. Only whole seconds are reported at the end.
            System.Diagnostics.Stopwatch migrationTiming = new System.Diagnostics.Stopwatch();
            migrationTiming.Start();

            try
            {
                m_lotesNotesSession = _lotesNotesSession;

                _serverDatabase = p_serverDatabase;

                //Destination path for Post Conversion
              
                m_strDestFoldPath = System.Windows.Forms.Application.StartupPath;
                m_inlineImages = inlineImages;
                m_bIsDemoVersion = p_bIsDemoVersion;
                m_strNSFName = Path.GetFileNameWithoutExtension(p_strSourceNsfPath);

                m_strAttachmentPath = Path.Combine(System.Windows.Forms.Application.StartupPath, m_strNSFName);

                string strFoldName = null;
                m_objStatusReport = p_objStatusReport;

                strFoldName = p_strMailboxName;
                // The logon flag is read immediately afterwards, so this call must stay ahead of
                // the m_bExchLogon check.
                logOnToExchMailBox(strFoldName);

                // When logon fails, no folders or report files are created and no Completed status
                // or row removal is posted. Only the finally block runs.
                if (m_bExchLogon)
                {
                    if (!Directory.Exists(m_strAttachmentPath))
                    {
                        Directory.CreateDirectory(m_strAttachmentPath);
                    }

                    // Get Migration log value from App Config
                    m_strEnableMigrationLog = System.Configuration.ConfigurationManager.AppSettings["EnableMigrationLog"].ToString();

                    // Case-insensitive match, so yes, Yes and YES all enable the log file. A
                    // missing EnableMigrationLog key makes ToString throw, which lands in the
                    // outer catch.
                    if (m_strEnableMigrationLog.ToUpper() == "YES")
                        createMigrationLogFile(System.Windows.Forms.Application.StartupPath);

                    createMigrationReport(System.Windows.Forms.Application.StartupPath);

                    // DoEvents processes pending window messages on this thread before and after
                    // each status call, so the form repaints during this long-running method.
                    System.Windows.Forms.Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { "Processing", p_strMailboxName });
                    System.Windows.Forms.Application.DoEvents();

                    if (m_inlineImages)
                    {
                        try
                        {
                            // The reader is set up as in ReadDocumentCPP, but without
                            // InitialiseOtherFolder. It stays open in m_notesReader for the
                            // sections that follow.
                            m_notesReader = new PrinoVexInternalLib.LotusNotesReaderClass();
                            m_objLogFile.Info("Before Initialize");
                            // The path is replaced with the database's own FilePath. That changed
                            // value is also what removeRowStatus receives at the end, but only
                            // when inline images are on.
                            p_strSourceNsfPath = p_serverDatabase.FilePath;

                            // A Domino server name is passed only for the DominoToExchange option.
                            // Otherwise the reader opens the file path without a server.
                            if (m_strOptionSelected == "DominoToExchange")
                                m_notesReader.Initialize(m_strDominoServerName, p_strSourceNsfPath, null);
                            else
                                m_notesReader.Initialize(null, p_strSourceNsfPath, null);
                            m_objLogFile.Info("End Initialize");
                            string strNsfName = Path.GetFileNameWithoutExtension(p_strSourceNsfPath);
                            // A static shared with MessageClass. It holds the current database
                            // name for whatever reads it there.
                            MessageClass.strFileName = strNsfName;
                            string TempDirPath = Path.Combine(System.Windows.Forms.Application.StartupPath, strNsfName);
                            if (!Directory.Exists(TempDirPath))
                                Directory.CreateDirectory(TempDirPath);

                            // When the FilePath base name matches m_strNSFName, this is the same
                            // folder as m_strAttachmentPath, so the recursive delete at the end
                            // also removes it.
                            m_notesReader.TempFolderPath = TempDirPath;

                            string strAttachPath = Path.Combine(TempDirPath, "Attachments");

                            if (!Directory.Exists(strAttachPath))
                                Directory.CreateDirectory(strAttachPath);

                            // The reader reports problems through ErrorMsg rather than exceptions,
                            // so the message is checked and logged after the calls.
                            if (m_notesReader.ErrorMsg != null && m_notesReader.ErrorMsg != "")
                                m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + m_notesReader.ErrorMsg);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("NsfToPstConversion class -> convertNsfToPst()[m_inlineImages] : " + ex.Message);
                        }
                    }
                    // The Processing state for mail is posted above whether or not mail is
                    // selected. The Completed state is posted only after the other-folder section
                    // at the end, so the mail status covers the whole run.
                    if (m_ExportFilter.MailSelected)
                    {
                        m_iPstMailCnt = 0;
                        // A missing ContactCNValue key makes ToString throw, which ends the whole
                        // run in the outer catch.
                        m_ConfigContactCNValue = System.Configuration.ConfigurationManager.AppSettings["ContactCNValue"].ToString();
                        getMailTable(m_strAttachmentPath);
                    }

                    System.Windows.Forms.Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { "Processing", p_strMailboxName });
                    System.Windows.Forms.Application.DoEvents();

                    // The contact Processing and Completed states are posted even when contacts
                    // are not selected, and the same holds for each later section.
                    if (m_ExportFilter.ContactSelected)
                    {
                        m_iPstContactCount = 0;
                        m_iPstDistListCount = 0;
                        // m_strNsfFolderPath holds the label of the section in progress. It is
                        // reassigned before each section.
                        m_strNsfFolderPath = "Contacts";
                        getContactTable();
                        getGroupTable(_serverDatabase);
                    }

                    System.Windows.Forms.Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { "Completed", p_strMailboxName });
                    System.Windows.Forms.Application.DoEvents();

                    System.Windows.Forms.Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { "Processing", p_strMailboxName });
                    System.Windows.Forms.Application.DoEvents();

                    if (m_ExportFilter.CalendarSelected)
                    {
                        m_iPstCalendarCount = 0;
                        m_strNsfFolderPath = "Calendars";

                        // A fresh appointment list is created for each calendar run, before the
                        // calendar table and the schedule are read.
                        m_objListOfAppt = new System.Collections.ArrayList();
                        getCalenderTable(m_strAttachmentPath);
                        getScheduleCalender();
                        // Passes the view count and the migrated count as strings. Both counters
                        // must be final at this point, which is why the call comes after both
                        // calendar steps.
                        addFolderReport(m_strNsfFolderPath, m_iCalendarViewCnt.ToString(), m_iPstCalendarCount.ToString());
                    }

                    System.Windows.Forms.Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { "Completed", p_strMailboxName });
                    System.Windows.Forms.Application.DoEvents();

                    System.Windows.Forms.Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { "Processing", p_strMailboxName });
                    System.Windows.Forms.Application.DoEvents();

                    if (m_ExportFilter.ToDoSelected)
                    {
                        m_iPstToDoCount = 0;
                        m_strNsfFolderPath = "ToDo";
                        m_objListOfToDoUNID = new System.Collections.ArrayList();
                        getToDoTable(m_strAttachmentPath);
                    }

                    System.Windows.Forms.Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { "Completed", p_strMailboxName });
                    System.Windows.Forms.Application.DoEvents();

                    System.Windows.Forms.Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), new object[] { "Processing", p_strMailboxName });
                    System.Windows.Forms.Application.DoEvents();

                    if (m_ExportFilter.JournalSelected)
                    {
                        m_iPstJournalCount = 0;
                        m_strNsfFolderPath = "Journals";
                        getJournalTable();
                    }

                    System.Windows.Forms.Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), new object[] { "Completed", p_strMailboxName });
                    System.Windows.Forms.Application.DoEvents();

                    // Other folders run last and only when mail is selected. The excluded-folder
                    // list is built from the filter just before use.
                    if (m_ExportFilter.MailSelected)
                    {
                        m_arrExcludedFolders = new System.Collections.ArrayList();
                        if (m_ExportFilter.ExcludeFoldersSelected)
                        {
                            m_arrExcludedFolders = this.getExcludedFolders(m_ExportFilter.ExcludeFolders);
                        }
                        else
                        {
                            // With exclusion turned off, the list passed on holds the single entry
                            // arrayempty rather than being empty.
                            m_arrExcludedFolders.Add("arrayempty");
                        }
                        getOtherFolderTable(m_strAttachmentPath, m_arrExcludedFolders);
                    }
                    System.Windows.Forms.Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { "Completed", p_strMailboxName });
                    System.Windows.Forms.Application.DoEvents();

                    // Logoff comes before the folder delete and the resource release. The catch
                    // block repeats these steps only when bResourcesReleased is still false.
                    m_objExchSession.Logoff();
                    if (m_inlineImages && m_notesReader != null)
                    {
                        m_notesReader.CloseDBConnection();
                    }

                    // Integer division truncates the milliseconds, so 125,900 ms is reported as
                    // 125 seconds.
                    TimeDifference = migrationTiming.ElapsedMilliseconds;
                    noOfSeconds = Convert.ToInt64(TimeDifference / 1000);
                    migrationTiming.Stop();

                    // The recursive delete removes every attachment written during the run. A
                    // failure is logged and does not stop the release of resources below.
                    if (m_strAttachmentPath != null)
                    {
                        try
                        {
                            if (Directory.Exists(m_strAttachmentPath))
                            {
                                Directory.Delete(m_strAttachmentPath, true);
                            }
                        }
                        catch (Exception Excep)
                        {
                            m_objLogFile.Error("NsfToExchangeConversion class -> convertNsfToExchange()[Delete Attachment Folder] :: " + Excep.Message);
                        }
                    }
                    // Setting the flag right after the release keeps the catch block from running
                    // the cleanup a second time if the status call below throws.
                    ReleaseAllResources();
                    bResourcesReleased = true;

                    System.Windows.Forms.Application.DoEvents();
                    // The elapsed seconds are passed along with the mailbox name and source path
                    // when the row is removed from the status report.
                    m_objStatusReport.Invoke(new RemoveRowDelegate((removeRowStatus)), new object[] { p_strMailboxName, p_strSourceNsfPath, noOfSeconds });
                }
                System.Windows.Forms.Application.DoEvents();
                m_sw.Stop();
            }
            catch (Exception excp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> convertNsfToExchange() : " + excp.Message);
                m_objLogFile.Error("Stack Strace :: " + excp.StackTrace);
                // Cleanup runs only when logon succeeded and the normal release was not reached.
                // Each step has its own try, so one failure does not skip the remaining steps.
                if (m_bExchLogon && !bResourcesReleased)
                {
                    try { m_objExchSession.Logoff(); } catch (Exception) { }
                    try { if (m_inlineImages && m_notesReader != null) m_notesReader.CloseDBConnection(); } catch (Exception) { }
                    try { if (m_strAttachmentPath != null && Directory.Exists(m_strAttachmentPath)) Directory.Delete(m_strAttachmentPath, true); } catch (Exception) { }
                    try { ReleaseAllResources(); } catch (Exception) { }
                }
            }
            finally
            {
                // The writers stay null when logon failed or when the report files were never
                // created, hence the null checks.
                if (m_objCsvWriter != null)
                    m_objCsvWriter.Close();
                if (m_objCsvReport != null)
                    m_objCsvReport.Close();
            }
        }

        #region Read Document From CPP

        /// <summary>
        /// Opens its own reader, separate from m_notesReader. It reads the five standard views
        /// under their configured or default folder names, then loops over every other folder until
        /// the reader flags the end, and finally closes the connection.
        /// </summary>
        private void ReadDocumentCPP(string p_strSourceNsfPath)
        {
            string folderName = "";
            string strViewName = "";
            PrinoVexInternalLib.LotusNotesReader notesReader = null;
            try
            {
                notesReader = new PrinoVexInternalLib.LotusNotesReaderClass();

                int isEOFolder = notesReader.isEOFolder;
                m_objLogFile.Info("Before Initialize");
                //Added to get inbox,sent mails
                if (m_strOptionSelected == "DominoToExchange")
                    notesReader.Initialize(m_strDominoServerName, p_strSourceNsfPath, null);
                else
                    notesReader.Initialize(null, p_strSourceNsfPath, null);
                // Prepares the reader to enumerate the other folders used by the isEOFolder loop
                // below. Without it, that loop has nothing to advance through.
                notesReader.InitialiseOtherFolder();
                isEOFolder = notesReader.isEOFolder;
                m_objLogFile.Info("End Initialize");
                string strNsfName = Path.GetFileNameWithoutExtension(p_strSourceNsfPath);
                MessageClass.strFileName = strNsfName;
                string TempDirPath = Path.Combine(System.Windows.Forms.Application.StartupPath, strNsfName);
                if (!Directory.Exists(TempDirPath))
                    Directory.CreateDirectory(TempDirPath);

                notesReader.TempFolderPath = TempDirPath;

                string strAttachPath = Path.Combine(TempDirPath, "Attachments");

                if (!Directory.Exists(strAttachPath))
                    Directory.CreateDirectory(strAttachPath);

                if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                    m_objLogFile.Error("NsfToExchangeConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);

                // Get Configuration values for the Folders
                string sValue;
                // Each standard folder's target name comes from an AppSettings key of the same
                // name, and an empty value falls back to the default. A missing key makes ToString
                // throw, and the catch below then closes the reader.
                sValue = System.Configuration.ConfigurationManager.AppSettings["Inbox"].ToString();
                if (!string.IsNullOrEmpty(sValue))
                    folderName = sValue;
                else
                    folderName = "Inbox";

                // The view name stays fixed while only the target folder name is configurable.
                // ReadView recognises exactly these five view names as standard views.
                strViewName = "($Inbox)";

                ReadView(folderName, strViewName, notesReader);

                sValue = "";
                sValue = System.Configuration.ConfigurationManager.AppSettings["Sent Items"].ToString();
                if (!string.IsNullOrEmpty(sValue))
                    folderName = sValue;
                else
                    folderName = "Sent Items";

                strViewName = "($Sent)";

                ReadView(folderName, strViewName, notesReader);

                sValue = "";
                sValue = System.Configuration.ConfigurationManager.AppSettings["Drafts"].ToString();
                if (!string.IsNullOrEmpty(sValue))
                    folderName = sValue;
                else
                    folderName = "Drafts";

                strViewName = "($Drafts)";
                ReadView(folderName, strViewName, notesReader);

                sValue = "";
                sValue = System.Configuration.ConfigurationManager.AppSettings["Deleted Items"].ToString();
                if (!string.IsNullOrEmpty(sValue))
                    folderName = sValue;
                else
                    folderName = "Deleted Items";

                strViewName = "($Trash)";
                ReadView(folderName, strViewName, notesReader);

                sValue = "";
                sValue = System.Configuration.ConfigurationManager.AppSettings["Junk E-mail"].ToString();
                if (!string.IsNullOrEmpty(sValue))
                    folderName = sValue;
                else
                    folderName = "Junk E-mail";

                strViewName = "($JunkMail)";
                ReadView(folderName, strViewName, notesReader);

                // Loops until the reader sets isEOFolder to 1. Each ReadOtherFolder call positions
                // the reader on a folder, and only folders with a non-empty name are read, using
                // that name both as the target folder and as the view name.
                while (!(notesReader.isEOFolder == 1))
                {
                    //To get all other folders
                    notesReader.ReadOtherFolder();
                    // Must be copied before ReadView, which passes it to ReadOtherFolderView to
                    // select this folder.
                    m_OtherFolderIndex = notesReader.otherFolderIndex;
                    if (notesReader.OtherFolderName != "")
                    {
                        folderName = notesReader.OtherFolderName;
                        ReadView(folderName, folderName, notesReader);
                    }
                    if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                        m_objLogFile.Error("NsfToExchangeConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);
                }

                if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                    m_objLogFile.Error("NsfToExchangeConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);

                // ErrorMsg is checked again after the close because the reader also reports close
                // failures through it.
                notesReader.CloseDBConnection();
                if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                    m_objLogFile.Error("NsfToExchangeConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> ReadDocumentCPP() " + Ex.Message + Ex.StackTrace);
                // Best-effort close, so a reader that failed mid-read does not keep the database
                // open. Any error from the close itself is ignored.
                try { if (notesReader != null) notesReader.CloseDBConnection(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// Reads one view item by item into the target folder and returns the EML path of the last
        /// item handled. Each pass resets EMLPath, so the result is an empty string when that last
        /// item produced no file or when the view was empty.
        /// </summary>
        private string ReadView(string folderName, string viewName, PrinoVexInternalLib.LotusNotesReader notesReader)
        {
            string EMLPath = "";
            int isMailRead = 0;
            int iMailCount = 0;
            string strSubject = "";

            try
            {
                //D.T Filters Processing

                if (m_ExportFilter.EmailDateFilter)
                    notesReader.IsDTFiltersApplied = 1;
                else
                    notesReader.IsDTFiltersApplied = 0;

                // The date strings are set only when the filter is on. Otherwise the reader is
                // simply told via IsDTFiltersApplied that no filter applies.
                if (notesReader.IsDTFiltersApplied.ToString() == "1")
                {
                    try
                    {
                        // The end bound is the day after To, taken at midnight, so the whole To
                        // day is included. For example, To at 09:30 on some day becomes 00:00:00
                        // on the next day, and From at 14:20 becomes 00:00:00 of its own day.
                        DateTime CToday1 = m_ExportFilter.Email_ReceivedOn_To.AddDays(1);
                        DateTime CFrom = m_ExportFilter.Email_ReceivedOn_From.Date;
                        DateTime CTo = CToday1.Date;
                        // In a .NET custom format, / is replaced by the current culture's date
                        // separator, and HH gives a 24-hour clock.
                        string format = "MM/dd/yyyy HH:mm:ss";
                        // The values are passed through BSTRs and read back into managed strings.
                        // Each BSTR is freed right after conversion because the managed copy no
                        // longer depends on it.
                        IntPtr bsFrom = Marshal.StringToBSTR(CFrom.ToString(format));
                        IntPtr bsTo = Marshal.StringToBSTR(CTo.ToString(format));
                        notesReader.BSTRDTFrom = Marshal.PtrToStringBSTR(bsFrom);
                        notesReader.BSTRDTTo = Marshal.PtrToStringBSTR(bsTo);
                        Marshal.FreeBSTR(bsFrom);
                        Marshal.FreeBSTR(bsTo);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("NsfToExchangeConversion->ReadView::");
                        m_objLogFile.Error("Exception in date time interval processing::.");
                        m_objLogFile.Error(ex.StackTrace + ex.Message);
                    }
                }

                // The target folder is handled with the display name in both name arguments before
                // any item of the view is read.
                createMailTypeFolders(0, folderName, folderName);
                // Both sides are uppercased, so the five standard view names match regardless of
                // case. Any other name is treated as an other folder and read at
                // m_OtherFolderIndex.
                if (viewName.ToUpper() == ("($Inbox)".ToUpper()) || viewName.ToUpper() == ("($Sent)".ToUpper()) || viewName.ToUpper() == ("($Drafts)".ToUpper()) || viewName.ToUpper() == ("($Trash)".ToUpper()) || viewName.ToUpper() == ("($JunkMail)".ToUpper()))
                    notesReader.ReadView(viewName);
                else // to read other folders
                    notesReader.ReadOtherFolderView(viewName, (short)m_OtherFolderIndex);

                // The loop ends only when the reader sets isEOView to 1. An exception for one item
                // is logged with its subject, and the loop moves on.
                while (!(notesReader.isEOView == 1))
                {
                    try
                    {
                        //check the session is Evaluation or Full version
                        if (!PrinoVex.Gadgets.Util.IsFullVersion())
                        {
                            // Outside the full version, the loop stops once the count returned by
                            // AddEMLtoPST exceeds 15. The count starts at zero for each view.
                            if (iMailCount > 15)
                            {
                                break;
                            }
                        }

                        // Cleared each pass so that the catch block and the return value never
                        // refer to the previous item's data.
                        EMLPath = "";
                        strSubject = "";
                        strSubject = notesReader.Subject.ToString();
                        if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                            m_objLogFile.Error("NsfToExchangeConversion class -> ReadView()-> " + notesReader.ErrorMsg);

                        //message sensitivity
                        int iMailSensitivity = 0;
                        m_objLogFile.Error("bEFORE rEAD");
                        notesReader.Read();
                        m_objLogFile.Error("aFTER rEAD");
                        EMLPath = notesReader.EmlPath;
                        string ifolderName = notesReader.folderName;
                        // Items for which the reader produced no EML path are skipped without
                        // changing the count.
                        if (!string.IsNullOrEmpty(EMLPath))
                        {
                            isMailRead = notesReader.isMailRead;
                            iMailSensitivity = notesReader.MailSensitivity;
                            // AddEMLtoPST receives the running count and returns the new one,
                            // together with the read flag and sensitivity taken from the reader
                            // for this item.
                            iMailCount = AddEMLtoPST(EMLPath, isMailRead, iMailSensitivity, iMailCount);
                        }
                        if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                            m_objLogFile.Error("NsfToExchangeConversion class  -> ReadView()-> " + notesReader.ErrorMsg);
                    }
                    catch (Exception Ex2)
                    {
                        // The subject was captured before Read, so it can be logged even when Read
                        // itself throws.
                        m_objLogFile.Error("NsfToExchangeConversion class -> ReadView() While Loop " + Ex2.Message + Ex2.StackTrace);

                        if (!string.IsNullOrEmpty(strSubject))
                            m_objLogFile.Info("Subject::" + strSubject);
                        else
                            m_objLogFile.Info("Subject:: Not avaliable");
                    }
                }
                if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                    m_objLogFile.Error("NsfToExchangeConversion class -> ReadView()1-> " + notesReader.ErrorMsg);
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> ReadView() " + Ex.Message + Ex.StackTrace);
                if (!string.IsNullOrEmpty(strSubject))
                    m_objLogFile.Info("Subject::" + strSubject);
                else
                    m_objLogFile.Info("Subject:: Not avaliable");
            }
            // Only reached after the loop. When the item cap breaks the loop, this is the path of
            // the item added just before the break.
            return EMLPath;
        }
        #endregion Read Document From CPP

        #endregion Convert Nsf to Exchange
    }
}

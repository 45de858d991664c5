/*
 * Runs one mailbox migration at a time. ReadNsf opens a Domino session and builds a filter with
 * all four categories on and the deleted, sent and date flags off. It then loads the mailbox into
 * a BulkNSFClass. ReadNsf stores that session in _lotesNotesSession, and ConvertToPST and
 * convertToExchangeServer pass the field along unchanged, so ReadNsf must run first on the same
 * instance or those calls pass a null session. Read and mailbox-creation failures are logged and
 * turned into a null result, while the two conversion methods log and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace PrinoVex.MailMigration
{
    class BulkNSFManager
    {
        BulkNSFClass m_objNSFClass;
        BulkExportToPST m_objBulkExportToPST;
        NsfToPstConversion m_objNsfToPstConversion;
        public Domino.NotesViewEntryCollection notesViewCollection;
        public Domino.NotesSession _lotusNotesServerSession;
        public Domino.NotesDatabase _serverDatabase;
        /// <summary>
        /// Null until ReadNsf assigns it; both conversion methods hand this field to their
        /// converters as it stands.
        /// </summary>
        public Domino.NotesSession _lotesNotesSession;
        public Domino.NotesDatabase _localDatabase;
        public Domino.NotesDbDirectory dir;
        public string _lotusCientPassword;
        public string _lotusnotesserverName;
        /// <summary>
        /// One logger shared by every instance; each catch block in this class writes to it.
        /// </summary>
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("BulkNSFManager class");

        ArrayList arrMailBox = new ArrayList();
        /// <summary>
        /// Constructor
        /// </summary>
        public BulkNSFManager()
        {
            m_objNSFClass = null;
            m_objBulkExportToPST = null;
            m_objNsfToPstConversion = null;
            notesViewCollection = null;
            _lotusNotesServerSession = null;
            _serverDatabase = null;
            _lotesNotesSession = null;
            _localDatabase = null;
            dir = null;
            _lotusCientPassword = null;
            _lotusnotesserverName = null;
        }
        /// <summary>
        /// Leaves every listed field null, as the parameterless constructor does.
        /// </summary>
        public BulkNSFManager(BulkMigrationUsrCntrl p_objBulkMigUsrCntrl)
        {

            m_objNSFClass = null;
            m_objBulkExportToPST = null;
            m_objNsfToPstConversion = null;
            notesViewCollection = null;
            _lotusNotesServerSession = null;
            _serverDatabase = null;
            _lotesNotesSession = null;
            _localDatabase = null;
            dir = null;
            _lotusCientPassword = null;
            _lotusnotesserverName = null;
        }

        /// <summary>
        /// Function to read contents from a nsf file
        /// </summary>
        public BulkNSFClass ReadNsf(string mailbox)
        {
            try
            {
                // The same flag values are set by AssignVaueToFilter.
                ExportFilterOptions objExpFilter = new ExportFilterOptions();
                objExpFilter.CalendarSelected = true;
                objExpFilter.ContactSelected = true;
                objExpFilter.MailSelected = true;
                objExpFilter.ToDoSelected = true;
                objExpFilter.Email_DeletedItems = false;
                objExpFilter.Email_SentItems = false;
                objExpFilter.EmailDateFilter = false;
                objExpFilter.CalendarDateFilter = false;
                objExpFilter.ToDoDateFilter = false;
                m_objNSFClass = new BulkNSFClass(objExpFilter);
                m_objBulkExportToPST = new BulkExportToPST();
                // Each call replaces any earlier session, so later conversions use whichever
                // session the most recent ReadNsf stored.
                _lotesNotesSession = new Domino.NotesSessionClass();
                // The Domino session has to be initialized before PopulateDataTable can read
                // through it.
                _lotesNotesSession.Initialize(null);
                m_objNSFClass.PopulateDataTable(_lotesNotesSession, mailbox);
                return m_objNSFClass;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkNSFManager class : ReadNsf() :  On " + ex.StackTrace + ex.Message);
                // Any failure, including a failed session start, yields null, and the exception is
                // only logged, so callers must check the result before using it.
                return null;
            }
        }
        /// <summary>
        /// Takes its argument as Object, matching the ParameterizedThreadStart shape, and changes
        /// the caller's ExportFilterOptions in place.
        /// </summary>
        public void AssignVaueToFilter(Object threadData)
        {
            try
            {
                // A null argument passes the cast and then fails on the next assignment; an object
                // of another type fails the cast. Both are caught and logged, so the caller sees
                // no error.
                ExportFilterOptions objExpFilter = (ExportFilterOptions)threadData;
                objExpFilter.MailSelected = true;
                objExpFilter.CalendarSelected = true;
                objExpFilter.ContactSelected = true;
                objExpFilter.ToDoSelected = true;
                objExpFilter.Email_DeletedItems = false;
                objExpFilter.Email_SentItems = false;
                objExpFilter.EmailDateFilter = false;
                objExpFilter.CalendarDateFilter = false;
                objExpFilter.ToDoDateFilter = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkNSFManager class -> AssignVaueToFilter() :  On " + ex.StackTrace + ex.Message);
            }
        }
        /// <summary>
        /// Convert domino NSF to Outlook PST file
        /// </summary>
        public void ConvertToPST(string p_strSourceNsfPath, string nsfPassword, string p_strSavePstPath, ExportFilterOptions p_objExportFilter, StatusReport p_objStatusReport, string p_strLotusNotesVer, bool p_bIsUnicode, bool inlineImg)
        {
            try
            {
                // A new converter is built from the given filter on every call, so filter changes
                // between calls take effect.
                m_objNsfToPstConversion = new NsfToPstConversion(p_objExportFilter);
                m_objNsfToPstConversion.convertNsfToPst(_lotesNotesSession, p_strSourceNsfPath, p_strSavePstPath, p_objStatusReport, p_bIsUnicode, inlineImg);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkNSFManager class -> ConvertToPST() :  Stack Strace : " + ex.StackTrace + " Exception : " + ex.Message);
                // Unlike ReadNsf, the exception reaches the caller after it is logged.
                throw;
            }
        }

        /// <summary>
        /// Create mailbox for Microsoft Exchange Server 
        /// </summary>
        public string createUserInExchangeServer(ExchangeInfoClass p_objExchInfo, string p_strMailboxName)
        {
            String strMsg = null;
            try
            {
                CreateMailbox objCreateMail = new CreateMailbox();
                strMsg = objCreateMail.createActiveDirUser(p_objExchInfo, p_strMailboxName);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkNSFManager class  -> createUserInExchangeServer() : " + ex.Message);
            }
            // Null when createActiveDirUser threw; otherwise the message it returned.
            return strMsg;
        }
        /// <summary>
        /// Convert select nsf file to  exchange mailbox
        /// </summary>
        public void convertToExchangeServer(string p_strSourceNsfPath, ExportFilterOptions p_objExportFilter, StatusReport p_objStatusReport, string p_strMailboxName, string p_strLotusNotesVer, bool inlineImg, bool p_bIsDemoVersion)
        {
            try
            {
                NsfToExchangeConversion objNsfToExchange = new NsfToExchangeConversion(p_objExportFilter);
                objNsfToExchange.convertNsfToExchange(_lotesNotesSession, p_strSourceNsfPath, p_strMailboxName, p_objStatusReport, inlineImg, p_bIsDemoVersion);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkNSFManager class -> convertToExchangeServer() :  Stack Trace: " + ex.StackTrace + " Exception : " + ex.Message);
                throw;
            }
        }

    }
    /// <summary>
    /// Static class to store the message contants
    /// </summary>
    static class MessageClass
    {
        /// <summary>
        /// Writable statics, not constants: any code in the assembly can change them.
        /// </summary>
        public static string strAppTitle = "PrinoVex Mail Migration 2010 v3.1";
        public static string strAppVersion = "v3.1.0.0";
        public static string strAppName = "PrinoVex Mail Migration 2010";
        public static string strFolderName = "Mail M 2010";
        public static string CompanyName = "PrinoVex Software";

        internal static string strFileName = "";

        public static string strExchServerName;

        /// <summary>
        /// These shared UI references stay null until something assigns them.
        /// </summary>
        internal static MainForm objMailForm;

        internal static LogonUserControl objLogonUser;

        internal static DominoToExchangeMailboxList objDominoExch;
    }
}

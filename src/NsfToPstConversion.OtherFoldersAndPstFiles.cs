/*
 * Exports the folder views of the open Notes database to a PST archive and manages the archive
 * files themselves. getOtherFolderTable walks every visible folder, creates its destination
 * folder, gathers note ids in a first pass and reopens them in a second pass, sending mail to
 * addMailTableData and contacts to addContactTableData while calendar, task, journal and unknown
 * forms are only logged and counted. createNewPST, createPST and getNewPstName open the first
 * archive, and checkMergePSTFileSize opens a new one when the current file grows past
 * m_PstMaxSize, after which the destination folder is looked up again. State is shared through
 * fields: m_objRDOSession, m_objDestPstStore, m_objDestFolder, m_StrPstPath and m_StrPstName,
 * _FolderDoc and m_strNsfFolderPath. createPST must have run before any folder is created, because
 * createMailTypeFolders works on m_objDestPstStore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Redemption;
using Lotus = Domino;
using System.IO;
using log4net;
using PrinoVexInternalLib;
using System.Data;
using System.Collections;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


namespace PrinoVex.MailMigration
{
    internal partial class NsfToPstConversion
    {
        #region Function Declaration

        /// <summary>
        /// Defines the schema of CalendarTable; code that adds rows by position must follow this
        /// column order. The column "INetSendTo " includes a trailing space, so a lookup by name
        /// must include it too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCalendarTable()
        {
            try
            {
                // Each call builds a new table and replaces any earlier CalendarTable together
                // with its rows.
                CalendarTable = new DataTable();
                CalendarTable.Columns.Add("Parent_Id", typeof(Int32));
                CalendarTable.Columns.Add("Folder_Name", typeof(String));
                CalendarTable.Columns.Add("Folder_Path", typeof(String));

                CalendarTable.Columns.Add("AppointmentType", typeof(String));
                CalendarTable.Columns.Add("ApptUNID", typeof(String));
                CalendarTable.Columns.Add("Body", typeof(String));
                CalendarTable.Columns.Add("bodyFormat", typeof(String));
                CalendarTable.Columns.Add("CalenderDateTime", typeof(String));
                CalendarTable.Columns.Add("Categories", typeof(String));
                CalendarTable.Columns.Add("Chair", typeof(String));
                CalendarTable.Columns.Add("PublicAccess", typeof(String));
                CalendarTable.Columns.Add("BusyPriority", typeof(String));
                CalendarTable.Columns.Add("Subject", typeof(String));
                CalendarTable.Columns.Add("ConferenceCallInfo", typeof(String));
                CalendarTable.Columns.Add("dispAlarms", typeof(String));
                CalendarTable.Columns.Add("dispAlarmsRd", typeof(String));
                CalendarTable.Columns.Add("dispAppointmentType", typeof(String));
                CalendarTable.Columns.Add("DispDuration", typeof(String));
                CalendarTable.Columns.Add("dispDuration_1", typeof(String));
                CalendarTable.Columns.Add("dispRepeatAdjust", typeof(String));
                CalendarTable.Columns.Add("dispRepeatDateList", typeof(String));
                CalendarTable.Columns.Add("dispRepeateDates", typeof(String));
                CalendarTable.Columns.Add("dispRepeateText", typeof(String));
                CalendarTable.Columns.Add("dispRestrictAttendence", typeof(String));
                CalendarTable.Columns.Add("Encrypt", typeof(String));
                // Date columns are typed DateTime and RepeatFor and AlarmOffset Int32, so row
                // values must be of these types or DBNull; a value that cannot be converted makes
                // the row add throw.
                CalendarTable.Columns.Add("EndDate", typeof(DateTime));
                CalendarTable.Columns.Add("EndDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("EndTimeZone", typeof(String));
                CalendarTable.Columns.Add("EnterBlindCopyTo", typeof(String));
                CalendarTable.Columns.Add("EnterCopyTo", typeof(String));
                CalendarTable.Columns.Add("EnterSendTo", typeof(String));
                CalendarTable.Columns.Add("Form", typeof(String));
                CalendarTable.Columns.Add("From", typeof(String));
                CalendarTable.Columns.Add("Location", typeof(String));
                CalendarTable.Columns.Add("Notes", typeof(String));
                CalendarTable.Columns.Add("OnlineLocation", typeof(String));
                CalendarTable.Columns.Add("OnlineMeeting", typeof(String));
                CalendarTable.Columns.Add("OnlinePlace", typeof(String));
                CalendarTable.Columns.Add("Resources", typeof(String));
                CalendarTable.Columns.Add("ReturnReceipt", typeof(String));
                CalendarTable.Columns.Add("StartDate", typeof(DateTime));
                CalendarTable.Columns.Add("STARTDATETIME", typeof(DateTime));
                CalendarTable.Columns.Add("StartTime", typeof(DateTime));
                CalendarTable.Columns.Add("StartTimeZone", typeof(String));
                CalendarTable.Columns.Add("AltFYINames", typeof(String));
                CalendarTable.Columns.Add("AltOptionalNames", typeof(String));
                CalendarTable.Columns.Add("AltRequiredNames", typeof(String));
                CalendarTable.Columns.Add("UpdateSeq", typeof(String));
                CalendarTable.Columns.Add("BlindCopyTo", typeof(String));
                CalendarTable.Columns.Add("CopyTo", typeof(String));
                CalendarTable.Columns.Add("DeliveryReport", typeof(String));
                CalendarTable.Columns.Add("dispRepeateDateList", typeof(String));
                CalendarTable.Columns.Add("dispNum", typeof(String));
                CalendarTable.Columns.Add("EndTime", typeof(DateTime));
                CalendarTable.Columns.Add("INetBlindCopyTo", typeof(String));
                CalendarTable.Columns.Add("INetCopyTo", typeof(String));
                CalendarTable.Columns.Add("INetSendTo ", typeof(String));
                CalendarTable.Columns.Add("IsExternal", typeof(String));
                CalendarTable.Columns.Add("MeetingPassword", typeof(String));
                CalendarTable.Columns.Add("MeetingType", typeof(String));
                CalendarTable.Columns.Add("OrgRepeat", typeof(String));
                CalendarTable.Columns.Add("Presenters", typeof(String));
                CalendarTable.Columns.Add("RepeatAdjust", typeof(String));
                CalendarTable.Columns.Add("RepeatFor", typeof(Int32));
                CalendarTable.Columns.Add("RepeatForUnit", typeof(String));
                CalendarTable.Columns.Add("RepeatHow", typeof(String));
                CalendarTable.Columns.Add("RepeatInterval", typeof(String));
                CalendarTable.Columns.Add("Repeats", typeof(String));
                CalendarTable.Columns.Add("RepeatStartDate", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatUnit", typeof(String));
                CalendarTable.Columns.Add("RepeatUntil", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatWeekends", typeof(String));
                CalendarTable.Columns.Add("SendTo", typeof(String));
                CalendarTable.Columns.Add("Empty", typeof(String));
                CalendarTable.Columns.Add("Attachments", typeof(String));
                CalendarTable.Columns.Add("LastDate", typeof(DateTime));
                CalendarTable.Columns.Add("CalendarStartDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("CalendarEndDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatInstStartDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatInstEndDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("AlarmSet", typeof(String));
                CalendarTable.Columns.Add("AlarmOffset", typeof(Int32));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createCalendarTable() :  On " + ex.StackTrace + ex.Message);
            }
        }

        #region GetFolder Table

        /// <summary>
        /// p_arrExcludedFolders holds folder names in upper case; attachmentPath is passed on to
        /// addMailTableData for every mail document.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getOtherFolderTable(String attachmentPath, ArrayList p_arrExcludedFolders)
        {
            try
            {
                // The null case is only logged; the Views access on the next line then throws into
                // the outer catch and ends the method.
                if (_serverDatabase == null)
                {
                    m_objLogFile.Debug("[getOtherFolderTable]Server Database is null.");
                }
                object[] docColl = _serverDatabase.Views as object[];
                if (docColl == null)
                {
                    m_objLogFile.Debug("docColl is null.");
                }

                int iCnt = 0;
                string strFolderName = null;
                int iParentId = 0;
                String[] strArr = null;
                String strFolderNameDest = null;
                // Cleared so that log entries written before the first exported folder carry no
                // folder path.
                m_strNsfFolderPath = null;
                bool bIsFolderAdded = false;

                iCnt = iCnt + 1; //to avoid first entry

                Stopwatch oTimer = new Stopwatch();

                // Each view is released and followed by a forced collection at the end of the
                // iteration, so COM handles do not pile up across large mailboxes.
                foreach (object faXMLFoldersForthCurrNode in docColl)
                {
                    Lotus.NotesView _currView = null;
                    try
                    {
                        _currView = faXMLFoldersForthCurrNode as Lotus.NotesView;

                        // _currView.Name is read before the null check below, so a view that is
                        // not a NotesView throws here and is only logged by the per view catch.
                        m_objLogFile.Debug("View Name -> " + _currView.Name.ToString());

                        if (_currView != null && _currView.IsFolder)
                        {
                            bool bIsTempFolder = false;

                            // The "OtherFolder" setting is a comma separated list of view names
                            // matched case insensitively; matching views are skipped. Entries are
                            // not trimmed, so "Inbox, Drafts" will not match "Drafts" because of
                            // the leading space.
                            String StrFolders = ConfigurationManager.AppSettings["OtherFolder"];
                            if (StrFolders != "" && StrFolders != null)
                            {
                                String[] strOtherFolders = StrFolders.Split(',');

                                for (int iFolder = 0; iFolder < strOtherFolders.Length; iFolder++)
                                {
                                    if (strOtherFolders[iFolder].ToLower() == _currView.Name.ToLower())
                                    {
                                        bIsTempFolder = true;
                                        break;
                                    }
                                }
                            }

                            // Names beginning with "($" are the database's hidden system views and
                            // are never exported.
                            if (!_currView.Name.StartsWith("($") && bIsTempFolder == false)
                            {
                                // This is the full Notes path with backslashes; only
                                // strFolderNameDest holds the leaf name.
                                strFolderName = _currView.Name;


                                // Every migration log line and the folder report for this folder's
                                // documents use this path.
                                m_strNsfFolderPath = strFolderName;
                                // The per folder mail counter is reset here so each folder starts
                                // counting from zero.
                                m_iPstMailCnt = 0;

                                String strDval = "\\";
                                bIsFolderAdded = false;
                                if (strFolderName.Contains("\\"))
                                {
                                    try
                                    {
                                        int Dvalcount = 0;
                                        // The parent id is the number of backslashes in the folder
                                        // path, i.e. the nesting depth; "Projects\2019\Q1" gives 2
                                        // and the leaf name "Q1". A top level folder gets 0.
                                        for (int j = 0; j < strFolderName.Length; j++)
                                        {
                                            if (strDval.Equals(strFolderName[j].ToString()))
                                                Dvalcount += 1;
                                        }
                                        iParentId = Dvalcount;
                                        // The last segment is the leaf name used for the
                                        // destination folder and for the exclusion check.
                                        strArr = strFolderName.Split('\\');
                                        strFolderNameDest = strArr[strArr.Length - 1];
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                                        m_objLogFile.Debug("[Folder Path] : " + ex.Message);
                                        m_objLogFile.Debug("Stack Strace :: " + ex.StackTrace);
                                    }
                                }
                                else
                                {
                                    // A name without a backslash is a top level folder and is its
                                    // own leaf name.
                                    iParentId = 0;
                                    strFolderNameDest = strFolderName;
                                }

                                // Exclusion compares the upper cased leaf name, so the excluded
                                // folder list is expected to hold upper case names.
                                if (!p_arrExcludedFolders.Contains(strFolderNameDest.ToUpper()))
                                {
                                    // Besides an exact leaf match, any folder whose path holds an
                                    // excluded name as a whole segment is skipped, so excluding a
                                    // parent also excludes its subfolders.
                                    bool blnCheckChild = checkChildOfExcludeFolder(strFolderName, p_arrExcludedFolders);

                                    if (blnCheckChild == false)
                                    {
                                        // The destination folder is created before the empty-view
                                        // check, so a folder whose view has no documents still
                                        // appears in the archive.
                                        _FolderDoc = _currView.GetFirstDocument();
                                        //Folder Create
                                        createMailTypeFolders(iParentId, strFolderNameDest, strFolderName);

                                        bIsFolderAdded = true;

                                        if (_FolderDoc == null)
                                        {
                                        }
                                        else
                                        {

                                            oTimer.Start();
                                            Int32 iDocCount = 0;
                                            Int32 iCnt_1 = 0;
                                            ArrayList arrDocId = null;
                                            // AllEntries.Count is the upper bound for the walk; a
                                            // view with no entries gets no folder report.
                                            if (_currView.AllEntries.Count > 0)
                                            {
                                                iDocCount = _currView.AllEntries.Count;
                                                arrDocId = new ArrayList();
                                                try
                                                {
                                                    // Note ids are collected first and the documents are
                                                    // reopened afterwards by id, so the view walk is not
                                                    // disturbed while items are being processed and
                                                    // written.
                                                    while (iCnt_1 < iDocCount)
                                                    {
                                                        if (_FolderDoc != null)
                                                        {
                                                            // With the date filter on, DeliveredDate is used and
                                                            // PostedDate is the fallback; a document with
                                                            // neither keeps DateTime.MinValue and so falls
                                                            // outside any normal range and is left out.
                                                            if (m_ExportFilter.EmailDateFilter)
                                                            {
                                                                DateTime _Delivered = DateTime.MinValue;
                                                                if (!(((object[])_FolderDoc.GetItemValue("DeliveredDate"))[0]).Equals(System.DBNull.Value))
                                                                {
                                                                    if (!string.IsNullOrEmpty(((object[])_FolderDoc.GetItemValue("DeliveredDate"))[0].ToString()))
                                                                    {
                                                                        // A non-empty value that is not a DateTime makes
                                                                        // this cast throw, which lands in the catch below
                                                                        // and ends the first pass with the ids collected so
                                                                        // far.
                                                                        _Delivered = (DateTime)(((object[])_FolderDoc.GetItemValue("DeliveredDate"))[0]);
                                                                    }
                                                                    else
                                                                    {
                                                                        _Delivered = DateTime.MinValue;
                                                                    }
                                                                }

                                                                if (_Delivered == DateTime.MinValue)
                                                                {
                                                                    if (!(((object[])_FolderDoc.GetItemValue("PostedDate"))[0]).Equals(System.DBNull.Value))
                                                                    {
                                                                        if (!string.IsNullOrEmpty(((object[])_FolderDoc.GetItemValue("PostedDate"))[0].ToString()))
                                                                        {
                                                                            _Delivered = (DateTime)(((object[])_FolderDoc.GetItemValue("PostedDate"))[0]);
                                                                        }
                                                                        else
                                                                        {
                                                                            _Delivered = DateTime.MinValue;
                                                                        }
                                                                    }
                                                                }

                                                                // Only the date parts are compared, so both range
                                                                // ends are inclusive for the whole day; for example
                                                                // a range from 1 March to 31 March includes mail
                                                                // delivered at 23:59 on 31 March.
                                                                if (_Delivered.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && _Delivered.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                                                {
                                                                    // Only the note id is kept; the document itself is
                                                                    // released after the next one has been fetched.
                                                                    arrDocId.Add(_FolderDoc.NoteID);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                arrDocId.Add(_FolderDoc.NoteID);
                                                            }
                                                        }

                                                        Lotus.NotesDocument _prevDoc = _FolderDoc;
                                                        _FolderDoc = _currView.GetNextDocument(_FolderDoc);
                                                        iCnt_1++;
                                                        // The walk stops early when the view runs out of
                                                        // documents before AllEntries.Count is reached; the
                                                        // previous document is released only after the next
                                                        // one has been fetched from it.
                                                        Marshal.ReleaseComObject(_prevDoc);
                                                        if (_FolderDoc == null)
                                                            break;

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // After a failure the ids already collected are
                                                    // still processed by the second pass.
                                                    m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                                                    m_objLogFile.Error("NsfToPST Conversion -> getOtherFolder[Whileloop-NoteId]" + ex.Message);
                                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                                }

                                                // Whatever document the walk stopped on is released
                                                // here, so _FolderDoc is null before the second pass
                                                // reuses it.
                                                if (_FolderDoc != null)
                                                    Marshal.ReleaseComObject(_FolderDoc);
                                                _FolderDoc = null;

                                                try
                                                {
                                                    for (int j = 0; j < arrDocId.Count; j++)
                                                    {
                                                        try
                                                        {
                                                            // Documents are reopened by note id; one that no
                                                            // longer opens is skipped.
                                                            _FolderDoc = _serverDatabase.GetDocumentByID(arrDocId[j].ToString());
                                                            if (_FolderDoc == null)
                                                            {
                                                                m_iOtherContact++;
                                                            }
                                                            if (_FolderDoc != null)
                                                            {
                                                                // A form that is not a string gives null here, so
                                                                // the ToUpper calls below throw and the document is
                                                                // only logged by the per-document catch.
                                                                string strSForm = (((object[])_FolderDoc.GetItemValue("Form"))[0]) as string;
                                                                // These form names, or an empty form, are treated as
                                                                // mail. The check is case insensitive except for the
                                                                // empty string; the other branches below compare the
                                                                // form name case sensitively.
                                                                if (strSForm == "" || strSForm.ToUpper() == "MEMO" || strSForm.ToUpper() == "REPLY" || strSForm.ToUpper() == "RETURN RECEIPT" || strSForm.ToUpper() == "TRACE REPORT" || strSForm.ToUpper() == "NONDELIVERY REPORT" || strSForm.ToUpper() == "PERSONAL STATIONERY")
                                                                {

                                                                    // With mail not selected, mail documents are neither
                                                                    // exported nor written to the migration log.
                                                                    if (m_ExportFilter.MailSelected)
                                                                    {
                                                                        // The mail folder is re-selected for each item
                                                                        // because checkMergePSTFileSize may have switched to
                                                                        // a new archive file and reset m_objDestFolder.
                                                                        createMailTypeFolders(iParentId, strFolderNameDest, strFolderName);
                                                                        // The size check runs before every mail item, so a
                                                                        // rollover happens at most one item after the limit
                                                                        // is passed.
                                                                        checkMergePSTFileSize(iParentId, strFolderNameDest, strFolderName, rdoDefaultFolders.olFolderInbox, true, 0);
                                                                        // addMailTableData releases _FolderDoc in its own
                                                                        // finally block before this loop reaches its release
                                                                        // call.
                                                                        addMailTableData(attachmentPath, _FolderDoc, iParentId, strFolderNameDest, strFolderName, m_notesReader);
                                                                    }
                                                                }
                                                                else if (strSForm == "Appointment" || strSForm == "Notice")
                                                                {
                                                                    #region "Calendar"
                                                                    // Calendar entries are only logged and counted here,
                                                                    // not copied into the archive.
                                                                    string strSubject = (((object[])_FolderDoc.GetItemValue("Subject"))[0]) as string;
                                                                    string strFrom = (((object[])_FolderDoc.GetItemValue("From"))[0]) as string;
                                                                    DateTime strSTARTDATETIME = DateTime.MinValue;
                                                                    DateTime _delivered = DateTime.MinValue;

                                                                    if (!(((object[])_FolderDoc.GetItemValue("STARTDATETIME"))[0]).Equals(System.DBNull.Value))
                                                                    {
                                                                        if (!string.IsNullOrEmpty(((object[])_FolderDoc.GetItemValue("STARTDATETIME"))[0].ToString()))
                                                                        {
                                                                            strSTARTDATETIME = (DateTime)(((object[])_FolderDoc.GetItemValue("STARTDATETIME"))[0]);
                                                                        }
                                                                        else
                                                                        {
                                                                            strSTARTDATETIME = DateTime.MinValue;
                                                                        }
                                                                    }

                                                                    // When DeliveredDate is present it overrides the
                                                                    // start date as the date written to the log.
                                                                    if (!(((object[])_FolderDoc.GetItemValue("DeliveredDate"))[0]).Equals(System.DBNull.Value))
                                                                    {
                                                                        if (!string.IsNullOrEmpty(((object[])_FolderDoc.GetItemValue("DeliveredDate"))[0].ToString()))
                                                                        {
                                                                            strSTARTDATETIME = (DateTime)(((object[])_FolderDoc.GetItemValue("DeliveredDate"))[0]);
                                                                        }
                                                                        else
                                                                        {
                                                                            strSTARTDATETIME = DateTime.MinValue;
                                                                        }
                                                                    }

                                                                    // _delivered is still DateTime.MinValue at this
                                                                    // point, so it always takes strSTARTDATETIME:
                                                                    // DeliveredDate when present, otherwise
                                                                    // STARTDATETIME, otherwise DateTime.MinValue.
                                                                    if (_delivered == DateTime.MinValue)
                                                                    {
                                                                        _delivered = strSTARTDATETIME;
                                                                    }

                                                                    m_objLogFile.Debug("");
                                                                    m_objLogFile.Debug("[getOtherFolderTable]-> CalenderEntryFound");

                                                                    updateMigrationLogFile(m_strNsfFolderPath, strSubject, strFrom, _delivered.ToString(), "CalenderEntryFound", _FolderDoc.NoteID.ToString());
                                                                    // Each calendar document found in a mail folder is
                                                                    // counted here and written nowhere else.
                                                                    m_iOtherCalender++;

                                                                    #endregion
                                                                }
                                                                else if (strSForm == "Task")
                                                                {

                                                                    m_objLogFile.Debug("");
                                                                    m_objLogFile.Debug("[getOtherFolderTable]-> TODOEntryFound");

                                                                    String strSubject = "";
                                                                    string strFrom = "";
                                                                    DateTime _Delivered = DateTime.MinValue;

                                                                    strSubject = (((object[])_FolderDoc.GetItemValue("Subject"))[0]) as string;
                                                                    strFrom = (((object[])_FolderDoc.GetItemValue("From"))[0]) as string;

                                                                    // Task entries are only logged and counted; the
                                                                    // logged date is the start date, or
                                                                    // DateTime.MinValue when it is missing.
                                                                    if (!(((object[])_FolderDoc.GetItemValue("STARTDATETIME"))[0]).Equals(System.DBNull.Value))
                                                                    {
                                                                        if (!string.IsNullOrEmpty(((object[])_FolderDoc.GetItemValue("STARTDATETIME"))[0].ToString()))
                                                                        {
                                                                            // The logged date stays DateTime.MinValue when
                                                                            // STARTDATETIME is empty.
                                                                            _Delivered = (DateTime)(((object[])_FolderDoc.GetItemValue("STARTDATETIME"))[0]);
                                                                        }
                                                                        else if (((object[])_FolderDoc.GetItemValue("STARTDATETIME"))[0].ToString() == null)
                                                                        {
                                                                            _Delivered = DateTime.MinValue;
                                                                        }
                                                                        else
                                                                        {
                                                                            _Delivered = DateTime.MinValue;
                                                                        }
                                                                    }

                                                                    updateMigrationLogFile(m_strNsfFolderPath, strSubject, strFrom, _Delivered.ToString(), "TODOEntryFound", _FolderDoc.NoteID.ToString());
                                                                    m_iOtherTask++;
                                                                }
                                                                else if (strSForm == "Person")
                                                                {
                                                                    // Name and internet address are read only to write
                                                                    // the migration log line after the contact is added.
                                                                    string strName = (((object[])_FolderDoc.GetItemValue("FullName"))[0]) as string;
                                                                    string strEmaID = (((object[])_FolderDoc.GetItemValue("InternetAddress"))[0]) as string;

                                                                    // The "Contact" setting names the parent folder for
                                                                    // contacts, with "Contacts" used when it is empty or
                                                                    // absent; each source view gets its own subfolder
                                                                    // under it.
                                                                    String _strContactParentFolder = ConfigurationManager.AppSettings.Get("Contact");
                                                                    if (_strContactParentFolder == "" || _strContactParentFolder == null)
                                                                    {
                                                                        _strContactParentFolder = "Contacts";
                                                                    }

                                                                    // With no Contact setting and a view named
                                                                    // "Friends", the folder path is "Contacts\Friends".
                                                                    string _strContactFolPath = _strContactParentFolder + "\\" + _currView.Name;
                                                                    createContactTypeFolders(iParentId, _strContactParentFolder + "\\" + _currView.Name, _strContactFolPath);
                                                                    addContactTableData(_FolderDoc);
                                                                    m_iOtherContact++;
                                                                    // Contacts are logged with an empty date column.
                                                                    updateMigrationLogFile(m_strNsfFolderPath, strName, strEmaID, "", "ContactEntryFound", _FolderDoc.NoteID.ToString());
                                                                }
                                                                else if (strSForm == "Journal")
                                                                {
                                                                    m_objLogFile.Debug("");
                                                                    m_objLogFile.Debug("[getOtherFolderTable]-> JournalEntryFound");
                                                                    // The journal counter is raised before its items are
                                                                    // read, so it counts a journal even when a read
                                                                    // below fails.
                                                                    m_iOtherJournal++;



                                                                    string strSubject = (((object[])_FolderDoc.GetItemValue("Subject"))[0]) as string;

                                                                    DateTime _Delivered = DateTime.MinValue;

                                                                    // Journal entries are logged with their DiaryDate,
                                                                    // or DateTime.MinValue when it is missing.
                                                                    if (!(((object[])_FolderDoc.GetItemValue("DiaryDate"))[0]).Equals(System.DBNull.Value))
                                                                    {
                                                                        if (!string.IsNullOrEmpty(((object[])_FolderDoc.GetItemValue("DiaryDate"))[0].ToString()))
                                                                        {
                                                                            _Delivered = (DateTime)(((object[])_FolderDoc.GetItemValue("DiaryDate"))[0]);
                                                                        }
                                                                        else if (((object[])_FolderDoc.GetItemValue("DiaryDate"))[0].ToString() == null)
                                                                        {
                                                                            _Delivered = DateTime.MinValue;
                                                                        }
                                                                        else
                                                                        {
                                                                            _Delivered = DateTime.MinValue;
                                                                        }
                                                                    }

                                                                    updateMigrationLogFile(m_strNsfFolderPath, strSubject, "", _Delivered.ToString(), "JournalEntryFound", _FolderDoc.NoteID.ToString());
                                                                }
                                                                else
                                                                {
                                                                    // For unknown forms any failure to read Subject or
                                                                    // From is ignored, and the log line records
                                                                    // "Property Unavailable" in place of a date.
                                                                    String _strSubject = "";
                                                                    String _strFrom = "";

                                                                    try
                                                                    {
                                                                        _strSubject = (((object[])_FolderDoc.GetItemValue("Subject"))[0]) as string;
                                                                        _strFrom = (((object[])_FolderDoc.GetItemValue("From"))[0]) as string;
                                                                    }
                                                                    catch (Exception)
                                                                    {

                                                                    }

                                                                    m_objLogFile.Debug("");
                                                                    m_objLogFile.Debug("[getOtherFolderTable]-> SForm[Unknown] : " + strSForm);
                                                                    m_objLogFile.Debug("-> Subject : " + _strSubject);

                                                                    updateMigrationLogFile(m_strNsfFolderPath, _strSubject, _strFrom, "Property Unavailable", "SForm[Unknown] : " + strSForm, _FolderDoc.NoteID.ToString());
                                                                }

                                                                // Each reopened document is released before the next
                                                                // id is opened, so at most one is held at a time.
                                                                if (_FolderDoc != null)
                                                                    Marshal.ReleaseComObject(_FolderDoc);
                                                                _FolderDoc = null;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            // A document that fails is logged with its id and
                                                            // skipped, so one bad item does not end the folder.
                                                            m_objLogFile.Error("NSF Name : " + m_strNSFName + " Folder Path : " + m_strNsfFolderPath + " DocID : " + arrDocId[j].ToString());
                                                        }

                                                    }


                                                    oTimer.Stop();

                                                }
                                                catch (Exception ex)
                                                {
                                                    m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                                                    m_objLogFile.Error("NsfToExchange Conversion -> getOtherFolder[ForLoop-GetDocId]" + ex.Message);
                                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                                }

                                                // The folder report holds both the total entry count
                                                // of the view and the number of ids that passed the
                                                // date filter.
                                                addFolderReport(m_strNsfFolderPath, _currView.AllEntries.Count.ToString(), arrDocId.Count.ToString());

                                                // The id list is dropped once the folder report is
                                                // written.
                                                arrDocId = null;
                                            }

                                        }
                                    }

                                }
                            }

                            // This cleanup sits inside the IsFolder check, so it runs only for
                            // folder views.
                            if (_FolderDoc != null)
                                Marshal.ReleaseComObject(_FolderDoc);
                            _FolderDoc = null;

                            if (_currView != null)
                            {
                                Marshal.ReleaseComObject(_currView);
                                // The loop variable refers to the same object as _currView, so
                                // both references are released here.
                                Marshal.ReleaseComObject(faXMLFoldersForthCurrNode);
                            }
                            _currView = null;
                            GC.Collect();

                        }
                    }
                    catch (Exception ex)
                    {
                        // An error in one view is logged and the walk moves on to the next view.
                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                        m_objLogFile.Error("[For Loop]" + ex.Message);
                        m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                    }


                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                m_objLogFile.Error("NsfToPstConversion -> getOtherFolderTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Wraps the upper-cased path in backslashes and looks for "\NAME\" segments:
        /// "Projects\Old\Q1" with "OLD" gives "\PROJECTS\OLD\Q1\" and matches, while "OLDER" would
        /// not. The excluded names are not upper-cased, so they must already be in upper case to
        /// match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool checkChildOfExcludeFolder(string p_strFolderPath, ArrayList p_arrExcludedFolders)
        {
            bool blnReturn = false;

            try
            {
                foreach (string strFoldToExlude in p_arrExcludedFolders)
                {
                    if (("\\" + p_strFolderPath.ToUpper() + "\\").Contains("\\" + strFoldToExlude + "\\"))
                    {
                        blnReturn = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as an entry that is not a string, is logged and the value
                // found so far is returned.
                m_objLogFile.Error("NsfToPstConversion class -> checkChildOfExcludeFolder() : " + ex.Message + "Stack Strace : " + ex.StackTrace);
            }

            return blnReturn;
        }
        /// <summary>
        /// defaultItemType picks the kind of folder to rebuild after a rollover (1 calendar, 2
        /// contact, 3 task, 4 journal, any other value mail); getOtherFolderTable passes true and
        /// 0, so the mail folder is rebuilt at the same path in the new file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkMergePSTFileSize(int f_iParentId, string f_strFolderName, string f_strFolderPath, rdoDefaultFolders rdoFolderType, bool isOtherFolder, int defaultItemType)
        {
            try
            {
                if (File.Exists(m_StrPstPath))
                {
                    FileInfo fileinfo = new FileInfo(m_StrPstPath);
                    // Integer division truncates, so a file of 5,000,000 bytes counts as 4 MB
                    // (5,000,000 / 1024 = 4882, then 4882 / 1024 = 4).
                    Int64 fileSizeinMb = (fileinfo.Length / 1024 / 1024);

                    // The check is strictly greater than, so a file exactly at m_PstMaxSize
                    // megabytes keeps receiving items; the switch happens on the first call after
                    // it has grown past the limit.
                    if (fileSizeinMb > m_PstMaxSize)
                    {
                        try
                        {
                            // A failure while logging off is ignored, so the rollover goes ahead
                            // with a new session.
                            if (m_objRDOSession.LoggedOn)
                                m_objRDOSession.Logoff();
                        }
                        catch
                        {
                        }
                        // A fresh session is created before createPST, because createPST logs the
                        // new archive into m_objRDOSession and the old session has just been
                        // logged off.
                        m_objRDOSession = new RDOSessionClass();
                        // The base name gets the "_20GB" suffix and getNewPstName then appends
                        // "(n)", so successive rollovers of a store named "Mail" give
                        // "Mail_20GB(1)", "Mail_20GB(2)" and so on, skipping any name already on
                        // disk.
                        string NextPstName = getNewPstName(m_strDestFoldPath, m_StrPstName + "_20GB");
                        // getNewPstName returns a bare name, which is turned into a full .pst path
                        // in the destination folder here.
                        NextPstName = Path.Combine(m_strDestFoldPath, NextPstName + ".pst");
                        // createPST replaces m_StrPstPath and m_StrPstName, so later size checks
                        // measure the new file and the next rollover builds its name from the new
                        // name.
                        createPST(m_IsUnicode, m_strNSFName, NextPstName);

                        // The old destination folder belongs to the previous store and must not be
                        // written to once the new store is open, so it is cleared before being
                        // looked up again.
                        m_objDestFolder = null;
                        // For a default folder the store's folder of rdoFolderType is used; for
                        // other folders, or when that lookup gives null, the folder is rebuilt
                        // through defaultItemType.
                        if (!isOtherFolder)
                            m_objDestFolder = m_objDestPstStore.GetDefaultFolder(rdoFolderType);
                        if (m_objDestFolder == null)
                        {
                            switch (defaultItemType)
                            {
                                //Calendar
                                case 1:
                                    createCalenderTypeFolders(f_iParentId, f_strFolderName, f_strFolderPath);
                                    break;
                                //Contact
                                case 2:
                                    createContactTypeFolders(f_iParentId, f_strFolderName, f_strFolderPath);
                                    break;
                                //Task
                                case 3:
                                    createTaskTypeFolders(f_iParentId, f_strFolderName, f_strFolderPath);
                                    break;
                                //Journal
                                case 4:
                                    createJournalTypeFolders(f_iParentId, f_strFolderName, f_strFolderPath);
                                    break;
                                //MailBox
                                default:
                                    createMailTypeFolders(f_iParentId, f_strFolderName, f_strFolderPath);
                                    break;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> checkMergePSTFileSize() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Builds the first archive name from the NSF file name by removing every ".nsf" case
        /// sensitively, so "user.nsf" gives "user.pst" and, when that file exists, "user(1).pst";
        /// "USER.NSF" would keep its extension inside the name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createNewPST(string p_strDestPstPath, string p_strNSFName, bool p_bIsUnicode)
        {
            try
            {
                string strDirName = null;
                strDirName = Path.GetFileName(p_strNSFName);
                string strPstName = strDirName.Replace(".nsf", "");
                string strDestPstPath = Path.Combine(p_strDestPstPath, strPstName + ".pst");
                if (File.Exists(strDestPstPath))
                {
                    strPstName = getNewPstName(p_strDestPstPath, strPstName);
                    strDestPstPath = Path.Combine(p_strDestPstPath, strPstName + ".pst");
                }
                createPST(p_bIsUnicode, strPstName, strDestPstPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createNewPST():  On " + ex.StackTrace + ex.Message);
            }

        }

        /// <summary>
        /// m_StrPstPath and m_StrPstName are set before logon, so they change even when both logon
        /// attempts fail. When LogonPstStore throws, the fallback logs onto a profile and adds the
        /// file as a Unicode store whatever p_bIsUnicode asked for, and m_CurrentPstName is not
        /// updated on that path. If the fallback also throws, m_objDestPstStore keeps its earlier
        /// value and the error is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createPST(bool p_bIsUnicode, string f_strPstName, string f_strPstPath)
        {
            try
            {
                // The starting value 1 is replaced in both branches below.
                int m_PstMode = 1;
                if (p_bIsUnicode == false)
                {
                    m_PstMode = (int)rdoStoreType.olStoreANSI;
                }
                else
                {
                    m_PstMode = (int)rdoStoreType.olStoreUnicode;
                }

                m_StrPstPath = f_strPstPath;
                m_StrPstName = f_strPstName;

                try
                {
                    // The first attempt logs the session straight into the archive file in the
                    // requested ANSI or Unicode format.
                    m_objDestPstStore = m_objRDOSession.LogonPstStore(f_strPstPath, m_PstMode, f_strPstName, null, null);
                    m_CurrentPstName = f_strPstPath;
                }
                catch
                {
                    m_objRDOSession.Logon(null, null, null, null, null, null);
                    m_objDestPstStore = m_objRDOSession.Stores.AddPSTStore(f_strPstPath, (Int32)rdoStoreType.olStoreUnicode, "");
                }

                // Makes sure the store has its standard folder tree before any folder is created
                // in it.
                m_objDestPstStore.ValidateIPMTree();
            }

            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createPST():  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Tries "name(1)" up to "name(99)" and returns the first whose .pst file is absent in
        /// p_strDestPath. If all 99 exist, the loop ends with the "(99)" name, which is already on
        /// disk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getNewPstName(string p_strDestPath, string p_strPstName)
        {
            string strNewName = null;
            try
            {
                for (int i = 1; i < 100; i++)
                {
                    strNewName = null;
                    strNewName = p_strPstName + "(" + i + ")";
                    if (!File.Exists(Path.Combine(p_strDestPath, strNewName + ".pst")))
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getNewPstName():  On " + ex.StackTrace + ex.Message);
            }
            return strNewName;
        }

        /// <summary>
        /// Sets m_objDestFolder, which later item creation writes into. A leaf named exactly
        /// "Trash" becomes "Deleted Items". For nested paths every "Trash" substring is replaced,
        /// so "Trash\Old" gives "Deleted Items\Old" and "MyTrash\X" gives "MyDeleted Items\X". A
        /// top level folder is looked up or created under the store root. A nested folder passes
        /// its whole path to createFolders. A negative p_iParentId leaves m_objDestFolder null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMailTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                string strFolderName = p_strFolderName;

                if (strFolderName == "Trash")
                {
                    strFolderName = "Deleted Items";
                }

                // The destination folder is cleared first so a folder from an earlier call is
                // never reused by mistake.
                m_objDestFolder = null;
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strFolderName, (int)rdoDefaultFolders.olFolderInbox);
                        // If the helper finds or creates nothing at the top level, the folder is
                        // added directly under the root of the store.
                        if (m_objDestFolder == null)
                        {
                            m_objDestFolder = m_objDestPstStore.IPMRootFolder.Folders.Add(strFolderName, (int)rdoDefaultFolders.olFolderInbox);
                        }
                    }
                    else if (p_iParentId > 0)
                    {
                        string strParentPath = null;
                        // m_objParentFolder is cleared here and not set again in this method.
                        m_objParentFolder = null;
                        strParentPath = p_strFolderPath;
                        if (strParentPath.Contains("Trash"))
                        {
                            strParentPath = strParentPath.Replace("Trash", "Deleted Items");
                        }

                        m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strParentPath, (int)rdoDefaultFolders.olFolderInbox);
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createMailTypeFolders() :  On " + ex.StackTrace + ex.Message);
            }
        }


        #endregion

        #endregion
    }
}

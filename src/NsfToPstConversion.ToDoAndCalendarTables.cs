/*
 * Builds empty DataTable layouts for contacts and tasks, and walks the groupware database's task,
 * schedule and meeting views to copy their entries into the archive folders. Each view method
 * works in two passes. It first walks the view once and keeps only the NoteID of each entry that
 * passes the optional date filter in m_ExportFilter. It then reopens every kept document with
 * GetDocumentByID and hands it to an add method. The view and document fields _ToDoView, _DocToDo,
 * _CalendarView and _DocCalendar are shared between the methods, and each method releases and
 * nulls them before returning, so the methods must run one after another and never interleave.
 * Failures are logged to m_objLogFile and swallowed, so a caller sees partial work rather than an
 * exception.
 */
using System;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Configuration;
using System.Collections;
using System.Diagnostics;
using Microsoft.Win32;
using System.Data;
using Redemption;
using Domino;
using System.Management.Automation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using log4net;

namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        /// <summary>
        /// Function to create Contact Table structure which is needed for MAPI Item creation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createContactTable()
        {
            // Any exception is only logged. For example, a repeated column name throws
            // DuplicateNameException and leaves ContactTable holding just the columns added before
            // it.
            try
            {
                // Each call replaces ContactTable with a new table, so rows and columns from an
                // earlier call are dropped. Renaming a column here changes the name every reader
                // or writer of this table has to use.
                ContactTable = new DataTable();
                // Parent_Id is the only integer column. Folder_Name comes next, ahead of the
                // contact fields.
                ContactTable.Columns.Add("Parent_Id", typeof(int));
                ContactTable.Columns.Add("Folder_Name", typeof(string));
                ContactTable.Columns.Add("ADMD", typeof(String));
                ContactTable.Columns.Add("AltFullName", typeof(String));
                ContactTable.Columns.Add("AltFullNameLanguage", typeof(String));
                ContactTable.Columns.Add("AltFullNameLanguageDisplay_1", typeof(String));
                ContactTable.Columns.Add("AltFullNameSort", typeof(String));
                // Anniversary and Birthday are the only DateTime columns, so a value stored in
                // them must convert to DateTime or the DataRow assignment throws. Every other
                // contact field is held as text.
                ContactTable.Columns.Add("Anniversary", typeof(DateTime));
                ContactTable.Columns.Add("AreaCodeFromLoc", typeof(String));
                ContactTable.Columns.Add("Assistant", typeof(String));
                ContactTable.Columns.Add("Birthday", typeof(DateTime));
                ContactTable.Columns.Add("Blogsite", typeof(String));
                ContactTable.Columns.Add("Briefcase", typeof(String));
                ContactTable.Columns.Add("BusinessAddress", typeof(String));
                ContactTable.Columns.Add("C", typeof(String));
                ContactTable.Columns.Add("Categories", typeof(String));
                ContactTable.Columns.Add("CellPhoneNumber", typeof(String));
                ContactTable.Columns.Add("Certificate", typeof(String));
                ContactTable.Columns.Add("Children", typeof(String));
                ContactTable.Columns.Add("City", typeof(String));
                ContactTable.Columns.Add("Comment", typeof(String));
                ContactTable.Columns.Add("CompanyName", typeof(String));
                ContactTable.Columns.Add("Country", typeof(String));
                ContactTable.Columns.Add("Department", typeof(String));
                ContactTable.Columns.Add("DocumentAccess", typeof(String));
                ContactTable.Columns.Add("dspAltName", typeof(String));
                ContactTable.Columns.Add("dspAnniversary", typeof(String));
                ContactTable.Columns.Add("dspAssistant", typeof(String));
                ContactTable.Columns.Add("dspBirthday", typeof(String));
                ContactTable.Columns.Add("dspBlogsite", typeof(String));
                ContactTable.Columns.Add("dspCategories", typeof(String));
                ContactTable.Columns.Add("dspCertificate", typeof(String));
                ContactTable.Columns.Add("dspChildren", typeof(String));
                ContactTable.Columns.Add("dspCompany", typeof(String));
                ContactTable.Columns.Add("dspCustom1", typeof(String));
                ContactTable.Columns.Add("dspCustom2", typeof(String));
                ContactTable.Columns.Add("dspCustom3", typeof(String));
                ContactTable.Columns.Add("dspDefaultPhone10", typeof(String));
                ContactTable.Columns.Add("dspDefaultPhone2", typeof(String));
                ContactTable.Columns.Add("dspDefaultPhone3", typeof(String));
                ContactTable.Columns.Add("dspDefaultPhone4", typeof(String));
                ContactTable.Columns.Add("dspDefaultPhone5", typeof(String));
                ContactTable.Columns.Add("dspDefaultPhone6", typeof(String));
                ContactTable.Columns.Add("dspDefaultPhone7", typeof(String));
                ContactTable.Columns.Add("dspDefaultPhone8", typeof(String));
                ContactTable.Columns.Add("dspDefaultPhone9", typeof(String));
                ContactTable.Columns.Add("dspDepartment", typeof(String));
                ContactTable.Columns.Add("dspEmail1", typeof(String));
                ContactTable.Columns.Add("dspEmail2", typeof(String));
                ContactTable.Columns.Add("dspEmail3", typeof(String));
                ContactTable.Columns.Add("dspEmail4", typeof(String));
                ContactTable.Columns.Add("dspEmail5", typeof(String));
                ContactTable.Columns.Add("dspFullName", typeof(String));
                ContactTable.Columns.Add("dspFullNameAdv", typeof(String));
                ContactTable.Columns.Add("DisplyJobTitle", typeof(String));
                ContactTable.Columns.Add("dspLocation", typeof(String));
                ContactTable.Columns.Add("dspMailDomain", typeof(String));
                ContactTable.Columns.Add("dspManager", typeof(String));
                ContactTable.Columns.Add("dspNameDisplayPref", typeof(String));
                ContactTable.Columns.Add("dspOfficePhone", typeof(String));
                ContactTable.Columns.Add("dspPublicKey", typeof(String));
                ContactTable.Columns.Add("dspSametimeLogin", typeof(String));
                ContactTable.Columns.Add("dspShortName", typeof(String));
                ContactTable.Columns.Add("dspSpouse", typeof(String));
                ContactTable.Columns.Add("dspUserCert", typeof(String));
                ContactTable.Columns.Add("dspWebSite", typeof(String));
                ContactTable.Columns.Add("dspX509", typeof(String));
                ContactTable.Columns.Add("email_1", typeof(String));
                ContactTable.Columns.Add("email_5", typeof(String));
                ContactTable.Columns.Add("FirstName", typeof(String));
                ContactTable.Columns.Add("Form", typeof(String));
                ContactTable.Columns.Add("FullName", typeof(String));
                ContactTable.Columns.Add("FullNameInput", typeof(String));
                ContactTable.Columns.Add("HomeAddress", typeof(String));
                ContactTable.Columns.Add("HomeFaxPhoneNumber", typeof(String));
                ContactTable.Columns.Add("InternetAddress", typeof(String));
                ContactTable.Columns.Add("InternetAddress1", typeof(String));
                ContactTable.Columns.Add("JobTitle", typeof(String));
                ContactTable.Columns.Add("LastName", typeof(String));
                ContactTable.Columns.Add("Location", typeof(String));
                ContactTable.Columns.Add("Logo", typeof(String));
                ContactTable.Columns.Add("MailAddress", typeof(String));
                ContactTable.Columns.Add("MailDomain", typeof(String));
                ContactTable.Columns.Add("MailSystem", typeof(String));
                ContactTable.Columns.Add("Manager", typeof(String));
                ContactTable.Columns.Add("MiddleInitial", typeof(String));
                ContactTable.Columns.Add("miscPhone1", typeof(String));
                ContactTable.Columns.Add("miscPhone2", typeof(String));
                ContactTable.Columns.Add("miscPhone3", typeof(String));
                ContactTable.Columns.Add("NameDisplayPref", typeof(String));
                ContactTable.Columns.Add("NameHelperInput", typeof(String));
                ContactTable.Columns.Add("O", typeof(String));
                ContactTable.Columns.Add("OfficeCity", typeof(String));
                ContactTable.Columns.Add("OfficeCountry", typeof(String));
                ContactTable.Columns.Add("OfficeFAXPhoneNumber", typeof(String));
                ContactTable.Columns.Add("OfficePhoneNumber", typeof(String));
                ContactTable.Columns.Add("OfficeState", typeof(String));
                ContactTable.Columns.Add("OfficeStreetAddress", typeof(String));
                ContactTable.Columns.Add("OfficeZip", typeof(String));
                ContactTable.Columns.Add("OtherCity", typeof(String));
                ContactTable.Columns.Add("OtherCountry", typeof(String));
                ContactTable.Columns.Add("OtherState", typeof(String));
                ContactTable.Columns.Add("OtherStreetAddress", typeof(String));
                ContactTable.Columns.Add("OtherZip", typeof(String));
                ContactTable.Columns.Add("PersPager", typeof(String));
                ContactTable.Columns.Add("PhoneNumber", typeof(String));
                ContactTable.Columns.Add("PhoneNumber_10", typeof(String));
                ContactTable.Columns.Add("PhoneNumber_6", typeof(String));
                ContactTable.Columns.Add("PhoneNumber_8", typeof(String));
                ContactTable.Columns.Add("PhoneNumber_9", typeof(String));
                ContactTable.Columns.Add("Photo", typeof(String));
                ContactTable.Columns.Add("PhotoURL", typeof(String));
                ContactTable.Columns.Add("primaryAddress", typeof(String));
                ContactTable.Columns.Add("primaryPhoneNumber", typeof(String));
                ContactTable.Columns.Add("PrimaryPick", typeof(String));
                ContactTable.Columns.Add("PRMD", typeof(String));
                ContactTable.Columns.Add("PublicKey", typeof(String));
                ContactTable.Columns.Add("SametimeLogin", typeof(String));
                ContactTable.Columns.Add("SavedUpdate", typeof(String));
                ContactTable.Columns.Add("setField", typeof(String));
                ContactTable.Columns.Add("ShimmerFields", typeof(String));
                ContactTable.Columns.Add("ShortName", typeof(String));
                ContactTable.Columns.Add("Spouse", typeof(String));
                ContactTable.Columns.Add("State", typeof(String));
                ContactTable.Columns.Add("StreetAddress", typeof(String));
                ContactTable.Columns.Add("Suffix", typeof(String));
                ContactTable.Columns.Add("Title", typeof(String));
                ContactTable.Columns.Add("Type", typeof(String));
                ContactTable.Columns.Add("UnmappedData", typeof(String));
                ContactTable.Columns.Add("userCertificateDisplay", typeof(String));
                ContactTable.Columns.Add("Website", typeof(String));
                ContactTable.Columns.Add("X121", typeof(String));
                ContactTable.Columns.Add("X509Issuers", typeof(String));
                ContactTable.Columns.Add("Zip", typeof(String));
                ContactTable.Columns.Add("phone_1", typeof(String));
                ContactTable.Columns.Add("phone_2", typeof(String));
                ContactTable.Columns.Add("phone_3", typeof(String));
                ContactTable.Columns.Add("phone_4", typeof(String));
                ContactTable.Columns.Add("phone_5", typeof(String));
                ContactTable.Columns.Add("phone_6a", typeof(String));
                ContactTable.Columns.Add("phone_7", typeof(String));
                ContactTable.Columns.Add("phone_8", typeof(String));
                ContactTable.Columns.Add("phone_9", typeof(String));
                ContactTable.Columns.Add("phone_10", typeof(String));
                ContactTable.Columns.Add("Empty", typeof(String));
                ContactTable.Columns.Add("OfficePhoneNumber2", typeof(String));
                ContactTable.Columns.Add("HomePhoneNumber2", typeof(String));
                ContactTable.Columns.Add("dspPager", typeof(String));
                ContactTable.Columns.Add("ContactImage", typeof(String));
                ContactTable.Columns.Add("dspFax", typeof(String));
                ContactTable.Columns.Add("dspPhone", typeof(String));
                ContactTable.Columns.Add("dspCellPhone", typeof(String));
                ContactTable.Columns.Add("MiscLabel1", typeof(String));
                ContactTable.Columns.Add("MiscLabel2", typeof(String));
                ContactTable.Columns.Add("MiscLabel3", typeof(String));
                ContactTable.Columns.Add("AttachmentString", typeof(String));
                ContactTable.Columns.Add("PhoneticName", typeof(String));
            }
            catch (Exception Ex)
            {
                // The stack trace is written before the message, so this log line begins with the
                // trace rather than the error text.
                m_objLogFile.Error("NsfToPstConversion class -> createContactTable() :  On " + Ex.StackTrace + Ex.Message);
            }
        }
        #region getToDoTable functions

        /// <summary>
        /// Function to retrieve the ToDoTable structure
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getToDoTable(string attachmentPath)
        {
            int iCount = 0;
            try
            {
                createToDoTable();
                int pstCnt = 0;
                string strToDoFolderName = "ToDo";
                strToDoFolderName = ConfigurationManager.AppSettings["Tasks"];
                if (strToDoFolderName == "" || strToDoFolderName == null) strToDoFolderName = "ToDo";
                // The folder name doubles as its path. Both go unchanged to createTaskTypeFolders
                // and checkMergePSTFileSize.
                string folderPath = strToDoFolderName;
                _ToDoView = _serverDatabase.GetView("($ToDo)");

                // The task folders are created before any entry is read, so they exist even when
                // the view is empty or missing.
                createTaskTypeFolders(pstCnt, strToDoFolderName, folderPath);
                if (_ToDoView != null)
                {
                    // First pass: the walk starts at the view's first document and records IDs
                    // only, so that each document can be released while the walk continues.
                    _DocToDo = _ToDoView.GetFirstDocument();
                    int eViewCount = 0;
                    int viewIdx = 0;

                    ArrayList alTodoId = null;
                    // AllEntries.Count caps the walk. When it is zero, alTodoId stays null and the
                    // second pass, which sits inside this block, is never reached.
                    if (_ToDoView.AllEntries.Count > 0)
                    {
                        eViewCount = _ToDoView.AllEntries.Count;
                        alTodoId = new ArrayList();
                        try
                        {
                            #region check the view and get only .nsf which is having "ToDo" entries

                            while (viewIdx < eViewCount)
                            {
                                if (m_ExportFilter.ToDoDateFilter)
                                {
                                    DateTime dtStartDate = DateTime.MinValue;
                                    // GetItemValue returns an object array, and only its first
                                    // element is read. A DBNull or empty-text value leaves
                                    // dtStartDate at DateTime.MinValue. That value falls before
                                    // any From day later than MinValue, so a task with no start
                                    // date is dropped while the filter is on.
                                    if (!((object[])_DocToDo.GetItemValue("StartDate"))[0].Equals(DBNull.Value))
                                    {
                                        if (!String.IsNullOrEmpty(((object[])_DocToDo.GetItemValue("StartDate"))[0].ToString()))
                                        {
                                            // The cast assumes the first value is a DateTime. Any
                                            // other type throws InvalidCastException, which ends
                                            // the walk in the catch below; the IDs gathered before
                                            // that point are kept.
                                            dtStartDate = (DateTime)((object[])_DocToDo.GetItemValue("StartDate"))[0];
                                        }
                                        else if (((object[])_DocToDo.GetItemValue("StartDate"))[0].ToString() == null)
                                        {
                                            dtStartDate = DateTime.MinValue;
                                        }
                                        else
                                        {
                                            dtStartDate = DateTime.MinValue;
                                        }
                                    }
                                    // Only the .Date parts are compared, so the time of day is
                                    // ignored. For example, a task starting in the evening of the
                                    // To day still passes, and so does one at midnight on the From
                                    // day.
                                    if (dtStartDate.Date >= m_ExportFilter.ToDo_CreatedOn_From.Date && dtStartDate.Date <= m_ExportFilter.ToDo_CreatedOn_To.Date)
                                    {
                                        // Only the NoteID is stored. The second pass fetches the
                                        // document again by this ID, so no document reference has
                                        // to outlive this iteration.
                                        alTodoId.Add(_DocToDo.NoteID);
                                    }

                                }
                                else
                                {
                                    alTodoId.Add(_DocToDo.NoteID);
                                }

                                // The current document is held in a temporary because
                                // GetNextDocument takes it as its position. It is released only
                                // after the next document has been fetched.
                                NotesDocument DocToDOTemp = _DocToDo;
                                _DocToDo = _ToDoView.GetNextDocument(_DocToDo);
                                // A null next document ends the walk, even when fewer than
                                // eViewCount documents have been visited. The count therefore only
                                // caps the loop; it does not drive it.
                                Marshal.ReleaseComObject(DocToDOTemp);
                                if (_DocToDo == null)
                                {
                                    break;
                                }

                                viewIdx++;
                            }

                            #endregion check the view and get only .nsf which is having "ToDo" entries
                        }
                        catch (Exception ex)
                        {
                            // A failure in the walk stops it but keeps the IDs already recorded,
                            // and the second pass below still processes them.
                            m_objLogFile.Error("[ToDo While Loop] ::" + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }

                        // _DocToDo is still set only when the loop stopped on the count or on an
                        // exception. Releasing it here means the second pass starts with no live
                        // document.
                        if (_DocToDo != null)
                        {
                            Marshal.ReleaseComObject(_DocToDo);
                        }
                        _DocToDo = null;

                        try
                        {
                            // Second pass: each recorded NoteID is turned back into text and
                            // reopened with GetDocumentByID, in the order the view listed them.
                            for (int i = 0; i < alTodoId.Count; i++)
                            {
                                _DocToDo = _serverDatabase.GetDocumentByID(alTodoId[i].ToString());
                                // The size check runs before every task, with the task folder name
                                // and path and the tasks default folder. pstCnt is a local passed
                                // by value that nothing in this method changes, so every call
                                // receives 0.
                                checkMergePSTFileSize(pstCnt, strToDoFolderName, folderPath,
                                                     rdoDefaultFolders.olFolderTasks, false, 3);
                                // addToDoTableData receives each reopened document together with
                                // the attachment path passed to this method.
                                addToDoTableData(_DocToDo, attachmentPath);
                                iCount++;

                                // Each document is released right after it is added, so at most
                                // one task document is held at a time in this pass.
                                if (_DocToDo != null)
                                {
                                    Marshal.ReleaseComObject(_DocToDo);
                                }
                                _DocToDo = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            // There is no per-task catch. An exception from one task skips all the
                            // remaining tasks, and the folder report below still runs.
                            m_objLogFile.Error("[ToDo For Loop] ::" + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
                // The report pairs the view's AllEntries count with m_iPstToDoCount, which this
                // method does not change itself. The count is read after the walk and includes
                // entries the date filter dropped. The report is skipped when the view is missing.
                if (_ToDoView != null) addFolderReport(m_strNsfFolderPath, _ToDoView.AllEntries.Count.ToString(), m_iPstToDoCount.ToString());
            }
            catch (Exception ex)
            {
                // Failures outside the two loops, such as in createToDoTable or
                // createTaskTypeFolders, are logged here. Control then falls through to the
                // cleanup below.
                m_objLogFile.Error("NsfToPstConversion class -> GetToDoTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

            // The cleanup follows the catch instead of sitting in a finally block. Every exception
            // is caught above, so it still runs on each path. It releases the document and the
            // view and clears both shared fields for the next method.
            if (_DocToDo != null)
            {
                Marshal.ReleaseComObject(_DocToDo);
            }
            _DocToDo = null;

            if (_ToDoView != null)
            {
                Marshal.ReleaseComObject(_ToDoView);
            }
            _ToDoView = null;

        }

        /// <summary>
        /// Function to create ToDoTable
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createToDoTable()
        {
            try
            {
                ToDoTable = new DataTable();
                // Unlike ContactTable, this table also has a Folder_Path column. Most task fields
                // are text, but the date items are DateTime, SequenceNum and _ViewIcon are double,
                // and DueState is Int32. Values stored in those columns must convert to these
                // types, or the row assignment throws.
                ToDoTable.Columns.Add("Parent_Id", typeof(int));
                ToDoTable.Columns.Add("Folder_Name", typeof(string));
                ToDoTable.Columns.Add("Folder_Path", typeof(string));
                ToDoTable.Columns.Add("Alarms", typeof(string));
                ToDoTable.Columns.Add("AltChair", typeof(string));
                // AppendEndTime is typed DateTime while AppendStartTime is text. DueDate1 and
                // StartDate1 are text columns held next to the DateTime columns DueDate and
                // StartDate.
                ToDoTable.Columns.Add("AppendEndTime", typeof(DateTime));
                ToDoTable.Columns.Add("AppendStartTime", typeof(string));
                ToDoTable.Columns.Add("ApptUNID", typeof(string));
                ToDoTable.Columns.Add("BlindCopyTo", typeof(string));
                ToDoTable.Columns.Add("Body", typeof(string));
                ToDoTable.Columns.Add("bodyFormat", typeof(string));
                ToDoTable.Columns.Add("Categories", typeof(string));
                ToDoTable.Columns.Add("Chair", typeof(string));
                ToDoTable.Columns.Add("ClientSupportsAltName", typeof(string));
                ToDoTable.Columns.Add("CopyTo", typeof(string));
                ToDoTable.Columns.Add("DefaultMailSaveOptions", typeof(string));
                ToDoTable.Columns.Add("dispDuplicateEntry", typeof(string));
                ToDoTable.Columns.Add("dispReadRepeatDateList", typeof(string));
                ToDoTable.Columns.Add("dispRepeatAdjust", typeof(string));
                ToDoTable.Columns.Add("dispRepeatDateList", typeof(string));
                ToDoTable.Columns.Add("dispRepeatText", typeof(string));
                ToDoTable.Columns.Add("dspAlarmDays", typeof(string));
                ToDoTable.Columns.Add("dspGroupOwnership", typeof(string));
                ToDoTable.Columns.Add("dspGroupOwnership_1", typeof(string));
                ToDoTable.Columns.Add("DspHistory", typeof(string));
                ToDoTable.Columns.Add("dspOptions", typeof(string));
                ToDoTable.Columns.Add("DueDate", typeof(DateTime));
                ToDoTable.Columns.Add("DueDate1", typeof(string));
                ToDoTable.Columns.Add("DueDateTime", typeof(DateTime));
                ToDoTable.Columns.Add("Encrypt", typeof(string));
                ToDoTable.Columns.Add("EndDate", typeof(DateTime));
                ToDoTable.Columns.Add("EnterBlindCopyTo", typeof(string));
                ToDoTable.Columns.Add("EnterCopyTo", typeof(string));
                ToDoTable.Columns.Add("EnterSendTo", typeof(string));
                ToDoTable.Columns.Add("ExcludeFromView", typeof(string));
                ToDoTable.Columns.Add("form", typeof(string));
                ToDoTable.Columns.Add("From", typeof(string));
                ToDoTable.Columns.Add("Importance", typeof(string));
                ToDoTable.Columns.Add("Importance_1", typeof(string));
                ToDoTable.Columns.Add("InetBlindCopyTo", typeof(string));
                ToDoTable.Columns.Add("InetCopyTo", typeof(string));
                ToDoTable.Columns.Add("InetSendTo", typeof(string));
                ToDoTable.Columns.Add("LanguagePreference", typeof(string));
                ToDoTable.Columns.Add("MailOptions", typeof(string));
                ToDoTable.Columns.Add("NamePreference", typeof(string));
                ToDoTable.Columns.Add("SendTo", typeof(string));
                ToDoTable.Columns.Add("SequenceNum", typeof(double));
                ToDoTable.Columns.Add("Sign", typeof(string));
                ToDoTable.Columns.Add("SMTPKeepNotesItems", typeof(string));
                ToDoTable.Columns.Add("StartDate", typeof(DateTime));
                ToDoTable.Columns.Add("StartDate1", typeof(string));
                ToDoTable.Columns.Add("STARTDATETIME", typeof(DateTime));
                ToDoTable.Columns.Add("Subject", typeof(string));
                ToDoTable.Columns.Add("TaskType", typeof(string));
                ToDoTable.Columns.Add("_ViewIcon", typeof(double));
                ToDoTable.Columns.Add("Empty", typeof(string));
                ToDoTable.Columns.Add("Attachments", typeof(string));
                ToDoTable.Columns.Add("DisplayStatus", typeof(string));
                ToDoTable.Columns.Add("COMPLETEDDATETIME", typeof(DateTime));
                // DueState is the only Int32 column. A value stored there must fit a 32-bit
                // integer.
                ToDoTable.Columns.Add("DueState", typeof(Int32));
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createToDoTable() :  On " + Ex.StackTrace + Ex.Message);
            }
        }
      
        #endregion getToDoTable functions

        #region add scheduleCalendar functions

        /// <summary>
        ///  Function to get schedule Calendar Data which will be used when adding entries to pst
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getScheduleCalender()
        {
            // Reads the Calendar view, not ($Meetings). Unlike getCalenderTable, it builds no
            // table, creates no folders and makes no file-size check before adding an entry.
            try
            {
                // GetView returns null when the Calendar view is absent. In that case only the
                // release and reset at the end of the try run.
                _CalendarView = _serverDatabase.GetView("Calendar");
                int iCount = 0;
                if (_CalendarView != null)
                {
                    // An empty view gives a null first document, which skips both passes.
                    _DocCalendar = _CalendarView.GetFirstDocument();
                    if (_DocCalendar != null)
                    {
                        int eViewCount = 0;
                        int viewIdx = 0;

                        ArrayList alCalendarId = null;

                        // AllEntries.Count caps the walk, and the ID list is created only when the
                        // view has entries.
                        if (_CalendarView.AllEntries.Count > 0)
                        {
                            eViewCount = _CalendarView.AllEntries.Count;

                            alCalendarId = new ArrayList();

                            try
                            {
                                #region check the view and get only .nsf which is having "Calendar" entries

                                while (viewIdx < eViewCount)
                                {
                                    // With CalendarDateFilter on, the STARTDATETIME item decides.
                                    // A DBNull or empty-text value keeps the DateTime.MinValue
                                    // default, which falls outside any range whose From day is
                                    // later.
                                    if (m_ExportFilter.CalendarDateFilter)
                                    {
                                        DateTime dtStartDate = DateTime.MinValue;
                                        if (!((object[])_DocCalendar.GetItemValue("STARTDATETIME"))[0].Equals(DBNull.Value))
                                        {
                                            if (!String.IsNullOrEmpty(((object[])_DocCalendar.GetItemValue("STARTDATETIME"))[0].ToString()))
                                            {
                                                // The cast expects a DateTime. Any other type
                                                // throws, ends the walk in the catch below, and
                                                // keeps the IDs gathered before it.
                                                dtStartDate = (DateTime)((object[])_DocCalendar.GetItemValue("STARTDATETIME"))[0];
                                            }
                                            else
                                            {
                                                dtStartDate = DateTime.MinValue;
                                            }
                                        }
                                        if (dtStartDate.Date >= m_ExportFilter.Calendar_CreatedOn_From.Date && dtStartDate.Date <= m_ExportFilter.Calendar_CreatedOn_To.Date)
                                        {

                                            alCalendarId.Add(_DocCalendar.NoteID);
                                        }
                                    }
                                    else
                                    {
                                        // Without the date filter, only documents whose first Form
                                        // value is exactly Schedule are kept. The string
                                        // comparison is case-sensitive, so any other spelling or
                                        // form is skipped.
                                        if (((object[])_DocCalendar.GetItemValue("Form"))[0].ToString() == "Schedule")
                                        {
                                            alCalendarId.Add(_DocCalendar.NoteID);
                                        }
                                    }

                                    // As in the task walk, the current document is kept so it can
                                    // be released once GetNextDocument has used it as its
                                    // position.
                                    NotesDocument dcCalTemp = _DocCalendar;


                                    _DocCalendar = _CalendarView.GetNextDocument(_DocCalendar);

                                    Marshal.ReleaseComObject(dcCalTemp);

                                    if (_DocCalendar == null)
                                    {
                                        break;
                                    }



                                    viewIdx++;
                                }

                                #endregion check the view and get only .nsf which is having "Calender" entries
                            }
                            catch (Exception ex)
                            {
                                // A failure during the walk keeps the IDs already recorded, and
                                // the second pass below still processes them.
                                m_objLogFile.Error("[ScheduleCalender While Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }

                            // The document left over when the loop ended on its count or on an
                            // exception is released before the second pass.
                            if (_DocCalendar != null)
                            {
                                Marshal.ReleaseComObject(_DocCalendar);
                            }
                            _DocCalendar = null;

                            try
                            {
                                // Second pass: each recorded NoteID is turned back into text and
                                // reopened by ID in view order.
                                for (int i = 0; i < alCalendarId.Count; i++)
                                {
                                    _DocCalendar = _serverDatabase.GetDocumentByID(alCalendarId[i].ToString());
                                    // A null result from GetDocumentByID is skipped without being
                                    // counted or released.
                                    if (_DocCalendar != null)
                                    {
                                        // Encrypted documents are logged without a subject and
                                        // never passed to addScheduleCalenderData. Only
                                        // unencrypted ones are added.
                                        if (!_DocCalendar.IsEncrypted)
                                        {

                                            addScheduleCalenderData(_DocCalendar);                                            

                                        }
                                        else
                                        {
                                            m_objLogFile.Error("getScheduleCalendar()->Encrypted Entry found.");
                                        }
                                        iCount++;
                                    }
                                    if (_DocCalendar != null)
                                    {
                                        Marshal.ReleaseComObject(_DocCalendar);
                                    }
                                    _DocCalendar = null;
                                }
                            }
                            catch (Exception ex)
                            {
                                // There is no per-entry catch. One failing entry skips all the
                                // remaining entries and lands here.
                                m_objLogFile.Error("[ScheduleCalender For Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                        }
                    }
                }

                // Releases the last document and the Calendar view and nulls both shared fields,
                // so getCalenderTable starts from null references.
                if (_DocCalendar != null)
                {
                    Marshal.ReleaseComObject(_DocCalendar);
                }
                _DocCalendar = null;

                if (_CalendarView != null)
                {
                    Marshal.ReleaseComObject(_CalendarView);
                }
                _CalendarView = null;
            }
            catch (Exception Ex)
            {
                #region Catch

                // The stack trace is written ahead of the message on the same log line.
                m_objLogFile.Error("NsfToPstConversion class -> getScheduleCalender() :  On " + Ex.StackTrace + Ex.Message);

                #endregion Catch
            }
        }




        #endregion add scheduleCalendar functions

        #region getCalenderTable functions

        /// <summary>
        /// Gathers entries from the ($Meetings) view, optionally limited to the calendar date
        /// range. Each unencrypted entry is added to the calendar folder after a file-size check.
        /// m_iCalendarViewCnt records the view's size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getCalenderTable(string p_strAttachmentPath)
        {
            // pstCnt is set to 0 here and again inside the try. Nothing in this method changes it,
            // so every size check below receives 0.
            int pstCnt = 0;
            try
            {
                createCalendarTable();
                pstCnt = 0;
                // The Calendar app setting names the target folder. A missing or empty setting
                // falls back to Calendar, and the name doubles as the folder path.
                string strCalFolderName = ConfigurationManager.AppSettings.Get("Calendar");

                if (strCalFolderName == "" || strCalFolderName == null)
                {
                    strCalFolderName = "Calendar";
                }

                string folderPath = strCalFolderName;
                // GetCalendar
                _CalendarView = _serverDatabase.GetView("($Meetings)");
                // The calendar folders are created before the view's contents are known, so they
                // exist even when ($Meetings) is empty or missing.
                createCalenderTypeFolders(pstCnt, strCalFolderName, folderPath);

                int iCount = 0;

                if (_CalendarView != null)
                {
                    // A null first document, meaning the view is empty, skips both passes and
                    // leaves only the cleanup at the end.
                    _DocCalendar = _CalendarView.GetFirstDocument();

                    if (_DocCalendar != null)
                    {
                        int eViewCount = 0;
                        int viewIdx = 0;

                        ArrayList alCalendarId = null;

                        if (_CalendarView.AllEntries.Count > 0)
                        {
                            eViewCount = _CalendarView.AllEntries.Count;

                            // m_iCalendarViewCnt receives the view's total entry count, before any
                            // date filtering.
                            m_iCalendarViewCnt = eViewCount;

                            alCalendarId = new ArrayList();


                            try
                            {
                                #region check the view and get only .nsf which is having "Calender" entries
                                DateTime MinDate = DateTime.MinValue;
                                while (viewIdx <= eViewCount)
                                {
                                    if (m_ExportFilter.CalendarDateFilter)
                                    {
                                        MinDate = DateTime.MinValue;
                                        // StartDate decides here, not STARTDATETIME as in
                                        // getScheduleCalender. A DBNull or empty value keeps
                                        // MinDate at DateTime.MinValue, which falls outside any
                                        // range whose From day is later.
                                        if (!((object[])_DocCalendar.GetItemValue("StartDate"))[0].Equals(DBNull.Value))
                                        {
                                            if (!String.IsNullOrEmpty(((object[])_DocCalendar.GetItemValue("StartDate"))[0].ToString()))
                                            {
                                                #region Debug

                                                // The subject is logged at debug level before the
                                                // date is read, so a failing conversion can be
                                                // traced in the log to the entry just named.
                                                m_objLogFile.Debug("Subject : " + ((object[])_DocCalendar.GetItemValue("Subject"))[0].ToString());

                                                #endregion Debug

                                                try
                                                {
                                                    // The direct cast works when the first StartDate
                                                    // value is a DateTime. Any other type goes to the
                                                    // text fallback below.
                                                    MinDate = (DateTime)((object[])_DocCalendar.GetItemValue("StartDate"))[0];
                                                }
                                                catch (Exception ex)
                                                {
                                                    #region Microsoft Does not Support the Invalid Date Format Error

                                                    // The fallback splits the value's text on hyphens
                                                    // and reads the parts as year, month and day, in
                                                    // that order. A text with fewer than three parts, a
                                                    // non-numeric part or an impossible day throws here,
                                                    // outside the inner try. The outer catch then ends
                                                    // the walk, and the IDs gathered so far are kept.
                                                    string str1 = (((object[])_DocCalendar.GetItemValue("StartDate"))[0]).ToString();
                                                    String[] sArray1 = str1.Split('-');
                                                    MinDate = new DateTime(Convert.ToInt32(sArray1[0]),
                                                        Convert.ToInt32(sArray1[1]),
                                                        Convert.ToInt32(sArray1[2]));

                                                    #endregion Microsoft Does not Support the Invalid Date Format Error
                                                }
                                            }
                                            else
                                            {
                                                MinDate = DateTime.MinValue;
                                            }
                                        }
                                        // Both bounds are inclusive, and only the .Date parts are
                                        // compared. For example, a meeting starting late on the To
                                        // day is kept, and so is one at midnight on the From day.
                                        if (MinDate.Date >= m_ExportFilter.Calendar_CreatedOn_From.Date && MinDate.Date <= m_ExportFilter.Calendar_CreatedOn_To.Date)
                                        {
                                            alCalendarId.Add(_DocCalendar.NoteID);
                                        }

                                    }
                                    else
                                    {
                                        // With the date filter off, every document in ($Meetings)
                                        // is kept, and no Form check is made.
                                        alCalendarId.Add(_DocCalendar.NoteID);
                                    }
                                    // The current document is kept so it can be released after
                                    // GetNextDocument has used it as its position. A null next
                                    // document then ends the walk.
                                    NotesDocument dcCalTemp = _DocCalendar;


                                    _DocCalendar = _CalendarView.GetNextDocument(_DocCalendar);

                                    Marshal.ReleaseComObject(dcCalTemp);

                                    if (_DocCalendar == null)
                                    {
                                        break;
                                    }



                                    viewIdx++;
                                }

                                #endregion check the view and get only .nsf which is having "Calender" entries
                            }
                            catch (Exception ex)
                            {
                                #region Catch

                                // A failure in the walk, including a failed text date fallback,
                                // keeps the IDs already recorded for the second pass.
                                m_objLogFile.Error("[Calendar While Loop] :: " + ex.Message);
                                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

                                #endregion Catch
                            }

                            // Any document left by the walk is released so the second pass starts
                            // with no live document.
                            if (_DocCalendar != null)
                            {
                                Marshal.ReleaseComObject(_DocCalendar);
                            }
                            _DocCalendar = null;

                            try
                            {
                                for (int i = 0; i < alCalendarId.Count; i++)
                                {
                                    // Each entry has its own try. A failing document logs its
                                    // index and the loop moves on to the next ID.
                                    try
                                    {
                                        _DocCalendar = _serverDatabase.GetDocumentByID(alCalendarId[i].ToString());
                                        if (_DocCalendar != null)
                                        {
                                            // Encrypted entries are logged and never passed to
                                            // addCalendarTableData, and they are not counted.
                                            if (!_DocCalendar.IsEncrypted)
                                            {
                                                // The size check runs before each unencrypted entry,
                                                // with the calendar folder name and path and the
                                                // calendar default folder.
                                                checkMergePSTFileSize(pstCnt, strCalFolderName, folderPath,
                                                                             rdoDefaultFolders.olFolderCalendar, false,
                                                                             1);

                                                // addCalendarTableData receives the reopened
                                                // document together with the attachment path passed
                                                // to this method.
                                                addCalendarTableData(_DocCalendar, p_strAttachmentPath);

                                                iCount++;
                                            }
                                            else
                                            {
                                                // An encrypted entry is logged twice: once as
                                                // encrypted, and once with its Subject. The
                                                // as-string cast yields null when the first Subject
                                                // value is not a string, and the log line then ends
                                                // with an empty subject.
                                                m_objLogFile.Error("getCalendarTableDate()-> Calendar Entry is Encrypted.");
                                                string m_Subject = ((object[])_DocCalendar.GetItemValue("Subject"))[0] as
                                                    string;
                                                m_objLogFile.Error("getCalendarTableDate()-> Encrypt Subject :: " + m_Subject);
                                            }
                                        }
                                        // Each document is released after use, whether it was
                                        // added or skipped, so at most one calendar document is
                                        // held at a time.
                                        if (_DocCalendar != null)
                                        {
                                            Marshal.ReleaseComObject(_DocCalendar);
                                        }
                                        _DocCalendar = null;
                                    }
                                    catch (Exception ex)
                                    {
                                        #region Catch

                                        // The index logged here is the entry's position in
                                        // alCalendarId, not in the view, because filtering may
                                        // have dropped earlier view entries.
                                        m_objLogFile.Error("View Name : Caelndar Calendar Index -> " + i.ToString());
                                        m_objLogFile.Error("NsfToPST Conversion -> getCalendarTable[Inside ForLoop-GetCalId]" +
                                            ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                        #endregion Catch
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                #region Catch

                                // This outer catch only sees failures outside the per-entry try,
                                // since each entry already catches its own errors.
                                m_objLogFile.Error("[Calendar For Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                #endregion Catch
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                #region Catch
                // The database name is logged first as a separator line, so the error lines that
                // follow can be matched to the database being converted.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> GetCalendarTable() : " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);

                #endregion Catch
            }

            // This cleanup follows the catch, and every exception above is caught, so it runs on
            // every path. It releases the document and the ($Meetings) view and nulls the shared
            // fields.
            if (_DocCalendar != null)
            {
                Marshal.ReleaseComObject(_DocCalendar);
            }

            _DocCalendar = null;

            if (_CalendarView != null)
            {
                Marshal.ReleaseComObject(_CalendarView);
            }
            _CalendarView = null;
        }
        #endregion getCalenderTable functions
    }
}

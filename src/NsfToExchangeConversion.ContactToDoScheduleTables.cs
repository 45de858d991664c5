/*
 * Builds the in-memory DataTables for contacts and to-do entries, and walks the to-do and calendar
 * views of the open database to hand each matching document to a per-entry handler. Each walk runs
 * in two passes. The first pass steps through the view with GetFirstDocument and GetNextDocument
 * and keeps only the NoteIDs that pass the optional date filter, stopping early when
 * m_bIsDemoVersion is set. The second pass reopens each ID with GetDocumentByID and passes it to
 * addToDoTableData or addScheduleCalenderData. View and document COM objects are released with
 * Marshal.ReleaseComObject as soon as each is finished, and every method logs its failures to
 * m_objLogFile instead of rethrowing.
 */
using log4net;
using Redemption;
using System;
using System.Collections;
using System.Collections.Generic;
using Domino;
using System.Data;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// Replaces ContactTable with a new, empty table on every call and defines its columns in a
        /// fixed order. Code that fills rows by position depends on that order: appending a column
        /// keeps existing positions, but inserting one shifts every later column. If a column fails
        /// to add, the error is only logged, and ContactTable keeps just the columns added before
        /// the failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createContactTable()
        {
            try
            {
                 ContactTable = new DataTable();
                 // Parent_Id is the only Int32 column. Anniversary and Birthday are the only
                 // DateTime columns, and every other column holds strings.
                 ContactTable.Columns.Add("Parent_Id", typeof(Int32));
                 ContactTable.Columns.Add("Folder_Name", typeof(System.String));
                 ContactTable.Columns.Add("ADMD", typeof(System.String));
                 ContactTable.Columns.Add("AltFullName", typeof(System.String));
                 ContactTable.Columns.Add("AltFullNameLanguage", typeof(System.String));
                 ContactTable.Columns.Add("AltFullNameLanguageDisplay_1", typeof(System.String));
                 ContactTable.Columns.Add("AltFullNameSort", typeof(System.String));
                 ContactTable.Columns.Add("Anniversary", typeof(System.DateTime));
                 ContactTable.Columns.Add("AreaCodeFromLoc", typeof(System.String));
                 ContactTable.Columns.Add("Assistant", typeof(System.String));
                 ContactTable.Columns.Add("Birthday", typeof(System.DateTime));
                 ContactTable.Columns.Add("Blogsite", typeof(System.String));
                 ContactTable.Columns.Add("Briefcase", typeof(System.String));
                 ContactTable.Columns.Add("BusinessAddress", typeof(System.String));
                 ContactTable.Columns.Add("C", typeof(System.String));
                 ContactTable.Columns.Add("Categories", typeof(System.String));
                 ContactTable.Columns.Add("CellPhoneNumber", typeof(System.String));
                 ContactTable.Columns.Add("Certificate", typeof(System.String));
                 ContactTable.Columns.Add("Children", typeof(System.String));
                 ContactTable.Columns.Add("City", typeof(System.String));
                 ContactTable.Columns.Add("Comment", typeof(System.String));
                 ContactTable.Columns.Add("CompanyName", typeof(System.String));
                 ContactTable.Columns.Add("Country", typeof(System.String));
                 ContactTable.Columns.Add("Department", typeof(System.String));
                 ContactTable.Columns.Add("DocumentAccess", typeof(System.String));
                 ContactTable.Columns.Add("dspAltName", typeof(System.String));
                 ContactTable.Columns.Add("dspAnniversary", typeof(System.String));
                 ContactTable.Columns.Add("dspAssistant", typeof(System.String));
                 ContactTable.Columns.Add("dspBirthday", typeof(System.String));
                 ContactTable.Columns.Add("dspBlogsite", typeof(System.String));
                 ContactTable.Columns.Add("dspCategories", typeof(System.String));
                 ContactTable.Columns.Add("dspCertificate", typeof(System.String));
                 ContactTable.Columns.Add("dspChildren", typeof(System.String));
                 ContactTable.Columns.Add("dspCompany", typeof(System.String));
                 ContactTable.Columns.Add("dspCustom1", typeof(System.String));
                 ContactTable.Columns.Add("dspCustom2", typeof(System.String));
                 ContactTable.Columns.Add("dspCustom3", typeof(System.String));
                 ContactTable.Columns.Add("dspDefaultPhone10", typeof(System.String));
                 ContactTable.Columns.Add("dspDefaultPhone2", typeof(System.String));
                 ContactTable.Columns.Add("dspDefaultPhone3", typeof(System.String));
                 ContactTable.Columns.Add("dspDefaultPhone4", typeof(System.String));
                 ContactTable.Columns.Add("dspDefaultPhone5", typeof(System.String));
                 ContactTable.Columns.Add("dspDefaultPhone6", typeof(System.String));
                 ContactTable.Columns.Add("dspDefaultPhone7", typeof(System.String));
                 ContactTable.Columns.Add("dspDefaultPhone8", typeof(System.String));
                 ContactTable.Columns.Add("dspDefaultPhone9", typeof(System.String));
                 ContactTable.Columns.Add("dspDepartment", typeof(System.String));
                 ContactTable.Columns.Add("dspEmail1", typeof(System.String));
                 ContactTable.Columns.Add("dspEmail2", typeof(System.String));
                 ContactTable.Columns.Add("dspEmail3", typeof(System.String));
                 ContactTable.Columns.Add("dspEmail4", typeof(System.String));
                 ContactTable.Columns.Add("dspEmail5", typeof(System.String));
                 ContactTable.Columns.Add("dspFullName", typeof(System.String));
                 ContactTable.Columns.Add("dspFullNameAdv", typeof(System.String));
                 ContactTable.Columns.Add("DisplyJobTitle", typeof(System.String));
                 ContactTable.Columns.Add("dspLocation", typeof(System.String));
                 ContactTable.Columns.Add("dspMailDomain", typeof(System.String));
                 ContactTable.Columns.Add("dspManager", typeof(System.String));
                 ContactTable.Columns.Add("dspNameDisplayPref", typeof(System.String));
                 ContactTable.Columns.Add("dspOfficePhone", typeof(System.String));
                 ContactTable.Columns.Add("dspPublicKey", typeof(System.String));
                 ContactTable.Columns.Add("dspSametimeLogin", typeof(System.String));
                 ContactTable.Columns.Add("dspShortName", typeof(System.String));
                 ContactTable.Columns.Add("dspSpouse", typeof(System.String));
                 ContactTable.Columns.Add("dspUserCert", typeof(System.String));
                 ContactTable.Columns.Add("dspWebSite", typeof(System.String));
                 ContactTable.Columns.Add("dspX509", typeof(System.String));
                 ContactTable.Columns.Add("email_1", typeof(System.String));
                 ContactTable.Columns.Add("email_5", typeof(System.String));
                 ContactTable.Columns.Add("FirstName", typeof(System.String));
                 ContactTable.Columns.Add("Form", typeof(System.String));
                 ContactTable.Columns.Add("FullName", typeof(System.String));
                 ContactTable.Columns.Add("FullNameInput", typeof(System.String));
                 ContactTable.Columns.Add("HomeAddress", typeof(System.String));
                 ContactTable.Columns.Add("HomeFaxPhoneNumber", typeof(System.String));
                 ContactTable.Columns.Add("InternetAddress", typeof(System.String));
                 ContactTable.Columns.Add("InternetAddress1", typeof(System.String));
                 ContactTable.Columns.Add("JobTitle", typeof(System.String));
                 ContactTable.Columns.Add("LastName", typeof(System.String));
                 ContactTable.Columns.Add("Location", typeof(System.String));
                 ContactTable.Columns.Add("Logo", typeof(System.String));
                 ContactTable.Columns.Add("MailAddress", typeof(System.String));
                 ContactTable.Columns.Add("MailDomain", typeof(System.String));
                 ContactTable.Columns.Add("MailSystem", typeof(System.String));
                 ContactTable.Columns.Add("Manager", typeof(System.String));
                 ContactTable.Columns.Add("MiddleInitial", typeof(System.String));
                 ContactTable.Columns.Add("miscPhone1", typeof(System.String));
                 ContactTable.Columns.Add("miscPhone2", typeof(System.String));
                 ContactTable.Columns.Add("miscPhone3", typeof(System.String));
                 ContactTable.Columns.Add("NameDisplayPref", typeof(System.String));
                 ContactTable.Columns.Add("NameHelperInput", typeof(System.String));
                 ContactTable.Columns.Add("O", typeof(System.String));
                 ContactTable.Columns.Add("OfficeCity", typeof(System.String));
                 ContactTable.Columns.Add("OfficeCountry", typeof(System.String));
                 ContactTable.Columns.Add("OfficeFAXPhoneNumber", typeof(System.String));
                 ContactTable.Columns.Add("OfficePhoneNumber", typeof(System.String));
                 ContactTable.Columns.Add("OfficeState", typeof(System.String));
                 ContactTable.Columns.Add("OfficeStreetAddress", typeof(System.String));
                 ContactTable.Columns.Add("OfficeZip", typeof(System.String));
                 ContactTable.Columns.Add("OtherCity", typeof(System.String));
                 ContactTable.Columns.Add("OtherCountry", typeof(System.String));
                 ContactTable.Columns.Add("OtherState", typeof(System.String));
                 ContactTable.Columns.Add("OtherStreetAddress", typeof(System.String));
                 ContactTable.Columns.Add("OtherZip", typeof(System.String));
                 ContactTable.Columns.Add("PersPager", typeof(System.String));
                 ContactTable.Columns.Add("PhoneNumber", typeof(System.String));
                 ContactTable.Columns.Add("PhoneNumber_10", typeof(System.String));
                 ContactTable.Columns.Add("PhoneNumber_6", typeof(System.String));
                 ContactTable.Columns.Add("PhoneNumber_8", typeof(System.String));
                 ContactTable.Columns.Add("PhoneNumber_9", typeof(System.String));
                 ContactTable.Columns.Add("Photo", typeof(System.String));
                 ContactTable.Columns.Add("PhotoURL", typeof(System.String));
                 ContactTable.Columns.Add("primaryAddress", typeof(System.String));
                 ContactTable.Columns.Add("primaryPhoneNumber", typeof(System.String));
                 ContactTable.Columns.Add("PrimaryPick", typeof(System.String));
                 ContactTable.Columns.Add("PRMD", typeof(System.String));
                 ContactTable.Columns.Add("PublicKey", typeof(System.String));
                 ContactTable.Columns.Add("SametimeLogin", typeof(System.String));
                 ContactTable.Columns.Add("SavedUpdate", typeof(System.String));
                 ContactTable.Columns.Add("setField", typeof(System.String));
                 ContactTable.Columns.Add("ShimmerFields", typeof(System.String));
                 ContactTable.Columns.Add("ShortName", typeof(System.String));
                 ContactTable.Columns.Add("Spouse", typeof(System.String));
                 ContactTable.Columns.Add("State", typeof(System.String));
                 ContactTable.Columns.Add("StreetAddress", typeof(System.String));
                 ContactTable.Columns.Add("Suffix", typeof(System.String));
                 ContactTable.Columns.Add("Title", typeof(System.String));
                 ContactTable.Columns.Add("Type", typeof(System.String));
                 ContactTable.Columns.Add("UnmappedData", typeof(System.String));
                 ContactTable.Columns.Add("userCertificateDisplay", typeof(System.String));
                 ContactTable.Columns.Add("Website", typeof(System.String));
                 ContactTable.Columns.Add("X121", typeof(System.String));
                 ContactTable.Columns.Add("X509Issuers", typeof(System.String));
                 ContactTable.Columns.Add("Zip", typeof(System.String));
                 ContactTable.Columns.Add("phone_1", typeof(System.String));
                 ContactTable.Columns.Add("phone_2", typeof(System.String));
                 ContactTable.Columns.Add("phone_3", typeof(System.String));
                 ContactTable.Columns.Add("phone_4", typeof(System.String));
                 ContactTable.Columns.Add("phone_5", typeof(System.String));
                 ContactTable.Columns.Add("phone_6a", typeof(System.String));
                 ContactTable.Columns.Add("phone_7", typeof(System.String));
                 ContactTable.Columns.Add("phone_8", typeof(System.String));
                 ContactTable.Columns.Add("phone_9", typeof(System.String));
                 ContactTable.Columns.Add("phone_10", typeof(System.String));
                 ContactTable.Columns.Add("Empty", typeof(System.String));
                 ContactTable.Columns.Add("OfficePhoneNumber2", typeof(System.String));
                 ContactTable.Columns.Add("HomePhoneNumber2", typeof(System.String));
                 ContactTable.Columns.Add("dspPager", typeof(System.String));
                 ContactTable.Columns.Add("ContactImage", typeof(System.String));
                 ContactTable.Columns.Add("dspFax", typeof(System.String));
                 ContactTable.Columns.Add("dspPhone", typeof(System.String));
                 ContactTable.Columns.Add("dspCellPhone", typeof(System.String));
                 ContactTable.Columns.Add("MiscLabel1", typeof(System.String));
                 ContactTable.Columns.Add("MiscLabel2", typeof(System.String));
                 ContactTable.Columns.Add("MiscLabel3", typeof(System.String));
                 ContactTable.Columns.Add("AttachmentString", typeof(System.String));
                 ContactTable.Columns.Add("PhoneticName", typeof(System.String));
               
            }
            catch (Exception Ex)
            {
                // The stack trace is written before the message, in a single log line.
                m_objLogFile.Error("NsfToExchangeConversion class -> createContactTable() :  On " + Ex.StackTrace + Ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getToDoTable(string attachmentPath)
        {
            int copy = 0;
            int _folderID = 0;
            string foldername = "ToDo";
            string folderpath = foldername;
            try
            {
                createToDoTable();
                // If the database has no such view, the null check below skips both passes and the
                // folder report.
                _ToDoView = _serverDatabase.GetView("($ToDo)");
                createTaskTypeFolders(_folderID, foldername, folderpath);
                if (_ToDoView != null)
                {
                    // The first document is the starting position for the walk. GetNextDocument
                    // needs the current document to find the one after it.
                    _DocToDo = _ToDoView.GetFirstDocument();
                    int entryCount = 0;
                    int entryNo = 0;
                    // Stores NoteIDs rather than documents, so the first pass holds at most two
                    // live documents at once, the current one and the next.
                    ArrayList entryArray = null;
                    // When the view is empty, entryArray stays null and both passes are skipped,
                    // but the folder report below still runs.
                    if (_ToDoView.AllEntries.Count > 0)
                    {
                        entryCount = _ToDoView.AllEntries.Count;
                        entryArray = new ArrayList();
                        try
                        {
                            // entryCount caps the number of steps at the view's entry count, even
                            // if GetNextDocument would keep returning documents.
                            while (entryNo < entryCount)
                            {
                                if (m_ExportFilter.ToDoDateFilter)
                                {
                                    // Defaults to DateTime.MinValue, which is what a document with
                                    // a DBNull or empty StartDate is judged by.
                                    DateTime _TempTime = DateTime.MinValue;
                                    // GetItemValue returns the item's values as an array, and only
                                    // the first element is examined. An empty array throws here
                                    // and ends the first pass through its catch.
                                    if (!(((object[])_DocToDo.GetItemValue("StartDate"))[0].Equals(DBNull.Value)))
                                    {
                                        if (!string.IsNullOrEmpty(((object[])(_DocToDo.GetItemValue("StartDate")))[0].ToString()))
                                        {
                                            // If the first value is not a DateTime, this cast
                                            // throws. The walk then stops at this document, but
                                            // IDs recorded before it still reach the second pass.
                                            _TempTime = (DateTime)((object[])(_DocToDo.GetItemValue("StartDate")))[0];
                                        }
                                        else if ((((object[])_DocToDo.GetItemValue("StartDate"))[0].ToString()) == null)
                                        {
                                            _TempTime = DateTime.MinValue;
                                        }
                                        else
                                        {
                                            _TempTime = DateTime.MinValue;
                                        }
                                    }

                                    // Only the date parts are compared, so both ends are inclusive
                                    // whole days: a document starting late in the evening of the
                                    // To day still passes. A document left at DateTime.MinValue
                                    // passes only when the From date is DateTime.MinValue's own
                                    // date.
                                    if ((_TempTime.Date >= m_ExportFilter.ToDo_CreatedOn_From.Date) && (_TempTime.Date <= m_ExportFilter.ToDo_CreatedOn_To.Date))
                                    {
                                        entryArray.Add(_DocToDo.NoteID);
                                    }
                                }
                                else
                                {
                                    // No filter applies here, so every visited document is
                                    // recorded.
                                    entryArray.Add(_DocToDo.NoteID);
                                }

                                // The cap is checked after the current document is recorded.
                                // entryNo runs from 0 to 14 before the break, so at most fifteen
                                // documents are examined, and fewer are kept if the date filter
                                // rejects some.
                                if (m_bIsDemoVersion && (entryNo > 13)) break;
                                // The current document is held so it can be released only after
                                // GetNextDocument has used it as the position in the view.
                                NotesDocument tmpDoc = _DocToDo;
                                _DocToDo = _ToDoView.GetNextDocument(_DocToDo);
                                // The previous document is released only after the next one is in
                                // hand.
                                Marshal.ReleaseComObject(tmpDoc);
                                // A null result means the view has no more documents, so the loop
                                // ends before entryNo is advanced.
                                if (_DocToDo == null) break;
                                entryNo++;
                            }
                        }
                        catch (Exception Ex)
                        {
                            // Logging here lets the method go on to the second pass with the IDs
                            // collected so far.
                            m_objLogFile.Error("[ToDo While Loop] ::" + Ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + Ex.StackTrace);
                        }

                        // Releases the document the walk stopped on, whether the cap or an
                        // exception stopped it, before the second pass reuses _DocToDo.
                        if (_DocToDo != null) Marshal.ReleaseComObject(_DocToDo);
                        _DocToDo = null;
                        try
                        {
                            // The second pass reopens each recorded ID straight from the database,
                            // so it no longer depends on the view's position. ToString turns each
                            // stored ID into the string that GetDocumentByID takes.
                            for (int i = 0; i < entryArray.Count; i++)
                            {
                                _DocToDo = _serverDatabase.GetDocumentByID(entryArray[i].ToString());
                                // This is the only place the method's attachmentPath parameter is
                                // used.
                                addToDoTableData(_DocToDo, attachmentPath);
                                copy++;
                                // Each document is released right after it is handled, so this
                                // pass holds one document at a time.
                                if (_DocToDo != null) Marshal.ReleaseComObject(_DocToDo);
                                _DocToDo = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            // An exception ends the loop, and any IDs after the failing one are
                            // not reached.
                            m_objLogFile.Error("[ToDo For Loop] ::" + Ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + Ex.StackTrace);
                        }
                    }
                    // Reports the view's full entry count, not the number that passed the filter
                    // or the cap, together with m_iPstToDoCount.
                    if (_ToDoView != null)
                        addFolderReport(m_strNsfFolderPath, _ToDoView.AllEntries.Count.ToString(), m_iPstToDoCount.ToString());
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> GetToDoTable() : " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }

            // These releases sit outside the try, so they run whether or not an exception was
            // caught, and they leave both fields null for the next call.
            if (_DocToDo != null) Marshal.ReleaseComObject(_DocToDo);
            _DocToDo = null;
            if (_ToDoView != null) Marshal.ReleaseComObject(_ToDoView);
            _ToDoView = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBlankToDoTable(string FolderName)
        {
            DataRowCollection rows = ToDoTable.Rows;
            // Slots left unset stay null and take the column's default when the row is added.
            object[] blankRow = new object[ToDoTable.Columns.Count];
            // Slot 0 is Parent_Id, an Int32 column.
            blankRow[0] = 0;
            blankRow[1] = FolderName;
            blankRow[2] = FolderName;
            blankRow[5] = DateTime.MinValue;
            blankRow[6] = DateTime.MinValue;
            blankRow[26] = DateTime.MinValue;
            blankRow[28] = DateTime.MinValue;
            blankRow[30] = DateTime.MinValue;
            // A double literal, matching SequenceNum's column type at position 46.
            blankRow[46] = 0d;
            blankRow[49] = DateTime.MinValue;
            blankRow[51] = DateTime.MinValue;
            // _ViewIcon and Empty.
            blankRow[54] = 0d;
            blankRow[55] = "True";
            // Values are matched to columns by array index, not by name.
            rows.Add(blankRow);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createToDoTable()
        {
            try
            {
                ToDoTable = new DataTable();
                // Parent_Id, Folder_Name and Folder_Path come first, at positions 0, 1 and 2,
                // where AddBlankToDoTable writes the parent ID and folder name.
                ToDoTable.Columns.Add("Parent_Id", typeof(Int32));
                ToDoTable.Columns.Add("Folder_Name", typeof(System.String));
                ToDoTable.Columns.Add("Folder_Path", typeof(System.String));
                ToDoTable.Columns.Add("Alarms", typeof(System.String));
                ToDoTable.Columns.Add("AltChair", typeof(System.String));
                ToDoTable.Columns.Add("AppendEndTime", typeof(System.DateTime));
                ToDoTable.Columns.Add("AppendStartTime", typeof(System.String));
                ToDoTable.Columns.Add("ApptUNID", typeof(System.String));
                ToDoTable.Columns.Add("BlindCopyTo", typeof(System.String));
                ToDoTable.Columns.Add("Body", typeof(System.String));
                ToDoTable.Columns.Add("bodyFormat", typeof(System.String));
                ToDoTable.Columns.Add("Categories", typeof(System.String));
                ToDoTable.Columns.Add("Chair", typeof(System.String));
                ToDoTable.Columns.Add("ClientSupportsAltName", typeof(System.String));
                ToDoTable.Columns.Add("CopyTo", typeof(System.String));
                ToDoTable.Columns.Add("DefaultMailSaveOptions", typeof(System.String));
                ToDoTable.Columns.Add("dispDuplicateEntry", typeof(System.String));
                ToDoTable.Columns.Add("dispReadRepeatDateList", typeof(System.String));
                ToDoTable.Columns.Add("dispRepeatAdjust", typeof(System.String));
                ToDoTable.Columns.Add("dispRepeatDateList", typeof(System.String));
                ToDoTable.Columns.Add("dispRepeatText", typeof(System.String));
                ToDoTable.Columns.Add("dspAlarmDays", typeof(System.String));
                ToDoTable.Columns.Add("dspGroupOwnership", typeof(System.String));
                ToDoTable.Columns.Add("dspGroupOwnership_1", typeof(System.String));
                ToDoTable.Columns.Add("DspHistory", typeof(System.String));
                ToDoTable.Columns.Add("dspOptions", typeof(System.String));
                // DueDate is a DateTime column, while DueDate1 next to it holds a string.
                ToDoTable.Columns.Add("DueDate", typeof(System.DateTime));
                ToDoTable.Columns.Add("DueDate1", typeof(System.String));
                ToDoTable.Columns.Add("DueDateTime", typeof(System.DateTime));
                ToDoTable.Columns.Add("Encrypt", typeof(System.String));
                ToDoTable.Columns.Add("EndDate", typeof(System.DateTime));
                ToDoTable.Columns.Add("EnterBlindCopyTo", typeof(System.String));
                ToDoTable.Columns.Add("EnterCopyTo", typeof(System.String));
                ToDoTable.Columns.Add("EnterSendTo", typeof(System.String));
                ToDoTable.Columns.Add("ExcludeFromView", typeof(System.String));
                ToDoTable.Columns.Add("form", typeof(System.String));
                ToDoTable.Columns.Add("From", typeof(System.String));
                ToDoTable.Columns.Add("Importance", typeof(System.String));
                ToDoTable.Columns.Add("Importance_1", typeof(System.String));
                ToDoTable.Columns.Add("InetBlindCopyTo", typeof(System.String));
                ToDoTable.Columns.Add("InetCopyTo", typeof(System.String));
                ToDoTable.Columns.Add("InetSendTo", typeof(System.String));
                ToDoTable.Columns.Add("LanguagePreference", typeof(System.String));
                ToDoTable.Columns.Add("MailOptions", typeof(System.String));
                ToDoTable.Columns.Add("NamePreference", typeof(System.String));
                ToDoTable.Columns.Add("SendTo", typeof(System.String));
                // SequenceNum, at position 46, is a double column.
                ToDoTable.Columns.Add("SequenceNum", typeof(double));
                ToDoTable.Columns.Add("Sign", typeof(System.String));
                ToDoTable.Columns.Add("SMTPKeepNotesItems", typeof(System.String));
                ToDoTable.Columns.Add("StartDate", typeof(System.DateTime));
                ToDoTable.Columns.Add("StartDate1", typeof(System.String));
                ToDoTable.Columns.Add("STARTDATETIME", typeof(System.DateTime));
                ToDoTable.Columns.Add("Subject", typeof(System.String));
                ToDoTable.Columns.Add("TaskType", typeof(System.String));
                ToDoTable.Columns.Add("_ViewIcon", typeof(double));
                ToDoTable.Columns.Add("Empty", typeof(System.String));
                ToDoTable.Columns.Add("Attachments", typeof(System.String));
                ToDoTable.Columns.Add("DisplayStatus", typeof(System.String));
                ToDoTable.Columns.Add("COMPLETEDDATETIME", typeof(System.DateTime));
                // DueState is the last column, at position 59, so the table has sixty columns.
                ToDoTable.Columns.Add("DueState", typeof(Int32));
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> createToDoTable() :  On " + Ex.StackTrace + Ex.Message);
            }

        }



        /// <summary>
        /// Walks the database's "Calendar" view with the same two-pass scheme as getToDoTable. The
        /// filter here is on STARTDATETIME against Calendar_CreatedOn_From and
        /// Calendar_CreatedOn_To. Unlike the to-do walk, this method builds no table, creates no
        /// folders and sends no folder report. Each selected document goes to
        /// addScheduleCalenderData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getScheduleCalender()
        {
            int copy = 0;

            try
            {
                // GetView returns null when the view is missing, and the check below then skips
                // everything except the final cleanup.
                _CalendarView = _serverDatabase.GetView("Calendar");
                copy = 0;
                if (_CalendarView != null)
                {
                    _DocCalendar = _CalendarView.GetFirstDocument();
                    // A null first document skips both passes, so entryArray is never created.
                    if (_DocCalendar != null)
                    {
                        int entryCount = 0;
                        int entryNo = 0;
                        ArrayList entryArray = null;
                        // An empty view leaves entryArray null, and neither pass runs.
                        if (_CalendarView.AllEntries.Count > 0)
                        {
                            entryCount = _CalendarView.AllEntries.Count;
                            entryArray = new ArrayList();
                            try
                            {
                                // The number of steps is capped at the view's entry count.
                                while (entryNo < entryCount)
                                {
                                    // With CalendarDateFilter off, every visited document is
                                    // recorded.
                                    if (m_ExportFilter.CalendarDateFilter)
                                    {
                                        DateTime _TempTime = DateTime.MinValue;
                                        // Only the first value of STARTDATETIME is checked. DBNull
                                        // or an empty string leaves _TempTime at
                                        // DateTime.MinValue, and a non-DateTime value makes the
                                        // cast throw, which ends the walk.
                                        if (!(((object[])_DocCalendar.GetItemValue("STARTDATETIME"))[0].Equals(DBNull.Value)))
                                        {
                                            if (!string.IsNullOrEmpty(((object[])(_DocCalendar.GetItemValue("STARTDATETIME")))[0].ToString()))
                                            {
                                                _TempTime = (DateTime)((object[])(_DocCalendar.GetItemValue("STARTDATETIME")))[0];

                                            }
                                            else
                                            {
                                                _TempTime = DateTime.MinValue;
                                            }
                                        }

                                        // Compares whole dates, inclusive at both ends. An entry
                                        // with no start time passes only if the From date is
                                        // DateTime.MinValue's date.
                                        if ((_TempTime.Date >= m_ExportFilter.Calendar_CreatedOn_From.Date) && (_TempTime.Date <= m_ExportFilter.Calendar_CreatedOn_To.Date))
                                        {
                                            entryArray.Add(_DocCalendar.NoteID);
                                        }
                                    }
                                    else
                                    {
                                        entryArray.Add(_DocCalendar.NoteID);
                                    }

                                    // Checked after recording, so at most fifteen documents,
                                    // entryNo 0 to 14, are examined when m_bIsDemoVersion is set.
                                    if (m_bIsDemoVersion && (entryNo > 13)) break;
                                    // The current document is kept until GetNextDocument has used
                                    // it, and only then released.
                                    NotesDocument tmpDoc = _DocCalendar;
                                    _DocCalendar = _CalendarView.GetNextDocument(_DocCalendar);
                                    Marshal.ReleaseComObject(tmpDoc);
                                    if (_DocCalendar == null) break;
                                    entryNo++;
                                }
                            }
                            catch (Exception Ex)
                            {
                                m_objLogFile.Error("[ScheduleCalender While Loop] ::" + Ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + Ex.StackTrace);
                            }
                            // Releases the document the walk stopped on before the second pass
                            // reuses _DocCalendar.
                            if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar);
                            _DocCalendar = null;

                            try
                            {
                                // Reopens each recorded ID from the database, independent of the
                                // view's position.
                                for (int i = 0; i < entryArray.Count; i++)
                                {
                                    _DocCalendar = _serverDatabase.GetDocumentByID(entryArray[i].ToString());
                                    // An ID that no longer resolves to a document is skipped
                                    // rather than passed on.
                                    if (_DocCalendar != null)
                                    {
                                        addScheduleCalenderData(_DocCalendar);
                                        copy++;
                                    }

                                    // One document is released per iteration, so only one is held
                                    // at a time.
                                    if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar);
                                    _DocCalendar = null;
                                }
                            }
                            catch (Exception Ex)
                            {
                                // An exception ends this pass, and IDs after the failing one are
                                // not processed.
                                m_objLogFile.Error("[ScheduleCalender For Loop] ::" + Ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + Ex.StackTrace);
                            }
                        }
                    }
                }
                // Releases whatever is still held and clears both fields once the passes have
                // finished.
                if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar);
                _DocCalendar = null;
                if (_CalendarView != null) Marshal.ReleaseComObject(_CalendarView);
                _CalendarView = null;
            }
            catch (Exception Ex)
            {
                // The stack trace and message are logged together, and the method returns
                // normally.
                m_objLogFile.Error("NsfToExchangeConversion class -> getScheduleCalender() :  On " + Ex.StackTrace + Ex.Message);
            }
        }

    }
}

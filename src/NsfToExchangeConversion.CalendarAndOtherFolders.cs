/*
 * Copies calendar entries and other folder contents from a Domino database, reached through the
 * Notes COM classes, into tables and folders for an Exchange mailbox opened with Redemption.
 * getCalenderTable reads the ($Meetings) view in two passes. The first pass walks the view and
 * keeps NoteIDs that pass the optional start-date filter, and the second pass reopens each ID and
 * hands it to addCalendarTableData. createCalendarTable fixes CalendarTable's column order, and
 * AddBlankCalendarTable fills rows by those positions. getOtherFolderTable walks every user folder
 * view, recreates non-excluded folders, copies mail-form documents and only logs and counts other
 * forms, using checkChildOfExcludeFolder for subfolder exclusion. The methods share fields for the
 * open database, the current view and document, the current folder path and the counters, and they
 * release each Domino COM object with Marshal.ReleaseComObject once it is no longer needed.
 */
#region NameSpaces Required
using Redemption;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Domino;
using log4net;
using System.Globalization;
using System.Configuration;
#endregion

namespace PrinoVex.MailMigration
{
    internal partial class NsfToExchangeConversion
    {
        #region Get Calender Table
        /// <summary>
        /// Builds CalendarTable from the ($Meetings) view. The first pass collects the NoteIDs that
        /// pass the optional start-date filter, and the second pass reopens each document by ID and
        /// adds it as a row. Errors are logged and never rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getCalenderTable(string p_strAttachmentPath)
        {
            // iSharedFolder stays 0 and is passed as the first argument of
            // createCalenderTypeFolders when the mailbox gives back no calendar folder.
            int iSharedFolder = 0;
            // Both strings are null until the configuration is read, and the outer catch does not
            // use them, so a failure before the read leaves nothing to clean up.
            String CalenderFolder = null, strFolderPath = null;
            try
            {
                // The table is rebuilt on every call, so rows from an earlier run are discarded
                // before any are added.
                createCalendarTable();

                // This assignment repeats the declaration value, so createCalenderTypeFolders
                // always receives 0 from this method.
                iSharedFolder = 0;

                // AppSettings.Get returns null when the key is absent, which the check below
                // treats the same as an empty value.
                CalenderFolder = System.Configuration.ConfigurationManager.AppSettings.Get("CalendarFolderName");
                // An empty or missing CalendarFolderName setting falls back to "Calendar".
                if (CalenderFolder == "" || CalenderFolder == null)
                    CalenderFolder = "Calendar";

                // The resolved name is logged after the fallback, so the log shows "Calendar" when
                // the setting was missing.
                m_objLogFile.Debug("Calendar Folder Name :" + CalenderFolder);
                // The folder path is the same text as the folder name, and both are passed on
                // together if a calendar folder has to be created.
                strFolderPath = CalenderFolder;

                // The Before and After debug lines bracket the view lookup, so a hang or failure
                // inside GetView shows up as a missing After line.
                m_objLogFile.Debug("Before View read");

                //READ CALENDAR VIEW
                _CalendarView =(_serverDatabase.GetView("($Meetings)"));

                // GetView gives null when the database has no ($Meetings) view. Both debug lines
                // are then skipped, and the crawl below is skipped too, but the destination folder
                // is still resolved.
                if (_CalendarView != null)
                {
                    // The view name is concatenated straight after the literal, with no separator,
                    // so the log line reads as one run of text.
                    m_objLogFile.Debug("view name $Meetings" + _CalendarView.Name);
                    // AllEntries.Count is read here only for logging. The same property is read
                    // again below to bound the crawl.
                    m_objLogFile.Debug("Item count $Meetings:" + _CalendarView.AllEntries.Count);
                }

                // Reaching this line means GetView returned without throwing, whether or not it
                // found the view.
                m_objLogFile.Debug("After View read");

                // When the mailbox returns no default calendar folder, a calendar-type folder is
                // created under the configured name instead.
                m_objDestFolder = m_objExchMailBox.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar);

                // m_objDestFolder is a field and is assigned before the view null check, so the
                // destination is resolved even when no calendar entries will be read.
                if (m_objDestFolder == null)
                {
                    // The calendar name and path from the configuration are used only on this
                    // branch, when the mailbox returned no default calendar folder.
                    createCalenderTypeFolders(iSharedFolder, CalenderFolder, strFolderPath);
                }
                // The counter only grows for IDs that resolve and for which addCalendarTableData
                // returns without throwing.
                int TotalEntriesMigrated = 0;

                if (_CalendarView == null)
                {
                    // With no view, the method goes straight to the final cleanup, and
                    // CalendarTable stays as the empty table built above.
                    m_objLogFile.Debug("calendar view is null");
                }
                else
                {
                    // The first document is fetched only after the view is known to exist, so the
                    // iterator calls below always have a view to work on.
                    m_objLogFile.Debug("calendar view is not null");

                    m_objLogFile.Debug("Before get first document");
                    // GetFirstDocument gives null for a view with no documents. _DocCalendar is a
                    // field that holds the iterator's current document between the calls below.
                    _DocCalendar = _CalendarView.GetFirstDocument();
                    m_objLogFile.Debug("After get first document");

                    // When the first document is null the crawl is skipped, and m_iCalendarViewCnt
                    // keeps whatever value it had before this call.
                    if (_DocCalendar == null)
                    {
                        // Reaching this branch leaves CalendarTable empty, with only its columns,
                        // for this run.
                        m_objLogFile.Debug("first document is null");
                    }
                    else
                    {
                        // From here on _DocCalendar holds a live COM document that must be
                        // released on every path out of the block.
                        m_objLogFile.Debug("first document is not null");
                        // This is the crawl bound, taken from the view's entry count, not from the
                        // number of documents actually reachable.
                        Int32 totalItemsToMigrateC = 0;
                        // This counts documents moved past. It is incremented only after a next
                        // document exists.
                        int crawlingCalendarDoc = 0;
                        // docCol holds NoteID strings in view order. The second pass reads them
                        // back by index.
                        ArrayList docCol = null;

                        // A view with zero entries skips both passes, and m_iCalendarViewCnt is
                        // then left unchanged.
                        if (_CalendarView.AllEntries.Count > 0)
                        {
                            // AllEntries.Count is read again here. A view whose count changed
                            // between the check above and this read gets the newer value.
                            totalItemsToMigrateC = _CalendarView.AllEntries.Count;
                            // m_iCalendarViewCnt records the view's entry count before any
                            // filtering, so it can be larger than the number of IDs collected.
                            m_iCalendarViewCnt = totalItemsToMigrateC;
                            // The list is created only in this branch, which is why the later uses
                            // of docCol sit inside the same branch.
                            docCol = new System.Collections.ArrayList();

                            #region while loop

                            // A failure anywhere in the crawl lands in the catch below. The IDs
                            // gathered up to that point are kept and still go through the second
                            // pass.
                            try
                            {
                                // Declared outside the loop and reset at the top of each filtered
                                // pass, so one document's date never carries over to the next.
                                DateTime calendarDate = DateTime.MinValue;
                                // Each pass handles the document held in _DocCalendar and then
                                // moves to the next, so the loop stops at the view's entry count
                                // or at the first null next document, whichever comes first.
                                while (crawlingCalendarDoc < totalItemsToMigrateC)
                                {
                                    //-----------------------------------------------------
                                    // CODE FOR - FILTERS
                                    //-----------------------------------------------------
                                    if (m_ExportFilter.CalendarDateFilter)
                                    {
                                        // This line is logged once per document while the date
                                        // filter is on, not once per crawl.
                                        m_objLogFile.Debug("checking for filters");
                                        // Without this reset, a document whose StartDate is DBNull
                                        // would be compared using the previous document's date.
                                        calendarDate = DateTime.MinValue;
                                        // StartDate is read as an item array and only element 0 is
                                        // used. A DBNull value leaves calendarDate at
                                        // DateTime.MinValue, so the entry is kept only when the
                                        // From date is itself DateTime.MinValue.
                                        if (!((Array)_DocCalendar.GetItemValue("StartDate")).GetValue(0).Equals(System.DBNull.Value))
                                        {
                                            // An empty text form of the first value counts as no
                                            // date, so calendarDate stays DateTime.MinValue
                                            // through the else branch below.
                                            if (!string.IsNullOrEmpty(((Array)_DocCalendar.GetItemValue("StartDate")).GetValue(0).ToString()))
                                            {
                                                // The inner try keeps a bad StartDate from reaching
                                                // the crawl's catch, which would end the whole
                                                // crawl.
                                                try
                                                {
                                                    // The direct cast works only when the item holds a
                                                    // DateTime. Any other value drops into the catch
                                                    // below.
                                                    calendarDate = (DateTime)((Array)_DocCalendar.GetItemValue("StartDate")).GetValue(0);
                                                }
                                                catch (Exception ex)
                                                {
                                                    // The raw first value is turned into text again
                                                    // here, because the failed cast left no parsed
                                                    // value.
                                                    string strRestSite = (((Array)_DocCalendar.GetItemValue("StartDate")).GetValue(0).ToString());
                                                    // The fallback expects text shaped year-month-day
                                                    // with '-' separators, for example "2014-03-09"
                                                    // gives 9 March 2014. Any other shape leaves
                                                    // calendarDate at DateTime.MinValue.
                                                    try
                                                    {
                                                        // Text with fewer than three parts throws on the
                                                        // index, and a non-numeric part throws in
                                                        // Convert.ToInt32. Both fall to the catch, which
                                                        // uses DateTime.MinValue.
                                                        string[] dateTime = strRestSite.Split('-');
                                                        // Parts are read in the order year, month, day. For
                                                        // example "2014-03-09" splits into 2014, 3 and 9,
                                                        // and an out-of-range day such as "2014-02-30"
                                                        // throws and becomes DateTime.MinValue.
                                                        calendarDate = new DateTime(Convert.ToInt32(dateTime[0]), Convert.ToInt32(dateTime[1]), Convert.ToInt32(dateTime[2]));
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // With DateTime.MinValue the document passes the
                                                        // filter only when the From limit's date is also
                                                        // DateTime.MinValue.
                                                        calendarDate = DateTime.MinValue;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A value whose text is empty gets the same
                                                // DateTime.MinValue treatment as DBNull.
                                                calendarDate = DateTime.MinValue;
                                            }
                                        }
                                        // Both bounds are inclusive and compare the date part
                                        // only, so the time of day on the filter limits has no
                                        // effect.
                                        if (calendarDate.Date >= m_ExportFilter.Calendar_CreatedOn_From.Date && calendarDate.Date <= m_ExportFilter.Calendar_CreatedOn_To.Date)
                                        {
                                            // Only the NoteID is stored. Documents are fetched
                                            // again by ID in the second pass, so the view
                                            // iterator's document never has to stay alive.
                                            docCol.Add(_DocCalendar.NoteID);
                                        }
                                    }
                                    else
                                    {
                                        // With the filter off, every crawled document's NoteID is
                                        // kept, up to the demo limit.
                                        docCol.Add(_DocCalendar.NoteID);
                                    }

                                    //demo version code 
                                    if (m_bIsDemoVersion && crawlingCalendarDoc > 13) { break; }

                                    // The current document is kept so it can be released only
                                    // after GetNextDocument has used it as the starting point.
                                    // Releasing it first would break the iterator call.
                                    NotesDocument TobeReleased = _DocCalendar;

                                    //Calendar View Iterator-> NotesDocument
                                    _DocCalendar = _CalendarView.GetNextDocument(_DocCalendar);

                                    // The previous document is released only after GetNextDocument
                                    // has returned, whether or not a next document was found.
                                    Marshal.ReleaseComObject(TobeReleased);
                                    // Clearing the local drops the last managed reference to the
                                    // released wrapper.
                                    TobeReleased = null;

                                    // A null next document ends the crawl before the counter is
                                    // incremented, so the view's entry count only bounds views
                                    // that hold more entries than documents reached.
                                    if (_DocCalendar == null)
                                    {
                                        // Nothing is held after this break, because _DocCalendar
                                        // is null and the previous document was already released.
                                        break;
                                    }

                                    // With the demo flag set, the break sits before this
                                    // increment, so the 15th ID is added while the counter is 14
                                    // and the crawl stops. For example, a 40-entry view collects
                                    // 15 IDs.
                                    crawlingCalendarDoc++;
                                }
                            }
                            catch (Exception exp8)
                            {
                                // Only the message and stack trace are logged, and execution goes
                                // on to release the held document and run the second pass.
                                m_objLogFile.Error("[Calendar While Loop] ::" + exp8.Message);
                                // The stack trace is logged on its own line, after the message
                                // line above.
                                m_objLogFile.Error("Stack Strace ::" + exp8.StackTrace);
                            }
                            #endregion

                            // This releases whatever document the loop stopped on: the last
                            // document, the one reached by the early break, or the one being
                            // handled when an exception occurred.
                            if (_DocCalendar != null)
                                Marshal.ReleaseComObject(_DocCalendar);

                            // Clearing the field here lets the second pass reuse _DocCalendar for
                            // each reopened document.
                            _DocCalendar = null;

                            // This logs the number of IDs after filtering and any demo cut, which
                            // is the number the second pass will try to add.
                            m_objLogFile.Debug("Total items bieng migrated :" + docCol.Count);


                            #region for loop
                            // The outer try only catches failures in the loop itself. Each
                            // document has its own try inside.
                            try
                            {
                                // This is the second pass. Each ID is resolved again against the
                                // whole database, and an ID that no longer resolves is skipped
                                // without counting.
                                for (int counter = 0; counter < docCol.Count; counter++)
                                {
                                    // A failing document is logged, then released below like a
                                    // good one, and the loop moves on to the next ID.
                                    try
                                    {
                                        // NoteIDs are looked up against the whole database, not
                                        // the view, so a document that left the view between the
                                        // passes is still found if it still exists.
                                        _DocCalendar = _serverDatabase.GetDocumentByID(docCol[counter].ToString());

                                        // Unresolved IDs skip both the add and the counter, and
                                        // nothing is logged for them.
                                        if (_DocCalendar != null)
                                        {
                                            // The Check 1 lines bracket the add, so a missing end
                                            // line in the log points to a failure inside
                                            // addCalendarTableData.
                                            m_objLogFile.Debug("Check 1 start");
                                            // A failure inside addCalendarTableData is logged below
                                            // and only the current ID is skipped.
                                            addCalendarTableData(_DocCalendar, p_strAttachmentPath);
                                            // This line is reached only when addCalendarTableData
                                            // returned normally.
                                            m_objLogFile.Debug("Check 1 end");
                                            // Incremented after the add returns, so a document
                                            // whose add threw is not counted.
                                            TotalEntriesMigrated++;
                                        }
                                    }
                                    catch (Exception exp11)
                                    {
                                        // The message is logged without the NoteID, so a failing
                                        // document is identified only by its position in the log.
                                        m_objLogFile.Error("[Calendar For Loop] ::" + exp11.Message);
                                        // Same layout as the crawl catch: the message first, then
                                        // the stack trace.
                                        m_objLogFile.Error("Stack Strace ::" + exp11.StackTrace);
                                    }

                                    // This runs after both the success path and the catch, so each
                                    // reopened document is released before the next ID is fetched.
                                    if (_DocCalendar != null)
                                        Marshal.ReleaseComObject(_DocCalendar);

                                    // Leaving _DocCalendar null at the end of each pass means the
                                    // final cleanup finds nothing left over after a normal finish.
                                    _DocCalendar = null;

                                }
                            }
                            catch (Exception exp10)
                            {
                                // This catch is reached only by failures outside the per-document
                                // try, such as reading docCol.
                                m_objLogFile.Error("[Calendar For Loop] ::" + exp10.Message);
                                // The stack trace goes to its own line, after the message line
                                // above.
                                m_objLogFile.Error("Stack Strace ::" + exp10.StackTrace);
                            }
                            #endregion
                        }

                    }
                }
            }
            catch (Exception exp)
            {
                // The separator lines name the NSF file, so errors from different databases can be
                // told apart in one log.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                // Nothing is rethrown, so callers see a normal return even when the table was left
                // partly filled.
                m_objLogFile.Error("NsfToExchangeConversion class -> GetCalendarTable() : " + exp.Message);
                // The stack trace follows on its own line, after the NSF name and message lines
                // above.
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);
            }

            // This cleanup runs after the outer catch, so the view and any held document are
            // released even when an earlier step throws.
            if (_DocCalendar != null)
                Marshal.ReleaseComObject(_DocCalendar);

            // Clearing the field after release keeps a later call from releasing the same wrapper
            // twice.
            _DocCalendar = null;

            // The view is released last, after any document obtained from it.
            if (_CalendarView != null)
                Marshal.ReleaseComObject(_CalendarView);

            // The field is cleared so the next call starts with a fresh view lookup.
            _CalendarView = null;
        }
        #endregion

        #region Add respetive blank rows as instructed by the user in config file
        /// <summary>
        /// Adds a placeholder row that carries only the folder name. It sets the parent id and
        /// folder name and path at 0 to 2, DateTime.MinValue in its date slots and "True" in Empty (73).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBlankCalendarTable(string FolderName)
        {
            // CalendarTable must already be built by createCalendarTable. With no table, this line
            // throws, and nothing in this method catches it.
            DataRowCollection j = CalendarTable.Rows;
            //Adds blank data (could be modified later if wanted)
            Object[] objCalendarEntry = new Object[CalendarTable.Columns.Count];

            // Parent_Id is an int column, so the value must be an integer and not the text "0".
            objCalendarEntry[0] = 0;
            // The same folder name fills both Folder_Name at index 1 and Folder_Path at index 2.
            objCalendarEntry[1] = FolderName;
            // The path is the bare folder name, so a placeholder row carries no nesting.
            objCalendarEntry[2] = FolderName;
            // Index 25 is EndDate and index 26 is EndDateTime, both DateTime columns in
            // createCalendarTable.
            objCalendarEntry[25] = DateTime.MinValue;
            // Index 26, EndDateTime, gets DateTime.MinValue like the other date columns set here.
            objCalendarEntry[26] = DateTime.MinValue;
            // Indices 40, 41 and 42 are StartDate, STARTDATETIME and StartTime.
            objCalendarEntry[40] = DateTime.MinValue;
            // Index 41 is STARTDATETIME, the all-caps column name.
            objCalendarEntry[41] = DateTime.MinValue;
            // Index 42 is StartTime, the last of the three start-time columns.
            objCalendarEntry[42] = DateTime.MinValue;

            // Index 53 is EndTime, which sits apart from the other end-date columns in the layout.
            objCalendarEntry[53] = DateTime.MinValue;
            // Index 63 is RepeatFor, an int column, so it gets the integer 0.
            objCalendarEntry[63] = 0;

            // Index 68 is RepeatStartDate.
            objCalendarEntry[68] = DateTime.MinValue;

            // Index 70 is RepeatUntil. The later date columns at 75 to 79 are left unset.
            objCalendarEntry[70] = DateTime.MinValue;

            // Index 73 is Empty, a string column, so the marker is the text "True" and not a
            // Boolean.
            objCalendarEntry[73] = "True";

            // Slots left null take each column's default value, DBNull here because
            // createCalendarTable sets no defaults. A value that does not fit its column's type
            // would throw at this call.
            j.Add(objCalendarEntry);
        }

        /// <summary>
        /// Defines the column order of CalendarTable. Code that fills rows by position depends on
        /// this order, so inserting or moving a column shifts every later index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCalendarTable()
        {
            // A failure part way through is logged, and CalendarTable then keeps only the columns
            // added before it.
            try
            {
                // A new table replaces any earlier one, so rows from an earlier run are dropped
                // along with it.
                CalendarTable = new DataTable();

                // Parent_Id, Folder_Name and Folder_Path take indices 0 to 2, the slots
                // AddBlankCalendarTable fills first.
                CalendarTable.Columns.Add("Parent_Id", typeof(int));//0
                CalendarTable.Columns.Add("Folder_Name", typeof(string));//1
                CalendarTable.Columns.Add("Folder_Path", typeof(string));//2
                // Index 3 starts the document item columns. Their names follow Domino item names,
                // spelling included.
                CalendarTable.Columns.Add("AppointmentType", typeof(string));
                CalendarTable.Columns.Add("ApptUNID", typeof(string));
                CalendarTable.Columns.Add("Body", typeof(string));
                CalendarTable.Columns.Add("bodyFormat", typeof(string));
                CalendarTable.Columns.Add("CalenderDateTime", typeof(string));
                CalendarTable.Columns.Add("Categories", typeof(string));
                CalendarTable.Columns.Add("Chair", typeof(string));
                CalendarTable.Columns.Add("PublicAccess", typeof(string));
                CalendarTable.Columns.Add("BusyPriority", typeof(string));
                // Subject is at index 12.
                CalendarTable.Columns.Add("Subject", typeof(string));
                CalendarTable.Columns.Add("ConferenceCallInfo", typeof(string));
                CalendarTable.Columns.Add("dispAlarms", typeof(string));
                CalendarTable.Columns.Add("dispAlarmsRd", typeof(string));
                CalendarTable.Columns.Add("dispAppointmentType", typeof(string));
                CalendarTable.Columns.Add("DispDuration", typeof(string));
                CalendarTable.Columns.Add("dispDuration_1", typeof(string));
                CalendarTable.Columns.Add("dispRepeatAdjust", typeof(string));
                CalendarTable.Columns.Add("dispRepeatDateList", typeof(string));
                CalendarTable.Columns.Add("dispRepeateDates", typeof(string));
                CalendarTable.Columns.Add("dispRepeateText", typeof(string));
                CalendarTable.Columns.Add("dispRestrictAttendence", typeof(string));
                CalendarTable.Columns.Add("Encrypt", typeof(string));
                // Index 25. From here, date columns are typed DateTime, so a row value for them
                // must convert to DateTime or be null.
                CalendarTable.Columns.Add("EndDate", typeof(DateTime));
                // Index 26, the second DateTime column.
                CalendarTable.Columns.Add("EndDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("EndTimeZone", typeof(string));
                CalendarTable.Columns.Add("EnterBlindCopyTo", typeof(string));
                CalendarTable.Columns.Add("EnterCopyTo", typeof(string));
                CalendarTable.Columns.Add("EnterSendTo", typeof(string));
                CalendarTable.Columns.Add("Form", typeof(string));
                CalendarTable.Columns.Add("From", typeof(string));
                CalendarTable.Columns.Add("Location", typeof(string));
                CalendarTable.Columns.Add("Notes", typeof(string));
                CalendarTable.Columns.Add("OnlineLocation", typeof(string));
                CalendarTable.Columns.Add("OnlineMeeting", typeof(string));
                CalendarTable.Columns.Add("OnlinePlace", typeof(string));
                CalendarTable.Columns.Add("Resources", typeof(string));
                CalendarTable.Columns.Add("ReturnReceipt", typeof(string));
                // Index 40, StartDate, where the run of three start-time DateTime columns begins.
                CalendarTable.Columns.Add("StartDate", typeof(DateTime));
                CalendarTable.Columns.Add("STARTDATETIME", typeof(DateTime));
                // Index 42, StartTime. It is DateTime even though its name suggests a time only.
                CalendarTable.Columns.Add("StartTime", typeof(DateTime));
                CalendarTable.Columns.Add("StartTimeZone", typeof(string));
                CalendarTable.Columns.Add("AltFYINames", typeof(string));
                CalendarTable.Columns.Add("AltOptionalNames", typeof(string));
                CalendarTable.Columns.Add("AltRequiredNames", typeof(string));
                CalendarTable.Columns.Add("UpdateSeq", typeof(string));
                CalendarTable.Columns.Add("BlindCopyTo", typeof(string));
                CalendarTable.Columns.Add("CopyTo", typeof(string));
                CalendarTable.Columns.Add("DeliveryReport", typeof(string));
                CalendarTable.Columns.Add("dispRepeateDateList", typeof(string));
                CalendarTable.Columns.Add("dispNum", typeof(string));
                // Index 53, EndTime, a DateTime column that sits apart from EndDate and
                // EndDateTime.
                CalendarTable.Columns.Add("EndTime", typeof(DateTime));
                CalendarTable.Columns.Add("INetBlindCopyTo", typeof(string));
                CalendarTable.Columns.Add("INetCopyTo", typeof(string));
                // The column name has a trailing space, so a lookup by "INetSendTo" without the
                // space will not find it.
                CalendarTable.Columns.Add("INetSendTo ", typeof(string));
                // Index 57 follows the trailing-space column at 56.
                CalendarTable.Columns.Add("IsExternal", typeof(string));
                CalendarTable.Columns.Add("MeetingPassword", typeof(string));
                CalendarTable.Columns.Add("MeetingType", typeof(string));
                CalendarTable.Columns.Add("OrgRepeat", typeof(string));
                CalendarTable.Columns.Add("Presenters", typeof(string));
                CalendarTable.Columns.Add("RepeatAdjust", typeof(string));
                // Index 63, RepeatFor, is typed int, unlike most columns here, which are strings.
                CalendarTable.Columns.Add("RepeatFor", typeof(int));
                CalendarTable.Columns.Add("RepeatForUnit", typeof(string));
                CalendarTable.Columns.Add("RepeatHow", typeof(string));
                CalendarTable.Columns.Add("RepeatInterval", typeof(string));
                CalendarTable.Columns.Add("Repeats", typeof(string));
                // Index 68, RepeatStartDate.
                CalendarTable.Columns.Add("RepeatStartDate", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatUnit", typeof(string));
                // Index 70, RepeatUntil.
                CalendarTable.Columns.Add("RepeatUntil", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatWeekends", typeof(string));
                CalendarTable.Columns.Add("SendTo", typeof(string));
                // Index 73, Empty, is a string column that placeholder rows mark with "True".
                CalendarTable.Columns.Add("Empty", typeof(string));
                CalendarTable.Columns.Add("Attachments", typeof(string));
                // Index 75, LastDate, begins a run of DateTime columns that ends at index 79.
                CalendarTable.Columns.Add("LastDate", typeof(DateTime));
                CalendarTable.Columns.Add("CalendarStartDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("CalendarEndDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatInstStartDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatInstEndDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("AlarmSet", typeof(string));
                // Index 81 is the last column, so the table has 82 columns and
                // AddBlankCalendarTable's arrays have 82 slots.
                CalendarTable.Columns.Add("AlarmOffset", typeof(int));
            }
            catch (Exception exp)
            {
                // The stack trace is written before the message, on the same line.
                m_objLogFile.Error("NsfToExchangeConversion class -> createCalendarTable() : " +
                        " On " + exp.StackTrace + exp.Message);
            }
        }

        #endregion

        #region Other Folder Mails

        /// <summary>
        /// Walks every user folder view. It skips system "($" views, names in the OtherFolder
        /// setting and excluded folders, recreates each remaining folder, copies mail-type
        /// documents, and only logs and counts calendar, task, contact, journal and unknown items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getOtherFolderTable(string attachmentPath, ArrayList p_arrExcludedFolders)
        {
            // Holds the database's views. Each is cast to NotesView in turn, and objects that are
            // not views are skipped.
            Object[] objFolders;

            try
            {
                // This check only logs. Execution goes on, and the next line then throws into the
                // outer catch.
                if (_serverDatabase == null)
                {
                    m_objLogFile.Debug("[getOtherFolderTable]Server Database is null.");
                }

                // If Views does not return an object array, objFolders is null, and the foreach
                // then throws into the outer catch, ending the method after the log line.
                objFolders = _serverDatabase.Views as Object[];

                // Like the database check, this only logs and does not return.
                if (objFolders == null)
                {
                    m_objLogFile.Debug("docColl is null.");
                }

                // Locals declared here keep their values from one folder to the next and are
                // overwritten at each folder that is processed.
                int iSharedFolder = 0;
                // strFolderPath is the full Domino folder name, with '\' between levels.
                String strFolderPath = null;
                // 0 means a top-level folder. Each '\' in the path adds one level.
                int iNestingLevel = 0;
                // Set only for nested paths. Top-level folders use the path itself as the name.
                String[] strArrFolderNames = null;
                // The leaf name is what is checked against the exclusion list and passed to
                // createMailTypeFolders.
                String strFolderName = null;
                // This flag is reset per folder and set once the folder is created.
                bool isAnyChildFolderExists = false;

                // iSharedFolder is incremented here but never read afterwards in this method.
                iSharedFolder = iSharedFolder + 1;
                // Declared outside the loop so the release after each folder can reach it.
                NotesView objFolder = null;

                // One stopwatch spans the whole walk, so its elapsed time adds up across all
                // folders that had documents.
                System.Diagnostics.Stopwatch oCurrTimer1 = new System.Diagnostics.Stopwatch();

                foreach (Object obj in objFolders)
                {
                    // Reset so a failed cast cannot leave the previous folder's released wrapper
                    // in the variable.
                    objFolder = null;

                    try
                    {
                        // The "as" cast gives null instead of throwing, so entries that are not
                        // views are skipped quietly.
                        objFolder = obj as NotesView;
                        // Ordinary views, as opposed to folders, are skipped here and are not
                        // released by this loop.
                        if (objFolder != null && objFolder.IsFolder)
                        {
                            // Views whose names start with "($" are skipped, which includes system
                            // folders such as ($Inbox) and ($Sent).
                            if (!objFolder.Name.StartsWith("($"))
                            {
                                // The OtherFolder setting is re-read for every folder. Its comma
                                // list is compared exactly, with case kept and no trimming, so
                                // "Drafts, Sent" does not match "Sent" because of the leading
                                // space.
                                String strTextFolders = ConfigurationManager.AppSettings["OtherFolder"] ?? "";
                                // A missing setting becomes "", which splits into one empty entry
                                // that never equals a folder name, since folder names are not
                                // empty.
                                String[] strTextFolder = strTextFolders.Split(',');

                                // Set to true when any configured entry equals the folder name.
                                // Such folders skip everything up to the release below, including
                                // the folder report.
                                Boolean strResult = false;

                                foreach (String str in strTextFolder)
                                {
                                    // The loop does not stop at the first match, but the result is
                                    // the same.
                                    if (str.Equals(objFolder.Name)) strResult = true;
                                }

                                // Only folders not named in the OtherFolder setting go on to
                                // exclusion checks, creation and reporting.
                                if (!strResult)
                                {
                                    // m_strNsfFolderPath is a shared field. The log calls, the
                                    // error handler and the folder report below all read it for
                                    // this folder.
                                    strFolderPath = objFolder.Name;
                                    m_strNsfFolderPath = strFolderPath;
                                    // The counter is cleared before any document is copied, so the
                                    // report for this folder shows only its own count.
                                    m_iPstMailCnt = 0;

                                    // strSplit holds one backslash character, matched against each
                                    // character of the path.
                                    String strSplit = "\\";
                                    // Cleared for each folder before it is known whether the
                                    // folder will be created.
                                    isAnyChildFolderExists = false;
                                    // The nesting level is the count of '\' characters. For
                                    // example, "Work\\Projects\\2014" gives level 2 and the folder
                                    // name "2014".
                                    if (strFolderPath.Contains("\\"))
                                    {
                                        try
                                        {
                                            int iLevelCounter = 0;

                                            // The path is scanned one character at a time, and
                                            // each backslash adds one to the level.
                                            for (int i = 0; i < strFolderPath.Length; i++)
                                            {
                                                if (strSplit.Equals(strFolderPath[i].ToString()))
                                                    iLevelCounter = iLevelCounter + 1;
                                            }

                                            // For example "A\\B" has one backslash, giving level
                                            // 1.
                                            iNestingLevel = iLevelCounter;
                                            // The path is split on the same character that was
                                            // counted, so the part count is always the level plus
                                            // one.
                                            strArrFolderNames = strFolderPath.Split('\\');

                                            // A path ending in a backslash gives an empty leaf
                                            // name here.
                                            strFolderName = strArrFolderNames[strArrFolderNames.Length - 1];
                                        }
                                        catch (Exception e)
                                        {
                                            // A failure here is logged, and strFolderName keeps
                                            // whatever value it had before.
                                            m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                                            m_objLogFile.Debug("[Folder Path] : " + e.Message);
                                            m_objLogFile.Debug("Stack Strace :: " + e.StackTrace);
                                        }
                                    }
                                    else
                                    {
                                        // Top-level folders have level 0 and use the whole path as
                                        // their name.
                                        iNestingLevel = 0;
                                        strFolderName = strFolderPath;
                                    }

                                    // The exclusion list is expected to hold upper-case names.
                                    // This checks the leaf name, and the next check matches any
                                    // upper-cased path that contains an excluded entry.
                                    if (!p_arrExcludedFolders.Contains(strFolderName.ToUpper()))
                                    {
                                        // The leaf check above misses an excluded parent such as
                                        // "WORK" for "Work\\Projects". This call catches that case
                                        // by matching whole path segments.
                                        bool checkIsExists = checkChildOfExcludeFolder(strFolderPath, p_arrExcludedFolders);

                                        if (!checkIsExists)
                                        {
                                            // The folder is created even when it holds no
                                            // documents, so empty folders still appear in the
                                            // destination.
                                            _FolderDoc = objFolder.GetFirstDocument();

                                            // Folder creation uses the leaf name, nesting level
                                            // and full path worked out above, and happens before
                                            // any document is read.
                                            createMailTypeFolders(iNestingLevel, strFolderName, strFolderPath);
                                            isAnyChildFolderExists = true;

                                            // A folder with no first document is created but gets
                                            // no copy pass, so docCol stays null for it.
                                            if (_FolderDoc != null)
                                            {
                                                // Start resumes the shared stopwatch rather than
                                                // resetting it.
                                                oCurrTimer1.Start();

                                                // The crawl bound comes from the view's entry count,
                                                // as in the calendar crawl.
                                                int totalItemsToMigrateF = 0;
                                                int crawlingFolderDoc = 0;
                                                ArrayList docCol = null;

                                                // The entry count bounds the crawl. A folder with
                                                // zero entries collects nothing, but it is still
                                                // reported below.
                                                if (objFolder.AllEntries.Count > 0)
                                                {
                                                    // The count is read again, so an entry count that
                                                    // changed since the check above uses the newer
                                                    // value.
                                                    totalItemsToMigrateF = objFolder.AllEntries.Count;

                                                    // The list is created only when the folder has
                                                    // entries, and it is used only inside this block.
                                                    docCol = new System.Collections.ArrayList();

                                                    // A failure during the crawl ends it for this
                                                    // folder. The IDs already collected are still copied
                                                    // below.
                                                    try
                                                    {
                                                        // The loop stops at the entry count, at the first
                                                        // null next document, or at the demo limit,
                                                        // whichever comes first.
                                                        while (crawlingFolderDoc < totalItemsToMigrateF)
                                                        {
                                                            // The first document is known to be non-null, and a
                                                            // null next document breaks the loop, so this check
                                                            // always passes.
                                                            if (_FolderDoc != null)
                                                            {
                                                                // With the filter off, every document's NoteID is
                                                                // kept, up to the demo limit.
                                                                if (m_ExportFilter.EmailDateFilter)
                                                                {
                                                                    // Starts at DateTime.MinValue so that a DBNull
                                                                    // DeliveredDate falls through to the PostedDate
                                                                    // check.
                                                                    DateTime dtRestSite = DateTime.MinValue;
                                                                    // The filter date comes from DeliveredDate and falls
                                                                    // back to PostedDate only when DeliveredDate yields
                                                                    // DateTime.MinValue. When both are missing, the item
                                                                    // passes only if the From date is DateTime.MinValue.
                                                                    if (!((Array)_FolderDoc.GetItemValue("DeliveredDate")).GetValue(0).Equals(System.DBNull.Value))
                                                                    {
                                                                        // A first value whose text is empty counts as no
                                                                        // delivery date.
                                                                        if (!string.IsNullOrEmpty(((Array)_FolderDoc.GetItemValue("DeliveredDate")).GetValue(0).ToString()))
                                                                        {
                                                                            // Unlike the calendar crawl, there is no text
                                                                            // fallback here. A value that is not a DateTime
                                                                            // throws into the crawl's catch, which stops
                                                                            // collection for the rest of this folder.
                                                                            dtRestSite = (DateTime)((Array)_FolderDoc.GetItemValue("DeliveredDate")).GetValue(0);
                                                                        }
                                                                        else
                                                                        {
                                                                            // This empty-text case leads on to the PostedDate
                                                                            // check below.
                                                                            dtRestSite = DateTime.MinValue;
                                                                        }
                                                                    }
                                                                    // PostedDate is read only when DeliveredDate gave
                                                                    // nothing usable.
                                                                    if (dtRestSite == DateTime.MinValue)
                                                                    {
                                                                        // A DBNull PostedDate leaves the date at
                                                                        // DateTime.MinValue.
                                                                        if (!((Array)_FolderDoc.GetItemValue("PostedDate")).GetValue(0).Equals(System.DBNull.Value))
                                                                        {
                                                                            // An empty PostedDate text also counts as no date.
                                                                            if (!string.IsNullOrEmpty(((Array)_FolderDoc.GetItemValue("PostedDate")).GetValue(0).ToString()))
                                                                            {
                                                                                // A PostedDate that is not a DateTime throws into
                                                                                // the crawl's catch, just like DeliveredDate.
                                                                                dtRestSite = (DateTime)((Array)_FolderDoc.GetItemValue("PostedDate")).GetValue(0);
                                                                            }
                                                                            else
                                                                            {
                                                                                // This empty-text case leaves the date at
                                                                                // DateTime.MinValue.
                                                                                dtRestSite = DateTime.MinValue;
                                                                            }
                                                                        }
                                                                    }


                                                                    // Both limits are inclusive on the date part. For
                                                                    // example, a mail delivered 5 March at 23:59 passes
                                                                    // a 5 March To limit.
                                                                    if (dtRestSite.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && dtRestSite.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                                                    {
                                                                        // Only the NoteID is kept, and the document is
                                                                        // reopened by ID in the copy pass.
                                                                        docCol.Add(_FolderDoc.NoteID);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Unfiltered folders keep every document's NoteID.
                                                                    docCol.Add(_FolderDoc.NoteID);
                                                                }
                                                            }
                                                            //demo version code 
                                                            if (m_bIsDemoVersion && crawlingFolderDoc > 13)
                                                            {
                                                                // At the demo break the current document stays in
                                                                // _FolderDoc and is released after the loop. With
                                                                // the check before the increment, at most 15 IDs per
                                                                // folder are kept.
                                                                break;
                                                            }


                                                            // The current document is held so it can be released
                                                            // after GetNextDocument has used it as the starting
                                                            // point.
                                                            NotesDocument TobeReleased = _FolderDoc;
                                                            // Here crawlingFolderDoc is incremented before the
                                                            // null check, unlike the calendar loop. The previous
                                                            // document is released even when no next document
                                                            // exists.
                                                            _FolderDoc = objFolder.GetNextDocument(_FolderDoc);

                                                            // Counting before the null check means the counter
                                                            // equals the number of documents moved past,
                                                            // including the last.
                                                            crawlingFolderDoc++;

                                                            // For example, with 3 entries the third pass finds
                                                            // no next document, the counter reaches 3, and the
                                                            // loop stops here.
                                                            if (_FolderDoc == null)
                                                            {
                                                                // On this path the local is not cleared, but the
                                                                // loop ends, so the released wrapper is not used
                                                                // again.
                                                                Marshal.ReleaseComObject(TobeReleased);
                                                                // _FolderDoc is null after this break, so the
                                                                // release after the loop does nothing.
                                                                break;
                                                            }

                                                            // On the normal path the previous document is
                                                            // released once the next one is held.
                                                            Marshal.ReleaseComObject(TobeReleased);
                                                        }
                                                    }
                                                    catch (Exception f2)
                                                    {
                                                        // The NSF name line comes first, as in the other
                                                        // handlers.
                                                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                                                        // The message says getOtherFolder and not the
                                                        // method's full name, so log searches need that
                                                        // text.
                                                        m_objLogFile.Error("NsfToPST Conversion -> getOtherFolder[Whileloop-NoteId]" + f2.Message);
                                                        // The stack trace follows on its own line.
                                                        m_objLogFile.Error("Stack Strace ::" + f2.StackTrace);
                                                    }


                                                    // This releases the document held after a demo
                                                    // break, after reaching the entry count, or after a
                                                    // crawl failure.
                                                    if (_FolderDoc != null)
                                                        Marshal.ReleaseComObject(_FolderDoc);

                                                    // Cleared so the copy pass starts with no document
                                                    // held.
                                                    _FolderDoc = null;

                                                    // The copy pass runs even after a crawl failure,
                                                    // over whatever IDs were collected.
                                                    try
                                                    {
                                                        // IDs are handled in collection order, which is view
                                                        // order.
                                                        for (int counter = 0; counter < docCol.Count; counter++)
                                                        {
                                                            try
                                                            {
                                                                // Each document is handled in its own try block, so
                                                                // one failing ID is logged with its NoteID and the
                                                                // loop moves on to the next.
                                                                _FolderDoc = _serverDatabase.GetDocumentByID(docCol[counter].ToString());
                                                                // An unresolved ID is not logged. It only raises the
                                                                // counter.
                                                                if (_FolderDoc == null)
                                                                {
                                                                    // An ID that no longer resolves is counted under
                                                                    // m_iOtherContact.
                                                                    m_iOtherContact++;
                                                                }
                                                                // Only resolved documents are classified by Form.
                                                                if (_FolderDoc != null)
                                                                {
                                                                    // The "as" cast gives null when the first Form value
                                                                    // is not a string.
                                                                    String strForm = ((Array)_FolderDoc.GetItemValue("Form")).GetValue(0) as String;

                                                                    // The mail forms are compared case-insensitively,
                                                                    // while the other forms below must match case
                                                                    // exactly. A missing Form item gives null here,
                                                                    // which throws on ToUpper and is caught by the
                                                                    // per-document handler.
                                                                    if (strForm == "" ||
                                                                        strForm.ToUpper() == "MEMO" ||
                                                                        strForm.ToUpper() == "REPLY" ||
                                                                        strForm.ToUpper() == "RETURN RECEIPT" ||
                                                                        strForm.ToUpper() == "TRACE REPORT" ||
                                                                        strForm.ToUpper() == "NONDELIVERY REPORT")
                                                                    {
                                                                        // Mail items are copied only when mail export is
                                                                        // selected. Otherwise they are neither copied nor
                                                                        // logged.
                                                                        if (m_ExportFilter.MailSelected)
                                                                        {
                                                                            // The nesting level, leaf name and path passed here
                                                                            // are the same ones used to create the folder.
                                                                            addMailTableData(attachmentPath, _FolderDoc, iNestingLevel, strFolderName, strFolderPath);
                                                                        }
                                                                    }
                                                                    else if (strForm == "Appointment" || strForm == "Notice")
                                                                    {
                                                                        // Subject and From are taken from their first
                                                                        // values. A value that is not a string becomes null.
                                                                        String strSubject = ((Array)_FolderDoc.GetItemValue("Subject")).GetValue(0) as String;
                                                                        // From is read only for the migration log entry.
                                                                        String strFrom = ((Array)_FolderDoc.GetItemValue("From")).GetValue(0) as String;
                                                                        // This stays DateTime.MinValue when both
                                                                        // STARTDATETIME and DeliveredDate are DBNull.
                                                                        DateTime mailDateTime = DateTime.MinValue;
                                                                        DateTime validDateTime = DateTime.MinValue;
                                                                        // STARTDATETIME is cast directly, so a value that is
                                                                        // not a DateTime throws to the per-document catch
                                                                        // and the entry is neither logged nor counted.
                                                                        if (!((Array)_FolderDoc.GetItemValue("STARTDATETIME")).GetValue(0).Equals(System.DBNull.Value))
                                                                        {
                                                                            // An empty text form of STARTDATETIME is treated as
                                                                            // no date.
                                                                            if (!string.IsNullOrEmpty(((Array)_FolderDoc.GetItemValue("STARTDATETIME")).GetValue(0).ToString()))
                                                                            {
                                                                                // STARTDATETIME is used only if DeliveredDate,
                                                                                // checked next, is DBNull.
                                                                                mailDateTime = (DateTime)((Array)_FolderDoc.GetItemValue("STARTDATETIME")).GetValue(0);
                                                                            }
                                                                            else
                                                                            {
                                                                                // This sets DateTime.MinValue for an empty
                                                                                // STARTDATETIME.
                                                                                mailDateTime = DateTime.MinValue;
                                                                            }
                                                                        }
                                                                        // DeliveredDate, when present, overwrites the
                                                                        // STARTDATETIME value. The logged date therefore
                                                                        // prefers DeliveredDate.
                                                                        if (!((Array)_FolderDoc.GetItemValue("DeliveredDate")).GetValue(0).Equals(System.DBNull.Value))
                                                                        {
                                                                            // An empty DeliveredDate text resets the date to
                                                                            // DateTime.MinValue, even when STARTDATETIME had a
                                                                            // value.
                                                                            if (!string.IsNullOrEmpty(((Array)_FolderDoc.GetItemValue("DeliveredDate")).GetValue(0).ToString()))
                                                                            {
                                                                                // DeliveredDate replaces the STARTDATETIME value
                                                                                // when present.
                                                                                mailDateTime = (DateTime)((Array)_FolderDoc.GetItemValue("DeliveredDate")).GetValue(0);
                                                                            }
                                                                            else
                                                                            {
                                                                                // Here an empty DeliveredDate wipes out a valid
                                                                                // STARTDATETIME.
                                                                                mailDateTime = DateTime.MinValue;
                                                                            }
                                                                        }

                                                                        // validDateTime is always DateTime.MinValue at this
                                                                        // point, so it always takes mailDateTime.
                                                                        if (validDateTime == DateTime.MinValue) { validDateTime = mailDateTime; }

                                                                        // The empty debug line separates each found entry in
                                                                        // the log.
                                                                        m_objLogFile.Debug("");
                                                                        // This marker text matches the entry type written by
                                                                        // the updateMigrationLogFile call below.
                                                                        m_objLogFile.Debug("[getOtherFolderTable]-> CalenderEntryFound");
                                                                        // DateTime.ToString uses the current culture, so the
                                                                        // logged date text differs by machine. A missing
                                                                        // date logs DateTime.MinValue's text.
                                                                        updateMigrationLogFile(m_strNsfFolderPath, strSubject, strFrom, validDateTime.ToString(), "CalenderEntryFound", _FolderDoc.NoteID.ToString());
                                                                        // The counter is raised after the log call, so an
                                                                        // entry whose log call throws is not counted.
                                                                        m_iOtherCalender++;
                                                                    }
                                                                    else if (strForm == "Task")
                                                                    {
                                                                        // Task entries get the same empty separator line in
                                                                        // the debug log.
                                                                        m_objLogFile.Debug("");
                                                                        // This marker matches the entry type passed to
                                                                        // updateMigrationLogFile below.
                                                                        m_objLogFile.Debug("[getOtherFolderTable]-> TODOEntryFound");

                                                                        // These locals start empty and are overwritten
                                                                        // below. A first value that is not a string becomes
                                                                        // null.
                                                                        string strSubjectT = "";
                                                                        string strFromT = "";
                                                                        // default(DateTime) equals DateTime.MinValue, so a
                                                                        // DBNull STARTDATETIME logs the same text as an
                                                                        // empty one.
                                                                        DateTime mailDateTimeT = default(DateTime);
                                                                        // The task's Subject is read from its first value.
                                                                        strSubjectT = ((Array)_FolderDoc.GetItemValue("Subject")).GetValue(0) as String;
                                                                        // The task's From is read from its first value.
                                                                        strFromT = ((Array)_FolderDoc.GetItemValue("From")).GetValue(0) as String;
                                                                        // Only STARTDATETIME is checked for tasks. There is
                                                                        // no DeliveredDate override as in the calendar
                                                                        // branch.
                                                                        if (!((Array)_FolderDoc.GetItemValue("STARTDATETIME")).GetValue(0).Equals(System.DBNull.Value))
                                                                        {
                                                                            if (!string.IsNullOrEmpty(((Array)_FolderDoc.GetItemValue("STARTDATETIME")).GetValue(0).ToString()))
                                                                            {
                                                                                // The direct cast throws for a value that is not a
                                                                                // DateTime, sending the document to the per-document
                                                                                // catch.
                                                                                mailDateTimeT = (DateTime)((Array)_FolderDoc.GetItemValue("STARTDATETIME")).GetValue(0);
                                                                            }
                                                                            else if (((Array)_FolderDoc.GetItemValue("STARTDATETIME")).GetValue(0).ToString() == null)
                                                                            {
                                                                                // This branch sets the same DateTime.MinValue as the
                                                                                // final else.
                                                                                mailDateTimeT = DateTime.MinValue;
                                                                            }
                                                                            else
                                                                            {
                                                                                // Any other non-date text also gives
                                                                                // DateTime.MinValue.
                                                                                mailDateTimeT = DateTime.MinValue;
                                                                            }
                                                                        }
                                                                        // Task entries are logged with the folder path,
                                                                        // subject, sender and start date as text.
                                                                        updateMigrationLogFile(m_strNsfFolderPath, strSubjectT, strFromT, mailDateTimeT.ToString(), "TODOEntryFound", _FolderDoc.NoteID.ToString());
                                                                        // As with calendar entries, the count rises only
                                                                        // after a successful log call.
                                                                        m_iOtherTask++;
                                                                    }
                                                                    else if (strForm == "Person")
                                                                    {
                                                                        // Contacts are logged by FullName and
                                                                        // InternetAddress in place of subject and sender.
                                                                        String strPerson = ((Array)_FolderDoc.GetItemValue("FullName")).GetValue(0) as String;
                                                                        // A missing or non-string InternetAddress gives
                                                                        // null.
                                                                        String strPersonMail = ((Array)_FolderDoc.GetItemValue("InternetAddress")).GetValue(0) as String;

                                                                        // Unlike calendar and task entries, the contact
                                                                        // counter rises before the log call, so it counts
                                                                        // even if that call throws.
                                                                        m_iOtherContact++;
                                                                        // An empty string is passed where the other branches
                                                                        // pass a date.
                                                                        updateMigrationLogFile(m_strNsfFolderPath, strPerson, strPersonMail, "", "ContactEntryFound", _FolderDoc.NoteID.ToString());
                                                                    }
                                                                    else if (strForm == "Journal")
                                                                    {
                                                                        // Journal entries get the same separator line as the
                                                                        // others.
                                                                        m_objLogFile.Debug("");
                                                                        // This marker matches the entry type used in the log
                                                                        // call below.
                                                                        m_objLogFile.Debug("[getOtherFolderTable]-> JournalEntryFound");
                                                                        // The journal counter rises before any item is read,
                                                                        // so a journal document that later throws is still
                                                                        // counted.
                                                                        m_iOtherJournal++;

                                                                        // Only Subject is read. The sender argument is
                                                                        // passed as an empty string.
                                                                        string strSubjectJ = ((Array)_FolderDoc.GetItemValue("Subject")).GetValue(0) as String;

                                                                        // default(DateTime) leaves DateTime.MinValue when
                                                                        // DiaryDate is DBNull.
                                                                        DateTime mailDateTime = default(DateTime);

                                                                        // DiaryDate is the only date read for journal
                                                                        // entries.
                                                                        if (!((Array)_FolderDoc.GetItemValue("DiaryDate")).GetValue(0).Equals(System.DBNull.Value))
                                                                        {
                                                                            // An empty DiaryDate text gives DateTime.MinValue
                                                                            // below.
                                                                            if (!string.IsNullOrEmpty(((Array)(_FolderDoc.GetItemValue("DiaryDate"))).GetValue(0).ToString()))
                                                                            {
                                                                                // A DiaryDate that is not a DateTime throws to the
                                                                                // per-document catch, after the counter has already
                                                                                // risen.
                                                                                mailDateTime = (DateTime)((Array)(_FolderDoc.GetItemValue("DiaryDate"))).GetValue(0);
                                                                            }
                                                                            else if (((Array)(_FolderDoc.GetItemValue("DiaryDate"))).GetValue(0).ToString() == null)
                                                                            {
                                                                                // This branch gives DateTime.MinValue, the same as
                                                                                // the else below.
                                                                                mailDateTime = DateTime.MinValue;
                                                                            }
                                                                            else
                                                                            {
                                                                                // Non-date text also gives DateTime.MinValue.
                                                                                mailDateTime = DateTime.MinValue;
                                                                            }
                                                                        }

                                                                        // The date text is culture-dependent, as in the
                                                                        // other branches.
                                                                        updateMigrationLogFile(m_strNsfFolderPath, strSubjectJ, "", mailDateTime.ToString(), "JournalEntryFound", _FolderDoc.NoteID.ToString());
                                                                    }
                                                                    else
                                                                    {
                                                                        // These defaults are kept when reading Subject or
                                                                        // From throws, since that failure is swallowed
                                                                        // below.
                                                                        string strSubjectUknown = "";
                                                                        // The sender stays empty if reading From fails.
                                                                        string strFromUnknown = "";

                                                                        // Unknown forms must not fail on missing items, so
                                                                        // read errors here are swallowed and logging still
                                                                        // happens.
                                                                        try
                                                                        {
                                                                            // A non-string Subject gives null rather than
                                                                            // throwing.
                                                                            strSubjectUknown = ((Array)_FolderDoc.GetItemValue("Subject")).GetValue(0) as String;

                                                                            // If reading Subject throws, From is not read either
                                                                            // and keeps its empty default.
                                                                            strFromUnknown = ((Array)_FolderDoc.GetItemValue("From")).GetValue(0) as String;
                                                                        }
                                                                        catch (Exception) { }

                                                                        // A null Form throws earlier, on ToUpper, so strForm
                                                                        // here is always a non-empty, non-null form name.
                                                                        m_objLogFile.Debug("");
                                                                        // The form name is logged so unhandled form types
                                                                        // can be found later.
                                                                        m_objLogFile.Debug("[getOtherFolderTable]-> SForm[Unknown] : " + strForm);
                                                                        // The subject may be empty or null here, depending
                                                                        // on which read failed.
                                                                        m_objLogFile.Debug("-> Subject : " + strSubjectUknown);
                                                                        // "Property Unavailable" is passed in place of a
                                                                        // date, and the form name is built into the entry
                                                                        // type text.
                                                                        updateMigrationLogFile(m_strNsfFolderPath, strSubjectUknown, strFromUnknown, "Property Unavailable", "SForm[Unknown] : " + strForm, _FolderDoc.NoteID.ToString());
                                                                    }

                                                                    // Release happens inside the per-document try block,
                                                                    // so a document whose handling throws is not
                                                                    // released here. It is released by the per-document
                                                                    // catch instead.
                                                                    if (_FolderDoc != null)
                                                                        Marshal.ReleaseComObject(_FolderDoc);

                                                                    // Clearing here means the per-document catch finds
                                                                    // nothing to release when the failure came after
                                                                    // this point.
                                                                    _FolderDoc = null;
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                                // Only the NSF name, folder path and NoteID are
                                                                // logged, not the exception message, so the cause
                                                                // has to be found from the ID.
                                                                m_objLogFile.Error("NSF Name : " + m_strNSFName + " Folder Path : " + m_strNsfFolderPath + " DocID : " + docCol[counter].ToString());

                                                                // This releases the document whose handling threw,
                                                                // before the next ID is fetched.
                                                                if (_FolderDoc != null)
                                                                    Marshal.ReleaseComObject(_FolderDoc);

                                                                // Cleared so the next pass and the post-folder
                                                                // release do not touch a released wrapper.
                                                                _FolderDoc = null;
                                                            }

                                                        }

                                                        // The stopwatch keeps running across folders and is
                                                        // only stopped after a folder's copy loop completes.
                                                        oCurrTimer1.Stop();
                                                    }
                                                    catch (Exception f1)
                                                    {
                                                        // This catch is reached only by failures outside the
                                                        // per-document try, and it skips the stopwatch Stop.
                                                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                                                        // The message names getOtherFolder, not the method's
                                                        // full name.
                                                        m_objLogFile.Error("NsfToExchange Conversion -> getOtherFolder[ForLoop-GetDocId]" + f1.Message);
                                                        // The stack trace goes on its own line.
                                                        m_objLogFile.Error("Stack Strace ::" + f1.StackTrace);
                                                    }
                                                }

                                                // The list goes out of use here, and the next folder
                                                // builds its own.
                                                docCol = null;
                                            }

                                        }
                                    }
                                    // The report uses the view's full entry count and
                                    // m_iPstMailCnt, which is reset to zero for each folder.
                                    // Folders skipped as excluded are still reported.
                                    addFolderReport(m_strNsfFolderPath, objFolder.AllEntries.Count.ToString(), m_iPstMailCnt.ToString());
                                }
                            }

                            // At a normal finish nothing is held here. The check covers folders
                            // where a document was left in the field.
                            if (_FolderDoc != null)
                                Marshal.ReleaseComObject(_FolderDoc);

                            // Cleared so the next view starts with no document.
                            _FolderDoc = null;

                            // Folders filtered out by the OtherFolder setting, and all user
                            // folders, are released here.
                            if (objFolder != null)
                            {
                                Marshal.ReleaseComObject(objFolder);
                                // obj and objFolder are the same RCW after the "as" cast, so this
                                // single release covers both.
                            }

                            // Cleared so the next entry starts from the reset at the top of the
                            // loop.
                            objFolder = null;
                            // A forced collection after each folder lets the released Domino COM
                            // wrappers be finalized before the next folder is opened.
                            GC.Collect();
                        }

                    }
                    catch (Exception f4)
                    {
                        // An exception on one view is logged and the walk goes on to the next
                        // view. The release lines above are skipped for that view.
                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                        // The prefix here is "For Loop", though the enclosing loop is a foreach
                        // over views.
                        m_objLogFile.Error("[For Loop]" + f4.Message);
                        // The stack trace follows on its own line.
                        m_objLogFile.Error("Stack Strace :: " + f4.StackTrace);

                    }
                }
            }
            catch (Exception f1)
            {
                // Only failures outside the per-view try end the method, such as a null database
                // or a null view list.
                m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                // This message names getOtherFolderTable, unlike the inner handlers.
                m_objLogFile.Error("NsfToExchangeConversion -> getOtherFolderTable() : " + f1.Message);
                // The stack trace follows on its own line.
                m_objLogFile.Error("Stack Strace :: " + f1.StackTrace);
            }
        }

        /// <summary>
        /// Returns true when the upper-cased path contains any excluded entry as whole path
        /// segments. This catches subfolders of an excluded folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool checkChildOfExcludeFolder(string p_strFolderPath, ArrayList p_arrExcludedFolders)
        {
            // Stays false for an empty exclusion list, and also when the loop throws before
            // finding a match.
            Boolean iSubFoldersExists = false;
            // A null path or a list element that is not a string throws into the catch, and false
            // is returned unless a match was already found.
            try
            {
                // Each element is cast to string by foreach. Entries are not upper-cased here, so
                // a lower-case entry never matches a path that has letters.
                foreach (string strExclude in p_arrExcludedFolders)
                {
                    // Both sides are wrapped in '\' so only whole segments match. For example
                    // "Work\\Old\\2014" becomes "\\WORK\\OLD\\2014\\", which contains "\\OLD\\"
                    // and "\\WORK\\OLD\\" but not "\\OL\\".
                    if (("\\" + p_strFolderPath.ToUpper() + "\\").Contains("\\" + strExclude + "\\"))
                    {
                        // The first matching entry is enough, so later entries are not checked.
                        iSubFoldersExists = true;
                        break;
                    }
                }
            }
            catch (Exception mExp)
            {
                // Errors are logged as a single line, with the message before the stack trace.
                m_objLogFile.Error("NsfToExchangeConversion class -> checkChildOfExcludeFolder() : " + mExp.Message + "Stack Strace : " + mExp.StackTrace);
            }

            // The caller skips the folder only on true, so a failure inside this method lets the
            // folder through.
            return iSubFoldersExists;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using Domino;
using System.Data;
using log4net;
using log4net.Repository;
using log4net.Config;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;
using System.Management.Automation;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// Returns the first value of item key as a string. The result is null when that value is
        /// not a string. On any exception, such as an empty value array or a failed cast, it logs
        /// the message and the item name and returns the empty string.
        /// </summary>
        private string readCalendarAttribute(NotesDocument docCalendarDoc, string key)
        {
            string strValue = null;
            try
            {
                // GetItemValue is cast to Object[] and only index 0 is read. If the array is
                // empty, the index throws and the catch below turns the result into "".
                strValue = ((Object[])docCalendarDoc.GetItemValue(key))[0] as string;
            }
            catch (Exception e)
            {
                strValue = "";
                m_objLogFile.Error("NsfToExchangeConversion class -> readCalendarAttribute() :: " + e.Message);
                m_objLogFile.Error("Property Name :: " + key);
            }
            return strValue;
        }

        /// <summary>
        /// Converts one calendar document whose Form is "Schedule" into arguments for
        /// createScheduleItem. It merges date-only and time-only fields into full start and end
        /// times and joins its categories. Documents with any other Form are left alone, but every
        /// document passed in is released in finally, so the caller must not touch it afterwards.
        /// </summary>
        private void addScheduleCalenderData(NotesDocument docCalendarDoc)
        {
            // Declared outside the try so the catch can still report the subject and start time
            // that were read before a failure. If the failure comes earlier, they stay null and
            // the default DateTime.
            string strMeetingSubject = null;
            DateTime meetingStartTime = new DateTime();
            try
            {
                // Only "Schedule" documents are converted. If the Form item has no values, the
                // index throws and the document is logged as a failure.
                if (((Object[])docCalendarDoc.GetItemValue("Form"))[0].ToString() == "Schedule")
                {
                    string strlocation = null;
                    if (((Object[])docCalendarDoc.GetItemValue("AppointmentType"))[0].ToString() == "2")
                    {
                        // Appointment type = 2 is to be used for all day events
                    }
                    // The as-cast gives null when the first Body value is not a string, so the
                    // body passed on can be null.
                    String strBodyText = ((Object[])docCalendarDoc.GetItemValue("Body"))[0] as String;
                    strMeetingSubject = ((Object[])docCalendarDoc.GetItemValue("Subject"))[0] as String;

                    DateTime dtTimeBasedStartTime = new DateTime();
                    DateTime dtTimeBasedEndTime = new DateTime();
                    DateTime dtDateBasedStartTime = new DateTime();
                    DateTime dtDateBasedEndTime = new DateTime();
                    meetingStartTime = new DateTime();
                    DateTime meetingEndTime = new DateTime();
                    String strStartTime = null;
                    String strEndTime = null;
                    DateTime dtStartTime = new DateTime();
                    DateTime dtEndTime = new DateTime();
                    // get Start Date time
                    if (!((Object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].Equals(System.DBNull.Value))
                    {
                        // Each date item has three outcomes. A DBNull first value leaves the
                        // variable at its default, an empty string form sets DateTime.MinValue,
                        // and anything else is cast to DateTime. A value of another type throws
                        // InvalidCastException and ends the whole document in the catch.
                        if (!String.IsNullOrEmpty(((Object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].ToString()))
                        {
                            dtTimeBasedStartTime = (DateTime)((Object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0];
                        }
                        else
                        {
                            dtTimeBasedStartTime = DateTime.MinValue;
                        }
                    }
                    //get End Date time
                    if (!((Object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].ToString()))
                        {
                            dtTimeBasedEndTime = (DateTime)((Object[])docCalendarDoc.GetItemValue("EndDateTime"))[0];
                        }
                        else
                        {
                            dtTimeBasedEndTime = DateTime.MinValue;
                        }
                    }
                    //get Start Date
                    if (!((Object[])docCalendarDoc.GetItemValue("StartDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docCalendarDoc.GetItemValue("StartDate"))[0].ToString()))
                        {
                            dtDateBasedStartTime = (DateTime)((Object[])docCalendarDoc.GetItemValue("StartDate"))[0];
                        }
                        else
                        {
                            dtDateBasedStartTime = DateTime.MinValue;
                        }
                    }
                    //get End Date 
                    if (!((Object[])docCalendarDoc.GetItemValue("EndDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docCalendarDoc.GetItemValue("EndDate"))[0].ToString()))
                        {
                            dtDateBasedEndTime = (DateTime)((Object[])docCalendarDoc.GetItemValue("EndDate"))[0];
                        }
                        else
                        {
                            dtDateBasedEndTime = DateTime.MinValue;
                        }
                    }
                    // get Start Time
                    if (!((Object[])docCalendarDoc.GetItemValue("StartTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docCalendarDoc.GetItemValue("StartTime"))[0].ToString()))
                        {
                            // StartTime is kept both as text and as a DateTime. The text goes to
                            // createScheduleItem, and the DateTime supplies the time of day when
                            // STARTDATETIME carries only midnight.
                            strStartTime = ((Object[])docCalendarDoc.GetItemValue("StartTime"))[0].ToString();
                            dtStartTime = (DateTime)((Object[])docCalendarDoc.GetItemValue("StartTime"))[0];
                        }
                        else
                        {
                            strStartTime = null;
                        }
                    }
                    // get End Time
                    if (!((Object[])docCalendarDoc.GetItemValue("EndTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docCalendarDoc.GetItemValue("EndTime"))[0].ToString()))
                        {
                            // Same as StartTime: the text and the parsed value both go on.
                            // strEndTime stays null when EndTime is DBNull or empty.
                            strEndTime = ((Object[])docCalendarDoc.GetItemValue("EndTime"))[0].ToString();
                            dtEndTime = (DateTime)((Object[])docCalendarDoc.GetItemValue("EndTime"))[0];
                        }
                        else
                        {
                            strEndTime = null;
                        }
                    }
                    // When STARTDATETIME sits at exactly midnight, the date is taken from it and
                    // the time from StartTime. For example, day D at 00:00:00 with StartTime
                    // 09:30:00 gives day D at 09:30:00. If StartTime was missing, dtStartTime is
                    // still 00:00:00 and the result stays at midnight.
                    if (dtTimeBasedStartTime.Hour == 0 && dtTimeBasedStartTime.Minute == 0 && dtTimeBasedStartTime.Second == 0)
                    {
                        meetingStartTime = new DateTime(dtTimeBasedStartTime.Year, dtTimeBasedStartTime.Month, dtTimeBasedStartTime.Day, dtStartTime.Hour, dtStartTime.Minute, dtStartTime.Second);
                    }
                    else
                    {
                        // Otherwise STARTDATETIME is rebuilt from its parts down to the second.
                        // Milliseconds are dropped and Kind becomes Unspecified.
                        meetingStartTime = new DateTime(dtTimeBasedStartTime.Year, dtTimeBasedStartTime.Month, dtTimeBasedStartTime.Day, dtTimeBasedStartTime.Hour, dtTimeBasedStartTime.Minute, dtTimeBasedStartTime.Second);
                    }

                    // The end time uses the same rule with EndDateTime and EndTime. Midnight on
                    // EndDateTime takes its time of day from EndTime.
                    if (dtTimeBasedEndTime.Hour == 0 && dtTimeBasedEndTime.Minute == 0 && dtTimeBasedEndTime.Second == 0)
                    {
                        meetingEndTime = new DateTime(dtTimeBasedEndTime.Year, dtTimeBasedEndTime.Month, dtTimeBasedEndTime.Day, dtEndTime.Hour, dtEndTime.Minute, dtEndTime.Second);
                    }
                    else
                    {
                        meetingEndTime = new DateTime(dtTimeBasedEndTime.Year, dtTimeBasedEndTime.Month, dtTimeBasedEndTime.Day, dtTimeBasedEndTime.Hour, dtTimeBasedEndTime.Minute, dtTimeBasedEndTime.Second);
                    }
                    // Categories are joined into one comma-separated string. Empty and non-string
                    // entries are skipped.
                    String strCategory = null; // contains comma seperated property
                    String strSingleCategory = null; // contains single category for each iteration
                    String strCategoryItem = null;
                    // An item with no values gives an empty category string, not null.
                    if (((Object[])docCalendarDoc.GetItemValue("Category")).Length > 0)
                    {
                        strSingleCategory = ((Object[])docCalendarDoc.GetItemValue("Category"))[0] as string;
                        if (strSingleCategory != null)
                        {
                            // The item is read again on every pass. For values "A", "" and "B",
                            // the loop builds "A,B," and the trailing comma is cut below, giving
                            // "A,B".
                            for (int iCategoryCount = 0; iCategoryCount < ((Object[])docCalendarDoc.GetItemValue("Category")).Length; iCategoryCount++)
                            {
                                strCategoryItem = ((Object[])docCalendarDoc.GetItemValue("Category"))[iCategoryCount] as string;
                                if (strCategoryItem != null && strCategoryItem != "")
                                {
                                    strCategory = strCategory + strCategoryItem + ",";
                                }
                            }
                            if (strCategory != null && strCategory != "")
                            {
                                // This removes the last character, which is always the separator
                                // added after the final kept value.
                                strCategory = strCategory.Remove(strCategory.Length - 1);
                            }
                            else
                            {
                                strCategory = "";
                            }
                        }
                        else
                        {
                            // This branch runs only when the first value is not a string, so the
                            // as-cast gives null here and strCategory ends up null.
                            strCategory = ((Object[])docCalendarDoc.GetItemValue("Category"))[0] as string;
                        }
                    }
                    else
                    {
                        strCategory = "";
                    }
                    // This value comes from the Location item. strlocation is a separate variable
                    // declared above and set only to null, and both are passed on.
                    String strLocation = ((Object[])docCalendarDoc.GetItemValue("Location"))[0] as String;
                    // Encrypted documents are not converted. They are only counted in
                    // m_iEncryptedCalendar.
                    if (!docCalendarDoc.IsEncrypted)
                    {
                        // The arguments go by position. Both the merged meeting times and the raw
                        // date and time parts are passed, so createScheduleItem can choose which
                        // to use.
                        createScheduleItem(strBodyText, strMeetingSubject, strCategory, meetingStartTime, meetingEndTime, dtDateBasedStartTime, dtDateBasedEndTime, strStartTime, strEndTime, strlocation, strLocation, dtStartTime, dtEndTime);
                    }
                    else
                    {
                        m_iEncryptedCalendar++;
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged against the NSF folder with the subject and start time
                // read so far, plus the document's NoteID. The sender field is left empty because
                // schedule documents do not read one.
                updateMigrationLogFile(m_strNsfFolderPath, strMeetingSubject, "", meetingStartTime.ToString(), "addScheduleCalenderData() : " + ex.Message, docCalendarDoc.NoteID.ToString());
                //Log the error.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> addScheduleCalenderData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                if (docCalendarDoc != null)
                {
                    // The COM wrapper is released whether conversion succeeded or failed.
                    Marshal.ReleaseComObject(docCalendarDoc);
                }
                docCalendarDoc = null;
            }
        }

        private void insertTodoData(NotesView toDoView, NotesDocument docTodoDoc, string attachmentPath)
        {
            try
            {
                int iCounter = 0;
                while (docTodoDoc != null)
                {
                    iCounter += 1;
                    //retrive the next document in the colelction.
                    docTodoDoc = toDoView.GetNextDocument(docTodoDoc);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> insertTodoData() :  On " + ex.StackTrace + ex.Message);
            }
        }

        //This will add Task documents to Datatable to do bulk insert in Exchange.
        private void addToDoTableData(NotesDocument docTodoDoc, string attachmentPath)
        {
            // Kept outside the try so the catch can report the subject, sender and start date of
            // the failing task.
            string strToDoSubject = null;
            string strFROMADDRESS = null;
            DateTime taskStartDate = new DateTime();

            try
            {
                // Only documents whose Form is "Task" are staged and created. All others are only
                // released in finally.
                if (((Object[])docTodoDoc.GetItemValue("Form"))[0].ToString() == "Task")
                {

                    // This marker is passed to getAttachment and fills the second and third
                    // columns of the staged row.
                    string strTodo = "ToDo";
                    NotesItem itemBody = docTodoDoc.GetFirstItem("Body");
                    string strRichTextBodyText = "";
                    // Body is taken through ToString rather than an as-cast. A non-string first
                    // value therefore becomes its text form instead of null.
                    string strBodyText = ((Object[])docTodoDoc.GetItemValue("Body"))[0].ToString();

                    string strToDoSubject1 = (((Object[])docTodoDoc.GetItemValue("Subject"))[0] as String);


                    // Each of these fields takes only the first value of its item and is null when
                    // that value is not a string. An item with an empty value array throws and
                    // sends the whole task to the catch.
                    string strALARMS = ((Object[])docTodoDoc.GetItemValue("Alarms"))[0] as String;
                    string strALT_CHAIR = ((Object[])docTodoDoc.GetItemValue("AltChair"))[0] as String;
                    string strAPPT_UNID = ((Object[])docTodoDoc.GetItemValue("ApptUNID"))[0] as String;
                    string strBLIND_COPY_TO = ((Object[])docTodoDoc.GetItemValue("BlindCopyTo"))[0] as String;

                    string strCATEGORY = null; // contains comma seperated property
                    string strSingleCategory = null; // contains single category for each iteration

                    // Same joining rule as the schedule categories, except that known short codes
                    // are first replaced by their full names.
                    if (((Object[])docTodoDoc.GetItemValue("Categories")).Length > 0)
                    {
                        strSingleCategory = ((Object[])docTodoDoc.GetItemValue("Categories"))[0] as string;
                        if (strSingleCategory != null)
                        {
                            for (int intCategoryCount = 0; intCategoryCount < ((Object[])docTodoDoc.GetItemValue("Categories")).Length; intCategoryCount++)
                            {
                                strSingleCategory = ((Object[])docTodoDoc.GetItemValue("Categories"))[intCategoryCount] as string;
                                if (strSingleCategory != null && strSingleCategory != "")
                                {
                                    string strCategoryValue = strSingleCategory;
                                    // Codes H, V, P, C, PC and T are expanded, and anything else
                                    // passes through unchanged. For example, values "P", "PC" and
                                    // "X" give "Projects,Phone Calls,X".
                                    switch (strCategoryValue)
                                    {
                                        case "H":
                                            strSingleCategory = "Holiday";
                                            break;
                                        case "V":
                                            strSingleCategory = "Vacation";
                                            break;
                                        case "P":
                                            strSingleCategory = "Projects";
                                            break;
                                        case "C":
                                            strSingleCategory = "Clients";
                                            break;
                                        case "PC":
                                            strSingleCategory = "Phone Calls";
                                            break;
                                        case "T":
                                            strSingleCategory = "Travel";
                                            break;
                                        default:
                                            break;
                                    }
                                    // Each kept value is followed by a comma, and the last comma
                                    // is removed after the loop.
                                    strCATEGORY = strCATEGORY + strSingleCategory + ",";
                                }
                            }
                            if (strCATEGORY != null && strCATEGORY != "")
                            {
                                strCATEGORY = strCATEGORY.Remove(strCATEGORY.Length - 1);
                            }
                            else
                            {
                                strCATEGORY = "";
                            }
                        }
                        else
                        {
                            // Reached only when the first value is not a string, so strCATEGORY
                            // becomes null here.
                            strCATEGORY = ((Object[])docTodoDoc.GetItemValue("Categories"))[0] as string;
                        }
                    }
                    else
                    {
                        strCATEGORY = "";
                    }
                    string strCHAIR = ((Object[])docTodoDoc.GetItemValue("Chair"))[0] as String;
                    string strCLIENT_SUPPORTS_ALT_NAME = ((Object[])docTodoDoc.GetItemValue("ClientSupportsAltName"))[0] as String;
                    string strCOPY_TO = ((Object[])docTodoDoc.GetItemValue("CopyTo"))[0] as String;
                    string strDEFAULT_MAIL_SAVE_OPTION = ((Object[])docTodoDoc.GetItemValue("DefaultMailSaveOptions"))[0] as String;
                    string strDISP_DUPLICATE_ENTRY = ((Object[])docTodoDoc.GetItemValue("dispDuplicateEntry"))[0] as String;
                    string strDISP_READ_REPEAT_DATE_LIST = ((Object[])docTodoDoc.GetItemValue("dispReadRepeatDateList"))[0] as String;
                    string strDISP_REPEAT_ADJUST = ((Object[])docTodoDoc.GetItemValue("dispRepeatAdjust"))[0] as String;
                    string strDISP_REPEAT_DATE_LIST = ((Object[])docTodoDoc.GetItemValue("dispRepeatDateList"))[0] as String;
                    string strDISP_REPEAT_TEXT = ((Object[])docTodoDoc.GetItemValue("dispRepeatText"))[0] as String;
                    string strDSP_ALARM_DAYS = ((Object[])docTodoDoc.GetItemValue("dspAlarmDays"))[0] as String;
                    string strDSP_GROUP_OWNERSHIP = ((Object[])docTodoDoc.GetItemValue("dspGroupOwnership"))[0] as String;
                    string strDSP_GROUP_OWNERSHIP_1 = ((Object[])docTodoDoc.GetItemValue("dspGroupOwnership_1"))[0] as String;
                    string strDSP_HISTORY = ((Object[])docTodoDoc.GetItemValue("DspHistory"))[0] as String;
                    string strDSP_OPTIONS = ((Object[])docTodoDoc.GetItemValue("dspOptions"))[0] as String;
                    // DueDate1 and DueDate_1 are read as strings. They are null when the item
                    // holds a date rather than text.
                    string strDUE_DATE_TIME = ((Object[])docTodoDoc.GetItemValue("DueDate1"))[0] as String;
                    string strDUE_DATE_1 = ((Object[])docTodoDoc.GetItemValue("DueDate_1"))[0] as String;
                    string strENCRYPT = ((Object[])docTodoDoc.GetItemValue("Encrypt"))[0] as String;
                    string strENTERBLIND_COPY_TO = ((Object[])docTodoDoc.GetItemValue("EnterBlindCopyTo"))[0] as String;
                    string strENTER_COPY_TO = ((Object[])docTodoDoc.GetItemValue("EnterCopyTo"))[0] as String;
                    string strENTER_SENDTO = ((Object[])docTodoDoc.GetItemValue("EnterSendTo"))[0] as String;
                    string strEXCLUDE_FROM_VIEW = ((Object[])docTodoDoc.GetItemValue("ExcludeFromView"))[0] as String;
                    string strFORM = ((Object[])docTodoDoc.GetItemValue("Form"))[0] as String;
                    strFROMADDRESS = ((Object[])docTodoDoc.GetItemValue("From"))[0] as String;
                    string strINET_BLIND_COPY_TO = ((Object[])docTodoDoc.GetItemValue("InetBlindCopyTo"))[0] as String;
                    string strINET_COPY_TO = ((Object[])docTodoDoc.GetItemValue("InetCopyTo"))[0] as String;
                    string strINET_SEND_TO = ((Object[])docTodoDoc.GetItemValue("InetSendTo"))[0] as String;
                    string strLANGUAGE_PREFERENCE = ((Object[])docTodoDoc.GetItemValue("LanguagePreference"))[0] as String;
                    string strMAIL_OPTIONS = ((Object[])docTodoDoc.GetItemValue("MailOptions"))[0] as String;
                    string strNAME_PREFERENCE = ((Object[])docTodoDoc.GetItemValue("NamePreference"))[0] as String;
                    string strSENDTO = ((Object[])docTodoDoc.GetItemValue("SendTo"))[0] as String;
                    string strSIGN = ((Object[])docTodoDoc.GetItemValue("Sign"))[0] as String;
                    string strSMTPKEEPNOTESITEMS = ((Object[])docTodoDoc.GetItemValue("SMTPKeepNotesItems"))[0] as String;
                    string strSTARTDATE = ((Object[])docTodoDoc.GetItemValue("StartDate1"))[0] as String;
                    string strSTARTDATE_1 = ((Object[])docTodoDoc.GetItemValue("StartDate_1"))[0] as String;
                    strToDoSubject = ((Object[])docTodoDoc.GetItemValue("Subject"))[0] as String;
                    string strTASK_TYPE = ((Object[])docTodoDoc.GetItemValue("TaskType"))[0] as String;

                    // Neither value is changed in this method, so both go into the row as
                    // Double.MinValue.
                    double dblEndTime = Double.MinValue;
                    double dblEstTime = Double.MinValue;

                    string strIMPORTANCE = ((Object[])docTodoDoc.GetItemValue("Importance"))[0] as String;
                    string strIMPORTANCE_1 = ((Object[])docTodoDoc.GetItemValue("Importance_1"))[0] as String;
                    string m_DisplayStatus = ((Object[])docTodoDoc.GetItemValue("DisplayStatus"))[0] as String;
                    // Convert.ToInt32 throws on DBNull or non-numeric text, which moves the whole
                    // task to the catch. A numeric value is converted, with fractions rounded.
                    int m_status = Convert.ToInt32(((Object[])docTodoDoc.GetItemValue("DueState"))[0]);
                    System.DateTime m_DueDateTime = DateTime.MinValue;
                    // The date items below follow the same rule. DBNull or an empty string form
                    // leaves DateTime.MinValue, and any other value must be a DateTime or the cast
                    // throws.
                    if (!((Object[])docTodoDoc.GetItemValue("DueDateTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docTodoDoc.GetItemValue("DueDateTime"))[0].ToString()))
                        {
                            m_DueDateTime = (DateTime)((Object[])docTodoDoc.GetItemValue("DueDateTime"))[0];
                        }
                        else
                        {
                            if (((Object[])docTodoDoc.GetItemValue("DueDateTime"))[0].ToString() == null)
                            {
                                m_DueDateTime = DateTime.MinValue;
                            }
                            else
                            {
                                m_DueDateTime = DateTime.MinValue;
                            }
                        }
                    }

                    System.DateTime m_taskDueDate = DateTime.MinValue;
                    if (!((Object[])docTodoDoc.GetItemValue("DueDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docTodoDoc.GetItemValue("DueDate"))[0].ToString()))
                        {
                            m_taskDueDate = (DateTime)((Object[])docTodoDoc.GetItemValue("DueDate"))[0];
                        }
                        else
                        {
                            if (((Object[])docTodoDoc.GetItemValue("DueDate"))[0].ToString() == null)
                            {
                                m_taskDueDate = DateTime.MinValue;
                            }
                            else
                            {
                                m_taskDueDate = DateTime.MinValue;
                            }
                        }
                    }

                    System.DateTime m_taskAppendEndTimeDate = DateTime.MinValue;

                    if (!((Object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].ToString()))
                        {
                            m_taskAppendEndTimeDate = (DateTime)((Object[])docTodoDoc.GetItemValue("AppendEndTime"))[0];
                        }
                        else
                        {
                            if (((Object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].ToString() == null)
                            {
                                m_taskAppendEndTimeDate = DateTime.MinValue;
                            }
                            else
                            {
                                m_taskAppendEndTimeDate = DateTime.MinValue;
                            }
                        }
                    }

                    System.DateTime m_taskEndDate = DateTime.MinValue;
                    if (!((Object[])docTodoDoc.GetItemValue("EndDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docTodoDoc.GetItemValue("EndDate"))[0].ToString()))
                        {
                            m_taskEndDate = (DateTime)((Object[])docTodoDoc.GetItemValue("EndDate"))[0];
                        }
                        else
                        {
                            if (((Object[])docTodoDoc.GetItemValue("EndDate"))[0].ToString() == null)
                            {
                                m_taskEndDate = DateTime.MinValue;
                            }
                            else
                            {
                                m_taskEndDate = DateTime.MinValue;
                            }
                        }
                    }

                    System.DateTime m_taskAppendStartTime = DateTime.MinValue;
                    if (!((Object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].ToString()))
                        {
                            m_taskAppendStartTime = (DateTime)((Object[])docTodoDoc.GetItemValue("AppendStartTime"))[0];
                        }
                        else
                        {
                            if (((Object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].ToString() == null)
                            {
                                m_taskAppendStartTime = DateTime.MinValue;
                            }
                            else
                            {
                                m_taskAppendStartTime = DateTime.MinValue;
                            }
                        }
                    }
                    // This writes to the variable declared before the try, so the catch can log
                    // the start date that was reached.
                    taskStartDate = DateTime.MinValue;
                    if (!((Object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].ToString()))
                        {
                            taskStartDate = (DateTime)((Object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0];
                        }
                        else
                        {
                            if (((Object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].ToString() == null)
                            {
                                taskStartDate = DateTime.MinValue;
                            }
                            else
                            {
                                taskStartDate = DateTime.MinValue;
                            }
                        }
                    }

                    System.DateTime m_taskStartDate = DateTime.MinValue;
                    if (!((Object[])docTodoDoc.GetItemValue("StartDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docTodoDoc.GetItemValue("StartDate"))[0].ToString()))
                        {
                            m_taskStartDate = (DateTime)((Object[])docTodoDoc.GetItemValue("StartDate"))[0];
                        }
                        else
                        {
                            if (((Object[])docTodoDoc.GetItemValue("StartDate"))[0].ToString() == null)
                            {
                                m_taskStartDate = DateTime.MinValue;
                            }
                            else
                            {
                                m_taskStartDate = DateTime.MinValue;
                            }
                        }
                    }

                    System.DateTime m_taskDateCompleted = DateTime.MinValue;
                    if (!((Object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0].Equals(System.DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0].ToString()))
                        {
                            m_taskDateCompleted = (DateTime)((Object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0];
                        }
                        else
                        {
                            if (((Object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0].ToString() == null)
                            {
                                m_taskDateCompleted = DateTime.MinValue;
                            }
                            else
                            {
                                m_taskDateCompleted = DateTime.MinValue;
                            }
                        }
                    }

                    //get attachment
                    string strAttachment = null;
                    // Attachments are extracted only when the note has a $File item. Otherwise
                    // strAttachment stays null in the row.
                    if (docTodoDoc.HasItem("$File"))
                    {
                        strAttachment = getAttachment(docTodoDoc, strTodo, attachmentPath);
                    }

                    DataRowCollection drcToDoRow = ToDoTable.Rows;
                    drcToDoRow.Add(0, strTodo, strTodo, strALARMS, strALT_CHAIR, m_taskAppendEndTimeDate, m_taskAppendStartTime, strAPPT_UNID, strBLIND_COPY_TO, strBodyText, strRichTextBodyText, strCATEGORY, strCHAIR, strCLIENT_SUPPORTS_ALT_NAME, strCOPY_TO, strDEFAULT_MAIL_SAVE_OPTION, strDISP_DUPLICATE_ENTRY, strDISP_READ_REPEAT_DATE_LIST, strDISP_REPEAT_ADJUST, strDISP_REPEAT_DATE_LIST, strDISP_REPEAT_TEXT, strDSP_ALARM_DAYS, strDSP_GROUP_OWNERSHIP, strDSP_GROUP_OWNERSHIP_1, strDSP_HISTORY, strDSP_OPTIONS, m_taskDueDate, strDUE_DATE_TIME, m_DueDateTime, strENCRYPT, m_taskEndDate, strENTERBLIND_COPY_TO, strENTER_COPY_TO, strENTER_SENDTO, strEXCLUDE_FROM_VIEW, strFORM, strFROMADDRESS, strIMPORTANCE, strIMPORTANCE_1, strINET_BLIND_COPY_TO,
                        strINET_COPY_TO, strINET_SEND_TO, strLANGUAGE_PREFERENCE, strMAIL_OPTIONS, strNAME_PREFERENCE, strSENDTO, dblEstTime, strSIGN, strSMTPKEEPNOTESITEMS, m_taskStartDate, strSTARTDATE, taskStartDate, strToDoSubject, strTASK_TYPE, dblEndTime, "False", strAttachment, m_DisplayStatus, m_taskDateCompleted, m_status);

                    DataRow drLocalRow = ToDoTable.Rows[0];
                    if (drLocalRow != null)
                    {
                        try
                        {
                            // Check whether TODOTask already Exist or not in the list
                            if (m_objListOfToDoUNID.Contains(strAPPT_UNID))
                            {
                                // Skip creating the task again.
                            }
                            else
                            {
                                // Tasks whose ApptUNID is already in m_objListOfToDoUNID are
                                // skipped. The list is shared across calls, so each UNID leads to
                                // at most one createTaskItem call.
                                createTaskItem(drLocalRow);
                                // An empty UNID is never recorded, so every task with an empty
                                // ApptUNID is created, even when several share that value.
                                if (strAPPT_UNID != "")
                                {
                                    m_objListOfToDoUNID.Add(strAPPT_UNID);
                                }
                            }
                        }
                        finally
                        {
                            // The staged row is removed even if createTaskItem throws. The
                            // exception then goes on to the outer catch.
                            ToDoTable.Rows.Remove(drLocalRow);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // The failure is logged with the subject, sender and start date read so far, plus
                // the note's NoteID, and the task is not retried here.
                updateMigrationLogFile(m_strNsfFolderPath, strToDoSubject, strFROMADDRESS, taskStartDate.ToString(), "addToDoTableData() : " + ex.Message, docTodoDoc.NoteID.ToString());
                //Log the error.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> addToDoTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            finally
            {
                if (docTodoDoc != null)
                {
                    // The task document's COM wrapper is released in every outcome, so the caller
                    // must not reuse it.
                    Marshal.ReleaseComObject(docTodoDoc);

                }
                docTodoDoc = null;
            }
        }

        /// <summary>
        /// Converts one journal document into createJournalItem arguments: subject, body, creation
        /// time, diary date and joined categories. Unlike the schedule and task methods, it makes
        /// no Form check, so every document passed in is converted. It also releases the document
        /// in finally.
        /// </summary>
        private void addJournalTableData(NotesDocument docJournal)
        {
            string strJOURNALSubject = null;
            DateTime m_Date = new DateTime();
            try
            {
                string strJOURNALForm = ((Object[])docJournal.GetItemValue("Form"))[0] as string;
                strJOURNALSubject = ((Object[])docJournal.GetItemValue("Subject"))[0] as String;

                String strJOURNALBody = ((Object[])docJournal.GetItemValue("Body"))[0] as String;

                m_Date = DateTime.MinValue;
                // Same date rule as above. DBNull or empty leaves DateTime.MinValue, and any other
                // value is cast to DateTime.
                if (!((Object[])docJournal.GetItemValue("DiaryDate"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((Object[])docJournal.GetItemValue("DiaryDate"))[0].ToString()))
                    {
                        m_Date = (DateTime)((Object[])docJournal.GetItemValue("DiaryDate"))[0];
                    }
                    else
                    {
                        if (((Object[])docJournal.GetItemValue("DiaryDate"))[0].ToString() == null)
                        {
                            m_Date = DateTime.MinValue;
                        }
                        else
                        {
                            m_Date = DateTime.MinValue;
                        }
                    }
                }

                System.DateTime m_jornalTimeCreated = DateTime.MinValue;
                if (!((Object[])docJournal.GetItemValue("TimeCreated"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((Object[])docJournal.GetItemValue("TimeCreated"))[0].ToString()))
                    {
                        m_jornalTimeCreated = (DateTime)((Object[])docJournal.GetItemValue("TimeCreated"))[0];
                    }
                    else
                    {
                        if (((Object[])docJournal.GetItemValue("TimeCreated"))[0].ToString() == null)
                        {
                            m_jornalTimeCreated = DateTime.MinValue;
                        }
                        else
                        {
                            m_jornalTimeCreated = DateTime.MinValue;
                        }
                    }
                }

                // Categories are joined with commas and empty or non-string entries are skipped. A
                // non-string first value makes the result null, and an empty item gives "".
                string strCATEGORY = null; // contains comma seperated property
                string strSingleCategory = null; // contains single category for each iteration
                string strCategoryItem = null;
                if (((Object[])docJournal.GetItemValue("Categories")).Length > 0)
                {

                    strSingleCategory = ((Object[])docJournal.GetItemValue("Categories"))[0] as string;
                    if (strSingleCategory != null)
                    {
                        for (int iCategoryCount = 0; iCategoryCount < ((Object[])docJournal.GetItemValue("Categories")).Length; iCategoryCount++)
                        {
                            strCategoryItem = ((Object[])docJournal.GetItemValue("Categories"))[iCategoryCount] as string;
                            if (strCategoryItem != null && strCategoryItem != "")
                            {
                                strCATEGORY = strCATEGORY + strCategoryItem + ",";
                            }
                        }
                        if (strCATEGORY != null && strCATEGORY != "")
                        {
                            strCATEGORY = strCATEGORY.Remove(strCATEGORY.Length - 1);
                        }
                        else
                        {
                            strCATEGORY = "";
                        }
                    }
                    else
                    {
                        strCATEGORY = ((Object[])docJournal.GetItemValue("Categories"))[0] as string;
                    }
                }
                else
                {
                    strCATEGORY = "";
                }
                // The arguments go by position, with the creation time before the diary date.
                createJournalItem(strJOURNALSubject, strJOURNALBody, m_jornalTimeCreated, m_Date, strCATEGORY);
            }
            catch (Exception ex)
            {
                // No NoteID is logged for journal failures, only the subject and the diary date
                // read so far.
                updateMigrationLogFile(m_strNsfFolderPath, strJOURNALSubject, "", m_Date.ToString(), "addJournalTableData() : " + ex.Message, "");
                //Log the error.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> addJournalTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            finally
            {
                if (docJournal != null)
                {
                    // Released in every outcome, so the caller gives up the journal document when
                    // it calls this method.
                    Marshal.ReleaseComObject(docJournal);

                }
                docJournal = null;
            }
        }
    }
}

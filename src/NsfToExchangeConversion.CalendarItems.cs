/*
 * Builds calendar appointments in a Redemption mailbox from migrated calendar data, and prepares
 * the calendar folder they go into. createCalenderTypeFolders sets the shared m_objDestFolder, and
 * both item builders add to that folder, so it has to run before them. createScheduleItem takes
 * loose values, looks for a match by subject and start/end through Items.Find, and adds an
 * appointment only when none exists. createCalenderItem fills an appointment from a DataRow. For
 * repeating rows it hands the recurrence pattern to per-unit helpers, or for custom repeats to
 * setCustomReccurrance, which creates one appointment per listed date. Saved items raise the
 * shared counters, handled row IDs go into m_objListOfAppt, and errors are logged per item, not
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using log4net;
using PrinoVex.MailMigration;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Redemption;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// Sensitivity value written by createCalenderItem when a row's PublicAccess field is
        /// anything other than "1".
        /// </summary>
        private const int OL_SENSITIVITY_PRIVATE = 2;

        /// <summary>
        /// Adds one appointment built from separate values unless the destination folder already
        /// holds one with the same subject and start/end. A null p_StartTime or p_EndTime marks the
        /// item as all-day. Any failure is logged to the migration log and the error log, and it
        /// does not reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createScheduleItem(string p_strBody, string p_strSubject, string p_strCategory, DateTime p_StartDateTime,
            DateTime p_EndDateTime,DateTime p_StartDate,DateTime p_EndDate, string p_StartTime, string p_EndTime, string p_AppointmentType,
            string p_Location, DateTime dtTimeStart, DateTime dtTimeEnd)
        {
            RDOAppointmentItem objItem = null;
            RDOItems objItems = null;
            RDOAppointmentItem objFoundItem = null;
            // Stays false in this method, so ANSIDateFormat is always asked for the full
            // date-and-time text used by the Find filter.
            bool p_IsRecurring = false;

            try
            {
                // The Items collection of the folder chosen earlier by createCalenderTypeFolders;
                // it is released in the finally block.
                objItems = (RDOItems)m_objDestFolder.Items;
                

                // With either time missing the event is treated as all-day, and its end moves one
                // day later, so a last day of 10 becomes 11. This happens before the Find filter
                // is built, so duplicate matching compares against the shifted end.
                if (p_StartTime == null || p_EndTime == null)
                {
                    if (p_EndDateTime != DateTime.MinValue)
                    {
                        p_EndDateTime = p_EndDateTime.AddDays(1.0);
                    }
                }

                if (p_strSubject != null)
                {
                    if (p_strSubject != "")
                    {
                        // Single quotes are stripped because the subject is embedded inside
                        // single-quoted literals in the Find filter. The stripped subject is also
                        // the one saved on the new item.
                        p_strSubject = p_strSubject.Replace("'", "");
                    }
                }
                // Gives text such as "YYYY-03-07 09:05:00" for month 3, day 7, hour 9, minute 5,
                // second 0.
                string dtStartDate = ANSIDateFormat(p_StartDateTime.Year, p_StartDateTime.Month, p_StartDateTime.Day, p_StartDateTime.Hour, p_StartDateTime.Minute, p_StartDateTime.Second, p_IsRecurring);
                string dtEndDate = ANSIDateFormat(p_EndDateTime.Year, p_EndDateTime.Month, p_EndDateTime.Day, p_EndDateTime.Hour, p_EndDateTime.Minute, p_EndDateTime.Second, p_IsRecurring);

                #region Redemption modified code
                #region Redemption
                // The filter is chosen by which ends are known. When both start and end are
                // MinValue no search is made, objFoundItem stays null, and a new item is always
                // added.
                if (p_EndDateTime != DateTime.MinValue && p_StartDateTime != DateTime.MinValue)
                {
                    objFoundItem = (RDOAppointmentItem)objItems.Find("[Subject] = '"+p_strSubject+"' and [Start] = '"+dtStartDate+"' and [End] = '"+ dtEndDate +"' ");    
                }
                else if (p_EndDateTime == DateTime.MinValue && p_StartDateTime != DateTime.MinValue)
                {
                   objFoundItem = (RDOAppointmentItem)objItems.Find("[Subject] = '"+p_strSubject+"' and [Start] = '"+dtStartDate+"'") ;
                }
                else if (p_StartDateTime == DateTime.MinValue && p_EndDateTime != DateTime.MinValue)
                {
                    objFoundItem = (RDOAppointmentItem)objItems.Find("[Subject] = '"+p_strSubject+"' and [End] = '"+dtEndDate+"'") ;
                } 
                #endregion
                #endregion
               
                // Only an unmatched entry creates an item; a match is left untouched and the
                // counters do not move.
                if (objFoundItem == null)
                {
                    #region Redemption added lines
                    objItem = (RDOAppointmentItem)objItems.Add(m_objDestFolder.DefaultItemType);

                    #endregion

                    objItem.Body = p_strBody;
                    
                    objItem.Subject = p_strSubject;
                    objItem.Categories = p_strCategory;
                    // Same condition as the end-date shift above, so all-day items get the already
                    // extended end.
                    if (p_StartTime == null || p_EndTime == null)
                    {
                        objItem.AllDayEvent = true;
                
                        objItem.Start = p_StartDateTime;
                        if (p_EndDateTime != DateTime.MinValue)
                        {
                            // An end earlier than the start is not assigned, and the item keeps
                            // whatever end the library gives it.
                            if (p_EndDateTime >= p_StartDateTime)
                            {
                                objItem.End = p_EndDateTime;
                            }
                        }
                    }
                    else
                    {
                        // Even with both times present, the caller can force an all-day item by
                        // passing "AllDayEvent".
                        if (p_AppointmentType == "AllDayEvent")
                        {
                            objItem.AllDayEvent = true;
                            objItem.Start = p_StartDateTime;
                            if (p_EndDateTime != DateTime.MinValue)
                            {
                                if (p_EndDateTime >= p_StartDateTime)
                                {
                                    objItem.End = p_EndDateTime;
                                }
                            }
                        }
                        else
                        {

                            objItem.Start = p_StartDateTime;
                            DateTime objEndTime = DateTime.MinValue;
                            // Handles an end that falls before the start when an end time is
                            // known. The end is rebuilt on the start's date using dtTimeEnd's
                            // clock time: a start on day 5 at 14:00 and an end on day 4 at 15:00
                            // give an end of day 5 at 15:00.
                            if(p_EndDateTime < p_StartDateTime && p_EndTime != null ){
                               
                                objEndTime =  new DateTime(p_StartDateTime.Year, p_StartDateTime.Month, p_StartDateTime.Day, dtTimeEnd.Hour, dtTimeEnd.Minute, dtTimeEnd.Second);
                            }
                            else
                            {
                                objEndTime = p_EndDateTime;
                            }
                            // objEndTime is MinValue only when p_EndDateTime was MinValue and was
                            // not rebuilt, and then no end is set.
                            if (objEndTime != DateTime.MinValue)
                            {
                                if (objEndTime >= p_StartDateTime)
                                {
                                    objItem.End = objEndTime;
                                }
                            }
                        }
                    }

                    objItem.Location = p_Location;
                    // Reminders are switched off for every item this method creates.
                    objItem.ReminderSet = false;
                    // To save appointment item in Calender folder
                    objItem.Save();
                    
                    // Both counters rise only after Save returns, so a failed save is not counted.
                    m_iCalenderCnt++;
                    m_iPstCalendarCount++;
                }
            }
            catch (Exception e1)
            {
                // The failure is written to the per-folder migration log with subject and start,
                // and then to the error log with the stack trace.
                updateMigrationLogFile(m_strNsfFolderPath, p_strSubject, "", p_StartDateTime.ToString(), "createScheduleItem() : " + e1.Message, "");
                m_objLogFile.Error("NsfToExchangeConversion class -> createScheduleItem() : " + e1.Message);
                m_objLogFile.Error("Stack Strace :: " + e1.StackTrace);
                m_objLogFile.Error("Subject Name : "+p_strSubject);
            }
            finally
            {
                // The new item, the Items collection and any found match are each released here,
                // whether or not an exception occurred, and each reference is then cleared.
                if(objItem!=null)
                {
             Marshal.ReleaseComObject(objItem);
                }
                objItem = null;
                if(objItems!=null)
                {
                Marshal.ReleaseComObject(objItems);
                }
                objItems=null;
                if(objFoundItem!=null)
                {
                Marshal.ReleaseComObject(objFoundItem);
                }
                objFoundItem=null;
            } 
        }

        /// <summary>
        /// Create a new calendar folder
        /// </summary>
        /// <param name="p_iParentId"></param>
        /// <param name="p_strFolderName"></param>
        /// <param name="p_strFolderPath"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCalenderTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            #region Variables
            // Selects or creates the calendar folder under the mailbox root and stores it in
            // m_objDestFolder, which the item methods in this class write into. On failure the
            // error is logged, and m_objDestFolder keeps whatever the failing step left in it.
            string p_strFolderTempName;
            #endregion

            try
            {
                #region Assignment
                p_strFolderTempName = p_strFolderName;
                #endregion
                // The first attempt goes through createFolders using only the folder name.
                m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, p_strFolderTempName, (int)rdoDefaultFolders.olFolderCalendar);
                
                // If that attempt gives no folder, a parent ID of 0 adds a calendar folder
                // directly under the root by name. A positive ID retries createFolders with the
                // full folder path. A negative ID leaves m_objDestFolder null.
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(p_strFolderTempName,(int)rdoDefaultFolders.olFolderCalendar);
                    }
                    else if (p_iParentId > 0)
                    {
                        string p_strCalenderLocation=null;
                        // m_objParentFolder is cleared before the path-based createFolders call.
                        m_objParentFolder = null;
                        p_strCalenderLocation = p_strFolderPath;
                        m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, p_strCalenderLocation, (int)rdoDefaultFolders.olFolderCalendar);
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> createCalenderTypeFolders() :  On "+e.StackTrace  + e.Message);
            }
        }

        /// <summary>
        /// Convert Date in ANSI format
        /// </summary>
        /// <param name="p_iYear"></param>
        /// <param name="p_iMonth"></param>
        /// <param name="p_iDay"></param>
        /// <param name="p_iHr"></param>
        /// <param name="p_iMin"></param>
        /// <param name="p_iSec"></param>
        /// <param name="OnlyDate"></param>
        /// <returns> ANSI Date format </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ANSIDateFormat(int p_iYear, int p_iMonth, int p_iDay, int p_iHr, int p_iMin, int p_iSec, bool OnlyDate)
        {

            #region Variables
            // Formats date parts as "YYYY-MM-DD HH:MM:SS", or "YYYY-MM-DD" when OnlyDate is true.
            // Values below 10 get one leading zero. The year is not padded, so year 7 gives "7".
            // On an exception the error is logged and the empty string is returned.
            int iDt = 0;
            int iMon = 0;
            int iHr = 0;
            int iMin = 0;
            int iSec = 0;
            string strS = "";
            string strDt = "";
            string strMon = "";
            string strYr = "";
            string strHr = "";
            string strMin = "";
            string strdt = "";
            #endregion

            try
            {
                iMon = p_iMonth;
                iDt = p_iDay;
                iHr = p_iHr;
                iMin = p_iMin;
                iSec = p_iSec;
                strYr = p_iYear.ToString();

                // Each of month, day, hour, minute and second is padded the same way: 3 becomes
                // "03" and 12 stays "12".
                if (iMon < 10)
                {
                    strMon = "0" + iMon.ToString();
                }
                else
                {
                    strMon = iMon.ToString();
                }

                if (iDt < 10)
                {
                    strDt = "0" + iDt.ToString();
                }
                else
                {
                    strDt = iDt.ToString();
                }

                if (iHr < 10)
                {
                    strHr = "0" + iHr.ToString();
                }
                else
                {
                    strHr = iHr.ToString();
                }

                if (iMin < 10)
                {
                    strMin = "0" + iMin.ToString();
                }
                else
                {
                    strMin = iMin.ToString();
                }

                if (iSec < 10)
                {
                    strS = "0" + iSec.ToString();
                }
                else
                {
                    strS = iSec.ToString();
                }


                // The two layouts differ only in whether the time part is appended after a space.
                StringBuilder strBuilder = new StringBuilder(100);
                if (OnlyDate)
                {
                    strBuilder.AppendFormat("{0}-{1}-{2}", strYr, strMon, strDt);
                }
                else
                {
                    strBuilder.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", strYr, strMon, strDt, strHr, strMin, strS);
                }
                strdt = strBuilder.ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> ANSIDateFormat() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

            }
            return strdt;
        }
        /// <summary>
        /// Creates Appointment type Calendar item in mail box
        /// </summary>
        /// <param name="p_objDataRow">calendar record</param>
        /// <param name="str_dispRepeatDateList">Exceptional dates list</param>

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCalenderItem(System.Data.DataRow p_objDataRow, string str_dispRepeatDateList)
        {
            // Adds one appointment from a calendar DataRow. For rows whose Repeats field is "1" it
            // also sets up a recurrence pattern from the Repeat* columns. str_dispRepeatDateList
            // is the comma-separated list of instance dates that is passed on to the recurrence
            // helpers.
            bool p_IsRecurring = false;
            string p_strRepeats = "";
            String p_appointmentTypeText = "0";

            RDOAppointmentItem p_objAppointItem = null;
            RDORecurrencePattern p_objRecPattern = null;
            RDOItems p_objitems=null;
            int p_iRecurrenceDuration = 0;
            System.DateTime p_RecurrenceStart,p_RecurrenceEnd, p_CalendarStart,p_CalendarEnd;

            // These four casts run before the try block, so a missing column or a DBNull value
            // here throws to the caller and is not logged by this method.
            p_CalendarStart = (DateTime)p_objDataRow["StartTime"];
            p_CalendarEnd = (DateTime)p_objDataRow["EndTime"];
            p_RecurrenceStart = (DateTime)p_objDataRow["STARTDATETIME"];
            p_RecurrenceEnd = (DateTime)p_objDataRow["EndDateTime"];
            try
            {
                #region Redemption added lines
                // The item is added at once, so it exists in the folder's collection before any
                // field is checked; fields with DBNull are skipped with a debug message.
                p_objitems = (RDOItems)m_objDestFolder.Items;
                p_objAppointItem = (RDOAppointmentItem)p_objitems.Add(m_objDestFolder.DefaultItemType);
                #endregion
                if (p_objDataRow["Body"] != DBNull.Value)
                {
                    p_objAppointItem.Body = p_objDataRow["Body"].ToString();
                    
                }
                else
                {
                    m_objLogFile.Debug("Body field is null.");
                }
                if (p_objDataRow["Subject"] != DBNull.Value)
                {
                    p_objAppointItem.Subject = p_objDataRow["Subject"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Subject field is null.");
                }
                string categories = p_objDataRow["Categories"].ToString();
                if (p_objDataRow["Categories"] != DBNull.Value)
                {
                    p_objAppointItem.Categories = p_objDataRow["Categories"].ToString();
                }
                else
                {

                }
                if (p_objDataRow["From"] != DBNull.Value)
                {
                    p_objAppointItem.SenderName = p_objDataRow["From"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("From field is null.");
                }
                if (p_objDataRow["SendTo"] != DBNull.Value)
                {
                    p_objAppointItem.To = Convert.ToString(p_objDataRow["SendTo"]);
                }
                else
                {
                    m_objLogFile.Debug("SendTo field is null.");
                }
                if (p_objDataRow["Location"] != DBNull.Value)
                {
                    p_objAppointItem.Location = p_objDataRow["Location"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Location field is null.");
                }

                if (p_objDataRow["Resources"] != DBNull.Value)
                {
                    p_objAppointItem.Resources = p_objDataRow["Resources"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Resources field is null.");
                }
                #region Private and Chair fields
                try
                {

                    // A DBNull PublicAccess turns into the empty string, so it also makes the item
                    // private; only the exact text "1" leaves the sensitivity alone.
                    if (p_objDataRow["PublicAccess"].ToString() != "1")
                    {
                        p_objAppointItem.Sensitivity = OL_SENSITIVITY_PRIVATE;
                    }
                }
                catch (Exception e1)
                {
                    m_objLogFile.Error("NsfToExchangeConversion class -> createCalenderItem()[Private and Chair fields] : " + e1.Message);
                    m_objLogFile.Error("Stack Strace :: " + e1.StackTrace);

                }
                #endregion

                p_strRepeats = "";
                if (p_objDataRow["Repeats"] != DBNull.Value)
                {
                    p_strRepeats = p_objDataRow["Repeats"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Repeats field is null.");
                }
                DateTime actualStartDateTime; 
                DateTime actualEndDateTime;
                #region One time appointments
                // A non-repeating row takes its date from STARTDATETIME/EndDateTime and its clock
                // time from StartTime/EndTime. For example, a date of day 5 at 00:00 and a time
                // field of 09:30 give a start of day 5 at 09:30.
                if (p_strRepeats != "1")
                {
                    actualStartDateTime = new DateTime(p_RecurrenceStart.Year, p_RecurrenceStart.Month, p_RecurrenceStart.Day, p_CalendarStart.Hour, p_CalendarStart.Minute, p_CalendarStart.Second);
                    actualEndDateTime = new DateTime(p_RecurrenceEnd.Year, p_RecurrenceEnd.Month, p_RecurrenceEnd.Day, p_CalendarEnd.Hour, p_CalendarEnd.Minute, p_CalendarEnd.Second);
                    
                    // The raw STARTDATETIME is used only when day, month and year all differ from
                    // StartTime. A difference in just one or two of them still takes the combined
                    // value.
                    if (p_RecurrenceStart.Day != p_CalendarStart.Day && p_RecurrenceStart.Month != p_CalendarStart.Month && p_RecurrenceStart.Year != p_CalendarStart.Year)
                        p_objAppointItem.Start = p_RecurrenceStart;
                    else
                        p_objAppointItem.Start = actualStartDateTime;
                    if (p_RecurrenceEnd.Day != p_CalendarEnd.Day && p_RecurrenceEnd.Month != p_CalendarEnd.Month && p_RecurrenceEnd.Year != p_CalendarEnd.Year)
                        p_objAppointItem.End = p_RecurrenceEnd;
                    else
                        p_objAppointItem.End = actualEndDateTime;
                    // The row's ID is recorded in m_objListOfAppt when it is not empty; the same
                    // list is filled in the all-day, recurring and custom paths.
                    if (p_objDataRow["ApptUNID"].ToString() != "")
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());
                    }
                }
 		#endregion
                
                #region one day events
                else
                {
                    // A repeating row starts with the full STARTDATETIME and EndDateTime values;
                    // the recurrence pattern set further down refines them.
                    p_objAppointItem.Start = (DateTime)p_objDataRow["STARTDATETIME"];
                    p_objAppointItem.End = (DateTime)p_objDataRow["EndDateTime"];
                    
                }
                #endregion

                if (p_objDataRow["AppointmentType"] != DBNull.Value)
                {
                    p_appointmentTypeText = p_objDataRow["AppointmentType"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("AppointmentType field is null.");
                }
                // AppointmentType "2" replaces any start/end set above with the StartDate/EndDate
                // columns. The end moves one day later unless it is MinValue, so a last day of 10
                // ends on day 11.
                if (p_appointmentTypeText == "2") //All Day Event
                {
                    p_objAppointItem.Start = (DateTime)p_objDataRow["StartDate"];
                    DateTime dtEndDate = (DateTime)p_objDataRow["EndDate"];
                    if (dtEndDate != DateTime.MinValue)
                    {
                        dtEndDate = dtEndDate.AddDays(1);
                    }
                    p_objAppointItem.End = dtEndDate;
                    p_objAppointItem.AllDayEvent = true;
                    if (p_objDataRow["ApptUNID"].ToString() != "")
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());
                    }
                }

                if (p_objDataRow["AltFYINames"] != DBNull.Value)
                {
                    // These casts assume the Alt*Names columns hold strings; any other stored type
                    // throws, and the outer catch handles it.
                    p_objAppointItem.BCC = (string)p_objDataRow["AltFYINames"];
                }
                else
                {
                    m_objLogFile.Debug("AltFYINames field is null.");
                }
                if (p_objDataRow["AltOptionalNames"] != DBNull.Value)
                {
                    p_objAppointItem.OptionalAttendees = (string)p_objDataRow["AltOptionalNames"];
                }
                else
                {
                    m_objLogFile.Debug("AltOptionalNames field is null.");
                }

                if (p_objDataRow["AltRequiredNames"] != DBNull.Value)
                {
                    p_objAppointItem.RequiredAttendees = (string)p_objDataRow["AltRequiredNames"];
                }
                else
                {
                    m_objLogFile.Debug("AltRequiredNames field is null.");
                }

                //To resolve the recipients
                try
                {
                                // Recipient resolution failures are ignored, so the item is still
                                // saved with unresolved names.
                                p_objAppointItem.Recipients.ResolveAll(false, null);
                }
                catch { }
                //Set the Busy type (Free, Busy, Tentative, Out of Office)
                if (p_objDataRow["BusyPriority"] != DBNull.Value)
                {
                    // "1" marks the time busy and "2" marks it free; any other value leaves the
                    // item's default busy status.
                    switch (p_objDataRow["BusyPriority"].ToString())
                    {
                        case "1":
                            p_objAppointItem.BusyStatus = rdoBusyStatus.olBusy;
                            break;
                        case "2":
                            p_objAppointItem.BusyStatus = rdoBusyStatus.olFree;
                            break;
                    }
                }
                else
                {
                    m_objLogFile.Debug("$BusyPriority field is null.");
                }

                #region setting Reminder
                //Setting up Reminder options
                string p_strAlarmCheck = "";
                try
                {
                    // Errors anywhere in this reminder block are swallowed. Because ReminderSet is
                    // turned on before AlarmOffset is cast, a bad offset leaves the reminder on
                    // with its default lead time.
                    if (p_objDataRow["AlarmSet"] != DBNull.Value)
                    {
                        p_strAlarmCheck = p_objDataRow["AlarmSet"].ToString();
                    }
                    else
                    {
                        m_objLogFile.Debug("AlarmSet field is null.");
                    }
                    if (p_strAlarmCheck == "1")
                    {
                        p_objAppointItem.ReminderSet = true;
                        int iAlarmOffset = 0;
                        iAlarmOffset = (int)p_objDataRow["AlarmOffset"];
                        // Both branches store the absolute offset, so -15 and 15 each become a
                        // 15-minute reminder.
                        if (iAlarmOffset < 0)
                        {
                            int iTemp = Math.Abs(iAlarmOffset);
                            p_objAppointItem.ReminderMinutesBeforeStart = iTemp;
                        }
                        else
                        {
                            int iTemp = Math.Abs(iAlarmOffset);
                            p_objAppointItem.ReminderMinutesBeforeStart = iTemp;
                        }
                    }
                    else
                    {
                        p_objAppointItem.ReminderSet = false;
                    }
                }
                catch
                { }
                #endregion

                //Set the Recurrance type (Recurring / Non-Recurring)
                if (p_strRepeats == "1")
                {
                    string p_strRepeatFreq ="";
                    string p_strRepeatUnit = "";
                    string p_strDay = "";
                    string p_strInterval = "";
                    if (p_objDataRow["RepeatForUnit"] != DBNull.Value)
                        p_strDay = p_objDataRow["RepeatForUnit"].ToString();
                    else
                        m_objLogFile.Debug("RepeatForUnit field is null.");
                    if (p_objDataRow["RepeatInterval"] != DBNull.Value)
                        p_strInterval = p_objDataRow["RepeatInterval"].ToString();
                    else
                        m_objLogFile.Debug("RepeatInterval field is null.");
                    if (p_objDataRow["RepeatUnit"] != DBNull.Value)
                        p_strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                    else
                        m_objLogFile.Debug("RepeatUnit field is null.");
                    // Recurrance pattern
                    p_objRecPattern = p_objAppointItem.GetRecurrencePattern();
                    if (p_objDataRow["ApptUNID"].ToString() != "")
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());
                    }
                    // Only these units set a pattern through the helpers below. Any other
                    // non-empty unit leaves p_IsRecurring false, and the item is saved without
                    // pattern dates.
                    if (p_strRepeatUnit == "D" || p_strRepeatUnit == "YD" || p_strRepeatUnit=="W" 
                        || p_strRepeatUnit=="MD" || p_strRepeatUnit=="MP" || p_strRepeatUnit=="Y")
                    {
                        p_IsRecurring = true;
                    }
                    // A repeating row with no unit is sent to the custom branch by using a unit
                    // not handled in the switch.
                    if(p_strRepeats  =="1" && p_strRepeatUnit == "")
                    {
                        p_IsRecurring = true;
                        p_strRepeatUnit  ="C";
                    }
                    if (p_IsRecurring)
                    {

                        DateTime dtRepeatStartTime = DateTime.MinValue;
                        DateTime dtRepeatEndTime = DateTime.MinValue;
                        DateTime dtRecurrenceEnd = DateTime.MinValue;
                        try
                        {
                            // The pattern start is taken from the first date that is not MinValue,
                            // in the order RepeatStartDate, RepeatInstStartDateTime,
                            // CalendarStartDateTime. In the last two cases dtRepeatStartTime takes
                            // the same value.
                            if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatStartDate"])
                            {
                                if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatInstStartDateTime"])
                                {
                                    dtRepeatStartTime = (DateTime)p_objDataRow["CalendarStartDateTime"];
                                    p_objRecPattern.PatternStartDate = dtRepeatStartTime;
                                }
                                else
                                {
                                    dtRepeatStartTime = (DateTime)p_objDataRow["RepeatInstStartDateTime"];
                                    p_objRecPattern.PatternStartDate = dtRepeatStartTime;
                                }
                            }
                            else
                            {
                                DateTime dt, dt1;
                                dt = (DateTime)p_objDataRow["RepeatStartDate"];
                                // When RepeatStartDate carries a different clock time than
                                // STARTDATETIME, only its date is kept. The time comes from
                                // StartTime if STARTDATETIME is MinValue, and from STARTDATETIME
                                // otherwise.
                                if (dt.Hour != p_RecurrenceStart.Hour ||
                                    dt.Minute != p_RecurrenceStart.Minute || dt.Second != p_RecurrenceStart.Second)
                                {
                                    // Only a STARTDATETIME equal to MinValue makes this condition
                                    // true; the hour, minute and second checks are implied by it.
                                    if (p_RecurrenceStart == DateTime.MinValue && p_RecurrenceStart.Hour == 0 && p_RecurrenceStart.Minute == 0 && p_RecurrenceStart.Second == 0)
                                    {
                                        dt1 = new DateTime(dt.Year, dt.Month, dt.Day, p_CalendarStart.Hour, p_CalendarStart.Minute, p_CalendarStart.Second);
                                    }
                                    else
                                    {
                                        dt1 = new DateTime(dt.Year, dt.Month, dt.Day, p_RecurrenceStart.Hour, p_RecurrenceStart.Minute, p_RecurrenceStart.Second);
                                    }
                                }
                                else
                                {
                                    dt1 = dt;
                                }
                                dtRepeatStartTime = dt1;
                                p_objRecPattern.PatternStartDate = dt1;
                            }
                        }
                        catch (Exception e1)
                        {
                            // A failure while setting the start is logged at debug level, and the
                            // code still goes on to the unit helpers.
                            m_objLogFile.Debug("CreateCalendarItem()-> Set Recurrance Start Date :: " + e1.Message);
                            m_objLogFile.Debug("STack STrace :: " + e1.StackTrace);
                            
                        }


                        // Each helper receives the pattern by ref together with the row. The
                        // daily, weekly and both monthly helpers also get the instance-date list;
                        // "YD" and "Y" share the same yearly helper.
                        switch (p_strRepeatUnit)
                        {
                            case "D":
                                createDailyReccurrance(ref p_objRecPattern, p_objDataRow, str_dispRepeatDateList);
                                break;
                            case "YD":
                                createYearly(ref p_objRecPattern, p_objDataRow);
                                break;
                            case "W":
                                createWeeklyReccurrance(ref p_objRecPattern, p_objDataRow, str_dispRepeatDateList);
                                break;
                            case "MD":
                                createMonthlybyDate(ref p_objRecPattern, p_objDataRow, str_dispRepeatDateList);
                                break;
                            case "MP":
                                createMonthlybyDay(ref p_objRecPattern, p_objDataRow, str_dispRepeatDateList);
                                break;
                            case "Y":
                                createYearly(ref p_objRecPattern, p_objDataRow);
                                break;
                            // The custom branch saves standalone copies; the item built here is
                            // released without being saved.
                            default:
                                setCustomReccurrance(p_objDataRow, str_dispRepeatDateList);
                                // This return still runs the finally block, which releases the
                                // pattern, item and collection. None of the later steps runs: the
                                // end date, attachments, Save and both counters.
                                return;
                        }
                        if (p_objDataRow["RepeatHow"] != DBNull.Value)
                            p_strRepeatFreq = p_objDataRow["RepeatHow"].ToString();
                        else
                            m_objLogFile.Debug("RepeatHow field is null.");

                        // The pattern end is only set when RepeatHow is "U"; with any other value
                        // the pattern keeps the end the helpers left.
                        if (p_strRepeatFreq == "U")
                        {
                            // The instance end time is read outside the inner try, so a DBNull
                            // here throws to the outer catch and the item is not saved.
                            DateTime dtRepeatEndTime1 = (DateTime)p_objDataRow["RepeatInstEndDateTime"];
                            try
                            {
                                // Three cases follow: a RepeatUntil date, then no LastDate, then a
                                // LastDate. In each of them the duration is measured between two
                                // clock times on the pattern's start date.
                                if (DateTime.MinValue != (DateTime)p_objDataRow["RepeatUntil"])
                                {
                                    DateTime dtRepeatUntill = (DateTime)p_objDataRow["RepeatUntil"];
                                    if (p_RecurrenceEnd == DateTime.MinValue && p_RecurrenceEnd.Hour == 0 && p_RecurrenceEnd.Minute == 0 && p_RecurrenceEnd.Second == 0)
                                    {
                                        dtRecurrenceEnd = new DateTime(dtRepeatUntill.Year, dtRepeatUntill.Month, dtRepeatUntill.Day, p_CalendarEnd.Hour, p_CalendarEnd.Minute, p_CalendarEnd.Second);
                                        dtRepeatEndTime = new DateTime(dtRepeatStartTime.Year, dtRepeatStartTime.Month, dtRepeatStartTime.Day, p_CalendarEnd.Hour, p_CalendarEnd.Minute, p_CalendarEnd.Second);
                                    }
                                    else
                                    {
                                        dtRecurrenceEnd = new DateTime(dtRepeatUntill.Year, dtRepeatUntill.Month, dtRepeatUntill.Day, p_RecurrenceEnd.Hour, p_RecurrenceEnd.Minute, p_RecurrenceEnd.Second);
                                        dtRepeatEndTime = new DateTime(dtRepeatStartTime.Year, dtRepeatStartTime.Month, dtRepeatStartTime.Day, p_RecurrenceEnd.Hour, p_RecurrenceEnd.Minute, p_RecurrenceEnd.Second);
                                    }

                                    // calculateTimeDuration compares the start with an end built
                                    // on the same date. The start supplies the date and the end
                                    // clock time comes from EndTime or EndDateTime.
                                    calculateTimeDuration(dtRepeatStartTime,dtRepeatEndTime,out p_iRecurrenceDuration);
                                    p_objRecPattern.Duration = p_iRecurrenceDuration;


                                    // A list with no comma ends the pattern at ENDDATETIME; a list
                                    // such as "a,b,c" ends it at RepeatInstEndDateTime. A null
                                    // list throws here, and the catch below logs it.
                                    string[] datesList = str_dispRepeatDateList.Split(',');
                                    if(datesList!=null && datesList.Length ==1)
                                        p_objRecPattern.PatternEndDate  =(DateTime)p_objDataRow["ENDDATETIME"];
                                    else
                                        p_objRecPattern.PatternEndDate = dtRepeatEndTime1;
                                }
                                else if (DateTime.MinValue == (DateTime)p_objDataRow["LastDate"])
                                {
                                    // With neither RepeatUntil nor LastDate, a missing instance
                                    // end falls back to CalendarEndDateTime as the pattern end,
                                    // and no duration is set.
                                    if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatInstEndDateTime"])
                                    {
                                        p_objRecPattern.PatternEndDate = (DateTime)p_objDataRow["CalendarEndDateTime"];
                                    }
                                    else
                                    {
                                        p_CalendarEnd = (DateTime)p_objDataRow["EndTime"];
                                        if (p_RecurrenceEnd == DateTime.MinValue && p_RecurrenceEnd.Hour == 0 && p_RecurrenceEnd.Minute == 0 && p_RecurrenceEnd.Second == 0)
                                        {
                                            dtRecurrenceEnd = new DateTime(dtRepeatEndTime1.Year, dtRepeatEndTime1.Month, dtRepeatEndTime1.Day, p_CalendarEnd.Hour, p_CalendarEnd.Minute, p_CalendarEnd.Second);
                                            dtRepeatEndTime = new DateTime(dtRepeatStartTime.Year, dtRepeatStartTime.Month, dtRepeatStartTime.Day, p_CalendarEnd.Hour, p_CalendarEnd.Minute, p_CalendarEnd.Second);
                                        }
                                        else
                                        {
                                            dtRepeatEndTime = new DateTime(dtRepeatStartTime.Year, dtRepeatStartTime.Month, dtRepeatStartTime.Day, p_RecurrenceEnd.Hour, p_RecurrenceEnd.Minute, p_RecurrenceEnd.Second);
                                            dtRepeatEndTime = new DateTime(dtRepeatStartTime.Year, dtRepeatStartTime.Month, dtRepeatStartTime.Day, p_RecurrenceEnd.Hour, p_RecurrenceEnd.Minute, p_RecurrenceEnd.Second);
                                        }
                                        calculateTimeDuration(dtRepeatStartTime, dtRepeatEndTime, out p_iRecurrenceDuration);
                                        p_objRecPattern.Duration = p_iRecurrenceDuration;
                                        p_objRecPattern.PatternEndDate = dtRepeatEndTime1;

                                    }
                                }
                                else
                                {
                                    // With a LastDate present the duration is recomputed as above,
                                    // but the pattern end still comes from RepeatInstEndDateTime,
                                    // not from LastDate.
                                    DateTime dtLastDate = (DateTime)p_objDataRow["LastDate"];
                                    if (p_RecurrenceEnd == DateTime.MinValue && p_RecurrenceEnd.Hour == 0 && p_RecurrenceEnd.Minute == 0 && p_RecurrenceEnd.Second == 0)
                                    {
                                        dtRecurrenceEnd = new DateTime(dtLastDate.Year, dtLastDate.Month, dtLastDate.Day, p_CalendarEnd.Hour, p_CalendarEnd.Minute, p_CalendarEnd.Second);
                                        dtRepeatEndTime = new DateTime(dtRepeatStartTime.Year, dtRepeatStartTime.Month, dtRepeatStartTime.Day, p_CalendarEnd.Hour, p_CalendarEnd.Minute, p_CalendarEnd.Second);
                                    }
                                    else
                                    {
                                        dtRecurrenceEnd = new DateTime(dtLastDate.Year, dtLastDate.Month, dtLastDate.Day, p_RecurrenceEnd.Hour, p_RecurrenceEnd.Minute, p_RecurrenceEnd.Second);
                                        dtRepeatEndTime = new DateTime(dtRepeatStartTime.Year, dtRepeatStartTime.Month, dtRepeatStartTime.Day, p_RecurrenceEnd.Hour, p_RecurrenceEnd.Minute, p_RecurrenceEnd.Second);
                                    }
                                    calculateTimeDuration(dtRepeatStartTime, dtRepeatEndTime, out p_iRecurrenceDuration);

                                    p_objRecPattern.Duration = p_iRecurrenceDuration;
                                    p_objRecPattern.PatternEndDate = dtRepeatEndTime1;
                                }
                            }
                            catch (Exception e1)
                            {
                                // End-date failures are logged, and the item is still saved with
                                // whatever pattern values were already set.
                                m_objLogFile.Debug("CreateCalendarItem()-> Set Recurrance End Date :: " + e1.Message);
                                m_objLogFile.Error("Stack STrace :: " + e1.StackTrace);
                                
                            }
                        }

                    }
                }

                //To add Attachments

                string strCalAttachments = "";
                if (p_objDataRow["Attachments"] != DBNull.Value)
                {
                    strCalAttachments = p_objDataRow["Attachments"].ToString();
                }
                else
                {
                   
                }
                if (strCalAttachments != "")
                {
                    // The paths returned by getAttachmentPaths are added in order, with positions
                    // 1, 2, 3 and so on.
                    string[] attachmentPaths1 = getAttachmentPaths(strCalAttachments);
                    for (int iCount = 0; iCount < attachmentPaths1.Length; iCount++)
                    {
                        p_objAppointItem.Attachments.Add(attachmentPaths1[iCount], 1, (iCount+1),"");
                    }
                }

                // Everything set above is written by this single Save. If an exception is thrown
                // earlier, the appointment is not saved and the counters do not move.
                p_objAppointItem.Save();


                m_iCalenderCnt++;
                m_iPstCalendarCount++;

            }
            catch (Exception Ex)
            {
                // The failure log reads Subject, From and STARTDATETIME from the row by column
                // name.
                updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["Subject"].ToString(), p_objDataRow["From"].ToString(), p_RecurrenceStart.ToString(), "createCalenderItem() : " + Ex.Message, "");
                m_objLogFile.Error("-------------" + m_strNSFName+"---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createCalenderItem() : " + Ex.Message  );
                m_objLogFile.Error(" Stack Strace : " + Ex.StackTrace);
                m_objLogFile.Error("Subject :: " + p_objDataRow["Subject"].ToString());
                m_objLogFile.Error("STARTDATETIME :: " + p_objDataRow["STARTDATETIME"].ToString());
            }
            finally
            {
                // The pattern is released before the appointment it came from, and the Items
                // collection last; this also runs after the early return for custom repeats.
                if (p_objRecPattern != null)
                {
                    Marshal.ReleaseComObject(p_objRecPattern);
                }
                p_objRecPattern = null;
                if (p_objAppointItem != null)
                {
                    Marshal.ReleaseComObject(p_objAppointItem);
                }

                p_objAppointItem = null;
                if(p_objitems!= null)
                {
                    Marshal.ReleaseComObject(p_objitems);
                
                }
                p_objitems =null;
            }
        }

        
        /// <summary>
        /// Creates a separate appointment through createCustomAppointment for each comma-separated
        /// date in str_dispRepeatDateList. It then records the row's ID and adds one to
        /// m_iCalenderCnt, whatever the number of dates. A null or empty list creates nothing but
        /// still records the ID and counts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setCustomReccurrance(DataRow objRow, string str_dispRepeatDateList)
        {
            string[] datesList = null;
            try
            {

                if (str_dispRepeatDateList != null && str_dispRepeatDateList != "")
                {
                    datesList = str_dispRepeatDateList.Split(',');
                }
                if (datesList != null)
                {
                    for (int iCount = 0; iCount < datesList.Length; iCount++)
                    {
                        // Each entry is parsed with Convert.ToDateTime using the current culture.
                        // A bad entry throws, which stops the loop, skips the ID and the count,
                        // and is logged below.
                        DateTime dt = Convert.ToDateTime(datesList[iCount]);

                        createCustomAppointment(objRow, dt);

                    }
                }



                if (objRow["ApptUNID"].ToString() != "")
                {
                    m_objListOfAppt.Add(objRow["ApptUNID"].ToString());
                }


                m_iCalenderCnt++;
            }
            catch(Exception e1)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> setCustomReccurrance() : " + e1.Message);
                m_objLogFile.Error(" Stack Strace : " + e1.StackTrace);

            }

        }

    }
}

/*
 * Builds Redemption (RDO) calendar objects from rows of calendar data held in a DataTable.
 * createCustomAppointment adds one standalone appointment to m_objDestFolder for a given date. It
 * copies the row's text, attendee, busy, reminder and attachment fields, saves the item and
 * releases the COM references. The three recurrence methods take an RDORecurrencePattern by ref
 * and set its type, interval, weekday mask or day of month, and end (an occurrence count or a
 * PatternEndDate). They read these from the row's Repeat* columns and a comma-separated list of
 * repeat dates, so the caller must set the pattern's start first. Exceptions inside their try
 * blocks are logged to m_objLogFile with m_strNSFName and not rethrown, so a failure leaves partly
 * set objects instead of stopping the caller.
 */
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;

using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Data;

using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// Creates and saves one appointment for the single date CustomRepeatDate, using the row
        /// only for time of day, day gap and item fields. The StartTime and EndTime casts run
        /// before the try, so a DBNull or non-DateTime value there throws to the caller. Failures
        /// after that are caught and logged, and the item is then never saved. The finally block
        /// releases both COM wrappers either way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCustomAppointment(System.Data.DataRow p_objDataRow, DateTime CustomRepeatDate)
        {
            Redemption.RDOAppointmentItem objAppointment = null;
            Redemption.RDOItems objAllAppointments = null;
            DateTime StartTime = (DateTime)p_objDataRow["StartTime"];
            DateTime EndTime = (DateTime)p_objDataRow["EndTime"];

            // The start takes its calendar day from CustomRepeatDate, and the end keeps the row's
            // day gap after it when both times are set. Only the time of day comes from the row.
            DateTime sDate = CustomRepeatDate;
            // Example: a StartTime on 3 Jan at 09:00 and an EndTime on 5 Jan at 10:00 give a gap
            // of 2 days, so a CustomRepeatDate of 10 Mar yields an eDate of 12 Mar. If either time
            // is DateTime.MinValue the gap is dropped and the end falls on the repeat date itself.
            DateTime eDate = (StartTime == DateTime.MinValue || EndTime == DateTime.MinValue) ? CustomRepeatDate : CustomRepeatDate.AddDays((EndTime.Date - StartTime.Date).Days);

            try
            {
                // Tag Properties

                objAllAppointments = m_objDestFolder.Items;
                // The new item is of the folder's default type and is cast to an appointment. If
                // that cast fails, the exception goes to the outer catch and nothing is saved.
                objAppointment = (Redemption.RDOAppointmentItem)objAllAppointments.Add(m_objDestFolder.DefaultItemType);

                // Each optional text column is copied only when it is not DBNull. A null column is
                // logged at Debug level and the property keeps the new item's default.
                if (p_objDataRow["Body"] != System.DBNull.Value)
                {
                    objAppointment.Body = p_objDataRow["Body"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Body field is null.");
                }

                // Subject Tie to the Subject of Calendering 
                if (p_objDataRow["Subject"] != System.DBNull.Value)
                {
                    objAppointment.Subject = p_objDataRow["Subject"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Subject field is null.");
                }

                String Cat = p_objDataRow["Categories"].ToString();
                // Categories Tie for Catgories of Calendering .. 
                if (p_objDataRow["Categories"] != System.DBNull.Value)
                {
                    objAppointment.Categories = p_objDataRow["Categories"].ToString();
                }
                else
                {
                }

                if (p_objDataRow["From"] != System.DBNull.Value)
                {
                    objAppointment.SenderName = p_objDataRow["From"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("From field is null.");
                }

                if (p_objDataRow["SendTo"] != System.DBNull.Value)
                {
                    objAppointment.To = p_objDataRow["SendTo"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("SendTo field is null.");
                }
                          
                // Location Tie to Location in Calendering
                if (p_objDataRow["Location"] != System.DBNull.Value)
                {
                    objAppointment.Location = p_objDataRow["Location"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Location field is null.");
                }

                if (p_objDataRow["Resources"] != System.DBNull.Value)
                {
                    objAppointment.Resources = p_objDataRow["Resources"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Resources field is null.");
                }             
                

                // The start takes the repeat date plus the row's hour, minute and second, and
                // milliseconds are dropped. Example: a StartTime of 09:30:00 and a repeat date of
                // 10 Mar give 10 Mar 09:30:00.
                DateTime newStartTime = new DateTime(sDate.Year, sDate.Month, sDate.Day, StartTime.Hour, StartTime.Minute, StartTime.Second);
                // Uses the repeat day plus the row's day gap. With an EndTime of 10:15:00 on the
                // start day, the result is D at 10:15:00.
                DateTime newEndTime = new DateTime(eDate.Year, eDate.Month, eDate.Day, EndTime.Hour, EndTime.Minute, EndTime.Second);

                objAppointment.Start = newStartTime;
                objAppointment.End = newEndTime;

                
                //Sensitivity
                try
                {
                    // DBNull.ToString() returns an empty string, so a missing PublicAccess value
                    // also counts as not "1" and marks the item private. Only the exact text "1"
                    // keeps the default sensitivity. An error here is logged by the inner catch,
                    // and the rest of the item is still built.
                    if (p_objDataRow["PublicAccess"].ToString() != "1")
                    {
                        objAppointment.Sensitivity = 2; // private
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("NsfToExchangeConversion class -> createCalenderItem()[Private and Chair fields] : " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                // The direct string casts on the three Alt*Names columns throw
                // InvalidCastException for any value that is not a string. That skips to the outer
                // catch and leaves the item unsaved.
                if (p_objDataRow["AltFYINames"] != System.DBNull.Value)
                {
                    objAppointment.BCC = (string)p_objDataRow["AltFYINames"];
                }
                else
                {
                    m_objLogFile.Debug("AltFYINames field is null.");
                }

                if (p_objDataRow["AltOptionalNames"] != System.DBNull.Value)
                {
                    objAppointment.OptionalAttendees = (string)p_objDataRow["AltOptionalNames"];
                }
                else
                {
                    m_objLogFile.Debug("AltOptionalNames field is null.");
                }

                if (p_objDataRow["AltRequiredNames"] != System.DBNull.Value)
                {
                    objAppointment.RequiredAttendees = (string)p_objDataRow["AltRequiredNames"];
                }
                else
                {
                    m_objLogFile.Debug("AltRequiredNames field is null.");
                }

                if (p_objDataRow["BusyPriority"] != System.DBNull.Value)
                {
                    // BusyPriority "1" maps to busy and "2" to free. Any other value keeps the
                    // item's default busy status.
                    switch (p_objDataRow["BusyPriority"].ToString())
                    {
                        case "1":
                            {
                                objAppointment.BusyStatus = Redemption.rdoBusyStatus.olBusy;
                                break;
                            }
                        case "2":
                            {
                                objAppointment.BusyStatus = Redemption.rdoBusyStatus.olFree;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
                else
                {
                    m_objLogFile.Debug("$BusyPriority field is null.");
                }

                String sAlarmSet = "";
                if (p_objDataRow["AlarmSet"] != System.DBNull.Value)
                {
                    sAlarmSet = p_objDataRow["AlarmSet"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("AlarmSet field is null.");
                }

                // Only the exact text "1" turns the reminder on. A DBNull AlarmSet leaves
                // sAlarmSet empty, so the reminder is switched off.
                if (sAlarmSet == "1")
                {
                    objAppointment.ReminderSet = true;

                    int iAlarmOffset = 0;
                    // Unboxing requires AlarmOffset to hold an int; a DBNull or another type
                    // throws into the outer catch. The sign is dropped in both branches, so -15
                    // and 15 both give a reminder 15 minutes before start.
                    iAlarmOffset = (int)p_objDataRow["AlarmOffset"];
                    if (iAlarmOffset < 0)
                    {
                        int Offset = Math.Abs(iAlarmOffset);
                        objAppointment.ReminderMinutesBeforeStart = Offset;
                    }
                    else
                    {
                        int Offset = Math.Abs(iAlarmOffset);
                        objAppointment.ReminderMinutesBeforeStart = Offset;
                    }
                }
                else
                {
                    objAppointment.ReminderSet = false;
                }

                String AttachmentsFile = "";
                // A DBNull Attachments column leaves the path text empty, so no attachment is
                // added.
                if (p_objDataRow["Attachments"] != System.DBNull.Value)
                {
                    AttachmentsFile = p_objDataRow["Attachments"].ToString();
                }
                else
                {                    
                }

                // getAttachmentPaths turns the Attachments text into file paths. Each path is
                // attached in list order, with the one-based loop index as the position argument,
                // so the first path gets 1.
                if (AttachmentsFile != "")
                {
                    // Add Attachments
                    string[] attachmentsPathList = getAttachmentPaths(AttachmentsFile);
                    for (int iAttachPath = 0; iAttachPath < attachmentsPathList.Length; iAttachPath++)
                    {
                        objAppointment.Attachments.Add(attachmentsPathList[iAttachPath], 1, iAttachPath + 1, "");
                    }
                }

                // Save is the last step in the try, so any earlier exception means the appointment
                // is never stored.
                objAppointment.Save();
            }
            catch (Exception ex)
            {
                // Subject and STARTDATETIME are read straight from the row so the log identifies
                // which entry failed.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createCustomAppointment() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                m_objLogFile.Error("Subject :: " + p_objDataRow["Subject"].ToString());
                m_objLogFile.Error("STARTDATETIME :: " + p_objDataRow["STARTDATETIME"].ToString());
            }
            finally
            {
                // The item and the folder's Items collection are released whether or not creation
                // succeeded. The null checks cover a failure that happened before either was
                // assigned.
                if (objAppointment != null)
                {
                    Marshal.ReleaseComObject(objAppointment);
                }
                objAppointment = null;

                if (objAllAppointments != null)
                {
                    Marshal.ReleaseComObject(objAllAppointments);
                }
                objAllAppointments = null;
            }
        }

        /// <summary>
        /// Configures the caller's pattern, passed by ref, as a daily recurrence. The interval
        /// comes from RepeatInterval, and when RepeatHow is "F" the end comes from RepeatFor
        /// counted in the RepeatForUnit unit. End dates are computed from PatternStartDate, so that
        /// must already be set. Any exception is logged and swallowed, and the pattern keeps
        /// whatever was assigned before it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private void createDailyReccurrance(
            ref Redemption.RDORecurrencePattern objRecurrence,
            DataRow p_objDataRow,
            string str_dispRepeatDateList)
        {
//             RepeatForUnit field data "D" or "W" or "M" or "Y" wll come here
//                 RepeatInterval field will have a non-zero int.  
            String sRepInterval;
            String sRepUnit;
            String sRepForUnit;
            String sRepHow;
            int iRepFor = 0;
            int iSignOnPatternDate = 0;
            DateTime AddedDate = DateTime.MinValue;
            DateTime ToEnddate = DateTime.MinValue;

            sRepInterval = "";
            sRepUnit = "";
            sRepForUnit = "";
            sRepHow = "";

            try
            {               

                // Each Repeat* column is read as text, and a DBNull value leaves it empty. An
                // empty RepeatInterval later means no interval change, and an empty RepeatHow
                // means no end is set.
                if (p_objDataRow["RepeatInterval"] != System.DBNull.Value)
                    sRepInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");

                if (p_objDataRow["RepeatUnit"] != System.DBNull.Value)                
                    sRepUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != System.DBNull.Value)                
                    sRepForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != System.DBNull.Value)                
                    sRepHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                // The end-date arithmetic below always starts from the pattern's PatternStartDate.
                AddedDate = objRecurrence.PatternStartDate;
                ToEnddate = objRecurrence.PatternStartDate;


                objRecurrence.RecurrenceType = Redemption.rdoRecurrenceType.olRecursDaily;

                // A zero interval is stored as 1. iSignOnPatternDate holds the interval negated
                // and is added to the end date in the W, M and Y cases, pulling it back by that
                // many days. An empty RepeatInterval leaves Interval untouched and the offset at
                // 0. Non-numeric text makes Convert.ToInt32 throw into the catch.
                if (sRepInterval != "")
                {
                    if (Convert.ToInt32(sRepInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(sRepInterval);

                        iSignOnPatternDate = Convert.ToInt32(sRepInterval);
                        iSignOnPatternDate = iSignOnPatternDate * -1;
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iSignOnPatternDate = -1;
                    }
                }

                // Only RepeatHow "F" sets an end; for any other value the pattern gets just its
                // type and interval.
                if (sRepHow == "F")
                {
                    // RepeatFor is unboxed as int, so a DBNull or non-int value throws and the
                    // pattern gets no end.
                    iRepFor = (int)p_objDataRow["RepeatFor"];
                    int iSelectedDayDuration = 0;

                    String[] PatternDateList = null;
                    if (str_dispRepeatDateList != null && str_dispRepeatDateList != "")
                        PatternDateList = str_dispRepeatDateList.Split(',');

                    switch (sRepForUnit)
                    {
                        case "D":
                            if (iRepFor > 0)
                            {
                                // With a date list, the number of listed dates becomes the
                                // occurrence count. Otherwise the day span is divided by the
                                // interval, rounding up. Example: RepeatFor 10 at Interval 3 gives
                                // (10 + 3 - 1) / 3 = 4 occurrences, on days 1, 4, 7 and 10. A
                                // RepeatFor of 0 or less sets no end.
                                objRecurrence.Occurrences = PatternDateList != null && PatternDateList.Length > 0 ? PatternDateList.Length : (iRepFor + objRecurrence.Interval - 1) / objRecurrence.Interval;
                            }
                            break;
                        case "W":
                            // Example: a PatternStartDate of 1 Mar with RepeatFor 2 weeks and
                            // Interval 1 gives 1 Mar + 14 days - 1 day = 14 Mar as the end date.
                            iSelectedDayDuration = iRepFor * 7;
                            //To decide end date = start date + no of day upto which to generate
                            ToEnddate = ToEnddate.AddDays(iSelectedDayDuration);
                            ToEnddate = ToEnddate.AddDays(iSignOnPatternDate);
                            objRecurrence.PatternEndDate = ToEnddate;

                            break;
                        case "M":                    
                            // The months are added first and the interval is then subtracted in
                            // days. Example: 10 Jan plus 1 month at Interval 2 gives 10 Feb - 2 =
                            // 8 Feb. AddMonths clamps to the month's last day, so 31 Jan plus 1
                            // month is 28 Feb in a non-leap year.
                            ToEnddate = ToEnddate.AddMonths(iRepFor);
                            ToEnddate = ToEnddate.AddDays(iSignOnPatternDate);
                            objRecurrence.PatternEndDate = ToEnddate;
                            break;
                        case "Y":
                            ToEnddate = ToEnddate.AddYears(iRepFor);
                            ToEnddate = ToEnddate.AddDays(iSignOnPatternDate);
                            objRecurrence.PatternEndDate = ToEnddate;
                            break;
                        // Any other RepeatForUnit, including an empty one, sets no end date or
                        // count here.
                        default:
                            {
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createDailyReccurrance() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Configures the caller's pattern as a weekly recurrence. The interval comes from
        /// RepeatInterval. The weekdays come from RepeatAdjust, or from the date list via
        /// calculateDayDuration when RepeatAdjust is empty. For RepeatHow "F", the end comes from
        /// RepeatFor in the RepeatForUnit unit. Dates are based on objRecurrence.StartTime, so that
        /// must be set first. Exceptions are logged and swallowed, leaving any properties already
        /// set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createWeeklyReccurrance(
            ref Redemption.RDORecurrencePattern objRecurrence,
            DataRow p_objDataRow,
            string str_dispRepeatDateList)
        {
            //RepeatForUnit field “D” or “W” or “M” or “Y” will come here 
            //RepeatInterval field  non zero int. 
            //RepeatAdjust field “0” or “1” or ……”6” – non-zero 
            String sRepInterval;
            String sRepUnit;
            String sRepForUnit;
            String sRepHow;
            String sRepAdjust;
            String[] sRepAdjustArray = null;
            int iRepFor = 0;
            int iSignOnPatternDate = 0;
            DateTime AddedDate = DateTime.MinValue;
            DateTime ToEnddate = DateTime.MinValue;

            sRepInterval = "";
            sRepUnit = "";
            sRepForUnit = "";
            sRepHow = "";
            sRepAdjust = "";

            try
            {

                if (p_objDataRow["RepeatInterval"] != System.DBNull.Value)
                    sRepInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");


                if (p_objDataRow["RepeatUnit"] != System.DBNull.Value)
                    sRepUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != System.DBNull.Value)
                    sRepForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != System.DBNull.Value)
                    sRepHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                if (p_objDataRow["RepeatAdjust"] != System.DBNull.Value)
                    sRepAdjust = p_objDataRow["RepeatAdjust"].ToString();
                else
                    m_objLogFile.Debug("RepeatAdjust field is null.");
               
                AddedDate = objRecurrence.StartTime;
                ToEnddate = objRecurrence.StartTime;
                int iSignDate = 0;
                objRecurrence.RecurrenceType = Redemption.rdoRecurrenceType.olRecursWeekly;
               
                // Here the offset is the interval in weeks expressed as negative days, so Interval
                // 2 gives -14. A zero interval is stored as 1 with an offset of -7.
                if (sRepInterval != "")
                {
                    if (Convert.ToInt32(sRepInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(sRepInterval);
                        iSignOnPatternDate = Convert.ToInt32(sRepInterval);
                        iSignOnPatternDate = iSignOnPatternDate * -7;

                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iSignOnPatternDate = -7;
                    }
                }

                // RepeatAdjust is a ";"-separated list of weekday digits, 0 for Sunday through 6
                // for Saturday. A trailing ";" adds an empty entry, so "1;" takes the multi-day
                // path, where that entry is skipped.
                if (sRepAdjust != null && sRepAdjust != "")
                    sRepAdjustArray = sRepAdjust.Split(';');

                //PRODDEV-36108 Date Field Changes
                if (sRepAdjustArray == null || sRepAdjustArray.Length == 0)
                {
                    // This runs only when RepeatAdjust gave no days. The out arguments of
                    // calculateDayDuration replace sRepAdjustArray and set iSignDate from the
                    // comma-separated date list.
                    if (str_dispRepeatDateList != "" && str_dispRepeatDateList != null)
                    {
                        calculateDayDuration(str_dispRepeatDateList, out iSignDate, out sRepAdjustArray);
                    }
                }

                // A single day replaces the whole DayOfWeekMask with that day's bit, 2 raised to
                // the digit. A value outside 0 to 6 matches no case and leaves the mask as it was.
                if (sRepAdjustArray != null && sRepAdjustArray.Length == 1)
                {
                    if (!string.IsNullOrEmpty(sRepAdjustArray[0].ToString()))
                    {
                        switch (sRepAdjustArray[0].ToString())
                        {
                            case "0":
                                {
                                    objRecurrence.DayOfWeekMask = 1; // Sunday
                                    break;
                                }
                            case "1":
                                {
                                    objRecurrence.DayOfWeekMask = 2; // Monday
                                    break;
                                }
                            case "2":
                                {
                                    objRecurrence.DayOfWeekMask = 4; // Tuesday
                                    break;
                                }
                            case "3":
                                {
                                    objRecurrence.DayOfWeekMask = 8; // Wednesday
                                    break;
                                }
                            case "4":
                                {
                                    objRecurrence.DayOfWeekMask = 16; // Thursday
                                    break;
                                }
                            case "5":
                                {
                                    objRecurrence.DayOfWeekMask = 32; // Friday
                                    break;
                                }
                            case "6":
                                {
                                    objRecurrence.DayOfWeekMask = 64; // Saturday
                                    break;
                                }
                        }
                    }
                }
                else if (sRepAdjustArray != null && sRepAdjustArray.Length > 1)
                {
                    //Added the multiple days selection logic in recurring notes .
                    foreach (String objDay in sRepAdjustArray)
                    {
                        // Several days are ORed onto the mask the pattern already holds rather
                        // than replacing it. Starting from 0, "1;3;5" gives 2 | 8 | 32 = 42 for
                        // Monday, Wednesday and Friday. Empty entries and digits outside 0 to 6
                        // are ignored.
                        if (!string.IsNullOrEmpty(objDay))
                        {
                            switch (objDay)
                            {
                                case "0":
                                    {
                                        objRecurrence.DayOfWeekMask |= 1; // Sunday
                                        break;
                                    }
                                case "1":
                                    {
                                        objRecurrence.DayOfWeekMask |= 2; // Monday
                                        break;
                                    }
                                case "2":
                                    {
                                        objRecurrence.DayOfWeekMask |= 4; // Tuesday
                                        break;
                                    }
                                case "3":
                                    {
                                        objRecurrence.DayOfWeekMask |= 8; // Wednesday
                                        break;
                                    }
                                case "4":
                                    {
                                        objRecurrence.DayOfWeekMask |= 16; // Thursday
                                        break;
                                    }
                                case "5":
                                    {
                                        objRecurrence.DayOfWeekMask |= 32; // Friday
                                        break;
                                    }
                                case "6":
                                    {
                                        objRecurrence.DayOfWeekMask |= 64; // Saturday
                                        break;
                                    }
                            }
                        }
                    }
                }

                if (sRepHow == "F")
                {
                    // RepeatFor must unbox as int. A DBNull or other type throws into the catch
                    // after the weekdays are already set, leaving the pattern without an end.
                    iRepFor = (int)p_objDataRow["RepeatFor"];
                    int iSelectedDayDuration = 0;
                    DateTime dtEndDate = DateTime.MinValue;
                    String[] PatternDateList = null;

                    if (str_dispRepeatDateList != null && str_dispRepeatDateList != "")
                        PatternDateList = str_dispRepeatDateList.Split(',');


                    switch (sRepForUnit)
                    {
                        case "W":
                            {
                                // A RepeatFor of 0 or less sets nothing. Otherwise the week count
                                // is multiplied by the number of chosen days, so 4 weeks on
                                // "1;3;5" gives 12. That count is used only when there is no date
                                // list. With a list, the end is the row's ENDDATETIME for a single
                                // entry, or else the last listed date, parsed by
                                // Convert.ToDateTime with the current culture.
                                if (iRepFor > 0)
                                {
                                    //$RepeatAdjust filed has day count ,so based on day count we have to calculate no of occurances
                                    if (sRepAdjustArray != null && sRepAdjustArray.Length > 0)
                                        iRepFor = iRepFor * sRepAdjustArray.Length;

                                    if (PatternDateList != null)
                                    {
                                        if (PatternDateList.Length == 1)
                                            objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                                        else
                                        {
                                            dtEndDate = Convert.ToDateTime(PatternDateList[PatternDateList.Length - 1]);
                                            objRecurrence.PatternEndDate = dtEndDate;
                                        }
                                    }
                                    else
                                        objRecurrence.Occurrences = iRepFor;
                                }
                                break;
                            }
                        case "M":
                            {
                                // Without a date list, dtEndDate stays MinValue, the
                                // calculateDayDuration step is skipped and the end is StartTime
                                // plus RepeatFor months. Example: 15 Jan plus 3 gives 15 Apr. With
                                // a list, a positive result from calculateDayDuration pulls
                                // AddedDate back by that many days. PatternEndDate is then taken
                                // from ENDDATETIME for a single entry or from the last listed
                                // date.
                                AddedDate = AddedDate.AddMonths(iRepFor);

                                if (PatternDateList != null)
                                    dtEndDate = Convert.ToDateTime(PatternDateList[PatternDateList.Length - 1]);

                                if (dtEndDate != DateTime.MinValue)
                                {
                                    calculateDayDuration(dtEndDate, AddedDate, out iSignOnPatternDate);

                                    if (iSignOnPatternDate > 0)
                                    {
                                        iSignOnPatternDate = iSignOnPatternDate * -1;
                                        AddedDate = AddedDate.AddDays(iSignOnPatternDate);
                                    }
                                }

                                if (PatternDateList != null)
                                {
                                    if (PatternDateList.Length == 1)
                                        objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                                    else
                                    {
                                        dtEndDate = Convert.ToDateTime(PatternDateList[PatternDateList.Length - 1]);
                                        objRecurrence.PatternEndDate = dtEndDate;
                                    }
                                }
                                else
                                    objRecurrence.PatternEndDate = AddedDate;

                                break;
                            }
                        //for yearly recurrence
                        case "Y":
                            {

                                // This follows the monthly case but adds years. RepeatFor 2 moves
                                // 15 Jan two years on, and a 29 Feb start lands on 28 Feb when the
                                // target year is not a leap year.
                                AddedDate = AddedDate.AddYears(iRepFor);

                                if (PatternDateList != null)
                                    dtEndDate = Convert.ToDateTime(PatternDateList[PatternDateList.Length - 1]);

                                if (dtEndDate != DateTime.MinValue)
                                {
                                    calculateDayDuration(dtEndDate, AddedDate, out iSignOnPatternDate);

                                    if (iSignOnPatternDate > 0)
                                    {
                                        iSignOnPatternDate = iSignOnPatternDate * -1;
                                        AddedDate = AddedDate.AddDays(iSignOnPatternDate);
                                    }
                                }

                                if (PatternDateList != null)
                                {
                                    if (PatternDateList.Length == 1)
                                        objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                                    else
                                    {
                                        dtEndDate = Convert.ToDateTime(PatternDateList[PatternDateList.Length - 1]);
                                        objRecurrence.PatternEndDate = dtEndDate;
                                    }
                                }
                                else
                                    objRecurrence.PatternEndDate = AddedDate;

                                break;
                            }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createWeeklyReccurrance() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Configures the caller's pattern as a monthly recurrence on a fixed day of the month. The
        /// interval comes from RepeatInterval and the day from the first RepeatAdjust entry. For
        /// RepeatHow "F" with unit "M" or "Y", the end date comes from the date list. Exceptions
        /// are logged and swallowed, so the pattern keeps what was already set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMonthlybyDate(
            ref Redemption.RDORecurrencePattern objRecurrence,
            DataRow p_objDataRow,
            string str_dispRepeatDateList)
        {

            //RepeatForUnit field “M” or “Y” will come here
           //RepeatInterval field  non zero int. 
           //RepeatAdjust field  “1.3” or “1” or ……”31” – non-zero
            String sRepInterval;
            String sRepUnit;
            String sRepForUnit;
            String sRepHow;
            String sRepMD;

            int iRepFor;

            int iSignOnPatternDate;
            DateTime dtNotesStartDate = DateTime.MinValue;
            DateTime dtEndDate = DateTime.MinValue;

            sRepInterval = "";
            sRepUnit = "";
            sRepForUnit = "";
            sRepHow = "";
            sRepMD = "";

            try
            {

                if (p_objDataRow["RepeatInterval"] != System.DBNull.Value)
                    sRepInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");

                if (p_objDataRow["RepeatUnit"] != System.DBNull.Value)
                    sRepUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != System.DBNull.Value)
                    sRepForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != System.DBNull.Value)
                    sRepHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                if (p_objDataRow["RepeatAdjust"] != System.DBNull.Value)
                    sRepMD = p_objDataRow["RepeatAdjust"].ToString();
                else
                    m_objLogFile.Debug("RepeatMDAdjust field [MD] is null.");

                dtNotesStartDate = objRecurrence.StartTime;
                dtEndDate = objRecurrence.StartTime;
                objRecurrence.RecurrenceType = Redemption.rdoRecurrenceType.olRecursMonthly;

                // A zero interval is stored as 1, and an empty RepeatInterval leaves Interval as
                // it was.
                if (sRepInterval != "")
                {
                    if (Convert.ToInt32(sRepInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(sRepInterval);
                        iSignOnPatternDate = Convert.ToInt32(sRepInterval);
                        iSignOnPatternDate = iSignOnPatternDate * -1;
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iSignOnPatternDate = -1;
                    }
                }

                String sRepMDStratDate = null;
                String[] sRepMDArrayDate = null;

                String sMDDate = null;
                String[] sMDDateArray = null;

                String sDate = null;

                // Only the first ";"-separated RepeatAdjust entry is used. An entry with one "."
                // uses the part after it as the day, so "1.3" gives DayOfMonth 3; an entry with no
                // "." is parsed whole, so "15" gives 15. Two or more dots, a trailing dot or
                // non-numeric text make Convert.ToInt32 throw into the catch before any end date
                // is set. An empty RepeatAdjust leaves DayOfMonth unchanged.
                if (!string.IsNullOrEmpty(sRepMD))
                    //$RepeatMDAdjust filed is array must seprater with ';'
                    sRepMDArrayDate = sRepMD.Split(';');

                if (sRepMDArrayDate != null)
                    sRepMDStratDate = sRepMDArrayDate[0];

                if (sRepMDStratDate != null)
                    sMDDateArray = sRepMDStratDate.Split('.');

                if (sMDDateArray != null)
                {
                    if (sMDDateArray.Length == 2)
                    {
                        sMDDate = sMDDateArray[0];
                        sDate = sMDDateArray[1];
                        objRecurrence.DayOfMonth = Convert.ToInt32(sDate);
                    }
                    else
                    {
                        objRecurrence.DayOfMonth = Convert.ToInt32(sRepMDStratDate.ToString());
                    }

                }

                //Update EndDate
                String[] sDateListArr = null;

                if (sRepHow == "F")
                {
                    // RepeatFor is unboxed as int here, so a DBNull value throws into the catch
                    // and no end date is set.
                    iRepFor = (int)p_objDataRow["RepeatFor"];

                    // "M" and "Y" get the same end date. It is the row's ENDDATETIME when the
                    // comma-separated list has one entry, otherwise the last listed date parsed
                    // with the current culture. An empty string splits into one entry and so also
                    // uses ENDDATETIME. A null list makes Split throw, and the catch logs it with
                    // no end date set. Any other unit sets no end.
                    switch (sRepForUnit)
                    {
                        case "M":
                            {
                                sDateListArr = str_dispRepeatDateList.Split(',');
                                if (sDateListArr.Length == 1)
                                    objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                                else
                                    objRecurrence.PatternEndDate = Convert.ToDateTime(sDateListArr[sDateListArr.Length - 1]);
                                break;
                            }
                        case "Y":
                            {
                                sDateListArr = str_dispRepeatDateList.Split(',');
                                if (sDateListArr.Length == 1)
                                    objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                                else
                                    objRecurrence.PatternEndDate = Convert.ToDateTime(sDateListArr[sDateListArr.Length - 1]);

                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createMonthlybyDate()[MD] : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }

        }
    }
}

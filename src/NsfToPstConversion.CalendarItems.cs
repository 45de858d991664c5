/*
 * Converts calendar rows from a DataTable into appointment items saved in the destination folder
 * m_objDestFolder. createCalenderItem copies one row's fields onto a new RDOAppointmentItem and
 * picks its start and end from the instance or all-day columns. For recurring rows it sets the
 * pattern start, then dispatches on RepeatUnit to createDailyReccurrance or other pattern helpers,
 * and for RepeatHow "U" sets duration and pattern end before attaching files and saving. Rows
 * whose unit resolves to "C" go to setCustomReccurrance instead, which calls
 * createCustomAppointment once per date in the comma-separated repeat list. The methods share
 * m_objListOfAppt, which collects ApptUNID values, and the counters m_iCalenderCnt and
 * m_iPstCalendarCount. Each method logs its own failures, and each releases the COM objects it
 * obtained in finally.
 */
using System;
using System.Data;
using System.Collections;
using Redemption;
using log4net;
using System.Runtime.CompilerServices;


namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region Methods

        /// <summary>
        /// Turns one calendar row into one saved appointment, or into a set of standalone copies on
        /// the custom path. str_dispRepeatDateList is the comma-separated list of repeat dates; it
        /// feeds the custom path and the daily helper, and decides which column supplies the
        /// pattern end. An exception inside the try is logged and the item is not saved. The COM
        /// references taken in the try are released in finally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCalenderItem(DataRow p_objDataRow, String str_dispRepeatDateList)
        {
            Boolean bIsRepeatUntil = false;
            String sApptType = String.Empty;
            // Starting at "0" means a null AppointmentType can never select the all-day branch,
            // which needs "2".
            String sApptTypeEndDate = "0";
            RDOAppointmentItem objComApp = null;
            RDORecurrencePattern objRecurrence = null;
            RDOItems objAppItems = null;
            int duration = 0;

            // These four casts run before the try. A DBNull or non-DateTime value in any of them
            // throws straight to the caller, with no log entry and no migration-log entry.
            // StartTime and EndTime supply the time of day, and STARTDATETIME and EndDateTime
            // supply the instance date.
            DateTime utcCalendarStart = (DateTime)p_objDataRow["StartTime"];
            DateTime utcCalendarEnd = (DateTime)p_objDataRow["EndTime"];

            DateTime utcInstanceStart = (DateTime)p_objDataRow["STARTDATETIME"];
            DateTime utcInstanceEnd = (DateTime)p_objDataRow["EndDateTime"];

            try
            {
                // The new item takes the folder's default item type and is cast to
                // RDOAppointmentItem. If the folder yields another item type, the cast throws, the
                // outer catch logs it, and nothing is saved.
                objAppItems = m_objDestFolder.Items;
                objComApp = (RDOAppointmentItem)objAppItems.Add(m_objDestFolder.DefaultItemType);

                // Setting Body property to AppointmentItem
                if (p_objDataRow["Body"] != DBNull.Value)
                {
                    // Each optional text column is copied only when it is not DBNull. A null
                    // leaves the property unset and only writes a Debug line, and the columns
                    // below follow the same pattern.
                    objComApp.Body = p_objDataRow["Body"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Body field is null.");
                }

                if (p_objDataRow["Subject"] != DBNull.Value)
                {
                    objComApp.Subject = p_objDataRow["Subject"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Subject field is null.");
                }

                String s1 = p_objDataRow["Categories"].ToString();
                // Unlike the other columns, a null Categories value is skipped without any Debug
                // log.
                if (p_objDataRow["Categories"] != DBNull.Value)
                {
                    objComApp.Categories = p_objDataRow["Categories"].ToString();
                }

                if (p_objDataRow["From"] != DBNull.Value)
                {
                    objComApp.SenderName = p_objDataRow["From"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("From field is null.");
                }

                if (p_objDataRow["SendTo"] != DBNull.Value)
                {
                    objComApp.To = p_objDataRow["SendTo"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("SendTo field is null.");
                }

                if (p_objDataRow["Location"] != DBNull.Value)
                {
                    objComApp.Location = p_objDataRow["Location"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Location field is null.");
                }

                if (p_objDataRow["Resources"] != DBNull.Value)
                {
                    objComApp.Resources = p_objDataRow["Resources"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Resources field is null.");
                }

                try
                {
                    // DBNull.ToString() returns an empty string, so a null PublicAccess also marks
                    // the item private. Only "1" keeps the default sensitivity. A failure here is
                    // logged and the rest of the item is still built.
                    if (p_objDataRow["PublicAccess"].ToString() != "1")
                    {
                        // Private
                        objComApp.Sensitivity = 2;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("NsfToPstConversion class -> createCalenderItem()[Private and Chair fields] : " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: "+ex.StackTrace);
                }

              
                // Get Repeat messages
                sApptType = String.Empty;

                // A Repeats value of "1" marks a recurring row. Any other value, or null, leaves
                // sApptType as not "1", and the row is treated as a single appointment.
                if (p_objDataRow["Repeats"] != DBNull.Value)
                {
                    sApptType = p_objDataRow["Repeats"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Repeats field is null.");
                }

                DateTime startDT, endDT;
                // For single appointments the date comes from the instance columns and the time of
                // day from StartTime and EndTime. For example, an instance start at 00:00 and a
                // StartTime of 14:30 give that same day at 14:30.
                if (sApptType != "1")
                {
                    startDT = new DateTime(utcInstanceStart.Year, utcInstanceStart.Month, utcInstanceStart.Day, utcCalendarStart.Hour, utcCalendarStart.Minute, utcCalendarStart.Second);
                    endDT = new DateTime(utcInstanceEnd.Year, utcInstanceEnd.Month, utcInstanceEnd.Day, utcCalendarEnd.Hour, utcCalendarEnd.Minute, utcCalendarEnd.Second);

                    if (utcInstanceStart.Day != utcCalendarStart.Day && utcInstanceStart.Month != utcCalendarStart.Month && utcInstanceStart.Year != utcCalendarStart.Year)
                        objComApp.Start = (DateTime)p_objDataRow["STARTDATETIME"];
                    else
                        objComApp.Start = startDT;

                    if (utcInstanceEnd.Day != utcCalendarEnd.Day && utcInstanceEnd.Month != utcCalendarEnd.Month && utcInstanceEnd.Year != utcCalendarEnd.Year)
                        objComApp.End = (DateTime)p_objDataRow["EndDateTime"];
                    else
                        objComApp.End = endDT;

                    // DBNull.ToString() is empty, so a row with no ApptUNID is not added to
                    // m_objListOfAppt.
                    if (p_objDataRow["ApptUNID"].ToString() != "")
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());
                    } 
                }
                else
                {
                    // Recurring rows keep the raw instance values here; the recurrence pattern set
                    // further down defines the series.
                    objComApp.Start = (DateTime)p_objDataRow["STARTDATETIME"];
                    objComApp.End = (DateTime)p_objDataRow["EndDateTime"];
                }

                // Get AllDay event details
                if (p_objDataRow["AppointmentType"] != DBNull.Value)
                {
                    sApptTypeEndDate = p_objDataRow["AppointmentType"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("AppointmentType field is null.");
                }
                DateTime EndDate;
                // An AppointmentType of "2" marks an all-day event. It overrides whatever start
                // and end were set above, using the StartDate and EndDate columns instead.
                if (sApptTypeEndDate == "2")
                {
                    objComApp.Start = (DateTime)p_objDataRow["StartDate"];
                    EndDate = (DateTime)p_objDataRow["EndDate"];
                    // An unset EndDate (MinValue) is kept as it is. Any other EndDate is moved one
                    // day later, so an end on day 5 becomes day 6, which makes the all-day span
                    // include the last day.
                    if (EndDate != DateTime.MinValue)
                    {
                        EndDate = EndDate.AddDays(1);
                    }
                    objComApp.End = EndDate;
                    objComApp.AllDayEvent = true;
                    if (p_objDataRow["ApptUNID"].ToString() != "" && !m_objListOfAppt.Contains(p_objDataRow["ApptUNID"].ToString()))
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());
                    } 
                }

                // Get From , SendTo and other information
                if (p_objDataRow["AltFYINames"] != DBNull.Value)
                {
                    // These columns use a direct (String) cast rather than ToString. A non-string
                    // value throws, and the outer catch then logs it and skips the save.
                    objComApp.BCC = (String)p_objDataRow["AltFYINames"];
                }
                else
                {
                    m_objLogFile.Debug("AltFYINames field is null.");
                }
                if (p_objDataRow["AltOptionalNames"] != DBNull.Value)
                {
                    objComApp.OptionalAttendees = (String)p_objDataRow["AltOptionalNames"];
                }
                else
                {
                    m_objLogFile.Debug("AltOptionalNames field is null.");
                }
                if (p_objDataRow["AltRequiredNames"] != DBNull.Value)
                {
                    objComApp.RequiredAttendees = (String)p_objDataRow["AltRequiredNames"];
                }
                else
                {
                    m_objLogFile.Debug("AltRequiredNames field is null.");
                }

                // Resolve recipient names
                objComApp.Recipients.ResolveAll(false,null) ;

                // Set up Busy Status
                if (p_objDataRow["BusyPriority"] != DBNull.Value)
                {
                    // BusyPriority values other than "1" and "2" leave BusyStatus at whatever the
                    // new item already has.
                    switch (p_objDataRow["BusyPriority"].ToString())
                    {
                        case "1": objComApp.BusyStatus = rdoBusyStatus.olBusy; break;
                        case "2": objComApp.BusyStatus = rdoBusyStatus.olFree; break;
                    }
                }
                else
                {
                    m_objLogFile.Debug("$BusyPriority field is null.");
                }

                // Reminders
                String sReminder = "";

                if (p_objDataRow["AlarmSet"] != DBNull.Value)
                {
                    sReminder = p_objDataRow["AlarmSet"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("AlarmSet field is null.");
                }
                if (sReminder == "1")
                {
                    objComApp.ReminderSet = true;
                    int iReminderMin = 0;
                    // AlarmOffset is unboxed as Int32. A DBNull or any other boxed type throws
                    // here, which sends control to the outer catch and skips the save.
                    iReminderMin = (Int32)p_objDataRow["AlarmOffset"];

                    // Both branches store the absolute value, so an offset of -15 and an offset of
                    // 15 both give a 15-minute reminder.
                    if (iReminderMin < 0)
                    {
                        int minval = Math.Abs(iReminderMin);
                        objComApp.ReminderMinutesBeforeStart = minval;
                    }
                    else
                    {
                        int minval = Math.Abs(iReminderMin);
                        objComApp.ReminderMinutesBeforeStart = minval;
                    }
                }
                else
                {
                    objComApp.ReminderSet = false;
                }

                // Handle recurring appointments
                if (sApptType == "1")
                {
                    String repeatUnit = "";
                    String sRepeatunitfor = "";
                    String RepeatsChar = "";
                    String sRepeatInterval = "";
                    String[] arrRepeatnt = null;

                    if (p_objDataRow["RepeatForUnit"] != DBNull.Value)
                        sRepeatunitfor = p_objDataRow["RepeatForUnit"].ToString();
                    else
                        m_objLogFile.Debug("RepeatForUnit field is null.");
                    if (p_objDataRow["RepeatInterval"] != DBNull.Value)
                        sRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                    else
                        m_objLogFile.Debug("RepeatInterval field is null.");
                    if (p_objDataRow["RepeatUnit"] != DBNull.Value)
                        repeatUnit = p_objDataRow["RepeatUnit"].ToString();
                    else
                        m_objLogFile.Debug("RepeatUnit field is null.");

                    // The pattern reference is kept in objRecurrence so that finally can release
                    // it. Every helper below edits this same object.
                    objRecurrence = objComApp.GetRecurrencePattern();
                    if (p_objDataRow["ApptUNID"].ToString() != "")
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());
                    }

                    // These six units go to the pattern helpers. "YD" and "Y" both go to
                    // createYearly.
                    if (repeatUnit == "D" || repeatUnit == "YD" || repeatUnit == "W" || repeatUnit == "MD" || repeatUnit == "MP" || repeatUnit == "Y")
                    {
                        bIsRepeatUntil = true;
                    }
                    else if (sApptType == "1" && repeatUnit == "")
                    {
                        // An empty unit on a recurring row becomes "C". "C" matches no case in the
                        // switch, so the default case sends the row to setCustomReccurrance. A
                        // non-empty unit outside the list leaves bIsRepeatUntil false, and no
                        // pattern fields are set here for it.
                        bIsRepeatUntil = true;
                        repeatUnit = "C";
                    }

                    if (bIsRepeatUntil)
                    {
                        DateTime dtRepeatStartDate = DateTime.MinValue, dtCalStartDTTime = DateTime.MinValue, dtCalEndDate = DateTime.MinValue;
                       
                        try
                        {
                            // The pattern start is taken from RepeatStartDate when that is set.
                            // Otherwise it falls back to RepeatInstStartDateTime, and then to
                            // CalendarStartDateTime. The value goes into dtCalStartDTTime, which
                            // the duration code below also reads.
                            if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatStartDate"])
                            {
                                if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatInstStartDateTime"])
                                {
                                    dtCalStartDTTime = (DateTime)p_objDataRow["CalendarStartDateTime"];
                                    objRecurrence.PatternStartDate = dtCalStartDTTime;
                                }
                                else
                                {
                                    dtCalStartDTTime = (DateTime)p_objDataRow["RepeatInstStartDateTime"];
                                    objRecurrence.PatternStartDate = dtCalStartDTTime;
                                }
                            }

                            else
                            {

                                dtRepeatStartDate = (DateTime)p_objDataRow["RepeatStartDate"];
                                // When RepeatStartDate's time of day differs from the instance
                                // start's, the date of RepeatStartDate is kept and the time is
                                // replaced. For example, a RepeatStartDate at 00:00 and an
                                // instance start at 09:30 give the repeat day at 09:30.
                                if (dtRepeatStartDate.Hour != utcInstanceStart.Hour || dtRepeatStartDate.Minute != utcInstanceStart.Minute || dtRepeatStartDate.Second != utcInstanceStart.Second)
                                {
                                    // When the instance start is unset (MinValue), the time comes
                                    // from StartTime instead.
                                    if (utcInstanceStart == DateTime.MinValue && utcInstanceStart.Hour == 0 && utcInstanceStart.Minute == 0 && utcInstanceStart.Second == 0)
                                    {
                                        dtCalStartDTTime = new DateTime(dtRepeatStartDate.Year, dtRepeatStartDate.Month, dtRepeatStartDate.Day, utcCalendarStart.Hour, utcCalendarStart.Minute, utcCalendarStart.Second);
                                    }
                                    else
                                    {
                                        dtCalStartDTTime = new DateTime(dtRepeatStartDate.Year, dtRepeatStartDate.Month, dtRepeatStartDate.Day, utcInstanceStart.Hour, utcInstanceStart.Minute, utcInstanceStart.Second);
                                    }
                                }
                                else
                                {
                                    // dtCalStartDTTime is also set on the fallback paths above, so
                                    // the duration worked out below starts from the pattern start.
                                    dtCalStartDTTime = dtRepeatStartDate;
                                }
                                objRecurrence.PatternStartDate = dtCalStartDTTime;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure here is only logged at Debug level. dtCalStartDTTime may
                            // then still be MinValue, and the switch below runs regardless.
                            m_objLogFile.Debug("CreateCalendarItem()-> Set Recurrance Start Date :: " + ex.Message);
                            m_objLogFile.Debug("STack STrace :: "+ex.StackTrace);
                        }

                        // The helpers receive the pattern by ref and read the PatternStartDate set
                        // above, so that start must be set before this switch runs.
                        switch (repeatUnit)
                        {
                            case "D": createDailyReccurrance(ref objRecurrence, p_objDataRow, str_dispRepeatDateList); break;
                            case "YD": createYearly(ref objRecurrence, p_objDataRow); break;
                            case "W": createWeeklyReccurrance(ref objRecurrence, p_objDataRow, str_dispRepeatDateList); break;
                            case "MD": createMonthlybyDate(ref objRecurrence, p_objDataRow, str_dispRepeatDateList); break;
                            case "MP": createMonthlybyDay(ref objRecurrence, p_objDataRow, str_dispRepeatDateList); break;
                            case "Y": createYearly(ref objRecurrence, p_objDataRow); break;
                            // The custom branch saves standalone copies and returns. The item
                            // being built here is then released without being saved.
                            default: setCustomReccurrance(p_objDataRow, str_dispRepeatDateList); return;
                        }

                        // Handle Repeat End Date
                        if (p_objDataRow["RepeatHow"] != DBNull.Value)
                            RepeatsChar = p_objDataRow["RepeatHow"].ToString();
                        else
                            m_objLogFile.Debug("RepeatHow field is null.");

                        // Only "U" (repeat until) is handled here. For the daily unit with "F",
                        // createDailyReccurrance has already set the end.
                        if (RepeatsChar == "U")
                        {
                            DateTime dtRepeatUntil, dtCalEndDTTime;
                            // This read sits outside the inner try. A DBNull here therefore throws
                            // to the outer catch, and the item is not saved.
                            DateTime PatternEndDT = (DateTime)p_objDataRow["RepeatInstEndDateTime"];
                            try
                            {
                                // Three cases follow: RepeatUntil is set; both RepeatUntil and
                                // LastDate are unset; or LastDate is set.
                                if (DateTime.MinValue != (DateTime)p_objDataRow["RepeatUntil"])
                                {
                                    dtRepeatUntil = (DateTime)p_objDataRow["RepeatUntil"];
                                    // The end time of day comes from EndTime when the instance end
                                    // is unset, and from the instance end otherwise.
                                    if (utcInstanceEnd == DateTime.MinValue && utcInstanceEnd.Hour == 0 && utcInstanceEnd.Minute == 0 && utcInstanceEnd.Second == 0)
                                    {
                                        dtCalEndDTTime = new DateTime(dtRepeatUntil.Year, dtRepeatUntil.Month, dtRepeatUntil.Day, utcCalendarEnd.Hour, utcCalendarEnd.Minute, utcCalendarEnd.Second);
                                        // dtCalEndDate is the pattern's start day at the end time,
                                        // so the duration covers a single occurrence. For example,
                                        // a 09:00 start and a 10:30 end time give a span of 1 h 30
                                        // min.
                                        dtCalEndDate = new DateTime(dtCalStartDTTime.Year, dtCalStartDTTime.Month, dtCalStartDTTime.Day, utcCalendarEnd.Hour, utcCalendarEnd.Minute, utcCalendarEnd.Second);
                                    }
                                    else
                                    {
                                        dtCalEndDTTime = new DateTime(dtRepeatUntil.Year, dtRepeatUntil.Month, dtRepeatUntil.Day, utcInstanceEnd.Hour, utcInstanceEnd.Minute, utcInstanceEnd.Second);
                                        dtCalEndDate = new DateTime(dtCalStartDTTime.Year, dtCalStartDTTime.Month, dtCalStartDTTime.Day, utcInstanceEnd.Hour, utcInstanceEnd.Minute, utcInstanceEnd.Second);
                                    }

                                    calculateTimeDuration(dtCalStartDTTime, dtCalEndDate, out duration);
                                    objRecurrence.Duration = duration;

                                    // With one date in the list the pattern ends at ENDDATETIME;
                                    // with several it ends at RepeatInstEndDateTime.
                                    String[] Repeats = str_dispRepeatDateList.Split(',');
                                    if (Repeats != null && Repeats.Length == 1)
                                        objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                                    else
                                        objRecurrence.PatternEndDate = PatternEndDT;
                                }
                                else if (DateTime.MinValue == (DateTime)p_objDataRow["LastDate"])
                                {
                                    if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatInstEndDateTime"])
                                    {
                                        // In this case only the end is set from
                                        // CalendarEndDateTime, and no duration is assigned.
                                        objRecurrence.PatternEndDate = (DateTime)p_objDataRow["CalendarEndDateTime"];
                                    }
                                    else
                                    {
                                        // EndTime is read again here and replaces the local copy
                                        // before the end times are rebuilt.
                                        utcCalendarEnd = (DateTime)p_objDataRow["EndTime"];
                                        if (utcInstanceEnd == DateTime.MinValue && utcInstanceEnd.Hour == 0 && utcInstanceEnd.Minute == 0 && utcInstanceEnd.Second == 0)
                                        {
                                            dtCalEndDTTime = new DateTime(PatternEndDT.Year, PatternEndDT.Month, PatternEndDT.Day, utcCalendarEnd.Hour, utcCalendarEnd.Minute, utcCalendarEnd.Second);
                                            dtCalEndDate = new DateTime(dtCalStartDTTime.Year, dtCalStartDTTime.Month, dtCalStartDTTime.Day, utcCalendarEnd.Hour, utcCalendarEnd.Minute, utcCalendarEnd.Second);
                                        }
                                        else
                                        {
                                            dtCalEndDate = new DateTime(dtCalStartDTTime.Year, dtCalStartDTTime.Month, dtCalStartDTTime.Day, utcInstanceEnd.Hour, utcInstanceEnd.Minute, utcInstanceEnd.Second);
                                            dtCalEndDate = new DateTime(dtCalStartDTTime.Year, dtCalStartDTTime.Month, dtCalStartDTTime.Day, utcInstanceEnd.Hour, utcInstanceEnd.Minute, utcInstanceEnd.Second);
                                        }
                                        calculateTimeDuration(dtCalStartDTTime, dtCalEndDate, out duration);
                                        objRecurrence.Duration = duration;
                                        objRecurrence.PatternEndDate = PatternEndDT;
                                    }
                                }
                                else
                                {
                                    // With LastDate set, the duration is still measured on the
                                    // start day, and PatternEndDate still comes from
                                    // RepeatInstEndDateTime.
                                    DateTime RepeatLastDate = (DateTime)p_objDataRow["LastDate"];
                                    if (utcInstanceEnd == DateTime.MinValue && utcInstanceEnd.Hour == 0 && utcInstanceEnd.Minute == 0 && utcInstanceEnd.Second == 0)
                                    {
                                        dtCalEndDTTime = new DateTime(RepeatLastDate.Year, RepeatLastDate.Month, RepeatLastDate.Day, utcCalendarEnd.Hour, utcCalendarEnd.Minute, utcCalendarEnd.Second);
                                        dtCalEndDate = new DateTime(dtCalStartDTTime.Year, dtCalStartDTTime.Month, dtCalStartDTTime.Day, utcCalendarEnd.Hour, utcCalendarEnd.Minute, utcCalendarEnd.Second);
                                    }
                                    else
                                    {
                                        dtCalEndDTTime = new DateTime(RepeatLastDate.Year, RepeatLastDate.Month, RepeatLastDate.Day, utcInstanceEnd.Hour, utcInstanceEnd.Minute, utcInstanceEnd.Second);
                                        dtCalEndDate = new DateTime(dtCalStartDTTime.Year, dtCalStartDTTime.Month, dtCalStartDTTime.Day, utcInstanceEnd.Hour, utcInstanceEnd.Minute, utcInstanceEnd.Second);
                                    }
                                    calculateTimeDuration(dtCalStartDTTime, dtCalEndDate, out duration);
                                    objRecurrence.Duration = duration;
                                    objRecurrence.PatternEndDate = PatternEndDT;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure while setting the end is logged, and the item is still
                                // saved with the pattern as set so far.
                                m_objLogFile.Debug("CreateCalendarItem()-> Set Recurrance End Date :: " + ex.Message);
                                m_objLogFile.Error("Stack STrace :: " + ex.StackTrace);
                            }
                        }
                    }
                }

                // Get the Attachments and Attach it
                String sAttachName = "";

                if (p_objDataRow["Attachments"] != DBNull.Value)
                {
                    sAttachName = p_objDataRow["Attachments"].ToString();
                }
                // Each path from getAttachmentPaths is attached by value, at the 1-based position
                // nCnt + 1.
                if (sAttachName != "")
                {
                    String[] sAttachments = getAttachmentPaths(sAttachName);
                    for (int nCnt = 0; nCnt < sAttachments.Length; nCnt++)
                    {
                        objComApp.Attachments.Add(sAttachments[nCnt], rdoAttachmentType.olByValue, nCnt + 1, "");
                    }
                }

                // Both counters move only after a successful save. The custom path returns before
                // this and counts in setCustomReccurrance.
                objComApp.Save();
                m_iCalenderCnt++;
                m_iPstCalendarCount++;

            }
            catch (Exception ex)
            {
                // Subject and From go through ToString, so DBNull values show up in the migration
                // log as empty strings.
                updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["Subject"].ToString(), p_objDataRow["From"].ToString(), utcInstanceStart.ToString(), "createCalenderItem() : " + ex.Message, "");
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createCalenderItem() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                m_objLogFile.Error("Subject :: " + p_objDataRow["Subject"].ToString());
                m_objLogFile.Error("STARTDATETIME :: " + p_objDataRow["STARTDATETIME"].ToString());
            }
            finally
            {
                // The references are released in the reverse order they were obtained: pattern,
                // then item, then the folder's Items collection.
                if (objRecurrence != null)
                    Marshal.ReleaseComObject(objRecurrence);
                objRecurrence = null;
                if (objComApp != null)
                    Marshal.ReleaseComObject(objComApp);
                objComApp = null;
                if (objAppItems != null)
                    Marshal.ReleaseComObject(objAppItems);
                objAppItems = null;
            }

        }


        /// <summary>
        /// To Add Custom Reccurence
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setCustomReccurrance(DataRow objRow, String str_dispRepeatDateList)
        {
            String[] Repeats = null;
            try
            {
                // The non-short-circuit & evaluates both sides. A null list compares unequal to ""
                // without throwing, so Repeats stays null. A null or empty list creates no copies
                // but still records the UNID and the count.
                if (str_dispRepeatDateList != null & str_dispRepeatDateList != "")
                {
                    Repeats = str_dispRepeatDateList.Split(',');
                }
                if (Repeats != null)
                {
                    for (int i = 0; i < Repeats.Length; i++)
                    {
                        // Convert.ToDateTime parses with the current culture, so the list entries
                        // must be in a format that culture accepts.
                        DateTime dt = Convert.ToDateTime(Repeats[i]);
                        createCustomAppointment(objRow, dt);
                    }
                }
                if (objRow["ApptUNID"].ToString() != "")
                {
                    m_objListOfAppt.Add(objRow["ApptUNID"].ToString());
                }


                m_iCalenderCnt++;
            }
            catch (Exception custExec)
            {
                m_objLogFile.Error("NsfToPstConversion class -> setCustomReccurrance() : " + custExec.Message);
                m_objLogFile.Error(" Stack Strace : " + custExec.StackTrace);
            }

        }

        /// <summary>
        /// To Create Custom Appointments
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCustomAppointment(DataRow p_objDataRow, DateTime CustomRepeatDate)
        {
            // Builds and saves one non-recurring appointment on CustomRepeatDate, with the row's
            // times of day. It copies the text, attendee, sensitivity, busy, reminder and
            // attachment fields in the same way as createCalenderItem. It sets no recurrence and
            // no all-day flag, and does not call recipient resolution. Failures are logged, and
            // the COM references are released in finally.
            RDOAppointmentItem objComApp = null;
            RDOItems objAppItems = null;

            // These casts sit outside the try, so a DBNull throws into setCustomReccurrance's
            // catch and ends its loop.
            DateTime utcCalendarStart = (DateTime)p_objDataRow["StartTime"];
            DateTime utcCalendarEnd = (DateTime)p_objDataRow["EndTime"];

            // One date serves as both the start and the end date. An end that falls before the
            // start is moved to the following day below.
            DateTime utcInstanceStart = CustomRepeatDate;
            DateTime utcInstanceEnd = CustomRepeatDate;
            try
            {
                objAppItems = m_objDestFolder.Items;
                objComApp = (RDOAppointmentItem)objAppItems.Add(m_objDestFolder.DefaultItemType);

                // Setting Body property to AppointmentItem
                if (p_objDataRow["Body"] != DBNull.Value)
                {
                    objComApp.Body = p_objDataRow["Body"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Body field is null.");
                }

                if (p_objDataRow["Subject"] != DBNull.Value)
                {
                    objComApp.Subject = p_objDataRow["Subject"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Subject field is null.");
                }

                String s1 = p_objDataRow["Categories"].ToString();
                if (p_objDataRow["Categories"] != DBNull.Value)
                {
                    objComApp.Categories = p_objDataRow["Categories"].ToString();
                }

                if (p_objDataRow["From"] != DBNull.Value)
                {
                    objComApp.SenderName = p_objDataRow["From"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("From field is null.");
                }

                if (p_objDataRow["SendTo"] != DBNull.Value)
                {
                    objComApp.To = p_objDataRow["SendTo"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("SendTo field is null.");
                }

                if (p_objDataRow["Location"] != DBNull.Value)
                {
                    objComApp.Location = p_objDataRow["Location"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Location field is null.");
                }

                if (p_objDataRow["Resources"] != DBNull.Value)
                {
                    objComApp.Resources = p_objDataRow["Resources"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Resources field is null.");
                }

                // Set start and end date
                DateTime dtCalStartDTTime = new DateTime(utcInstanceStart.Year, utcInstanceStart.Month, utcInstanceStart.Day, utcCalendarStart.Hour, utcCalendarStart.Minute, utcCalendarStart.Second);
                DateTime dtCalEndDate = new DateTime(utcInstanceEnd.Year, utcInstanceEnd.Month, utcInstanceEnd.Day, utcCalendarEnd.Hour, utcCalendarEnd.Minute, utcCalendarEnd.Second);
                // An end time earlier than the start time means the occurrence runs past midnight.
                // For example, 22:00 to 01:00 becomes 01:00 on the following day.
                if (dtCalEndDate < dtCalStartDTTime)
                    dtCalEndDate = dtCalEndDate.AddDays(1);

                objComApp.Start = dtCalStartDTTime;
                objComApp.End = dtCalEndDate;

                try
                {
                    if (p_objDataRow["PublicAccess"].ToString() != "1")
                    {
                        // Private
                        objComApp.Sensitivity = 2;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("NsfToPstConversion class -> createCalenderItem()[Private and Chair fields] : " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: "+ex.StackTrace);
                }

                // Get From , SendTo and other information
                if (p_objDataRow["AltFYINames"] != DBNull.Value)
                {
                    objComApp.BCC = (String)p_objDataRow["AltFYINames"];

                }
                else
                {
                    m_objLogFile.Debug("AltFYINames field is null.");
                }

                if (p_objDataRow["AltOptionalNames"] != DBNull.Value)
                {
                    objComApp.OptionalAttendees = (String)p_objDataRow["AltOptionalNames"];
                }
                else
                {
                    m_objLogFile.Debug("AltOptionalNames field is null.");
                }

                if (p_objDataRow["AltRequiredNames"] != DBNull.Value)
                {
                    objComApp.RequiredAttendees = (String)p_objDataRow["AltRequiredNames"];
                }
                else
                {
                    m_objLogFile.Debug("AltRequiredNames field is null.");
                }


                // Set up Busy Status
                if (p_objDataRow["BusyPriority"] != DBNull.Value)
                {
                    switch (p_objDataRow["BusyPriority"].ToString())
                    {
                        case "1": objComApp.BusyStatus = rdoBusyStatus.olBusy; break;
                        case "2": objComApp.BusyStatus = rdoBusyStatus.olFree; break;
                    }
                }
                else
                {
                    m_objLogFile.Debug("$BusyPriority field is null.");
                }

                // Reminders
                String sReminder = "";
                if (p_objDataRow["AlarmSet"] != DBNull.Value)
                {
                    sReminder = p_objDataRow["AlarmSet"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("AlarmSet field is null.");
                }
                if (sReminder == "1")
                {
                    objComApp.ReminderSet = true;
                    int iReminderMin = 0;
                    iReminderMin = (Int32)p_objDataRow["AlarmOffset"];
                    if (iReminderMin < 0)
                    {
                        int minval = Math.Abs(iReminderMin);
                        objComApp.ReminderMinutesBeforeStart = minval;
                    }
                    else
                    {
                        int minval = Math.Abs(iReminderMin);
                        objComApp.ReminderMinutesBeforeStart = minval;
                    }
                }
                else
                {
                    objComApp.ReminderSet = false;
                }

                // Get the Attachments and Attach it
                String sAttachName = "";

                if (p_objDataRow["Attachments"] != DBNull.Value)
                {
                    sAttachName = p_objDataRow["Attachments"].ToString();
                }
                if (sAttachName != "")
                {
                    String[] sAttachments = getAttachmentPaths(sAttachName);
                    for (int nCnt = 0; nCnt < sAttachments.Length; nCnt++)
                    {
                        objComApp.Attachments.Add(sAttachments[nCnt], rdoAttachmentType.olByValue, nCnt + 1, "");
                    }
                }

                // No counter moves here; setCustomReccurrance counts the row once after its loop.
                objComApp.Save();

            }
            catch (Exception ex)
            {
                // Unlike createCalenderItem, a failure here writes no updateMigrationLogFile
                // entry.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createCustomAppointment() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                m_objLogFile.Error("Subject :: " + p_objDataRow["Subject"].ToString());
                m_objLogFile.Error("STARTDATETIME :: " + p_objDataRow["STARTDATETIME"].ToString());
            }
            finally
            {
                if (objComApp != null)
                    Marshal.ReleaseComObject(objComApp);
                objComApp = null;
                if (objAppItems != null)
                    Marshal.ReleaseComObject(objAppItems);
                objAppItems = null;
            }
        }

        /// <summary>
        /// Create daily recurrence pattern
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createDailyReccurrance(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow, String str_dispRepeatDateList)
        {
            // Sets the pattern to daily with the row's interval. For RepeatHow "F", it also
            // derives either an occurrence count or a pattern end date from RepeatFor and
            // RepeatForUnit. Errors are logged, and control returns to createCalenderItem, which
            // goes on to save the item.
            string sRepeatInterval = "";
            string RepeatUnit = "";
            string sRepeatunitfor = "";
            string RepeatsChar = "";
            int iRepeatFor = 0;
            int iRepeatEndDate = 0;
            DateTime dtRepeatDateNEWEnddate = DateTime.MinValue;
            DateTime dtRepeatStartDate = DateTime.MinValue;
            try
            {
                if (p_objDataRow["RepeatInterval"] != DBNull.Value)
                    sRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");
                if (p_objDataRow["RepeatUnit"] != DBNull.Value)
                    RepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");
                if (p_objDataRow["RepeatForUnit"] != DBNull.Value)
                    sRepeatunitfor = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");
                if (p_objDataRow["RepeatHow"] != DBNull.Value)
                    RepeatsChar = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                // Both the pattern start and the running end date begin at the pattern's
                // PatternStartDate, which must therefore already have been set by the caller.
                dtRepeatStartDate = objRecurrence.PatternStartDate;
                dtRepeatDateNEWEnddate = objRecurrence.PatternStartDate;
                // This overrides any recurrence type the pattern already had.
                objRecurrence.RecurrenceType = rdoRecurrenceType.olRecursDaily;

                if (!string.IsNullOrEmpty(sRepeatInterval))
                {
                    // An interval of 0 is stored as 1. iRepeatEndDate becomes the negated
                    // interval, for example -3 for an interval of 3, and is used below to pull the
                    // computed end date back. An empty interval leaves Interval untouched and the
                    // offset at 0.
                    if (Convert.ToInt32(sRepeatInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(sRepeatInterval);
                        iRepeatEndDate = Convert.ToInt32(sRepeatInterval);
                        iRepeatEndDate = iRepeatEndDate * -1;
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iRepeatEndDate = -1;
                    }
                }

                String[] Repeats = null;
                // A null or empty list leaves Repeats null, so the day case falls back to the
                // RepeatFor calculation.
                if (str_dispRepeatDateList != null & str_dispRepeatDateList != "")
                {
                    Repeats = str_dispRepeatDateList.Split(',');
                }

                //If repeat till N times
                if (RepeatsChar == "F")
                {

                    // RepeatFor is unboxed as int. A DBNull or other type throws, and the catch
                    // logs it.
                    iRepeatFor = (int)p_objDataRow["RepeatFor"];
                    int iAddDayms = 0;
                    // Units other than D, W, M and Y set neither a count nor an end date.
                    switch (sRepeatunitfor)
                    {
                        case "D":
                            {
                                if (iRepeatFor > 0)
                                {
                                    // For days, the count comes from the date list when one is
                                    // present, and otherwise from the RepeatFor days at the interval.
                                    if (Repeats != null && Repeats.Length > 0)
                                    {
                                        objRecurrence.Occurrences = Repeats.Length;
                                    }
                                    else
                                    {
                                        // This is a ceiling division, so the last partial interval
                                        // still counts. For example, RepeatFor 10 with Interval 3
                                        // gives (10 + 2) / 3 = 4 occurrences. A RepeatFor of zero
                                        // or less sets no count.
                                        objRecurrence.Occurrences = (iRepeatFor + objRecurrence.Interval - 1) / objRecurrence.Interval;
                                    }
                                }
                                break;
                            }
                        case "W":
                            {
                                // Weeks are counted in days and then the interval is subtracted.
                                // For example, RepeatFor 2 with interval 1 ends 14 - 1 = 13 days
                                // after the pattern start.
                                iAddDayms = iRepeatFor * 7;
                                dtRepeatDateNEWEnddate = dtRepeatDateNEWEnddate.AddDays(iAddDayms);
                                dtRepeatDateNEWEnddate = dtRepeatDateNEWEnddate.AddDays(iRepeatEndDate);
                                objRecurrence.PatternEndDate = dtRepeatDateNEWEnddate;
                                break;
                            }
                        case "M":
                            {
                                // For example, RepeatFor 2 with interval 1 ends two months after
                                // the pattern start, less one day. The yearly case below works the
                                // same way in years.
                                dtRepeatDateNEWEnddate = dtRepeatDateNEWEnddate.AddMonths(iRepeatFor);
                                dtRepeatDateNEWEnddate = dtRepeatDateNEWEnddate.AddDays(iRepeatEndDate);
                                objRecurrence.PatternEndDate = dtRepeatDateNEWEnddate;
                                break;
                            }
                        case "Y":
                            {
                                dtRepeatDateNEWEnddate = dtRepeatDateNEWEnddate.AddYears(iRepeatFor);
                                dtRepeatDateNEWEnddate = dtRepeatDateNEWEnddate.AddDays(iRepeatEndDate);
                                objRecurrence.PatternEndDate = dtRepeatDateNEWEnddate;
                                break;
                            }

                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createDailyReccurrance() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }




        #endregion Methods



    }
}

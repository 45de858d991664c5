/*
 * Turns the repeat fields of a DataRow into a Redemption RDORecurrencePattern for weekly,
 * monthly-by-date, monthly-by-weekday and yearly schedules. The fields are RepeatInterval,
 * RepeatUnit, RepeatForUnit, RepeatHow, RepeatAdjust, RepeatFor and ENDDATETIME. Each create
 * method reads those fields as strings and sets RecurrenceType and Interval on the caller's
 * pattern. It then fills the day-of-week mask, day of month or instance from RepeatAdjust, and
 * when RepeatHow is "F" it sets an end date or occurrence count. The caller must set the pattern's
 * StartTime first, because the weekly and monthly code reads it as the base date. The date helpers
 * turn two DateTimes into a day, week, month, year or minute count. A string overload turns a
 * comma-separated date list into weekday codes that the weekly builder falls back on. Failures are
 * logged through m_objLogFile together with m_strNSFName, and only the month-by-weekday builder
 * rethrows.
 */
using System;
using System.Data;
using Redemption;
using log4net;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {

        #region Create Recurrence for tasks/Events

        /// <summary>
        /// Builds a weekly pattern. It takes the weekdays from RepeatAdjust, or from the weekdays
        /// of the display date list when RepeatAdjust is empty, and takes the end from the date
        /// list, ENDDATETIME, a month or year offset, or an occurrence count. Any exception, such
        /// as a non-numeric RepeatInterval or a RepeatFor that is not a boxed int, is logged and
        /// swallowed, so the pattern may be left partly set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createWeeklyReccurrance(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow, string str_dispRepeatDateList)
        {
            string strRepeatInterval = "";
            string strRepeatUnit = "";
            string strRepeatForUnit = "";
            string strRepeatHow = "";
            string strRepeatWDAdjust = "";
            int iRepeatFor = 0;
            int iRepeatInterval = 0;
            DateTime dtTaskStartDateTime = DateTime.MinValue;
            DateTime dtRangeEndDateTime = DateTime.MinValue;
            string[] arrWeekDays = null;

            try
            {
                // A DBNull field is logged at debug level and its string stays "". The later
                // comparisons with "F", "W", "M" and "Y" then fall through, and no end is set.
                if (p_objDataRow["RepeatInterval"] != DBNull.Value)
                    strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");

                if (p_objDataRow["RepeatUnit"] != DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                if (p_objDataRow["RepeatAdjust"] != DBNull.Value)
                    strRepeatWDAdjust = p_objDataRow["RepeatAdjust"].ToString();
                else
                    m_objLogFile.Debug("RepeatAdjust field is null.");

                // StartTime must already hold the item's start. It is the base that the "M" and
                // "Y" branches add RepeatFor months or years to.
                dtTaskStartDateTime = objRecurrence.StartTime;
                dtRangeEndDateTime = objRecurrence.StartTime;

                int iCalculatedDayDuration = 0;
                objRecurrence.RecurrenceType = (rdoRecurrenceType)(int)rdoRecurrenceType.rdoRecurrenceWeekly;

                // Interval is only written when RepeatInterval has text. A value of 0 is stored as
                // 1 so the pattern never gets a zero interval. Text that is not a number makes
                // Convert.ToInt32 throw into the catch below.
                if (!string.IsNullOrEmpty(strRepeatInterval))
                {
                    if (Convert.ToInt32(strRepeatInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(strRepeatInterval);
                        iRepeatInterval = Convert.ToInt32(strRepeatInterval) * (-7);
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iRepeatInterval = -7;
                    }
                }

                // RepeatAdjust holds weekday codes separated by ';', with 0 meaning Sunday and 6
                // meaning Saturday. For example, "1;3;5" later becomes Monday | Wednesday |
                // Friday.
                if (strRepeatWDAdjust != null && strRepeatWDAdjust != "")
                    arrWeekDays = strRepeatWDAdjust.Split(';');

                // Falls back to the weekdays of the actual repeat dates when RepeatAdjust gives
                // none. The string overload of calculateDayDuration returns those weekdays as
                // distinct codes.
                if (arrWeekDays == null || arrWeekDays.Length == 0)
                {
                    if (str_dispRepeatDateList != "" && str_dispRepeatDateList != null)
                    {
                        calculateDayDuration(str_dispRepeatDateList, out iCalculatedDayDuration, out arrWeekDays);
                    }
                }

                // The fallback can leave arrWeekDays null, either because no date list was given
                // or because a date failed to parse. An empty array keeps the Length checks below
                // and in the "W" branch from throwing.
                if (arrWeekDays == null)
                    arrWeekDays = new string[0];

                // A single code replaces the pattern's DayOfWeekMask outright. A code outside "0"
                // to "6" matches no case and leaves the mask as it was.
                if (arrWeekDays.Length == 1)
                {
                    if (!string.IsNullOrEmpty(arrWeekDays[0].ToString()))
                    {
                        string strWeekDay = arrWeekDays[0].ToString();

                        switch (strWeekDay)
                        {
                            case "0":
                                objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoSunday;
                                break;
                            case "1":
                                objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoMonday;
                                break;
                            case "2":
                                objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoTuesday;
                                break;
                            case "3":
                                objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoWednesday;
                                break;
                            case "4":
                                objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoThursday;
                                break;
                            case "5":
                                objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoFriday;
                                break;
                            case "6":
                                objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoSaturday;
                                break;
                        }
                    }
                }
                else if (arrWeekDays.Length > 1)
                {
                    // Several codes are ORed onto the mask the pattern already holds, so a
                    // duplicate code changes nothing. Empty entries, such as the one a trailing
                    // ';' produces, are skipped.
                    foreach (string strWeekDay in arrWeekDays)
                    {
                        if (!string.IsNullOrEmpty(strWeekDay))
                        {
                            switch (strWeekDay)
                            {
                                case "0":
                                    objRecurrence.DayOfWeekMask |= (int)rdoDayOfWeekMask.rdoSunday;
                                    break;
                                case "1":
                                    objRecurrence.DayOfWeekMask |= (int)rdoDayOfWeekMask.rdoMonday;
                                    break;
                                case "2":
                                    objRecurrence.DayOfWeekMask |= (int)rdoDayOfWeekMask.rdoTuesday;
                                    break;
                                case "3":
                                    objRecurrence.DayOfWeekMask |= (int)rdoDayOfWeekMask.rdoWednesday;
                                    break;
                                case "4":
                                    objRecurrence.DayOfWeekMask |= (int)rdoDayOfWeekMask.rdoThursday;
                                    break;
                                case "5":
                                    objRecurrence.DayOfWeekMask |= (int)rdoDayOfWeekMask.rdoFriday;
                                    break;
                                case "6":
                                    objRecurrence.DayOfWeekMask |= (int)rdoDayOfWeekMask.rdoSaturday;
                                    break;
                            }
                        }
                    }
                }

                // "F" bounds the range by RepeatFor in RepeatForUnit. Any other RepeatHow leaves
                // the pattern without an explicit end. The direct cast needs RepeatFor to be a
                // boxed Int32, otherwise it throws InvalidCastException.
                if (strRepeatHow == "F")
                {
                    iRepeatFor = (int)p_objDataRow["RepeatFor"];

                    int iTemp = 0;
                    DateTime dtTelmp = DateTime.MinValue;

                    string[] arrRepeatDateList = null;
                    if (str_dispRepeatDateList != null && str_dispRepeatDateList != "")
                    {
                        // The display list holds the actual repeat dates separated by ','. Its
                        // last entry is taken as the final occurrence.
                        arrRepeatDateList = str_dispRepeatDateList.Split(',');
                    }

                    switch (strRepeatForUnit)
                    {
                        // For a count in weeks, RepeatFor is scaled by the number of weekdays per
                        // week. For example, 4 weeks on "1;3" gives 8 occurrences. That count is
                        // only used when there is no date list. With a list, a single entry ends
                        // the pattern at ENDDATETIME and several entries end it at the last listed
                        // date.
                        case "W":
                            if (iRepeatFor > 0)
                            {
                                if (arrWeekDays.Length > 0)
                                {
                                    iRepeatFor = iRepeatFor * arrWeekDays.Length;
                                }

                                if (arrRepeatDateList != null)
                                {
                                    if (arrRepeatDateList.Length == 1)
                                        objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                                    else
                                    {
                                        // Convert.ToDateTime parses with the current culture. The
                                        // list text must match that culture's date format, or the
                                        // catch below is reached.
                                        dtTelmp = Convert.ToDateTime(arrRepeatDateList[(arrRepeatDateList.Length - 1)]);
                                        objRecurrence.PatternEndDate = dtTelmp;
                                    }

                                }
                                else
                                    objRecurrence.Occurrences = iRepeatFor;
                            }
                            break;

                        // AddMonths keeps the day of month and clamps it to the target month's
                        // length. For example, a start on the 31st plus one month lands on the
                        // 30th of a 30-day month. This computed end is only applied when no date
                        // list was given.
                        case "M":
                            dtRangeEndDateTime = dtRangeEndDateTime.AddMonths(iRepeatFor);

                            if (arrRepeatDateList != null)
                                dtTelmp = Convert.ToDateTime(arrRepeatDateList[(arrRepeatDateList.Length - 1)]);
                            
                            if (dtTelmp != DateTime.MinValue)
                            {
                                int iTempDayDuration = 0;
                                calculateDayDuration(dtTelmp, dtRangeEndDateTime, out iTempDayDuration);
                                if (iTempDayDuration > 0)
                                {
                                    iTempDayDuration = iTempDayDuration * -1;
                                    dtRangeEndDateTime = dtRangeEndDateTime.AddDays(iTempDayDuration);
                                }
                            }

                            // A date list takes precedence over the computed month offset. One
                            // entry ends the pattern at ENDDATETIME, and more entries end it at
                            // the last listed date.
                            if (arrRepeatDateList != null)
                            {
                                if (arrRepeatDateList.Length == 1)
                                    objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                                else
                                {
                                    dtTelmp = Convert.ToDateTime(arrRepeatDateList[(arrRepeatDateList.Length - 1)]);
                                    objRecurrence.PatternEndDate = dtTelmp;
                                }

                            }
                            else
                                objRecurrence.PatternEndDate = dtRangeEndDateTime;
                            break;

                        // Same as "M" but offset by RepeatFor whole years. AddYears also clamps
                        // the day when the target month is shorter.
                        case "Y":
                            dtRangeEndDateTime = dtRangeEndDateTime.AddYears(iRepeatFor);

                            if (arrRepeatDateList != null)
                                dtTelmp = Convert.ToDateTime(arrRepeatDateList[(arrRepeatDateList.Length - 1)]);

                            if (dtTelmp != DateTime.MinValue)
                            {
                                int iTempDayDuration = 0;
                                calculateDayDuration(dtTelmp, dtRangeEndDateTime, out iTempDayDuration);
                                if (iTempDayDuration > 0)
                                {
                                    iTempDayDuration = iTempDayDuration * -1;
                                    dtRangeEndDateTime = dtRangeEndDateTime.AddDays(iTempDayDuration);
                                }
                            }

                            // As in the "M" case, the listed dates or ENDDATETIME decide the end
                            // whenever a date list exists.
                            if (arrRepeatDateList != null)
                            {
                                if (arrRepeatDateList.Length == 1)
                                    objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                                else
                                {
                                    dtTelmp = Convert.ToDateTime(arrRepeatDateList[(arrRepeatDateList.Length - 1)]);
                                    objRecurrence.PatternEndDate = dtTelmp;
                                }
                            }
                            else
                                objRecurrence.PatternEndDate = dtRangeEndDateTime;

                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged with the NSF name and stack trace and not rethrown. The
                // caller carries on with whatever fields were set before the failure.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createWeeklyReccurrance() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a monthly pattern on a fixed day of the month taken from the first RepeatAdjust
        /// entry. When RepeatHow is "F" and the unit is "M" or "Y", the end date comes from the
        /// display date list or ENDDATETIME. Errors are logged and swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMonthlybyDate(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow, string str_dispRepeatDateList)
        {
            string strRepeatInterval = "";
            string strRepeatUnit = "";
            string strRepeatForUnit = "";
            string strRepeatHow = "";
            string strRepeatMDAdjust = "";
            int iRepeatFor = 0;
            int iRepeatInterval = 0;
            DateTime dtTaskStartDateTime = DateTime.MinValue;
            DateTime dtRangeEndDateTime = DateTime.MinValue;
            try
            {
                if (p_objDataRow["RepeatInterval"] != DBNull.Value)
                    strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");

                if (p_objDataRow["RepeatUnit"] != DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                if (p_objDataRow["RepeatAdjust"] != DBNull.Value)
                    strRepeatMDAdjust = p_objDataRow["RepeatAdjust"].ToString();
                else
                    m_objLogFile.Debug("RepeatMDAdjust field [MD] is null.");

                // The pattern's StartTime must be set before the call. This method only reads it
                // into locals.
                dtTaskStartDateTime = objRecurrence.StartTime;
                dtRangeEndDateTime = objRecurrence.StartTime;

                objRecurrence.RecurrenceType = (rdoRecurrenceType)(int)rdoRecurrenceType.rdoRecurrenceMonthly;

                // A RepeatInterval of 0 becomes 1. Text that is not a number throws into the
                // catch, and RecurrenceType has already been set to monthly by then.
                if (!string.IsNullOrEmpty(strRepeatInterval))
                {
                    if (Convert.ToInt32(strRepeatInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(strRepeatInterval);
                        iRepeatInterval = Convert.ToInt32(strRepeatInterval) * (-1);
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iRepeatInterval = -1;
                    }
                }

                string strDayMonth = null;
                string[] arrMonth = null;
                string strWeekDay = null;
                string strTemp = null;
                // Only the first ';' entry is used. An entry of the form "a.b" takes b as the day
                // of month, so "2.15" gives 15. A bare entry is the day itself, so "15" gives 15.
                // Entries with more than one '.' go to the bare branch, where Convert.ToInt32
                // throws.
                if (!string.IsNullOrEmpty(strRepeatMDAdjust))
                {
                    string[] MDAdjust = strRepeatMDAdjust.Split(';');
                    strDayMonth = MDAdjust[0];
                    arrMonth = strDayMonth.Split('.');
                    if (arrMonth.Length == 2)
                    {
                        strWeekDay = arrMonth[0];
                        strTemp = arrMonth[1];
                        objRecurrence.DayOfMonth = Convert.ToInt32(strTemp);
                    }
                    else
                    {
                        objRecurrence.DayOfMonth = Convert.ToInt32(strDayMonth);
                    }
                }

                string[] arrRepeatDateList = null;

                // Both "M" and "Y" end the pattern the same way. A single-entry list means
                // ENDDATETIME and a longer list means its last date. A null display list makes
                // Split throw, which is logged in the catch, and any other unit sets no end.
                if (strRepeatHow == "F")
                {
                    iRepeatFor = (int)p_objDataRow["RepeatFor"];
                    switch (strRepeatForUnit)
                    {
                        case "M":
                            arrRepeatDateList = str_dispRepeatDateList.Split(',');
                            if (arrRepeatDateList.Length == 1)
                                objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                            else
                                objRecurrence.PatternEndDate = Convert.ToDateTime(arrRepeatDateList[(arrRepeatDateList.Length - 1)]);
                            break;
                        case "Y":
                            arrRepeatDateList = str_dispRepeatDateList.Split(',');
                            if (arrRepeatDateList.Length == 1)
                                objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                            else
                                objRecurrence.PatternEndDate = Convert.ToDateTime(arrRepeatDateList[(arrRepeatDateList.Length - 1)]);
                            break;
                    
                    }
                }

            }
            catch (Exception ex)
            {

                // The error is logged and swallowed, and the pattern may keep its monthly type
                // with no day of month set.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createMonthlybyDate()[MD] : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a "Nth weekday of the month" pattern from RepeatAdjust entries of the form
        /// "instance.weekday". Unlike the other builders, it rethrows after logging, so a malformed
        /// entry aborts the caller's processing of this item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMonthlybyDay(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow, string str_dispRepeatDateList)
        {
            string strRepeatInterval = "";
            string strRepeatUnit = "";
            string strRepeatForUnit = "";
            string strRepeatHow = "";
            string strRepeatMPAdjust = "";
            int iRepeatFor = 0;
            int iRepeatInterval = 0;
            DateTime dtTaskStartDateTime = DateTime.MinValue;
            DateTime dtRangeEndDateTime = DateTime.MinValue;
            try
            {
                if (p_objDataRow["RepeatInterval"] != DBNull.Value)
                    strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");

                if (p_objDataRow["RepeatUnit"] != DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                if (p_objDataRow["RepeatAdjust"] != DBNull.Value)
                    strRepeatMPAdjust = p_objDataRow["RepeatAdjust"].ToString();
                else
                    m_objLogFile.Debug("RepeatMPAdjust field [MP] is null.");

                // The StartTime read here only feeds locals. The pattern still needs a valid start
                // set by the caller.
                dtTaskStartDateTime = objRecurrence.StartTime;
                dtRangeEndDateTime = objRecurrence.StartTime;

                objRecurrence.RecurrenceType = (rdoRecurrenceType)(int)rdoRecurrenceType.rdoRecurrenceMonthNth;

                // The interval follows the same rule as the other builders: 0 becomes 1 and
                // non-numeric text throws.
                if (!string.IsNullOrEmpty(strRepeatInterval))
                {
                    if (Convert.ToInt32(strRepeatInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(strRepeatInterval);
                        iRepeatInterval = Convert.ToInt32(strRepeatInterval) * (-1);
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iRepeatInterval = -1;
                    }
                }

                string strDayMonth = null;
                string[] arrMonth = null;
                string strWeekDay = null;
                string strTemp = null;
                // Every non-empty ';' entry overwrites Instance and DayOfWeekMask, so only the
                // last entry takes effect. An entry without a '.' makes arrMonth[1] throw
                // IndexOutOfRangeException, which is rethrown.
                if (!string.IsNullOrEmpty(strRepeatMPAdjust))
                {
                    string[] arrRepeatMPAdjust = strRepeatMPAdjust.Split(';');
                    foreach (string strRepeatMPAdjustTemp in arrRepeatMPAdjust)
                    {
                        if (strRepeatMPAdjustTemp != "" && strRepeatMPAdjustTemp != null)
                        {
                            strDayMonth = strRepeatMPAdjustTemp;
                            arrMonth = strDayMonth.Split('.');
                            strWeekDay = arrMonth[0];
                            strTemp = arrMonth[1];
                            if (!string.IsNullOrEmpty(strWeekDay))
                            {
                                // The number before the dot is the instance within the month. For
                                // example, "2.3" sets Instance 2 and DayOfWeekMask Wednesday.
                                objRecurrence.Instance = Convert.ToInt32(strWeekDay);
                            }
                            // Weekday codes longer than one character have every '0' stripped.
                            // "01" becomes "1" (Monday) and "10" also becomes "1". "00" becomes
                            // "", which matches no case and leaves the mask unchanged.
                            if (strTemp.Length > 1)
                            {
                                strTemp = strTemp.Replace("0", "");
                            }
                            switch (strTemp)
                            {
                                case "0":
                                    objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoSunday;
                                    break;
                                case "1":
                                    objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoMonday;
                                    break;
                                case "2":
                                    objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoTuesday;
                                    break;
                                case "3":
                                    objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoWednesday;
                                    break;
                                case "4":
                                    objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoThursday;
                                    break;
                                case "5":
                                    objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoFriday;
                                    break;
                                case "6":
                                    objRecurrence.DayOfWeekMask = (int)rdoDayOfWeekMask.rdoSaturday;
                                    break;
                            }
                        }
                    }
                }

                string[] arrRepeatDateList = null;

                // The end date follows the same rule as in createMonthlybyDate: one listed date
                // means ENDDATETIME, several mean the last one. A null display list makes Split
                // throw, and that exception is rethrown.
                if (strRepeatHow == "F")
                {
                    iRepeatFor = (int)p_objDataRow["RepeatFor"] + 1;
                    switch (strRepeatForUnit)
                    {
                        case "M":
                            arrRepeatDateList = str_dispRepeatDateList.Split(',');
                            if (arrRepeatDateList.Length == 1)
                                objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                            else
                                objRecurrence.PatternEndDate = Convert.ToDateTime(arrRepeatDateList[(arrRepeatDateList.Length - 1)]);
                            break;
                        case "Y":
                            arrRepeatDateList = str_dispRepeatDateList.Split(',');
                            if (arrRepeatDateList.Length == 1)
                                objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                            else
                                objRecurrence.PatternEndDate = Convert.ToDateTime(arrRepeatDateList[(arrRepeatDateList.Length - 1)]);
                            break;
                    
                    }
                }

            }
            catch (Exception ex)
            {
                // After logging, the exception is rethrown with its original stack, so callers
                // must handle failures from this builder.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createMonthlybyDay()[MP] : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Builds a yearly pattern. It sets only the interval and, for a count given in years, the
        /// number of occurrences. It reads neither RepeatAdjust nor a date list, so the month and
        /// day come from whatever the pattern already holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createYearly(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow)
        {
            string strRepeatInterval = "";
            string strRepeatUnit = "";
            string strRepeatForUnit = "";
            string strRepeatHow = "";
            int iRepeatFor = 0;
            DateTime dtTaskStartDateTime = DateTime.MinValue;
            DateTime dtRangeEndDateTime = DateTime.MinValue;
            try
            {
                if (p_objDataRow["RepeatInterval"] != DBNull.Value)
                    strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");

                if (p_objDataRow["RepeatUnit"] != DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                dtTaskStartDateTime = objRecurrence.StartTime;
                dtRangeEndDateTime = objRecurrence.StartTime;
                objRecurrence.RecurrenceType = (rdoRecurrenceType)(int)rdoRecurrenceType.rdoRecurrenceYearly;
                // A RepeatInterval of 0 becomes 1. Text that is not a number throws and is logged
                // below.
                if (!string.IsNullOrEmpty(strRepeatInterval))
                {
                    if (Convert.ToInt32(strRepeatInterval) != 0)
                        objRecurrence.Interval = Convert.ToInt32(strRepeatInterval);
                    else
                        objRecurrence.Interval = 1;
                }
                // Only RepeatForUnit "Y" with a positive RepeatFor bounds the pattern. For
                // example, RepeatFor 5 gives 5 occurrences. Other units or a zero count leave it
                // without an end.
                if (strRepeatHow == "F")
                {
                    iRepeatFor = (int)p_objDataRow["RepeatFor"];
                    switch (strRepeatForUnit)
                    {
                        case "Y":
                            if (iRepeatFor > 0)
                                objRecurrence.Occurrences = iRepeatFor;
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, as in the other builders except
                // createMonthlybyDay.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createYearly() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        #region Common functions to calculate the duration to set recurrence for Message

        /// <summary>
        /// Whole days from StartDate to EndDate with a floor of 1. Convert.ToInt32 rounds TotalDays
        /// to the nearest integer and breaks ties to even, so 2.5 days gives 2 and 3.5 gives 4.
        /// Zero or negative spans return 1. If the conversion overflows, the catch leaves the
        /// result at 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateDayDuration(DateTime StartDate, DateTime EndDate, out int DayDuration)
        {
            DayDuration = 0;

            try
            {
                TimeSpan objTimeSpan = EndDate.Subtract(StartDate);
                DayDuration = Convert.ToInt32(objTimeSpan.TotalDays);

                if (DayDuration <= 0)
                {
                    DayDuration = 1;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> calculateDayDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same day count as calculateDayDuration, but a negative span returns 0 instead of 1, and
        /// a zero span stays 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateWeekDayDifference(DateTime StartDate, DateTime EndDate, out int DayDuration)
        {
            DayDuration = 0;

            try
            {
                TimeSpan objTimeSpan = EndDate.Subtract(StartDate);
                DayDuration = Convert.ToInt32(objTimeSpan.TotalDays);

                if (DayDuration < 0)
                {
                    DayDuration = 0;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> calculateWeekDayDifference() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The rounded day count is divided by 7 with truncation, and the sign is dropped. For
        /// example, 20 or -20 days give 2 weeks. Spans under 7 days return 1, never 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateWeekDuration(DateTime StartDate, DateTime EndDate, out int WeekDuration)
        {
            WeekDuration = 0;

            try
            {
                TimeSpan objTimeSpan = EndDate.Subtract(StartDate);
                int iCalculatedDay = Convert.ToInt32(objTimeSpan.TotalDays);

                WeekDuration = Math.Abs(iCalculatedDay / 7);
                if (WeekDuration <= 0)
                {
                    WeekDuration = 1;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> calculateWeekDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A month counts as a flat 30 days here, so 95 days give 3 and 29 days give the floor of
        /// 1. The sign of the span is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateMonthDuration(DateTime StartDate, DateTime EndDate, out int MonthDuration)
        {
            MonthDuration = 0;

            try
            {
                TimeSpan objTimeSpan = EndDate.Subtract(StartDate);
                int iCalculatedDay = Convert.ToInt32(objTimeSpan.TotalDays);

                MonthDuration = Math.Abs(iCalculatedDay / 30);
                if (MonthDuration <= 0)
                {
                    MonthDuration = 1;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> calculateMonthDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A year counts as a flat 360 days, so 730 days give 2 and 365 days give 1. A zero or
        /// short span also returns 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateYearDuration(DateTime StartDate, DateTime EndDate, out int YearDuration)
        {
            YearDuration = 0;

            try
            {
                TimeSpan objTimeSpan = EndDate.Subtract(StartDate);
                int iCalculatedDay = Convert.ToInt32(objTimeSpan.TotalDays);

                YearDuration = Math.Abs(iCalculatedDay / 360);
                if (YearDuration <= 0)
                {
                    YearDuration = 1;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> calculateYearDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Minutes from StartDate to EndDate. A negative result is taken as a span that wraps past
        /// midnight and is subtracted from 1440. For example, 23:00 to 01:00 on the same date gives
        /// -1320, then 1440 - 1320 = 120 minutes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateTimeDuration(DateTime StartDate, DateTime EndDate, out int Duration)
        {
            Duration = 0;

            try
            {
                TimeSpan objTimeSpan = EndDate.Subtract(StartDate);
                Duration = Convert.ToInt32(objTimeSpan.TotalMinutes);

                if (Duration < 0)
                {
                    Duration = Math.Abs(Duration);
                    Duration = 1440 - Duration;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> calculateTimeDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Reads a comma-separated list of dates and returns the distinct weekday codes in
        /// first-seen order, with Sunday as "0" and Saturday as "6". For example, a Monday, a
        /// Wednesday and another Monday give ["1", "3"]. DayDuration is always returned as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateDayDuration(string str_dispRepeatDateList, out int DayDuration, out string[] arrWeekDays)
        {
            DayDuration = 0;
            arrWeekDays = null;
            ArrayList arrEventRepeatingDates = new ArrayList();
            DateTime dtFirstDateTime = DateTime.MinValue;
            DateTime dtNextDateTime = DateTime.MinValue;

            string strWeekDay = "";
            try
            {
                string[] arrEventDates = str_dispRepeatDateList.Split(',');
                for (int iCount = 0; iCount < arrEventDates.Length; iCount++)
                {
                    // DateTime.Parse uses the current culture. One unparsable entry, including the
                    // "" from an empty list, aborts the whole method and leaves arrWeekDays null.
                    dtFirstDateTime = DateTime.Parse(arrEventDates[iCount].ToString());
                    switch (dtFirstDateTime.DayOfWeek)
                    {
                        case DayOfWeek.Sunday:
                            strWeekDay = "0";
                            // The ArrayList serves as an ordered set, so each weekday appears once
                            // no matter how many dates fall on it.
                            if (!arrEventRepeatingDates.Contains(strWeekDay))
                                arrEventRepeatingDates.Add(strWeekDay);
                            break;
                        case DayOfWeek.Monday:
                            strWeekDay = "1";
                            if (!arrEventRepeatingDates.Contains(strWeekDay))
                                arrEventRepeatingDates.Add(strWeekDay);
                            break;
                        case DayOfWeek.Tuesday:
                            strWeekDay = "2";
                            if (!arrEventRepeatingDates.Contains(strWeekDay))
                                arrEventRepeatingDates.Add(strWeekDay);
                            break;
                        case DayOfWeek.Wednesday:
                            strWeekDay = "3";
                            if (!arrEventRepeatingDates.Contains(strWeekDay))
                                arrEventRepeatingDates.Add(strWeekDay);
                            break;
                        case DayOfWeek.Thursday:
                            strWeekDay = "4";
                            if (!arrEventRepeatingDates.Contains(strWeekDay))
                                arrEventRepeatingDates.Add(strWeekDay);
                            break;
                        case DayOfWeek.Friday:
                            strWeekDay = "5";
                            if (!arrEventRepeatingDates.Contains(strWeekDay))
                                arrEventRepeatingDates.Add(strWeekDay);
                            break;
                        case DayOfWeek.Saturday:
                            strWeekDay = "6";
                            if (!arrEventRepeatingDates.Contains(strWeekDay))
                                arrEventRepeatingDates.Add(strWeekDay);
                            break;
                    }
                }


                // The codes are joined with ';' and split again, giving the same ';' layout that
                // RepeatAdjust uses in createWeeklyReccurrance.
                string strArrWeekDays = "";

                for (int iCount = 0; iCount < arrEventRepeatingDates.Count; iCount++)
                {
                    string strDays = arrEventRepeatingDates[iCount].ToString();
                    strArrWeekDays = strArrWeekDays + strDays + ";";
                }
                strArrWeekDays = strArrWeekDays.TrimEnd(';');
                arrWeekDays = strArrWeekDays.Split(';');
            }
            catch (Exception ex)
            {
                // After a failure arrWeekDays stays null. The weekly builder turns that into an
                // empty array, so no weekday mask is set from the list.
                m_objLogFile.Error("NsfToPstConversion class -> calculateDayDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Sets m_objDestFolder to a contacts-type folder under the PST's IPM root. It first asks
        /// createFolders for p_strFolderName. When that returns null, it adds the folder directly
        /// under the root for a top-level item (parent id 0), or asks createFolders again with the
        /// full p_strFolderPath for a nested one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createContactTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {

                string strTempFolderName = p_strFolderName;

                m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strTempFolderName, (int)rdoDefaultFolders.olFolderContacts);
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        // A parent id of 0 means a top-level folder, so it is added straight under
                        // the IPM root with the contacts default-folder type.
                        m_objDestFolder = m_objDestPstStore.IPMRootFolder.Folders.Add(strTempFolderName, (object)(int)rdoDefaultFolders.olFolderContacts);
                    }
                    else if (p_iParentId > 0)
                    {

                        string strFolderPath = null;
                        // m_objParentFolder is a shared field and is cleared before the path-based
                        // createFolders call. A negative parent id takes neither branch and leaves
                        // m_objDestFolder null.
                        m_objParentFolder = null;
                        strFolderPath = p_strFolderPath;
                        m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strFolderPath, (int)rdoDefaultFolders.olFolderContacts);
                    }
                }
            }
            catch (Exception e)
            {
                // The failure is logged and not rethrown, so callers must allow for
                // m_objDestFolder being null afterwards.
                m_objLogFile.Error("NsfToPstConversion class -> createContactTypeFolders() :  On " + e.StackTrace + e.Message);
            }
        }

    }

}

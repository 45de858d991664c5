/*
 * Sets up Redemption recurrence patterns from a DataRow of recurrence fields, for "Nth weekday of
 * the month" and yearly repeats. It also holds span helpers that turn two DateTimes into whole
 * days, weeks, months, years or minutes, a helper that gets the distinct weekdays from a
 * comma-separated date list, and a helper that creates a contacts folder. The recurrence methods
 * change the pattern passed by ref and use it only after the caller has set its StartTime.
 * Failures go to the shared m_objLogFile. Only createMonthlybyDay passes the exception on; the
 * other methods log it and go on. createContactTypeFolders puts its result in the shared
 * m_objDestFolder field.
 */
using Redemption;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Data;


namespace PrinoVex.MailMigration
{

	/// <summary>
	/// Class Contains Functions for Converting NSF Data to Exchange Environment
	/// </summary>
	/// 

	partial class NsfToExchangeConversion
	{
		#region Functions

		#region Appointment Recurrence Conversion

		/// <summary>
		/// To Reacurr appointments monthly on the recurring day
		/// </summary>
		/// <param name="objRecurrence">RDO Recurrence object</param>
		/// <param name="p_objDataRow">Data Row containing recurrence details</param>
		/// <param name="str_dispRepeatDateList">Comma separated list of the repeat dates</param>

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMonthlybyDay(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow, string str_dispRepeatDateList)
        {
            // Each field starts as an empty string, so a DBNull column leaves it empty. A missing
            // field is only logged at Debug level and does not stop the conversion.
            string strRepeatInterval = "", strRepeatUnit = "", strRepeatForUnit = "", strRepeatHow = "", strRepeatAdjust = "";
            int iRepeatFor = 0, iInterval = 0;
            DateTime repEndDateTime = DateTime.MinValue, repStartDateTime = DateTime.MinValue;
            string[] arrRepeatAdjustList = null;

            try
            {

                if (p_objDataRow["RepeatInterval"] != System.DBNull.Value)
                    strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");

                if (p_objDataRow["RepeatUnit"] != System.DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != System.DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != System.DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                if (p_objDataRow["RepeatAdjust"] != System.DBNull.Value)
                    strRepeatAdjust = p_objDataRow["RepeatAdjust"].ToString();
                else
                    m_objLogFile.Debug("RepeatMPAdjust field [MP] is null.");

                repEndDateTime = objRecurrence.StartTime;
                repStartDateTime = objRecurrence.StartTime;
                // Month-Nth means an Nth weekday of each month, such as the second Tuesday. The
                // Instance and DayOfWeekMask set below give the N and the weekday.
                objRecurrence.RecurrenceType = Redemption.rdoRecurrenceType.rdoRecurrenceMonthNth;

                if (!string.IsNullOrEmpty(strRepeatInterval))
                {
                    // An interval of 0 becomes 1, because a pattern needs a positive interval.
                    // Convert.ToInt32 throws on non-numeric text, and the catch below then logs
                    // the error and passes it on to the caller.
                    if (Convert.ToInt32(strRepeatInterval) != 0)
                    {
                        // For example, RepeatInterval "3" gives Interval 3, so the pattern repeats
                        // every third month.
                        objRecurrence.Interval = Convert.ToInt32(strRepeatInterval);
                        iInterval = Convert.ToInt32(strRepeatInterval);
                        iInterval = iInterval * (-1);
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iInterval = -1;
                    }
                }

                string[] arrRepeatAdjustDates = null;

                string strMonthOfWeek = null;
                string[] arrMonthOfWeek = null;
                string strInstance = null;
                string strInstanceDayOfWeek = null;

                #region Get Weeks According to Month and Day

                // Each ';' entry has the form "instance.day", such as "2.03". An empty
                // RepeatAdjust splits into one empty string, which is skipped. Every entry
                // overwrites Instance and DayOfWeekMask, so only the last non-empty entry has any
                // effect.
                arrRepeatAdjustList = strRepeatAdjust.Split(';');
                foreach (string strRepeatAdjustDates in arrRepeatAdjustList)
                {
                    if (strRepeatAdjustDates != "" && strRepeatAdjustDates != null)
                    {
                        // An entry without a '.' has no element [1], and the
                        // IndexOutOfRangeException goes to the catch, which rethrows.
                        arrRepeatAdjustDates = strRepeatAdjustDates.Split('.');
                        strMonthOfWeek = arrRepeatAdjustDates[0];
                        strInstanceDayOfWeek = arrRepeatAdjustDates[1];
                        if (!string.IsNullOrEmpty(strMonthOfWeek))
                        {
                            // The number before the dot becomes the week instance, for example 2
                            // for the second occurrence in the month. A non-numeric value throws,
                            // and the catch rethrows it.
                            objRecurrence.Instance = Convert.ToInt32(strMonthOfWeek);
                        }

                        // A two-digit day code has its zeros stripped, so "03" becomes "3". The
                        // same step turns "10" into "1" and "00" into "", and an empty code
                        // matches no case below.
                        if (strInstanceDayOfWeek.Length > 1)
                        {
                            strInstanceDayOfWeek = strInstanceDayOfWeek.Replace("0", "");

                        }
                        strInstance = strInstanceDayOfWeek;


                        //Get Instances from Repeat Adjust [Week]
                        switch (strInstance)
                        {
                            //arrRepeatAdjustList contains week information which should be used to recur Appointment

                            case "0":
                                // Day digits 0 to 6 map to the weekday bits 1, 2, 4, 8, 16, 32 and
                                // 64, Sunday through Saturday. Any other text matches no case and
                                // leaves DayOfWeekMask unchanged.
                                objRecurrence.DayOfWeekMask = 1;
                                break;
                            case "1":
                                objRecurrence.DayOfWeekMask = 2;
                                break;
                            case "2":
                                objRecurrence.DayOfWeekMask = 4;
                                break;
                            case "3":
                                objRecurrence.DayOfWeekMask = 8;
                                break;
                            case "4":
                                objRecurrence.DayOfWeekMask = 16;
                                break;
                            case "5":
                                objRecurrence.DayOfWeekMask = 32;
                                break;
                            case "6":
                                objRecurrence.DayOfWeekMask = 64;
                                break;

                        }

                    }
                }

                #endregion

                // An end date is set only when RepeatHow is "F". For any other value the pattern
                // end is not changed here.
                if (strRepeatHow == "F")
                {
                    // The cast works only if RepeatFor holds a boxed int. DBNull or another type
                    // throws an InvalidCastException, which the catch logs and rethrows.
                    iRepeatFor = (int)p_objDataRow["RepeatFor"] + 1;
                    switch (strRepeatForUnit)
                    {
                        case "M":
                            // The pattern ends on the last date in the repeat list. With three
                            // entries, the third entry's date becomes PatternEndDate.
                            string[] arrRepeatedOnDates = str_dispRepeatDateList.Split(',');
                            if (arrRepeatedOnDates.Length == 1)
                            {
                                // A list with one entry, and also an empty list, since it splits
                                // into one element, uses the row's ENDDATETIME instead.
                                objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                            }
                            else
                            {
                                objRecurrence.PatternEndDate = Convert.ToDateTime(arrRepeatedOnDates[arrRepeatedOnDates.Length - 1]);
                            }
                            break;

                        // The "Y" unit is handled the same way as "M". Any other RepeatForUnit
                        // value leaves PatternEndDate unset.
                        case "Y":
                            string[] arrRepeatDispDates1 = str_dispRepeatDateList.Split(',');

                            if (arrRepeatDispDates1.Length == 1)
                            {
                                objRecurrence.PatternEndDate = (DateTime)p_objDataRow["ENDDATETIME"];
                            }
                            else
                            {
                                objRecurrence.PatternEndDate = Convert.ToDateTime(arrRepeatDispDates1[arrRepeatDispDates1.Length - 1]);
                            }
                            break;

                    }

                }

            }

            catch (Exception ex)
            {
                // The NSF name is logged first so the message can be matched to its source file.
                // The exception is then rethrown so the caller knows the pattern is incomplete.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createMonthlybyDay()[MP] : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// To make Appointment Yearly
        /// </summary>
        /// <param name="objRecurrence">RDO Recurrence object</param>
        /// <param name="p_objDataRow">Data Row containing recurrence details</param>
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createYearly(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow)
        {

            // Reads the same fields as createMonthlybyDay except RepeatAdjust, and handles DBNull
            // the same way: the field stays empty and a Debug message is logged.
            string strRepeatInterval = "", strRepeatUnit = "", strRepeatForUnit = "", strRepeatHow = "";
            int iRepeatFor = 0;
            DateTime repEndDateTime = DateTime.MinValue, repStartDateTime = DateTime.MinValue;

            try
            {
                if (p_objDataRow["RepeatInterval"] != System.DBNull.Value)
                    strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");

                if (p_objDataRow["RepeatUnit"] != System.DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");
                if (p_objDataRow["RepeatForUnit"] != System.DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != System.DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                repEndDateTime = objRecurrence.StartTime;
                repStartDateTime = objRecurrence.StartTime;
                // Yearly recurrence. The month and day are not set in this method.
                objRecurrence.RecurrenceType = Redemption.rdoRecurrenceType.rdoRecurrenceYearly;

                if (!string.IsNullOrEmpty(strRepeatInterval))
                {
                    // As in the monthly case, an interval of 0 becomes 1. Non-numeric text throws
                    // and is caught below.
                    if (Convert.ToInt32(strRepeatInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(strRepeatInterval);
                    }
                    else
                    {
                        objRecurrence.Interval = 1;

                    }
                }

                if (strRepeatHow == "F")
                {
                    // Unlike the monthly path, no 1 is added here. RepeatFor is used as the
                    // occurrence count as it is.
                    iRepeatFor = (int)p_objDataRow["RepeatFor"];
                    switch (strRepeatForUnit)
                    {

                        case "Y":
                            // A count of zero or less is ignored, so the pattern keeps whatever
                            // end it had before.
                            if (iRepeatFor > 0)
                            {
                                objRecurrence.Occurrences = iRepeatFor;

                            }
                            break;

                    }

                }
            }

            catch (Exception ex)
            {
                // This catch does not rethrow. The caller goes on with a pattern that may be only
                // partly filled.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createYearly() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

		#endregion  		

		#region Calculate Appointment Duration

		/// <summary>
		/// To calculate an Appointment's duration in days
		/// </summary>
		/// <param name="StartDate">Start Date of an appointments</param>
		/// <param name="EndDate">End Date of an Appointment</param>
		/// <param name="DayDuration">Number of days, at least 1</param>

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateDayDuration(DateTime StartDate, DateTime EndDate, out int DayDuration)
        {
            // If an exception is caught, 0 is the result. Otherwise the result is always at least
            // 1.
            DayDuration = 0;
            try
            {
                TimeSpan ts = EndDate.Subtract(StartDate);
                // Convert.ToInt32 rounds to the nearest integer, and exact halves go to the even
                // number. 36 hours is 1.5 days and gives 2. 12 hours is 0.5 days and gives 0,
                // which the check below raises to 1.
                DayDuration = Convert.ToInt32(ts.TotalDays);
                if (!(DayDuration > 0))
                {
                    DayDuration = 1;
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.Error("NsfToExchangeConversion class -> calculateDayDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateWeekDayDifference(DateTime StartDate, DateTime EndDate, out int DayDuration)
        {
            // Counts rounded days like calculateDayDuration, but allows 0. A negative span, where
            // the end is before the start, is raised to 0, not to 1.
            DayDuration = 0;
            try
            {
                TimeSpan ts = EndDate.Subtract(StartDate);
                // For example, 2.5 days rounds to 2 and 3.5 days rounds to 4, because halves round
                // to the even number.
                DayDuration = Convert.ToInt32(ts.TotalDays);
                if (DayDuration < 0)
                {
                    DayDuration = 0;
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.Error("NsfToExchangeConversion class -> calculateWeekDayDifference() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateWeekDuration(DateTime StartDate, DateTime EndDate, out int WeekDuration)
        {
            WeekDuration = 0;
            try
            {
                TimeSpan ts = EndDate.Subtract(StartDate);
                int totalDays = Convert.ToInt32(ts.TotalDays);
                // Integer division truncates toward zero, and Abs makes a reversed range positive.
                // 20 days gives 2, -15 days gives 2, and 6 days gives 0, which becomes 1.
                WeekDuration = Math.Abs(totalDays / 7);
                if (!(WeekDuration > 0))
                {
                    WeekDuration = 1;
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.Error("NsfToExchangeConversion class -> calculateWeekDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateMonthDuration(DateTime StartDate, DateTime EndDate, out int MonthDuration)
        {
            MonthDuration = 0;
            try
            {
                TimeSpan ts = EndDate.Subtract(StartDate);
                int totalDays = Convert.ToInt32(ts.TotalDays);
                // A month is taken as 30 days. 59 days gives 1, 61 days gives 2, and anything
                // under 30 days is raised to 1.
                MonthDuration = Math.Abs(totalDays / 30);
                if (!(MonthDuration > 0))
                {
                    MonthDuration = 1;
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.Error("NsfToExchangeConversion class -> calculateMonthDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateYearDuration(DateTime StartDate, DateTime EndDate, out int YearDuration)
        {
            YearDuration = 0;
            try
            {
                TimeSpan ts = EndDate.Subtract(StartDate);
                int totalDays = Convert.ToInt32(ts.TotalDays);
                // A year is taken as 360 days. 725 days gives 2, and 359 days gives 0, which
                // becomes 1.
                YearDuration = Math.Abs(totalDays / 360);
                if (!(YearDuration > 0))
                {
                    YearDuration = 1;
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.Error("NsfToExchangeConversion class -> calculateYearDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateTimeDuration(DateTime StartDate, DateTime EndDate, out int Duration)
        {
            Duration = 0;
            try
            {
                TimeSpan ts = EndDate.Subtract(StartDate);
                // The difference is rounded to whole minutes. A span of zero stays 0.
                Duration = Convert.ToInt32(ts.TotalMinutes);
                if (Duration < 0)
                {
                    // A negative span is read as an end time past midnight. Start 23:00 and end
                    // 01:00 on the same date give -1320 minutes, and 1440 - 1320 gives 120.
                    Duration = Math.Abs(Duration);
                    Duration = 1440 - Duration;
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.Error("NsfToExchangeConversion class -> calculateTimeDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateDayDuration(string str_dispRepeatDateList, out int DayDuration, out string[] arrWeekDays)
        {
            // The weekday result is returned in arrWeekDays. If parsing fails, arrWeekDays stays
            // null.
            DayDuration = 0;
            arrWeekDays = null;
            ArrayList arrBuffer = new ArrayList();
            DateTime temprepEndDateTime = DateTime.MinValue, temprepStartDateTime = DateTime.MinValue;
            string temp = "";
            try
            {
                // Each entry is read with DateTime.Parse using the current culture. An empty list
                // splits into one empty string, which throws, so arrWeekDays stays null.
                string[] arrRepeatDispDates1 = str_dispRepeatDateList.Split(',');
                for (int i = 0; i < arrRepeatDispDates1.Length; i++)
                {
                    temprepStartDateTime = DateTime.Parse(arrRepeatDispDates1[i].ToString());
                    switch (temprepStartDateTime.DayOfWeek)
                    {
                        case System.DayOfWeek.Sunday:

                            // Weekday codes match the integer values of System.DayOfWeek, from 0
                            // for Sunday to 6 for Saturday. Each code is added once, in the order
                            // first seen.
                            temp = "0";
                            if (!(arrBuffer.Contains(temp)))
                                arrBuffer.Add(temp);

                            break;
                        case System.DayOfWeek.Monday:

                            temp = "1";
                            if (!(arrBuffer.Contains(temp)))
                                arrBuffer.Add(temp);
                            break;
                        case System.DayOfWeek.Tuesday:

                            temp = "2";
                            if (!(arrBuffer.Contains(temp)))
                                arrBuffer.Add(temp);
                            break;
                        case System.DayOfWeek.Wednesday:

                            temp = "3";
                            if (!(arrBuffer.Contains(temp)))
                                arrBuffer.Add(temp);
                            break;
                        case System.DayOfWeek.Thursday:

                            temp = "4";
                            if (!(arrBuffer.Contains(temp)))
                                arrBuffer.Add(temp);
                            break;
                        case System.DayOfWeek.Friday:

                            temp = "5";
                            if (!(arrBuffer.Contains(temp)))
                                arrBuffer.Add(temp);
                            break;
                        case System.DayOfWeek.Saturday:

                            temp = "6";
                            if (!(arrBuffer.Contains(temp)))
                                arrBuffer.Add(temp);
                            break;
                    }
                }

                // For example, a Monday, a Wednesday and another Monday fill the buffer with "1"
                // and "3". That joins to "1;3;" and ends up as {"1","3"}.
                string strWeekDays = "";

                for (int j = 0; j < arrBuffer.Count; j++)
                {
                    string strValue = arrBuffer[j].ToString();
                    strWeekDays = strWeekDays + strValue + ";";
                }


                // The trailing ';' is trimmed so the Split below gives no empty last element.
                strWeekDays = strWeekDays.TrimEnd(';');
                arrWeekDays = strWeekDays.Split(';');
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> calculateDayDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);

            }
        }
        #endregion


        #region Public Functions Using Migration Task
        //Function to create Contact folder structure


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createContactTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                // The folder name alone is tried first as the path under the IPM root, with the
                // contacts folder type.
                string strFolderPath = p_strFolderName;

                m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, strFolderPath, (int)Redemption.rdoDefaultFolders.olFolderContacts);

                // The fallbacks run only when the first createFolders call returns null.
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        // A parent id of 0 means a top-level folder, so it is added directly under
                        // the IPM root as a contacts folder.
                        m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(strFolderPath, (int)Redemption.rdoDefaultFolders.olFolderContacts);
                    }
                    else if (p_iParentId > 0)
                    {
                        string strChildPath = null;
                        // m_objParentFolder is cleared before the retry, so a folder left from an
                        // earlier call is not carried into this one.
                        m_objParentFolder = null;
                        strChildPath = p_strFolderPath;
                        // A child folder is retried with the full path instead of the bare name. A
                        // negative parent id takes neither branch and leaves m_objDestFolder null.
                        m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, strChildPath, (int)Redemption.rdoDefaultFolders.olFolderContacts);
                    }
                }
            }
            catch (Exception ex)
            { m_objLogFile.Error("NsfToExchangeConversion class -> createContactTypeFolders() :  On " + ex.StackTrace + ex.Message); }
        }
        #endregion

		#endregion




	}
}

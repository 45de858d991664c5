/*
 * Turns one Domino calendar note into a row of CalendarTable and passes that row on to become an
 * Exchange calendar item. Only "Appointment" and "Notice" forms are handled, and notices of type
 * "C" are skipped. Text items are read through readCalendarAttribute, multi-valued name and
 * category items are joined into delimited strings, and date items become DateTime values, with
 * DateTime.MinValue when a value is empty. The row then goes to setCustomReccurrance or
 * createCalenderItem, chosen by repeat unit, interval and RepeatAdjust count, and is removed right
 * after. The table is empty again for the next note, and the note's COM object is released on
 * every exit.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;
using Domino;
using System.Runtime.InteropServices;
using log4net;
using log4net.Config;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using Redemption;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Data;
using System.Data.OleDb;


namespace PrinoVex.MailMigration
{
    using System.Diagnostics;
    internal partial class NsfToExchangeConversion
    {
         /// <summary>
         /// NoInlining keeps this method as its own stack frame, so the stack trace written by the
         /// outer catch names it. The caller hands over ownership of docCalendarDoc: the finally
         /// block releases the COM object, so the caller must not use that reference after this
         /// call returns. attachmentPath is only passed on to getAttachment when the note has a
         /// $File item.
         /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addCalendarTableData(Domino.NotesDocument docCalendarDoc, string attachmentPath)
        {
            // These three are declared before the try so the outer catch can report subject,
            // sender and start time. If the failure happens before they are read, they are still
            // null, null and MinValue.
            DateTime oCalendarDateTime = DateTime.MinValue;
            string fromId = null;
            string subId = null;
            try
            {
                m_objLogFile.Debug("Check 2 start");
                // The Form item is read twice, once per comparison. An item with no values makes
                // [0] throw, and that goes to the outer catch. Any other form falls straight
                // through to the final debug line, and no row is added.
                if (((object[])docCalendarDoc.GetItemValue("Form"))[0].ToString() == "Appointment" || ((object[])docCalendarDoc.GetItemValue("Form"))[0].ToString() == "Notice")
                {

                    m_objLogFile.Debug("Entered check 2");
                    #region "Checking notice type 'C' Changed appointment to be handled(CalendarTable)"
                    // Any exception here is swallowed and the note is processed as usual. That
                    // includes a null result from readCalendarAttribute, which would make ToUpper
                    // throw.
                    try
                    {
                        string strNoticeType = this.readCalendarAttribute(docCalendarDoc, "NOTICETYPE");
                        if (strNoticeType.ToUpper() == "C")
                        {
                            // Returning here still runs the outer finally, so the COM object is
                            // released even for skipped change notices.
                            return;
                        }
                    }
                    catch
                    {
                    }
                    #endregion
                    string strBody = this.readCalendarAttribute(docCalendarDoc, "Body");
                    // The body format column is set to the constant "Plain Text" whatever the note
                    // holds.
                    string strBodyFormat = "Plain Text";
                    string strAppointmentType = this.readCalendarAttribute(docCalendarDoc, "AppointmentType");
                    string strApptUNID = this.readCalendarAttribute(docCalendarDoc, "ApptUNID");
                    string strAltChair = this.readCalendarAttribute(docCalendarDoc, "AltChair");
                    string strCategories = null;
                    string strTemp = null;
                    string strFirstCategory = null;
                    try
                    {
                        // Builds a comma-separated category list. Example: values "Travel", "",
                        // "Review" give "Travel,Review", because empty entries are skipped and the
                        // single trailing comma is cut. If no entry is non-empty, the result is
                        // "".
                        if (((object[])docCalendarDoc.GetItemValue("Categories")).Length > 0)
                        {
                            strFirstCategory = ((object[])docCalendarDoc.GetItemValue("Categories"))[0] as string;
                            // The as-cast gives null when the first value is not a string. In that
                            // case the else branch below repeats the same cast, and strCategories
                            // ends up null rather than "".
                            if (strFirstCategory != null)
                            {
                                for (int kxz = 0; kxz < ((object[])docCalendarDoc.GetItemValue("Categories")).Length; kxz++)
                                {
                                    strTemp = ((object[])docCalendarDoc.GetItemValue("Categories"))[kxz] as string;
                                    if (strTemp != null && strTemp != "")
                                    {
                                        strCategories = strCategories + strTemp + ",";
                                    }
                                }
                                if (strCategories != null && strCategories != "")
                                {
                                    strCategories = strCategories.Remove(strCategories.Length - 1);
                                }
                                else
                                {
                                    strCategories = "";
                                }
                            }
                            else
                            {
                                strCategories = ((object[])docCalendarDoc.GetItemValue("Categories"))[0] as string;
                            }
                        }
                        else
                        {
                            strCategories = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the item name is logged, not the exception. strCategories keeps
                        // whatever it held when the failure happened, which may be null.
                        m_objLogFile.Error("Categories");
                    }
                    string strChair = this.readCalendarAttribute(docCalendarDoc, "Chair");
                    // The $PublicAccess item is stored in strCompany, and $BusyPriority in
                    // strImportance. Those variables fill the matching positions of the row below.
                    string strCompany = this.readCalendarAttribute(docCalendarDoc, "$PublicAccess");
                    string strImportance = this.readCalendarAttribute(docCalendarDoc, "$BusyPriority");
                    subId = this.readCalendarAttribute(docCalendarDoc, "Subject");
                    string strContactTelephoneNumber = this.readCalendarAttribute(docCalendarDoc, "ConferenceCallInfo");
                    string strDispAlarms = this.readCalendarAttribute(docCalendarDoc, "dispAlarms");
                    string strDispAlarmsrd = this.readCalendarAttribute(docCalendarDoc, "dispAlarmsRd");
                    string strDispAppointmentType = this.readCalendarAttribute(docCalendarDoc, "dispAppointmentType");
                    string strDispDuration = this.readCalendarAttribute(docCalendarDoc, "DispDuration");
                    string strDispDuration1 = this.readCalendarAttribute(docCalendarDoc, "dispDuration_1");
                    string strDispRepeatAdjust = this.readCalendarAttribute(docCalendarDoc, "dispRepeatAdjust");
                    string strDispRepeatDateList = this.readCalendarAttribute(docCalendarDoc, "dispRepeatDateList");
                    string strDispRepeateDates = this.readCalendarAttribute(docCalendarDoc, "dispRepeateDates");
                    string strDispRepeateText = this.readCalendarAttribute(docCalendarDoc, "dispRepeateText");
                    string strDispRestrictAttendence = this.readCalendarAttribute(docCalendarDoc, "dispRestrictAttendence");
                    string strEncrypt = this.readCalendarAttribute(docCalendarDoc, "Encrypt");
                    string strEndTimeZone = this.readCalendarAttribute(docCalendarDoc, "EndTimeZone");
                    string strEnterBlindcopyTo = this.readCalendarAttribute(docCalendarDoc, "EnterBlindCopyTo");
                    string strEnterCopyTo = this.readCalendarAttribute(docCalendarDoc, "EnterCopyTo");
                    string strEnterSendTo = this.readCalendarAttribute(docCalendarDoc, "EnterSendTo");
                    string strForm = this.readCalendarAttribute(docCalendarDoc, "Form");
                    fromId = this.readCalendarAttribute(docCalendarDoc, "From");
                    string strItemTaker = this.readCalendarAttribute(docCalendarDoc, "Notes");
                    string strLocation = this.readCalendarAttribute(docCalendarDoc, "OnlineLocation");
                    string strMeeting = this.readCalendarAttribute(docCalendarDoc, "OnlineMeeting");
                    string strMeetingServer = this.readCalendarAttribute(docCalendarDoc, "OnlinePlace");
                    string strMeetingWorkspace = this.readCalendarAttribute(docCalendarDoc, "Resources");
                    string strOriginatorDeliveryReportRequested = this.readCalendarAttribute(docCalendarDoc, "ReturnReceipt");
                    // The StartTimeZone item is what lands in strRequestedAttendees, and so in
                    // that row position.
                    string strRequestedAttendees = this.readCalendarAttribute(docCalendarDoc, "StartTimeZone");
                    string strRequestedOptAttendees = null;
                    string strFirstFYIName = null;
                    string strTemp2 = null;
                    try
                    {
                        // Same pattern as Categories, but joined with ";". Example: AltFYINames
                        // "a", "b" gives "a;b". A non-string first value leaves the result null,
                        // and an empty value array gives "".
                        if (((object[])docCalendarDoc.GetItemValue("AltFYINames")).Length > 0)
                        {
                            strFirstFYIName = ((object[])docCalendarDoc.GetItemValue("AltFYINames"))[0] as string;
                            if (strFirstFYIName != null)
                            {
                                for (int kxz = 0; kxz < ((object[])docCalendarDoc.GetItemValue("AltFYINames")).Length; kxz++)
                                {
                                    strTemp2 = ((object[])docCalendarDoc.GetItemValue("AltFYINames"))[kxz] as string;
                                    if (strTemp2 != null && strTemp2 != "")
                                    {
                                        strRequestedOptAttendees = strRequestedOptAttendees + strTemp2 + ";";
                                    }
                                }
                                if (strRequestedOptAttendees != null && strRequestedOptAttendees != "")
                                {
                                    strRequestedOptAttendees = strRequestedOptAttendees.Remove(strRequestedOptAttendees.Length - 1);
                                }
                                else
                                {
                                    strRequestedOptAttendees = "";
                                }
                            }
                            else
                            {
                                strRequestedOptAttendees = ((object[])docCalendarDoc.GetItemValue("AltFYINames"))[0] as string;
                            }
                        }
                        else
                        {
                            strRequestedOptAttendees = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("AltFYINames");
                    }
                    string strOptionalAttendees = null;
                    string strFirstOptionalName = null;
                    string strTemp3 = null;
                    try
                    {
                        // Joins AltOptionalNames with ";". It uses the same first-value test and
                        // null and empty outcomes as the AltFYINames block above.
                        if (((object[])docCalendarDoc.GetItemValue("AltOptionalNames")).Length > 0)
                        {
                            strFirstOptionalName = ((object[])docCalendarDoc.GetItemValue("AltOptionalNames"))[0] as string;
                            if (strFirstOptionalName != null)
                            {
                                for (int kxz = 0; kxz < ((object[])docCalendarDoc.GetItemValue("AltOptionalNames")).Length; kxz++)
                                {
                                    strTemp3 = ((object[])docCalendarDoc.GetItemValue("AltOptionalNames"))[kxz] as string;
                                    if (strTemp3 != null && strTemp3 != "")
                                    {
                                        strOptionalAttendees = strOptionalAttendees + strTemp3 + ";";
                                    }
                                }
                                if (strOptionalAttendees != null && strOptionalAttendees != "")
                                {
                                    strOptionalAttendees = strOptionalAttendees.Remove(strOptionalAttendees.Length - 1);
                                }
                                else
                                {
                                    strOptionalAttendees = "";
                                }
                            }
                            else
                            {
                                strOptionalAttendees = ((object[])docCalendarDoc.GetItemValue("AltOptionalNames"))[0] as string;
                            }
                        }
                        else
                        {
                            strOptionalAttendees = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("AltOptionalNames");
                    }
                    string strRequiredAttendees = null;
                    string strFirstRequiredName = null;
                    string strTemp4 = null;
                    try
                    {
                        // Joins AltRequiredNames with ";". It follows the same rules as the two
                        // attendee blocks before it.
                        if (((object[])docCalendarDoc.GetItemValue("AltRequiredNames")).Length > 0)
                        {
                            strFirstRequiredName = ((object[])docCalendarDoc.GetItemValue("AltRequiredNames"))[0] as string;
                            if (strFirstRequiredName != null)
                            {
                                for (int kxz = 0; kxz < ((object[])docCalendarDoc.GetItemValue("AltRequiredNames")).Length; kxz++)
                                {
                                    strTemp4 = ((object[])docCalendarDoc.GetItemValue("AltRequiredNames"))[kxz] as string;
                                    if (strTemp4 != null && strTemp4 != "")
                                    {
                                        strRequiredAttendees = strRequiredAttendees + strTemp4 + ";";
                                    }
                                }
                                if (strRequiredAttendees != null && strRequiredAttendees != "")
                                {
                                    strRequiredAttendees = strRequiredAttendees.Remove(strRequiredAttendees.Length - 1);
                                }
                                else
                                {
                                    strRequiredAttendees = "";
                                }
                            }
                            else
                            {
                                strRequiredAttendees = ((object[])docCalendarDoc.GetItemValue("AltRequiredNames"))[0] as string;
                            }
                        }
                        else
                        {
                            strRequiredAttendees = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("AltRequiredNames");
                    }
                    string strBlindcopyTo = this.readCalendarAttribute(docCalendarDoc, "BlindCopyTo");
                    string strCopyTo = this.readCalendarAttribute(docCalendarDoc, "CopyTo");
                    string strDeliveryReport = this.readCalendarAttribute(docCalendarDoc, "DeliveryReport");
                    string strRepeatDateList = this.readCalendarAttribute(docCalendarDoc, "dispRepeateDateList");
                    string strDispNum = this.readCalendarAttribute(docCalendarDoc, "dispNum");
                    string strInternetBlindCopyTo = this.readCalendarAttribute(docCalendarDoc, "INetBlindCopyTo");
                    string strInternetCopyTo = this.readCalendarAttribute(docCalendarDoc, "INetCopyTo");
                    string strInternetSendTo = this.readCalendarAttribute(docCalendarDoc, "INetSendTo");
                    string strIsExternal = this.readCalendarAttribute(docCalendarDoc, "IsExternal");
                    string strMeetingPassword = this.readCalendarAttribute(docCalendarDoc, "MeetingPassword");
                    string strMeetingType = this.readCalendarAttribute(docCalendarDoc, "MeetingType");
                    string strOrgRepeat = this.readCalendarAttribute(docCalendarDoc, "OrgRepeat");
                    string strPresenters = this.readCalendarAttribute(docCalendarDoc, "Presenters");
                    string strRepeatAdjust = "";
                    string strRepeatAdjustValues = "";
                    // Unlike the name lists, there is no first-value test here: every non-empty
                    // string entry is appended with ";". TrimEnd then removes trailing separators.
                    // Example: "1", "15" gives "1;15". This string is split again later to count
                    // the adjustments.
                    try
                    {
                        for (int ukv = 0; ukv < ((object[])docCalendarDoc.GetItemValue("RepeatAdjust")).Length; ukv++)
                        {
                            strRepeatAdjustValues = ((object[])docCalendarDoc.GetItemValue("RepeatAdjust"))[ukv] as string;
                            if (strRepeatAdjustValues != null && strRepeatAdjustValues != "")
                            {
                                strRepeatAdjust = strRepeatAdjust + strRepeatAdjustValues + ";";
                            }
                        }
                        if (strRepeatAdjust != null && strRepeatAdjust != "")
                        {
                            strRepeatAdjust = strRepeatAdjust.TrimEnd(';');
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("RepeatAdjust");
                    }
                    string strRepeatForUnit = this.readCalendarAttribute(docCalendarDoc, "RepeatForUnit");
                    string strRepeatHow = this.readCalendarAttribute(docCalendarDoc, "RepeatHow");
                    string strRepeatInterval = this.readCalendarAttribute(docCalendarDoc, "RepeatInterval");
                    string strRepeats = this.readCalendarAttribute(docCalendarDoc, "Repeats");
                    string strRepeatUnit = this.readCalendarAttribute(docCalendarDoc, "RepeatUnit");
                    string strRepeatWeekends = this.readCalendarAttribute(docCalendarDoc, "RepeatWeekends");
                    string strSendTo = this.readCalendarAttribute(docCalendarDoc, "SendTo");
                    // The Location item is what fills strProcessCommand. strLocation comes from
                    // OnlineLocation.
                    string strProcessCommand = this.readCalendarAttribute(docCalendarDoc, "Location");
                    string strUpdateSeq = this.readCalendarAttribute(docCalendarDoc, "UpdateSeq");

                    // new DateTime() equals DateTime.MinValue. So any date that is skipped below
                    // (DBNull, missing, or not reached after a failure) reaches the row as
                    // MinValue, the same value as one set to MinValue on purpose.
                    DateTime oEndDate = new DateTime();
                    DateTime oEndDateTime = new DateTime();
                    DateTime oStartDate = new DateTime();
                    // This is the variable declared before the try, reset here so the catch
                    // reports MinValue until STARTDATETIME is read.
                    oCalendarDateTime = new DateTime();
                    DateTime oApptStartTime = new DateTime();
                    DateTime oStartTime = new DateTime();
                    DateTime oEndTime = new DateTime();
                    DateTime oLastDate = new DateTime();
                    DateTime oRepeatUntil = new DateTime();
                    DateTime oRepeatStartDate = new DateTime();
                    DateTime oRepeatInstanceDates = new DateTime();
                    DateTime oRepeatDates = new DateTime();
                    DateTime oRepeatInstanceDates1 = new DateTime();
                    Int32 k = 0;
                    try
                    {
                        // A DBNull first value leaves the variable at its default. A value with
                        // empty text goes to one of the two fallback branches, and both set
                        // MinValue. A non-empty value is cast straight to DateTime, and a
                        // non-DateTime value throws into this block's catch.
                        if (!((object[])docCalendarDoc.GetItemValue("CalendarDateTime"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("CalendarDateTime"))[0].ToString()))
                            {
                                oRepeatInstanceDates1 = (DateTime)((object[])docCalendarDoc.GetItemValue("CalendarDateTime"))[0];
                            }
                            else if (((object[])docCalendarDoc.GetItemValue("CalendarDateTime"))[0].ToString() == null)
                            {
                                oRepeatInstanceDates1 = DateTime.MinValue;
                            }
                            else
                            {
                                oRepeatInstanceDates1 = DateTime.MinValue;
                            }
                        }

                        // The last CalendarDateTime value goes to oLastDate. Example: three values
                        // give k = 2. With a single value, k = 0 and oLastDate equals
                        // oRepeatInstanceDates1. An empty array already failed at [0] above.
                        k = ((object[])docCalendarDoc.GetItemValue("CalendarDateTime")).Length;
                        k--;
                        if (!((object[])docCalendarDoc.GetItemValue("CalendarDateTime"))[k].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("CalendarDateTime"))[k].ToString()))
                            {
                                oLastDate = (DateTime)((object[])docCalendarDoc.GetItemValue("CalendarDateTime"))[k];
                            }
                            else if (((object[])docCalendarDoc.GetItemValue("CalendarDateTime"))[k].ToString() == null)
                            {
                                oLastDate = DateTime.MinValue;
                            }
                            else
                            {
                                oLastDate = DateTime.MinValue;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure anywhere in this block leaves both oRepeatInstanceDates1 and
                        // oLastDate (if not yet set) at MinValue, and logs only the item name.
                        m_objLogFile.Error("CalendarDateTime");
                    }

                    int someint = 0;
                    // This one try covers ten date items read in sequence. The first item that
                    // throws (for example an empty value array, or a bad cast) skips every later
                    // item in the block. Those later items keep MinValue, and the log says
                    // "EndTime" whichever item failed. Reordering these reads changes which values
                    // survive a failure.
                    try
                    {
                        // The first and last RepeatInstanceDates values go to oRepeatDates and
                        // oRepeatInstanceDates. This uses the same first and last indexing as
                        // CalendarDateTime above.
                        if (!((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[0].ToString()))
                            {
                                oRepeatDates = (DateTime)((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[0];
                            }
                            else if (((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[0].ToString() == null)
                            {
                                oRepeatDates = DateTime.MinValue;
                            }
                            else
                            {
                                oRepeatDates = DateTime.MinValue;
                            }
                        }

                        someint = ((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates")).Length;
                        someint--;
                        if (!((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[someint].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[someint].ToString()))
                            {
                                oRepeatInstanceDates = (DateTime)((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[someint];
                            }
                            else if (((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[someint].ToString() == null)
                            {
                                oRepeatInstanceDates = DateTime.MinValue;
                            }
                            else
                            {
                                oRepeatInstanceDates = DateTime.MinValue;
                            }
                        }


                        // The first lastDate value is stored in oRepeatStartDate, the first
                        // RepeatUntil value in oRepeatUntil, and the first RepeatStartDate value
                        // in oStartTime. Each of these variables fills its own position in the
                        // row.
                        if (!((object[])docCalendarDoc.GetItemValue("lastDate"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("lastDate"))[0].ToString()))
                            {
                                oRepeatStartDate = (DateTime)((object[])docCalendarDoc.GetItemValue("lastDate"))[0];
                            }
                            else if (((object[])docCalendarDoc.GetItemValue("lastDate"))[0].ToString() == null)
                            {
                                oRepeatStartDate = DateTime.MinValue;
                            }
                            else
                            {
                                oRepeatStartDate = DateTime.MinValue;
                            }
                        }
                        if (!((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0].ToString()))
                            {
                                oRepeatUntil = (DateTime)((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0];
                            }
                            else if (((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0].ToString() == null)
                            {
                                oRepeatUntil = DateTime.MinValue;
                            }
                            else
                            {
                                oRepeatUntil = DateTime.MinValue;
                            }
                        }
                        if (!((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0].ToString()))
                            {
                                oStartTime = (DateTime)((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0];
                            }
                            else if (((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0].ToString() == null)
                            {
                                oStartTime = DateTime.MinValue;
                            }
                            else
                            {
                                oStartTime = DateTime.MinValue;
                            }
                        }
                        // EndDate has an empty-text branch but no separate null-text branch. Both
                        // give MinValue either way.
                        if (!((object[])docCalendarDoc.GetItemValue("EndDate"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndDate"))[0].ToString()))
                            {
                                // When the value is not a DateTime, the fallback splits its text
                                // on '-' and reads the first three parts as year, month and day.
                                // Text with fewer than three parts, or with non-numeric parts,
                                // throws into this block's catch.
                                try
                                {
                                    oEndDate = (DateTime)((object[])docCalendarDoc.GetItemValue("EndDate"))[0];
                                }
                                catch (Exception)
                                {
                                    // The fallback reads EndDate through _DocCalendar, not through
                                    // the docCalendarDoc parameter.
                                    string enddt1 = ((object[])_DocCalendar.GetItemValue("EndDate"))[0].ToString();
                                    string[] ensc1 = enddt1.Split('-');
                                    oEndDate = new DateTime(Convert.ToInt32(ensc1[0]), Convert.ToInt32(ensc1[1]), Convert.ToInt32(ensc1[2]));
                                }
                            }
                            else
                            {
                                oEndDate = DateTime.MinValue;
                            }
                        }
                        // EndDateTime has no fallback parse, so a non-DateTime value ends the
                        // block here. StartDate, STARTDATETIME, StartTime and EndTime then stay at
                        // MinValue.
                        if (!((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].ToString()))
                            {
                                oEndDateTime = (DateTime)((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0];
                            }
                            else
                            {
                                oEndDateTime = DateTime.MinValue;
                            }
                        }
                        if (!((object[])docCalendarDoc.GetItemValue("StartDate"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("StartDate"))[0].ToString()))
                            {
                                try
                                {
                                    oStartDate = (DateTime)((object[])docCalendarDoc.GetItemValue("StartDate"))[0];
                                }
                                catch (Exception)
                                {
                                    // Same year-month-day split as the EndDate fallback, also read
                                    // through _DocCalendar.
                                    string startdt1 = ((object[])_DocCalendar.GetItemValue("StartDate"))[0].ToString();
                                    string[] stsc1 = startdt1.Split('-');
                                    oStartDate = new DateTime(Convert.ToInt32(stsc1[0]), Convert.ToInt32(stsc1[1]), Convert.ToInt32(stsc1[2]));
                                }
                            }
                            else
                            {
                                oStartDate = DateTime.MinValue;
                            }
                        }
                        // STARTDATETIME fills oCalendarDateTime. This is also the time the outer
                        // catch reports when a later step fails.
                        if (!((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].ToString()))
                            {
                                oCalendarDateTime = (DateTime)((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0];
                            }
                            else
                            {
                                oCalendarDateTime = DateTime.MinValue;
                            }
                        }
                        if (!((object[])docCalendarDoc.GetItemValue("StartTime"))[0].Equals(System.DBNull.Value))
                        {
                            // Here the exact runtime type is checked before the cast. A StartTime
                            // value that is not a DateTime becomes MinValue instead of throwing
                            // and skipping EndTime.
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("StartTime"))[0].ToString()) && ((object[])docCalendarDoc.GetItemValue("StartTime"))[0].GetType().ToString().Equals("System.DateTime"))
                            {
                                oApptStartTime = (DateTime)((object[])docCalendarDoc.GetItemValue("StartTime"))[0];
                            }
                            else
                            {
                                oApptStartTime = DateTime.MinValue;
                            }
                        }
                        // EndTime has no type check, so a non-DateTime value throws into the catch
                        // below. Because it is the last read in the block, nothing else is lost.
                        if (!((object[])docCalendarDoc.GetItemValue("EndTime"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndTime"))[0].ToString()))
                            {
                                oEndTime = (DateTime)((object[])docCalendarDoc.GetItemValue("EndTime"))[0];
                            }
                            else
                            {
                                oEndTime = DateTime.MinValue;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("EndTime");
                    }

                    // An empty first value gives 0, and numeric text is converted. Any failure,
                    // such as non-numeric text or a missing value, is ignored silently and leaves
                    // 0.
                    int repeatFor = 0;
                    try
                    {
                        if (((object[])docCalendarDoc.GetItemValue("RepeatFor"))[0].ToString() == "")
                        {
                            repeatFor = 0;
                        }
                        else
                        {
                            repeatFor = Convert.ToInt32(((object[])docCalendarDoc.GetItemValue("RepeatFor"))[0]);
                        }
                    }
                    catch { }
                    string exceptionDates = "";
                    DateTime repeatDateTime = DateTime.MinValue;
                    DateTime exceptionDate = DateTime.MinValue;
                    // Builds the exceptionDates string handed to the recurrence and item builders.
                    // Dates come from RepeatInstanceDates first; RepeatDates is used only when
                    // that produced nothing.
                    try
                    {

                        // The Length test guards [0] here, so an empty RepeatInstanceDates item
                        // does not throw. This differs from the earlier block, which indexes it
                        // directly.
                        if (((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates")).Length > 0)
                        {
                            if (!((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[0].Equals(System.DBNull.Value))
                            {
                                if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[0].ToString()))
                                {
                                    repeatDateTime = (DateTime)((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[0];
                                    for (int uyt = 0; uyt < ((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates")).Length; uyt++)
                                    {
                                        // Every entry is cast to DateTime, and MinValue entries
                                        // are skipped. DateTime.ToString() formats in the thread's
                                        // current culture, so the receiving methods must parse the
                                        // dates under that same culture.
                                        exceptionDate = (DateTime)((object[])docCalendarDoc.GetItemValue("RepeatInstanceDates"))[uyt];
                                        if (exceptionDate != DateTime.MinValue)
                                        {
                                            exceptionDates = exceptionDates + exceptionDate.ToString() + ",";
                                        }
                                    }
                                    if (exceptionDates != null && exceptionDates != "")
                                    {
                                        // Cuts the single trailing comma. Example: two dates give
                                        // "d1,d2".
                                        exceptionDates = exceptionDates.Remove(exceptionDates.Length - 1);
                                    }
                                    else
                                    {
                                        exceptionDates = "";
                                    }
                                }
                            }
                            else
                            {
                                exceptionDates = "";
                            }
                        }
                        else
                        {
                            exceptionDates = "";
                        }

                        // The RepeatDates fallback follows the same rules: DBNull or an empty
                        // array leave "", and each entry is cast and comma-joined.
                        if (exceptionDates == "" || exceptionDates == null)
                        {
                            if (((object[])docCalendarDoc.GetItemValue("RepeatDates")).Length > 0)
                            {
                                if (!((object[])docCalendarDoc.GetItemValue("RepeatDates"))[0].Equals(System.DBNull.Value))
                                {
                                    if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("RepeatDates"))[0].ToString()))
                                    {
                                        repeatDateTime = (DateTime)((object[])docCalendarDoc.GetItemValue("RepeatDates"))[0];
                                        for (int uyt = 0; uyt < ((object[])docCalendarDoc.GetItemValue("RepeatDates")).Length; uyt++)
                                        {
                                            exceptionDate = (DateTime)((object[])docCalendarDoc.GetItemValue("RepeatDates"))[uyt];
                                            if (exceptionDate != DateTime.MinValue)
                                            {
                                                exceptionDates = exceptionDates + exceptionDate.ToString() + ",";
                                            }
                                        }
                                        if (exceptionDates != null && exceptionDates != "")
                                        {
                                            exceptionDates = exceptionDates.Remove(exceptionDates.Length - 1);
                                        }
                                        else
                                        {
                                            exceptionDates = "";
                                        }
                                    }
                                }
                                else
                                {
                                    exceptionDates = "";
                                }
                            }
                            else
                            {
                                exceptionDates = "";
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // If a cast fails part way, exceptionDates keeps the text built so far,
                        // and only "RepeatDates" is logged.
                        m_objLogFile.Error("RepeatDates");
                    }

                    string alarms = "";
                    try
                    {
                        // The first Alarms value is kept only if its text is non-empty. The
                        // as-cast gives null when that value is not a string, so alarms can reach
                        // the row as null as well as "".
                        if (((object[])docCalendarDoc.GetItemValue("Alarms"))[0] != null && ((object[])docCalendarDoc.GetItemValue("Alarms"))[0].ToString() != string.Empty)
                        {
                            alarms = ((object[])docCalendarDoc.GetItemValue("Alarms"))[0] as string;
                        }
                    }
                    catch { }

                    

                    string reminderoffset = "";
                    int reminderOffsetValue = 0;
                    try
                    {
                        // The first $AlarmOffset value is trimmed and converted to an int.
                        // Example: " 15 " gives 15. Text that is not a whole number, such as
                        // "15.0", throws. The empty catch then leaves 0, which is also the value
                        // when the item is DBNull.
                        if (!((object[])docCalendarDoc.GetItemValue("$AlarmOffset"))[0].Equals(System.DBNull.Value))
                        {
                            reminderoffset = ((object[])docCalendarDoc.GetItemValue("$AlarmOffset"))[0].ToString();
                            if (reminderoffset != null && reminderoffset != "")
                            {
                                reminderoffset = reminderoffset.Trim();
                                reminderOffsetValue = Convert.ToInt32(reminderoffset);
                            }
                        }
                    }
                    catch { }
                    // "Calendar" fills the second and third row positions, and is also the table
                    // label passed to getAttachment.
                    string attachmenttable = "Calendar";
                    string attachments = null;
                    try
                    {
                        // getAttachment is called only when the note has a $File item. Otherwise
                        // attachments stays null, as it also does if getAttachment throws.
                        if (docCalendarDoc.HasItem("$File"))
                        {
                            attachments = getAttachment(docCalendarDoc, attachmenttable, attachmentPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("$File");
                    }

                    m_objLogFile.Debug("before table row assign");
                    // Rows.Add is positional, so this array must keep the exact column order of
                    // CalendarTable. Inserting or dropping one value shifts every later value into
                    // the wrong column, and more values than columns makes Rows.Add throw. The
                    // leading 0 and the "False" near the end are constants. Typed columns may
                    // reject a null or mismatched value, and that goes to the outer catch.
                    CalendarTable.Rows.Add(new object[] { 
                         0,
                        attachmenttable,
                        attachmenttable, 
                        strAppointmentType, 
                        strApptUNID, 
                        strBody, 
                        strBodyFormat,
                        strAltChair,
                        strCategories,
                        strChair,
                        strCompany,
                        strImportance,
                        subId,
                        strContactTelephoneNumber,
                        strDispAlarms,
                        strDispAlarmsrd,
                        strDispAppointmentType,
                        strDispDuration,
                        strDispDuration1,
                        strDispRepeatAdjust,
                        strDispRepeatDateList,
                        strDispRepeateDates,
                        strDispRepeateText,
                        strDispRestrictAttendence,
                        strEncrypt,
                        oEndDate, 
                        oEndDateTime, 
                        strEndTimeZone, 
                        strEnterBlindcopyTo, 
                        strEnterCopyTo, 
                        strEnterSendTo, 
                        strForm, 
                        fromId,
                        strProcessCommand,
                        strItemTaker,
                        strLocation, 
                        strMeeting,
                        strMeetingServer,
                        strMeetingWorkspace,
                        strOriginatorDeliveryReportRequested,
                        oStartDate, 
                        oCalendarDateTime, 
                        oApptStartTime, 
                        strRequestedAttendees, 
                        strRequestedOptAttendees, 
                        strOptionalAttendees, 
                        strRequiredAttendees, 
                        strUpdateSeq, 
                        strBlindcopyTo, 
                        strCopyTo, 
                        strDeliveryReport, 
                        strRepeatDateList,
                        strDispNum,
                        oEndTime, 
                        strInternetBlindCopyTo,
                        strInternetCopyTo,
                        strInternetSendTo,
                        strIsExternal,
                        strMeetingPassword, 
                        strMeetingType,
                        strOrgRepeat, 
                        strPresenters, 
                        strRepeatAdjust,
                        repeatFor, 
                        strRepeatForUnit,
                        strRepeatHow,
                        strRepeatInterval, 
                        strRepeats,
                        oStartTime, 
                        strRepeatUnit, 
                        oRepeatUntil,
                        strRepeatWeekends, 
                        strSendTo, 
                        "False",
                        attachments, 
                        oRepeatStartDate, 
                        oRepeatInstanceDates1, 
                        oLastDate, 
                        oRepeatDates, 
                        oRepeatInstanceDates, 
                        alarms,
                        reminderOffsetValue
                     });

                    m_objLogFile.Debug("after table row assign");
                    // Rows[0] is the row just added only while CalendarTable is empty on entry.
                    // The Remove at the end of this block keeps that true for the next document.
                    DataRow dr = CalendarTable.Rows[0];
                    // DataRow does not override ToString, so this logs the type name rather than
                    // the row's contents.
                    m_objLogFile.Debug("calendar row value=" + dr);
                    if (dr != null)
                    {
                        try
                        {
                        m_objLogFile.Debug("calendar row is not null");
                        int interval = 0;
                        string[] repeatAdjust = null;

                        // Convert.ToInt32 throws on a non-numeric RepeatInterval. That exception
                        // goes to the outer catch, after the row is removed.
                        if (strRepeatInterval != null && strRepeatInterval != "")
                            interval = Convert.ToInt32(strRepeatInterval);

                        if (strRepeatAdjust != null && strRepeatAdjust != "")
                        {
                            repeatAdjust = strRepeatAdjust.Split(';');
                        }

                        // Chooses the path. Custom repeats ("C"), yearly repeats ("Y" or "YD")
                        // with an interval above 1, and monthly repeats ("MD" or "MP") with more
                        // than one RepeatAdjust entry go to setCustomReccurrance. Everything else
                        // goes to createCalenderItem. Example: "Y" with interval 1 falls to the
                        // last branch; with interval 2 it takes the custom path.
                        if (strRepeatUnit == "C")
                        {
                            //custom
                            if (!m_objListOfAppt.Contains(dr["ApptUNID"].ToString()))
                                setCustomReccurrance(dr, exceptionDates);
                        }
                        else if ((strRepeatUnit == "Y" || strRepeatUnit == "YD") && interval > 1)
                        {
                            //year
                            if (!m_objListOfAppt.Contains(dr["ApptUNID"].ToString()))
                                setCustomReccurrance(dr, exceptionDates);
                        }
                        else if ((strRepeatUnit == "MD" || strRepeatUnit == "MP") && repeatAdjust != null && repeatAdjust.Length > 1)
                        {
                            //month
                            if (repeatAdjust != null && repeatAdjust.Length > 1)
                            {
                                // Each path does nothing when m_objListOfAppt already holds this
                                // ApptUNID, read back from the row's ApptUNID column.
                                if (!m_objListOfAppt.Contains(dr["ApptUNID"].ToString()))
                                    setCustomReccurrance(dr, exceptionDates);
                            }
                        }
                        else
                        {
                            // The empty block means an appointment whose ApptUNID is already
                            // listed produces nothing on this path.
                            if (m_objListOfAppt.Contains(dr["ApptUNID"].ToString()))
                            {
                            }
                            else
                            {
                                // Only this last branch checks IsEncrypted. Encrypted notes are
                                // counted in m_iEncryptedCalendar instead of being converted,
                                // while the custom-recurrence branches above are taken whatever
                                // the note's encryption.
                                if (!docCalendarDoc.IsEncrypted)
                                {
                                    m_objLogFile.Debug("Check 3 start");


                                    createCalenderItem(dr, exceptionDates);

                                    m_objLogFile.Debug("Check 3 end");

                                }
                                else
                                {
                                    m_iEncryptedCalendar++;
                                }
                            }
                        }
                        }
                        finally
                        {
                        // Removing the row here keeps the table to at most one row between calls,
                        // which the Rows[0] lookup above relies on, also when an exception is thrown.
                        CalendarTable.Rows.Remove(dr);
                        }
                    }
                }
                // This is reached for every handled note and also for notes whose form is neither
                // Appointment nor Notice; a skipped "C" notice returns before it.
                m_objLogFile.Debug("Check 2 end");


            }
            catch (Exception ex)
            {
                // Writes a per-note entry to the migration log with the subject, sender, start
                // time and NoteID gathered so far. It then writes the exception message and stack
                // trace to the debug log. The exception is not rethrown, so the caller goes on to
                // the next note.
                updateMigrationLogFile(m_strNsfFolderPath, subId, fromId, oCalendarDateTime.ToString(), "addCalendarTableData() : " + ex.Message,docCalendarDoc.NoteID.ToString());
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> addCalendarTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                if (docCalendarDoc != null)
                {
                    // ReleaseComObject drops this runtime-callable wrapper's reference to the
                    // Domino object. Any later use of the same wrapper by the caller would fail.
                    Marshal.ReleaseComObject(docCalendarDoc);
                }
                // Setting the parameter to null only clears this method's local copy; the caller's
                // variable keeps its reference.
                docCalendarDoc = null;
            }
        }
    }
}

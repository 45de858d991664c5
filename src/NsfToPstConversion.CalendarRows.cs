/*
 * Converts one groupware calendar document into an item in the target calendar.
 * addCalendarTableData reads the document's items through readCalendarAttribute and GetItemValue,
 * joins multi-value name and category lists into delimited strings, and turns date items into
 * DateTime values, with DateTime.MinValue meaning absent. It also picks the first non-empty
 * repeat-date list. Everything goes into a single positional row of CalendarTable, which is handed
 * to setCustomReccurrance or createCalenderItem according to the repeat unit and then removed.
 * m_objListOfAppt keeps appointments already listed from being converted again,
 * m_iEncryptedCalendar counts skipped encrypted entries, and every failure is logged and
 * swallowed; the method always releases the COM document it was given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Net = System.Net;
using System.Data;
using System.ComponentModel;
using System.Diagnostics;
using DNote = Domino;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PrinoVex.MailMigration {
    partial class NsfToPstConversion
    {
        #region Calendar_Conversion_TableData
        /// <summary>
        /// Calendars the table data.
        /// </summary>
        /// <param name="docCalendarDoc">The doc calendar.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addCalendarTableData( DNote.NotesDocument docCalendarDoc, string attachmentPath)
        {
            // These are declared outside the try so the catch block can put the subject, sender
            // and start time into the log. A failure before they are read logs them as null and
            // DateTime.MinValue.
            DateTime dtStartDate=DateTime.MinValue;
            string strSender = null;
            string strSubject = null;
            try
            {
                // Only documents whose first Form value is exactly Appointment or Notice
                // (case-sensitive) are converted. Any other form goes straight to the finally
                // block, which still releases the document. An item with no values makes
                // GetValue(0) throw, and that exception ends up in the catch below.
                if ((((System.Array)docCalendarDoc.GetItemValue("Form")).GetValue(0).ToString() == "Appointment") || (((System.Array)docCalendarDoc.GetItemValue("Form")).GetValue(0).ToString() == "Notice"))
                {
                    string strNoticeType = readCalendarAttribute(docCalendarDoc, "NOTICETYPE");
                    // A NOTICETYPE of C, in either letter case, is not converted at all.
                    if (strNoticeType.ToUpper() == "C")
                    {

                        // Returning from inside the try still runs the finally block, so the
                        // document is released and no row is added.
                        return;
                    }
                    string strBody = readCalendarAttribute(docCalendarDoc, "Body");
                    // The body type column is always written as plain text, whatever the Body item
                    // holds.
                    string strBodytype = "Plain Text";
                    string strApptType = readCalendarAttribute(docCalendarDoc, "AppointmentType");
                    // ApptUNID later decides whether the entry is skipped, through a lookup in
                    // m_objListOfAppt.
                    string strApptUNID = readCalendarAttribute(docCalendarDoc, "ApptUNID");
                    string strAltChair = readCalendarAttribute(docCalendarDoc, "AltChair");
                    string strCategories = null;
                    //Event Category
                    string strCategory = null;
                    string strCat = null;
                    // Categories are joined into one comma-separated string, and values that are
                    // null, not strings or empty are dropped. The trailing comma is cut off, so
                    // Work, an empty value and Travel give "Work,Travel". An item with no values
                    // gives an empty string.
                    if (((System.Array)docCalendarDoc.GetItemValue("Categories")).Length > 0)
                    {
                        strCategory = ((System.Array)docCalendarDoc.GetItemValue("Categories")).GetValue(0) as string;
                        if (strCategory != null)
                        {
                            // Each pass calls GetItemValue again, which crosses COM interop every
                            // time, because the item value is not held in a local.
                            for (int iTemp = 0; iTemp < ((System.Array)docCalendarDoc.GetItemValue("Categories")).Length; iTemp++)
                            {
                                strCat = ((System.Array)docCalendarDoc.GetItemValue("Categories")).GetValue(iTemp) as string;
                                if (strCat != null && strCat != "")
                                {
                                    strCategories = strCategories + strCat + ",";

                                }
                            }

                            if (strCategories != null && strCategories != "")
                            {
                                // Removes the single trailing comma left by the loop.
                                strCategories = strCategories.Remove(strCategories.Length - 1);
                            }
                            else
                            {
                                // Every value was empty, so the column gets an empty string rather
                                // than null.
                                strCategories = "";

                            }
                        }
                        else
                        {
                            // Reached when the first value is not a string. Because as string
                            // yields null, the column is written as null in this case.
                            strCategories = ((System.Array)docCalendarDoc.GetItemValue("Categories")).GetValue(0) as string;
                        }


                    }
                    else
                    {

                        strCategories = "";

                    }
                    string strChair = readCalendarAttribute(docCalendarDoc, "Chair");
                    string strPublicAccess = readCalendarAttribute(docCalendarDoc, "$PublicAccess");
                    string strBusyPriority = readCalendarAttribute(docCalendarDoc, "$BusyPriority");
                    // The subject is kept in the outer variable so a later failure can name it in
                    // the migration log.
                    strSubject = readCalendarAttribute(docCalendarDoc, "Subject");
                    if (strSubject.ToUpper().Equals("SES"))
                    {
                        System.Console.WriteLine("HERE");
                    }
                    // These items are copied as text into row columns and are not interpreted
                    // anywhere in this method.
                    string strConferenceCallinfo = readCalendarAttribute(docCalendarDoc, "ConferenceCallInfo");
                    string strdispAlarm = readCalendarAttribute(docCalendarDoc, "dispAlarms");
                    string strdispAlarmRd = readCalendarAttribute(docCalendarDoc, "dispAlarmsRd");
                    string strdispAppType = readCalendarAttribute(docCalendarDoc, "dispAppointmentType");
                    string strdispDuration = readCalendarAttribute(docCalendarDoc, "DispDuration");
                    string strdispDuration1 = readCalendarAttribute(docCalendarDoc, "dispDuration_1");
                    string strdispRAdjust = readCalendarAttribute(docCalendarDoc, "dispRepeatAdjust");
                    string strdispRDateList = readCalendarAttribute(docCalendarDoc, "dispRepeatDateList");
                    string strdispREDates = readCalendarAttribute(docCalendarDoc, "dispRepeateDates");
                    string strdispRText = readCalendarAttribute(docCalendarDoc, "dispRepeateText");
                    string strdispRestrictCal = readCalendarAttribute(docCalendarDoc, "dispRestrictAttendence");
                    // The Encrypt item is stored only as text. Whether the entry is skipped as
                    // encrypted depends on IsEncrypted further down, not on this value.
                    string strEncrypt = readCalendarAttribute(docCalendarDoc, "Encrypt");
                    string strEndTime = readCalendarAttribute(docCalendarDoc, "EndTimeZone");
                    string strBCCEnter = readCalendarAttribute(docCalendarDoc, "EnterBlindCopyTo");
                    string strCCEnter = readCalendarAttribute(docCalendarDoc, "EnterCopyTo");
                    string strSendTo = readCalendarAttribute(docCalendarDoc, "EnterSendTo");
                    // Form is read again as text for the row; the check at the top used the raw
                    // first value.
                    string strForm = readCalendarAttribute(docCalendarDoc, "Form");
                    strSender = readCalendarAttribute(docCalendarDoc, "From");
                    string strNotes = readCalendarAttribute(docCalendarDoc, "Notes");
                    string strOnlineLocation = readCalendarAttribute(docCalendarDoc, "OnlineLocation"); // appt location BUG-2.8
                    string strOnlineMeeting = readCalendarAttribute(docCalendarDoc, "OnlineMeeting");
                    string strOnlinePlace = readCalendarAttribute(docCalendarDoc, "OnlinePlace");
                    string strResources = readCalendarAttribute(docCalendarDoc, "Resources");
                    string strRRecipt = readCalendarAttribute(docCalendarDoc, "ReturnReceipt");
                    string strStartTimeZone = readCalendarAttribute(docCalendarDoc, "StartTimeZone");
                    string strAltFYINames = null;
                    //AltFYI Name
                    string strAlt = null;
                    string strName = null;
                    // Alternate FYI names follow the same joining rule as categories but use a
                    // semicolon separator, so A, an empty value and B give "A;B". strAlt and
                    // strName are scratch variables reused by the next blocks.
                    if (((System.Array)docCalendarDoc.GetItemValue("AltFYINames")).Length > 0)
                    {
                        strAlt = ((System.Array)docCalendarDoc.GetItemValue("AltFYINames")).GetValue(0) as string;
                        if (strAlt != null)
                        {
                            for (int iTemp = 0; iTemp < ((System.Array)docCalendarDoc.GetItemValue("AltFYINames")).Length; iTemp++)
                            {
                                strName = ((System.Array)docCalendarDoc.GetItemValue("AltFYINames")).GetValue(iTemp) as string;
                                if (strName != null && strName != "")
                                {
                                    strAltFYINames = strAltFYINames + strName + ";";

                                }
                            }

                            if (strAltFYINames != null && strAltFYINames != "")
                            {
                                strAltFYINames = strAltFYINames.Remove(strAltFYINames.Length - 1);
                            }
                            else
                            {
                                strAltFYINames = "";

                            }
                        }
                        else
                        {
                            strAltFYINames = ((System.Array)docCalendarDoc.GetItemValue("AltFYINames")).GetValue(0) as string;
                        }


                    }
                    else
                    {

                        strAltFYINames = "";

                    }

                    //AltOptional Name
                    string strAltOptionalNames = null;
                    // The optional attendees' alternate names use the same semicolon join. A
                    // non-string first value leaves the column null.
                    if (((System.Array)docCalendarDoc.GetItemValue("AltOptionalNames")).Length > 0)
                    {
                        strAlt = ((System.Array)docCalendarDoc.GetItemValue("AltOptionalNames")).GetValue(0) as string;
                        if (strAlt != null)
                        {
                            for (int iTemp = 0; iTemp < ((System.Array)docCalendarDoc.GetItemValue("AltOptionalNames")).Length; iTemp++)
                            {
                                strName = ((System.Array)docCalendarDoc.GetItemValue("AltOptionalNames")).GetValue(iTemp) as string;
                                if (strName != null && strName != "")
                                {
                                    strAltOptionalNames = strAltOptionalNames + strName + ";";

                                }
                            }

                            if (strAltOptionalNames != null && strAltOptionalNames != "")
                            {
                                strAltOptionalNames = strAltOptionalNames.Remove(strAltOptionalNames.Length - 1);
                            }
                            else
                            {
                                strAltOptionalNames = "";

                            }
                        }
                        else
                        {
                            strAltOptionalNames = ((System.Array)docCalendarDoc.GetItemValue("AltOptionalNames")).GetValue(0) as string;
                        }


                    }
                    else
                    {

                        strAltOptionalNames = "";

                    }



                    //AltEssential Name
                    string strAltEssentialNames = null;
                    // AltRequiredNames is joined the same way and stored as the essential attendee
                    // list.
                    if (((System.Array)docCalendarDoc.GetItemValue("AltRequiredNames")).Length > 0)
                    {
                        strAlt = ((System.Array)docCalendarDoc.GetItemValue("AltRequiredNames")).GetValue(0) as string;
                        if (strAlt != null)
                        {
                            for (int iTemp = 0; iTemp < ((System.Array)docCalendarDoc.GetItemValue("AltRequiredNames")).Length; iTemp++)
                            {
                                strName = ((System.Array)docCalendarDoc.GetItemValue("AltRequiredNames")).GetValue(iTemp) as string;
                                if (strName != null && strName != "")
                                {
                                    strAltEssentialNames = strAltEssentialNames + strName + ";";

                                }
                            }

                            if (strAltEssentialNames != null && strAltEssentialNames != "")
                            {
                                strAltEssentialNames = strAltEssentialNames.Remove(strAltEssentialNames.Length - 1);
                            }
                            else
                            {
                                strAltEssentialNames = "";

                            }
                        }
                        else
                        {
                            strAltEssentialNames = ((System.Array)docCalendarDoc.GetItemValue("AltRequiredNames")).GetValue(0) as string;
                        }


                    }
                    else
                    {

                        strAltEssentialNames = "";

                    }

                    // When no alternate required names were found, RequiredAttendees is joined the
                    // same way instead. Concatenating onto a null string behaves like
                    // concatenating onto an empty one, so the loop works whether the previous
                    // block left null or empty. If RequiredAttendees has no values, the column
                    // keeps that earlier null or empty value.
                    if (strAltEssentialNames == "" || strAltEssentialNames == null)
                    {
                        if (((System.Array)docCalendarDoc.GetItemValue("RequiredAttendees")).Length > 0)
                        {
                            strAlt = ((System.Array)docCalendarDoc.GetItemValue("RequiredAttendees")).GetValue(0) as string;
                            if (strAlt != null)
                            {
                                for (int iTemp = 0; iTemp < ((System.Array)docCalendarDoc.GetItemValue("RequiredAttendees")).Length; iTemp++)
                                {
                                    strName = ((System.Array)docCalendarDoc.GetItemValue("RequiredAttendees")).GetValue(iTemp) as string;
                                    if (strName != null && strName != "")
                                    {
                                        strAltEssentialNames = strAltEssentialNames + strName + ";";

                                    }
                                }

                                if (strAltEssentialNames != null && strAltEssentialNames != "")
                                {
                                    strAltEssentialNames = strAltEssentialNames.Remove(strAltEssentialNames.Length - 1);
                                }
                                else
                                {
                                    strAltEssentialNames = "";

                                }
                            }
                            else
                            {
                                strAltEssentialNames = ((System.Array)docCalendarDoc.GetItemValue("RequiredAttendees")).GetValue(0) as string;
                            }
                        }
                    }


                    string strBCC = readCalendarAttribute(docCalendarDoc, "BlindCopyTo");
                    string strCC = readCalendarAttribute(docCalendarDoc, "CopyTo");
                    string strDeliveryReport = readCalendarAttribute(docCalendarDoc, "DeliveryReport");
                    string strdispRepeatDates = readCalendarAttribute(docCalendarDoc, "dispRepeateDateList");
                    string strdispNumber = readCalendarAttribute(docCalendarDoc, "dispNum");
                    string strINetBCC = readCalendarAttribute(docCalendarDoc, "INetBlindCopyTo");
                    string strINetCC = readCalendarAttribute(docCalendarDoc, "INetCopyTo");
                    string strINetSend = readCalendarAttribute(docCalendarDoc, "INetSendTo");
                    string strIsExternal = readCalendarAttribute(docCalendarDoc, "IsExternal");
                    string strMeetingPwd = readCalendarAttribute(docCalendarDoc, "MeetingPassword");
                    string strMeetingType = readCalendarAttribute(docCalendarDoc, "MeetingType");
                    string strOrgRepeat = readCalendarAttribute(docCalendarDoc, "OrgRepeat");
                    string strPresenter = readCalendarAttribute(docCalendarDoc, "Presenters");
                    string strRepeatAdj = "";
                    string strTemp = "";
                    // RepeatAdjust values are joined with semicolons, and an item with no values
                    // leaves the empty string. Values 1 and 3 give "1;3", which is split back into
                    // two entries before routing below.
                    for (int iTemp = 0; iTemp < ((System.Array)docCalendarDoc.GetItemValue("RepeatAdjust")).Length; iTemp++)
                    {
                        // Values that are not strings become null through as string and are
                        // dropped, so they never reach the list.
                        strTemp = (((System.Array)docCalendarDoc.GetItemValue("RepeatAdjust")).GetValue(iTemp)) as string;
                        if (strTemp != null && strTemp != "")
                        {
                            strRepeatAdj = strRepeatAdj + strTemp + ";";

                        }
                    }
                    if (strRepeatAdj != null && strRepeatAdj != "")
                    {
                        // TrimEnd removes the trailing separator. The string started as empty, so
                        // it is never null here.
                        strRepeatAdj = strRepeatAdj.TrimEnd(';');
                    }
                    // The repeat settings are kept as text. Only RepeatInterval and RepeatUnit are
                    // interpreted below, to choose the conversion path.
                    string strRepeatForUnit = readCalendarAttribute(docCalendarDoc, "RepeatForUnit");
                    string strRepeatHow = readCalendarAttribute(docCalendarDoc, "RepeatHow");
                    string strRepeatInterval = readCalendarAttribute(docCalendarDoc, "RepeatInterval");
                    string strRepeat = readCalendarAttribute(docCalendarDoc, "Repeats");
                    string strRepeatUnit = readCalendarAttribute(docCalendarDoc, "RepeatUnit");
                    string strRepeatWeek = readCalendarAttribute(docCalendarDoc, "RepeatWeekends");
                    // SendTo is stored apart from EnterSendTo and INetSendTo, and the row carries
                    // all three.
                    string strTo = readCalendarAttribute(docCalendarDoc, "SendTo");
                    string strLocation = readCalendarAttribute(docCalendarDoc, "Location");
                    string strUpdate = readCalendarAttribute(docCalendarDoc, "UpdateSeq");
                    // Every date defaults to DateTime.MinValue, which marks a missing date in the
                    // row. It stays so when the item's value is DBNull or has empty text.
                    DateTime EndDate = DateTime.MinValue;
                    DateTime EndDateTime = DateTime.MinValue;
                    DateTime StartDate = DateTime.MinValue;
                    DateTime CalendarEndDateTime = DateTime.MinValue;
                    DateTime CalendarDateTime = DateTime.MinValue;
                    DateTime EndTime = DateTime.MinValue;
                    DateTime StartTime = DateTime.MinValue;
                    DateTime RepeatInstanceDates = DateTime.MinValue;
                    DateTime RepeatDates = DateTime.MinValue;
                    DateTime RepeatCustom = DateTime.MinValue;
                    DateTime RepeatUntil = DateTime.MinValue;
                    DateTime LastDate = DateTime.MinValue;
                    int iCount = 0;
                    // Each date item follows the same pattern. A DBNull first value leaves
                    // MinValue, a value with text is cast to DateTime, and empty text gives
                    // MinValue. The cast throws InvalidCastException when the value is not a boxed
                    // DateTime, and that aborts the whole entry through the outer catch.
                    if (!((System.Array)docCalendarDoc.GetItemValue("CalendarDateTime")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("CalendarDateTime")).GetValue(0).ToString()))
                        {
                            CalendarDateTime = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("CalendarDateTime")).GetValue(0));
                        }
                        else if (((System.Array)docCalendarDoc.GetItemValue("CalendarDateTime")).GetValue(0).ToString() == null)
                        {
                            CalendarDateTime = System.DateTime.MinValue;
                        }
                        else
                        {
                            CalendarDateTime = System.DateTime.MinValue;
                        }
                    }
                    // The last value of CalendarDateTime becomes the end, so with three values
                    // iCount becomes 2 and index 2 is read. With one value, start and end hold the
                    // same date.
                    iCount = ((System.Array)docCalendarDoc.GetItemValue("CalendarDateTime")).Length;
                    iCount--;
                    if (!((System.Array)docCalendarDoc.GetItemValue("CalendarDateTime")).GetValue(iCount).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("CalendarDateTime")).GetValue(iCount).ToString()))
                        {
                            CalendarEndDateTime = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("CalendarDateTime")).GetValue(iCount));
                        }
                        else if (((System.Array)docCalendarDoc.GetItemValue("CalendarDateTime")).GetValue(iCount).ToString() == null)
                        {
                            CalendarEndDateTime = System.DateTime.MinValue;
                        }
                        else
                        {
                            CalendarEndDateTime = System.DateTime.MinValue;
                        }
                    }
                    iCount = 0;
                    // The first RepeatInstanceDates value goes into the RepeatInstanceDates
                    // column.
                    if (!((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(0).ToString()))
                        {
                            RepeatInstanceDates = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(0));
                        }
                        else if (((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(0).ToString() == null)
                        {
                            RepeatInstanceDates = System.DateTime.MinValue;
                        }
                        else
                        {
                            RepeatInstanceDates = System.DateTime.MinValue;
                        }
                    }
                    // The last RepeatInstanceDates value is read into RepeatCustom. This variable
                    // comes from RepeatInstanceDates, not from the RepeatCustom item, and with one
                    // value it equals RepeatInstanceDates.
                    iCount = ((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).Length;
                    iCount--;
                    if (!((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(iCount).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(iCount).ToString()))
                        {
                            RepeatCustom = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(iCount));
                        }
                        else if (((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(iCount).ToString() == null)
                        {
                            RepeatCustom = System.DateTime.MinValue;
                        }
                        else
                        {
                            RepeatCustom = System.DateTime.MinValue;
                        }
                    }
                    // lastDate and RepeatUntil use the same DBNull, empty and cast rules, applied
                    // only to their first value.
                    if (!((System.Array)docCalendarDoc.GetItemValue("lastDate")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("lastDate")).GetValue(0).ToString()))
                        {
                            LastDate = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("lastDate")).GetValue(0));
                        }
                        else if (((System.Array)docCalendarDoc.GetItemValue("lastDate")).GetValue(0).ToString() == null)
                        {
                            LastDate = System.DateTime.MinValue;
                        }
                        else
                        {
                            LastDate = System.DateTime.MinValue;
                        }
                    }
                    if (!((System.Array)docCalendarDoc.GetItemValue("RepeatUntil")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("RepeatUntil")).GetValue(0).ToString()))
                        {
                            RepeatUntil = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("RepeatUntil")).GetValue(0));
                        }
                        else if (((System.Array)docCalendarDoc.GetItemValue("RepeatUntil")).GetValue(0).ToString() == null)
                        {
                            RepeatUntil = System.DateTime.MinValue;
                        }
                        else
                        {
                            RepeatUntil = System.DateTime.MinValue;
                        }
                    }                    
                    // The RepeatStartDate item fills the RepeatDates variable, which is written
                    // into the row after the repeat text fields.
                    if (!((System.Array)docCalendarDoc.GetItemValue("RepeatStartDate")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("RepeatStartDate")).GetValue(0).ToString()))
                        {
                            RepeatDates = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("RepeatStartDate")).GetValue(0));
                        }
                        else if (((System.Array)docCalendarDoc.GetItemValue("RepeatStartDate")).GetValue(0).ToString() == null)
                        {
                            RepeatDates = System.DateTime.MinValue;
                        }
                        else
                        {
                            RepeatDates = System.DateTime.MinValue;
                        }
                    }
                    // EndDate has a fallback for values that are not boxed DateTime. The text is
                    // split on '-' and the first three parts are taken as year, month and day, so
                    // yyyy-MM-dd text becomes midnight of that day.
                    if (!((System.Array)docCalendarDoc.GetItemValue("EndDate")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("EndDate")).GetValue(0).ToString()))
                        {
                            try
                            {
                                // A boxed DateTime is taken as it is; any other value type throws
                                // here and reaches the fallback.
                                EndDate = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("EndDate")).GetValue(0));
                            }
                            catch (Exception ex)
                            {
                                string date = ((System.Array)_DocCalendar.GetItemValue("EndDate")).GetValue(0).ToString(); 
                                string[] formats = date.Split('-');
                                // Convert.ToInt32 needs each part to be a plain number. Text such
                                // as yyyy-MM-dd hh:mm leaves "dd hh:mm" as the third part, which
                                // throws from inside the catch and reaches the outer catch, as do
                                // fewer than three parts.
                                EndDate = new DateTime(Convert.ToInt32(formats[0]), Convert.ToInt32(formats[1]), Convert.ToInt32(formats[2]));
                            }
                        }
                        else
                        {
                            EndDate = System.DateTime.MinValue;
                        }
                    }
                    // EndDateTime has no fallback, so a non-DateTime value aborts the entry.
                    if (!((System.Array)docCalendarDoc.GetItemValue("EndDateTime")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("EndDateTime")).GetValue(0).ToString()))
                        {
                            EndDateTime = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("EndDateTime")).GetValue(0));
                        }
                        else
                        {
                            EndDateTime = System.DateTime.MinValue;
                        }
                    }
                    // StartDate uses the same yyyy-MM-dd fallback as EndDate.
                    if (!((System.Array)docCalendarDoc.GetItemValue("StartDate")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("StartDate")).GetValue(0).ToString()))
                        {
                            try
                            {
                                StartDate = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("StartDate")).GetValue(0));
                            }
                            catch (Exception ex)
                            {
                                string date = ((System.Array)_DocCalendar.GetItemValue("StartDate")).GetValue(0).ToString();
                                string[] formats = date.Split('-');
                                StartDate = new DateTime(Convert.ToInt32(formats[0]), Convert.ToInt32(formats[1]), Convert.ToInt32(formats[2]));
                            }
                        }
                        else
                        {
                            StartDate = System.DateTime.MinValue;
                        }

                    }
                    // The full start date and time goes into dtStartDate, the outer variable that
                    // the error log reports.
                    if (!((System.Array)docCalendarDoc.GetItemValue("STARTDATETIME")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("STARTDATETIME")).GetValue(0).ToString()))
                        {
                            dtStartDate = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("STARTDATETIME")).GetValue(0));
                        }
                        else
                        {
                            dtStartDate = System.DateTime.MinValue;
                        }
                    }
                    // StartTime also requires the value's runtime type to be System.DateTime. A
                    // time stored as text therefore yields MinValue here instead of an
                    // InvalidCastException; EndTime below has no such check.
                    if (!((System.Array)docCalendarDoc.GetItemValue("StartTime")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("StartTime")).GetValue(0).ToString()) && ((System.Array)docCalendarDoc.GetItemValue("StartTime")).GetValue(0).GetType().ToString().Equals("System.DateTime"))
                        {
                            StartTime = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("StartTime")).GetValue(0));
                        }
                        else
                        {
                            StartTime = System.DateTime.MinValue;
                        }
                    }
                    if (!((System.Array)docCalendarDoc.GetItemValue("EndTime")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("EndTime")).GetValue(0).ToString()))
                        {
                            EndTime = ((System.DateTime)((System.Array)docCalendarDoc.GetItemValue("EndTime")).GetValue(0));
                        }
                        else
                        {
                            EndTime = System.DateTime.MinValue;
                        }
                    }
                    //// Reocurrence Configuration.
                    int repeatFor = 0;
                    // An empty RepeatFor gives 0. Otherwise Convert.ToInt32 converts the raw
                    // value: it rounds a boxed double to the nearest integer with ties to even
                    // (2.5 gives 2) and throws for text that is not a number.
                    if (((System.Array)docCalendarDoc.GetItemValue("RepeatFor")).GetValue(0).ToString() == "")
                    {
                        repeatFor = 0;
                    }
                    else
                    {
                        repeatFor = Convert.ToInt32(((System.Array)docCalendarDoc.GetItemValue("RepeatFor")).GetValue(0));
                    }
                    // Repeat dates are collected into one comma-separated string. The code tries
                    // RepeatInstanceDates first, then RepeatDates, then RepeatCustom, and stops at
                    // the first item that yields anything. The string is passed unchanged to
                    // setCustomReccurrance or createCalenderItem.
                    string strRepInstanceDates = "";
                    DateTime CurrentDate = DateTime.MinValue;
                    DateTime currStartDate = DateTime.MinValue;
                    if (((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).Length > 0)
                    {
                        // A DBNull first value leaves the string empty, which lets the RepeatDates
                        // fallback run.
                        if(!((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(0).Equals(System.DBNull.Value))
                        {
                            if(!String.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(0).ToString()))
                            {
                                CurrentDate = (DateTime)((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(0);
                                for (int iTemp = 0; iTemp < ((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).Length; iTemp++)
                                {
                                    // Every value is cast to DateTime, so one non-date value
                                    // aborts the entry, and MinValue entries are skipped. Each
                                    // date is formatted with DateTime.ToString() in the current
                                    // culture, so whatever splits the string again must parse with
                                    // that same culture.
                                    currStartDate = (DateTime)((System.Array)docCalendarDoc.GetItemValue("RepeatInstanceDates")).GetValue(iTemp);
                                    if (currStartDate != DateTime.MinValue)
                                    {
                                        strRepInstanceDates = strRepInstanceDates + currStartDate.ToString() + ",";
                                    }
                                }
                                if (strRepInstanceDates != null && strRepInstanceDates != "")
                                {
                                    // Two dates d1 and d2 give "d1,d2" once the trailing comma is
                                    // removed.
                                    strRepInstanceDates = strRepInstanceDates.Remove(strRepInstanceDates.Length - 1);
                                }
                                else
                                {
                                    strRepInstanceDates = "";
                                }
                            }
                        }
                        else
                        {
                            strRepInstanceDates = "";
                        }
                    }
                    else
                    {
                        strRepInstanceDates = "";
                    }
                    // RepeatDates is read, with the same cast-and-skip rules, only when
                    // RepeatInstanceDates gave no usable date.
                    if (strRepInstanceDates == "" || strRepInstanceDates == null)
                    {
                        if (((System.Array)docCalendarDoc.GetItemValue("RepeatDates")).Length > 0)
                        {
                            if (!((System.Array)docCalendarDoc.GetItemValue("RepeatDates")).GetValue(0).Equals(System.DBNull.Value))
                            {
                                if (!String.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("RepeatDates")).GetValue(0).ToString()))
                                {
                                    CurrentDate = (DateTime)((System.Array)docCalendarDoc.GetItemValue("RepeatDates")).GetValue(0);
                                    for (int iTemp = 0; iTemp < ((System.Array)docCalendarDoc.GetItemValue("RepeatDates")).Length; iTemp++)
                                    {
                                        currStartDate = (DateTime)((System.Array)docCalendarDoc.GetItemValue("RepeatDates")).GetValue(iTemp);
                                        if (currStartDate != DateTime.MinValue)
                                        {
                                            strRepInstanceDates = strRepInstanceDates + currStartDate.ToString() + ",";
                                        }
                                    }
                                    if (strRepInstanceDates != null && strRepInstanceDates != "")
                                    {
                                        strRepInstanceDates = strRepInstanceDates.Remove(strRepInstanceDates.Length - 1);
                                    }
                                    else
                                    {
                                        strRepInstanceDates = "";
                                    }
                                }
                            }
                            else
                            {
                                strRepInstanceDates = "";
                            }
                        }
                        else
                        {
                            strRepInstanceDates = "";
                        }
                    }

                    // RepeatCustom is the last source, and if it also yields nothing the string
                    // stays empty.
                    if (strRepInstanceDates == "" || strRepInstanceDates == null)
                    {
                        if (((System.Array)docCalendarDoc.GetItemValue("RepeatCustom")).Length > 0)
                        {
                            if (!((System.Array)docCalendarDoc.GetItemValue("RepeatCustom")).GetValue(0).Equals(System.DBNull.Value))
                            {
                                if (!String.IsNullOrEmpty(((System.Array)docCalendarDoc.GetItemValue("RepeatCustom")).GetValue(0).ToString()))
                                {
                                    CurrentDate = (DateTime)((System.Array)docCalendarDoc.GetItemValue("RepeatCustom")).GetValue(0);
                                    for (int iTemp = 0; iTemp < ((System.Array)docCalendarDoc.GetItemValue("RepeatCustom")).Length; iTemp++)
                                    {
                                        currStartDate = (DateTime)((System.Array)docCalendarDoc.GetItemValue("RepeatCustom")).GetValue(iTemp);
                                        if (currStartDate != DateTime.MinValue)
                                        {
                                            strRepInstanceDates = strRepInstanceDates + currStartDate.ToString() + ",";
                                        }
                                    }
                                    if (strRepInstanceDates != null && strRepInstanceDates != "")
                                    {
                                        strRepInstanceDates = strRepInstanceDates.Remove(strRepInstanceDates.Length - 1);
                                    }
                                    else
                                    {
                                        strRepInstanceDates = "";
                                    }
                                }
                            }
                            else
                            {
                                strRepInstanceDates = "";
                            }
                        }
                        else
                        {
                            strRepInstanceDates = "";
                        }
                    }
                    // For Reminder Minutes
                    string strAlarm = "";
                    // The reminder text comes from Alarms when its first value is a non-empty
                    // string. A non-string value becomes null through as string, which triggers
                    // the fallback.
                    if (((System.Array)docCalendarDoc.GetItemValue("Alarms")).GetValue(0) != null && ((System.Array)docCalendarDoc.GetItemValue("Alarms")).GetValue(0).ToString() != string.Empty)
                    {
                        strAlarm = ((System.Array)docCalendarDoc.GetItemValue("Alarms")).GetValue(0) as string;
                    }
                    if (strAlarm == null || strAlarm == "")
                    {
                        // The $Alarm fallback takes its first value through ToString, so a number
                        // is kept as its text.
                        if (((System.Array)docCalendarDoc.GetItemValue("$Alarm")).GetValue(0) != null && ((System.Array)docCalendarDoc.GetItemValue("$Alarm")).GetValue(0).ToString() != string.Empty)
                        {
                            strAlarm = ((System.Array)docCalendarDoc.GetItemValue("$Alarm")).GetValue(0).ToString();
                        }
                    }
                    string strAlarmOffset = "";
                    int iReminderMinutes = 0;
                    // $AlarmOffset is trimmed and converted to whole reminder minutes, with sign
                    // and size passed through unchanged, so "-15" gives -15. Text that is not a
                    // whole number makes Convert.ToInt32 throw and sends the entry to the outer
                    // catch. A DBNull or empty value leaves 0.
                    if (!((System.Array)docCalendarDoc.GetItemValue("$AlarmOffset")).GetValue(0).Equals(System.DBNull.Value))
                    {
                        strAlarmOffset = ((System.Array)docCalendarDoc.GetItemValue("$AlarmOffset")).GetValue(0).ToString();
                        if (strAlarmOffset != null && strAlarmOffset != "")
                        {
                            strAlarmOffset = strAlarmOffset.Trim();
                            iReminderMinutes = Convert.ToInt32(strAlarmOffset);
                        }
                    }
                    // The same Calendar label is passed to getAttachment and written into the
                    // second and third row columns.
                    string fileArr = "Calendar";
                    string strNotesFile = null;
                    // Attachments are extracted only when the document has a $File item; otherwise
                    // the attachment column is null.
                    if (docCalendarDoc.HasItem("$File")) // attachment check
                    {
                        // getAttachment receives the target attachmentPath, and its string result
                        // is stored in the row's attachment column.
                        strNotesFile = getAttachment(docCalendarDoc, fileArr, attachmentPath);
                    }
                    // The values are positional and must match the count, order and types of
                    // CalendarTable's columns exactly. Adding or moving a field means changing the
                    // table definition and this array together. Rows.Add throws when there are
                    // more values than columns or when a value cannot be stored in its column's
                    // type. The leading 0 and the "False" literal are the same for every entry.
                    CalendarTable.Rows.Add(new object[] { 0, fileArr, fileArr,strApptType,strApptUNID,strBody,strBodytype,
                    strAltChair,strCategories,strChair,strPublicAccess,strBusyPriority,strSubject,strConferenceCallinfo,strdispAlarm,
                    strdispAlarmRd,strdispAppType,strdispDuration,strdispDuration1,strdispRAdjust,strdispRDateList,strdispREDates,
                    strdispRText,strdispRestrictCal,strEncrypt,EndDate,EndDateTime,strEndTime,strBCCEnter,strCCEnter,strSendTo,strForm,
                    strSender,strLocation,strNotes,strOnlineLocation,strOnlineMeeting,strOnlinePlace,strResources,strRRecipt,StartDate,
                    dtStartDate,StartTime,strStartTimeZone,strAltFYINames,strAltOptionalNames,strAltEssentialNames,strUpdate,strBCC,strCC,
                    strDeliveryReport,strdispRepeatDates,strdispNumber,EndTime,strINetBCC,strINetCC,strINetSend,strIsExternal,strMeetingPwd,
                    strMeetingType,strOrgRepeat,strPresenter, strRepeatAdj,repeatFor,strRepeatForUnit,strRepeatHow,strRepeatInterval,strRepeat,
                    RepeatDates,strRepeatUnit,RepeatUntil,strRepeatWeek,strTo,"False",strNotesFile,
                    LastDate,CalendarDateTime,CalendarEndDateTime,RepeatInstanceDates,RepeatCustom,strAlarm,iReminderMinutes});
                    DataRow dtCalendarRecord;
                    // Rows[0] is the row just added only while the table held no rows before the
                    // Add. The Remove at the end of this block keeps the table at one row per
                    // call.
                    dtCalendarRecord = CalendarTable.Rows[0];
                    if (dtCalendarRecord != null)
                    {
                        try
                        {
                        // iIntervalCount and arrRepeatAdjust are used only to choose the
                        // conversion path.
                        int iIntervalCount = 0;
                        string[] arrRepeatAdjust = null;
                        
                        // RepeatInterval text is converted to an int, so "2" gives 2, and it stays
                        // 0 when empty.
                        if (strRepeatInterval != null && strRepeatInterval != "")
                            iIntervalCount = Convert.ToInt32(strRepeatInterval);
                        if (strRepeatAdj != null && strRepeatAdj != "")
                        {
                            // Split yields one entry per RepeatAdjust value, so "1;3" gives two
                            // entries and a single value gives one.
                            arrRepeatAdjust = strRepeatAdj.Split(';');
                            
                        }
                        // Unit C always goes to setCustomReccurrance. Y or YD go there only when
                        // the interval is above 1, and MD or MP only when RepeatAdjust has more
                        // than one value. Everything else is created through createCalenderItem,
                        // and on every path an ApptUNID already in m_objListOfAppt is not
                        // converted again.
                        if (strRepeatUnit == "C")
                        {
                            if (!m_objListOfAppt.Contains(dtCalendarRecord["ApptUNID"].ToString()))
                                setCustomReccurrance(dtCalendarRecord, strRepInstanceDates);
                        }
                        else
                        {
                            // With unit Y and interval "2" the custom path is taken, while
                            // interval "1" falls through to createCalenderItem. With unit MD,
                            // RepeatAdjust "1;3" takes the custom path and a single value does
                            // not.
                            if ((strRepeatUnit == "Y" || strRepeatUnit == "YD") && iIntervalCount > 1)
                            {
                                if (!m_objListOfAppt.Contains(dtCalendarRecord["ApptUNID"].ToString()))
                                    setCustomReccurrance(dtCalendarRecord, strRepInstanceDates);
                            }

                            else if ((strRepeatUnit == "MD" || strRepeatUnit == "MP") && arrRepeatAdjust != null && arrRepeatAdjust.Length > 1)
                            {
                                if (!m_objListOfAppt.Contains(dtCalendarRecord["ApptUNID"].ToString()))
                                    setCustomReccurrance(dtCalendarRecord, strRepInstanceDates);
                                
                            }
                            else
                            {
                                // An ApptUNID that is already listed is left alone, so the entry
                                // is neither created nor counted.
                                if (m_objListOfAppt.Contains(dtCalendarRecord["ApptUNID"].ToString()))
                                {
                                    
                                }
                                else
                                {
                                    // Encrypted documents on this path are not created; they are
                                    // only counted in m_iEncryptedCalendar.
                                    if (!docCalendarDoc.IsEncrypted)
                                    {
                                        // Both the row and the repeat-date string are handed over.
                                        // The row is removed right after the call returns, so the
                                        // callee has to take what it needs during the call.
                                        createCalenderItem(dtCalendarRecord, strRepInstanceDates);
                                    }
                                    else
                                    {
                                        m_iEncryptedCalendar++;
                                    }
                                }
                            }
                        }
                        }
                        finally
                        {
                        // Removing the row keeps CalendarTable empty for the next call, so that
                        // call's Rows[0] is its own row. If rows stayed behind, every later call
                        // would read the first entry again.
                        CalendarTable.Rows.Remove(dtCalendarRecord);
                        }
                    }
                }
          }
            catch (Exception ex) 
            {
                //Log and write
                updateMigrationLogFile(m_strNsfFolderPath, strSubject, strSender, dtStartDate.ToString(), "addCalendarTableData() : " + ex.Message, docCalendarDoc.NoteID.ToString());
                // Exceptions are written through updateMigrationLogFile with the NoteID and
                // whatever subject, sender and start were read, then logged with m_objLogFile.
                // They are swallowed, so the caller carries on with its next document.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> addCalendarTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                // The COM reference is released on every path, including the early return and
                // exceptions, so the caller must not use the document after this call.
                if (docCalendarDoc != null)
                {
                    Marshal.ReleaseComObject(docCalendarDoc);
                }
                // Setting the parameter to null only clears this method's local copy of the
                // reference.
                docCalendarDoc = null;
            }
        }
        #endregion
    }
}

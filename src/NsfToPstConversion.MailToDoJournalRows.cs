using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Domino;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Reads mail, task, journal and schedule documents of the NSF and hands them to the PST item builders
    /// </summary>
    partial class NsfToPstConversion
    {
        #region Mail
        /// <summary>
        /// Reads one mail document and creates its mail item in the current PST folder
        /// </summary>
        /// <param name="p_strAttachmentPath">Folder the attachments are extracted to</param>
        /// <param name="p_objMailDoc">Mail document (released here)</param>
        /// <param name="p_iParentId">Nesting level of the folder</param>
        /// <param name="p_strFolderName">Folder name for the logs</param>
        /// <param name="p_strFolderPath">Folder path</param>
        /// <param name="p_objNotesReader">Reader that writes the body and attachments as EML (inline images)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addMailTableData(string p_strAttachmentPath, NotesDocument p_objMailDoc, int p_iParentId, string p_strFolderName, string p_strFolderPath, PrinoVexInternalLib.LotusNotesReader p_objNotesReader)
        {
            // These three are declared outside the try so the catch can put them in the migration
            // log; whichever were not yet read keep these starting values there.
            string strSubject = "";
            string strFrom = null;
            DateTime dtCreated = DateTime.MinValue;
            try
            {
                // Null-safe reader: readCalendarAttribute gives null for a first value that is not
                // a string and "" when the read throws, and ?? maps null to "", so the later
                // comparisons with "" and "." never meet null.
                Func<string, string> read = p_strKey => readCalendarAttribute(p_objMailDoc, p_strKey) ?? "";
                // Joins the usable values of a list item with ';', each passed through p_objMap.
                Func<string, Func<string, string>, string> readList = (p_strKey, p_objMap) =>
                {
                    string strList = "";
                    // Values that are not strings become null through "as string" and are skipped
                    // together with "" and ".".
                    foreach (object objValue in (object[])p_objMailDoc.GetItemValue(p_strKey))
                    {
                        string strValue = objValue as string;
                        if (!string.IsNullOrEmpty(strValue) && strValue != ".")
                            strList += p_objMap(strValue) + ";";
                    }
                    // Only the trailing separator is removed: values "a" and "b" build "a;b;" and
                    // return "a;b"; a list with no usable value returns "".
                    return strList.TrimEnd(';');
                };
                // Strips the attribute labels of a hierarchical name but keeps its slashes, so
                // "CN=User/OU=Sales/O=Org" becomes "User/Sales/Org". "OU=" is replaced before
                // "O=", and "C=" does not match inside "CN=", so the order gives this result.
                Func<string, string> stripPrefixes = p_strName => p_strName.Replace("CN=", "").Replace("OU=", "").Replace("O=", "").Replace("C=", "");

                bool bIsDeleted = false;
                // IsDeleted is read in its own try, so a failure here is only logged and the mail
                // is still exported as not deleted.
                try { bIsDeleted = p_objMailDoc.IsDeleted; }
                catch (Exception ex) { m_objLogFile.Error("NsfToPstConversion class -> addMailTableData()[IsDeleted] :: " + ex.Message); }
                string strConfidential = read("ConfidentialString");
                string strForm = read("Form");

                // Sender: Internet form, then From, then Principal; "." counts as missing.
                strFrom = read("INetFrom");
                if (strFrom == "" || strFrom == ".") strFrom = read("From");
                if (strFrom == "" || strFrom == ".") strFrom = read("Principal");
                // When the sender is still a hierarchical name (it contains "CN=") and the
                // EmailAddress setting has a value, that configured address replaces it entirely;
                // otherwise the labels are only stripped. strFrom is never null here because read
                // returns "" at worst.
                string strSMTPEmailID = ConfigurationManager.AppSettings["EmailAddress"];
                if (strFrom.Contains("CN=") && !string.IsNullOrEmpty(strSMTPEmailID)) strFrom = strSMTPEmailID;
                strFrom = stripPrefixes(strFrom);

                // The Notes SendTo list is read only when the internet list gives nothing usable;
                // in both cases every entry passes through checkLDAPAddress before joining.
                string strSendTo = readList("InetSendTo", checkLDAPAddress);
                if (strSendTo == "") strSendTo = readList("SendTo", checkLDAPAddress);
                string strCopyTo = readList("InetCopyTo", p_strAddress => p_strAddress.Contains("<") && p_strAddress.Contains(">") ? p_strAddress.Substring(p_strAddress.IndexOf("<") + 1).TrimEnd('>') : p_strAddress);
                // Each later key is read only while strCopyTo is still "", so the first of
                // InetCopyTo, CopyTo, AltCopyTo and EnterCopyTo that gives a usable value wins.
                foreach (string strKey in new string[] { "CopyTo", "AltCopyTo", "EnterCopyTo" })
                {
                    if (strCopyTo == "") strCopyTo = readList(strKey, checkLDAPAddress);
                }
                // Trim('.') removes dots only from the two ends of the joined list, not inside it.
                strCopyTo = strCopyTo.Trim('.');
                // Blind copies only lose their name labels; they do not pass through
                // checkLDAPAddress.
                string strBlindCopyTo = readList("BlindCopyTo", stripPrefixes);

                strSubject = read("Subject");
                string strBody = null;
                string strBodyType = null;
                // In inline-image mode strBody and strBodyType stay null and $File attachments are
                // not extracted below, because the reader has already written body and
                // attachments; otherwise the body is plain text from Body, or from $Body when Body
                // is empty.
                if (m_inlineImages)
                {
                    // The reader writes body and attachments as an EML file that createMailItem imports.
                    if (p_objNotesReader != null)
                    {
                        // NoteID is a hexadecimal string, so "8FA" is parsed as 2298. A reader
                        // error is only logged and the mail item is still created.
                        p_objNotesReader.AddBodyNAttachments(Int32.Parse(p_objMailDoc.NoteID, System.Globalization.NumberStyles.HexNumber));
                        if (p_objNotesReader.ErrorMsg != null && p_objNotesReader.ErrorMsg != "")
                            m_objLogFile.Error("NsfToPstConversion class -> addMailTableData()-> " + p_objNotesReader.ErrorMsg);
                    }
                }
                else
                {
                    strBody = read("Body");
                    if (strBody == "") strBody = read("$Body");
                    strBodyType = "PLAINTEXT";
                    // Every Environment.NewLine is removed, so lines are joined with no space
                    // between them.
                    if (m_ExportFilter.DisableLineWrapper) strBody = strBody.Replace(Environment.NewLine, "");
                }

                // The posted date wins over the delivered date as the creation time.
                dtCreated = readDateAttribute(p_objMailDoc, "DeliveredDate");
                DateTime dtPosted = readDateAttribute(p_objMailDoc, "PostedDate");
                if (dtPosted != DateTime.MinValue) dtCreated = dtPosted;
                DateTime dtDocCreated = DateTime.MinValue;
                // A failure reading Created is only logged and leaves DateTime.MinValue as the
                // document creation time.
                try { dtDocCreated = (DateTime)p_objMailDoc.Created; }
                catch (Exception ex) { m_objLogFile.Error("NsfToPstConversion class -> addMailTableData()[Created] :: " + ex.Message); }

                // The time-zone text is the last part of the last ';' section of the Received header.
                string strTimeZone = read("Received");
                if (strTimeZone != "")
                {
                    string[] arrParts = strTimeZone.Split(';');
                    string strLast = arrParts[arrParts.Length - 1];
                    // The split character is '-' when the section holds one and '+' otherwise, and
                    // the text after the last split remains, so a section ending in "10:00:00
                    // -0500" gives "0500" without its sign. With neither sign the whole section is
                    // kept.
                    arrParts = strLast.Split(strLast.Contains("-") ? '-' : '+');
                    strTimeZone = arrParts[arrParts.Length - 1];
                }

                ArrayList arrAttachments = null;
                // Only the plain-text path extracts $File attachments here, since in inline mode
                // the reader has already written them.
                if (p_objMailDoc.HasItem("$File") && !m_inlineImages)
                    arrAttachments = getMailAttachments(p_objMailDoc, p_strFolderName, p_strAttachmentPath, strSubject);
                // Doclink files are appended to the attachment list, and the list is created only
                // when needed, so arrAttachments stays null for a mail with neither files nor
                // usable links.
                if (m_ExportFilter.AllowDocLinks && p_objMailDoc.HasItem("$Links"))
                {
                    ArrayList arrNDLPaths;
                    readDocLinkMails(p_objMailDoc, strSubject, out arrNDLPaths);
                    if (arrNDLPaths.Count > 0)
                    {
                        if (arrAttachments == null) arrAttachments = new ArrayList();
                        arrAttachments.AddRange(arrNDLPaths);
                    }
                }

                // Notes priority H/N/L becomes Outlook importance 2/1/0; no priority is normal.
                int iPriority = 1;
                // ToUpper makes "h" and "l" count as well; every other value, including "", keeps
                // the normal importance of 1.
                switch (read("DeliveryPriority").ToUpper())
                {
                    case "H": iPriority = 2; break;
                    case "L": iPriority = 0; break;
                }
                int iFollowUpStatus = 0;
                // Only the codes "1" to "3" map to a status; any other value, including "", leaves
                // 0.
                switch (read("FollowUpStatus"))
                {
                    case "1": iFollowUpStatus = (int)ShieldMessageStatus.Delivered; break;
                    case "2": iFollowUpStatus = (int)ShieldMessageStatus.Read; break;
                    case "3": iFollowUpStatus = (int)ShieldMessageStatus.NoTrackingRequested; break;
                }

                // Every date argument comes from readDateAttribute, so absent or non-date items
                // arrive as DateTime.MinValue, and only a ReturnReceipt of "1" requests a receipt.
                // readDateAttribute has no catch, so an exception from any of these reads reaches
                // the outer catch and no mail item is created for the document.
                createMailItem(strTimeZone, dtCreated, strForm, strFrom, strSendTo, strCopyTo, strBlindCopyTo, strSubject, strBody, strBodyType,
                    bIsDeleted, arrAttachments, "False", iPriority, iFollowUpStatus, read("ReturnReceipt") == "1", DateTime.MinValue,
                    readDateAttribute(p_objMailDoc, "FollowUpDate"), readDateAttribute(p_objMailDoc, "FollowUpTime"), readDateAttribute(p_objMailDoc, "ForwardedDate"),
                    readDateAttribute(p_objMailDoc, "OriginalModTime"), readDateAttribute(p_objMailDoc, "SentToRepository"), readDateAttribute(p_objMailDoc, "$Revisions"),
                    readDateAttribute(p_objMailDoc, "DisplayDate"), dtDocCreated, strConfidential, new ArrayList(), p_objNotesReader);
            }
            catch (Exception ex)
            {
                // The failure goes to the error log and to the migration log with the subject,
                // sender and date read so far, together with the document's note id.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> addMailTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                m_objLogFile.Error(" Subject Name :: " + strSubject);
                updateMigrationLogFile(m_strNsfFolderPath, strSubject, strFrom, dtCreated.ToString(), "addMailTableData() : " + ex.Message, p_objMailDoc.NoteID.ToString());
            }
            finally
            {
                // The document is released whether the item was created or not, so the caller's
                // reference is unusable afterwards; assigning null only clears this method's
                // parameter.
                if (p_objMailDoc != null)
                {
                    Marshal.ReleaseComObject(p_objMailDoc);
                }
                p_objMailDoc = null;
            }
        }
        #endregion

        #region Task, Journal, Schedule
        /// <summary>
        /// Reads one task document into ToDoTable and creates its task item
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addToDoTableData(NotesDocument p_objToDoDoc, string p_strAttachmentPath)
        {
            // Declared outside the try so the catch can log whatever was read before a failure.
            string strSubject = null;
            string strFrom = null;
            DateTime dtStart = DateTime.MinValue;
            try
            {
                // Documents whose Form is not "Task" are skipped without logging but are still
                // released in the finally block.
                if (readCalendarAttribute(p_objToDoDoc, "Form") == "Task")
                {
                    // Unlike the mail reader this one has no catch and no fallback: a first value
                    // that is not a string gives null, and an exception goes to the outer catch,
                    // which ends the task.
                    Func<string, string> read = p_strKey => ((object[])p_objToDoDoc.GetItemValue(p_strKey))[0] as string;
                    string strToDo = "ToDo";
                    string strApptUNID = read("ApptUNID");
                    strSubject = read("Subject");
                    strFrom = read("From");
                    dtStart = readDateAttribute(p_objToDoDoc, "STARTDATETIME");
                    string strAttachment = null;
                    // The attachment column is null unless the document carries $File items.
                    if (p_objToDoDoc.HasItem("$File"))
                    {
                        strAttachment = getAttachment(p_objToDoDoc, strToDo, p_strAttachmentPath);
                    }

                    // The values follow the column order of createToDoTable.
                    ToDoTable.Rows.Add(0, strToDo, strToDo, read("Alarms"), read("AltChair"), readDateAttribute(p_objToDoDoc, "AppendEndTime"),
                        readDateAttribute(p_objToDoDoc, "AppendStartTime"), strApptUNID, read("BlindCopyTo"), ((object[])p_objToDoDoc.GetItemValue("Body"))[0].ToString(), "",
                        readCategories(p_objToDoDoc, "Categories", true), read("Chair"), read("ClientSupportsAltName"), read("CopyTo"), read("DefaultMailSaveOptions"),
                        read("dispDuplicateEntry"), read("dispReadRepeatDateList"), read("dispRepeatAdjust"), read("dispRepeatDateList"), read("dispRepeatText"),
                        read("dspAlarmDays"), read("dspGroupOwnership"), read("dspGroupOwnership_1"), read("DspHistory"), read("dspOptions"),
                        readDateAttribute(p_objToDoDoc, "DueDate"), read("DueDate1"), readDateAttribute(p_objToDoDoc, "DueDateTime"), read("Encrypt"),
                        readDateAttribute(p_objToDoDoc, "EndDate"), read("EnterBlindCopyTo"), read("EnterCopyTo"), read("EnterSendTo"), read("ExcludeFromView"),
                        read("Form"), strFrom, read("Importance"), read("Importance_1"), read("InetBlindCopyTo"), read("InetCopyTo"), read("InetSendTo"),
                        read("LanguagePreference"), read("MailOptions"), read("NamePreference"), read("SendTo"), Double.MinValue, read("Sign"),
                        read("SMTPKeepNotesItems"), readDateAttribute(p_objToDoDoc, "StartDate"), read("StartDate1"), dtStart, strSubject, read("TaskType"),
                        Double.MinValue, "False", strAttachment, read("DisplayStatus"), readDateAttribute(p_objToDoDoc, "COMPLETEDDATETIME"),
                        Convert.ToInt32(((object[])p_objToDoDoc.GetItemValue("DueState"))[0]));

                    DataRow drToDo = ToDoTable.Rows[0];
                    // A task already listed by its ApptUNID is not created twice.
                    if (!m_objListOfToDoUNID.Contains(strApptUNID))
                    {
                        createTaskItem(drToDo);
                        // An empty ApptUNID is never recorded, so tasks without one are never
                        // treated as duplicates and each of them is created.
                        if (strApptUNID != "")
                            m_objListOfToDoUNID.Add(strApptUNID);
                    }
                    // The staged row is removed whether the task was created or skipped as a
                    // duplicate.
                    ToDoTable.Rows.Remove(drToDo);
                }
            }
            catch (Exception ex)
            {
                // The failure goes to the migration log with the subject, sender and start date
                // read so far and the note id.
                updateMigrationLogFile(m_strNsfFolderPath, strSubject, strFrom, dtStart.ToString(), "addToDoTableData() : " + ex.Message, p_objToDoDoc.NoteID.ToString());
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> addToDoTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                if (p_objToDoDoc != null)
                {
                    // Released in every outcome, so the caller must not use the document after
                    // this call.
                    Marshal.ReleaseComObject(p_objToDoDoc);
                }
                p_objToDoDoc = null;
            }
        }

        /// <summary>
        /// Reads one journal document and creates its journal item
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addJournalTableData(NotesDocument p_objJournalDoc)
        {
            string strSubject = null;
            DateTime dtDiaryDate = DateTime.MinValue;
            try
            {
                // There is no Form check, so every document passed in is exported as a journal
                // item.
                strSubject = readCalendarAttribute(p_objJournalDoc, "Subject");
                dtDiaryDate = readDateAttribute(p_objJournalDoc, "DiaryDate");
                // readDateAttribute has no catch, so a failing TimeCreated or DiaryDate read ends
                // in the catch and no journal item is created.
                createJournalItem(strSubject, readCalendarAttribute(p_objJournalDoc, "Body"), readDateAttribute(p_objJournalDoc, "TimeCreated"),
                    dtDiaryDate, readCategories(p_objJournalDoc, "Categories", false));
            }
            catch (Exception ex)
            {
                // No note id is written for journal failures; the last column is "".
                updateMigrationLogFile(m_strNsfFolderPath, strSubject, "", dtDiaryDate.ToString(), "addJournalTableData() : " + ex.Message, "");
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> addJournalTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                if (p_objJournalDoc != null)
                {
                    // Released in every outcome, so the caller must not use the document after
                    // this call.
                    Marshal.ReleaseComObject(p_objJournalDoc);
                }
                p_objJournalDoc = null;
            }
        }

        /// <summary>
        /// Reads one "Schedule" document of the Calendar view and creates its appointment
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addScheduleCalenderData(NotesDocument p_objCalendarDoc)
        {
            string strSubject = null;
            DateTime dtMeetingStart = DateTime.MinValue;
            try
            {
                // Documents of any other form are skipped without logging and are still released
                // below.
                if (readCalendarAttribute(p_objCalendarDoc, "Form") == "Schedule")
                {
                    strSubject = readCalendarAttribute(p_objCalendarDoc, "Subject");
                    DateTime dtStartDateTime = readDateAttribute(p_objCalendarDoc, "STARTDATETIME");
                    DateTime dtEndDateTime = readDateAttribute(p_objCalendarDoc, "EndDateTime");
                    DateTime dtStartTime = readDateAttribute(p_objCalendarDoc, "StartTime");
                    DateTime dtEndTime = readDateAttribute(p_objCalendarDoc, "EndTime");
                    // A date-time at midnight takes its time of day from StartTime/EndTime.
                    dtMeetingStart = dtStartDateTime.TimeOfDay == TimeSpan.Zero ? dtStartDateTime.Date + dtStartTime.TimeOfDay : dtStartDateTime;
                    // For example an EndDateTime at midnight with an EndTime of 17:00 gives that
                    // day at 17:00; when EndTime is absent it is DateTime.MinValue, whose time of
                    // day is zero, so the midnight value stays.
                    DateTime dtMeetingEnd = dtEndDateTime.TimeOfDay == TimeSpan.Zero ? dtEndDateTime.Date + dtEndTime.TimeOfDay : dtEndDateTime;
                    // Appointment type 2 is an all day event.
                    string strAppointmentType = readCalendarAttribute(p_objCalendarDoc, "AppointmentType") == "2" ? "AllDayEvent" : null;
                    // Encrypted entries are not exported; they are only counted in
                    // m_iEncryptedCalendar.
                    if (!p_objCalendarDoc.IsEncrypted)
                    {
                        // StartTime and EndTime are passed twice: as text, which is null when the
                        // item is absent, and as the DateTime values themselves.
                        createScheduleItem(readCalendarAttribute(p_objCalendarDoc, "Body"), strSubject, readCategories(p_objCalendarDoc, "Category", false),
                            dtMeetingStart, dtMeetingEnd, readDateAttribute(p_objCalendarDoc, "StartDate"), readDateAttribute(p_objCalendarDoc, "EndDate"),
                            dtStartTime == DateTime.MinValue ? null : dtStartTime.ToString(), dtEndTime == DateTime.MinValue ? null : dtEndTime.ToString(),
                            strAppointmentType, readCalendarAttribute(p_objCalendarDoc, "Location"), dtStartTime, dtEndTime);
                    }
                    else
                    {
                        // This counter only goes up and is never reset in this method.
                        m_iEncryptedCalendar++;
                    }
                }
            }
            catch (Exception ex)
            {
                updateMigrationLogFile(m_strNsfFolderPath, strSubject, "", dtMeetingStart.ToString(), "addScheduleCalenderData() : " + ex.Message, p_objCalendarDoc.NoteID.ToString());
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> addScheduleCalenderData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                if (p_objCalendarDoc != null)
                {
                    Marshal.ReleaseComObject(p_objCalendarDoc);
                }
                p_objCalendarDoc = null;
            }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// First value of an item as text; "" when the item cannot be read
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string readCalendarAttribute(NotesDocument p_objDoc, string p_strKey)
        {
            // Returns null, not "", when the first value is not a string (a date or a number, for
            // instance); "" is returned only when reading the item throws, after the key has been
            // logged.
            try
            {
                return ((object[])p_objDoc.GetItemValue(p_strKey))[0] as string;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> readCalendarAttribute() :: " + ex.Message);
                m_objLogFile.Error("Property Name :: " + p_strKey);
                return "";
            }
        }

        /// <summary>
        /// First value of a date item; DateTime.MinValue when it is empty or not a date
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DateTime readDateAttribute(NotesDocument p_objDoc, string p_strKey)
        {
            // There is no catch, so any exception reaches the caller's catch. A first value of any
            // type other than DateTime gives DateTime.MinValue.
            object objValue = ((object[])p_objDoc.GetItemValue(p_strKey))[0];
            return objValue is DateTime ? (DateTime)objValue : DateTime.MinValue;
        }

        /// <summary>
        /// Values of a category item joined with ','; task codes (H, V, P, C, PC, T) are spelt out
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string readCategories(NotesDocument p_objDoc, string p_strKey, bool p_bTaskCodes)
        {
            // Values that are not strings or are empty are skipped. With p_bTaskCodes the codes
            // are matched exactly and case sensitively, so {"H", "Work", "PC"} gives
            // "Holiday,Work,Phone Calls" while "h" stays "h".
            string strCategories = "";
            foreach (object objValue in (object[])p_objDoc.GetItemValue(p_strKey))
            {
                string strValue = objValue as string;
                if (string.IsNullOrEmpty(strValue)) continue;
                if (p_bTaskCodes)
                {
                    switch (strValue)
                    {
                        case "H": strValue = "Holiday"; break;
                        case "V": strValue = "Vacation"; break;
                        case "P": strValue = "Projects"; break;
                        case "C": strValue = "Clients"; break;
                        case "PC": strValue = "Phone Calls"; break;
                        case "T": strValue = "Travel"; break;
                    }
                }
                // The comma is written only between values, so one value gives no separator and no
                // values give "".
                strCategories += (strCategories == "" ? "" : ",") + strValue;
            }
            return strCategories;
        }

        /// <summary>
        /// Writes a Notes document link file (.ndl) for a doclink of a mail
        /// </summary>
        /// <param name="p_strServer">Server hint, or "Local"</param>
        /// <param name="p_strReplicaId">Replica ID of the database</param>
        /// <param name="p_strViewId">Universal ID of the view</param>
        /// <param name="p_strDocId">Universal ID of the document</param>
        /// <param name="p_strComment">Link comment</param>
        /// <param name="p_strNDLPath">Path of the written file, null on failure</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createNDLFile(string p_strServer, string p_strReplicaId, string p_strViewId, string p_strDocId, string p_strComment, out string p_strNDLPath)
        {
            // p_strNDLPath stays null when writeNDLFile throws; the error is only logged. The
            // folder is the m_strAttachmentPath field, not a parameter.
            p_strNDLPath = null;
            try
            {
                p_strNDLPath = writeNDLFile(m_strAttachmentPath, p_strServer, p_strReplicaId, p_strViewId, p_strDocId, p_strComment);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createNDLFile() :: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the .ndl file under p_strFolder, named after the comment, and returns its path
        /// </summary>
        internal static string writeNDLFile(string p_strFolder, string p_strServer, string p_strReplicaId, string p_strViewId, string p_strDocId, string p_strComment)
        {
            // Notes writes the 16 hex digits of an ID as two halves "XXXXXXXX:XXXXXXXX";
            // a universal ID is "OF" + first half + "-ON" + second half.
            Func<string, string> half = p_strId => p_strId.Length == 16 ? p_strId.Substring(0, 8) + ":" + p_strId.Substring(8) : p_strId;
            // A 32-digit id AAAAAAAABBBBBBBBCCCCCCCCDDDDDDDD becomes
            // "OFAAAAAAAA:BBBBBBBB-ONCCCCCCCC:DDDDDDDD"; ids of any other length pass through
            // unchanged.
            Func<string, string> unid = p_strId => p_strId.Length == 32 ? "OF" + half(p_strId.Substring(0, 16)) + "-ON" + half(p_strId.Substring(16)) : p_strId;
            // The file name comes from the comment, or from the document id when the comment is
            // empty; every character not allowed in a file name becomes '_', so "Q1/plan?" gives
            // "Q1_plan_".
            string strName = string.IsNullOrEmpty(p_strComment) ? p_strDocId : p_strComment;
            foreach (char chInvalid in Path.GetInvalidFileNameChars())
            {
                strName = strName.Replace(chInvalid, '_');
            }
            // CreateDirectory does nothing when the folder already exists, so this is safe to call
            // for every link.
            Directory.CreateDirectory(p_strFolder);
            string strPath = Path.Combine(p_strFolder, strName + ".ndl");
            // An existing file is never overwritten: with "Plan.ndl" present the next file is
            // "Plan_1.ndl", then "Plan_2.ndl", and so on.
            for (int iCount = 1; File.Exists(strPath); iCount++)
            {
                strPath = Path.Combine(p_strFolder, strName + "_" + iCount + ".ndl");
            }
            // The replica id is written only in split form, while view and note use the universal
            // id form; the HINT line is omitted for "Local", and the comment is written into REM
            // as it stands.
            File.WriteAllText(strPath, "<NDL>\r\n<REPLICA " + half(p_strReplicaId) + ">\r\n<VIEW " + unid(p_strViewId) + ">\r\n<NOTE " + unid(p_strDocId) + ">\r\n"
                + (p_strServer == "Local" ? "" : "<HINT>" + p_strServer + "</HINT>\r\n") + "<REM>" + p_strComment + "</REM>\r\n</NDL>\r\n");
            return strPath;
        }
        #endregion
    }
}

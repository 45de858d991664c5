/*
 * Turns mail, task and calendar data read from a Notes database into items of a Redemption PST
 * store. Every item is added to the shared m_objDestFolder, so createTaskTypeFolders or
 * createCalenderTypeFolders (or other code that sets that field) must run before the matching
 * create call. createMailItem either imports an EML file made by the Notes reader or fills the
 * body and attachments from its arguments. If saving the mail fails, it writes a .msg file
 * instead, and importMSGFiles later loads .msg files back into the folder. createScheduleItem
 * skips an appointment when one with the same subject and times already exists, matching times
 * with strings from ANSIDateFormat. Each create method releases its COM objects in a finally block
 * and bumps its counters after it saves.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Data.OleDb;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using log4net;
using log4net.Appender;
using System.Windows.Forms;
using Redemption;

namespace PrinoVex.MailMigration
{
    internal partial class NsfToPstConversion
    {
        //[Mail]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMailItem(string Received, DateTime DeliveredDate, string form, string From, string SendTo, string CopyTo, string BlindCopyTo, string Subject, string Body, string bodyFormat, bool IsDeleted, ArrayList f_arrLstOfAttachments, string Empty, int DeliveryPriority, int FlagStatus, bool ReturnReceiptStatus, DateTime PostedDate, DateTime FollowUpDate, DateTime FollowUpTime, DateTime ForwardedDate, DateTime OriginalModTime, DateTime SentToRepositoryDate, DateTime RevisionsDate, DateTime DisplayDate, DateTime DocCreatedDate, string ConfidentialString, ArrayList f_arrLstOfInlineImages, PrinoVexInternalLib.LotusNotesReader notesReader)
        {
            // Declared null outside the try so the finally block releases only the COM objects
            // that were actually obtained.
            Redemption.RDOMail objMail = null;
            Redemption.RDOItems objItems = null;
            Redemption.RDOAttachments objAttachments = null;

            try
            {
                // Relies on m_objDestFolder already pointing at the target folder. If it is null,
                // the outer catch logs the failure and no item is made.
                objItems = m_objDestFolder.Items;
                // The new item takes the folder's default item type and is cast to RDOMail. If
                // that cast fails, the outer catch logs it and the mail is skipped.
                objMail = (RDOMail)objItems.Add(m_objDestFolder.DefaultItemType);
                // Marked as sent before any content is set. The flag is set again after body and
                // attachments on the path that does not import an EML file.
                objMail.Sent = true;

                // Two content paths: with m_inlineImages the content comes from the EML file the
                // reader produced, otherwise the body and attachments are set from the arguments
                // further down.
                if (m_inlineImages)
                {
                    if (notesReader != null)
                    {
                        if (!string.IsNullOrEmpty(notesReader.EmlPath))
                        {
                            // Importing the EML file fills the item's content. The 1024 flag is
                            // passed through unchanged, and a null or empty path skips the import.
                            objMail.Import(notesReader.EmlPath, 1024);
                        }
                        int mailRead = notesReader.isMailRead;
                        int sensitivity = notesReader.MailSensitivity;
                        // Only the value 1 marks the mail as read; any other value, including 0 or
                        // a negative, leaves it unread.
                        if (mailRead == 1)
                        {
                            objMail.UnRead = false;
                        }
                        else
                        {
                            objMail.UnRead = true;
                        }
                        // Saved right after the import so the content is kept before the EML file
                        // is deleted.
                        objMail.Save();
                        try
                        {
                            // A failed delete is ignored so a leftover temporary file cannot abort
                            // the mail.
                            File.Delete(notesReader.EmlPath);
                        }
                        catch
                        {
                        }

                        // Errors gathered by the reader are only logged; the mail is still
                        // finished and saved.
                        if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                            m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);
                    }
                }

                // SentOn takes the first date that is not DateTime.MinValue, in this order:
                // Delivered, Posted, OriginalModTime, Forwarded, SentToRepository, Display,
                // DocCreated, Revisions. Example: DeliveredDate is MinValue and both PostedDate
                // and OriginalModTime are set, so PostedDate wins.
                if (DeliveredDate != DateTime.MinValue)
                {
                    objMail.SentOn = DeliveredDate;
                }
                else if (PostedDate != DateTime.MinValue)
                {
                    objMail.SentOn = PostedDate;
                }
                else if (OriginalModTime != DateTime.MinValue)
                {
                    objMail.SentOn = OriginalModTime;
                }
                else if (ForwardedDate != DateTime.MinValue)
                {
                    objMail.SentOn = ForwardedDate;
                }
                else if (SentToRepositoryDate != DateTime.MinValue)
                {
                    objMail.SentOn = SentToRepositoryDate;
                }
                else if (DisplayDate != DateTime.MinValue)
                {
                    objMail.SentOn = DisplayDate;
                }
                else if (DocCreatedDate != DateTime.MinValue)
                {
                    objMail.SentOn = DocCreatedDate;
                }
                else if (RevisionsDate != DateTime.MinValue)
                {
                    objMail.SentOn = RevisionsDate;
                }
                else
                {
                    // Reached only when every candidate date is MinValue, so SentOn is set to
                    // DateTime.MinValue.
                    objMail.SentOn = DeliveredDate;
                }

                // The received time copies the chosen sent time, so both show the same moment.
                objMail.ReceivedTime = objMail.SentOn;
                objMail.ReceivedByName = Received;
                objMail.SenderEmailAddress = From;
                objMail.To = SendTo;
                objMail.CC = CopyTo;
                objMail.BCC = BlindCopyTo;
                objMail.Subject = Subject;

                objMail.DeleteAfterSubmit = IsDeleted;
                // Only a positive FlagStatus flags the mail. The flag state is set to 2 whatever
                // the value; any positive value other than 1, 2 or 3 keeps the default icon.
                if (FlagStatus > 0)
                {
                    objMail.FlagStatus = 2;
                    switch (FlagStatus)
                    {
                        case 1: //Today
                            objMail.FlagIcon = 6;
                            break;
                        case 2: //This Week
                            objMail.FlagIcon = 3;
                            break;
                        case 3: //Completed
                            objMail.FlagIcon = 5;
                            break;

                    }
                    // new DateTime() equals DateTime.MinValue, so dueOn counts as unset unless a
                    // follow-up date is known.
                    DateTime dueOn = new DateTime();
                    if (FollowUpDate != DateTime.MinValue && FollowUpTime != DateTime.MinValue)
                    {
                        // Joins the calendar day of FollowUpDate with the time of day of
                        // FollowUpTime. Example: a date at 00:00 plus a time value at 14:30:00
                        // gives that day at 14:30:00. A time with no date is ignored.
                        dueOn = new DateTime(FollowUpDate.Year, FollowUpDate.Month, FollowUpDate.Day, FollowUpTime.Hour, FollowUpTime.Minute, FollowUpTime.Second);
                    }
                    else if (FollowUpDate != DateTime.MinValue)
                    {
                        dueOn = new DateTime(FollowUpDate.Year, FollowUpDate.Month, FollowUpDate.Day);
                    }

                    if (dueOn != DateTime.MinValue)
                    {
                        objMail.FlagDueBy = dueOn;
                    }
                }

                // DeliveryPriority is passed through unchanged as the importance value.
                objMail.Importance = DeliveryPriority;
                objMail.ReadReceiptRequested = ReturnReceiptStatus;
                objMail.SenderName = From;
                // The whole To string is added as a single recipient entry.
                objMail.Recipients.Add(objMail.To);
                objMail.SentOnBehalfOfName = From;

                // One flag drives both the read receipt and the delivery report request.
                objMail.OriginatorDeliveryReportRequested = ReturnReceiptStatus;

                if (!m_inlineImages)
                {
                    //Setting the Mail Body.
                    switch (bodyFormat)
                    {
                        case "RICHTEXT":
                            // A RICHTEXT body is stored as HTML. Each inline image file is then
                            // attached, and property 0x3712001F is set to its bare file name from
                            // Path.GetFileName.
                            objMail.HTMLBody = Body;
                            for (int count = 0; count < f_arrLstOfInlineImages.Count; count++)
                            {
                                string strAttachmentName = Path.GetFileName(f_arrLstOfInlineImages[count].ToString());
                                RDOAttachment attach = objMail.Attachments.Add(f_arrLstOfInlineImages[count].ToString(), 1, 1, "");
                                attach.Fields[0x3712001F] = strAttachmentName;
                            }
                            break;
                        case "HTML":
                            // HTML bodies are assigned to HTMLBody after BodyFormat has been set to 2.
                            objMail.DownloadPictures = true;
                            // HTMLBody is assigned only after BodyFormat, as the existing comment
                            // requires.
                            objMail.BodyFormat = 2;
                            objMail.HTMLBody = Body;
                            break;
                        case "PLAINTEXT":
                            // Plain text cannot hold inline images, so each image path is added to
                            // the attachment list (which is created if null). The loop below then
                            // attaches them as ordinary files.
                            objMail.Body = Body;
                            if (f_arrLstOfInlineImages != null)
                            {
                                for (int count = 0; count < f_arrLstOfInlineImages.Count; count++)
                                {
                                    if (f_arrLstOfAttachments == null)
                                        f_arrLstOfAttachments = new ArrayList();
                                    f_arrLstOfAttachments.Add(f_arrLstOfInlineImages[count].ToString());
                                }
                                try
                                {
                                    if (m_inlineImages)
                                        updateMigrationLogFile(m_strNsfFolderPath, Subject, From, DeliveredDate.ToString(), "createMailItem()[Plain Text] : Converting HTML Failed", "");
                                }
                                catch
                                {

                                }
                            }
                            break;
                    }

                    //Setting the Attachments
                    if (f_arrLstOfAttachments != null)
                    {
                        objAttachments = objMail.Attachments;
                        for (int Count = 0; Count < f_arrLstOfAttachments.Count; Count++)
                        {
                            try
                            {
                                objAttachments.Add(f_arrLstOfAttachments[Count].ToString(), 1, Count + 1, "");
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.Error(" createMailItem()[objAttachments.Add(Attachment Path)] :: " + exp.Message);
                                m_objLogFile.Error(" Folder Name     :: " + m_objDestFolder.Name.ToString());
                                m_objLogFile.Error(" Subject Name    :: " + Subject.ToString());
                                m_objLogFile.Error(" Attachment Name :: " + f_arrLstOfAttachments[Count].ToString());
                            }

                        }
                    }

                    objMail.Sent = true;
                }

                // Only three exact spellings set sensitivity 2. "Confidential" matches in any
                // case, so "CONFIDENTIAL" counts, but the other two are case-sensitive, so
                // "VERTRAULICH" does not.
                if (!ConfidentialString.Equals(System.DBNull.Value) && ConfidentialString != "")
                {
                    if (ConfidentialString.Equals("Confidential", StringComparison.OrdinalIgnoreCase) || ConfidentialString == "Vertraulich" || ConfidentialString == "Konfidentiellt")
                    {
                        objMail.Sensitivity = 2;
                    }
                }

                //Adding the mail.
                try
                {
                    // If the store rejects the save, the mail is kept as a .msg file on disk
                    // instead of being lost.
                    objMail.Save();
                }
                catch (Exception expMsg)
                {
                    m_objLogFile.Error("unable to save the mail in PST-Destination Folder.So vaing as [.MSG] File.");
                    updateMigrationLogFile(m_strNsfFolderPath, Subject, From, DeliveredDate.ToString(), "createMailItem()[SaveAsMSG] : " + expMsg.Message, "");
                    //Saving the Mail as .msg File
                    try
                    {
                        try
                        {
                            FileInfo objFile = new FileInfo(m_CurrentPstName);
                            // Logs the PST size in whole megabytes using integer division:
                            // 3,500,000 bytes / 1024 / 1024 gives 3. Any error, such as a missing
                            // file, is ignored.
                            m_objLogFile.Debug("Size of " + Path.GetFileName(m_CurrentPstName) + "is " + objFile.Length / 1024 / 1024 + " MB.");
                        }
                        catch
                        {
                        }

                        // The folder is the destination path plus the NSF name plus "_Mails",
                        // created on first use.
                        string strDestPath = Path.Combine(this.m_strDestFoldPath, m_strNSFName + "_Mails");
                        if (!Directory.Exists(strDestPath))
                        {
                            Directory.CreateDirectory(strDestPath);
                        }

                        // The file is named after the destination folder and the running mail
                        // counter. Example: folder Inbox with m_iMailCnt 42 gives Inbox_42.msg.
                        // The counter grows with each mail, so names do not repeat within one
                        // folder.
                        objMail.SaveAs(Path.Combine(strDestPath, m_objDestFolder.Name + "_" + m_iMailCnt.ToString() + ".msg"), rdoSaveAsType.olMSG);
                        m_objLogFile.Error("Saved the mail as MSG in the Destination Folder.");
                    }
                    catch (Exception expOther)
                    {
                        m_objLogFile.Error("createMailItem()[objMail.SaveAs(MSG File)] :: " + expOther.Message);
                        m_objLogFile.Error("Stack Strace : " + expOther.StackTrace);
                    }
                }

                // The counters also advance when the mail went to a .msg file, or when that
                // fallback failed too. They are skipped only when an exception reaches the outer
                // catch.
                m_iMailCnt++;           //Method 1
                m_iPstMailCnt++;        // ExportPST

            }
            catch (Exception exp)
            {
                // Logs to the migration log and the logger without rethrowing, so the caller can
                // go on to the next mail.
                updateMigrationLogFile(m_strNsfFolderPath, Subject, From, DeliveredDate.ToString(), "createMailItem() : " + exp.Message, "");

                m_objLogFile.Error("-------------------- " + m_strNSFName + "----------------------");
                m_objLogFile.Error("NsfToPstConversion class -> createMailItem() : " + exp.Message);
                m_objLogFile.Error("Stack Strace : " + exp.StackTrace);
                m_objLogFile.Error("");
                m_objLogFile.Error("Folder Name   :: " + (m_objDestFolder != null ? m_objDestFolder.Name : ""));
                m_objLogFile.Error(" Subject Name :: " + Subject.ToString());
            }
            finally
            {
                // COM references are released in the reverse order they were taken: attachments,
                // then the mail, then the items collection.
                if (objAttachments != null)
                {
                    Marshal.ReleaseComObject(objAttachments);
                }
                objAttachments = null;

                if (objMail != null)
                {
                    Marshal.ReleaseComObject(objMail);
                }
                objMail = null;

                if (objItems != null)
                {
                    Marshal.ReleaseComObject(objItems);
                }
                objItems = null;

            }
        }

        /// <summary>
        /// Imports every .msg file in the application startup folder's "&lt;NSF name&gt;_Mails"
        /// directory into m_objDestFolder, then deletes that directory recursively. If the
        /// directory is missing, GetFiles throws and the error is only logged. The inner try has no
        /// catch, so one failing file ends the loop and the directory is not deleted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void importMSGFiles()
        {
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(Application.StartupPath, m_strNSFName + "_Mails"));
                FileInfo[] msgFiles = dirInfo.GetFiles("*.msg");

                foreach (FileInfo msgFile in msgFiles)
                {
                    RDOMail objMail = null;
                    RDOItems objItems = null;
                    try
                    {
                    objItems = m_objDestFolder.Items;
                    objMail = (RDOMail)objItems.Add(m_objDestFolder.DefaultItemType);
                    // Each file's content goes into a fresh item of the folder's default type. The
                    // format value 3 is passed through unchanged, and the item is saved at once.
                    objMail.Import(msgFile.FullName, 3);
                    objMail.Save();
                    }
                    finally
                    {

                    if (objMail != null)
                    {
                        Marshal.ReleaseComObject(objMail);
                    }
                    objMail = null;

                    if (objItems != null)
                    {
                        Marshal.ReleaseComObject(objItems);
                    }
                    objItems = null;
                    }
                }
                msgFiles = null;
                dirInfo = null;

                // Reached only after every file was imported, so removing the directory does not
                // drop any unimported message.
                Directory.Delete(Path.Combine(Application.StartupPath, m_strNSFName + "_Mails"), true);
            }
            catch (Exception exp)
            {
                m_objLogFile.Error("NsfToPstConversion class -> importMSGFiles() : " + exp.Message);
                m_objLogFile.Error("Stack Strace : " + exp.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createTaskTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                string strFolderName = p_strFolderName;
                if (strFolderName == "ToDo")
                {
                    strFolderName = "Tasks";
                }
                m_objDestFolder = this.createFolders(m_objDestPstStore.IPMRootFolder, strFolderName, (int)rdoDefaultFolders.olFolderTasks);
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objDestPstStore.IPMRootFolder.Folders.Add(strFolderName, (int)rdoDefaultFolders.olFolderTasks);
                    }
                    else if (p_iParentId > 0)
                    {
                        string strPath = null;
                        m_objParentFolder = null;
                        strPath = p_strFolderPath;
                        if (strPath.Contains("Trash"))
                        {
                            // Replace changes every occurrence, including inside longer names.
                            // Example: "MyTrashBin" becomes "MyDeleted ItemsBin".
                            strPath = strPath.Replace("Trash", "Deleted Items");
                        }

                        m_objDestFolder = this.createFolders(m_objDestPstStore.IPMRootFolder, strPath, (int)rdoDefaultFolders.olFolderTasks);
                    }
                }
            }
            catch (System.Exception exp)
            {
                // Failures are only logged, so m_objDestFolder may stay null and the task calls
                // that follow fail in their own catch.
                m_objLogFile.Error("NsfToPstConversion class -> createTaskTypeFolders() :  On " + exp.StackTrace + exp.Message);
            }
        }

        /// <summary>
        /// Reads a task from named DataRow columns. The date and DueState columns are cast
        /// directly, so a DBNull value throws and the task is logged and skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createTaskItem(DataRow p_objDataRow)
        {
            Redemption.RDOTaskItem objTask = null;
            Redemption.RDOItems objItems = null;

            // A date equal to DateTime.MinValue or to this fixed value is treated as absent and
            // left unset on the task.
            DateTime dtDefValue = new DateTime(1999, 11, 30, 0, 0, 0);

            try
            {
                objItems = m_objDestFolder.Items;
                objTask = (Redemption.RDOTaskItem)objItems.Add(m_objDestFolder.DefaultItemType);
                objTask.Subject = p_objDataRow["Subject"].ToString();
                objTask.Body = p_objDataRow["Body"].ToString();
                objTask.Categories = p_objDataRow["Categories"].ToString();
                if ((DateTime)p_objDataRow["StartDate"] != DateTime.MinValue && (DateTime)p_objDataRow["StartDate"] != dtDefValue)
                    objTask.StartDate = (DateTime)p_objDataRow["StartDate"];
                // EndDate is first used as the completion date. COMPLETEDDATETIME further down
                // overwrites it when that column holds a real date.
                if ((DateTime)p_objDataRow["EndDate"] != DateTime.MinValue && (DateTime)p_objDataRow["EndDate"] != dtDefValue)
                    objTask.DateCompleted = (DateTime)p_objDataRow["EndDate"];
                // DueDate is preferred; DueDateTime is used only when DueDate is absent.
                if ((DateTime)p_objDataRow["DueDate"] != DateTime.MinValue && (DateTime)p_objDataRow["DueDate"] != dtDefValue)
                {
                    objTask.DueDate = (DateTime)p_objDataRow["DueDate"];
                }
                else if ((DateTime)p_objDataRow["DueDateTime"] != DateTime.MinValue && (DateTime)p_objDataRow["DueDateTime"] != dtDefValue)
                {
                    objTask.DueDate = (DateTime)p_objDataRow["DueDateTime"];
                }

                if ((DateTime)p_objDataRow["COMPLETEDDATETIME"] != DateTime.MinValue && (DateTime)p_objDataRow["COMPLETEDDATETIME"] != dtDefValue)
                {
                    objTask.DateCompleted = (DateTime)p_objDataRow["COMPLETEDDATETIME"];
                }

                // DueState 9 means complete and 2 means not started; 0, 1 and every other value
                // mean in progress.
                switch ((int)p_objDataRow["DueState"])
                {
                    case 0:
                        objTask.Status = rdoTaskStatus.olTaskInProgress;
                        break;
                    case 1:
                        objTask.Status = rdoTaskStatus.olTaskInProgress;
                        break;
                    case 9:
                        objTask.Status = rdoTaskStatus.olTaskComplete;
                        break;
                    case 2:
                        objTask.Status = rdoTaskStatus.olTaskNotStarted;
                        break;
                    default:
                        objTask.Status = rdoTaskStatus.olTaskInProgress;
                        break;
                }

                objTask.To = p_objDataRow["SendTo"].ToString();
                objTask.CC = p_objDataRow["CopyTo"].ToString();
                objTask.BCC = p_objDataRow["BlindCopyTo"].ToString();
                objTask.SenderName = p_objDataRow["From"].ToString();
                // The source order is reversed: "1" becomes 2, "2" becomes 1 and "3" becomes 0.
                // Any other text leaves the default importance.
                switch (p_objDataRow["Importance"].ToString())
                {
                    case "1":
                        objTask.Importance = 2;
                        break;
                    case "2":
                        objTask.Importance = 1;
                        break;
                    case "3":
                        objTask.Importance = 0;
                        break;
                }

                if (p_objDataRow["Attachments"].ToString() != "")
                {

                    // The attachment string is split into file paths by getAttachmentPaths, and
                    // each is added at position Count + 1. Unlike mail, one failing attachment
                    // sends the whole task to the catch, so it is not saved.
                    string[] strAttachment = getAttachmentPaths(p_objDataRow["Attachments"].ToString());
                    for (int Count = 0; Count < strAttachment.Length; Count++)
                    {
                        objTask.Attachments.Add(strAttachment[Count], 1, Count + 1, "");
                    }
                }

                objTask.Save();
                // The counters advance only after a successful save.
                m_iTasksCnt++;          // MAIN function of Method 1
                m_iPstToDoCount++;
            }
            catch (Exception exp)
            {
                updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["Subject"].ToString(), p_objDataRow["From"].ToString(), p_objDataRow["STARTDATETIME"].ToString(), "createTaskItem() : " + exp.Message, "");
                m_objLogFile.Error("NsfToPstConversion class -> createTaskItem() : " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);

            }

            finally
            {
                if (objTask != null)
                {
                    Marshal.ReleaseComObject(objTask);
                }
                objTask = null;

                if (objItems != null)
                {
                    Marshal.ReleaseComObject(objItems);
                }
                objItems = null;
            }
        }

        /// <summary>
        /// Sets m_objDestFolder for the calendar items that follow, using the same steps as
        /// createTaskTypeFolders but without renaming the folder or replacing "Trash".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCalenderTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                string RootPath = p_strFolderName;
                m_objDestFolder = this.createFolders(m_objDestPstStore.IPMRootFolder, RootPath, (int)rdoDefaultFolders.olFolderCalendar);
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objDestPstStore.IPMRootFolder.Folders.Add(RootPath, (int)rdoDefaultFolders.olFolderCalendar);

                    }
                    else if (p_iParentId > 0)
                    {
                        string strPath = null;
                        m_objParentFolder = null;

                        strPath = p_strFolderPath;
                        m_objDestFolder = this.createFolders(m_objDestPstStore.IPMRootFolder, strPath, (int)rdoDefaultFolders.olFolderCalendar);
                    }
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createCalenderTypeFolders() :  On " + exp.StackTrace + exp.Message);
            }
        }

        /// <summary>
        /// Adds an appointment to m_objDestFolder unless one with the same subject and times
        /// already exists. A null start or end time string marks an all-day event whose end moves
        /// one day later. An end time earlier than the start is rebuilt on the start's date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createScheduleItem(string p_strBody, string p_strSubject, string p_strCategory, DateTime p_StartDateTime, DateTime p_EndDateTime,
                                        DateTime p_StartDate, DateTime p_EndDate, string p_StartTime, string p_EndTime, string p_AppointmentType, string p_Location, DateTime dtTimeStart, DateTime dtTimeEnd)
        {
            Redemption.RDOAppointmentItem objAppointment = null;
            Redemption.RDOAppointmentItem existingCal = null;
            Redemption.RDOItems objItems = null;
            // bUnc stays false, so ANSIDateFormat always returns both date and time for the Find
            // filter.
            bool bUnc = false;
            try
            {
                objItems = m_objDestFolder.Items;
                if (p_StartTime == null || p_EndTime == null)
                {
                    if (p_EndDateTime != DateTime.MinValue)
                    {
                        // All-day events get an end one day later. Example: an end at midnight of
                        // day D becomes midnight of day D+1.
                        p_EndDateTime = p_EndDateTime.AddDays(1);
                    }
                }

                if (p_strSubject != null && p_strSubject != "")
                {
                    // Apostrophes are removed because the subject is quoted inside the Find
                    // filter. The saved subject loses them too: "Team's review" becomes "Teams
                    // review".
                    p_strSubject = p_strSubject.Replace("'", "");
                }

                string strStartTime = ANSIDateFormat(p_StartDateTime.Year, p_StartDateTime.Month, p_StartDateTime.Day, p_StartDateTime.Hour, p_StartDateTime.Minute, p_StartDateTime.Second, bUnc);
                string strEndTime = ANSIDateFormat(p_EndDateTime.Year, p_EndDateTime.Month, p_EndDateTime.Day, p_EndDateTime.Hour, p_EndDateTime.Minute, p_EndDateTime.Second, bUnc);

                // The duplicate check uses whichever of start and end is known. When both are
                // DateTime.MinValue no search runs, existingCal stays null and the item is always
                // created.
                if (p_EndDateTime != DateTime.MinValue && p_StartDateTime != DateTime.MinValue)
                {
                    existingCal = (RDOAppointmentItem)objItems.Find("[Subject] = '" + p_strSubject + "' and [Start] = '" + strStartTime + "' and [End] = '" + strEndTime + "' ");
                }
                else if (p_EndDateTime == DateTime.MinValue && p_StartDateTime != DateTime.MinValue)
                {
                    existingCal = (RDOAppointmentItem)objItems.Find("[Subject] = '" + p_strSubject + "' and [Start] = '" + strStartTime + "'");
                }
                else if (p_StartDateTime == DateTime.MinValue && p_EndDateTime != DateTime.MinValue)
                {
                    existingCal = (RDOAppointmentItem)objItems.Find("[Subject] = '" + p_strSubject + "' and [End] = '" + strEndTime + "'");
                }

                // When a match is found nothing is written and the counters do not change.
                if (existingCal == null)
                {
                    objAppointment = (Redemption.RDOAppointmentItem)objItems.Add(m_objDestFolder.DefaultItemType);
                    objAppointment.Body = p_strBody;
                    objAppointment.Subject = p_strSubject;
                    objAppointment.Categories = p_strCategory;
                    if (p_StartTime == null || p_EndTime == null)
                    {
                        objAppointment.AllDayEvent = true;

                        objAppointment.Start = p_StartDateTime;
                        // End is set only when it is known and not before the start; otherwise it
                        // keeps whatever value the item has by default.
                        if (p_EndDateTime != DateTime.MinValue && p_EndDateTime >= p_StartDateTime)
                        {
                            objAppointment.End = p_EndDateTime;
                        }
                    }
                    else
                    {
                        //For preventing time not matched appointment not converted error
                        if (p_AppointmentType == "AllDayEvent")
                        {
                            // AppointmentType "AllDayEvent" forces an all-day item even when times
                            // were given. The end date here was not moved forward by a day.
                            objAppointment.AllDayEvent = true;

                            objAppointment.Start = p_StartDateTime;
                            if (p_EndDateTime != DateTime.MinValue && p_EndDateTime >= p_StartDateTime)
                            {
                                objAppointment.End = p_EndDateTime;
                            }
                        }
                        else
                        {
                            objAppointment.Start = p_StartDateTime;
                            DateTime tempEndDate = DateTime.MinValue;
                            // An end before the start is rebuilt on the start's date using
                            // dtTimeEnd's time of day. Example: start on day D at 09:00 and
                            // dtTimeEnd at 17:00 gives day D at 17:00.
                            if (p_EndDateTime < p_StartDateTime && p_EndTime != null)
                            {
                                tempEndDate = new DateTime(p_StartDateTime.Year, p_StartDateTime.Month, p_StartDateTime.Day, dtTimeEnd.Hour, dtTimeEnd.Minute, dtTimeEnd.Second);
                            }
                            else
                            {
                                tempEndDate = p_EndDateTime;
                            }

                            // If the rebuilt end is still before the start, End is left unset
                            // rather than stored out of order.
                            if (tempEndDate != DateTime.MinValue && tempEndDate >= p_StartDateTime)
                            {
                                objAppointment.End = tempEndDate;
                            }
                        }
                    }

                    objAppointment.Location = p_Location;
                    // Reminders are turned off for every created appointment.
                    objAppointment.ReminderSet = false;
                    objAppointment.Save();

                    // Only newly created appointments are counted; skipped duplicates are not.
                    this.m_iCalenderCnt++;      // MAIN function of Method 1
                    this.m_iPstCalendarCount++;

                }
            }
            catch (System.Exception exp)
            {
                // Logs the failure with subject and start time, then returns so the caller can go
                // on.
                updateMigrationLogFile(m_strNsfFolderPath, p_strSubject, "", p_StartDateTime.ToString(), "createScheduleItem() : " + exp.Message, "");
                m_objLogFile.Error("NsfToPstConversion class -> createScheduleItem() : " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);
                m_objLogFile.Error("Subject Name : " + p_strSubject);

            }
            finally
            {
                if (objAppointment != null)
                {
                    Marshal.ReleaseComObject(objAppointment);
                }
                objAppointment = null;

                // A found duplicate is also a COM reference and is released along with the new
                // item.
                if (existingCal != null)
                {
                    Marshal.ReleaseComObject(existingCal);
                }
                existingCal = null;

                if (objItems != null)
                {
                    Marshal.ReleaseComObject(objItems);
                }
                objItems = null;
            }
        }

        // Convert date to ANSI format
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ANSIDateFormat(int p_iYear, int p_iMonth, int p_iDay, int p_iHr, int p_iMin, int p_iSec, bool OnlyDate)
        {
            // Builds "year-MM-dd HH:mm:ss", or "year-MM-dd" when OnlyDate is true. Month, day,
            // hour, minute and second are padded to two digits and the year is left as given.
            // Example: month 3, day 7, hour 9, minute 4, second 2 give "-03-07 09:04:02" after the
            // year. After an error the empty string is returned.
            int iMonth = 0;
            int iDay = 0;
            int iHr = 0;
            int iMin = 0;
            int iSec = 0;
            string ctrSec = "";
            string ctrDay = "";
            string ctrMonth = "";
            string ctrYear = "";
            string ctrHr = "";
            string ctrMin = "";
            string Retstr = "";

            try
            {
                iMonth = p_iMonth;
                iDay = p_iDay;
                iHr = p_iHr;
                iMin = p_iMin;
                iSec = p_iSec;
                ctrYear = p_iYear.ToString();

                // Values of 10 or more are used as they are; only single digits get the leading
                // zero.
                if (iMonth < 10)
                {
                    ctrMonth = "0" + iMonth.ToString();
                }
                else
                {
                    ctrMonth = iMonth.ToString();
                }

                if (iDay < 10)
                {
                    ctrDay = "0" + iDay.ToString();
                }
                else
                {
                    ctrDay = iDay.ToString();
                }

                if (iHr < 10)
                {
                    ctrHr = "0" + iHr.ToString();
                }
                else
                {
                    ctrHr = iHr.ToString();
                }

                if (iMin < 10)
                {
                    ctrMin = "0" + iMin.ToString();
                }
                else
                {
                    ctrMin = iMin.ToString();
                }

                if (iSec < 10)
                {
                    ctrSec = "0" + iSec.ToString();
                }
                else
                {
                    ctrSec = iSec.ToString();
                }

                StringBuilder PttnDate = new StringBuilder(100);
                // When OnlyDate is true the time parts are computed but not used.
                if (OnlyDate)
                {
                    PttnDate.AppendFormat("{0}-{1}-{2}", ctrYear, ctrMonth, ctrDay);
                }
                else
                {
                    PttnDate.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", ctrYear, ctrMonth, ctrDay, ctrHr, ctrMin, ctrSec);
                }

                Retstr = PttnDate.ToString();
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToPstConversion class -> ANSIDateFormat() : " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);
            }

            return Retstr;
        }
    }
}

/*
 * Prepares Notes mail for migration into a mailbox opened through Redemption. RemoveEncryption
 * opens a Notes database with a password and strips the sealing items from encrypted documents in
 * the Inbox and Sent views. getMailTable walks five Notes system views (Inbox, Sent, Drafts,
 * Trash, JunkMail), points m_objDestFolder at a default or newly created destination folder, and
 * hands each selected document to addMailTableData. Each folder is handled in two passes: the view
 * is walked once to collect the NoteIDs that pass the optional date filter and the demo cap, then
 * each ID is reopened from _serverDatabase and processed. _serverDatabase and m_objExchMailBox are
 * used here but never opened here, so they have to be set up before getMailTable runs. Errors are
 * logged and swallowed at several levels, and addIntoBlankMailTable appends one placeholder row to
 * MailTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Domino;
using Redemption;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using log4net;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        #region RemoveEncryption
        // To Remove If Mail Box have Encrypted Mails
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void RemoveEncryption(string nsfPath, string nsfPassword)
        {
            // Works on its own session and database, the _Encryption fields, which are separate
            // from the _serverDatabase that getMailTable reads. Changes are written back into the
            // database at nsfPath.
            try
            {
                System.Diagnostics.Stopwatch Remove_Encryption_Timer = new System.Diagnostics.Stopwatch();
                Remove_Encryption_Timer.Start();

                // The session is initialized with nsfPassword so the Notes ID can open the
                // encrypted documents. GetDatabase is called with false as its last argument, so
                // no database is created when nsfPath does not exist.
                _EncryptionNotesSession = new Domino.NotesSessionClass();
                _EncryptionNotesSession.Initialize(nsfPassword);
                _EncryptionDatabase = _EncryptionNotesSession.GetDatabase("", nsfPath, false);

                // ($Inbox) and ($Sent) are the hidden Notes system views for received and sent
                // mail, and only these two views are cleaned. Drafts, Trash and JunkMail documents
                // keep their encryption.
                _EInboxView = _EncryptionDatabase.GetView("($Inbox)");

                // Without an inbox view the inbox walk is skipped, so the sent view is still
                // cleared.
                _EDocInbox = null;
                if (_EInboxView != null)
                    _EDocInbox = _EInboxView.GetFirstDocument();

                while (_EDocInbox != null)
                {
                    // Only documents that report IsEncrypted are edited and saved, so plain
                    // documents are not rewritten.
                    if (_EDocInbox.IsEncrypted)
                    {
                        // These four items hold the seal, the sealed data, the secret encryption
                        // keys and the Encrypt flag. Once they are removed, the saved document no
                        // longer carries the items that mark it as encrypted.
                        _EDocInbox.RemoveItem("$Seal");
                        _EDocInbox.RemoveItem("$SealData");
                        _EDocInbox.RemoveItem("SecretEncryptionKeys");
                        _EDocInbox.RemoveItem("Encrypt");
                        // Save(force true, makeResponse false, markRead false) writes the change
                        // even if the document was edited elsewhere in the meantime, and leaves
                        // its read state unchanged.
                        _EDocInbox.Save(true, false, false);
                    }
                    // GetNextDocument uses the current document as its cursor, so the walk only
                    // advances after the current document has been saved.
                    _EDocInbox = _EInboxView.GetNextDocument(_EDocInbox);
                }

                _ESentView = _EncryptionDatabase.GetView("($Sent)");
                // When there is no ($Sent) view the method returns early, but the finally block
                // still releases the database and the session.
                if (_ESentView == null)
                {
                    return;
                }

                _EDocSent = _ESentView.GetFirstDocument();

                while (_EDocSent != null)
                {
                    // Same four-item removal as in the inbox loop, applied to the sent view.
                    if (_EDocSent.IsEncrypted)
                    {
                        _EDocSent.RemoveItem("$Seal");
                        _EDocSent.RemoveItem("$SealData");
                        _EDocSent.RemoveItem("SecretEncryptionKeys");
                        _EDocSent.RemoveItem("Encrypt");
                        _EDocSent.Save(true, false, false);
                    }
                    _EDocSent = _ESentView.GetNextDocument(_EDocSent);
                }
                // The view and document fields are only set to null here. Only the database and
                // the session get an explicit COM release, in finally.
                _EDocSent = null;
                _ESentView = null;
                _EDocInbox = null;
                _EInboxView = null;
                
                Remove_Encryption_Timer.Stop();

            }
            catch (Exception ex)
            {

                // The exception is logged with the file path and is not rethrown, so the caller
                // gets no sign of failure. Documents after the failing one are left as they were.
                m_objLogFile.Error(" NSF Class: RemoveEncryption()  :" + ex.StackTrace.ToString() + "File " + nsfPath);

            }
            finally
            {
                // The database is released before the session it came from, and both fields are
                // nulled. A later call therefore starts from a fresh session.
                if (_EncryptionDatabase != null)
                {
                    Marshal.ReleaseComObject(_EncryptionDatabase);
                }
                _EncryptionDatabase = null;
                if (_EncryptionNotesSession != null)
                {
                    Marshal.ReleaseComObject(_EncryptionNotesSession);
                }
                _EncryptionNotesSession = null;
            }
        }
        #endregion
        #region getMailTable
        /// <summary>
        /// Mail Table Creation for All MailFolders
        /// </summary>
        /// <param name="attachmentPath">Folder in which the attachments are created</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void getMailTable(string attachmentPath)
        {
            // The five folder sections each sit in their own try block, so a failure in one folder
            // is logged under that folder's tag and the next folder still runs. The outer catch
            // mostly sees errors from the final release block.
            try
            {
                // iParentID stays 0 for the whole method. It is passed unchanged to every
                // createMailTypeFolders and addMailTableData call.
                int iParentID = 0;

                // objOldMessage holds the previous document so it can be released after
                // GetNextDocument has used it as the cursor.
                Domino.NotesDocument objOldMessage = null;

                string strFolderName = null;
                string strFolderPath = null;

                // iMailCount counts every ID tried in the second pass of every folder, including
                // IDs that no longer resolve to a document.
                int iMailCount = 0;
                int iFolderCount = 0;
                int iCount = 0;

                // arrList holds NoteID strings, not documents. It is rebuilt for each folder, so
                // no COM document object outlives the view walk.
                ArrayList arrList = null;

                // dtMailCreation is only assigned inside the date-filter branch. It is reset to
                // MinValue for every document, so one mail's date never carries over to the next.
                DateTime dtMailCreation;

                #region Inbox
                try
                {
                    // m_iPstMailCnt is reset for each folder and then read by addFolderReport.
                    // This method never increments it, so any non-zero count comes from the calls
                    // made in between.
                    m_iPstMailCnt = 0;

                    _InboxView = _serverDatabase.GetView("($Inbox)");

                    // strFolderName and strFolderPath name the destination folder.
                    // m_strNsfFolderPath, set just below, is the source name used in the report.
                    strFolderName = "Inbox";
                    strFolderPath = strFolderName;

                    if (_InboxView != null)
                    {
                        // This name goes into the folder report.
                        m_strNsfFolderPath = "Inbox";

                        // The mailbox's own Inbox is preferred. A folder is created through
                        // createMailTypeFolders only when GetDefaultFolder returns null, and the
                        // result stays in m_objDestFolder for the rest of this section.
                        m_objDestFolder = m_objExchMailBox.GetDefaultFolder(rdoDefaultFolders.olFolderInbox);

                        if (m_objDestFolder == null)
                        {
                            createMailTypeFolders(iParentID, strFolderName, strFolderPath);
                        }

                        // The first document is both the emptiness test and the start of the
                        // cursor for the walk below.
                        _DocInbox = _InboxView.GetFirstDocument();

                        if (_DocInbox != null)
                        {

                            iFolderCount = 0;
                            iCount = 0;
                            iCount = 0;
                            arrList = null;


                            // AllEntries.Count sets the upper bound for the walk. The null check
                            // on GetNextDocument still ends the walk early if the view yields
                            // fewer documents.
                            if (_InboxView.AllEntries.Count > 0)
                            {
                                iFolderCount = _InboxView.AllEntries.Count;

                                arrList = new ArrayList();
                                try
                                {
                                    // The walk stops on one of three conditions: iCount reaches
                                    // iFolderCount, the view runs out of documents, or the demo
                                    // cap triggers.
                                    while (iCount < iFolderCount)
                                    {

                                        #region Date Filter
                                        // With the date filter on, the Inbox takes DeliveredDate
                                        // first and falls back to PostedDate. For example, a mail
                                        // with an empty DeliveredDate but a PostedDate inside the
                                        // range is kept.
                                        if (m_ExportFilter.EmailDateFilter)
                                        {
                                            dtMailCreation = DateTime.MinValue;

                                            // GetItemValue returns an array and only its first
                                            // element is read. DBNull and empty-string values are
                                            // screened out before the value is cast to DateTime.
                                            if (((System.Array)_DocInbox.GetItemValue("DeliveredDate")).GetValue(0) != System.DBNull.Value)
                                            {
                                                if (!string.IsNullOrEmpty(((System.Array)_DocInbox.GetItemValue("DeliveredDate")).GetValue(0).ToString()))
                                                {
                                                    dtMailCreation = (DateTime)((System.Array)_DocInbox.GetItemValue("DeliveredDate")).GetValue(0);
                                                }
                                                else
                                                {
                                                    dtMailCreation = DateTime.MinValue;
                                                }
                                            }

                                            // MinValue here means no usable DeliveredDate was
                                            // found, so PostedDate is tried next.
                                            if (dtMailCreation == DateTime.MinValue)
                                            {

                                                if (((System.Array)_DocInbox.GetItemValue("PostedDate")).GetValue(0) != System.DBNull.Value)
                                                {
                                                    if (!string.IsNullOrEmpty(((System.Array)_DocInbox.GetItemValue("PostedDate")).GetValue(0).ToString()))
                                                    {
                                                        dtMailCreation = (DateTime)(((System.Array)_DocInbox.GetItemValue("PostedDate")).GetValue(0));
                                                    }
                                                }
                                            }

                                            // Both bounds are compared by date only and are
                                            // inclusive, so a mail delivered at 23:59 on the To
                                            // day is kept. A mail with neither date keeps MinValue
                                            // and passes only when the From date is MinValue's
                                            // date.
                                            if ((dtMailCreation.Date >= m_ExportFilter.Email_ReceivedOn_From.Date) && (dtMailCreation.Date <= m_ExportFilter.Email_ReceivedOn_To.Date))
                                            {
                                                arrList.Add(_DocInbox.NoteID);
                                            }

                                        }
                                        #endregion
                                        else
                                        {
                                            arrList.Add(_DocInbox.NoteID);
                                        }
                                        #region Demo
                                        // Demo cap: the ID is added before the check, and iCount
                                        // is 14 on the fifteenth pass. So at most 15 IDs are
                                        // collected per folder.
                                        if (m_bIsDemoVersion)
                                        {
                                            if (iCount > 13)
                                            {
                                                break;
                                            }
                                        }
                                        #endregion

                                        // The current document is kept in objOldMessage because
                                        // GetNextDocument still needs it as the cursor.
                                        objOldMessage = _DocInbox;
                                        _DocInbox = _InboxView.GetNextDocument(_DocInbox);
                                        // Each visited document is released at once, the last one
                                        // too, so the number of live COM references stays flat
                                        // however large the folder is.
                                        Marshal.ReleaseComObject(objOldMessage);

                                        // A null next document means the view is exhausted.
                                        // Breaking here also skips the iCount increment, so iCount
                                        // stays at the index of the last document read.
                                        if (_DocInbox == null)
                                        {
                                            break;
                                        }
                                        iCount++;
                                    }
                                }
                                catch (Exception ex)
                                {

                                    // If the walk throws, the IDs already gathered in arrList are
                                    // still processed by the loop below.
                                    m_objLogFile.Error("[Inbox While Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                }
                                // After a demo-cap break or an exception, _DocInbox still holds a
                                // live document, which is released here before the second pass.
                                if (_DocInbox != null)
                                {
                                    Marshal.ReleaseComObject(_DocInbox);

                                }
                                _DocInbox = null;
                                try
                                {
                                    // Second pass: each NoteID is reopened with GetDocumentByID.
                                    // Every handle from the view walk has been released before any
                                    // document reaches addMailTableData.
                                    for (int iFor = 0; iFor < arrList.Count; iFor++)
                                    {
                                        _DocInbox = _serverDatabase.GetDocumentByID(arrList[iFor].ToString());

                                        addMailTableData(attachmentPath, _DocInbox, iParentID, strFolderName, strFolderPath);

                                        iMailCount++;

                                        if (_DocInbox == null)
                                        {
                                            iCount++;
                                        }
                                        if (_DocInbox != null)
                                        {
                                            // Each reopened document is released as soon as it has
                                            // been processed, so at most one is alive at a time.
                                            Marshal.ReleaseComObject(_DocInbox);
                                        }
                                        _DocInbox = null;
                                    }
                                }
                                catch (Exception ex)
                                {

                                    // An exception stops the rest of this folder's IDs, but later
                                    // folders still run.
                                    m_objLogFile.Error("[Inbox For Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                }
                            }
                        }
                    }

                    // The source count is AllEntries.Count, meaning every entry in the view,
                    // whatever the date filter or the demo cap left out. The target count is
                    // m_iPstMailCnt.
                    addFolderReport(m_strNsfFolderPath, _InboxView.AllEntries.Count.ToString(), m_iPstMailCnt.ToString());
                }
                catch (Exception ex)
                {

                    m_objLogFile.Error("[Get Inbox Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                }
                #endregion

                #region Sent
                try
                {
                    m_iPstMailCnt = 0;

                    // The Sent section runs only when Email_SentItems is false. When it is true,
                    // none of the view, folder or document steps below are done for sent mail.
                    if (!m_ExportFilter.Email_SentItems)
                    {
                        _SentView = _serverDatabase.GetView("($Sent)");

                        strFolderName = "Sent Items";
                        strFolderPath = strFolderName;

                        if (_SentView != null)
                        {
                            // This name goes into the folder report.
                            m_strNsfFolderPath = "Sent";

                            // As with the Inbox, the mailbox's default Sent Items folder is used
                            // when it exists, and a folder is created only if GetDefaultFolder
                            // returns null.
                            m_objDestFolder = m_objExchMailBox.GetDefaultFolder(rdoDefaultFolders.olFolderSentMail);

                            if (m_objDestFolder == null)
                            {
                                createMailTypeFolders(iParentID, strFolderName, strFolderPath);
                            }

                            _DocSent = _SentView.GetFirstDocument();

                            if (_DocSent != null)
                            {
                                iFolderCount = 0;
                                iCount = 0;
                                iCount = 0;
                                arrList = null;

                                if (_SentView.AllEntries.Count > 0)
                                {
                                    iFolderCount = _SentView.AllEntries.Count;

                                    arrList = new ArrayList();

                                    try
                                    {
                                        while (iCount < iFolderCount)
                                        {

                                            #region Date Filter
                                            // For sent mail the order of the two dates is
                                            // reversed: PostedDate is read first and DeliveredDate
                                            // is the fallback.
                                            if (m_ExportFilter.EmailDateFilter)
                                            {
                                                dtMailCreation = DateTime.MinValue;

                                                if (((System.Array)_DocSent.GetItemValue("PostedDate")).GetValue(0) != System.DBNull.Value)
                                                {
                                                    if (!string.IsNullOrEmpty(((System.Array)_DocSent.GetItemValue("PostedDate")).GetValue(0).ToString()))
                                                    {
                                                        dtMailCreation = (DateTime)(((System.Array)_DocSent.GetItemValue("PostedDate")).GetValue(0));
                                                    }
                                                    else
                                                    {
                                                        dtMailCreation = DateTime.MinValue;
                                                    }
                                                }

                                                if (dtMailCreation == DateTime.MinValue)
                                                {
                                                    if (((System.Array)_DocSent.GetItemValue("DeliveredDate")).GetValue(0) != System.DBNull.Value)
                                                    {
                                                        if (!string.IsNullOrEmpty(((System.Array)_DocSent.GetItemValue("DeliveredDate")).GetValue(0).ToString()))
                                                        {
                                                            dtMailCreation = (DateTime)((System.Array)_DocSent.GetItemValue("DeliveredDate")).GetValue(0);
                                                        }
                                                        else
                                                        {
                                                            dtMailCreation = DateTime.MinValue;
                                                        }
                                                    }
                                                }

                                                // The same inclusive date-only range test as for the
                                                // Inbox is applied to whichever date was found.
                                                if ((dtMailCreation.Date >= m_ExportFilter.Email_ReceivedOn_From.Date) && (dtMailCreation.Date <= m_ExportFilter.Email_ReceivedOn_To.Date))
                                                {
                                                    arrList.Add(_DocSent.NoteID);
                                                }
                                            }
                                            #endregion
                                            else
                                            {
                                                arrList.Add(_DocSent.NoteID);
                                            }

                                            #region Demo
                                            // The same 15-ID demo cap applies to each folder
                                            // separately, so the caps of the five folders do not
                                            // add up to one shared limit.
                                            if (m_bIsDemoVersion)
                                            {
                                                if (iCount > 13)
                                                {
                                                    break;
                                                }
                                            }
                                            #endregion

                                            objOldMessage = _DocSent;
                                            _DocSent = _SentView.GetNextDocument(_DocSent);
                                            Marshal.ReleaseComObject(objOldMessage);

                                            if (_DocSent == null)
                                            {
                                                break;
                                            }
                                            iCount++;
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                        m_objLogFile.Error("[Sent While Loop] ::" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                    }
                                    if (_DocSent != null)
                                    {
                                        Marshal.ReleaseComObject(_DocSent);

                                    }
                                    _DocSent = null;
                                    try
                                    {
                                        for (int iFor = 0; iFor < arrList.Count; iFor++)
                                        {
                                            // An ID that no longer resolves gives null. That
                                            // document is skipped here, but it still counts in
                                            // iMailCount.
                                            _DocSent = _serverDatabase.GetDocumentByID(arrList[iFor].ToString());

                                            if (_DocSent == null)
                                            {
                                                iCount++;
                                            }
                                            if (_DocSent != null)
                                            {
                                                addMailTableData(attachmentPath, _DocSent, iParentID, strFolderName, strFolderPath);
                                            }
                                            iMailCount++;

                                            if (_DocSent != null)
                                            {
                                                Marshal.ReleaseComObject(_DocSent);
                                            }
                                            _DocSent = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                        m_objLogFile.Error("[Sent For Loop] ::" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                    }
                                }
                            }
                        }
                    }


                    // Reports the source name "Sent" against the number of entries in the ($Sent)
                    // view.
                    addFolderReport(m_strNsfFolderPath, _SentView.AllEntries.Count.ToString(), m_iPstMailCnt.ToString());
                }
                catch (Exception ex)
                {

                    m_objLogFile.Error("[Get Sent Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                }

                #endregion

                #region Drafts
                try
                {
                    m_iPstMailCnt = 0;

                    // Drafts has no export-filter flag, so this section runs whenever the
                    // ($Drafts) view exists.
                    _DraftsView = _serverDatabase.GetView("($Drafts)");

                    strFolderName = "Drafts";
                    strFolderPath = strFolderName;

                    if (_DraftsView != null)
                    {
                        m_strNsfFolderPath = "Drafts";

                        // Drafts maps to the mailbox's default Drafts folder, and a folder is
                        // created only if there is none.
                        m_objDestFolder = m_objExchMailBox.GetDefaultFolder(rdoDefaultFolders.olFolderDrafts);

                        if (m_objDestFolder == null)
                        {
                            createMailTypeFolders(iParentID, strFolderName, strFolderPath);
                        }

                        _DocDrafts = _DraftsView.GetFirstDocument();

                        if (_DocDrafts != null)
                        {
                            iFolderCount = 0;
                            iCount = 0;
                            iCount = 0;
                            arrList = null;

                            if (_DraftsView.AllEntries.Count > 0)
                            {
                                iFolderCount = _DraftsView.AllEntries.Count;

                                arrList = new ArrayList();

                                try
                                {
                                    while (iCount < iFolderCount)
                                    {
                                        #region Date Filter
                                        // Drafts use DeliveredDate first and PostedDate as the
                                        // fallback, the same order as the Inbox. A draft with
                                        // neither date is kept only when the From date is
                                        // MinValue's date.
                                        if (m_ExportFilter.EmailDateFilter)
                                        {
                                            dtMailCreation = DateTime.MinValue;

                                            if (((System.Array)_DocDrafts.GetItemValue("DeliveredDate")).GetValue(0) != System.DBNull.Value)
                                            {
                                                if (!string.IsNullOrEmpty(((System.Array)_DocDrafts.GetItemValue("DeliveredDate")).GetValue(0).ToString()))
                                                {
                                                    dtMailCreation = (DateTime)((System.Array)_DocDrafts.GetItemValue("DeliveredDate")).GetValue(0);
                                                }
                                                else
                                                {
                                                    dtMailCreation = DateTime.MinValue;
                                                }
                                            }

                                            if (dtMailCreation == DateTime.MinValue)
                                            {
                                                if (((System.Array)_DocDrafts.GetItemValue("PostedDate")).GetValue(0) != System.DBNull.Value)
                                                {
                                                    if (!string.IsNullOrEmpty(((System.Array)_DocDrafts.GetItemValue("PostedDate")).GetValue(0).ToString()))
                                                    {
                                                        dtMailCreation = (DateTime)(((System.Array)_DocDrafts.GetItemValue("PostedDate")).GetValue(0));
                                                    }
                                                    else
                                                    {
                                                        dtMailCreation = DateTime.MinValue;
                                                    }

                                                }
                                            }

                                            if ((dtMailCreation.Date >= m_ExportFilter.Email_ReceivedOn_From.Date) && (dtMailCreation.Date <= m_ExportFilter.Email_ReceivedOn_To.Date))
                                            {
                                                arrList.Add(_DocDrafts.NoteID);
                                            }
                                        }
                                        #endregion
                                        else
                                        {
                                            arrList.Add(_DocDrafts.NoteID);
                                        }

                                        #region Demo
                                        if (m_bIsDemoVersion)
                                        {
                                            if (iCount > 13)
                                            {
                                                break;
                                            }
                                        }
                                        #endregion

                                        objOldMessage = _DocDrafts;
                                        _DocDrafts = _DraftsView.GetNextDocument(_DocDrafts);
                                        Marshal.ReleaseComObject(objOldMessage);

                                        if (_DocDrafts == null)
                                        {
                                            break;
                                        }
                                        iCount++;
                                    }
                                }
                                catch (Exception ex)
                                {

                                    m_objLogFile.Error("[Drafts While Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                }
                                if (_DocDrafts != null)
                                {
                                    Marshal.ReleaseComObject(_DocDrafts);
                                }
                                _DocDrafts = null;
                                try
                                {
                                    for (int iFor = 0; iFor < arrList.Count; iFor++)
                                    {
                                        _DocDrafts = _serverDatabase.GetDocumentByID(arrList[iFor].ToString());

                                        // Unlike in the Inbox pass, a null result from
                                        // GetDocumentByID is skipped before addMailTableData.
                                        if (_DocDrafts != null)
                                        {
                                            addMailTableData(attachmentPath, _DocDrafts, iParentID, strFolderName, strFolderPath);
                                        }
                                        iMailCount++;

                                        if (_DocDrafts != null)
                                        {
                                            Marshal.ReleaseComObject(_DocDrafts);
                                        }
                                        _DocDrafts = null;
                                    }
                                }
                                catch (Exception ex)
                                {

                                    m_objLogFile.Error("[Drafts For Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                }
                            }
                        }
                    }


                    // Reports "Drafts" with the ($Drafts) entry count and the count gathered in
                    // m_iPstMailCnt.
                    addFolderReport(m_strNsfFolderPath, _DraftsView.AllEntries.Count.ToString(), m_iPstMailCnt.ToString());
                }
                catch (Exception ex)
                {

                    m_objLogFile.Error("[Get Draft Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                }

                #endregion

                #region Deleted Items
                try
                {
                    m_iPstMailCnt = 0;
                    // Deleted mail is processed only when Email_DeletedItems is false.
                    if (!m_ExportFilter.Email_DeletedItems)
                    {

                        _TrashView = _serverDatabase.GetView("($Trash)");

                        strFolderName = "Deleted Items";


                        strFolderPath = strFolderName;

                        if (_TrashView != null)
                        {
                            // The source is reported as "Trash" while the destination folder is
                            // named "Deleted Items".
                            m_strNsfFolderPath = "Trash";

                            // The mailbox's default Deleted Items folder is used when it exists,
                            // and one is created only if GetDefaultFolder returns null.
                            m_objDestFolder = m_objExchMailBox.GetDefaultFolder(rdoDefaultFolders.olFolderDeletedItems);

                            if (m_objDestFolder == null)
                            {
                                createMailTypeFolders(iParentID, strFolderName, strFolderPath);
                            }

                            _DocTrash = _TrashView.GetFirstDocument();

                            if (_DocTrash != null)
                            {
                                iFolderCount = 0;
                                iCount = 0;
                                iCount = 0;
                                arrList = null;


                                if (_TrashView.AllEntries.Count > 0)
                                {
                                    iFolderCount = _TrashView.AllEntries.Count;

                                    arrList = new ArrayList();

                                    try
                                    {
                                        while (iCount < iFolderCount)
                                        {

                                            #region Date Filter
                                            // Trash documents use DeliveredDate first and
                                            // PostedDate second, with the same inclusive date-only
                                            // range.
                                            if (m_ExportFilter.EmailDateFilter)
                                            {
                                                dtMailCreation = DateTime.MinValue;

                                                if (((System.Array)_DocTrash.GetItemValue("DeliveredDate")).GetValue(0) != System.DBNull.Value)
                                                {
                                                    if (!string.IsNullOrEmpty(((System.Array)_DocTrash.GetItemValue("DeliveredDate")).GetValue(0).ToString()))
                                                    {
                                                        dtMailCreation = (DateTime)((System.Array)_DocTrash.GetItemValue("DeliveredDate")).GetValue(0);
                                                    }
                                                    else
                                                    {
                                                        dtMailCreation = DateTime.MinValue;
                                                    }
                                                }

                                                if (dtMailCreation == DateTime.MinValue)
                                                {
                                                    if (((System.Array)_DocTrash.GetItemValue("PostedDate")).GetValue(0) != System.DBNull.Value)
                                                    {
                                                        if (!string.IsNullOrEmpty(((System.Array)_DocTrash.GetItemValue("PostedDate")).GetValue(0).ToString()))
                                                        {
                                                            dtMailCreation = (DateTime)((System.Array)_DocTrash.GetItemValue("PostedDate")).GetValue(0);
                                                        }
                                                        else
                                                        {
                                                            dtMailCreation = DateTime.MinValue;
                                                        }
                                                    }
                                                }

                                                if ((dtMailCreation.Date >= m_ExportFilter.Email_ReceivedOn_From.Date) && (dtMailCreation.Date <= m_ExportFilter.Email_ReceivedOn_To.Date))
                                                {
                                                    arrList.Add(_DocTrash.NoteID);
                                                }
                                            }
                                            #endregion
                                            else
                                            {
                                                arrList.Add(_DocTrash.NoteID);
                                            }

                                            #region Demo
                                            if (m_bIsDemoVersion)
                                            {
                                                if (iCount > 13)
                                                {
                                                    break;
                                                }
                                            }
                                            #endregion

                                            objOldMessage = _DocTrash;
                                            _DocTrash = _TrashView.GetNextDocument(_DocTrash);
                                            Marshal.ReleaseComObject(objOldMessage);

                                            if (_DocTrash == null)
                                            {
                                                break;
                                            }
                                            iCount++;
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                        m_objLogFile.Error("[Trash While Loop] ::" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                    }
                                    if (_DocTrash != null)
                                    {
                                        Marshal.ReleaseComObject(_DocTrash);
                                    }
                                    _DocTrash = null;
                                    try
                                    {
                                        for (int iFor = 0; iFor < arrList.Count; iFor++)
                                        {
                                            // Each Trash ID is reopened and processed one at a
                                            // time. Its COM reference is released before the next
                                            // ID is fetched.
                                            _DocTrash = _serverDatabase.GetDocumentByID(arrList[iFor].ToString());

                                            if (_DocTrash != null)
                                            {
                                                addMailTableData(attachmentPath, _DocTrash, iParentID, strFolderName, strFolderPath);
                                            }
                                            iMailCount++;

                                            if (_DocTrash != null)
                                            {
                                                Marshal.ReleaseComObject(_DocTrash);
                                            }
                                            _DocTrash = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                        m_objLogFile.Error("[Trash For Loop] ::" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                    }
                                }
                            }
                        }
                    }


                    // Reports "Trash" with the ($Trash) entry count.
                    addFolderReport(m_strNsfFolderPath, _TrashView.AllEntries.Count.ToString(), m_iPstMailCnt.ToString());
                }
                catch (Exception ex)
                {

                    m_objLogFile.Error("[Get Trash Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                }

                #endregion

                #region Junk
                try
                {
                    m_iPstMailCnt = 0;

                    // JunkMail has no export-filter flag, so it runs whenever the ($JunkMail) view
                    // exists.
                    _JunkMailsView = _serverDatabase.GetView("($JunkMail)");

                    strFolderName = "Junk E-mail";
                    strFolderPath = strFolderName;

                    if (_JunkMailsView != null)
                    {
                        m_strNsfFolderPath = "JunkMail";

                        // Junk has no default-folder lookup. createMailTypeFolders is called every
                        // time the view exists, and m_objDestFolder is not reassigned in this
                        // method before the junk documents are handled.
                        createMailTypeFolders(iParentID, strFolderName, strFolderPath);

                        _DocJunk = _JunkMailsView.GetFirstDocument();

                        if (_DocJunk != null)
                        {
                            iFolderCount = 0;
                            iCount = 0;
                            iCount = 0;
                            arrList = null;

                            if (_JunkMailsView.AllEntries.Count > 0)
                            {
                                iFolderCount = _JunkMailsView.AllEntries.Count;
                                arrList = new ArrayList();

                                try
                                {
                                    while (iCount < iFolderCount)
                                    {
                                        #region Date Filter
                                        // Junk documents follow the Inbox order: DeliveredDate
                                        // first, then PostedDate.
                                        if (m_ExportFilter.EmailDateFilter)
                                        {
                                            dtMailCreation = DateTime.MinValue;

                                            if (((System.Array)_DocJunk.GetItemValue("DeliveredDate")).GetValue(0) != System.DBNull.Value)
                                            {
                                                if (!string.IsNullOrEmpty(((System.Array)_DocJunk.GetItemValue("DeliveredDate")).GetValue(0).ToString()))
                                                {
                                                    dtMailCreation = (DateTime)((System.Array)_DocJunk.GetItemValue("DeliveredDate")).GetValue(0);
                                                }
                                                else
                                                {
                                                    dtMailCreation = DateTime.MinValue;
                                                }
                                            }

                                            if (dtMailCreation == DateTime.MinValue)
                                            {
                                                if (((System.Array)_DocJunk.GetItemValue("PostedDate")).GetValue(0) != System.DBNull.Value)
                                                {
                                                    if (!string.IsNullOrEmpty(((System.Array)_DocJunk.GetItemValue("PostedDate")).GetValue(0).ToString()))
                                                    {
                                                        dtMailCreation = (DateTime)(((System.Array)_DocJunk.GetItemValue("PostedDate")).GetValue(0));
                                                    }
                                                    else
                                                    {
                                                        dtMailCreation = DateTime.MinValue;
                                                    }
                                                }
                                            }

                                            if ((dtMailCreation.Date >= m_ExportFilter.Email_ReceivedOn_From.Date) && (dtMailCreation.Date <= m_ExportFilter.Email_ReceivedOn_To.Date))
                                            {
                                                arrList.Add(_DocJunk.NoteID);
                                            }
                                        }
                                        #endregion
                                        else
                                        {
                                            arrList.Add(_DocJunk.NoteID);
                                        }

                                        #region Demo
                                        if (m_bIsDemoVersion)
                                        {
                                            if (iCount > 13)
                                            {
                                                break;
                                            }
                                        }
                                        #endregion

                                        objOldMessage = _DocJunk;
                                        _DocJunk = _JunkMailsView.GetNextDocument(_DocJunk);
                                        Marshal.ReleaseComObject(objOldMessage);

                                        if (_DocJunk == null)
                                        {
                                            break;
                                        }
                                        iCount++;
                                    }
                                }
                                catch (Exception ex)
                                {

                                    m_objLogFile.Error("[Junk While Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                }
                                if (_DocJunk != null)
                                {
                                    Marshal.ReleaseComObject(_DocJunk);

                                }
                                _DocJunk = null;

                                try
                                {
                                    for (int iFor = 0; iFor < arrList.Count; iFor++)
                                    {
                                        // Each junk ID is reopened by NoteID. A null result is
                                        // skipped but still counted in iMailCount.
                                        _DocJunk = _serverDatabase.GetDocumentByID(arrList[iFor].ToString());

                                        if (_DocJunk != null)
                                        {
                                            addMailTableData(attachmentPath, _DocJunk, iParentID, strFolderName, strFolderPath);
                                        }
                                        iMailCount++;

                                        if (_DocJunk != null)
                                        {
                                            Marshal.ReleaseComObject(_DocJunk);
                                        }
                                        _DocJunk = null;
                                    }
                                }
                                catch (Exception ex)
                                {

                                    m_objLogFile.Error("[Junk For Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                                }
                            }
                        }
                    }


                    // Reports "JunkMail" with the ($JunkMail) entry count.
                    addFolderReport(m_strNsfFolderPath, _JunkMailsView.AllEntries.Count.ToString(), m_iPstMailCnt.ToString());
                }
                catch (Exception ex)
                {

                    m_objLogFile.Error("[Get Junk Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }

                #endregion

                #region Releasing
                // Each section nulls its own document field, so these releases only act when a
                // section left a document behind. For example, a view with a first document but an
                // AllEntries count of 0 never enters the walk, so its document is released here.
                if (_DocInbox != null)
                {
                    Marshal.ReleaseComObject(_DocInbox);
                }
                if (_DocSent != null)
                {
                    Marshal.ReleaseComObject(_DocSent);
                }
                if (_DocDrafts != null)
                {
                    Marshal.ReleaseComObject(_DocDrafts);
                }
                if (_DocTrash != null)
                {
                    Marshal.ReleaseComObject(_DocTrash);
                }
                if (_DocJunk != null)
                {
                    Marshal.ReleaseComObject(_DocJunk);
                }

                _DocInbox = null;
                _DocSent = null;
                _DocDrafts = null;
                _DocTrash = null;
                _DocJunk = null;

                // The views are kept alive across their whole section because the walk and the
                // report both use them. They are released only here, once all five folders are
                // done.
                if (_InboxView != null)
                {
                    Marshal.ReleaseComObject(_InboxView);
                }
                if (_SentView != null)
                {
                    Marshal.ReleaseComObject(_SentView);
                }
                if (_DraftsView != null)
                {
                    Marshal.ReleaseComObject(_DraftsView);
                }
                if (_TrashView != null)
                {
                    Marshal.ReleaseComObject(_TrashView);
                }
                if (_JunkMailsView != null)
                {
                    Marshal.ReleaseComObject(_JunkMailsView);
                }

                _InboxView = null;
                _SentView = null;
                _DraftsView = null;
                _TrashView = null;
                _JunkMailsView = null;
                #endregion
            }
            catch

            (Exception ex)
            {
                // Logs and swallows the error, so the caller continues as if the table had been
                // built.
                m_objLogFile.Error("NsfToExchangeConversion class -> getMailTable() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);

            }
        }
        #endregion

        #region AddIntoBlankMailTable
        /// <summary>
        /// Constructing a MailTable With Empty Values
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void addIntoBlankMailTable(int parentID, string FolderName, string FolderPath)
        {

            // The row is filled by position, so the order and number of values must match
            // MailTable's columns. A mismatch in count makes DataRowCollection.Add throw.
            System.Data.DataRowCollection dataRow1 = MailTable.Rows;
            // 57 values in order: the three arguments at 0 to 2, nulls at 3 to 6,
            // DateTime.MinValue at 7, nulls at 8 to 29, the string "True" at 30, nulls at 31 to
            // 40, false at 41 to 52, zeros at 53 to 55 and false at 56.
            dataRow1.Add(parentID, FolderName, FolderPath, null, null, null, null, DateTime.MinValue,
                null, null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null, null,
                "True",
                null, null, null, null, null, null, null, null, null, null,
                false, false, false, false, false, false, false, false, false, false, false, false,
                0, 0, 0, false);
        } 
        #endregion
    
    }
}

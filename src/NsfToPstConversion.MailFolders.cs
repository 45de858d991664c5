/*
 * Exports the built-in mail folders of a Notes mail database (Inbox, Sent, Drafts, Trash and Junk)
 * into the destination structures, one folder at a time, and also provides a placeholder-row
 * helper and a doc-link reader. For each folder, getMailTable opens the system view, sets up the
 * destination folders with createMailTypeFolders, and walks the view once to collect note IDs that
 * pass the optional date filter. It then reopens each document by ID and passes it to
 * checkMergePSTFileSize and then addMailTableData, and finishes the folder with addFolderReport.
 * The sections share class fields such as _serverDatabase, m_ExportFilter, m_iPstMailCnt,
 * m_strNsfFolderPath, m_objDestFolder and the per-folder view and document fields, and every COM
 * object they hold is released before the method returns. addIntoBlankMailTable appends a mostly
 * empty positional row to MailTable. readDocLinkMails walks the doc links in a mail's Body and
 * calls createNDLFile once per link.
 */
namespace PrinoVex.MailMigration
{
    #region Namespaces
    
    using Redemption;
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Domino;
   

    internal partial class NsfToPstConversion
    {
        #region Get Mail details of notes mails.

        /// <summary>
        /// This method gets the mail details of all notes mails.
        /// </summary>
        /// <param name="attachmentPath">Path used for the mail attachments.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void getMailTable(string attachmentPath)
        {
            // The outer handler catches only what escapes the per-folder handlers, which is mainly
            // the final release block; each folder section has its own try/catch, so one failing
            // folder does not stop the folders after it.
            try
            {
                //========================= MAIL DETAILS ==================================//

                #region Declaration Section

                int iLevel = 0;
                // Reused by every section: it holds the destination folder name from the config
                // file, or the built-in default, and is passed to the folder-creation, size-check,
                // data and report calls.
                String strReportDisplayFolderName = null;
                // Always set to the same value as the display name, so both name arguments passed
                // to the helpers are equal in every section.
                String strOriginalFolderName = null;
                // Counts every ID taken through the second pass across all five folders, including
                // IDs whose document could not be reopened.
                int iFinalCnt = 0;
                Stopwatch stopWatch = new Stopwatch();

                #endregion

                #region INBOX

                // A failure anywhere in the Inbox section, including the report call, is logged
                // here, and execution moves on to the Sent section.
                try
                {
                    // Reset at the start of every section, so the count is per folder; the Junk
                    // section passes this value to its report.
                    m_iPstMailCnt = 0;
                    // Parenthesised view names are the hidden system views of a Notes mail
                    // database; GetView gives null when the view does not exist, and that is
                    // checked below.
                    _InboxView = _serverDatabase.GetView("($Inbox)");
                    // An appSettings key that is missing or has an empty value falls back to the
                    // standard folder name. For example, if no "Inbox" key exists, the destination
                    // folder is named "Inbox".
                    strReportDisplayFolderName = ConfigurationManager.AppSettings["Inbox"];
                    if (strReportDisplayFolderName == "" || strReportDisplayFolderName == null)
                        strReportDisplayFolderName = "Inbox";
                    strOriginalFolderName = strReportDisplayFolderName;

                    if (_InboxView != null)
                    {
                        // Kept in a class field because the report call at the end of the section
                        // reads it as the folder's source path.
                        m_strNsfFolderPath = "Inbox";
                        // The destination folder is created before any document is read, so it
                        // exists even when the view turns out to be empty.
                        createMailTypeFolders(iLevel, strReportDisplayFolderName, strOriginalFolderName);
                        _DocInbox = _InboxView.GetFirstDocument();

                        if (_DocInbox != null)
                        {
                            int iChildCnt, iCnt, iNullCnt;

                            // iChildCnt caps the first pass, iCnt counts the documents visited,
                            // and iNullCnt counts IDs that could not be reopened in the second
                            // pass.
                            iChildCnt = 0; iCnt = 0; iNullCnt = 0;
                            ArrayList strArrayOfIds = null;
                            // The ID list is created only inside this branch, so both passes run
                            // only when the view reports at least one entry.
                            if (_InboxView.AllEntries.Count > 0)
                            {
                                iChildCnt = _InboxView.AllEntries.Count;
                                strArrayOfIds = new ArrayList();
                                try
                                {
                                    stopWatch.Start();
                                    // The pass ends on whichever comes first: iChildCnt visits, or
                                    // GetNextDocument returning null. With three entries,
                                    // documents 1, 2 and 3 are visited, and the null after the
                                    // third triggers the break.
                                    while (iCnt < iChildCnt)
                                    {
                                        // With the date filter off, every document's NoteID is
                                        // collected. With it on, only documents whose chosen date
                                        // falls inside the configured range are collected.
                                        if (m_ExportFilter.EmailDateFilter)
                                        {
                                            DateTime strRecFrom = DateTime.MinValue;
                                            // GetItemValue gives an object array and only its
                                            // first element is read. The cast to DateTime below
                                            // assumes that element holds a date once it is neither
                                            // DBNull nor an empty string.
                                            if (!((object[])_DocInbox.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                                            {
                                                if (!String.IsNullOrEmpty(((object[])_DocInbox.GetItemValue("DeliveredDate"))[0].ToString()))
                                                {
                                                    strRecFrom = (DateTime)((object[])_DocInbox.GetItemValue("DeliveredDate"))[0];
                                                }
                                                else
                                                {
                                                    strRecFrom = DateTime.MinValue;
                                                }
                                            }
                                            // DateTime.MinValue means no usable DeliveredDate, so
                                            // PostedDate is tried next. If that is missing too,
                                            // MinValue stays and passes the range test only when
                                            // the From date is itself MinValue.
                                            if (strRecFrom == DateTime.MinValue)
                                            {
                                                if (!((object[])_DocInbox.GetItemValue("PostedDate"))[0].Equals(System.DBNull.Value))
                                                {
                                                    if (!String.IsNullOrEmpty(((object[])_DocInbox.GetItemValue("PostedDate"))[0].ToString()))
                                                    {
                                                        strRecFrom = (DateTime)((object[])_DocInbox.GetItemValue("PostedDate"))[0];
                                                    }
                                                }
                                            }
                                            // Both bounds compare dates only, so the range is
                                            // inclusive at both ends. For example, with From
                                            // 2020-03-01 and To 2020-03-31, a mail delivered
                                            // 2020-03-31 23:59 is kept, and one delivered
                                            // 2020-04-01 00:00 is not.
                                            if (strRecFrom.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && strRecFrom.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                            {
                                                // Only the NoteID string is kept, because the
                                                // document object is released a few lines below and
                                                // reopened by ID in the second pass.
                                                strArrayOfIds.Add(_DocInbox.NoteID);
                                            }
                                        }
                                        else
                                        {
                                            strArrayOfIds.Add(_DocInbox.NoteID);
                                        }
                                        // The current reference is saved first, because
                                        // GetNextDocument needs the current document as its
                                        // position, and only after that may the current document
                                        // be released.
                                        Domino.NotesDocument doctmp = _DocInbox;
                                        _DocInbox = _InboxView.GetNextDocument(_DocInbox);
                                        // The current document is released before the null check,
                                        // so the last one is released too. A document left by an
                                        // exception is released after the loop.
                                        Marshal.ReleaseComObject(doctmp);
                                        if (_DocInbox == null)
                                            break;
                                        iCnt++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any IDs collected before the exception stay in the list, and
                                    // the second pass still exports them.
                                    m_objLogFile.Error("[Inbox While Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                                // Logs how many documents passed the filter, which can be compared
                                // with the view's entry count in the folder report.
                                m_objLogFile.Debug("[Inbox] strArrayOfIds Cnt : " + strArrayOfIds.Count.ToString());
                                // Non-null here only when an exception left a document held; after
                                // a normal end, the loop has already released everything and the
                                // field is null.
                                if (_DocInbox != null)
                                {
                                    Marshal.ReleaseComObject(_DocInbox);
                                }
                                _DocInbox = null;
                                try
                                {
                                    stopWatch.Start();
                                    // The second pass reopens one document at a time by NoteID,
                                    // exports it, and releases it before the next, so at most one
                                    // exported document is held at once.
                                    for (int iInCnt = 0; iInCnt < strArrayOfIds.Count; iInCnt++)
                                    {
                                        // GetDocumentByID takes the NoteID as a string, so the
                                        // ArrayList entry is converted with ToString.
                                        _DocInbox = _serverDatabase.GetDocumentByID(strArrayOfIds[iInCnt].ToString()); //========================= MAIL DETAILS ==================================//
                                        // The size check runs before each document is added, with
                                        // the Inbox default-folder constant, so that it can act
                                        // before the data for this document is written.
                                        checkMergePSTFileSize(iLevel, strReportDisplayFolderName, strOriginalFolderName, Redemption.rdoDefaultFolders.olFolderInbox, false, 0);
                                        // Unlike the other folders, the Inbox loop makes this call
                                        // and the size check even when the lookup returned null,
                                        // and counts the null only afterwards.
                                        addMailTableData(attachmentPath, _DocInbox, iLevel, strReportDisplayFolderName, strOriginalFolderName, m_notesReader);
                                        // Incremented once per ID whether or not the document was
                                        // found.
                                        iFinalCnt++;
                                        if (_DocInbox == null)
                                        {
                                            iNullCnt++;
                                        }
                                        if (_DocInbox != null)
                                        {
                                            // Released and cleared on every iteration, so an
                                            // exception thrown by the next lookup leaves no stale
                                            // reference in the field.
                                            Marshal.ReleaseComObject(_DocInbox);
                                        }
                                        _DocInbox = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("[Inbox For Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                            }
                        }
                    }
                    // Reports the source path, the number of view entries and the destination
                    // folder's current item count. Entries dropped by the date filter are included
                    // in the first number but not in the second.
                    addFolderReport(m_strNsfFolderPath, _InboxView.AllEntries.Count.ToString(), m_objDestFolder.Items.Count.ToString());
                }
                catch (Exception ex)
                {
                    // Logged separately from the loop handlers, so the log shows whether setup,
                    // iteration or reporting failed.
                    m_objLogFile.Error("[Get Inbox Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace       ::" + ex.StackTrace);
                }

                #endregion

                #region SENT

                try
                {
                    // Per-folder count reset, as in every section.
                    m_iPstMailCnt = 0;
                    // The Sent folder is read only when Email_SentItems is false; otherwise the
                    // whole block is skipped, and only the report call below runs.
                    if (!m_ExportFilter.Email_SentItems)
                    {
                        // Same two-pass pattern as the Inbox, using the Sent system view.
                        _SentView = _serverDatabase.GetView("($Sent)");
                        strReportDisplayFolderName = ConfigurationManager.AppSettings["Sent Items"];
                        if (strReportDisplayFolderName == "" || strReportDisplayFolderName == null)
                            strReportDisplayFolderName = "Sent Items";
                        strOriginalFolderName = strReportDisplayFolderName;
                        if (_SentView != null)
                        {
                            // Stored for the report at the end of this section.
                            m_strNsfFolderPath = "Sent";
                            createMailTypeFolders(iLevel, strReportDisplayFolderName, strOriginalFolderName);
                            _DocSent = _SentView.GetFirstDocument();

                            if (_DocSent != null)
                            {
                                int iChildCnt, iCnt;

                                iChildCnt = 0; iCnt = 0;
                                int iNullCnt = 0;
                                ArrayList strArrayOfIds = null;
                                if (_SentView.AllEntries.Count > 0)
                                {
                                    iChildCnt = _SentView.AllEntries.Count;
                                    strArrayOfIds = new ArrayList();
                                    // Logs the view's entry count before the first pass, for
                                    // comparison with the filtered count logged after it.
                                    m_objLogFile.Debug("[Sent] AllEntries Cnt : " + _SentView.AllEntries.Count.ToString());
                                    try
                                    {
                                        while (iCnt < iChildCnt)
                                        {
                                            // For sent mail the date order is reversed: PostedDate
                                            // is tried first and DeliveredDate is used only when
                                            // PostedDate gives no date.
                                            if (m_ExportFilter.EmailDateFilter)
                                            {
                                                DateTime strRecFrom = DateTime.MinValue;
                                                if (!((object[])_DocSent.GetItemValue("PostedDate"))[0].Equals(System.DBNull.Value))
                                                {
                                                    if (!String.IsNullOrEmpty(((object[])_DocSent.GetItemValue("PostedDate"))[0].ToString()))
                                                    {
                                                        strRecFrom = (DateTime)((object[])_DocSent.GetItemValue("PostedDate"))[0];
                                                    }
                                                    else
                                                    {
                                                        strRecFrom = DateTime.MinValue;
                                                    }
                                                }
                                                // MinValue here means PostedDate was missing, DBNull
                                                // or empty, so DeliveredDate is used as the
                                                // fallback.
                                                if (strRecFrom == DateTime.MinValue)
                                                {
                                                    if (!((object[])_DocSent.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                                                    {
                                                        if (!String.IsNullOrEmpty(((object[])_DocSent.GetItemValue("DeliveredDate"))[0].ToString()))
                                                        {
                                                            strRecFrom = (DateTime)((object[])_DocSent.GetItemValue("DeliveredDate"))[0];
                                                        }
                                                        else
                                                        {
                                                            strRecFrom = DateTime.MinValue;
                                                        }
                                                    }
                                                }
                                                // Same inclusive, date-only range test as the Inbox,
                                                // applied to the sent date chosen above.
                                                if ((strRecFrom.Date >= m_ExportFilter.Email_ReceivedOn_From.Date)
                                                    && (strRecFrom.Date <= m_ExportFilter.Email_ReceivedOn_To.Date))
                                                {
                                                    strArrayOfIds.Add(_DocSent.NoteID);
                                                }
                                            }
                                            else
                                            {
                                                strArrayOfIds.Add(_DocSent.NoteID);
                                            }
                                            Domino.NotesDocument doctmp = _DocSent;
                                            _DocSent = _SentView.GetNextDocument(_DocSent);
                                            // The previous document is released after the next one
                                            // is fetched, as in the Inbox loop, so the last
                                            // document is released before the null check.
                                            Marshal.ReleaseComObject(doctmp);
                                            if (_DocSent == null)
                                                break;
                                            iCnt++;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("[Sent While Loop] ::" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }

                                    // Filtered count for the Sent folder, logged before the export
                                    // pass.
                                    m_objLogFile.Debug("[Sent] strArrayOfIds Cnt : " + strArrayOfIds.Count.ToString());
                                    if (_DocSent != null)
                                    {
                                        // Only an exception in the first pass leaves a document
                                        // held here.
                                        Marshal.ReleaseComObject(_DocSent);
                                    }
                                    _DocSent = null;
                                    try
                                    {
                                        for (int iInCnt = 0; iInCnt < strArrayOfIds.Count; iInCnt++)
                                        {
                                            // A NoteID that no longer resolves gives null and is
                                            // counted in iNullCnt; the document is then skipped
                                            // instead of being exported.
                                            _DocSent = _serverDatabase.GetDocumentByID(strArrayOfIds[iInCnt].ToString());
                                            if (_DocSent == null)
                                            {
                                                iNullCnt++;
                                            }

                                            if (_DocSent != null)
                                            {
                                                //========================= MAIL DETAILS ==================================//
                                                checkMergePSTFileSize(iLevel, strReportDisplayFolderName, strOriginalFolderName, Redemption.rdoDefaultFolders.olFolderSentMail, false, 0);
                                                addMailTableData(attachmentPath, _DocSent, iLevel, strReportDisplayFolderName, strOriginalFolderName, m_notesReader);
                                                //======================= MAIL DETAILS ==================================//
                                            }
                                            // Counted whether or not the document was found, as in
                                            // the Inbox loop.
                                            iFinalCnt++;
                                            if (_DocSent != null)
                                            {
                                                // Each reopened document is released immediately
                                                // after export.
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
                    // Reports the Sent source path, the view's entry count and the destination
                    // folder's item count.
                    addFolderReport(m_strNsfFolderPath, _SentView.AllEntries.Count.ToString(), m_objDestFolder.Items.Count.ToString());
                }
                catch (Exception ex)
                {
                    // A skipped or failed Sent section leaves the Drafts section unaffected.
                    m_objLogFile.Error("[Get Sent Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }
                #endregion

                #region DRAFTS

                try
                {
                    // Per-folder count reset for Drafts.
                    m_iPstMailCnt = 0;
                    _DraftsView = _serverDatabase.GetView("($Drafts)");
                    // Drafts uses the same config-key lookup with "Drafts" as the fallback name.
                    strReportDisplayFolderName = ConfigurationManager.AppSettings["Drafts"];
                    if (strReportDisplayFolderName == "" || strReportDisplayFolderName == null)
                        strReportDisplayFolderName = "Drafts";
                    strOriginalFolderName = strReportDisplayFolderName;
                    // This section does not set m_strNsfFolderPath, and its report below passes
                    // the display name instead.
                    if (_DraftsView != null)
                    {
                        // The Drafts destination folder is created before any documents are read.
                        createMailTypeFolders(iLevel, strReportDisplayFolderName, strOriginalFolderName);
                        _DocDrafts = _DraftsView.GetFirstDocument();

                        if (_DocDrafts != null)
                        {
                            int iChildCnt, iCnt;

                            iChildCnt = 0; iCnt = 0;
                            ArrayList strArrayOfIds = null;

                            if (_DraftsView.AllEntries.Count > 0)
                            {
                                iChildCnt = _DraftsView.AllEntries.Count;
                                strArrayOfIds = new ArrayList();

                                try
                                {
                                    // Capped by the entry count and ended early by a null next
                                    // document, as in the other first passes.
                                    while (iCnt < iChildCnt)
                                    {
                                        if (m_ExportFilter.EmailDateFilter)
                                        {
                                            DateTime strRecFrom = DateTime.MinValue;
                                            // Drafts use the same order as the Inbox:
                                            // DeliveredDate first, then PostedDate.
                                            if (!((object[])_DocDrafts.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                                            {
                                                if (!String.IsNullOrEmpty(((object[])_DocDrafts.GetItemValue("DeliveredDate"))[0].ToString()))
                                                {
                                                    strRecFrom = (DateTime)((object[])_DocDrafts.GetItemValue("DeliveredDate"))[0];
                                                }
                                                else
                                                {
                                                    strRecFrom = DateTime.MinValue;
                                                }
                                            }
                                            // A draft with neither date keeps MinValue, so with
                                            // the filter on it is kept only if the range starts at
                                            // MinValue.
                                            if (strRecFrom == DateTime.MinValue)
                                            {
                                                if (!((object[])_DocDrafts.GetItemValue("PostedDate"))[0].Equals(System.DBNull.Value))
                                                {
                                                    if (!String.IsNullOrEmpty(((object[])_DocDrafts.GetItemValue("PostedDate"))[0].ToString()))
                                                    {
                                                        strRecFrom = (DateTime)((object[])_DocDrafts.GetItemValue("PostedDate"))[0];
                                                    }
                                                    else
                                                    {
                                                        strRecFrom = DateTime.MinValue;
                                                    }
                                                }
                                            }
                                            // Inclusive, date-only range check; the times of day
                                            // on either bound are ignored.
                                            if (strRecFrom.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && strRecFrom.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                            {
                                                strArrayOfIds.Add(_DocDrafts.NoteID);
                                            }
                                        }
                                        else
                                        {
                                            strArrayOfIds.Add(_DocDrafts.NoteID);
                                        }
                                        // Current draft saved so it can be released after the view
                                        // moves past it.
                                        Domino.NotesDocument doctmp = _DocDrafts;
                                        _DocDrafts = _DraftsView.GetNextDocument(_DocDrafts);
                                        Marshal.ReleaseComObject(doctmp);
                                        if (_DocDrafts == null)
                                            break;
                                        iCnt++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("[Drafts While Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                                // Releases a draft left held by an exception in the first pass.
                                if (_DocDrafts != null)
                                {
                                    Marshal.ReleaseComObject(_DocDrafts);
                                }
                                _DocDrafts = null;
                                try
                                {
                                    // Second pass: each draft ID is reopened, exported if found,
                                    // and released before the next one.
                                    for (int iInCnt = 0; iInCnt < strArrayOfIds.Count; iInCnt++)
                                    {
                                        _DocDrafts = _serverDatabase.GetDocumentByID(strArrayOfIds[iInCnt].ToString());
                                        if (_DocDrafts != null)
                                        {
                                            //========================= MAIL DETAILS ==================================//
                                            checkMergePSTFileSize(iLevel, strReportDisplayFolderName, strOriginalFolderName,
                                                Redemption.rdoDefaultFolders.olFolderDrafts, false, 0);
                                            // Same order as the other folders: size check first,
                                            // then the row data for this draft.
                                            addMailTableData(attachmentPath, _DocDrafts, iLevel, strReportDisplayFolderName, strOriginalFolderName,
                                                m_notesReader);
                                            //======================= MAIL DETAILS ==================================//
                                        }
                                        // Counts the attempt even when the draft was not found.
                                        iFinalCnt++;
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
                    // Reports using the display name rather than a source path, together with the
                    // view count and the destination item count.
                    addFolderReport(strReportDisplayFolderName, _DraftsView.AllEntries.Count.ToString(), m_objDestFolder.Items.Count.ToString());
                }
                catch (Exception ex)
                {
                    // Logged, and processing continues with Trash.
                    m_objLogFile.Error("[Get Draft Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }

                #endregion

                #region TRASH

                try
                {
                    // Per-folder count reset for Trash.
                    m_iPstMailCnt = 0;
                    // Trash is read only when Email_DeletedItems is false; otherwise only the
                    // report call at the end of the section runs.
                    if (!m_ExportFilter.Email_DeletedItems)
                    {
                        _TrashView = _serverDatabase.GetView("($Trash)");
                        strReportDisplayFolderName = ConfigurationManager.AppSettings["Deleted Items"];
                        if (strReportDisplayFolderName == "" || strReportDisplayFolderName == null)
                            strReportDisplayFolderName = "Deleted Items";
                        strOriginalFolderName = strReportDisplayFolderName;

                        if (_TrashView != null)
                        {
                            // Set for use by later code, but this section's own report passes the
                            // display name.
                            m_strNsfFolderPath = "Trash";
                            createMailTypeFolders(iLevel, strReportDisplayFolderName, strOriginalFolderName);
                            // The entry count is logged twice, here and after the first-document
                            // check, so it appears even when the view has no first document.
                            m_objLogFile.Debug("Trash Count ::" + _TrashView.AllEntries.Count);
                            _DocTrash = _TrashView.GetFirstDocument();

                            if (_DocTrash != null)
                            {
                                int iChildCnt, iCnt;
                                iChildCnt = 0; iCnt = 0;
                                ArrayList strArrayOfIds = null;

                                m_objLogFile.Debug("Trash Count ::" + _TrashView.AllEntries.Count);

                                if (_TrashView.AllEntries.Count > 0)
                                {
                                    iChildCnt = _TrashView.AllEntries.Count;
                                    strArrayOfIds = new ArrayList();
                                    try
                                    {
                                        // Capped by the entry count and ended early by a null next
                                        // document, as in the other first passes.
                                        while (iCnt < iChildCnt)
                                        {
                                            if (m_ExportFilter.EmailDateFilter)
                                            {
                                                DateTime strRecFrom = DateTime.MinValue;
                                                // Trash uses the same order as the Inbox:
                                                // DeliveredDate first, then PostedDate.
                                                if (!((object[])_DocTrash.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                                                {
                                                    if (!String.IsNullOrEmpty(((object[])_DocTrash.GetItemValue("DeliveredDate"))[0].ToString()))
                                                    {
                                                        strRecFrom = (DateTime)((object[])_DocTrash.GetItemValue("DeliveredDate"))[0];
                                                    }
                                                    else
                                                    {
                                                        strRecFrom = DateTime.MinValue;
                                                    }
                                                }
                                                if (strRecFrom == DateTime.MinValue)
                                                {
                                                    if (!((object[])_DocTrash.GetItemValue("PostedDate"))[0].Equals(System.DBNull.Value))
                                                    {
                                                        if (!String.IsNullOrEmpty(((object[])_DocTrash.GetItemValue("PostedDate"))[0].ToString()))
                                                        {
                                                            strRecFrom = (DateTime)((object[])_DocTrash.GetItemValue("PostedDate"))[0];
                                                        }
                                                        else
                                                        {
                                                            strRecFrom = DateTime.MinValue;
                                                        }
                                                    }
                                                }
                                                // Same inclusive, date-only range as the other
                                                // folders.
                                                if (strRecFrom.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && strRecFrom.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                                {
                                                    strArrayOfIds.Add(_DocTrash.NoteID);
                                                }
                                            }
                                            else
                                            {
                                                strArrayOfIds.Add(_DocTrash.NoteID);
                                            }

                                            Domino.NotesDocument doctmp = _DocTrash;
                                            _DocTrash = _TrashView.GetNextDocument(_DocTrash);
                                            // Released only after GetNextDocument has used it as
                                            // its position.
                                            Marshal.ReleaseComObject(doctmp);
                                            if (_DocTrash == null)
                                                break;
                                            iCnt++;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("[Trash While Loop] ::" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }
                                    // Releases a trash document left held by an exception in the
                                    // first pass.
                                    if (_DocTrash != null)
                                    {
                                        Marshal.ReleaseComObject(_DocTrash);
                                    }
                                    _DocTrash = null;
                                    try
                                    {
                                        // Second pass over the collected trash IDs; missing
                                        // documents are skipped without being counted.
                                        for (int iInCnt = 0; iInCnt < strArrayOfIds.Count; iInCnt++)
                                        {
                                            _DocTrash = _serverDatabase.GetDocumentByID(strArrayOfIds[iInCnt].ToString());
                                            if (_DocTrash != null)
                                            {
                                                //========================= MAIL DETAILS ==================================//
                                                checkMergePSTFileSize(iLevel, strReportDisplayFolderName, strOriginalFolderName, Redemption.rdoDefaultFolders.olFolderDeletedItems, false, 0);
                                                addMailTableData(attachmentPath, _DocTrash, iLevel, strReportDisplayFolderName, strOriginalFolderName, m_notesReader);
                                                //======================= MAIL DETAILS ==================================//
                                            }
                                            iFinalCnt++;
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
                    // Like Drafts, the report is keyed by the display name.
                    addFolderReport(strReportDisplayFolderName, _TrashView.AllEntries.Count.ToString(), m_objDestFolder.Items.Count.ToString());
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[Get Trash Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }

                #endregion

                #region JUNK MAILS

                try
                {
                    // Per-folder count reset for Junk; unlike the other sections, this count is
                    // what the Junk report passes as the destination figure.
                    m_iPstMailCnt = 0;
                    _JunkMailsView = _serverDatabase.GetView("($JunkMail)");
                    strReportDisplayFolderName = "Junk E-mail";
                    // The config value replaces the literal assigned just above; the literal takes
                    // effect again only through the empty-or-null fallback.
                    strReportDisplayFolderName = ConfigurationManager.AppSettings["Junk E-mail"];
                    if (strReportDisplayFolderName == "" || strReportDisplayFolderName == null)
                        strReportDisplayFolderName = "Junk E-mail";
                    strOriginalFolderName = strReportDisplayFolderName;

                    if (_JunkMailsView != null)
                    {
                        // Stored as the source path passed to the Junk report.
                        m_strNsfFolderPath = "JunkMail";
                        createMailTypeFolders(iLevel, strReportDisplayFolderName, strOriginalFolderName);
                        // The first document gates the rest of the section; a Junk view with no
                        // documents is reported without running either pass.
                        _DocJunk = _JunkMailsView.GetFirstDocument();

                        if (_DocJunk != null)
                        {
                            int iChildCnt, iCnt;

                            iChildCnt = 0; iCnt = 0;
                            ArrayList strArrayOfIds = null;

                            if (_JunkMailsView.AllEntries.Count > 0)
                            {
                                iChildCnt = _JunkMailsView.AllEntries.Count;
                                strArrayOfIds = new ArrayList();
                                try
                                {
                                    while (iCnt < iChildCnt)
                                    {
                                        if (m_ExportFilter.EmailDateFilter)
                                        {
                                            DateTime strRecFrom = DateTime.MinValue;
                                            // Junk mail uses the same order as the Inbox:
                                            // DeliveredDate first, then PostedDate.
                                            if (!((object[])_DocJunk.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                                            {
                                                if (!String.IsNullOrEmpty(((object[])_DocJunk.GetItemValue("DeliveredDate"))[0].ToString()))
                                                {
                                                    strRecFrom = (DateTime)((object[])_DocJunk.GetItemValue("DeliveredDate"))[0];
                                                }
                                                else
                                                {
                                                    strRecFrom = DateTime.MinValue;
                                                }
                                            }
                                            if (strRecFrom == DateTime.MinValue)
                                            {
                                                if (!((object[])_DocJunk.GetItemValue("PostedDate"))[0].Equals(System.DBNull.Value))
                                                {
                                                    if (!String.IsNullOrEmpty(((object[])_DocJunk.GetItemValue("PostedDate"))[0].ToString()))
                                                    {
                                                        strRecFrom = (DateTime)((object[])_DocJunk.GetItemValue("PostedDate"))[0];
                                                    }
                                                    else
                                                    {
                                                        strRecFrom = DateTime.MinValue;
                                                    }
                                                }
                                            }
                                            // Inclusive, date-only range check, as in the other
                                            // sections.
                                            if (strRecFrom.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && strRecFrom.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                            {
                                                strArrayOfIds.Add(_DocJunk.NoteID);
                                            }
                                        }
                                        else
                                        {
                                            strArrayOfIds.Add(_DocJunk.NoteID);
                                        }
                                        Domino.NotesDocument doctmp = _DocJunk;
                                        _DocJunk = _JunkMailsView.GetNextDocument(_DocJunk);
                                        // The previous junk document is released after the view
                                        // has moved past it.
                                        Marshal.ReleaseComObject(doctmp);
                                        if (_DocJunk == null)
                                            break;
                                        iCnt++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("[Junk While Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                                // Releases a junk document left held by an exception in the first
                                // pass.
                                if (_DocJunk != null)
                                {
                                    Marshal.ReleaseComObject(_DocJunk);
                                }
                                _DocJunk = null;
                                try
                                {
                                    // Each junk ID is reopened, exported if found, and released
                                    // before the next one.
                                    for (int iInCnt = 0; iInCnt < strArrayOfIds.Count; iInCnt++)
                                    {
                                        _DocJunk = _serverDatabase.GetDocumentByID(strArrayOfIds[iInCnt].ToString());
                                        if (_DocJunk != null)
                                        {
                                            //========================= MAIL DETAILS ==================================//
                                            checkMergePSTFileSize(iLevel, strReportDisplayFolderName, strOriginalFolderName, Redemption.rdoDefaultFolders.olFolderJunk, false, 0);
                                            addMailTableData(attachmentPath, _DocJunk, iLevel, strReportDisplayFolderName, strOriginalFolderName, m_notesReader);
                                            //======================= MAIL DETAILS ==================================//
                                        }
                                        iFinalCnt++;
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
                    // Unlike the other sections, the third argument is m_iPstMailCnt, the
                    // per-folder count reset at the start of this section, rather than the
                    // destination folder's item count.
                    addFolderReport(m_strNsfFolderPath, _JunkMailsView.AllEntries.Count.ToString(), m_iPstMailCnt.ToString());
                }
                catch (Exception ex)
                {
                    // Logged, and execution moves on to the shared release block below.
                    m_objLogFile.Error("[Get Junk Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }

                #endregion

                #region Junk variable clean

                // Releases any document still held by a section that failed between reopening a
                // document and releasing it.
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

                // Cleared after release, so no field keeps pointing at an object whose wrapper has
                // already been released.
                _DocInbox = null;
                _DocSent = null;
                _DocDrafts = null;
                _DocTrash = null;
                _DocJunk = null;

                // The views are released last, after all documents taken from them.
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

                // Cleared so that a later call does not try to release a view twice.
                _InboxView = null;
                _SentView = null;
                _DraftsView = null;
                _TrashView = null;
                _JunkMailsView = null;

                #endregion
            }
            catch (Exception ex)
            {
                // Reached only if the release block itself throws, since each folder section
                // catches its own errors.
                m_objLogFile.Error("NsfToPstConversion class -> getMailTable() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method make the empty mail item to add in table
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void addIntoBlankMailTable(int parentID, string FolderName, string FolderPath)
        {
            // Adds one row of 57 positional values: the parent ID, folder name and folder path
            // first, DateTime.MinValue at index 7, the string "True" at index 30, false flags, and
            // zeros at indexes 53 to 55. The order must match MailTable's columns, and Rows.Add
            // throws if more values are given than the table has columns.
            MailTable.Rows.Add(new object[] { 
                                parentID, FolderName, FolderPath, null, null,
                                null, null, DateTime.MinValue, null, null,
                                null, null, null, null, null,
                                null, null, null, null, null,
                                null, null, null, null, null,
                                null, null, null, null, null,
                                "True", null, null, null, null,
                                null, null, null, null, null,
                                null, false, false, false, false,
                                false, false, false, false, false,
                                false, false, false, 0, 0,
                                0, false });
        }

        /// <summary>
        /// Read the document links of the mail and create a link file for each one
        /// </summary>
        /// <param name="CurDocInbox"></param>
        /// <param name="Subject"></param>
        /// <param name="NDLPathList"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void readDocLinkMails(NotesDocument CurDocInbox, string Subject, out ArrayList NDLPathList)
        {
            // The link fields below are overwritten on each loop pass; only the path each
            // createNDLFile call produces is kept.
            NotesRichTextItem rtitem = null;
            NotesRichTextNavigator NRTNav;
            NotesRichTextDoclink NRTdoclink;
            string NDLDBType = null;
            string NDLComment = null;
            string NDLDsplayText = null;
            string NDLDBReplicaId = null;
            string NDLViewId = null;
            string NDLDocId = null;
            // The output list is created before the try block, so the caller always gets a list:
            // it is empty when the mail has no links or the Body cannot be read, and partly filled
            // when an error occurs midway.
            NDLPathList = null;
            NDLPathList = new ArrayList();
            try
            {
                // The cast assumes Body is a rich-text item; a missing or plain-text Body throws
                // here or in CreateNavigator and is logged by the outer handler.
                rtitem = (NotesRichTextItem)CurDocInbox.GetFirstItem("Body");
                NRTNav = rtitem.CreateNavigator();
                // FindFirstElement only tests whether any doc link exists, and GetFirstElement
                // then fetches it.
                bool boolResult = NRTNav.FindFirstElement(RT_ELEM.RTELEM_TYPE_DOCLINK);
                if (boolResult == true)
                {
                    NRTdoclink = (NotesRichTextDoclink)NRTNav.GetFirstElement(RT_ELEM.RTELEM_TYPE_DOCLINK);
                    while (NRTdoclink != null)
                    {//link
                        string strNDLPath = null;
                        // An empty server hint means no server was recorded for the link, so the
                        // link type is written as "Local"; otherwise the server hint itself is
                        // used.
                        if (NRTdoclink.ServerHint == "")
                        {
                            NDLDBType = "Local";
                        }
                        else
                        {
                            NDLDBType = NRTdoclink.ServerHint;
                        }
                        // Copies the link's comment, hotspot text, database replica ID, view UNID
                        // and document UNID. Every value except the hotspot text is passed to
                        // createNDLFile.
                        NDLComment = NRTdoclink.DisplayComment;
                        NDLDsplayText = NRTdoclink.HotSpotText;
                        NDLDBReplicaId = NRTdoclink.DBReplicaID;
                        NDLViewId = NRTdoclink.ViewUNID;
                        NDLDocId = NRTdoclink.DocUNID;

                        // createNDLFile writes one link file per doc link and returns its path.
                        // The paths are collected in link order, so the caller can match them to
                        // the links in the Body.
                        createNDLFile(NDLDBType, NDLDBReplicaId, NDLViewId, NDLDocId, NDLComment, out strNDLPath);
                        NDLPathList.Add(strNDLPath);
                        try
                        {
                            // The second argument, 1, asks for the next doc link after the current
                            // position. The loop ends when this gives null or throws.
                            NRTdoclink = (NotesRichTextDoclink)NRTNav.GetNextElement(RT_ELEM.RTELEM_TYPE_DOCLINK, 1);

                        }
                        catch (Exception e)
                        {
                            // An exception while moving to the next link ends the walk but keeps
                            // every path collected so far.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> readDocLinkMails() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                // The subject is logged with the error so the failing mail can be found.
                m_objLogFile.Debug("Subject Name :: " + Subject);
            }
        }


        #endregion
    }
    #endregion
}

/*
 * Removes encryption from Notes mail documents and exports sent mail into a PST store.
 * RemoveEncryption opens its own Notes session with the password, walks the inbox and sent views,
 * strips the encryption items from each encrypted document and saves it, keeping the session,
 * views and current document in class fields. exportSentItems reads the sent view of
 * _serverDatabase in two passes. The first pass collects the NoteIDs that pass the optional date
 * filter, releasing each COM document as it goes. The second reloads each document by ID and hands
 * it to addMailTableData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using log4net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Diagnostics;
using Redemption;

namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region EncryptionFunctionsOfLotus

        /// <summary>
        /// Strips the encryption items from every encrypted document in the inbox and sent views,
        /// saving each in place. Failures in one view are logged without stopping the other, and a
        /// missing inbox view skips straight to the sent view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveEncryption(string nsfPath, string nsfPassword)
        {
            try
            {
                Stopwatch watch = new Stopwatch();
                watch.Start();

                _EncryptionNotesSession = new Domino.NotesSession();
                _EncryptionNotesSession.Initialize(nsfPassword);
                // The session must be initialized with the password before any database call; the
                // final false means GetDatabase does not create a database when none exists at
                // nsfPath.
                _EncryptionDatabase = _EncryptionNotesSession.GetDatabase(@"", nsfPath, false);

                try
                {
                    // A null view skips the inbox walk, so the sent view is still processed.
                    _EInboxView = _EncryptionDatabase.GetView(@"($Inbox)");
                    // Resetting the field first keeps a document from an earlier call from driving
                    // the loop when the view is missing.
                    _EDocInbox = null;
                    if (_EInboxView != null)
                        _EDocInbox = _EInboxView.GetFirstDocument();
                    while (_EDocInbox != null)
                    {
                        if (_EDocInbox.IsEncrypted)
                        {
                            // All four items are removed before one save. Save(true, false, false)
                            // forces the write even if the document changed since it was read,
                            // does not save it as a response and does not mark it read.
                            _EDocInbox.RemoveItem("$Seal");
                            _EDocInbox.RemoveItem("$SealData");
                            _EDocInbox.RemoveItem("SecretEncryptionKeys");
                            _EDocInbox.RemoveItem("Encrypt");
                            _EDocInbox.Save(true, false, false);
                        }
                        // The next document is fetched from the still-open current document after
                        // it has been saved.
                        _EDocInbox = _EInboxView.GetNextDocument(_EDocInbox);
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(@"[Remove Inbox Encryption] ::" + ex.Message);
                    m_objLogFile.Error(@"Stack Strace ::" + ex.StackTrace);
                }

                try
                {
                    _ESentView = _EncryptionDatabase.GetView("($Sent)");
                    // Returning here bypasses the field reset below, so the session and inbox
                    // fields keep their values.
                    if (_ESentView == null)
                        return;
                    _EDocSent = _ESentView.GetFirstDocument();
                    while (_EDocSent != null)
                    {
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
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(@"[Remove SentItems Encryption] ::" + ex.Message);
                    m_objLogFile.Error(@"Stack Strace ::" + ex.StackTrace);
                }

                // These references are only dropped, not passed to ReleaseComObject, and
                // _EncryptionDatabase is left set.
                _EncryptionNotesSession = null;
                _EDocSent = null;
                _ESentView = null;
                _EDocInbox = null;
                _EInboxView = null;
                watch.Stop();
            }
            catch (Exception ex)
            {
                // This outer catch covers session initialization and database opening, so the file
                // path is logged with the message.
                m_objLogFile.Error(@" NSF Class: RemoveEncryption() : Nsf Name : " + nsfPath);
                m_objLogFile.Error(@" NSF Class: RemoveEncryption() : " + ex.Message);
                m_objLogFile.Error(@"Stack Strace :: " + ex.StackTrace);
            }
        }
#endregion
        #region Functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        void exportSentItems(string attachmentPath)
        {
            try
            {
                // iFolderCounter stays 0 here and is passed unchanged to createMailTypeFolders and
                // addMailTableData.
                int iFolderCounter = 0;
                string sFolderName = null;
                string sContainerClass = null;
                int i = 0;
                try
                {
                    // This view comes from _serverDatabase, not from the database opened by
                    // RemoveEncryption.
                    _SentView = _serverDatabase.GetView(@"($Sent)");
                    sFolderName = "Sent Items";
                    sContainerClass = sFolderName;

                    if (_SentView == null)
                        return;

                    m_objDestFolder = m_objDestPstStore.GetDefaultFolder(rdoDefaultFolders.olFolderSentMail);
                    // createMailTypeFolders runs only when the PST store has no default sent
                    // folder.
                    if (m_objDestFolder == null)
                        createMailTypeFolders(iFolderCounter, sFolderName, sContainerClass);
                    _DocSent = _SentView.GetFirstDocument();
                    // An empty view returns at once; the finally block still releases the view.
                    if (_DocSent == null)
                        return;
                    int SentViewCount = 0;
                    int iEntry = 0;
                    int iDocCount = 0;
                    ArrayList unidlist = null;
                    if (_SentView.AllEntries.Count > 0)
                    {
                        // The entry count caps the walk. With a count of 3, iEntry moves through
                        // 0, 1 and 2, and the break ends the walk earlier if documents run out
                        // first.
                        SentViewCount = _SentView.AllEntries.Count;
                        unidlist = new ArrayList();
                        try
                        {
                            while (iEntry < SentViewCount)
                            {
                                if (m_ExportFilter.EmailDateFilter)
                                {
                                    DateTime senton = DateTime.MinValue;
                                    // PostedDate is tried first. A DBNull or empty value leaves
                                    // senton at MinValue, and DeliveredDate is tried next.
                                    if (!((System.Array)_DocSent.GetItemValue("PostedDate")).GetValue(0).Equals(DBNull.Value))
                                    {
                                        if (!string.IsNullOrEmpty(((System.Array)_DocSent.GetItemValue("PostedDate")).GetValue(0).ToString()))
                                            senton = (DateTime)((System.Array)_DocSent.GetItemValue("PostedDate")).GetValue(0);
                                        else
                                            senton = DateTime.MinValue;
                                    }
                                    if (senton == DateTime.MinValue)
                                    {
                                        if (!((System.Array)_DocSent.GetItemValue("DeliveredDate")).GetValue(0).Equals(DBNull.Value))
                                        {
                                            if (!string.IsNullOrEmpty(((System.Array)_DocSent.GetItemValue("DeliveredDate")).GetValue(0).ToString()))
                                                senton = (DateTime)((System.Array)_DocSent.GetItemValue("DeliveredDate")).GetValue(0);
                                            else
                                                senton = DateTime.MinValue;
                                        }
                                    }
                                    // Both bounds are inclusive on whole days. With From = 1 Jan
                                    // and To = 10 Jan, mail dated 1–10 Jan is kept. A MinValue
                                    // date never passes, unless From is also MinValue.
                                    if (((senton.Date >= m_ExportFilter.Email_ReceivedOn_From.Date) && (senton.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)))
                                        unidlist.Add(_DocSent.NoteID);
                                }
                                else
                                    unidlist.Add(_DocSent.NoteID);
                                // The current document is kept in temp because GetNextDocument
                                // needs it. It can be released only after the next one is fetched.
                                Domino.NotesDocument temp = _DocSent;
                                _DocSent = _SentView.GetNextDocument(_DocSent);
                                // The previous document is released here, also when the walk
                                // ends and the loop breaks.
                                Marshal.ReleaseComObject(temp);
                                if (_DocSent == null)
                                    break;
                                iEntry++;
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("[Sent While Loop] ::" + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }

                        // A document is still held here when the walk stops at the entry count or
                        // on an exception.
                        if (_DocSent != null)
                            Marshal.ReleaseComObject(_DocSent);
                        _DocSent = null;
                        try
                        {
                            // IDs are collected before any export, so each document is reloaded by
                            // NoteID in a separate pass. iDocCount counts IDs that no longer
                            // resolve to a document.
                            for (int iUnid = 0; iUnid < unidlist.Count; iUnid++)
                            {
                                _DocSent = _serverDatabase.GetDocumentByID(unidlist[iUnid].ToString());
                                if (_DocSent == null)
                                    iDocCount++;

                                if (_DocSent != null)
                                    addMailTableData(attachmentPath, _DocSent, iFolderCounter, sFolderName, sContainerClass, m_notesReader);
                                i++;

                                // Each document is released right after addMailTableData and the
                                // field cleared, so the finally block does not release it twice.
                                if (_DocSent != null)
                                    Marshal.ReleaseComObject(_DocSent);
                                _DocSent = null; ;
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("[Sent For Loop] ::" + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[Get Sent Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }
                finally
                {
                    // The finally block also runs on the early returns, releasing whatever
                    // document and view are still held.
                    if (_DocSent != null)
                        Marshal.ReleaseComObject(_DocSent);
                    _DocSent = null;
                    if (_SentView != null)
                        Marshal.ReleaseComObject(_SentView);
                    _SentView = null;
                }
            }
            catch (Exception ex)
            {
                // This outer catch logs anything the inner handlers did not catch, including
                // failures in the finally block.
                m_objLogFile.Error(" NSFToPst Class: exportSentItemsOnly() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace :: " + ex.StackTrace);
            }
        }
        #endregion
    }
}

/*
 * Copies the contacts and journal entries of a Notes database into mailbox folders, extracts a
 * document's file attachments to disk, maps Notes delivery priority to Outlook importance and
 * writes document link files. For contacts and journal entries, a view is chosen with a fallback,
 * the target folder is created, getViewNoteIDs collects the NoteIDs, and each document is fetched
 * by ID and handed to a method that releases it. Counts then go to addFolderReport, and the view
 * field is released and cleared. Attachment extraction shares the m_siAttachCnt counter across
 * documents to name the folders used for clashing file names.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Domino;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Follow-up status of a mail; the values are the Notes FollowUpStatus codes
    /// </summary>
    internal enum ShieldMessageStatus
    {
        Delivered = 1,
        Read = 2,
        NoTrackingRequested = 3
    }

    /// <summary>
    /// Folder types used when creating folders
    /// </summary>
    internal enum ePSTFolderType
    {
        /// <summary>
        /// Takes its number from Redemption's rdoDefaultFolders, so a cast between the two enums
        /// keeps the same folder value.
        /// </summary>
        olFolderJournal = (int)Redemption.rdoDefaultFolders.olFolderJournal
    }

    /// <summary>
    /// Contacts, journal and attachments of the NSF for the Exchange mailbox
    /// </summary>
    partial class NsfToExchangeConversion
    {
        #region Contacts and Journal
        /// <summary>
        /// Copies the contacts of ($People) or ($Contacts) into the mailbox's contacts folder
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getContactTable()
        {
            // Runs before the try block, so an exception from it is not logged here and goes to
            // the caller.
            createContactTable();
            try
            {
                string strFolderName = ConfigurationManager.AppSettings.Get("Contact");
                // A missing or empty Contact setting falls back to the folder name "Contacts".
                if (strFolderName == "" || strFolderName == null)
                {
                    strFolderName = "Contacts";
                }
                // The code treats a null result as "view not present" and then tries ($Contacts).
                _ContactsView = _serverDatabase.GetView("($People)");
                if (_ContactsView == null)
                {
                    _ContactsView = _serverDatabase.GetView("($Contacts)");
                }
                // Runs even when neither view was found, so the folder is still created before the
                // null check below.
                createContactTypeFolders(0, strFolderName, strFolderName);
                if (_ContactsView != null)
                {
                    // All NoteIDs are gathered before any conversion starts, so each document is
                    // fetched afresh by ID rather than walked through the view.
                    foreach (object objNoteID in getViewNoteIDs(_ContactsView))
                    {
                        // addContactTableData releases the document.
                        _ContactsDoc = _serverDatabase.GetDocumentByID(objNoteID.ToString());
                        addContactTableData(_ContactsDoc);
                        // Only clears the field, because the COM object was already released
                        // inside addContactTableData.
                        _ContactsDoc = null;
                    }
                    // The source figure is the view's full entry count, not the number of NoteIDs
                    // read, so the two differ when getViewNoteIDs stops early.
                    addFolderReport(m_strNsfFolderPath, _ContactsView.AllEntries.Count.ToString(), m_iPstContactCount.ToString());
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> getContactTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            // Placed after the try/catch so the view is released on both the success and the
            // failure path.
            if (_ContactsView != null)
            {
                Marshal.ReleaseComObject(_ContactsView);
            }
            _ContactsView = null;
        }

        /// <summary>
        /// Copies the "JournalEntry" documents of ($Journal), or of ($All) without it, into the mailbox's journal folder
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getJournalTable()
        {
            // Counts only documents whose Form is "JournalEntry", since the ($All) fallback holds
            // documents of every form.
            int iJournalCount = 0;
            try
            {
                string strFolderName = ConfigurationManager.AppSettings["Journal"];
                if (strFolderName == "" || strFolderName == null)
                {
                    strFolderName = "Journal";
                }
                _JournalView = _serverDatabase.GetView("($Journal)");
                if (_JournalView == null)
                {
                    _JournalView = _serverDatabase.GetView("($All)");
                }
                createJournalTypeFolders(0, strFolderName, strFolderName);
                if (_JournalView != null)
                {
                    foreach (object objNoteID in getViewNoteIDs(_JournalView))
                    {
                        _JournalDoc = _serverDatabase.GetDocumentByID(objNoteID.ToString());
                        // An empty Form item makes the [0] index throw, which ends the whole loop
                        // in the catch block below.
                        if (_JournalDoc != null && ((object[])_JournalDoc.GetItemValue("Form"))[0] as string == "JournalEntry")
                        {
                            iJournalCount++;
                            // addJournalTableData releases the document.
                            addJournalTableData(_JournalDoc);
                        }
                        else if (_JournalDoc != null)
                        {
                            // Documents of other forms are released here, because no other method
                            // takes ownership of them.
                            Marshal.ReleaseComObject(_JournalDoc);
                        }
                        _JournalDoc = null;
                    }
                    // Unlike contacts, the source figure is the count of JournalEntry documents
                    // found, not the view's entry count.
                    addFolderReport(m_strNsfFolderPath, iJournalCount.ToString(), m_iPstJournalCount.ToString());
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> getJournalTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            if (_JournalView != null)
            {
                Marshal.ReleaseComObject(_JournalView);
            }
            _JournalView = null;
        }

        /// <summary>
        /// NoteIDs of the view's documents (15 at most in the demo version)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList getViewNoteIDs(NotesView p_objView)
        {
            ArrayList arrNoteIDs = new ArrayList();
            NotesDocument objDoc = p_objView.GetFirstDocument();
            // The entry count is a second bound on the walk, besides the null that ends the view.
            while (objDoc != null && arrNoteIDs.Count < p_objView.AllEntries.Count)
            {
                arrNoteIDs.Add(objDoc.NoteID);
                // The break comes before the release, so the document held at that point is
                // released after the loop. For example, adding the 15th NoteID makes Count 15,
                // which is greater than 14, and the loop stops.
                if (m_bIsDemoVersion && arrNoteIDs.Count > 14) break;
                // The next document is fetched before the current one is released, because
                // GetNextDocument uses the current document as its position.
                NotesDocument objNextDoc = p_objView.GetNextDocument(objDoc);
                Marshal.ReleaseComObject(objDoc);
                objDoc = objNextDoc;
            }
            // Only the break path reaches here with a document, since the normal end leaves objDoc
            // null.
            if (objDoc != null)
            {
                Marshal.ReleaseComObject(objDoc);
            }
            return arrNoteIDs;
        }
        #endregion

        #region Attachments
        /// <summary>
        /// Extracts the document's attachments and returns their paths joined with ';', or null when there is none
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getAttachment(NotesDocument p_objDoc, string p_strFolderName, string p_strAttachmentPath)
        {
            ArrayList arrPaths = getMailAttachments(p_objDoc, p_strFolderName, p_strAttachmentPath, "");
            // For example, paths "C:\a\x.pdf" and "C:\a\y.doc" give "C:\a\x.pdf;C:\a\y.doc". An
            // empty list gives null, not "".
            return arrPaths.Count > 0 ? string.Join(";", (string[])arrPaths.ToArray(typeof(string))) : null;
        }

        /// <summary>
        /// Extracts the attachments of every $FILE item under p_strAttachmentPath (a name already there goes into a new Dup_N folder)
        /// </summary>
        /// <returns>Paths of the extracted files</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList getMailAttachments(NotesDocument p_objDoc, string p_strFolderName, string p_strAttachmentPath, string p_strSubject)
        {
            ArrayList arrPaths = new ArrayList();
            // Names seen in this document only, so a name that repeats within one document is
            // extracted just once.
            ArrayList arrNames = new ArrayList();
            try
            {
                foreach (object objItem in (object[])p_objDoc.Items)
                {
                    NotesItem objNotesItem = objItem as NotesItem;
                    // The compare upper-cases the name first, so "$file" matches as well.
                    if (objNotesItem == null || objNotesItem.Name.ToUpper() != "$FILE") continue;
                    foreach (object objValue in (object[])objNotesItem.Values)
                    {
                        // A null value stops reading the rest of this item's values.
                        if (objValue == null) break;
                        NotesEmbeddedObject objAttachment = p_objDoc.GetAttachment(objValue.ToString());
                        if (objAttachment == null) continue;
                        // The name keeps what follows its last ',', loses invalid characters and is cut to 49 characters plus extension.
                        string strName = (objAttachment.Name ?? "").Replace('\t', '_');
                        // For example, "a,b,report.pdf" keeps "report.pdf". With no comma,
                        // LastIndexOf gives -1, and -1 + 1 = 0 keeps the whole name.
                        strName = strName.Substring(strName.LastIndexOf(',') + 1);
                        foreach (char chInvalid in Path.GetInvalidFileNameChars())
                        {
                            strName = strName.Replace(chInvalid, '_');
                        }
                        // Base names over 50 characters are cut to 49. For example, a 60-character
                        // base plus ".pdf" becomes 49 characters plus ".pdf", while a 50-character
                        // base is left unchanged.
                        if (Path.GetFileNameWithoutExtension(strName).Length > 50)
                        {
                            strName = Path.GetFileNameWithoutExtension(strName).Substring(0, 49) + Path.GetExtension(strName);
                        }
                        if (strName != "" && !arrNames.Contains(strName))
                        {
                            arrNames.Add(strName);
                            string strPath = Path.Combine(p_strAttachmentPath, strName);
                            // A file left by an earlier document is not overwritten. Instead the
                            // shared counter is incremented first, and the file goes into a newly
                            // created Dup_N folder named from it.
                            if (File.Exists(strPath))
                            {
                                m_siAttachCnt++;
                                string strDupFolder = Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);
                                Directory.CreateDirectory(strDupFolder);
                                strPath = Path.Combine(strDupFolder, strName);
                            }
                            try
                            {
                                // A failed extraction is logged and reported, its path is left
                                // out, and the loop goes on with the next attachment.
                                objAttachment.ExtractFile(strPath);
                                arrPaths.Add(strPath);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error("NsfToExchangeConversion class -> getMailAttachments()[ExtractFile] :: " + ex.Message);
                                m_objLogFile.Error(" Folder Name     :: " + p_strFolderName);
                                m_objLogFile.Error(" Attachment Name :: " + strName);
                                updateMigrationLogFile(m_strNsfFolderPath, p_strSubject, strName, "", "getMailAttachments()[ExtractFile] :: " + ex.Message, p_objDoc.NoteID);
                            }
                        }
                        // Releases every attachment object that was fetched, including ones
                        // skipped as duplicates or with empty names.
                        Marshal.ReleaseComObject(objAttachment);
                    }
                }
            }
            catch (Exception ex)
            {
                // The paths extracted before the failure are still returned below.
                m_objLogFile.Error("NsfToExchangeConversion class -> getMailAttachments() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                m_objLogFile.Error("Subject Name : " + p_strSubject);
                updateMigrationLogFile(m_strNsfFolderPath, p_strSubject, "", "", "getMailAttachments() :: " + ex.Message, p_objDoc.NoteID);
            }
            return arrPaths;
        }
        #endregion

        #region Mail Utilities
        /// <summary>
        /// Outlook importance (2 high, 1 normal, 0 low) of a Notes DeliveryPriority (H, N, L)
        /// </summary>
        /// <param name="p_iCurrent">Value kept for an unknown priority</param>
        /// <param name="p_strPriority">DeliveryPriority item</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int getDeliveryPriority(int p_iCurrent, string p_strPriority)
        {
            // A null priority becomes "", which maps to normal (1). For example, "h" gives 2, and
            // an unknown "X" returns p_iCurrent unchanged.
            switch ((p_strPriority ?? "").ToUpper())
            {
                case "H": return 2;
                case "L": return 0;
                case "N":
                case "": return 1;
            }
            return p_iCurrent;
        }

        /// <summary>
        /// Writes a Notes document link file (.ndl) in the attachment folder
        /// </summary>
        /// <param name="p_strNDLPath">Path of the written file, null on failure</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createNDLFile(string p_strServer, string p_strReplicaId, string p_strViewId, string p_strDocId, string p_strComment, out string p_strNDLPath)
        {
            // Set before the try so the out parameter is assigned even when writeNDLFile throws,
            // and the caller then receives null.
            p_strNDLPath = null;
            try
            {
                p_strNDLPath = NsfToPstConversion.writeNDLFile(m_strAttachmentPath, p_strServer, p_strReplicaId, p_strViewId, p_strDocId, p_strComment);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> createNDLFile() :: " + ex.Message);
            }
        }
        #endregion
    }
}

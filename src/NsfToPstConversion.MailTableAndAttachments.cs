/*
 * Builds the typed table that holds mail fields, writes Notes document attachments to disk, and
 * copies journal entries into the PST output. The four attachment routines follow one path: they
 * look up each embedded object by name, clean the name, write the file into the attachment folder,
 * or into a new Dup_N subfolder when that name is already taken, and then release the COM object.
 * They differ in where the names come from and in what they return: a ';'-joined string, or an
 * ArrayList of paths. All of them share the static counter m_siAttachCnt and the static log
 * m_objLogFile. getJournalTable first collects note IDs from a view, then reopens each document to
 * add journal entries to the archive, and ends with a folder report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Diagnostics;
using System.Management.Automation;
using System.Security.Principal;
using System.Windows.Forms;
using Domino;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using log4net;
using System.Runtime.Remoting.Messaging;

using System.Runtime.Remoting;
using Redemption;
namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Get Journal From NSF and Add It To Pst
    /// </summary>
    partial class NsfToPstConversion
    {
        #region CREATE MAIL TABLE
        /// <summary>
        /// Builds an empty mail table with a fixed set of typed columns. Rows added later must
        /// match these types, for example DateTime for DeliveredDate and bool for the Is* flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Function To Add Key Value In Mail Table
        /// </summary>
        public void createMailTable()
        {
            try
            {
                // A new DataTable replaces whatever MailTable held before, so rows in an earlier
                // table can no longer be reached through this field.
                MailTable = new DataTable();
                // Column order here sets the order of DataRow.ItemArray, so any code that fills
                // rows by position must follow this sequence. Parent_Id is one of only three int
                // columns. The others are FTSearchScore and FlagStatus.
                MailTable.Columns.Add("Parent_Id", typeof(int));
                MailTable.Columns.Add("Folder_Name", typeof(string));
                MailTable.Columns.Add("Folder_Path", typeof(string));
                // Received stays a string, while DeliveredDate below is a DateTime, so the raw
                // header text and the parsed date live in separate columns.
                MailTable.Columns.Add("Received", typeof(string));
                MailTable.Columns.Add("MIME_Version", typeof(string));
                MailTable.Columns.Add("In_Reply_To", typeof(string));
                MailTable.Columns.Add("References", typeof(string));
                // DeliveredDate is the only DateTime column. A value that cannot be converted to
                // DateTime is rejected by the DataTable when the row field is set.
                MailTable.Columns.Add("DeliveredDate", typeof(DateTime));
                MailTable.Columns.Add("form", typeof(string));
                MailTable.Columns.Add("From", typeof(string));
                MailTable.Columns.Add("AltFrom", typeof(string));
                MailTable.Columns.Add("Logo", typeof(string));
                MailTable.Columns.Add("dLogo", typeof(string));
                MailTable.Columns.Add("UseApplet", typeof(string));
                MailTable.Columns.Add("DefaultMailSaveOptions", typeof(string));
                MailTable.Columns.Add("Query_String", typeof(string));
                MailTable.Columns.Add("ExpandPersonalGroup", typeof(string));
                MailTable.Columns.Add("SendTo", typeof(string));
                MailTable.Columns.Add("CopyTo", typeof(string));
                MailTable.Columns.Add("BlindCopyTo", typeof(string));
                MailTable.Columns.Add("ConfidentialString", typeof(string));
                MailTable.Columns.Add("Encrypt", typeof(string));
                MailTable.Columns.Add("Sign", typeof(string));
                MailTable.Columns.Add("EnterSendTo", typeof(string));
                MailTable.Columns.Add("EnterCopyTo", typeof(string));
                MailTable.Columns.Add("EnterBlindCopyTo", typeof(string));
                MailTable.Columns.Add("Subject", typeof(string));
                MailTable.Columns.Add("Body", typeof(string));
                MailTable.Columns.Add("bodyFormat", typeof(string));
                MailTable.Columns.Add("Size", typeof(string));
                MailTable.Columns.Add("Empty", typeof(string));
                MailTable.Columns.Add("Attachments", typeof(string));
                MailTable.Columns.Add("Verifier", typeof(string));
                MailTable.Columns.Add("UniversalID", typeof(string));
                MailTable.Columns.Add("Signer", typeof(string));
                MailTable.Columns.Add("NotesURL", typeof(string));
                MailTable.Columns.Add("NameOfProfile", typeof(string));
                MailTable.Columns.Add("Key", typeof(string));
                MailTable.Columns.Add("HttpURL", typeof(string));
                MailTable.Columns.Add("Author", typeof(string));
                MailTable.Columns.Add("EncryptionKey", typeof(string));
                // From here through SignOnSend the columns are bool, so each must be given true,
                // false or DBNull, not text such as "1".
                MailTable.Columns.Add("IsProfile", typeof(bool));
                MailTable.Columns.Add("IsNewNote", typeof(bool));
                MailTable.Columns.Add("IsEncrypted", typeof(bool));
                MailTable.Columns.Add("IsDeleted", typeof(bool));
                MailTable.Columns.Add("IsSigned", typeof(bool));
                MailTable.Columns.Add("IsResponse", typeof(bool));
                MailTable.Columns.Add("HasEmbedded", typeof(bool));
                MailTable.Columns.Add("IsUIDocOpen", typeof(bool));
                MailTable.Columns.Add("IsValid", typeof(bool));
                MailTable.Columns.Add("SentByAgent", typeof(bool));
                MailTable.Columns.Add("SaveMessageOnSend", typeof(bool));
                MailTable.Columns.Add("SignOnSend", typeof(bool));
                // FTSearchScore is an int column, so a score must fit a 32-bit integer.
                MailTable.Columns.Add("FTSearchScore", typeof(int));
                // DeliveryPriority is kept as a string, even though it sits among the numeric and
                // bool columns.
                MailTable.Columns.Add("DeliveryPriority", typeof(string));
                // FlagStatus is the last int column. Values of another type must convert to int or
                // the row is rejected.
                MailTable.Columns.Add("FlagStatus", typeof(int));
                // ReturnReceiptStatus is bool, unlike the other receipt-related text fields above.
                MailTable.Columns.Add("ReturnReceiptStatus", typeof(bool));
            }
            catch (Exception e1)
            {
                // A failure here is only logged, so MailTable may be left partly built or null.
                m_objLogFile.Error("NsfToPstConversion  -> createMailTable() :  On " + e1.StackTrace + e1.Message);
            }
        }
        #endregion
        #region GET ATTACHMENT - OLD
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Function To Replace Invalid Char
        /// </summary>
        /// <param name="p_strFilePath">File Path To Be Checked and To Be Replaced</param>
        /// <returns>Return File Path Without Invalid Char</returns>
        private string replaceInvalidChars(string p_strFilePath)
        {
            // A null input is copied into l_strFilePath, so the first Replace throws, the catch
            // logs it, and the method returns null.
            string l_strFilePath = null;
            try
            {
                l_strFilePath = p_strFilePath;
                // GetInvalidFileNameChars includes the path separators and ':', so this works on
                // one file name, not a whole path. For example, "C:\a\b.txt" comes back as
                // "C__a_b.txt".
                char[] invalidChars = Path.GetInvalidFileNameChars();

                foreach (char invalidChar in invalidChars)
                {
                    // Each pass replaces every copy of one character, so "a?b*c" becomes "a_b_c"
                    // once the loop has run over all the invalid characters.
                    l_strFilePath = l_strFilePath.Replace(invalidChar, '_');
                }
            }
            catch (Exception pEr)
            {
                m_objLogFile.Error("NsfToPstConversion class -> replaceInvalidChars() : " + pEr.Message);
                m_objLogFile.Error("Stack Strace :: " + pEr.StackTrace);
            }
            return l_strFilePath;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Function To Get All Mail Attachments
        /// </summary>
        /// <param name="docAttachment">Notes Document (All Data)</param>
        /// <param name="FolderName">Folder Name</param>
        /// <returns>Return Attachment Name</returns>
        private static string getAttachment(NotesDocument docAttachment, string FolderName,
                                            string p_strAttachmentPath)
        {
            // strAttachCdr collects the ';'-joined paths. It stays null until the first successful
            // extraction, because += on a null string treats null as empty text.
            string strAttachCdr = null;
            string strFilePath = null;
            string strFileName = null;
            object[] objItemArray = null;
            string[] fileName = null;
            try
            {
                // The 'as' cast yields null instead of throwing when Items is not an object array.
                // That case returns null at once.
                objItemArray = docAttachment.Items as object[];

                if (objItemArray == null)
                {
                    return strAttachCdr;
                }
                // An empty item array skips both the loop and the trimming below, so the result
                // stays null.
                if (objItemArray.Length > 0)
                {
                    // The foreach casts every element to NotesItem, so an element of another type
                    // throws. The outer catch then returns null and drops any paths already
                    // gathered.
                    foreach (NotesItem item in objItemArray)
                    {
                        // The name is compared case-sensitively here, unlike getMailAttachments.
                        // Only items named exactly "$FILE" are read.
                        if (item.Name == "$FILE")
                        {
                            string attachname = ((object[])item.Values)[0] as String;
                            foreach (object itemValue in (object[])item.Values)
                            {
                                // Reading stops at the first null value, so any names after a null
                                // are not extracted.
                                if (itemValue == null)
                                    break;

                                // The raw item value is used as the lookup key. Values for which
                                // GetAttachment gives null are skipped and release nothing.
                                NotesEmbeddedObject f_objNotesEmbAttachfile
                                      = docAttachment.GetAttachment((itemValue.ToString()));

                                if (f_objNotesEmbAttachfile != null)
                                {
                                    // The file name on disk comes from the item value.
                                    // getMailAttachments and tempAttachments take it from the
                                    // embedded object's Name instead.
                                    string s_strFileName = itemValue.ToString();
                                    if (s_strFileName != null && s_strFileName != "")
                                    {
                                        if(s_strFileName.Contains(",")){
                                            fileName = s_strFileName.Split(',');
                                            s_strFileName = fileName[fileName.Length - 1];
                                        }
                                        // Every character that is invalid in a file name is turned
                                        // into '_', so the name can be joined safely under
                                        // p_strAttachmentPath by Path.Combine.
                                        char[] invalidChars
                                                    = System.IO.Path.GetInvalidFileNameChars();
                                        // Names that still contain a comma keep only the text
                                        // after the last comma, so "a,b,report.doc" is saved as
                                        // "report.doc".
                                        foreach (char invalidChar in invalidChars)
                                        {
                                            s_strFileName = s_strFileName.Replace(invalidChar, '_');
                                        }
                                        // Only the main attachment folder is checked for a clash.
                                        // Existing Dup folders are never searched.
                                        FileInfo strAttchmentFileName = new FileInfo(Path.Combine(p_strAttachmentPath,s_strFileName));
                                        // A file with the same name is already in the attachment
                                        // folder, so this copy goes into a new "Dup_N" subfolder
                                        // and keeps its own name. N comes from m_siAttachCnt,
                                        // which all the attachment methods share. This makes every
                                        // Dup folder new, for example Dup_1, then Dup_2.
                                        if (strAttchmentFileName.Exists)
                                        {
                                            
                                            // m_siAttachCnt is static and is raised on every clash
                                            // in any document. With the counter at 4 and base
                                            // folder C:\att, a second "x.doc" is written to
                                            // C:\att\Dup_5\x.doc.
                                            m_siAttachCnt++;
                                            String dupFolderPath = Path.Combine(p_strAttachmentPath,"Dup_"+ m_siAttachCnt); 
                                            // CreateDirectory does nothing when the folder already
                                            // exists, so a Dup folder left from an earlier run is
                                            // reused instead of causing an error.
                                            Directory.CreateDirectory(dupFolderPath);
                                            strFileName = Path.Combine(dupFolderPath, s_strFileName);
                                            try
                                            {
                                                // ExtractFile writes to the full path given. Its
                                                // errors are caught here for this one value, so the
                                                // remaining values of the item are still processed.
                                                f_objNotesEmbAttachfile.ExtractFile(strFileName);
                                                // Successful paths are joined with ';'. A failed
                                                // extraction is only logged, and its path is left
                                                // out of the result.
                                                strAttachCdr += (strFileName + ";");
                                            }
                                            catch (Exception pEx)
                                            {
                                                m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + pEx.Message);
                                                m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                m_objLogFile.Error(" Attachment Name :: " + s_strFileName);

                                            }
                                        }
                                        else
                                        {
                                            // There is no clash, so the file goes straight into
                                            // the attachment folder under its cleaned name.
                                            strFileName = Path.Combine(p_strAttachmentPath, s_strFileName);
                                            try
                                            {
                                                f_objNotesEmbAttachfile.ExtractFile(strFileName);
                                                strAttachCdr += (strFileName + ";");
                                            }
                                            catch (Exception pEx)
                                            {
                                                m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile()] :: " + pEx.Message);
                                                m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                m_objLogFile.Error(" Attachment Name :: " + s_strFileName);

                                            }

                                        }
                                    }
                                }
                                // Each embedded object is released as soon as it is handled, so
                                // COM handles do not build up across large documents.
                                if (f_objNotesEmbAttachfile != null)
                                {
                                    // The embedded object is released whether or not its
                                    // extraction succeeded.
                                    Marshal.ReleaseComObject(f_objNotesEmbAttachfile); }
                                
                                    f_objNotesEmbAttachfile = null;

                            }
                        }

                    }
                    // Drops the trailing ';' so the result looks like
                    // "C:\a\x.doc;C:\a\Dup_1\x.doc". When nothing was extracted, the method
                    // returns null instead of an empty string.
                    if (strAttachCdr != null && strAttachCdr != "")
                    {
                        strAttachCdr = strAttachCdr.Remove(strAttachCdr.Length - 1);
                    }
                    else { strAttachCdr = null; }
                }
            }
            catch (Exception pEx)
            {
                // Any failure outside the per-file try blocks, such as a bad cast of item values,
                // discards the partial result. The method then returns null.
                m_objLogFile.Error("NsfToExchangeConversion  -> getAttachment() : " + pEx.Message);
                m_objLogFile.Error(" Stack Strace : " + pEx.StackTrace);
                return null;
            }
            return strAttachCdr;
        }
        #endregion

        #region GET ATTACHMENT
        /// <summary>
        /// Function To Get All Mail Attachments
        /// </summary>
        /// <param name="docAttachment">Notes Document (All Data)</param>
        /// <param name="FolderName">Folder Name</param>
        /// <returns>Return Attachment Name</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Collections.ArrayList
            getMailAttachments(NotesDocument docAttachment, string FolderName
                                , string p_strAttachmentPath, string subjectName)
        {
            string strAttachCdr = null;            
            // strFileName is the returned list. It holds the full path of every file written, in
            // the order the $FILE values are read.
            ArrayList strFileName = null;            
            ArrayList itemNameList = null;            
            string strYourFileName = null;
            object[] objItemArray = null;
            string[] l_strSplitArr = null;
            try
            {
                strFileName = new System.Collections.ArrayList();
                itemNameList = new ArrayList();
                // There is no null check here. If Items is not an object array, reading Length
                // throws, the outer catch logs it, and the empty list made above is returned.
                objItemArray = docAttachment.Items as object[];
                if (objItemArray.Length > 0)
                {
                    // An index loop walks every item, so several $FILE items on one document are
                    // all read.
                    for (int i = 0; i < objItemArray.Length; i++)
                    {
                        // Each item has its own try block with an empty catch. A failure on one
                        // item is dropped without a log entry, and the loop moves on to the next
                        // item.
                        try
                        {
                            // Elements that are not NotesItem become null through 'as' and are
                            // passed over instead of throwing.
                            NotesItem item = objItemArray[i] as NotesItem;
                            if (item != null)
                            {
                                // The item name is compared in upper case, so "$file" and "$FILE"
                                // both count as attachment items.
                                if (item.Name.ToUpper() == "$FILE")
                                {
                                    // Values is cast to object[]. A $FILE item whose values are
                                    // not an array throws into the per-item handler, which ends
                                    // that item.
                                    foreach (object itemValue in (object[])item.Values)
                                    {
                                        // The try is per value, so one bad attachment name does
                                        // not stop the other values of the same item.
                                        try
                                        {
                                            // A null value ends the scan of this item. Later
                                            // values in the same item are not read.
                                            if (itemValue == null)
                                                break;
                                            NotesEmbeddedObject f_objNotesEmbAttachfile
                                                   = docAttachment.GetAttachment((itemValue.ToString()));
                                            if (f_objNotesEmbAttachfile != null)
                                            {                                                
                                                string s_strFileName = itemValue.ToString();
                                                // Taking the name from the embedded object means the
                                                // saved file follows the attachment's own name, even
                                                // if the $FILE value differs.
                                                string l_strItemName = f_objNotesEmbAttachfile.Name;
                                                // The name is shortened before the duplicate check.
                                                // This means two long names that agree in their
                                                // first 49 characters and their extension count as
                                                // one attachment, and only the first is extracted.
                                                if (l_strItemName != null && l_strItemName != "")
                                                    l_strItemName = handleLongAttachName(l_strItemName);                                                

                                                // itemNameList holds the names already handled for
                                                // this document. Repeated entries for the same
                                                // attachment are skipped here, and the Dup folder
                                                // only handles clashes with files left by earlier
                                                // documents.
                                                if (!itemNameList.Contains(l_strItemName))
                                                {
                                                    // The name is recorded before the empty check, so an
                                                    // empty result from handleLongAttachName is listed
                                                    // too. Any later empty name is then skipped at once.
                                                    itemNameList.Add(l_strItemName);
                                                    if (l_strItemName != null && l_strItemName != "")
                                                        {
                                                            // Only the text after the last comma is kept. For
                                                            // example, "a,b,report.doc" becomes "report.doc".
                                                            if (l_strItemName.Contains(","))
                                                            {
                                                                l_strSplitArr = l_strItemName.Split(',');
                                                                l_strItemName = l_strSplitArr[l_strSplitArr.Length - 1];
                                                            }
                                                            // handleLongAttachName already replaced invalid
                                                            // characters, so this pass mostly affects what is
                                                            // left after the comma cut.
                                                            char[] invalidChars = Path.GetInvalidFileNameChars();
                                                            foreach (char invalidChar in invalidChars)
                                                            {
                                                                l_strItemName = l_strItemName.Replace(invalidChar, '_');
                                                            }
                                                            // The check uses the cleaned, shortened name, so two
                                                            // different originals that clean to the same text
                                                            // clash here and the second one goes to a Dup
                                                            // folder.
                                                            FileInfo strAttchmentFileName = new FileInfo(Path.Combine(p_strAttachmentPath, l_strItemName));
                                                            if (strAttchmentFileName.Exists)
                                                            {

                                                                // The shared counter is raised before it is used, so
                                                                // this clash gets a folder number no earlier clash
                                                                // used in this run.
                                                                m_siAttachCnt++;
                                                                String dupFolderPath = Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);
                                                                // CreateDirectory leaves an existing folder in
                                                                // place, so the extraction below can still go ahead
                                                                // if the Dup folder is already there.
                                                                Directory.CreateDirectory(dupFolderPath);
                                                                strYourFileName = Path.Combine(dupFolderPath, l_strItemName);
                                                                try
                                                                {
                                                                    // The path is added to the result only after
                                                                    // ExtractFile returns, so a failed write never
                                                                    // appears in the list.
                                                                    f_objNotesEmbAttachfile.ExtractFile(strYourFileName);
                                                                    strFileName.Add(strYourFileName);
                                                                }
                                                                catch (Exception pEx)
                                                                {
                                                                    m_objLogFile.Error(" getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + pEx.Message);
                                                                    m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                                    m_objLogFile.Error(" Attachment Name :: " + l_strItemName);
                                                                    m_objLogFile.Error("Subject Name : " + subjectName);
                                                                    // Extraction failures are also written to the
                                                                    // migration log with the note ID, so a skipped
                                                                    // attachment can be traced back to its message.
                                                                    updateMigrationLogFile(m_strNsfFolderPath, subjectName, l_strItemName, "",
                                                                           "getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile()]in Dup Folder] :: " + pEx.Message,
                                                                           docAttachment.NoteID.ToString());
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // There is no clash, so the file is written into the
                                                                // attachment folder itself.
                                                                strYourFileName = Path.Combine(p_strAttachmentPath, l_strItemName);
                                                                try
                                                                {
                                                                    // A success here adds the plain folder path. A
                                                                    // failure goes both to the log file and to the
                                                                    // migration log, with the note ID.
                                                                    f_objNotesEmbAttachfile.ExtractFile(strYourFileName);
                                                                    strFileName.Add(strYourFileName);
                                                                }
                                                                catch (Exception pEx)
                                                                {
                                                                    m_objLogFile.Error(" getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile()] :: " + pEx.Message);
                                                                    m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                                    m_objLogFile.Error(" Attachment Name :: " + l_strItemName);
                                                                    m_objLogFile.Error(" Subject Name : " + subjectName);
                                                                    updateMigrationLogFile(m_strNsfFolderPath, subjectName, l_strItemName, "",
                                                                           "getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile()] :: " + pEx.Message,
                                                                           docAttachment.NoteID.ToString());
                                                                }
                                                            }
                                                        }
                                                    
                                                }
                                            }
                                            // Releasing the embedded object once per value keeps
                                            // COM references from building up while many values
                                            // are read.
                                            if (f_objNotesEmbAttachfile != null)
                                            { Marshal.ReleaseComObject(f_objNotesEmbAttachfile); }

                                            f_objNotesEmbAttachfile = null;
                                        }
                                        catch (Exception pEx)
                                        {
                                            
                                            // Errors for one value go to the migration log with an
                                            // empty file name, and the loop carries on with the
                                            // next value.
                                            updateMigrationLogFile(m_strNsfFolderPath, subjectName, "", "",
                                                                         "getMailAttachments()[For-LoopAttachments] " + pEx.Message,
                                            docAttachment.NoteID.ToString());
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception pEx)
                        {
                            
                        }
                    }
                }
            }
            catch (Exception pEx)
            {
                // A failure in setup, such as reading Items, is logged to both logs. The returned
                // list keeps whatever was added before the failure.
                m_objLogFile.Error("NsfToPstConversion  -> getMailAttachments() : " + pEx.Message);
                m_objLogFile.Error(" Stack Strace : " + pEx.StackTrace);
                m_objLogFile.Error("Subject Name : " + subjectName);
                updateMigrationLogFile(m_strNsfFolderPath, subjectName, "", "",
                        "getMailAttachments():: " + pEx.Message,
                        docAttachment.NoteID.ToString());
            }
            // Returns the full paths of the files actually written. The list is empty when the
            // document has no attachments, and null only if setup failed before it was created.
            return strFileName;
        }
        #endregion

        /// <summary>
        /// Extracts the attachments whose names the caller passes in, instead of reading them from
        /// the document's items. Duplicate handling, name shortening and Dup folders work the same
        /// way as in getMailAttachments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Collections.ArrayList
            readAttachments(NotesDocument docAttachment, string FolderName
                                , string p_strAttachmentPath, string subjectName, ArrayList p_attachmentList)
        {
            ArrayList l_objAttachmentLst = null;
            // l_objFileNameLst is the result list. It holds the full paths written, in the order
            // of p_attachmentList.
            ArrayList l_objFileNameLst = null;
            string l_strFileName = null;
            string strYourFileName = null;
            // Both lists are created before the try, so the method never returns null, even when
            // everything fails.
            l_objAttachmentLst = new ArrayList();
            l_objFileNameLst = new System.Collections.ArrayList();
            string[] l_strSplitArr = null;
            try
            {
                // A null p_attachmentList throws on Count and is caught by the outer handler,
                // which leaves the empty list as the result.
                for (int l_iCount = 0; l_iCount < p_attachmentList.Count; l_iCount++)
                {
                    try
                    {
                       // Each caller-supplied name is looked up directly on the document. Names
                       // with no matching attachment give null and are skipped.
                       NotesEmbeddedObject f_objNotesEmbAttachfile
                             = docAttachment.GetAttachment((p_attachmentList[l_iCount].ToString()));
                        if (f_objNotesEmbAttachfile != null)
                        {

                            // The saved name comes from the caller's string, not from the embedded
                            // object's Name as in getMailAttachments.
                            string l_strItemName = p_attachmentList[l_iCount].ToString();
                            if (l_strItemName != null && l_strItemName != "")
                                l_strItemName = handleLongAttachName(l_strItemName);
                            // l_objAttachmentLst only removes repeated names within this one call.
                            // It is not the returned list.
                            if (!l_objAttachmentLst.Contains(l_strItemName))
                            {
                                l_objAttachmentLst.Add(l_strItemName);
                                if (l_strItemName != null && l_strItemName != "")
                                {
                                    // A comma keeps only the last part, so "x,y,plan.xls" is saved
                                    // as "plan.xls".
                                    if (l_strItemName.Contains(","))
                                    {
                                        l_strSplitArr = l_strItemName.Split(',');
                                        l_strItemName = l_strSplitArr[l_strSplitArr.Length - 1];
                                    }
                                    char[] invalidChars = Path.GetInvalidFileNameChars();
                                    foreach (char invalidChar in invalidChars)
                                    {
                                        l_strItemName = l_strItemName.Replace(invalidChar, '_');
                                    }
                                    // The clash check uses the final cleaned name, so a file left
                                    // by an earlier document or call sends this copy to a Dup
                                    // folder.
                                    FileInfo strAttchmentFileName = new FileInfo(Path.Combine(p_strAttachmentPath, l_strItemName));
                                    if (strAttchmentFileName.Exists)
                                    {

                                        // The static counter is shared with the other attachment
                                        // routines, so Dup numbers keep rising across all of them.
                                        m_siAttachCnt++;
                                        String dupFolderPath = Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);
                                        Directory.CreateDirectory(dupFolderPath);
                                        strYourFileName = Path.Combine(dupFolderPath, l_strItemName);
                                        try
                                        {
                                            // The path is added only after a successful write, so
                                            // the result lists only files that exist on disk.
                                            f_objNotesEmbAttachfile.ExtractFile(strYourFileName);
                                            l_objFileNameLst.Add(strYourFileName);
                                        }
                                        catch (Exception pEx)
                                        {
                                            m_objLogFile.Error(" getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + pEx.Message);
                                            m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                            m_objLogFile.Error(" Attachment Name :: " + l_strItemName);
                                            m_objLogFile.Error("Subject Name : " + subjectName);
                                            updateMigrationLogFile(m_strNsfFolderPath, subjectName, l_strItemName, "",
                                                   "getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile()]in Dup Folder] :: " + pEx.Message,
                                                   docAttachment.NoteID.ToString());
                                        }
                                    }
                                    else
                                    {
                                        // There is no clash, so the file is written directly under
                                        // p_strAttachmentPath.
                                        strYourFileName = Path.Combine(p_strAttachmentPath, l_strItemName);
                                        try
                                        {
                                            f_objNotesEmbAttachfile.ExtractFile(strYourFileName);
                                            l_objFileNameLst.Add(strYourFileName);
                                        }
                                        catch (Exception pEx)
                                        {
                                            m_objLogFile.Error(" getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile()] :: " + pEx.Message);
                                            m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                            m_objLogFile.Error(" Attachment Name :: " + l_strItemName);
                                            m_objLogFile.Error(" Subject Name : " + subjectName);
                                            updateMigrationLogFile(m_strNsfFolderPath, subjectName, l_strItemName, "",
                                                   "getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile()] :: " + pEx.Message,
                                                   docAttachment.NoteID.ToString());
                                        }
                                    }
                                }

                            }
                        }
                        // The release runs for each name whose object was found, whether or not
                        // extraction succeeded.
                        if (f_objNotesEmbAttachfile != null)
                        { Marshal.ReleaseComObject(f_objNotesEmbAttachfile); }
                        f_objNotesEmbAttachfile = null;

                    }
                    catch (Exception pEx)
                    {
                        // A failure on one name is logged and the loop moves on to the next name
                        // in p_attachmentList.
                        m_objLogFile.Error("Class:: NSFToPSTConversion Method::readAttachments" + pEx.Message + pEx.StackTrace);

                    }
                }
            }
            catch (Exception pEx)
            {
                // This catches failures outside the per-name blocks, such as a null
                // p_attachmentList. The paths gathered so far are still returned.
                m_objLogFile.Error("Class:: NSFToPSTConversion Method::readAttachments" + pEx.Message + pEx.StackTrace);

            }
            // Only paths that were extracted successfully are returned. Failed names are logged
            // and left out.
            return l_objFileNameLst;
        }
        /// <summary>
        /// Replacing Invalid Characters and Send Only 50 Character
        /// </summary>
        /// <param name="p_strAttachmentName">Attachment Name</param>
        /// <returns>Formatted Name</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string handleLongAttachName(string p_strAttachmentName)
        {
            // It starts as "", which is the value returned when anything below throws.
            string strFileName = "";
            try
            {
                // Tabs are replaced first, then every character that is invalid in a file name, so
                // the extension split below works on a name that is valid on disk.
                p_strAttachmentName = p_strAttachmentName.Replace("\t", "_");
                // All invalid file-name characters become '_' before the split, so
                // Path.GetExtension does not fail on them.
                char[] invalidChars = Path.GetInvalidFileNameChars();
                foreach (char invalidChar in invalidChars)
                {
                    p_strAttachmentName = p_strAttachmentName.Replace(invalidChar, '_');
                }

                // GetFileNameWithoutExtension and GetExtension split at the last dot. For example,
                // "report.final.pdf" gives "report.final" and ".pdf", and a name with no dot gets
                // an empty extension.
                String filename = Path.GetFileNameWithoutExtension(p_strAttachmentName);
                String extension = Path.GetExtension(p_strAttachmentName);
                // Only the base name is measured, so the extension never counts toward the limit.
                // A base name of exactly 50 characters is kept whole.
                char[] attachNameChars = filename.ToCharArray();
                // Names longer than 50 characters are cut to 49 before the extension is added
                // back. For example, a 60-character base name plus ".pdf" becomes 49 characters
                // plus ".pdf".
                if (attachNameChars.Length > 50)
                    filename = filename.Substring(0, 49);

                // The extension is added back unchanged, so its length is not limited.
                strFileName = filename + extension;
            }
            catch (Exception p_error)
            {
                // A null input throws at the first Replace and ends up here, so the caller gets
                // "".
                m_objLogFile.Error("NsfToPstConversion  -> handleLongAttachName() : " + p_error.Message);
                m_objLogFile.Error(" Stack Strace : " + p_error.StackTrace);
                m_objLogFile.Error("Attachment Name : " + p_strAttachmentName);
            }
            // Returns "" if anything above throws. Callers then treat the attachment as having no
            // usable name.
            return strFileName;
        }
        /// <summary>
        /// To get Attachment Path
        /// </summary>
        /// <param name="docAttachment">Notes Document (All)</param>
        /// <param name="FolderName">Folder Name</param>
        /// <returns>Return Attachment Path</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList tempAttachments(NotesDocument docAttachment, string FolderName
          , string p_strAttachmentPath, string subjectName)
        {
            // strFileName is the returned list of full paths, filled only on successful
            // extraction.
            ArrayList strFileName = null;
            ArrayList itemNameList = null;
            string strYourFileName = null;
            object[] objItemArray = null;
            string[] l_strSplitArr = null;
            try
            {
                strFileName = new System.Collections.ArrayList();
                itemNameList = new ArrayList();
                // Items is used only to confirm that the document has items. The attachment names
                // are read through GetItemValue("$FILE").
                objItemArray = docAttachment.Items as object[];

                // A document with no items skips everything, and the method returns the empty
                // list.
                if (objItemArray.Length > 0)
                {
                    string attachList = null;
                    for (int i = 0; i < ((object[])docAttachment.GetItemValue("$FILE")).Length; i++)
                    {
                        string attachName = ((object[])docAttachment.GetItemValue("$FILE"))[i] as string;
                        attachList = attachList + attachName + ";";
                    }
                    // fileItems is the array the extraction loop below walks through.
                    object[] fileItems = (object[])docAttachment.GetItemValue("$FILE");

                    string firstAttachName = ((object[])docAttachment.GetItemValue("$FILE"))[0] as string;
					if (firstAttachName != "" && firstAttachName != null && fileItems.Length > 1)
					{
						string secondAttachName =
						((object[])docAttachment.GetItemValue("$FILE"))[1] as string;
					}
                    // The values are walked in order, and a null value stops the walk, as in the
                    // other routines.
                    foreach(object itemValue in fileItems)
                    {
                        if (itemValue == null)
                            break;
                        // Each $FILE value is used as the lookup key for the embedded object.
                        NotesEmbeddedObject f_objNotesEmbAttachfile
                              = docAttachment.GetAttachment((itemValue.ToString()));
                       
                        if (f_objNotesEmbAttachfile != null)
                        {
                            // The saved name comes from the embedded object's Name, not from the
                            // $FILE value. Unlike getMailAttachments, it is not shortened.
                            string s_strFileName = f_objNotesEmbAttachfile.Name;
                            // Repeated object names within the document are skipped, so each
                            // attachment is written only once.
                            if (!itemNameList.Contains(s_strFileName))
                            {
                                // The raw object name is recorded before any cleaning, so the
                                // duplicate test compares names as Notes reports them.
                                itemNameList.Add(s_strFileName);
                                if (s_strFileName != null && s_strFileName != "")
                                {
                                    // Only the text after the last comma is kept for the file on
                                    // disk.
                                    if (s_strFileName.Contains(","))
                                    {
                                        l_strSplitArr = s_strFileName.Split(',');
                                        s_strFileName = l_strSplitArr[l_strSplitArr.Length - 1];
                                    }
                                    char[] invalidChars = Path.GetInvalidFileNameChars();
                                    foreach (char invalidChar in invalidChars)
                                    {
                                        s_strFileName = s_strFileName.Replace(invalidChar, '_');
                                    }
                                    FileInfo strAttchmentFileName = new FileInfo(Path.Combine(p_strAttachmentPath, s_strFileName));
                                    // The clash test only looks at the main attachment folder.
                                    if (strAttchmentFileName.Exists)
                                    {

                                        // This raises the same static counter as the other
                                        // routines, so its Dup folders never reuse a number taken
                                        // by them in the same run.
                                        m_siAttachCnt++;
                                        String dupFolderPath = Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);
                                        Directory.CreateDirectory(dupFolderPath);
                                        strYourFileName = Path.Combine(dupFolderPath, s_strFileName);
                                        try
                                        {
                                            // Only a successful write adds the path to the result.
                                            f_objNotesEmbAttachfile.ExtractFile(strYourFileName);
                                            strFileName.Add(strYourFileName);
                                        }
                                        catch (Exception pEx)
                                        {
                                            // Extraction failures here go only to the log file.
                                            // This routine does not write to the migration log.
                                            m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + pEx.Message);
                                            m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                            m_objLogFile.Error(" Attachment Name :: " + s_strFileName);
                                            m_objLogFile.Error("Subject Name : " + subjectName);

                                        }
                                    }
                                    else
                                    {
                                        // There is no clash, so the file goes straight into the
                                        // attachment folder.
                                        strYourFileName = Path.Combine(p_strAttachmentPath, s_strFileName);
                                        try
                                        {
                                            f_objNotesEmbAttachfile.ExtractFile(strYourFileName);
                                            strFileName.Add(strYourFileName);
                                        }
                                        catch (Exception pEx)
                                        {
                                            m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile()] :: " + pEx.Message);
                                            m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                            m_objLogFile.Error(" Attachment Name :: " + s_strFileName);
                                            m_objLogFile.Error(" Subject Name : " + subjectName);

                                        }
                                    }
                                }
                            }
                        }
                        // The embedded object is released once it has been handled, whatever the
                        // result.
                        if (f_objNotesEmbAttachfile != null)
                        { Marshal.ReleaseComObject(f_objNotesEmbAttachfile); }

                        f_objNotesEmbAttachfile = null;
                    }
                }
            }
            catch (Exception pEx)
            {
                // Any failure outside the per-file blocks, such as a missing $FILE item, ends the
                // walk. The paths gathered so far are still returned.
                m_objLogFile.Error("NsfToPstConversion  -> getMailAttachment() : " + pEx.Message);
                m_objLogFile.Error(" Stack Strace : " + pEx.StackTrace);
                m_objLogFile.Error("Subject Name : " + subjectName);

            }

            // The list is empty, not null, when nothing was extracted, because it is created first
            // inside the try.
            return strFileName;
        }

        #region GET JOURNAL TABLE
        /// <summary>
        /// To Get All Pst Table From All Nsf Files
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getJournalTable()
        {
            // temp counts every document visited in the second pass, whether or not it is a
            // journal entry.
            int temp = 0;
            int f_iClassId;
            string f_sFolderName;
            string strDataFilePath;
            bool blnIsJournalView;
            int f_siTotalDocuments, siCurrentDocCount;
            // noteIdName holds the note IDs collected in the first pass. It stays null when the
            // view has no entries.
            ArrayList noteIdName = null;
            // ndoc keeps hold of the current document, so it can be released after the next one
            // has been fetched.
            NotesDocument ndoc = null;
            try
            {
                // Class id 0 is passed both to folder creation and to the archive size check
                // below.
                f_iClassId = 0;
                f_sFolderName = "Journal";
                // The folder name comes from the "Journal" app setting. When the setting is
                // missing or empty, it defaults to "Journal".
                f_sFolderName = ConfigurationManager.AppSettings["Journal"];
                if (f_sFolderName == "" || f_sFolderName == null)
                    f_sFolderName = "Journal";
                // The same configured name is used for both the folder name and the data file path
                // argument.
                strDataFilePath = f_sFolderName;
                blnIsJournalView = true;

                // If the "($Journal)" view is missing, the method falls back to "($All)". This is
                // why each document's form is checked further down.
                _JournalView = _serverDatabase.GetView("($Journal)");
                if (_JournalView == null)
                {
                    blnIsJournalView = false;
                    _JournalView = _serverDatabase.GetView("($All)");
                }
                // The target folder is created before any documents are read, so the report at the
                // end has a folder to count even when there are no entries.
                createJournalTypeFolders(f_iClassId, f_sFolderName, strDataFilePath);
                if (_JournalView != null)
                {
                    // The first document is needed to start the walk. If it is null, the view is
                    // treated as empty and the collection step is skipped.
                    _JournalDoc = _JournalView.GetFirstDocument();
                    if (_JournalDoc != null)
                    {
                        siCurrentDocCount = 0;
                        f_siTotalDocuments = 0;
                        noteIdName = null;
                        // The count comes from the view's entries and caps the first pass.
                        if (_JournalView.AllEntries.Count > 0)
                        {
                            f_siTotalDocuments = _JournalView.AllEntries.Count;
                            noteIdName = new System.Collections.ArrayList();
                            try
                            {
                                // The first pass only collects note IDs. The documents are opened
                                // again by ID in a second pass, so the view navigation is not held
                                // open while the archive is being written.
                                while (siCurrentDocCount < f_siTotalDocuments)
                                {
                                    // Only the note ID is stored. The document itself is released
                                    // within the same pass.
                                    noteIdName.Add(_JournalDoc.NoteID);
                                    ndoc = _JournalDoc;
                                    // The next document has to be fetched before the current one
                                    // is released, because GetNextDocument needs the current
                                    // document as its starting point.
                                    _JournalDoc = _JournalView.GetNextDocument(_JournalDoc);
                                    // The previous document is released right after the next one
                                    // is fetched, so at most two documents are held at once.
                                    Marshal.ReleaseComObject(ndoc);
                                    if (_JournalDoc == null)
                                    {
                                        break;
                                    }
                                    // The counter rises only after a next document was found, so
                                    // the loop ends either at the entry count or when the view
                                    // runs out.
                                    siCurrentDocCount++;
                                }
                            }catch(Exception e){
                                // An error during collection is logged, and the second pass still
                                // runs with the IDs gathered so far.
                                m_objLogFile.Error("[Journal While Loop] ::"+e.Message);
                                m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                            }
                            // After the loop, _JournalDoc is non-null only when the count cap
                            // stopped it or an exception left it set, and that document is
                            // released here.
                            if (_JournalDoc != null)
                            { Marshal.ReleaseComObject(_JournalDoc); }
                            _JournalDoc = null;
                            try
                            {
                                // noteIdName is always non-null here, because this block runs only
                                // when the view has entries.
                                for (int cCount = 0; cCount < noteIdName.Count; cCount++)
                                {
                                    // Each document is opened again by its note ID.
                                    _JournalDoc = _serverDatabase.GetDocumentByID(noteIdName[cCount].ToString());

                                    // This reads the first value of the Form item. Any exception
                                    // in this loop ends the whole second pass through the catch
                                    // below, so the remaining IDs are not processed.
                                    string journalID = ((object[])_JournalDoc.GetItemValue("Form"))[0] as string;
                                    // Only documents whose form is "JournalEntry" are copied. Any
                                    // other documents from the "($All)" fallback view are ignored.
                                    if (journalID == "JournalEntry")
                                    {
                                        // The archive size is checked before each entry is added,
                                        // so the entry goes into whichever archive file
                                        // checkMergePSTFileSize leaves active.
                                        checkMergePSTFileSize(f_iClassId, f_sFolderName, strDataFilePath, Redemption.rdoDefaultFolders.olFolderJournal, false, 4);
                                        // The entry is added after the size check, so it lands in
                                        // the archive that is active at that moment.
                                        addJournalTableData(_JournalDoc);

                                    }
                                    // temp grows for journal and non-journal documents alike.
                                    temp++;
                                    // Each reopened document is released before the next ID is
                                    // opened.
                                    if (_JournalDoc != null)
                                    { Marshal.ReleaseComObject(_JournalDoc); }
                                    _JournalDoc = null;
                                }
                            }catch(Exception e){
                                // A failure in the second pass is logged. The folder report below
                                // still runs.
                                m_objLogFile.Error("[Journal For Loop] ::" + e.Message);
                                m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                            }
                        }
                    }
                }

                // The report pairs m_iJournalCnt with the item count of the destination folder, so
                // the two numbers can be compared.
                if (_JournalView != null)
                    addFolderReport(m_strNsfFolderPath, m_iJournalCnt.ToString(),
                    m_objDestFolder.Items.Count.ToString());
                
                
            }
            catch (Exception pEx)
            {
                // The NSF name is logged as a separator line, so errors from different source
                // files can be told apart in the log.
                m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                m_objLogFile.Error("NsfToPstConversion class -> getJournalTable() : " + pEx.Message);
                m_objLogFile.Error("Stack Strace :: " + pEx.StackTrace);
            }
            // Any document and the view are released on every path, including after an exception.
            if (_JournalDoc != null)
            { Marshal.ReleaseComObject(_JournalDoc); }
            // The field is cleared after release, so a later call does not touch a released COM
            // object.
            _JournalDoc = null;
            if (_JournalView != null)
            { Marshal.ReleaseComObject(_JournalView); }
            // The view field is also cleared, so the next run looks up the view fresh.
            _JournalView = null;
        }
        #endregion
    }
}

/*
 * Moves mail, group and calendar content out of a Lotus Notes database into a PST store. ReadView
 * sets the date filter on a LotusNotesReader and opens a view. It then loops until the reader
 * reports the end of the view, asking the reader to export one item at a time as an EML file and
 * handing each file to AddEMLtoPST. AddEMLtoPST imports the file into m_objDestFolder through
 * Redemption and deletes it. getGroupTable rebuilds GroupTable and turns each Notes group document
 * into a one-row table, which it passes to createDistributionItem. executeOtherFolders builds
 * m_arrExcludedFolders and decrements the shared m_siNumBusy counter, signalling doneEvent when
 * that counter reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Domino;
using Redemption;
using PrinoVex.Gadgets;
using System.Data;
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Management;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using log4net;
using System.Globalization;

namespace PrinoVex.MailMigration
{
    internal partial class NsfToPstConversion
    {
        #region ReadDocument

        /// <summary>
        /// This function is used to read all items of a Lotus Notes view and add them to the current PST folder.
        /// </summary>
        /// <param name="folderName">Name of the destination folder.</param>
        /// <param name="viewName">Name of the Lotus Notes view to read.</param>
        /// <param name="notesReader">Reader used to export the view items as EML files.</param>
        /// <returns>Path of the last EML file read.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReadView(string folderName, string viewName, PrinoVexInternalLib.LotusNotesReader notesReader)
        {

            // Reassigned from notesReader.EmlPath after every Read, so after the loop it holds the
            // path from the last Read call, which may be empty.
            string strEMLPath = "";
            int isMailRead; // boolean value which represends whether the mail is read or unread.
            int nSensitivity;
            // Counts mails actually added to the PST by this call, because it only grows through
            // AddEMLtoPST's return value. It drives the item limit below and is written to the CSV
            // trace.
            int itemCount = 0;

            // Declared outside the try so that both catch blocks can log the subject of the item
            // being processed when the failure happened.
            string strSubject = "";

            try
            {
                // The reader takes the filter flag as an int, 1 for on and 0 for off, rather than
                // as a bool.
                if (m_ExportFilter.EmailDateFilter)
                    notesReader.IsDTFiltersApplied = 1;
                else
                    notesReader.IsDTFiltersApplied = 0;

                // The flag is compared through its string form, so only the exact value 1 turns on
                // the bound computation below.
                if (notesReader.IsDTFiltersApplied.ToString() == "1")
                {
                    try
                    {
                        // One day is added to the To value and then the time is dropped, so the
                        // upper bound is midnight after the To day. For example, a To value of day
                        // D at 09:30 becomes day D+1 at 00:00:00. A From value of day D at 14:00
                        // becomes day D at 00:00:00.
                        DateTime _receivedOn_to = m_ExportFilter.Email_ReceivedOn_To.AddDays(1);
                        DateTime _receivedOn_from = m_ExportFilter.Email_ReceivedOn_From.Date;
                        DateTime _receivedOn_to_EOD = _receivedOn_to.Date;
                        // In a .NET custom format, '/' and ':' are replaced by the current
                        // culture's date and time separators, so the text the reader receives
                        // follows the machine's culture.
                        string BstrFormat = "MM/dd/yyyy HH:mm:ss";

                        // Each bound is turned into a native BSTR and read back as a managed
                        // string. The strings assigned to the reader are those read-back copies,
                        // which stay valid after the native buffers are freed just below.
                        IntPtr pDateTimeFrom = Marshal.StringToBSTR(_receivedOn_from.ToString(BstrFormat));
                        IntPtr pDateTimeTo = Marshal.StringToBSTR(_receivedOn_to_EOD.ToString(BstrFormat));

                        // set strings as BSTR
                        notesReader.BSTRDTFrom = (Marshal.PtrToStringBSTR(pDateTimeFrom));
                        notesReader.BSTRDTTo = (Marshal.PtrToStringBSTR(pDateTimeTo));

                        //release IntPtr
                        Marshal.FreeBSTR(pDateTimeFrom);
                        Marshal.FreeBSTR(pDateTimeTo);

                    }
                    catch (Exception oEx)
                    {
                        // A failure while building the bounds is only logged. The view is still
                        // read, and IsDTFiltersApplied stays at 1.
                        m_objLogFile.Error("NsfToPstConversion->ReadView::");
                        m_objLogFile.Error("Exception in date time interval processing::.");
                        m_objLogFile.Error(oEx.StackTrace + oEx.Message);
                    }
                }

                // Runs once per view, before the view is opened, so the folder setup for
                // folderName is done before any item is added.
                createMailTypeFolders(0, folderName, folderName);

                // The name is upper-cased on both sides, so "($inbox)" and "($INBOX)" take the
                // same branch. Only these five system views go through notesReader.ReadView.
                if (viewName.ToUpper() == "($Inbox)".ToUpper() || viewName.ToUpper() == "($Sent)".ToUpper() ||
                     viewName.ToUpper() == "($Drafts)".ToUpper() || viewName.ToUpper() == "($Trash)".ToUpper() || viewName.ToUpper() == "($JunkMail)".ToUpper())
                {
                    notesReader.ReadView(viewName);
                }
                else
                {
                    // Any other view name is opened by name together with the m_OtherFolderIndex
                    // field, cast to short to fit the reader's parameter.
                    notesReader.ReadOtherFolderView(viewName, (short)m_OtherFolderIndex);
                }

                // The reader's isEOView flag is the only loop exit apart from the item limit. A
                // value of 1 means no items are left.
                while (!(notesReader.isEOView == 1))
                {
                    try
                    {
                        // When Util.IsFullVersion returns false, the check runs at the start of
                        // each pass. The loop therefore stops once itemCount exceeds 15, which
                        // means at most 16 mails are added per view.
                        if (!Util.IsFullVersion())
                        {
                            if (itemCount > 15)
                            {
                                break;
                            }
                        }

                        // Called before every item, so the PST size check happens before each new
                        // mail is read and imported.
                        checkMergePSTFileSize(0, folderName, folderName, Redemption.rdoDefaultFolders.rdoFolderInbox, false, 0);

                        strSubject = "";

                        // The subject is read before this pass's Read call, so it is whatever the
                        // reader held at that moment. It is also what the catch block logs if this
                        // pass fails.
                        strSubject = notesReader.Subject.ToString();
                        if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                            m_objLogFile.Error("NsfToPstConversion class -> ReadView()-> " + notesReader.ErrorMsg);
                        // Appends a trace line to the per-NSF CSV file. The fields are the NSF
                        // file name, the folder, the EML file name from the previous pass, the
                        // isEOView value before this Read, and the running item count.
                        writeToFile(Path.GetFileName(m_strNSFName), Path.GetFileName(m_strNSFName)+","+folderName+","+ Path.GetFileName(strEMLPath) +",Before - "+notesReader.isEOView +","+itemCount);
                        nSensitivity = 0;
                        m_objLogFile.Error("bEFORE rEAD");
                        // Exports the reader's current item. The resulting file path, read state
                        // and sensitivity are then taken from the reader's properties.
                        notesReader.Read();
                        m_objLogFile.Error("aFTER rEAD");
                        strEMLPath = notesReader.EmlPath;

                        // An empty path means no EML was produced for this pass. The item is
                        // skipped and itemCount is left unchanged.
                        if (!String.IsNullOrEmpty(strEMLPath))
                        {
                            isMailRead = notesReader.isMailRead;

                            nSensitivity = notesReader.MailSensitivity;

                            // AddEMLtoPST returns the count plus one only when the import
                            // succeeded, so failed imports do not count toward the limit.
                            itemCount = AddEMLtoPST(strEMLPath, isMailRead, nSensitivity, itemCount);
                        }

                        if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                            m_objLogFile.Error("NsfToPstConversion class  -> ReadView()-> " + notesReader.ErrorMsg);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one item is logged together with its subject and the loop
                        // goes on to the next pass. The loop still ends only through isEOView or
                        // the item limit.
                        m_objLogFile.Error("NsfToPstConversion class -> ReadView() While Loop " + ex.Message + ex.StackTrace);
                        if (!String.IsNullOrEmpty(strSubject))
                            m_objLogFile.Info("Subject::" + strSubject);
                        else
                            m_objLogFile.Info("Subject:: Not avaliable");
                        // do not break.
                    }

                }

                if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                    m_objLogFile.Error("NsfToPstConversion class -> ReadView()1-> " + notesReader.ErrorMsg);

                // The returned path comes from the last Read. If that import succeeded,
                // AddEMLtoPST has already deleted the file, so the path may no longer exist on
                // disk.
                return strEMLPath;
            }
            catch (Exception ex)
            {
                // The outer catch covers errors outside the per-item loop, such as opening the
                // view. After it, the method still returns the last path it held.
                m_objLogFile.Error("NsfToPstConversion class -> ReadView() " + ex.Message + ex.StackTrace);
                if (!String.IsNullOrEmpty(strSubject))
                    m_objLogFile.Info("Subject::" + strSubject);
                else
                    m_objLogFile.Info("Subject:: Not avaliable");
            }

            return strEMLPath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeToFile(string fileName, string message)
        {
            System.IO.StreamWriter writer;
            try
            {
                // Opens the file in append mode, which creates it if missing. The file name is the
                // NSF name without its extension plus ".csv", inside a fixed folder on drive C. A
                // missing folder or a locked file raises an exception that the catch below only
                // logs.
                writer = new StreamWriter(@"C:\log\" + Path.GetFileNameWithoutExtension(fileName) + ".csv", true);
                writer.WriteLine(message);
                // Close flushes the appended line. It is reached only when WriteLine succeeds.
                writer.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> writeToFile() " + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int AddEMLtoPST(string emlPath, int mailRead, int isSensitive, int p_iItemCount)
        {
            try
            {
                RDOMail objMSG = null;
                RDOItems objItems = null;

                m_objLogFile.Info("EML Path::" + emlPath);
                // A new item of the destination folder's default type is created before the EML
                // file is checked. The file content is brought in by Import further down.
                objItems = m_objDestFolder.Items;
                objMSG = objItems.Add(m_objDestFolder.DefaultItemType);
                
                try
                {
                    // If the EML file is missing, nothing is imported or saved, and the count is
                    // returned unchanged.
                    if (File.Exists(emlPath))
                    {
                        
                        // Sent is set before Import and Save, so the stored item is flagged as
                        // sent mail.
                        objMSG.Sent = true;
                        objMSG.Import(emlPath, 1024);
                        m_objLogFile.Info("After import");
                        
                        // Only a value of exactly 1 marks the mail as read. Every other value,
                        // including 0 and any unexpected number, leaves it unread.
                        if (mailRead == 1)
                            objMSG.UnRead = false;
                        else
                            objMSG.UnRead = true;
                        
                            // 3	olConfidential
                            // 1	olPersonal
                            // 2	olPrivate
                            // 0	olNormal
                        objMSG.Sensitivity = isSensitive;
                        
                        // Save writes the imported message into the PST folder. Everything after
                        // this line is logging, counting and cleanup.
                        objMSG.Save();
                       // The cast to RDOFolder2 is used here only to read FolderPath for the log
                       // line.
                       RDOFolder2 folder = (RDOFolder2)m_objDestFolder;
                        if (!String.IsNullOrEmpty(objMSG.Subject))
                            m_objLogFile.Info("Subject::" + objMSG.Subject.ToString());
                        else
                            m_objLogFile.Info("Subject:: Not avaliable");
                        m_objLogFile.Info("View Name::" + folder.FolderPath + Environment.NewLine);
                        
                        // Two counters move together. m_iMailCnt is the conversion-wide total,
                        // while p_iItemCount is the per-view count handed back to ReadView.
                        m_iMailCnt++;
                        p_iItemCount++;
                        // The status update and the EML deletion happen only after a successful
                        // save. If anything throws before the deletion, the EML file stays on disk
                        // and the count is not raised.
                        updateMailsStatus("Processing", MessageClass.strFileName);

                        // as we've already imported the mail, we do not need the EML anymore
                        File.Delete(emlPath);

                    }
                }
                catch (Exception ex)
                {
                    // Import or save failures are logged with the EML path. The method still
                    // returns the count it was given.
                    m_objLogFile.Error("unable to save the mail in PST-Destination Folder.");
                    m_objLogFile.Error(ex.StackTrace + ex.Message);
                    if(emlPath != null)
                        m_objLogFile.Error("EMLPath" + emlPath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP() " + ex.Message + ex.StackTrace);
            }

            // Returns the incoming count plus one on success, or unchanged on any failure.
            // ReadView stores this value as its new itemCount.
            return p_iItemCount;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        private void executeOtherFolders(object obj)
        {
            // A single stopwatch times getOtherFolderTable. It is reset after logging, so the
            // elapsed time covers that call.
            Stopwatch sw = new Stopwatch();
            try
            {
                try
                {
                    sw.Start();

                    // Nothing is built unless mail export is selected. The finally block still
                    // runs either way.
                    if (m_ExportFilter.MailSelected)
                    {
                        // The exclusion list is replaced on every call, so values from an earlier
                        // run do not carry over.
                        m_arrExcludedFolders = new ArrayList();
                        if (m_ExportFilter.ExcludeFoldersSelected)
                        {
                            m_arrExcludedFolders = getExcludedFolders(m_ExportFilter.ExcludeFolders);
                        }
                        else
                        {
                            // With no exclusions selected, the list gets a single "arrayempty"
                            // entry instead of being left empty.
                            m_arrExcludedFolders.Add("arrayempty");
                        }

                        sw.Start();
                        getOtherFolderTable(m_strAttachmentPath, m_arrExcludedFolders);
                        sw.Stop();
                        // The timing is written at Error level, so it appears even when lower log
                        // levels are filtered out.
                        m_objLogFile.Error("getOtherFolders ::" + sw.ElapsedMilliseconds);
                        sw.Reset();
                    }

                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("NsfToPstConversion class : executeOtherFolders() : " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

            }
            finally
            {
                GC.Collect();
                // Runs whether or not an exception occurred. Interlocked.Decrement makes the
                // counter update atomic across threads, so exactly one caller sees zero and sets
                // doneEvent to release whoever waits on it.
                if (Interlocked.Decrement(ref m_siNumBusy) == 0)
                {
                    doneEvent.Set();
                }
            }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList getExcludedFolders(string FolderNames)
        {
            ArrayList objFolders = new ArrayList();
            String[] Folders = null;
            String TempFolder = null;
            // Splits the comma-separated list as given. An empty input yields one empty entry, and
            // a null input throws, which the caller's catch logs.
            Folders = FolderNames.Split(',');
            for (int i = 0; i < Folders.Length; i++)
            {
                // Each name is trimmed and upper-cased. For example, " Inbox, Old Mail " gives
                // "INBOX" and "OLD MAIL".
                TempFolder = Folders[i].Trim().ToString().ToUpper();
                objFolders.Add(TempFolder);
            }
            return objFolders;
        }

        /// <summary>
        /// This function is used to release the tables.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseAllResources()
        {
            // Only drops the references held by these fields. Any code that uses the tables or the
            // exclusion list afterward sees null until they are rebuilt.
            MailTable = null;
            ToDoTable = null;
            CalendarTable = null;
            ContactTable = null;
            GroupTable = null;
            m_arrExcludedFolders = null;
        }

        #region Group
        /// <summary>
        /// This function is used to retrieve all Groups from the currently selected Lotus Notes Application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getGroupTable(NotesDatabase _Database)
        {
            string strListName = null;

            try
            {
                // GroupTable is recreated first, so rows and columns always come from this call's
                // schema.
                CreateGroupTable();
                _GroupView = _Database.GetView("Groups");

                // If the database has no "Groups" view, _GroupDoc is null and the loop body never
                // runs.
                if (_GroupView != null)
                    _GroupDoc = _GroupView.GetFirstDocument();
                else
                    _GroupDoc = null;

                while (_GroupDoc != null)
                {
                    strListName = null;
                    try
                    {
                        // GetItemValue returns an array, and the code takes element 0 with "as
                        // string". A non-string value becomes null, and an empty array throws,
                        // which the per-document catch turns into a log entry.
                        string _AvailableForDirSync = (((object[])_GroupDoc.GetItemValue("AvailableForDirSync"))[0] as string);
                        string _Categories = null;
                        string _Categories_temp = null;
                        string _Category = null;
                        // The Categories item is read again on every use instead of being cached.
                        // A missing or empty item gives an empty string.
                        if (((object[])_GroupDoc.GetItemValue("Categories")).Length > 0)
                        {
                            _Categories = ((object[])_GroupDoc.GetItemValue("Categories"))[0] as string;
                            if (_Categories != null)
                            {
                                // Joins the non-empty entries with commas, and the trailing comma
                                // is removed afterward. For example, {"Sales", "", "East"} gives
                                // "Sales,East". If every entry is empty, the result is "".
                                for (int j = 0; j < ((object[])_GroupDoc.GetItemValue("Categories")).Length; j++)
                                {
                                    _Category = ((object[])_GroupDoc.GetItemValue("Categories"))[j] as string;
                                    if (_Category != null && _Category != "")
                                    {
                                        _Categories_temp = _Categories_temp + _Category + ",";
                                    }
                                }
                                if (_Categories_temp != null && _Categories_temp != "")
                                {
                                    _Categories = _Categories_temp.Remove(_Categories_temp.Length - 1);
                                }
                                else
                                {
                                    _Categories = "";
                                }
                            }
                            else
                            {
                                _Categories = ((object[])_GroupDoc.GetItemValue("Categories"))[0] as string;
                            }
                        }
                        else
                        {
                            _Categories = "";
                        }

                        string _Comment = (((object[])_GroupDoc.GetItemValue("Comment"))[0] as string);
                        string _DisplayName = (((object[])_GroupDoc.GetItemValue("DisplayName"))[0] as string);
                        string _DocumentAccess = (((object[])_GroupDoc.GetItemValue("Comment"))[0] as string);
                        string _dspAdmin = (((object[])_GroupDoc.GetItemValue("DisplayName"))[0] as string);
                        string _dspCategory = (((object[])_GroupDoc.GetItemValue("dspCategory"))[0] as string);
                        string _dspDesc = (((object[])_GroupDoc.GetItemValue("dspDesc"))[0] as string);
                        string _dspMembers = (((object[])_GroupDoc.GetItemValue("dspMembers"))[0] as string);
                        string _dspOwners = (((object[])_GroupDoc.GetItemValue("dspOwners"))[0] as string);
                        string _dspSync = (((object[])_GroupDoc.GetItemValue("dspSync"))[0] as string);
                        string _Form = (((object[])_GroupDoc.GetItemValue("Form"))[0] as string);
                        string _GroupTitle = (((object[])_GroupDoc.GetItemValue("GroupTitle"))[0] as string);
                        string _GroupType = (((object[])_GroupDoc.GetItemValue("GroupType"))[0] as string);
                        string _ISNEWDOC = (((object[])_GroupDoc.GetItemValue("ISNEWDOC"))[0] as string);
                        string _ListDescription = (((object[])_GroupDoc.GetItemValue("ListDescription"))[0] as string);
                        // The value has "CN=" and "O=" removed wherever they occur. For example,
                        // "CN=Team A/O=Unit" becomes "Team A/Unit".
                        strListName = (((object[])_GroupDoc.GetItemValue("ListName"))[0] as string);
                        strListName = strListName.Replace("CN=", "");
                        strListName = strListName.Replace("O=", "");
                        string _ListAdmin = (((object[])_GroupDoc.GetItemValue("ListAdmin"))[0] as string);

                        string _Members = null;
                        string _Members_temp = null;
                        string _Member = null;
                        string[] s1 = null;
                        // For each non-empty member, only the part before the first '/' is kept,
                        // with "CN=" removed. The parts are joined with ';'. For example,
                        // {"CN=User One/O=Unit", "Two"} gives "User One;Two".
                        if (((object[])_GroupDoc.GetItemValue("Members")).Length > 0)
                        {
                            _Members = ((object[])_GroupDoc.GetItemValue("Members"))[0] as string;
                            if (_Members != null)
                            {
                                for (int j = 0; j < ((object[])_GroupDoc.GetItemValue("Members")).Length; j++)
                                {
                                    _Member = ((object[])_GroupDoc.GetItemValue("Members"))[j] as string;
                                    if (_Member != null && _Member != "")
                                    {
                                        s1 = _Member.Split('/');
                                        string temp = s1[0];
                                        temp = temp.Replace("CN=", "");
                                        _Members_temp = _Members_temp + temp + ";";
                                    }
                                }
                                if (_Members_temp != null && _Members_temp != "")
                                {
                                    _Members = _Members_temp.Remove(_Members_temp.Length - 1);
                                }
                                else
                                {
                                    _Members = "";
                                }
                            }
                            else
                            {
                                _Members = ((object[])_GroupDoc.GetItemValue("Members"))[0] as string;
                            }
                        }
                        else
                        {
                            _Members = "";
                        }

                        string _MNOTE = (((object[])_GroupDoc.GetItemValue("MNOTE"))[0] as string);
                        string _SavedUpdate = (((object[])_GroupDoc.GetItemValue("SavedUpdate"))[0] as string);
                        string _Type = (((object[])_GroupDoc.GetItemValue("Type"))[0] as string);
                        // Rows.Add assigns values by position, so this list of 26 values must stay
                        // in the same order as the columns in CreateGroupTable. It starts with
                        // parent id 0 and "Contacts" as folder name and path, and ends with
                        // "False" in the Empty column.
                        GroupTable.Rows.Add(0,
                            "Contacts", "Contacts",
                        _AvailableForDirSync,
                                        _Categories,
                                        _Comment,
                                        _DisplayName,
                                        _DocumentAccess,
                                        _dspAdmin,
                                        _dspCategory,
                                        _dspDesc,
                                        _dspMembers,
                                        _dspOwners,
                                        _dspSync,
                                        _Form,
                                        _GroupTitle,
                                        _GroupType,
                                        _ISNEWDOC,
                                        _ListDescription,
                                        strListName,
                                        _ListAdmin,
                                        _Members,
                                        _MNOTE,
                                        _SavedUpdate,
                                        _Type,
                                         "False");

                        // The table is used one document at a time. The row is passed to
                        // createDistributionItem and removed only after that call returns.
                        DataRow dr = GroupTable.Rows[0];
                        if (dr != null)
                        {
                            createDistributionItem(dr);
                            GroupTable.Rows.Remove(dr);
                        }
                        // Moving to the next document here and in the catch means a failing
                        // document is skipped rather than retried.
                        _GroupDoc = _GroupView.GetNextDocument(_GroupDoc);
                    }
                    catch (Exception ex)
                    {
                        // Logs to the migration log with the NSF folder, the list name and the
                        // NoteID. The list name is null if the failure happened before ListName
                        // was read.
                        updateMigrationLogFile(m_strNsfFolderPath, strListName, "", "", "getGroupTable[While-Loop]() : " + ex.Message, _GroupDoc.NoteID.ToString());
                        _GroupDoc = _GroupView.GetNextDocument(_GroupDoc);
                    }
                }

                // Reports the view's total entry count next to m_iPstDistListCount, so the two
                // figures can be compared for this database.
                if (_GroupView != null)
                    addFolderReport("Distribution List", _GroupView.AllEntries.Count.ToString(), m_iPstDistListCount.ToString());

                // The field references are cleared only when the walk finishes without an outer
                // exception.
                _GroupDoc = null;
                _GroupView = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> getGroupTable() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// This function is used to create Group table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateGroupTable()
        {
            try
            {
                // Replaces any earlier table, together with its rows, with a fresh one that has 26
                // columns.
                GroupTable = new DataTable();
                GroupTable.Columns.Add("Parent_Id", typeof(int));
                GroupTable.Columns.Add("Folder_Name", typeof(string));
                GroupTable.Columns.Add("Folder_Path", typeof(string));
                GroupTable.Columns.Add("AvailableForDirSync", typeof(string));
                GroupTable.Columns.Add("Categories", typeof(string));
                GroupTable.Columns.Add("Comment", typeof(string));
                GroupTable.Columns.Add("DisplayName", typeof(string));
                GroupTable.Columns.Add("DocumentAccess", typeof(string));
                GroupTable.Columns.Add("dspAdmin", typeof(string));
                GroupTable.Columns.Add("dspCategory", typeof(string));
                GroupTable.Columns.Add("dspDesc", typeof(string));
                GroupTable.Columns.Add("dspMembers", typeof(string));
                GroupTable.Columns.Add("dspOwners", typeof(string));
                GroupTable.Columns.Add("dspSync", typeof(string));
                GroupTable.Columns.Add("Form", typeof(string));
                GroupTable.Columns.Add("GroupTitle", typeof(string));
                GroupTable.Columns.Add("GroupType", typeof(string));
                GroupTable.Columns.Add("ISNEWDOC", typeof(string));
                GroupTable.Columns.Add("ListDescription", typeof(string));
                GroupTable.Columns.Add("ListName", typeof(string));
                GroupTable.Columns.Add("ListAdmin", typeof(string));
                GroupTable.Columns.Add("Members", typeof(string));
                GroupTable.Columns.Add("MNOTE", typeof(string));
                GroupTable.Columns.Add("SavedUpdate", typeof(string));
                GroupTable.Columns.Add("Type", typeof(string));
                GroupTable.Columns.Add("Empty", typeof(string));
            }
            catch (Exception ex)
            {
                // A schema failure is shown in a message box and also logged. GroupTable may then
                // be left without its full set of columns.
                MessageBox.Show(" NsfToPstConversion    -> createGroupTable()  On " + ex.StackTrace + ex.Message);
                m_objLogFile.Error("NsfToPstConversion  -> createGroupTable() :  On " + ex.StackTrace + ex.Message);
            }
        }

        #endregion

        #region Calendar
        /// <summary>
        /// This Function is used to walk through the Calendar documents.
        /// </summary>
        /// <param name="calendarView">Lotus Notes View</param>
        /// <param name="docCalendarDoc">Lotus Notes Document</param>
        /// <param name="attachmentPath">Path of the Attachments</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void insertCalendarData(NotesView calendarView, NotesDocument docCalendarDoc, string attachmentPath)
        {
            try
            {
                int i = 0;
                // Walks from the given document until GetNextDocument returns null, adding one to
                // a local counter per document. A null starting document means no iterations, and
                // the count is not returned.
                for (; docCalendarDoc != null; docCalendarDoc = calendarView.GetNextDocument(docCalendarDoc))
                {
                    i++;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> insertCalendarData() :  On " + ex.StackTrace + ex.Message);
            }
        }
        #endregion
    }
}

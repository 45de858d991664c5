/*
 * Helpers for the Notes-to-Exchange conversion: importing RFC 822 message files into the
 * Redemption destination folder, turning documents of the Domino "Groups" view into
 * distribution-list rows, building and releasing the shared DataTables, and small utilities for
 * CSV logging and for parsing excluded folder lists. AddEMLtoPST works on the shared
 * m_objDestFolder and the mail counter. getGroupTable builds GroupTable through CreateGroupTable,
 * then passes each group's row to createDistributionItem. AddEMLtoPST, getGroupTable,
 * CreateGroupTable and insertCalendarData catch and log their own errors through m_objLogFile.
 * writeToFile, getExcludedFolders and GetFirstItemString let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Management.Automation;
using System.Management;
using System.Runtime.CompilerServices;
using log4net;
using log4net.Config;
using log4net.Appender;
using PrinoVex.MailMigration;
using Redemption;
using Domino;
using System.Diagnostics;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeToFile(string fileName, string message)
        {
            // Appends to C:\log\<name without extension>.csv; for example "mail.nsf" writes to
            // C:\log\mail.csv. The true argument opens the file in append mode and creates it if
            // it is absent, but the C:\log directory must already exist or the constructor throws.
            StreamWriter file = new StreamWriter(@"C:\log\" + System.IO.Path.GetFileNameWithoutExtension(fileName) + ".csv", true);
            
            // Each call opens, writes one line and closes the file, so every message is flushed to
            // disk before the call returns.
            file.WriteLine(message);
            file.Close();
            
        }

        /// <summary>
        /// Imports one message file as a new item in m_objDestFolder and returns p_iItemCount plus
        /// one when the save succeeds. Because the count is passed by value, callers must use the
        /// returned value. For example, passing 5 returns 6 on success and 5 when the file is
        /// missing or the import fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int AddEMLtoPST(string emlPath, int mailRead, int isSensitive,int p_iItemCount)
        {
            try
            {
                RDOMail objMail = null;
                RDOItems objItems = null;
                m_objLogFile.Info("EML Path::" + emlPath);
                objItems = m_objDestFolder.Items;
                // The new item uses the folder's default item type, so the folder set in
                // m_objDestFolder decides what kind of item is created.
                objMail = objItems.Add(m_objDestFolder.DefaultItemType);
                try
                {
                    // When the file does not exist, the new item is never saved and the count is
                    // returned unchanged.
                    if (File.Exists(emlPath))
                    {
                        // The item is marked as sent before Import and Save, so it is stored as a
                        // sent message and not as a draft.
                        objMail.Sent = true;
                        objMail.Import(emlPath, rdoSaveAsType.olRFC822);
                        m_objLogFile.Info("After import");
                        // Only the value 1 marks the item as read; 0 or any other value leaves it
                        // unread.
                        if (mailRead == 1)
                            objMail.UnRead = false;
                        else
                            objMail.UnRead = true;

                        
                        // The integer is stored directly as the Sensitivity value, so callers must
                        // pass a value in Redemption's sensitivity range.
                        objMail.Sensitivity = isSensitive;
                        objMail.Save();

                        RDOFolder2 objFolder2  = (RDOFolder2)m_objDestFolder;
                        if(!string.IsNullOrEmpty(objMail.Subject))
                            m_objLogFile.Info("Subject::" + objMail.Subject.ToString());
                        else
                            m_objLogFile.Info("Subject:: Not avaliable");
                        m_objLogFile.Info("View Name::" + objFolder2.FolderPath + System.Environment.NewLine);
                        // Two counters advance here: the shared m_iMailCnt, which lasts across
                        // calls, and the local count that this method returns.
                        m_iMailCnt++;
                        p_iItemCount++;
                        updateMailsStatus("Processing", MessageClass.strFileName);
                        // The source file is deleted only after Save and the status update
                        // succeed. If any earlier step throws, the file stays on disk and can be
                        // imported again.
                        File.Delete(emlPath);
                    }
                }
                catch (Exception ex)
                {

                    // Handles failures in import, save, logging or delete for this one file, so
                    // the caller keeps going with the next file.
                    m_objLogFile.Error("unable to save the mail in Exchange MailBox-Destination Folder.");
                    m_objLogFile.Error(ex.StackTrace + ex.Message);
                    if(emlPath != null)
                        m_objLogFile.Error("EMLPath" + emlPath);
                }
            
            }
            catch (Exception ex)
            {
                // Handles failures from reading the folder's Items or from adding the item, which
                // happen before the inner try starts.
                m_objLogFile.Error("NsfToExchangeConversion class -> ReadDocumentCPP() " + ex.Message + ex.StackTrace);
            }
            return p_iItemCount;
        }

        /// <summary>
        /// Turns a comma-separated list into trimmed, upper-case names so that matching ignores
        /// case. For example, "Inbox, Sent Items" gives ["INBOX", "SENT ITEMS"]. An empty string
        /// gives one empty entry, duplicates are kept, and a null argument throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList getExcludedFolders(string FolderNames)
        {
            ArrayList excludedFolders = new ArrayList();
            string[] Folders = null;
            string FolderName = null;

            Folders = FolderNames.Split(',');

            for (int iCounter = 0; iCounter < Folders.Length; iCounter++)
            {
                FolderName = Folders[iCounter].Trim().ToString().ToUpper();
                excludedFolders.Add(FolderName);
            }
            return excludedFolders;
        }

        /// <summary>
        /// Drops the references to the shared tables and to the exclusion list so they can be
        /// garbage-collected. Any later use of these fields needs them rebuilt first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseAllResources()
        {
            
            MailTable = null;
            ToDoTable = null;
            CalendarTable = null;
            ContactTable = null;
            GroupTable = null;
            m_arrExcludedFolders = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getGroupTable(NotesDatabase _Database)
        {

            try
            {
                // Builds a new, empty GroupTable, so each call starts without rows left over from
                // an earlier database.
                CreateGroupTable();

                _GroupView = _Database.GetView("Groups");
                if (_GroupView != null)
                {
                    _GroupDoc = _GroupView.GetFirstDocument();

                    int i = 0;
                    while (_GroupDoc != null)
                    {
                        // In demo mode the check runs before i is incremented, so documents with i
                        // from 0 to 13 are processed and the loop stops at the 15th. At most 14
                        // groups are converted.
                        if (m_bIsDemoVersion && i > 13)
                        {
                            break;
                        }
                        
                            
                        i++;

                        // Some GetItemValue results are read at index [0] with no length check. An
                        // item with no values throws, and the outer catch then ends the whole
                        // group loop rather than skipping just this document.
                        var siAvailableForDirSync = (object[])_GroupDoc.GetItemValue("AvailableForDirSync");
                        var siAvailableForDirSync1 = siAvailableForDirSync[0] as string;

                        String siCategories = null;

                        string strCategory = null;
                        // Non-empty category values are joined with commas and the trailing comma
                        // is removed; for example ["Sales", "", "West"] becomes "Sales,West". If
                        // the first value is not a string, the field takes that first value cast
                        // with as, which gives null.
                        if (((object[])_GroupDoc.GetItemValue("Categories")).Length > 0)
                        {
                            var siCategories1 = (object[])_GroupDoc.GetItemValue("Categories");
                            strCategory = siCategories1[0] as string;

                            if (strCategory != null)
                            {
                                for (int cat = 0; cat < ((object[])_GroupDoc.GetItemValue("Categories")).Length; cat++)
                                {
                                    string Category = ((object[])_GroupDoc.GetItemValue("Categories"))[cat] as string;

                                    if (Category != null && Category != "")
                                    {
                                        siCategories = siCategories + Category + ",";
                                    }
                                }

                                if (siCategories != null && siCategories != "")
                                {
                                    siCategories = siCategories.Remove(siCategories.Length - 1);
                                }
                                else
                                {
                                    siCategories = "";
                                }


                            }
                            else
                            {
                                siCategories = siCategories1[0] as string;
                            }


                        }
                        else
                        {
                            siCategories = "";
                        }

                        // GetFirstItemString gives null for missing or empty items. That lets
                        // these fields be read safely, unlike the direct [0] reads elsewhere in
                        // this loop.
                        string Comment = GetFirstItemString(_GroupDoc, "Comment");

                        string DisplayName = GetFirstItemString(_GroupDoc, "DisplayName");

                        string strComment = GetFirstItemString(_GroupDoc, "Comment");

                        string strDisplayName = GetFirstItemString(_GroupDoc, "DisplayName");
                        
                        
                        string strdspCategory = GetFirstItemString(_GroupDoc, "dspCategory");
                        
                        string strdspDesc = GetFirstItemString(_GroupDoc, "dspDesc");
                        
                        string strdspMembers = GetFirstItemString(_GroupDoc, "dspMembers");
                        
                        string strdspOwners = GetFirstItemString(_GroupDoc, "dspOwners");
                        
                        string strdspSync = GetFirstItemString(_GroupDoc, "dspSync");
                        
                        string strForm = GetFirstItemString(_GroupDoc, "Form");
                        
                        string strGroupTitle = GetFirstItemString(_GroupDoc, "GroupTitle");
                        

                        string strGroupType = GetFirstItemString(_GroupDoc, "GroupType");
                        

                        string strISNEWDOC = GetFirstItemString(_GroupDoc, "ISNEWDOC");
                        

                        string strListDescription = GetFirstItemString(_GroupDoc, "ListDescription");


                        var siListName = (object[])_GroupDoc.GetItemValue("ListName");
                        string siListName1 = siListName[0] as string;

                        // Only the "CN=" and "O=" prefixes are removed and the slashes stay, so
                        // "CN=Sales/O=Org" becomes "Sales/Org".
                        siListName1 = siListName1.Replace("CN=", "");
                        siListName1 = siListName1.Replace("O=", "");


                        var siListAdmin = (object[])_GroupDoc.GetItemValue("ListAdmin");
                        string siListAdmin1 = siListAdmin[0] as string;

                        String siMember = null;

                        string strMembers = null;
                        // Each member keeps only the part before the first '/' with "CN=" removed,
                        // and the results are joined with semicolons. For example,
                        // ["CN=User1/O=Org", "CN=User2/OU=Dept/O=Org"] becomes "User1;User2".
                        if (((object[])_GroupDoc.GetItemValue("Members")).Length > 0)
                        {
                            var siMembers = (object[])_GroupDoc.GetItemValue("Members");
                            strMembers = siMembers[0] as string;

                            if (strMembers != null)
                            {
                                for (int mem = 0; mem < ((object[])_GroupDoc.GetItemValue("Members")).Length; mem++)
                                {
                                    string siMembers1 = ((object[])_GroupDoc.GetItemValue("Members"))[mem] as string;

                                    if (siMembers1 != null && siMembers1 != "")
                                    {
                                        string[] sjMembers = siMembers1.Split('/');
                                        string sjMembers1 = sjMembers[0];
                                        sjMembers1 = sjMembers1.Replace("CN=", "");
                                        siMember = siMember + sjMembers1 + ";";
                                    }
                                }
                                if (siMember != null && siMember != "")
                                {
                                    siMember = siMember.Remove(siMember.Length - 1);
                                }
                                else
                                {
                                    siMember = "";
                                }

                            }
                            else
                            {
                                siMember = siMembers[0] as string;
                            }


                        }
                        else
                        {
                            siMember = "";
                        }


                        var siMNOTE = (object[])_GroupDoc.GetItemValue("MNOTE");
                        string siMNOTE1 = siMNOTE[0] as string;

                        var siSavedUpdate = (object[])_GroupDoc.GetItemValue("SavedUpdate");
                        string siSavedUpdate1 = siSavedUpdate[0] as string;

                        var siType = (object[])_GroupDoc.GetItemValue("Type");
                        string siType1 = siType[0] as string;


                        // Values are matched to columns by position, so there must be 26 values,
                        // in the same order as the columns added in CreateGroupTable.
                        GroupTable.Rows.Add(0,"Contacts", "Contacts", siAvailableForDirSync1, siCategories, Comment, DisplayName, strComment, strDisplayName, strdspCategory, strdspDesc, strdspMembers, strdspOwners, strdspSync, strForm, strGroupTitle, strGroupType, strISNEWDOC, strListDescription, siListName1, siListAdmin1, siMember, siMNOTE1, siSavedUpdate1, siType1, "False");

                        // Each row is removed right after it is handled, so the table holds at
                        // most this one row and Rows[0] is the row just added.
                        DataRow _DataRow = GroupTable.Rows[0];
                        if (_DataRow != null)
                        {
                            createDistributionItem(_DataRow);

                            GroupTable.Rows.Remove(_DataRow);
                        }
                        // Advances from the current document. This line is never reached if
                        // reading an item or converting the row throws, because the catch ends the
                        // loop.
                        _GroupDoc = _GroupView.GetNextDocument(_GroupDoc);
                    }
                }

                // Reports the view's total entry count next to m_iPstDistListCount. In demo mode
                // the total can be higher than the number of groups processed.
                if (_GroupView != null)
                    addFolderReport("Distribution List", _GroupView.AllEntries.Count.ToString(), m_iPstDistListCount.ToString());

                // Clears the shared Notes handles so the view and document objects are not kept
                // after the method ends.
                _GroupDoc = null;
                _GroupView = null;

            }

            catch (Exception errMsg)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> getGroupTable() : " + errMsg.Message);
                m_objLogFile.Error(" Stack Strace :: " + errMsg.StackTrace);
            }
        }

        /// <summary>
        /// Returns the first value of a Notes item when that value is a string. A missing or empty
        /// item, or a non-string first value such as a number or date, gives null.
        /// </summary>
        private string GetFirstItemString(NotesDocument p_objDoc, string p_strItemName)
        {
            object[] arrValues = p_objDoc.GetItemValue(p_strItemName) as object[];
            return (arrValues != null && arrValues.Length > 0) ? arrValues[0] as string : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateGroupTable()
        {
            try
            {
                // Replaces any earlier table. Only Parent_Id is an integer and every other column
                // is a string, 26 columns in all, and their order sets the positional layout used
                // by Rows.Add.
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
            catch (Exception errMsg)
            {
                m_objLogFile.Error("NsfToExchangeConversion  -> createGroupTable() :  On " + errMsg.StackTrace + errMsg.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void insertCalendarData(NotesView calendarView, NotesDocument docCalendarDoc, string attachmentPath)
        {

            try
            {
                int i = 0;
                // Walks forward from the document passed in until GetNextDocument returns null at
                // the end of the view. A null start document means the loop body never runs.
                while (docCalendarDoc != null)
                {


                    i++;

                    docCalendarDoc = calendarView.GetNextDocument(docCalendarDoc);
                }



            }
            catch (Exception errMsg)
            {
                // Errors raised while moving through the view are logged here and not passed on to
                // the caller.
                m_objLogFile.Error("NsfToExchangeConversion class -> insertCalendarData() :  On " + errMsg.StackTrace + errMsg.Message);
            }
        }
        
    }
}

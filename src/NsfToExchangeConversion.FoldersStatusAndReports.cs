/*
 * Manages the Exchange-side work of a Notes-to-Exchange migration: it resolves mailbox users in
 * the directory over LDAP, finds or creates destination folders, writes journal items, keeps the
 * status grids up to date, and writes the CSV report and log. The folder lookups do not return all
 * of their results; they store them in shared fields (m_objCurrFolder, m_objDestFolder,
 * m_objParentFolder), which callers read after the call. Item creation raises the per-mailbox
 * counters (such as m_iJournalCnt), and removeRowStatus later copies those counters into the
 * completed grid and the report table. createMigrationReport and createMigrationLogFile must run
 * before addFolderReport and updateMigrationLogFile, because those two write to the StreamWriter
 * fields the first two open. Almost every method catches its own exceptions and only logs them, so
 * a failure leaves outputs null, unchanged or partly done rather than stopping the migration.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using log4net;
using System.DirectoryServices;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Redemption;
using System.Net.Mail;
using System.Net;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// These five delegates match the update*Status methods below, taking a status word and the
        /// mailbox name, so those methods can be bound to them.
        /// </summary>
        public delegate void UpdateMailDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateContactDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateCalenderDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateTasksDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateJournalDelegate(string strStatus, string strMailboxName);
        /// <summary>
        /// Matches removeRowStatus: mailbox name, source NSF path and the elapsed time, which that
        /// method shows as seconds.
        /// </summary>
        public delegate void RemoveRowDelegate(string strMailboxName,string strSourceNsfPath, long TotalTimeElapsed);

        /// <summary>
        /// The static constructor sets the class-wide logger and resets the static attachment
        /// counter once per process, not once per conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static NsfToExchangeConversion()
        {
            m_objLogFile = log4net.LogManager.GetLogger("NsfToExchangeConversion class");
            m_siAttachCnt = 0;
        }

        /// <summary>
        /// Saves one journal entry into m_objDestFolder, which must already point at a folder whose
        /// default item type yields an RDOJournalItem. If it does not, the cast fails and the entry
        /// is logged as a failure. A DateTime.MinValue argument means the date is unset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createJournalItem(string p_strSubject, string p_strBody,DateTime p_dtTimeCreated,DateTime p_dtDiaryDate,string p_strCategories)
        {
            RDOJournalItem objJournalItem = null;
            try
            {
                objJournalItem = (RDOJournalItem)m_objDestFolder.Items.Add(m_objDestFolder.DefaultItemType);
                objJournalItem.Subject = p_strSubject;
                objJournalItem.Body = p_strBody;
                // Start prefers the creation time and uses the diary date only when no creation
                // time was given. If both are MinValue, Start is not set.
                if (p_dtTimeCreated != DateTime.MinValue)
                {
                    objJournalItem.Start = p_dtTimeCreated;
                }
                else if(p_dtDiaryDate != DateTime.MinValue)
                {
                    objJournalItem.Start = p_dtDiaryDate;
                }

                objJournalItem.Categories = p_strCategories;
                objJournalItem.Save();

                // Both counters go up only after Save succeeds, so a failed item adds nothing to
                // the mail-grid totals or the PST-side count.
                m_iJournalCnt++;
                m_iPstJournalCount++;

            }
            catch (System.Exception exp)
            {
                // A failed item gets a row in the migration CSV (folder path, subject, blank
                // sender, diary date, reason). updateMigrationLogFile writes that row only when
                // migration logging is enabled.
                updateMigrationLogFile(m_strNsfFolderPath, p_strSubject, "",p_dtDiaryDate.ToString(),
                    "createTaskItem() : " + exp.Message, "");
                m_objLogFile.Error("NsfToExchangeConversion class -> createJournalItem() : " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);

            }
            finally
            {
                // The COM wrapper is released on success and on failure alike, so no item
                // reference stays open for each journal entry.
                if (objJournalItem != null)
                {
                    Marshal.ReleaseComObject(objJournalItem);

                }
                objJournalItem = null;

            }
        }

        /// <summary>
        /// Splits a semicolon-separated member string into names. "a;b;" gives three entries, the
        /// last one empty, because empty entries are not removed. A null input throws inside the
        /// try, is logged, and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] getMemberList(string p_strMembers)
        {
            string[] strMembers = null;

            try
            {
                strMembers = p_strMembers.Split(';');

                
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getMemberList() :  On " + exp.StackTrace + exp.Message);
            }
            return (strMembers);
        }

        /// <summary>
        /// Walks every user/person object under the LDAP root of m_strServerName and reports
        /// whether any mailbox-enabled entry, meaning one with a mail value, has a mailNickname
        /// exactly equal to the given name, case included. The scan does not stop at the first
        /// match. Any exception, such as a bind failure or an entry with mail but no mailNickname,
        /// is logged and the method returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool searchUser(string p_strMailboxName)
        {
            bool bFound = false;
            try
            {
                // DoEvents calls keep the WinForms message loop running during the directory scan,
                // which may be long and runs on the calling thread.
                System.Windows.Forms.Application.DoEvents();
                using (DirectoryEntry objDirEtry = new DirectoryEntry("LDAP://" + m_strServerName,
                    m_strExchUserName, m_strExchPassword, AuthenticationTypes.Secure))
                using (DirectorySearcher objDirSrch = new DirectorySearcher(objDirEtry))
                {
                objDirSrch.Filter = "(&(objectClass=user)(objectcategory=person))";
                using (SearchResultCollection colSearchResult = objDirSrch.FindAll())
                {
                DirectoryEntry deSearch;
                foreach (SearchResult items in colSearchResult)
                {
                    System.Windows.Forms.Application.DoEvents();
                    deSearch = items.GetDirectoryEntry();
                    // Each DirectoryEntry from GetDirectoryEntry is disposed as soon as it has
                    // been checked, so native handles do not pile up during a large search.
                    using (deSearch)
                    {

                    if (deSearch.Properties["mail"].Value != null)
                    {
                        if (deSearch.Properties["mailNickname"].Value.ToString() == p_strMailboxName)
                        {
                            bFound = true;

                        }
                    }
                    }
                    System.Windows.Forms.Application.DoEvents();
                }
                }
                }

            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> searchUser() : " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);
                bFound = true;

            }
            return (bFound);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool searchUserDomainQuery(string p_strUserFolderName,string p_strMailboxName,out string legacyExchangeDN)
        {
             bool bFound = false;
            string strDcString = null;
            string strDomainDN = null;
            legacyExchangeDN = null;

            try
            {
                createDCString(m_strDomainName, out strDcString, out strDomainDN);

                DirectoryEntry objDirEtry = new DirectoryEntry("LDAP://" + m_strDomainName+"/"+p_strUserFolderName+","+strDcString,
                   m_strExchUserName , m_strExchPassword, AuthenticationTypes.Secure);

                       // Each child must have a mail value, and then its mailNickname or its
                       // userPrincipalName must equal the mailbox name, ignoring case.
                       foreach (DirectoryEntry deSearch in objDirEtry.Children)
                       {
                            System.Windows.Forms.Application.DoEvents();

                            // The empty catch skips any child whose properties cannot be read. A
                            // child with no mailNickname throws at the first comparison and is
                            // skipped, even if its userPrincipalName would match.
                            try
                            {
                                if (deSearch.Properties["mail"].Value != null)
                                {
                                    if (deSearch.Properties["mailNickname"].Value.ToString().ToUpper() == p_strMailboxName.ToUpper() 
                                        || deSearch.Properties["userPrincipalName"].Value.ToString().ToUpper() == p_strMailboxName.ToUpper())
                                    {
                                        // legacyExchangeDN is set only on a match and stays null
                                        // otherwise, so callers should check the bool result
                                        // before using it.
                                        legacyExchangeDN = deSearch.Properties["legacyExchangeDN"].Value.ToString();
                                             bFound = true;
                                        break;
                                    }
                                }
                            }
                            catch
                            { 
                            }

                            if (bFound== true)
                            {
                              break;
                            }
                            System.Windows.Forms.Application.DoEvents();
                

                        }

            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> searchUserDomainQuery() : " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);
                m_objLogFile.Error("Unable to find the mailNickName in AD named : " + p_strMailboxName);

            }
            return (bFound);
               
        }

        /// <summary>
        /// Turns a dotted domain name into an LDAP domain-component string. "corp.example.com"
        /// gives "DC=corp,DC=example,DC=com", and p_strDomainDN becomes "corp.example", the name
        /// with its last label removed. A null name throws, is logged, and both outputs stay null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createDCString(string FullDomainName, out string p_strDCString,out string p_strDomainDN)
        {
            p_strDCString = null;
            p_strDomainDN = null;
            StringBuilder objTempDcString = new StringBuilder();
            try
            {
                string[] strDomainComponenets = FullDomainName.Split('.');
                // Replace removes every occurrence of "." followed by the last label, not only the
                // one at the end of the name.
                p_strDomainDN = FullDomainName.Replace("." + strDomainComponenets[strDomainComponenets.Length - 1].ToString(), "");
                foreach (string strComponents in strDomainComponenets)
                {

                    objTempDcString.Append("DC=" + strComponents + ",");

                }

                p_strDCString = objTempDcString.ToString();
                // TrimEnd drops the comma left after the last component.
                p_strDCString = p_strDCString.TrimEnd(',');
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class createDCString() : " + exp.Message);
                m_objLogFile.Error("Stack Strace ::" + exp.StackTrace);
                m_objLogFile.Debug("p_strDCString : "+p_strDCString);

            }
        }

        /// <summary>
        /// Searches the folder tree depth-first for a folder with the given name whose decoded path
        /// equals f_strFolderPath, ignoring case. It returns nothing; a match is stored in
        /// m_objCurrFolder, so callers must clear that field beforehand to tell a miss from an
        /// earlier result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void getFolderInstance(RDOFolder p_objFolder, string f_strFolderToSearch, string f_strFolderPath)
        {

            try
            {
                Int32 iTotFolders = p_objFolder.Folders.Count;
                // The loop runs from 1 to Count, the one-based indexing used with the Folders
                // collection here.
                for (Int32 iCnt = 1; iCnt <= iTotFolders; iCnt++)
                {

                    RDOFolder2 objCurrentFolder = (RDOFolder2)p_objFolder.Folders[iCnt];

                    string strFolderName = objCurrentFolder.FolderPath;
                    // The mailbox display name is removed from FolderPath, and the escaped
                    // characters are then decoded. %25 is decoded last, so an escaped percent sign
                    // followed by "5C" becomes "%5C" instead of being decoded a second time into a
                    // backslash.
                    strFolderName = strFolderName.Replace(m_objExchMailBox.Name, "");
                    strFolderName = strFolderName.Replace("%5C", "\\");
                    strFolderName = strFolderName.Replace("%2F", "/");
                    strFolderName = strFolderName.Replace("%25", "%");

                    if (objCurrentFolder.Name.Equals(f_strFolderToSearch, StringComparison.OrdinalIgnoreCase)
                        && (strFolderName).Equals(f_strFolderPath, StringComparison.OrdinalIgnoreCase))
                    {
                        m_objCurrFolder = (RDOFolder)objCurrentFolder;
                        // break ends only the current level. A match found in a recursive call
                        // does not stop the enclosing loop, which goes on checking the remaining
                        // siblings.
                        break;
                    }
                    else
                    {
                        if (objCurrentFolder.Folders.Count > 0)
                        {
                            getFolderInstance((RDOFolder)objCurrentFolder, f_strFolderToSearch, f_strFolderPath);
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error(" NsfToExchangeConversion -> getFolderInstance() : " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);
            }
        }


        /// <summary>
        /// Finds a descendant folder by name, ignoring case, and by default item type. A match
        /// among the direct children is both returned and stored in m_objDestFolder. A match found
        /// through recursion only sets m_objDestFolder, because the recursive return value is
        /// discarded and this call then returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RDOFolder getExistingFolderInstance(RDOFolder p_objFolder, string p_strFolderToAssign, int p_iFolderType)
        {
            RDOFolder objCurrentFolder = null;
            try
            {
                foreach (RDOFolder objItems in p_objFolder.Folders)
                {
                   
                    if (objItems.Name.Equals(p_strFolderToAssign, StringComparison.OrdinalIgnoreCase)
                        && objItems.DefaultItemType == p_iFolderType)
                    {
                        m_objDestFolder = objItems;
                        objCurrentFolder = objItems;
                        break;
                    }
                    else
                    {
                        if (objItems.Folders.Count > 0)
                        {
                            getExistingFolderInstance(objItems, p_strFolderToAssign, p_iFolderType);
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getExistingFolderInstance() :  On " + exp.StackTrace + exp.Message);
               
            }
            return (objCurrentFolder);
        }

        /// <summary>
        /// Finds a descendant folder by name alone, ignoring case, and stores it in
        /// m_objParentFolder. p_iFolderType is passed down but never compared. The field is not
        /// cleared first, so a failed search leaves its earlier value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getParentFolderInstance(RDOFolder p_objFolder, string p_strParentFoldToAssign, int p_iFolderType)
        {
            try
            {
              
                foreach (RDOFolder objItems in p_objFolder.Folders)
                {


                    if (objItems.Name.Equals(p_strParentFoldToAssign, StringComparison.OrdinalIgnoreCase))
                    {
                        m_objParentFolder = objItems;
                        break;
                    }
                    else
                    {
                        if (objItems.Folders.Count > 0)
                        {
                            getParentFolderInstance(objItems, p_strParentFoldToAssign, p_iFolderType);
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getParentFolderInstance :  On " + exp.StackTrace + exp.Message);
               
            }
        }

        /// <summary>
        /// Returns the second-to-last segment of a backslash path: "Inbox\Work\Project" gives
        /// "Work". A path with one segment makes the index -1, which throws, is logged, and null is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getParentFolderName(string p_strFolderPath)
        {
            string strFolderName = null;
            try
            {
                string[] strArrNSFFolders = p_strFolderPath.Split('\\');
                strArrNSFFolders = p_strFolderPath.Split('\\');

                strFolderName = strArrNSFFolders[strArrNSFFolders.Length - 2];
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getParentFolderName :  On " + exp.StackTrace + exp.Message);
               
            }

            return (strFolderName);
        }

        /// <summary>
        /// Walks p_strFolderPath one segment at a time under p_objRootFolder and returns the
        /// deepest folder, creating missing levels with p_iFolderType. For "Inbox\Work", Inbox is
        /// resolved or created first, and then Work inside it. After an unexpected error it returns
        /// the last level it reached, or the root.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RDOFolder createFolders(RDOFolder p_objRootFolder, string p_strFolderPath, int p_iFolderType)
        {
           
            RDOFolder objCurrFolder = null;
            string[] strArrNSFFolders = null;
            // The lookup path begins with two backslashes, and each segment is added after one
            // more backslash, so the same text is used for GetFolderFromPath and for the path
            // comparison in getFolderInstance.
            string strCurPath = @"\\";
            int iLoopCnt = 0;
            string strFolderName = null;
            Exception exp = null;
            try
            {
                 objCurrFolder = p_objRootFolder;
                strArrNSFFolders = p_strFolderPath.Split('\\');

                for (iLoopCnt = 0; iLoopCnt < strArrNSFFolders.Length; iLoopCnt++)
                {
                    // m_objCurrFolder is cleared on each pass so that a result from an earlier
                    // segment cannot be mistaken for this one.
                    m_objCurrFolder = null;
                    strFolderName = strArrNSFFolders[iLoopCnt].ToString();
                    strCurPath  = strCurPath + "\\" + strFolderName;
                    try
                    {
                        // A failed path lookup is kept in exp and ignored. Control then falls
                        // through to the tree search and, as a last resort, to creating the
                        // folder.
                        m_objCurrFolder = m_objExchSession.GetFolderFromPath(strCurPath);
                    }
                    catch (Exception exAll)
                    {
                        exp = exAll;
                    }
                    
                    if (m_objCurrFolder == null) getFolderInstance(p_objRootFolder, strFolderName, strCurPath);
                    if (m_objCurrFolder == null)
                    {
                        // A new folder is created under the level resolved in the previous pass,
                        // which is the root on the first pass.
                        m_objCurrFolder = objCurrFolder.Folders.Add(strFolderName, p_iFolderType);
                    }
                    objCurrFolder = m_objCurrFolder;
                }
            }
            catch (System.Exception exAll)
            {
                exp = exAll;
                m_objLogFile.Error("NsfToExchangeConversion class -> createFolders() : " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);

            }
            return (objCurrFolder);
        }


        /// <summary>
        /// Splits a semicolon-separated list of attachment paths. Empty entries are kept, and a
        /// null input is logged and yields null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] getAttachmentPaths(string p_strAttachPaths)
        {
            string[] strAttachPaths = null;

            try
            {
                strAttachPaths = p_strAttachPaths.Split(';');

            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getAttachmentPaths() :  On " + exp.StackTrace + exp.Message);
                return (null);

            }


            return (strAttachPaths);
        }

        /// <summary>
        /// Sets the mail cell (column 1) of the current-grid row whose column 0 equals the mailbox
        /// name. "Processing" shows the progress image, "Completed" shows the done image, and any
        /// other status changes nothing. A row with an empty first cell throws, which ends the
        /// update and is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateMailsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                foreach (DataGridViewRow objRows in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (objRows.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                objRows.Cells[1].Value = Properties.Resources.Processing_bar; break;


                            case "Completed":
                                objRows.Cells[1].Value = Properties.Resources.Complete; break;
                        }
                    }
                }
                System.Windows.Forms.Application.DoEvents();
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateMailsStatus() :  On " + exp.StackTrace + exp.Message);
              

            }

        }

        /// <summary>
        /// Same as updateMailsStatus, but for the contacts cell in column 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateContactsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                foreach (DataGridViewRow objRows in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (objRows.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                objRows.Cells[2].Value = Properties.Resources.Processing_bar;break;
                               

                            case "Completed":
                                objRows.Cells[2].Value = Properties.Resources.Complete;break;
                               
                        }
                    }
                }
                System.Windows.Forms.Application.DoEvents();
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateContactsStatus() :  On " + exp.StackTrace + exp.Message);
                

            }

        }

        /// <summary>
        /// Same as updateMailsStatus, but for the calendar cell in column 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateCalenderStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                foreach (DataGridViewRow objRows in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (objRows.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                objRows.Cells[3].Value = Properties.Resources.Processing_bar;break;
                               

                            case "Completed":
                                objRows.Cells[3].Value = Properties.Resources.Complete;break;
                               
                        }
                    }
                }
                System.Windows.Forms.Application.DoEvents();
                
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateCalenderStatus() :  On " + exp.StackTrace + exp.Message);
               

            }
        }

        /// <summary>
        /// Same as updateMailsStatus, but for the tasks cell in column 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateTasksStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                foreach (DataGridViewRow objRows in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (objRows.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                objRows.Cells[4].Value = Properties.Resources.Processing_bar;break;
                               

                            case "Completed":
                                objRows.Cells[4].Value = Properties.Resources.Complete;break;
                               
                        }
                    }
                }
                System.Windows.Forms.Application.DoEvents();
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateTasksStatus() :  On " + exp.StackTrace + exp.Message);
                
            }

        }

        /// <summary>
        /// Same as updateMailsStatus, but for the journal cell in column 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateJournalStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                foreach (DataGridViewRow objRows in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (objRows.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                objRows.Cells[5].Value = Properties.Resources.Processing_bar;break;
                              

                            case "Completed":
                                objRows.Cells[5].Value = Properties.Resources.Complete;break;
                               
                        }
                    }
                }
                System.Windows.Forms.Application.DoEvents();

            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateJournalStatus() :  On " + exp.StackTrace + exp.Message);
                
            }

        }

        /// <summary>
        /// Finishes a mailbox in the status form. It copies the current per-type counters and the
        /// NSF size into the completed grid and the report table, removes the mailbox's row from
        /// the current grid, and may send a notification mail. The counters are read as they stand,
        /// so this must run before they are reset for the next mailbox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void removeRowStatus(string p_strMailboxName,string p_strSourceNsfPath,long Seconds)
        {
            string strMailBodyInfo = null;
            float SizeofNsf = 0;
            try
            {
                System.Windows.Forms.Application.DoEvents();

                getNsfSize(p_strSourceNsfPath, out SizeofNsf);

                foreach (DataGridViewRow objRows in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (objRows.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        m_objStatusReport.grdvwComplete.Rows.Add(p_strMailboxName, m_iMailCnt.ToString(), m_iContactCnt.ToString(), m_iCalenderCnt.ToString(),
                            m_iTasksCnt.ToString(), m_iJournalCnt.ToString(), SizeofNsf.ToString()+" Mb", Seconds.ToString()+" sec");

                        // Without a successful Exchange logon, the report table shows "Error" for
                        // every count and status; only the size and time are real. The completed
                        // grid shows the counters either way.
                        if (m_bExchLogon != true)
                        {
                                m_objStatusReport.m_objReportDataTable.Rows.Add(p_strMailboxName,
                                    "Error", "Error", "Error", "Error", "Error",
                                    SizeofNsf.ToString() + " Mb", Seconds.ToString() + " sec", "Error");
                        }
                        else
                        {
                                m_objStatusReport.m_objReportDataTable.Rows.Add(p_strMailboxName,
                                   m_iMailCnt.ToString(), m_iContactCnt.ToString(), m_iCalenderCnt.ToString(), m_iTasksCnt.ToString(), m_iJournalCnt.ToString(),
                                   SizeofNsf.ToString() + " Mb",Seconds.ToString() +" sec",
                                   "Done");
                        }

                        m_objStatusReport.grdvwCurrent.Rows.Remove(objRows);

                        
                        // A missing EmailAddress setting comes back null and an empty one is
                        // turned into null, so either one turns off the notification mail.
                        m_strEmailID = System.Configuration.ConfigurationManager.AppSettings["EmailAddress"];
                        if (m_strEmailID == "") m_strEmailID = null;

                        if (m_strEmailID  != null)
                        {
                            strMailBodyInfo = "The NSF File having Name : " + p_strSourceNsfPath + " is migrated successfully";
                            sendMail(m_strEmailID , "Migration Successfull", strMailBodyInfo);
                        }

                    }
                }
                // The OK button is enabled only once no mailbox is left in progress.
                if (m_objStatusReport.grdvwCurrent.Rows.Count == 0)
                {
                    m_objStatusReport.btnOk.Enabled = true;
                }


                System.Windows.Forms.Application.DoEvents();
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> removeRowStatus() :  On " + exp.StackTrace + exp.Message);
                
            }
        }


        /// <summary>
        /// Reads the file length and reports it in megabytes. The first division is integer
        /// division on a long, so 5,000,000 bytes gives 4882 and then 4882/1024f = 4.767578. A
        /// missing file is logged and leaves the result 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getNsfSize(string p_strNsfPath,out float SizeInMb)
        {
            SizeInMb = 0;
            long nsfSize = 0;
            try
            {

                	FileInfo objFileInfo = new FileInfo(p_strNsfPath);
                    nsfSize = objFileInfo.Length;
                    SizeInMb = Convert.ToSingle(nsfSize / 1024 / 1024f);

            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getNsfSize() : " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);

            }
        }

              
        /// <summary>
        /// Sends a plain-text UTF-8 notification from a fixed sender through a fixed SMTP host on
        /// port 587 with SSL. The password comes from the SmtpPassword app setting. Any failure,
        /// including an invalid recipient address, is only logged, so the migration goes on without
        /// the mail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sendMail(string toEmailAddress, string subject, string emailContent)
        {
            try
            {
                System.Net.Mail.MailAddress addressTo = new System.Net.Mail.MailAddress(toEmailAddress);
                System.Net.Mail.MailAddress addressFrom = new System.Net.Mail.MailAddress("notifier@mailer.example", "PrinoVex Software");
                System.Net.Mail.MailMessage objMessage = new System.Net.Mail.MailMessage(addressFrom, addressTo);
                objMessage.Subject = subject;
                objMessage.IsBodyHtml = false;
                objMessage.Body = emailContent;
                objMessage.BodyEncoding = System.Text.Encoding.UTF8;
                string smtpServerName = "smtp.gmail.com";
                System.Net.Mail.SmtpClient objSmtpClient = new System.Net.Mail.SmtpClient();
                objSmtpClient.Port = 587;
                objSmtpClient.EnableSsl = true;
                objSmtpClient.UseDefaultCredentials = false;
                objSmtpClient.Credentials = new System.Net.NetworkCredential("notifier@mailer.example", System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                objSmtpClient.Host = smtpServerName;
                objSmtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                // The default timeout of 100 seconds bounds how long Send blocks the calling thread.
                using (objMessage)
                using (objSmtpClient)
                {
                    objSmtpClient.Send(objMessage);
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> sendMail() : " + exp.Message);

            }


        }


        /// <summary>
        /// Opens the per-NSF summary CSV in p_PathToSave and writes its header. The name joins the
        /// NSF name, "_Report_", and day-month-year_hour-minute-second without zero padding, so day
        /// 5, month 3, hour 9 gives "5-3-…_9-…". The file is opened in append mode, so a second run
        /// within the same second adds another header to the same file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMigrationReport(string p_PathToSave)
        {
            try
            {
                string strCsvPath = null;
                string CsvFileName = null;

                CsvFileName = m_strNSFName + "_Report_"
                    + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Month.ToString()+ "-"
                    +DateTime.Now.Year.ToString() +"_"+DateTime.Now.Hour.ToString()+"-"+
                    DateTime.Now.Minute.ToString() + "-"+
                    DateTime.Now.Second.ToString();
                    
                    strCsvPath = Path.Combine(p_PathToSave,CsvFileName + ".csv");
                    
             
                        // The writer stays open in m_objCsvReport for addFolderReport to use;
                        // these methods never close or flush it.
                        m_objCsvReport = new StreamWriter(strCsvPath, true);
                        m_objCsvReport.WriteLine("Folder Name, NSF Item Count,PST Item Count");
                    
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> createMigrationReport() : " + exp.Message);
                m_objLogFile.Error("Stack Strace : " + exp.StackTrace);

            }
        }

        /// <summary>
        /// Adds one line per folder to the summary CSV. The fields are joined with bare commas and
        /// are not quoted. If createMigrationReport has not opened the writer, the null reference
        /// is caught and logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addFolderReport(string FolderName, string NSFItemCount, string PSTItemCount)
        {
            try
            {
                m_objCsvReport.WriteLine(FolderName + "," + NSFItemCount + "," + PSTItemCount);
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> addFolderReport() : " + exp.Message);
                m_objLogFile.Error("Stack Strace : " + exp.StackTrace);
            }
        }


        /// <summary>
        /// Opens the per-item failure log CSV, named like the summary but without "_Report", in
        /// append mode, and keeps the writer in m_objCsvWriter for updateMigrationLogFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMigrationLogFile(string p_PathToSave)
        {
            try
            {
                string strCsvPath = null;
                string CsvFileName = null;

                CsvFileName = m_strNSFName+ "_" + DateTime.Now.Day.ToString() + "-" + 
                    DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() +"_" + DateTime.Now.Hour.ToString() + "-" +
                    DateTime.Now.Minute.ToString() + "-" + DateTime.Now.Second.ToString();
                strCsvPath = Path.Combine(p_PathToSave, CsvFileName + ".csv");

                m_objCsvWriter = new StreamWriter(strCsvPath, true);
                        m_objCsvWriter.WriteLine("Folder Name, Subject, Sender EmailAddress, Date, Reason, Notes Document ID");
                
               
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> createMigrationLogFile() : " + exp.Message);
                m_objLogFile.Error("Stack Strace : " + exp.StackTrace);

            }
        }
        /// <summary>
        /// Writes one failure row, but only when the EnableMigrationLog value equals "yes",
        /// ignoring case. A null setting or an unopened writer throws here and is logged, and no
        /// row is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateMigrationLogFile(string FolderName, string Subject, string EmailAddress, string Date, string Reason, string NotesDocId)
        {
            try
            {
                if (m_strEnableMigrationLog.ToUpper() == "YES")
                {
                    m_objCsvWriter.WriteLine(FolderName + "," + Subject + "," + EmailAddress + "," +
                        Date + "," + Reason + "," + NotesDocId);
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateMigrationLogFile() : " + exp.Message);
                m_objLogFile.Error("Stack Strace : " + exp.StackTrace);

            }
        }
    
    }
}

/*
 * Writes journal items and folders into a PST store through Redemption, and reports per-mailbox
 * progress and results. The folder helpers split a backslash path and resolve each level by a path
 * lookup, then a recursive name search, then creation; they pass results through the shared fields
 * m_objCurrFolder and m_objParentFolder rather than return values. The status methods repaint one
 * column of the current-mailbox grid, and removeRowStatus moves a finished mailbox's row and
 * counters into the completed grid and the report table. Two CSV writers are opened by
 * createMigrationReport and createMigrationLogFile and then appended to row by row, so those must
 * run before addFolderReport and updateMigrationLogFile.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;

using Domino;

using log4net;

using Redemption;

using Journal = Redemption.RDOJournalItem;

namespace PrinoVex.MailMigration
{
    internal partial class NsfToPstConversion
    {

        #region " Events "

        /// <summary>
        /// Its parameter list matches removeRowStatus, so that method can be bound to it.
        /// </summary>
        public delegate void RemoveRowDelegate(string strMailboxName,
                                                              string strSourceNsfPath,
                                                              long TotalTimeElapsed);

        /// <summary>
        /// The five status delegates share one (status, mailbox) signature, matching the
        /// updateXxxStatus methods below.
        /// </summary>
        public delegate void UpdateCalenderDelegate(string strStatus,
                                                                   string strMailboxName);

        public delegate void UpdateContactDelegate(string strStatus,
                                                                  string strMailboxName);

        public delegate void UpdateJournalDelegate(string strStatus,
                                                                  string strMailboxName);

        public delegate void UpdateMailDelegate(string strStatus,
                                                               string strMailboxName);

        public delegate void UpdateTasksDelegate(string strStatus,
                                                                string strMailboxName);


        #endregion

        #region " Connvert Methods "



        /// <summary>
        /// Creates one journal entry in m_objDestFolder and bumps both journal counters. A failure
        /// is written to the migration log and the error log, and the method returns normally.
        /// </summary>
        private void createJournalItem(string p_strSubject, string p_strBody, DateTime p_dtTimeCreated, DateTime p_dtDiaryDate, string p_strCategories)
        {
            Journal objJournaltem = null;
            try
            {
                // The item is created with the folder's default type and then cast to a journal
                // item, so the destination folder must be a journal folder or the cast throws into
                // the catch.
                objJournaltem = (Journal)m_objDestFolder.Items.Add(m_objDestFolder.DefaultItemType);
                objJournaltem.Subject = p_strSubject;
                objJournaltem.Body = p_strBody;

                // DateTime.MinValue marks "no value": creation time wins, diary date is the
                // fallback, and if both are MinValue Start keeps whatever the new item defaulted
                // to.
                if (p_dtTimeCreated != DateTime.MinValue)
                {
                    objJournaltem.Start = p_dtTimeCreated;
                }
                else if (p_dtDiaryDate != DateTime.MinValue)
                {
                    objJournaltem.Start = p_dtDiaryDate;
                }

                objJournaltem.Categories = p_strCategories;
                objJournaltem.Save();
                // The counters are reached only after Save succeeds, so a failed item is never
                // counted.
                m_iJournalCnt++;
                m_iPstJournalCount++;
            }
            catch (Exception ex)
            {
                updateMigrationLogFile(m_strNsfFolderPath, p_strSubject, "", p_dtDiaryDate.ToString(), "createTaskItem() : " + ex.Message, "");
                m_objLogFile.Error("NsfToExchangeConversion class -> createJournalItem() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                // Releasing the COM wrapper in finally frees the item on both the success and
                // failure paths.
                if (objJournaltem != null)
                    Marshal.ReleaseComObject(objJournaltem);

                objJournaltem = null;
            }
        }

        /// <summary>
        /// Splits a semicolon-separated member string, so "a;;b" gives three entries with an empty
        /// middle one and a trailing ';' adds an empty last entry. A null input throws inside the
        /// try, is logged, and the method returns null.
        /// </summary>
        private string[] getMemberList(string p_strMembers)
        {
            string[] lstr = null;
            try
            {
                lstr = p_strMembers.Split(';');
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getMemberList() :  On " + ex.StackTrace + ex.Message);
            }
            return lstr;
        }

        /// <summary>
        /// Depth-first search below p_objFolder for the first folder whose name matches
        /// case-insensitively and whose DefaultItemType equals p_iFolderType. Returns that folder,
        /// or null when nothing matches or the walk throws.
        /// </summary>
        private RDOFolder getExistingFolderInstance(RDOFolder p_objFolder, string p_strFolderToAssign, int p_iFolderType)
        {
            RDOFolder objRetFolder = null;

            try
            {
                foreach (RDOFolder tempFolder in p_objFolder.Folders)
                {
                    if ((tempFolder.Name.Equals(p_strFolderToAssign, StringComparison.OrdinalIgnoreCase)) && (tempFolder.DefaultItemType == p_iFolderType))
                    {
                        objRetFolder = tempFolder;
                        break;
                    }
                    // A match found in a subtree stops the walk at every level through the break
                    // below.
                    if (tempFolder.Folders.Count > 0)
                    {
                        objRetFolder = getExistingFolderInstance(tempFolder, p_strFolderToAssign, p_iFolderType);
                        if (objRetFolder != null)
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getExistingFolderInstance() :  On " + ex.StackTrace + ex.Message);
            }
            return objRetFolder;
        }

        /// <summary>
        /// Recursive search that reports its result only by setting m_objCurrFolder; the caller
        /// must clear that field first to tell a miss from a hit.
        /// </summary>
        public void getFolderInstance(RDOFolder p_objFolder, string f_strFolderToSearch, string f_strFolderPath)
        {
            try
            {
                // The loop runs from 1 to Count, indexing the folder collection as one-based.
                for (int i = 1; i <= p_objFolder.Folders.Count; i++)
                {
                    RDOFolder2 tempFolder = (RDOFolder2)p_objFolder.Folders[i];
                    string strFolderPath = tempFolder.FolderPath;
                    // FolderPath is turned into a store-relative path by removing the store name
                    // and turning each "%2F" back into "/", so it can be compared with the path
                    // createFolders builds.
                    strFolderPath = strFolderPath.Replace(m_objDestPstStore.Name, "");
                    strFolderPath = strFolderPath.Replace("%2F", "/");
                    if ((tempFolder.Name.Equals(f_strFolderToSearch, StringComparison.OrdinalIgnoreCase)) && (strFolderPath.Equals(f_strFolderPath, StringComparison.OrdinalIgnoreCase)))
                    {
                        m_objCurrFolder = (RDOFolder)tempFolder;
                        break;
                    }

                    // The recursive call's result lands in m_objCurrFolder; the return value is
                    // void.
                    if (tempFolder.Folders.Count > 0)
                    {
                        getFolderInstance((RDOFolder)tempFolder, f_strFolderToSearch, f_strFolderPath);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" NsfToPstConversion -> getFolderInstance() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Like getExistingFolderInstance but matches on name only: p_iFolderType is passed down
        /// yet never compared. The result goes into m_objParentFolder, and on no match that field
        /// keeps its earlier value.
        /// </summary>
        private void getParentFolderInstance(RDOFolder p_objFolder, string p_strParentFoldToAssign, int p_iFolderType)
        {
            try
            {
                foreach (RDOFolder tempFolder in p_objFolder.Folders)
                {
                    if ((tempFolder.Name.Equals(p_strParentFoldToAssign, StringComparison.OrdinalIgnoreCase)))
                    {
                        m_objParentFolder = tempFolder;
                        break;
                    }
                    if (tempFolder.Folders.Count > 0)
                    {
                        getParentFolderInstance(tempFolder, p_strParentFoldToAssign, p_iFolderType);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getParentFolderInstance() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Ensures every level of a backslash-separated path exists under p_objRootFolder and
        /// returns the deepest one. For "A\B" it resolves a path ending in "\A", then one ending in
        /// "\A\B", each time trying a session path lookup, then getFolderInstance, then creating
        /// the folder under the previous level.
        /// </summary>
        private RDOFolder createFolders(RDOFolder p_objRootFolder, string p_strFolderPath, int p_iFolderType)
        {
            RDOFolder objCurFolder = null;
            string[] arrstrAlllevel = null;
            string m_strFolderPath = "\\\\";
            try
            {
                objCurFolder = p_objRootFolder;

                arrstrAlllevel = p_strFolderPath.Split('\\');

                for (int indx = 0; indx < arrstrAlllevel.Length; indx++)
                {

                    // Cleared on each level so that a null after the lookups below means the level
                    // was not found.
                    m_objCurrFolder = null;
                    String strFoldName = arrstrAlllevel[indx].ToString();

                    // The path grows cumulatively, so each level's lookup includes all of its
                    // ancestors.
                    m_strFolderPath = m_strFolderPath + "\\" + strFoldName;

                    try
                    {
                        m_objCurrFolder = m_objRDOSession.GetFolderFromPath(m_strFolderPath);
                    }
                    catch (Exception)
                    {

                    }
                    string m_strFolderPathToCheck = m_strFolderPath;
                    try
                    {
                        m_objCurrFolder = m_objRDOSession.GetFolderFromPath(m_strFolderPathToCheck);
                    }
                    catch (Exception)
                    {
                        m_objCurrFolder = null;
                    }

                    // The recursive search runs only when the direct path lookup failed or threw.
                    if (m_objCurrFolder == null)
                        getFolderInstance(p_objRootFolder, strFoldName, m_strFolderPath);

                    if (m_objCurrFolder == null)
                    {
                        try
                        {
                            // A new level is created under the folder resolved for the previous
                            // level. If Add throws, the path is looked up again; if that also
                            // throws, the outer catch logs it and the deepest folder reached so
                            // far is returned.
                            m_objCurrFolder = objCurFolder.Folders.Add(strFoldName, p_iFolderType);
                        }
                        catch
                        {
                            m_objCurrFolder = m_objRDOSession.GetFolderFromPath(m_strFolderPath);
                        }
                    }

                    // The next iteration builds on this folder; it can be null if the fallback
                    // lookup returned nothing.
                    objCurFolder = m_objCurrFolder;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return objCurFolder;
        }

        /// <summary>
        /// Returns the second-to-last backslash segment, so "A\B\C" gives "B". A path with no
        /// backslash makes the index -1, which throws, is logged, and yields null.
        /// </summary>
        private string getParentFolderName(string p_strFolderPath)
        {
            string strFolderName = null;
            try
            {
                string[] strAlllevel = p_strFolderPath.Split('\\');
                strAlllevel = p_strFolderPath.Split('\\');
                strFolderName = strAlllevel[strAlllevel.Length - 2];
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getParentFolderName() :  On " + ex.StackTrace + ex.Message);
            }
            return strFolderName;
        }

        /// <summary>
        /// Same semicolon split as getMemberList; a null input is logged and returns null.
        /// </summary>
        private string[] getAttachmentPaths(string p_strAttachPaths)
        {
            string[] p_strArrAttachPaths = null;

            try
            {
                p_strArrAttachPaths = p_strAttachPaths.Split(';');
            }

            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getAttachmentPaths() :  On " + ex.StackTrace + ex.Message);
                p_strArrAttachPaths = null;
                return null;
            }

            return p_strArrAttachPaths;
        }

        /// <summary>
        /// Sets column 1 of every current-grid row whose first cell equals the mailbox name. Only
        /// "Processing" and "Completed" change the cell, and any other status leaves it as it was.
        /// </summary>
        private void updateMailsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                foreach (DataGridViewRow mrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (mrow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                mrow.Cells[1].Value = PrinoVex.MailMigration.Properties.Resources.Processing_bar;
                                break;

                            case "Completed":
                                mrow.Cells[1].Value = PrinoVex.MailMigration.Properties.Resources.Complete;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateMailsStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern on column 2, followed by a message pump so the grid repaints while
        /// conversion keeps the UI thread busy.
        /// </summary>
        private void updateContactsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                foreach (DataGridViewRow mrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (mrow.Cells[0].Value.ToString() == p_strMailboxName)
                        switch (p_strStatus)
                        {
                            case "Processing":
                                mrow.Cells[2].Value = PrinoVex.MailMigration.Properties.Resources.Processing_bar;
                                break;

                            case "Completed":
                                mrow.Cells[2].Value = PrinoVex.MailMigration.Properties.Resources.Complete;
                                break;
                        }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateContactsStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern on column 3, pumping messages before the loop and after every row.
        /// </summary>
        private void updateCalenderStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                foreach (DataGridViewRow mrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (mrow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                mrow.Cells[3].Value = PrinoVex.MailMigration.Properties.Resources.Processing_bar;
                                break;
                            case "Completed":
                                mrow.Cells[3].Value = PrinoVex.MailMigration.Properties.Resources.Complete;
                                break;
                        }
                    }
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateCalenderStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern on column 4.
        /// </summary>
        private void updateTasksStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                foreach (DataGridViewRow mrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (mrow.Cells[0].Value.ToString() == p_strMailboxName)
                        switch (p_strStatus)
                        {
                            case "Processing":
                                mrow.Cells[4].Value = PrinoVex.MailMigration.Properties.Resources.Processing_bar;
                                break;
                            case "Completed":
                                mrow.Cells[4].Value = PrinoVex.MailMigration.Properties.Resources.Complete;
                                break;
                        }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateTasksStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern on column 5.
        /// </summary>
        private void updateJournalStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                foreach (DataGridViewRow mrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (mrow.Cells[0].Value.ToString() == p_strMailboxName)
                        switch (p_strStatus)
                        {
                            case "Processing":
                                mrow.Cells[5].Value = PrinoVex.MailMigration.Properties.Resources.Processing_bar;
                                break;

                            case "Completed":
                                mrow.Cells[5].Value = PrinoVex.MailMigration.Properties.Resources.Complete;
                                break;
                        }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateJournalStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Finishes a mailbox: for each current-grid row with this name, it adds a row of the
        /// running counters, file size and elapsed seconds to the completed grid and the report
        /// table. It then drops the row from the current grid and sends a notification mail when an
        /// address is configured.
        /// </summary>
        private void removeRowStatus(string p_strMailboxName, string p_strSourceNsfPath, long Seconds)
        {
            string strEmailContent = null;
            float SizeInMb = 0;
            try
            {
                Application.DoEvents();

                getNsfSize(p_strSourceNsfPath, out SizeInMb);

                foreach (DataGridViewRow mrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (mrow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        string strSize = "";
                        // Zero means the size is unknown, which also happens when getNsfSize
                        // failed and left its output at 0.
                        if (SizeInMb == 0)
                            strSize = "NA";
                        else
                            strSize = SizeInMb.ToString() + " Mb";

                        m_objStatusReport.grdvwComplete.Rows.Add(p_strMailboxName, m_iMailCnt.ToString(),
                           m_iContactCnt.ToString(), m_iCalenderCnt.ToString(),
                            m_iTasksCnt.ToString(), m_iJournalCnt.ToString(),
                                strSize, Seconds.ToString() + " sec"
                                );

                        // The report table gets the same values as the completed grid plus a
                        // trailing "Done" column.
                        m_objStatusReport.m_objReportDataTable.Rows.Add(p_strMailboxName, m_iMailCnt.ToString(),
                          m_iContactCnt.ToString(), m_iCalenderCnt.ToString(),
                           m_iTasksCnt.ToString(), m_iJournalCnt.ToString(),
                               strSize, Seconds.ToString() + " sec", "Done");

                        m_objStatusReport.grdvwCurrent.Rows.Remove(mrow);

                        // A missing key gives null and an empty value is turned into null, so only
                        // a non-empty setting sends mail.
                        m_strEmailID = System.Configuration.ConfigurationManager.AppSettings["EmailAddress"];

                        if (m_strEmailID == "")
                            m_strEmailID = null;

                        if (m_strEmailID != null)
                        {
                           strEmailContent = "The NSF File having Name : " + p_strSourceNsfPath + " is migrated successfully";
                            sendMail(m_strEmailID, "Migration Successfull", strEmailContent);
                        }

                    }
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> removeRowStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Gives the file size in megabytes, or 0 if the file cannot be read. The first division is
        /// integer, so 5,000,000 bytes becomes 4882 KB and then 4882 / 1024 ≈ 4.7676 MB.
        /// </summary>
        private void getNsfSize(string p_strNsfPath, out float SizeInMb)
        {
            SizeInMb = 0;
            long NsfSizeInBytes = 0;
            try
            {
                FileInfo file = new FileInfo(p_strNsfPath);
                NsfSizeInBytes = file.Length;
                SizeInMb = Convert.ToSingle(NsfSizeInBytes / 1024 / (Single)1024);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getNsfSize() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The StreamWriter is opened in append mode, so each call adds one row to Report.csv.
        /// Values are not quoted, so a comma in the path adds columns.
        /// </summary>
        private void addToCSVFile(string p_strMailboxName, string p_strSourceNsfPath)
        {
            try
            {
                // Report.csv sits beside the executable and is shared by every run, since the
                // writer appends.
                string m_strCSVPath = Path.Combine(Application.StartupPath, "Report.csv");

                TextWriter objWriter = new StreamWriter(m_strCSVPath, true);

                objWriter.WriteLine(p_strSourceNsfPath + "," +
                    m_iMailCnt.ToString() + "," + m_iContactCnt.ToString() + "," +
                     m_iCalenderCnt.ToString() + "," + m_iTasksCnt.ToString() +
                      "," + m_iJournalCnt.ToString());
                objWriter.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> addToCSVFile() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

        }

        /// <summary>
        /// A send failure is only logged, so the migration is never blocked by e-mail. The default
        /// timeout of 100 seconds bounds how long Send blocks the UI thread.
        /// </summary>
        private void sendMail(string toEmailAddress, string subject, string emailContent)
        {
            try
            {

                // A malformed recipient address makes the MailAddress constructor throw, which the
                // catch below only logs.
                MailAddress toEmail = new MailAddress(toEmailAddress);
                MailAddress fromEmail = new MailAddress("sender@mailer.example", "Notification Service");

                using (MailMessage myMessage = new MailMessage(fromEmail, toEmail))
                {
                    myMessage.Subject = subject;
                    myMessage.IsBodyHtml = false;
                    myMessage.Body = emailContent;
                    myMessage.BodyEncoding = System.Text.Encoding.UTF8;

                    string SmtpServer = "smtp.gmail.com";

                    using (SmtpClient emailClient = new SmtpClient())
                    {
                        emailClient.Port = 587;
                        emailClient.EnableSsl = true;
                        emailClient.UseDefaultCredentials = false;
                        // The password comes from the SmtpPassword app setting, and with EnableSsl
                        // the connection on port 587 is upgraded to TLS before the credentials are
                        // sent.
                        emailClient.Credentials = new System.Net.NetworkCredential("sender@mailer.example", System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                        emailClient.Host = SmtpServer;
                        emailClient.DeliveryMethod = SmtpDeliveryMethod.Network;

                        emailClient.Send(myMessage);
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> sendMail() : " + ex.Message);
            }
        }

        /// <summary>
        /// Writes each view's name to the debug log and flags the views that are folders;
        /// collection entries that are not NotesView are skipped. Unlike the other methods, it
        /// rethrows any exception to its caller.
        /// </summary>
        private void iterateNsfViews()
        {
            try
            {
                NotesView nv;
                object[] objCol = (object[])_serverDatabase.Views;
                foreach (object objMember in objCol)
                {
                    nv = null;
                    nv = objMember as NotesView;
                    if (nv != null)
                    {
                        m_objLogFile.Debug("View Name -> : " + nv.Name.ToString());
                        if (nv.IsFolder)
                        {
                            m_objLogFile.Debug("Folder Name : " + nv.Name.ToString() + " : Is Folder.");
                        }
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens m_objCsvReport and writes its header; the writer is left open for addFolderReport.
        /// The name uses unpadded day-month-year and hour-minute-second, so day 5 of month 3 at
        /// 9:07:03 gives "_Report_5-3-&lt;year&gt;_9-7-3.csv". Because the file opens in append
        /// mode, a second call in the same second appends a second header to the same file.
        /// </summary>
        private void createMigrationReport(string p_PathToSave)
        {
            try
            {
                string strPath = null;
                string strFileName = null;
                strFileName = m_StrPstName + "_Report_" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString() + "_" + System.DateTime.Now.Hour.ToString() + "-" + System.DateTime.Now.Minute.ToString() + "-" + System.DateTime.Now.Second.ToString();
                strPath = Path.Combine(p_PathToSave, strFileName + ".csv");
                m_objCsvReport = new StreamWriter(strPath, true);
                m_objCsvReport.WriteLine("Folder Name, NSF Item Count,PST Item Count");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createMigrationReport() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Needs createMigrationReport to have opened m_objCsvReport. If it never did, the write
        /// throws and is only logged. Values are not quoted, so a comma in the folder name shifts
        /// the columns.
        /// </summary>
        private void addFolderReport(string FolderName, string NSFItemCount, string PSTItemCount)
        {
            try
            {
                m_objCsvReport.WriteLine(FolderName + "," + NSFItemCount + "," + PSTItemCount);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> addFolderReport() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens m_objCsvWriter with a six-column header, using the same timestamp scheme as
        /// createMigrationReport but based on m_strNSFName and without "_Report". The writer stays
        /// open for updateMigrationLogFile.
        /// </summary>
        private void createMigrationLogFile(string p_PathToSave)
        {
            try
            {
                string strPath = null;
                string strFileName = null;
                strFileName = m_strNSFName + "_" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString() + "_" + System.DateTime.Now.Hour.ToString() + "-" + System.DateTime.Now.Minute.ToString() + "-" + System.DateTime.Now.Second.ToString();
                strPath = Path.Combine(p_PathToSave, strFileName + ".csv");
                m_objCsvWriter = new StreamWriter(strPath, true);
                m_objCsvWriter.WriteLine("Folder Name, Subject, Sender EmailAddress, Date, Reason, Notes Document ID");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createMigrationLogFile() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends one failure row only when m_strEnableMigrationLog equals "yes" in any letter
        /// case. A null setting makes ToUpper throw, which is logged, and the row is skipped.
        /// Fields are written unquoted in the header's column order.
        /// </summary>
        private void updateMigrationLogFile(string FolderName, string Subject, string EmailAddress, string Date, string Reason, string NotesDocId)
        {
            try
            {
                if (m_strEnableMigrationLog.ToUpper() == "YES")
                {
                    m_objCsvWriter.WriteLine(FolderName + "," + Subject + "," + EmailAddress + "," + Date + "," + Reason + "," + NotesDocId);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateMigrationLogFile() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }
        }


        #endregion

    }
}

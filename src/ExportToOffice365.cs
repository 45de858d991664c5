/*
 * Runs the migration of one Notes database into an Exchange Online mailbox and reports the outcome
 * on a status form. export creates a scratch folder under the application startup path,
 * authenticates through Office365Engine, then hands the session, service, mailbox id and scratch
 * path to an NsfToPstConversion, which reads the item types chosen in the filter options.
 * Afterwards the per-type counts are copied into fields, and only then is removeRowStatus invoked,
 * since it reads those fields when moving the row from the current grid to the completed grid. The
 * scratch folder is emptied and removed in a finally block, whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Domino;

using Microsoft.Exchange.WebServices.Data;
using System.IO;
using System.DirectoryServices;
using System.Windows.Forms;
using Office365Writer;
using System.Diagnostics;
using PrinoVex.MailMigration.Properties;

namespace PrinoVex.MailMigration
{
    class ExportToOffice365
    {
        #region Variable Declaration

        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("");

        string m_nsfPath = null;
        /// <summary>
        /// Scratch folder for attachments during one export; set at the start of export and deleted
        /// in its finally block.
        /// </summary>
        string m_AttachmentPath;

        string m_officeUserID = null;
        string m_officeUserPassword = null;

        string m_strOptionSelected;

        /// <summary>
        /// Created anew on each successful authentication in export; its per-type counters are read
        /// back after the export steps.
        /// </summary>
        NsfToPstConversion m_nsfToPstConversion;

        /// <summary>
        /// Matches authenticateStatus so it can be passed to Invoke with a status word and the row
        /// name.
        /// </summary>
        public delegate void AuthenticateDelegate(string strStatus, string strMailboxName);
        ExportFilterOptions m_objExportFilterOptions;
        StatusReport m_statusReport;

        /// <summary>
        /// Matches removeRowStatus; the last value is the whole minutes taken.
        /// </summary>
        public delegate void RemoveRowDelegate(string strMailboxName, string strSourceNsfPath, Int64 TotalTimeElapsed);

        NotesSession m_lotusNotesSession;
        /// <summary>
        /// Set only by the second constructor and used only when the option is
        /// DOMINOTOEXCHANGEONLINE.
        /// </summary>
        NotesDatabase m_lotusNotesDatabase;

        internal Office365Engine m_office365Engine;

        /// <summary>
        /// Files count Mail,Calender,Contact,Tasks
        /// </summary>
        int m_iMailCnt;
        int m_iCalenderCnt;
        int m_iContactCnt;
        int m_iTasksCnt;

        #endregion

        #region Constructors

        /// <summary>
        /// DOMINO_TO_OFFICE365
        /// </summary>
        /// <param name="optionSelected"></param>
        /// <param name="lotesNotesSession"></param>
        /// <param name="statusReport"></param>
        /// <param name="filterOptions"></param>
        /// <param name="officeUserID"></param>
        /// <param name="officeUserPassword"></param>
        public ExportToOffice365(string optionSelected, NotesSession lotesNotesSession, StatusReport statusReport, ExportFilterOptions filterOptions,
            string officeUserID, string officeUserPassword)
        {
            m_strOptionSelected = optionSelected;
            m_lotusNotesSession = lotesNotesSession;

            m_officeUserID = officeUserID;
            m_officeUserPassword = officeUserPassword;

            m_statusReport = statusReport;
            m_objExportFilterOptions = filterOptions;

            // Each instance owns its own engine, which export uses to authenticate and also passes
            // on to the conversion.
            m_office365Engine = new Office365Engine();
        }

        /// <summary>
        /// DOMINO_TO_EXCHANGEONLINE
        /// </summary>
        /// <param name="optionSelected"></param>
        /// <param name="lotesNotesSession"></param>
        /// <param name="notesDatabase"></param>
        /// <param name="statusReport"></param>
        /// <param name="filterOptions"></param>
        /// <param name="officeUserID"></param>
        /// <param name="officeUserPassword"></param>
        public ExportToOffice365(string optionSelected, NotesSession lotesNotesSession, NotesDatabase notesDatabase, StatusReport statusReport,
            ExportFilterOptions filterOptions, string officeUserID, string officeUserPassword)
        {
            m_strOptionSelected = optionSelected;
            m_lotusNotesSession = lotesNotesSession;
            // Kept for the DOMINOTOEXCHANGEONLINE option, where export uses this already-open
            // database instead of opening one by path.
            m_lotusNotesDatabase = notesDatabase;

            m_officeUserID = officeUserID;
            m_officeUserPassword = officeUserPassword;

            m_statusReport = statusReport;
            m_objExportFilterOptions = filterOptions;

            m_office365Engine = new Office365Engine();
        }
        #endregion

        #region Public Function

        /// <summary>
        /// To export database
        /// </summary>
        /// <param name="p_nsfPath">NSF database path</param>
        internal void export(string p_nsfPath)
        {
            try
            {
                m_nsfPath = p_nsfPath;
                // The file name without extension is the key used to find the row in the status
                // grids, e.g. mail01.nsf gives mail01.
                string strNsfFileName = Path.GetFileNameWithoutExtension(m_nsfPath);

                #region Create Temp folder
                m_AttachmentPath = Application.StartupPath + @"\Office365";
                // Errors creating the folder are swallowed, so export carries on regardless.
                try
                {
                    if (!Directory.Exists(m_AttachmentPath))
                        Directory.CreateDirectory(m_AttachmentPath);
                }
                catch (Exception)
                {
                }
                #endregion

                Stopwatch timer = new Stopwatch();

                // A null service means authentication failed; that branch marks the row with an
                // error and skips every export step.
                ExchangeService service = m_office365Engine.Authenticate(m_officeUserID, m_officeUserPassword, Office365Engine.ExchangeServerVersion.EXCHANGE2010SP1);
                


                // The timer starts after authentication, so the reported minutes leave out login
                // time.
                timer.Start();
                if (service != null)
                {
                    // Invoke runs authenticateStatus on the thread that owns the status form and
                    // waits for it; the row shows success before any items are exported.
                    m_statusReport.Invoke(new AuthenticateDelegate(authenticateStatus), "success", strNsfFileName);
                    m_nsfToPstConversion = new NsfToPstConversion(m_objExportFilterOptions, m_statusReport, m_office365Engine, m_officeUserID);
                    // Called before the table exports, giving the conversion the session, service,
                    // source name, mailbox id and scratch path.
                    m_nsfToPstConversion.passObjectValues(m_lotusNotesSession, service, strNsfFileName, m_officeUserID, m_AttachmentPath);



                    // The option text is compared case-insensitively; any other option opens the
                    // database from the session by m_nsfPath.
                    if (m_strOptionSelected.ToUpper() == "DOMINOTOEXCHANGEONLINE")
                    {
                        m_nsfToPstConversion.m_serverDatabase = m_lotusNotesDatabase;
                    } else
                    {
                        m_nsfToPstConversion.m_serverDatabase = m_lotusNotesSession.GetDatabase("", m_nsfPath, false);
                    }

                    
                   
                    // If no database was obtained, nothing is exported and the row shows an error
                    // instead of being moved to the completed grid.
                    if (m_nsfToPstConversion.m_serverDatabase != null)
                    {

                        // Each item type runs only when its filter flag is set, in the order mail,
                        // contacts, calendar, to-dos.
                        if (m_objExportFilterOptions.MailSelected)
                        {
                            m_nsfToPstConversion.getMailTable(m_AttachmentPath);

                            // Other mail folders follow the main mail table, skipping the names
                            // from the exclude list, or none when exclusion is off.
                            if (m_objExportFilterOptions.ExcludeFoldersSelected)
                                m_nsfToPstConversion.getOtherFolderTable(m_AttachmentPath, getExcludedFolders(m_objExportFilterOptions.ExcludeFolders));
                            else
                                m_nsfToPstConversion.getOtherFolderTable(m_AttachmentPath, new ArrayList());
                        }

                        // Groups are read from the same source database right after contacts.
                        if (m_objExportFilterOptions.ContactSelected)
                        {
                            /// pass contact table
                            m_nsfToPstConversion.getContactTable();
                            ///get group table and pass groups
                            m_nsfToPstConversion.getGroupTable(m_nsfToPstConversion.m_serverDatabase);
                        }
                        if (m_objExportFilterOptions.CalendarSelected)
                        {
                            m_nsfToPstConversion.getCalenderTable(m_AttachmentPath);
                        }

                        if (m_objExportFilterOptions.ToDoSelected)
                        {
                            m_nsfToPstConversion.getToDoTable(m_AttachmentPath);
                        }

                        // Stopped before the counts are copied and the grid is updated, so that UI
                        // work is not timed.
                        timer.Stop();
                        // Counts are copied before the row update below, which reads them from
                        // these fields.
                        getTotalMigrationCount(m_nsfToPstConversion.m_iMailCnt, m_nsfToPstConversion.m_iCalenderCnt, m_nsfToPstConversion.m_iContactCnt, m_nsfToPstConversion.m_iTasksCnt);
                        //update status grid

                        m_statusReport.Invoke(new RemoveRowDelegate(removeRowStatus), strNsfFileName, m_nsfPath, (long)timer.Elapsed.TotalMinutes);

                    }
                    else
                    {
                        m_objLogFile.Error("Database is null");
                        m_statusReport.Invoke(new AuthenticateDelegate(authenticateStatus), "error", strNsfFileName);
                    }
                }
                else
                {
                    // Authentication failed: the timer is stopped and the row is marked as error;
                    // the finally block still removes the scratch folder.
                    timer.Stop();
                    m_statusReport.Invoke(new AuthenticateDelegate(authenticateStatus), "error", strNsfFileName);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadNSFProperties class : start() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                // Any failure while reporting the error is swallowed so the finally block still
                // runs.
                try
                {
                    // The name is recomputed from p_nsfPath because the local from the try block
                    // is out of scope here.
                    m_statusReport.Invoke(new AuthenticateDelegate(authenticateStatus), "error", Path.GetFileNameWithoutExtension(p_nsfPath));
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                try
                {


                    // Files and subfolders are removed first because Directory.Delete without the
                    // recursive flag throws on a non-empty folder.
                    if (Directory.Exists(m_AttachmentPath))
                    {
                        deleteAllFilesAndSubdir(m_AttachmentPath);
                        Directory.Delete(m_AttachmentPath);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region Private Function

        /// <summary>
        /// Splits a comma-separated list into trimmed, upper-cased names and drops empty entries;
        /// e.g. "Inbox, ,drafts" yields INBOX and DRAFTS.
        /// </summary>
        private ArrayList getExcludedFolders(string FolderNames)
        {
            ArrayList arrList_tempList = new ArrayList();
            string str_folderName = null;
            string temp = FolderNames;
            foreach (string s in temp.Split(new Char[] { ',' }))
            {
                str_folderName = s.Trim().ToString().ToUpper();
                if (!String.IsNullOrEmpty(str_folderName))
                {
                    arrList_tempList.Add(str_folderName);
                }

            }
            return arrList_tempList;
        }

        /// <summary>
        /// Get total count of files migrated
        /// </summary>
        /// <param name="mailCnt">Mail count</param>
        /// <param name="calendarCnt">Calendar count</param>
        /// <param name="contactCnt">Contact count</param>
        /// <param name="taskCnt">To do count</param>
        void getTotalMigrationCount(int mailCnt, int calendarCnt, int contactCnt, int taskCnt)
        {
            // Copies the conversion's counters into this instance so removeRowStatus, invoked
            // afterwards, can report them.
            try
            {
                m_iMailCnt = mailCnt;
                m_iCalenderCnt = calendarCnt;
                m_iContactCnt = contactCnt;
                m_iTasksCnt = taskCnt;

            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// drop the attachments created in application startup path
        /// </summary>
        /// <param name="p_AttachmentPath">attachment path everything should be deleted</param>
        void deleteAllFilesAndSubdir(string p_AttachmentPath)
        {
            // Removes top-level files, then each subfolder recursively, leaving the folder itself
            // for the caller to delete; the first failure stops the work and is logged.
            try
            {
                System.IO.DirectoryInfo di = new DirectoryInfo(p_AttachmentPath);

                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo dir in di.GetDirectories())
                {
                    dir.Delete(true);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadNSFProperties class : deleteAllFilesAndSubdir() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

        }

        /// <summary>
        /// pass the status reports value and update during duration
        /// </summary>
        /// <param name="p_strStatus">success or error</param>
        /// <param name="p_strMailboxName">Name of Exchange User</param>
        void authenticateStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                // DoEvents before and after the loop lets the form repaint while the grid changes.
                Application.DoEvents();
                foreach (DataGridViewRow row in m_statusReport.grdvwCurrent.Rows)
                {
                    // Every row whose first cell equals the name is updated; a status other than
                    // success or error leaves the row unchanged.
                    if (row.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "success":
                                {
                                    row.Cells[1].Value = Resources.Complete;
                                    break;
                                }
                            case "error":
                                {
                                    row.Cells[1].Value = Resources.input_error;
                                    break;
                                }
                        }
                    }

                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadNSFProperties class : updateMailsStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

        }

        /// <summary>
        /// update the status reports value
        /// </summary>
        /// <param name="p_strMailboxName">Name of exchange user</param>
        /// <param name="p_strSourceNsfPath">Nsf path for getting database size</param>
        /// <param name="TotalTimeElapsed">Total time taken for migration</param>
        void removeRowStatus(string p_strMailboxName, string p_strSourceNsfPath, Int64 TotalTimeElapsed)
        {
            // Size stays 0 when the file cannot be read, because getNsfSize logs the error and
            // leaves its output at 0.
            float fSize = 0;

            try
            {
                Application.DoEvents();
                getNsfSize(p_strSourceNsfPath, out fSize);


                foreach (DataGridViewRow row in m_statusReport.grdvwCurrent.Rows)
                {
                    // A matching row is written to the completed grid and to the report table with
                    // the same values, the report row adding Done, then removed from the current
                    // grid.
                    if (row.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        m_statusReport.grdvwComplete.Rows.Add(p_strMailboxName, m_iMailCnt.ToString(),
                        m_iContactCnt.ToString(), m_iCalenderCnt.ToString(), m_iTasksCnt.ToString(), "0", fSize.ToString() + " Mb", TotalTimeElapsed.ToString() + " Min");
                        Application.DoEvents();

                        m_statusReport.m_objReportDataTable.Rows.Add(p_strMailboxName, m_iMailCnt.ToString(),
                        m_iContactCnt.ToString(), m_iCalenderCnt.ToString(), m_iTasksCnt.ToString(), "0", fSize.ToString() + " Mb", TotalTimeElapsed.ToString() + " Min", "Done");

                        m_statusReport.grdvwCurrent.Rows.Remove(row);
                    }

                }
                // The OK button is enabled only once no databases remain in the current grid.
                if (m_statusReport.grdvwCurrent.Rows.Count == 0)
                {
                    m_statusReport.btnOk.Enabled = true;
                }
                Application.DoEvents();

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadNSFProperties class : removeRowStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

        }

        /// <summary>
        /// get database size using Nsf path
        /// </summary>
        /// <param name="p_strNsfPath">Database Path</param>
        /// <param name="SizeInMb">Database Size</param>
        void getNsfSize(string p_strNsfPath, out float SizeInMb)
        {
            SizeInMb = 0;
            long size = 0;

            try
            {
                FileInfo file = new FileInfo(p_strNsfPath);
                size = file.Length;
                // size / 1024 is integer division and only the last step is in float, e.g.
                // 5,000,000 bytes gives 4882, then about 4.77 MB.
                SizeInMb = Convert.ToSingle(size / 1024 / 1024f);
            }
            catch (Exception ex)
            {

                m_objLogFile.Error("ReadNSFProperties class : getNsfSize() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }


        }

        #endregion
    }
}

/*
 * Wizard step that signs in to Notes with the typed password, lists the mail databases on the
 * named Domino server and hands the ticked ones to the next step. Connect fills the list and a
 * name-to-database table, and Next reads both. Connect must therefore run before Next, since no
 * item can be ticked until the list is filled. Next also writes Migration.xml and then swaps the
 * main form's panel content for the next control.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using Domino;
using log4net;
using PrinoVex.Gadgets;

namespace PrinoVex.MailMigration
{
    public partial class LogonUserControl : UserControl
    {
        #region Declaration
        MainForm m_objMainForm;
        bool m_bIsDemoVersion;
        string m_strOptionSelected;
        /// <summary>
        /// Created again on each Connect, and passed in every row that Next builds.
        /// </summary>
        NotesSession m_objNotesSession;
        /// <summary>
        /// Maps the mailbox name shown in the list to its NotesDatabase, so that Next can find the
        /// database behind each ticked item.
        /// </summary>
        Hashtable m_htMailboxes = new Hashtable();
        public static ILog m_objLogFile = LogManager.GetLogger("LogonUserControl class");
        #endregion

        #region Constructor
        public LogonUserControl(MainForm p_objMainForm, string p_strOptionSelected, bool p_bIsDemo)
        {
            InitializeComponent();
            m_objMainForm = p_objMainForm;
            m_strOptionSelected = p_strOptionSelected;
            m_bIsDemoVersion = p_bIsDemo;
            // Any other option keeps the header text set by the designer.
            if (p_strOptionSelected == "DominoToExchange")
                lblLogonHeader.Text = "Step 2: Lotus Domino Server to Microsoft Exchange Server";
        }
        #endregion

        #region Events
        /// <summary>
        /// logs on to Notes and lists the mail databases of the Domino server
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtServerName.Text.Trim() == "")
                {
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please enter the Domino server name.", Choice.OK, IconType.INFORMATION);
                    return;
                }
                Cursor = Cursors.WaitCursor;
                // Both are cleared before connecting, so a failed reconnect leaves an empty list
                // rather than mailboxes from the previous server.
                chkLstMailboxes.Items.Clear();
                m_htMailboxes.Clear();
                m_objNotesSession = new NotesSessionClass();
                m_objNotesSession.Initialize(txtPassword.Text);
                NotesDbDirectory objDbDirectory = m_objNotesSession.GetDbDirectory(txtServerName.Text.Trim());
                NotesDatabase objNotesDB = objDbDirectory.GetFirstDatabase(DB_TYPES.DATABASE);
                while (objNotesDB != null)
                {
                    // Separators are made uniform so the prefix test works for either form, e.g.
                    // "Mail\jdoe.nsf" becomes "Mail/jdoe.nsf", passes the case-insensitive test,
                    // and is shown as "jdoe".
                    string strPath = objNotesDB.FilePath.Replace('\\', '/');
                    if (strPath.StartsWith("mail/", StringComparison.OrdinalIgnoreCase))
                    {
                        // The key is the bare file name. If mail/a.nsf and mail/sub/a.nsf both
                        // exist, the table keeps the later database while the list shows "a"
                        // twice.
                        m_htMailboxes[Path.GetFileNameWithoutExtension(strPath)] = objNotesDB;
                        chkLstMailboxes.Items.Add(Path.GetFileNameWithoutExtension(strPath));
                    }
                    objNotesDB = objDbDirectory.GetNextDatabase();
                }
                if (chkLstMailboxes.Items.Count == 0)
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "No mail database found on the Domino server.", Choice.OK, IconType.INFORMATION);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("LogonUserControl class -> btnConnect_Click() :: " + ex.Message);
                Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Unable to connect to the Domino server.", Choice.OK, IconType.ERROR);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void chkLstMailboxes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the state changes, so CheckedItems still holds the earlier
            // ticks. With one item ticked, ticking a second finds a count of 1, and that second
            // tick is reverted.
            if (m_bIsDemoVersion && e.NewValue == CheckState.Checked && chkLstMailboxes.CheckedItems.Count > 0)
            {
                Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Demo version Limitation : Allow only 1 mailbox to export.", Choice.OK, IconType.INFORMATION);
                e.NewValue = CheckState.Unchecked;
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (chkLstMailboxes.CheckedItems.Count == 0)
                {
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please select mailbox(es) to proceed further.", Choice.OK, IconType.INFORMATION);
                    return;
                }
                // The list carries the names and the table carries one row per name: the name, the
                // shared session, the matching database, and an Exchange mailbox name that starts
                // out equal to the Notes name.
                ArrayList arrMailboxes = new ArrayList();
                DataTable objMailboxTable = new DataTable();
                objMailboxTable.Columns.Add("Mailbox Name", typeof(string));
                objMailboxTable.Columns.Add("NotesSession", typeof(NotesSession));
                objMailboxTable.Columns.Add("NotesDatabase", typeof(NotesDatabase));
                objMailboxTable.Columns.Add("Exchange Mailbox", typeof(string));
                foreach (string strMailbox in chkLstMailboxes.CheckedItems)
                {
                    arrMailboxes.Add(strMailbox);
                    objMailboxTable.Rows.Add(strMailbox, m_objNotesSession, m_htMailboxes[strMailbox], strMailbox);
                }
                // The manifest is written before the next control is built, so it exists by the
                // time that step is shown.
                createMigrationXmlFile(arrMailboxes);

                Control objNextStep;
                if (m_strOptionSelected == "DominoToExchange")
                    objNextStep = new DominoToExchangeMailboxList(m_objMainForm, arrMailboxes, objMailboxTable, txtServerName.Text.Trim(), txtPassword.Text, m_bIsDemoVersion, m_strOptionSelected);
                else
                    objNextStep = new FilterUsrCntrl(arrMailboxes, objMailboxTable, txtServerName.Text.Trim(), txtPassword.Text, m_bIsDemoVersion, m_strOptionSelected, m_objMainForm);
                // The panel is emptied first so that only the new step fills it.
                m_objMainForm.pnlMainBody.Controls.Clear();
                objNextStep.Dock = DockStyle.Fill;
                m_objMainForm.pnlMainBody.Controls.Add(objNextStep);
            }
            catch (Exception ex)
            {
                // Errors are only logged, with no alert, and the current step stays on screen.
                m_objLogFile.Error("LogonUserControl class -> btnNext_Click() :: " + ex.Message);
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                m_objMainForm.pnlMainBody.Controls.Clear();
                // The stored option and demo flag are passed back so the earlier step is rebuilt
                // with the same choice.
                OptionUsrControls objOptionUsrControls = new OptionUsrControls(m_objMainForm, m_bIsDemoVersion, m_strOptionSelected);
                objOptionUsrControls.Dock = DockStyle.Fill;
                m_objMainForm.pnlMainBody.Controls.Add(objOptionUsrControls);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("LogonUserControl class -> btnPrevious_Click() :: " + ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_objMainForm.Close();
        }
        #endregion

        #region createMigrationXmlFile
        /// <summary>
        /// writes Migration.xml; Status must stay the second attribute of Mailbox
        /// </summary>
        private void createMigrationXmlFile(ArrayList p_arrMailboxes)
        {
            XmlTextWriter objManifestWriter = new XmlTextWriter(Path.Combine(Application.StartupPath, "Migration.xml"), System.Text.Encoding.UTF8);
            objManifestWriter.WriteStartDocument(true);
            objManifestWriter.WriteStartElement("Migrator");
            objManifestWriter.WriteAttributeString("Type", m_strOptionSelected);
            foreach (string strMailbox in p_arrMailboxes)
            {
                objManifestWriter.WriteStartElement("Mailbox");
                objManifestWriter.WriteAttributeString("Name", strMailbox);
                objManifestWriter.WriteAttributeString("Status", "Pending");
                objManifestWriter.WriteEndElement();
            }
            objManifestWriter.Close();
        }
        #endregion
    }
}

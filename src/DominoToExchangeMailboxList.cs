/*
 * Wizard page that pairs each Domino mailbox with an Exchange mailbox name and hands the result to
 * the next step. The constructor fills the grid from the mailbox table, taking column 0 as the
 * Domino name and column 3 as the Exchange name, and registers the page in
 * MessageClass.objDominoExch. Next checks that every row has a name, writes each name back to
 * table column 3 and to the matching Mailbox element in Migration.xml, saves the file, then
 * replaces the page in MainForm's pnlMainBody with FilterUsrCntrl. Previous and Cancel leave
 * without saving anything.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using log4net;
using PrinoVex.Gadgets;

namespace PrinoVex.MailMigration
{
    public partial class DominoToExchangeMailboxList : UserControl
    {
        #region Declaration
        MainForm m_objMainForm;
        ArrayList m_arrMailBoxes;
        DataTable m_objMailboxTable;
        string m_strDominoServerName;
        string m_strDominoPwd;
        bool m_bIsDemoVersion;
        string m_strOptionSelected;
        public static ILog m_objLogFile = LogManager.GetLogger("DominoToExchangeMailboxList class");
        #endregion

        #region Constructor
        public DominoToExchangeMailboxList(MainForm p_objMainForm, ArrayList p_arrMailBoxes, DataTable p_objMailboxTable,
            string p_strServerName, string p_strPwd, bool p_bIsDemo, string p_strOptionSelected)
        {
            InitializeComponent();
            m_objMainForm = p_objMainForm;
            m_arrMailBoxes = p_arrMailBoxes;
            m_objMailboxTable = p_objMailboxTable;
            m_strDominoServerName = p_strServerName;
            m_strDominoPwd = p_strPwd;
            m_bIsDemoVersion = p_bIsDemo;
            m_strOptionSelected = p_strOptionSelected;
            // FilterUsrCntrl's Previous puts this same page back.
            MessageClass.objDominoExch = this;
            // Rows are added in table order, so grid row i, table row i and the i-th Mailbox
            // element in Migration.xml all refer to the same mailbox; btnNext_Click depends on
            // this pairing by index.
            foreach (DataRow objDataRow in m_objMailboxTable.Rows)
            {
                dgvMailboxes.Rows.Add(objDataRow[0], objDataRow[3]);
            }
        }
        #endregion

        #region Events
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits a cell that is still being edited; without this, the last value typed
                // could be missing from Cells[1].
                dgvMailboxes.EndEdit();
                // Migration.xml lists the mailboxes in the grid's order; the chosen Exchange mailbox is kept
                // with each entry for a resume.
                XmlDocument objMigrationXml = new XmlDocument();
                objMigrationXml.Load(Path.Combine(Application.StartupPath, "Migration.xml"));
                for (int i = 0; i < dgvMailboxes.Rows.Count; i++)
                {
                    string strExchMailbox = Convert.ToString(dgvMailboxes.Rows[i].Cells[1].Value).Trim();
                    // A blank row stops the whole step before the file is saved, although table
                    // rows above it already hold their new values.
                    if (strExchMailbox == "")
                    {
                        Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please enter the Exchange mailbox name for each Domino mailbox.", Choice.OK, IconType.INFORMATION);
                        return;
                    }
                    m_objMailboxTable.Rows[i][3] = strExchMailbox;
                    ((XmlElement)objMigrationXml.GetElementsByTagName("Mailbox")[i]).SetAttribute("ExchangeMailbox", strExchMailbox);
                }
                objMigrationXml.Save(Path.Combine(Application.StartupPath, "Migration.xml"));
                // The old page is removed first, so pnlMainBody only ever holds one page.
                m_objMainForm.pnlMainBody.Controls.Clear();
                FilterUsrCntrl objFilterUsrCntrl = new FilterUsrCntrl(m_arrMailBoxes, m_objMailboxTable, m_strDominoServerName, m_strDominoPwd, m_bIsDemoVersion, m_strOptionSelected, m_objMainForm);
                objFilterUsrCntrl.Dock = DockStyle.Fill;
                m_objMainForm.pnlMainBody.Controls.Add(objFilterUsrCntrl);
            }
            catch (Exception ex)
            {
                // Failures, such as Migration.xml having fewer Mailbox elements than grid rows,
                // are only logged, and this page stays shown.
                m_objLogFile.Error("DominoToExchangeMailboxList class -> btnNext_Click() :: " + ex.Message);
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                m_objMainForm.pnlMainBody.Controls.Clear();
                // Goes back to the logon step, and edits made in the grid are not written
                // anywhere.
                LogonUserControl objLogonUserControl = new LogonUserControl(m_objMainForm, m_strOptionSelected, m_bIsDemoVersion);
                objLogonUserControl.Dock = DockStyle.Fill;
                m_objMainForm.pnlMainBody.Controls.Add(objLogonUserControl);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("DominoToExchangeMailboxList class -> btnPrevious_Click() :: " + ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_objMainForm.Close();
        }
        #endregion
    }
}

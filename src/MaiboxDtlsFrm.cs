using System;
using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Manual entry of homeMDB, homeMTA and the home server when the mail store is not found.
    /// </summary>
    public partial class MaiboxDtlsFrm : Form
    {
        #region Variables...
        /// <summary>
        /// Stays true unless OK accepted the values, so closing the window counts as Cancel.
        /// </summary>
        public bool m_bCancelForm = true;
        public string m_strHomeMDBPath = "";
        public string m_strHomeMTAPath = "";
        public string m_strMSExchHomeServerName = "";
        #endregion

        public MaiboxDtlsFrm()
        {
            InitializeComponent();
            this.Text = MessageClass.strAppTitle;
        }

        #region Events...
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (txtHomeMDB.Text.Trim() == "" || txtHomeMTA.Text.Trim() == "" || txtHomeServer.Text.Trim() == "")
            {
                Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please enter homeMDB, homeMTA and home server name.", Gadgets.Choice.OK, Gadgets.IconType.INFORMATION);
                return;
            }
            m_strHomeMDBPath = txtHomeMDB.Text.Trim();
            m_strHomeMTAPath = txtHomeMTA.Text.Trim();
            m_strMSExchHomeServerName = txtHomeServer.Text.Trim();
            m_bCancelForm = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}

using System;
using System.Configuration;
using System.Windows.Forms;
using log4net;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Help > Folder Mapping: edits the folder names the converters give the target folders.
    /// </summary>
    public partial class FolderMapping : Form
    {
        #region Variables...
        private static readonly string[] m_strFolderKeys = { "Inbox", "Sent Items", "Drafts", "Deleted Items", "Junk E-mail", "Contact", "Calendar", "CalendarFolderName", "Tasks", "Journal", "OtherFolder" };
        public static ILog m_objLogFile = LogManager.GetLogger("FolderMapping class");
        #endregion

        public FolderMapping()
        {
            InitializeComponent();
            this.Text = MessageClass.strAppTitle;
        }

        #region Events...
        private void FolderMapping_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (string strKey in m_strFolderKeys)
                    dgvFolders.Rows.Add(strKey, ConfigurationManager.AppSettings[strKey]);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FolderMapping Class -> FolderMapping_Load() :: " + ex.Message);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                dgvFolders.EndEdit();
                Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                foreach (DataGridViewRow row in dgvFolders.Rows)
                    configFile.AppSettings.Settings[row.Cells[0].Value.ToString()].Value = Convert.ToString(row.Cells[1].Value).Trim();
                configFile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
                this.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FolderMapping Class -> btnSave_Click() :: " + ex.Message);
                Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, ex.Message, Gadgets.Choice.OK, Gadgets.IconType.ERROR);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}

/*
 * Edits a shared ConfigureDetails through a dialog: Load copies its values into the controls, Save
 * writes them to the application's appSettings and then back into the same object, and Cancel
 * closes without touching either. Because the object comes from the caller, the values saved are
 * visible to the caller once the dialog closes.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using log4net;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Options > Configure: edits the ConfigureDetails settings and saves them to the config file.
    /// </summary>
    public partial class ConfigureForm : Form
    {
        #region Variables...
        /// <summary>
        /// Caller-owned settings; read on load and overwritten only after a successful save.
        /// </summary>
        private ConfigureDetails m_objConfigureDtls;
        public static ILog m_objLogFile = LogManager.GetLogger("ConfigureForm class");
        #endregion

        public ConfigureForm(ConfigureDetails p_objConfigureDtls)
        {
            InitializeComponent();
            m_objConfigureDtls = p_objConfigureDtls;
            this.Text = MessageClass.strAppTitle;
        }

        #region Events...
        private void ConfigureForm_Load(object sender, EventArgs e)
        {
            try
            {
                txtEmail.Text = m_objConfigureDtls.EmailId;
                txtPwd.Text = m_objConfigureDtls.NotesPwd;
                chkUnicode.Checked = m_objConfigureDtls.IsUnicode;
                txtCN.Text = m_objConfigureDtls.ContactCNValue;
                // Clamps the stored count into the spinner's 1 to 10 range, since setting Value
                // outside it throws: 25 shows as 10, 0 shows as 1.
                numThreads.Value = Math.Max(numThreads.Minimum, Math.Min(numThreads.Maximum, m_objConfigureDtls.ThreadCount));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ConfigureForm Class -> ConfigureForm_Load() :: " + ex.Message);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Each of the five keys must already exist in appSettings; a missing key makes the
                // indexer return null, the assignment throws, and the remaining steps are skipped.
                configFile.AppSettings.Settings["EmailAddress"].Value = txtEmail.Text.Trim();
                configFile.AppSettings.Settings["ThreadPoolLimit"].Value = Convert.ToInt32(numThreads.Value).ToString();
                configFile.AppSettings.Settings["NotesPassword"].Value = txtPwd.Text;
                // Stored as lowercase "true" or "false".
                configFile.AppSettings.Settings["IsUnicode"].Value = chkUnicode.Checked.ToString().ToLower();
                configFile.AppSettings.Settings["ContactCNValue"].Value = txtCN.Text.Trim();
                configFile.Save(ConfigurationSaveMode.Modified);
                // Refreshing makes later ConfigurationManager.AppSettings reads return the saved
                // values rather than cached ones.
                ConfigurationManager.RefreshSection("appSettings");
                // The in-memory object is updated only after the file is saved, so a failure above
                // leaves it unchanged and keeps the form open with an alert; every text value is
                // trimmed except the password.
                m_objConfigureDtls.EmailId = txtEmail.Text.Trim();
                m_objConfigureDtls.ThreadCount = Convert.ToInt32(numThreads.Value);
                m_objConfigureDtls.NotesPwd = txtPwd.Text;
                m_objConfigureDtls.IsUnicode = chkUnicode.Checked;
                m_objConfigureDtls.ContactCNValue = txtCN.Text.Trim();
                this.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ConfigureForm Class -> btnSave_Click() :: " + ex.Message);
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

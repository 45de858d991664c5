/*
 * Dialog that saves the chosen Lotus Notes folder into the executable's appSettings and marks
 * IsFirstRun as false. OK writes both keys, saves only the changed entries and refreshes the
 * section, so that later ConfigurationManager reads see the new values. Every way of closing the
 * dialog, whether OK, Cancel or the window's close box, raises CloseFormEvent.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using log4net;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Asks for the Lotus Notes program folder when the registry does not hold it.
    /// </summary>
    public partial class LotusNotesPath : Form
    {
        #region Variables...
        public delegate void CloseForm();
        /// <summary>
        /// This event fires on Cancel as well, so a handler cannot tell from it whether a path was
        /// saved.
        /// </summary>
        public event CloseForm CloseFormEvent;
        public static ILog m_objLogFile = LogManager.GetLogger("LotusNotesPath class");
        #endregion

        public LotusNotesPath()
        {
            InitializeComponent();
            this.Text = MessageClass.strAppTitle;
        }

        #region Events...
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                txtPath.Text = folderBrowserDialog.SelectedPath;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtPath.Text.Trim() == "")
                {
                    Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please select the Lotus Notes program folder.", Gadgets.Choice.OK, Gadgets.IconType.INFORMATION);
                    return;
                }
                Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Both keys must already exist in appSettings. If one is missing, the indexer
                // yields null, the exception is logged, and the dialog stays open.
                configFile.AppSettings.Settings["LotusNotesPath"].Value = txtPath.Text.Trim();
                configFile.AppSettings.Settings["IsFirstRun"].Value = "false";
                configFile.Save(ConfigurationSaveMode.Modified);
                // Without this refresh, the cached appSettings would still return the old values
                // for the rest of the run.
                ConfigurationManager.RefreshSection("appSettings");
                this.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("LotusNotesPath Class -> btnOk_Click() :: " + ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LotusNotesPath_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (CloseFormEvent != null)
                CloseFormEvent();
        }
        #endregion
    }
}

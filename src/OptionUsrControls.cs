using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using PrinoVex.Gadgets;

namespace PrinoVex.MailMigration
{
    public partial class OptionUsrControls : UserControl
    {
        #region Declaration
        MainForm m_objMainForm;
        bool m_bIsDemoVersion;
        string m_strOptionSelected;
        public static ILog m_objLogFile = LogManager.GetLogger("OptionUsrControls class");
        #endregion

        #region Constructor
        public OptionUsrControls(MainForm p_objMainForm, bool p_bIsDemo, string p_strOptionSelected)
        {
            InitializeComponent();
            m_objMainForm = p_objMainForm;
            m_bIsDemoVersion = p_bIsDemo;
            m_strOptionSelected = p_strOptionSelected;
            foreach (Control objControl in pnlOptions.Controls)
            {
                if (objControl is RadioButton)
                    ((RadioButton)objControl).Checked = (string)objControl.Tag == p_strOptionSelected;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// offers to resume a run that was cancelled and left its working files behind
        /// </summary>
        private void OptionUsrControls_Load(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(Path.Combine(Application.StartupPath, "FilterData.lnf")) && File.Exists(Path.Combine(Application.StartupPath, "Migration.xml"))
                    && Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "The previous migration was not completed. Do you want to resume it?", Choice.YESNO, IconType.QUESTION) == DialogResult.Yes)
                {
                    showStep(new FilterUsrCntrl(m_objMainForm, true));
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("OptionUsrControls class -> OptionUsrControls_Load() :: " + ex.Message);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Control objControl in pnlOptions.Controls)
                {
                    if (objControl is RadioButton && ((RadioButton)objControl).Checked)
                        m_strOptionSelected = (string)objControl.Tag;
                }
                if (m_strOptionSelected.EndsWith("Exchange"))
                {
                    ExchangeDtlsForm objExchangeDtlsForm = new ExchangeDtlsForm();
                    objExchangeDtlsForm.ShowDialog();
                    if (!objExchangeDtlsForm.m_bIsSuccessfull)
                        return;
                }
                if (m_strOptionSelected.StartsWith("Nsf"))
                    showStep(new BulkMigrationUsrCntrl(m_objMainForm, m_bIsDemoVersion, m_strOptionSelected));
                else
                    showStep(new LogonUserControl(m_objMainForm, m_strOptionSelected, m_bIsDemoVersion));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("OptionUsrControls class -> btnNext_Click() :: " + ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_objMainForm.Close();
        }
        #endregion

        #region Methods
        private void showStep(Control p_objStep)
        {
            m_objMainForm.pnlMainBody.Controls.Clear();
            p_objStep.Dock = DockStyle.Fill;
            m_objMainForm.pnlMainBody.Controls.Add(p_objStep);
        }
        #endregion
    }
}

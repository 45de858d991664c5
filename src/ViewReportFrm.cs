using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using log4net;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Help > View Report: shows the cumulative report that StatusReport keeps in MigrationReport.xml.
    /// </summary>
    public partial class ViewReportFrm : Form
    {
        public static ILog m_objLogFile = LogManager.GetLogger("ViewReportFrm class");

        public ViewReportFrm()
        {
            InitializeComponent();
            this.Text = MessageClass.strAppTitle + " - Migration Report";
        }

        private void ViewReportFrm_Load(object sender, EventArgs e)
        {
            try
            {
                DataSet objDataSet = new DataSet();
                string strPath = Path.Combine(Application.StartupPath, "MigrationReport.xml");
                // FilterUsrCntrl creates the file empty before the first report is written.
                if (File.Exists(strPath) && new FileInfo(strPath).Length > 0)
                    objDataSet.ReadXml(strPath);
                if (objDataSet.Tables.Contains("MigrationReport"))
                {
                    dgvReport.DataSource = objDataSet.Tables["MigrationReport"];
                    return;
                }
                Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "No migration report is available yet.", Gadgets.Choice.OK, Gadgets.IconType.INFORMATION);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ViewReportFrm Class -> ViewReportFrm_Load() :: " + ex.Message);
                Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, ex.Message, Gadgets.Choice.OK, Gadgets.IconType.ERROR);
            }
            this.Close();
        }
    }
}

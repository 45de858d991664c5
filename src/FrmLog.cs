using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using log4net.Appender;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Help > Check Log File: shows the file that log4net's file appender writes.
    /// </summary>
    public partial class FrmLog : Form
    {
        public static ILog m_objLogFile = LogManager.GetLogger("FrmLog class");

        public FrmLog()
        {
            InitializeComponent();
            this.Text = MessageClass.strAppTitle + " - Log File";
        }

        private void FrmLog_Load(object sender, EventArgs e)
        {
            try
            {
                string strFile = null;
                foreach (IAppender objAppender in LogManager.GetRepository().GetAppenders())
                    if (objAppender is FileAppender)
                        strFile = ((FileAppender)objAppender).File;
                if (strFile != null && File.Exists(strFile))
                {
                    // The appender keeps the file open for writing.
                    using (StreamReader objReader = new StreamReader(new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        txtLog.Text = objReader.ReadToEnd();
                    txtLog.Select(txtLog.TextLength, 0);
                    txtLog.ScrollToCaret();
                    return;
                }
                Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "The log file was not found.", Gadgets.Choice.OK, Gadgets.IconType.INFORMATION);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("FrmLog Class -> FrmLog_Load() :: " + ex.Message);
                Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, ex.Message, Gadgets.Choice.OK, Gadgets.IconType.ERROR);
            }
            this.Close();
        }
    }
}

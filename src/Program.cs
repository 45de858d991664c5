using System;
using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    static class Program
    {
        /// <summary>
        /// Configures log4net from App.config and runs the main form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            ConfigurationRefresh.Install();
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}

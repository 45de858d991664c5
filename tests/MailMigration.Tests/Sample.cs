using System;
using System.IO;
using System.Xml.Linq;

namespace PrinoVex.MailMigration.Tests
{
    // Copies of the sample mail file and helpers to read the stand-in stores the jobs write.
    static class Sample
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        static Sample()
        {
            log4net.Config.XmlConfigurator.Configure();
            ConfigurationRefresh.Install();
        }

        public static string NewFolder()
        {
            string strPath = Path.Combine(Path.GetTempPath(), "mm-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPath);
            return strPath;
        }

        public static string CopyMailFile(string p_strFolder, string p_strName)
        {
            string strPath = Path.Combine(p_strFolder, p_strName + ".nsf");
            File.Copy(Path.Combine(Root, "stubs/Domino/samples/mail.nsf"), strPath);
            return strPath;
        }

        public static XDocument Store(string p_strFolder)
        {
            string[] arrFiles = Directory.GetFiles(p_strFolder, "*.pst", SearchOption.AllDirectories);
            return arrFiles.Length == 0 ? null : XDocument.Load(arrFiles[0]);
        }
    }
}

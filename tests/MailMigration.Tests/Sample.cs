using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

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

        // p_arrReplace: pairs of text in the sample and what takes its place in the copy.
        public static string CopyMailFile(string p_strFolder, string p_strName, params string[] p_arrReplace)
        {
            string strPath = Path.Combine(p_strFolder, p_strName + ".nsf");
            string strXml = File.ReadAllText(Path.Combine(Root, "stubs/Domino/samples/mail.nsf"));
            for (int i = 0; i < p_arrReplace.Length; i += 2) strXml = strXml.Replace(p_arrReplace[i], p_arrReplace[i + 1]);
            File.WriteAllText(strPath, strXml);
            return strPath;
        }

        // NSF file to PST as FilterUsrCntrl runs it for each file; returns the PST written.
        public static XDocument ConvertToPst(string p_strNsf, ExportFilterOptions p_objFilter)
        {
            string strDest = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(p_strNsf), "out")).FullName;
            StatusReport objStatus = new StatusReport(null);
            IntPtr objHandle = objStatus.Handle;
            var objManager = new BulkNSFManager();
            objManager._lotesNotesSession = new Domino.NotesSessionClass();
            objManager._lotesNotesSession.Initialize(null);
            objManager.ConvertToPST(p_strNsf, null, strDest, p_objFilter, objStatus, null, true, false);
            return Store(strDest);
        }

        public static ExportFilterOptions AllCategories()
        {
            return new ExportFilterOptions { MailSelected = true, ContactSelected = true, CalendarSelected = true, ToDoSelected = true, JournalSelected = true };
        }

        // Each item of the sample in its folder: "folder path|message class|subject" (the store's root left out).
        public static string[] Items(XDocument p_objStore)
        {
            return p_objStore.Descendants("item").Select(i => string.Join("/", i.Ancestors("folder").Reverse().Skip(1).Select(f => (string)f.Attribute("name")))
                + "|" + (string)i.Attribute("class") + "|" + Prop(i, "Subject")).ToArray();
        }

        // What the sample mail file becomes in a PST or a mailbox: each item in its folder, the
        // meeting with its weekly pattern.
        public static void AssertHoldsTheMailFile(XDocument p_objStore)
        {
            Assert.Equal(new[] { "Calendar|IPM.Appointment|Weekly status", "Contacts|IPM.Contact|", "Contacts|IPM.DistList|",
                "Inbox|IPM.Note|Q2 figures", "Inbox|IPM.Note|Salary review", "Journal|IPM.Activity|Notes from the budget meeting",
                "Projects/Sub|IPM.Note|Sub-project budget", "Projects|IPM.Note|Project kick-off", "Sent Items|IPM.Note|Re: Q2 figures",
                "Tasks|IPM.Task|Prepare Q3 budget" }, Items(p_objStore).OrderBy(s => s, StringComparer.Ordinal));
            XElement objPattern = p_objStore.Descendants("recurrence").Single();
            Assert.Equal(new[] { "olRecursWeekly", "1", "2", "2024-05-27T10:00:00" },
                new[] { "RecurrenceType", "Interval", "DayOfWeekMask", "PatternEndDate" }.Select(n => Prop(objPattern, n)));
            // the zone of the mail's Received header (-0400); the contact's birthday, and no anniversary as it has none
            Assert.Equal("0400", Prop(p_objStore.Descendants("item").Single(i => Prop(i, "Subject") == "Q2 figures"), "ReceivedByName"));
            XElement objContact = p_objStore.Descendants("item").Single(i => (string)i.Attribute("class") == "IPM.Contact");
            Assert.Equal(new[] { "1980-07-14T00:00:00", null }, new[] { "Birthday", "Anniversary" }.Select(n => Prop(objContact, n)));
        }

        public static string Prop(XElement p_objElem, string p_strName)
        {
            return p_objElem.Elements("prop").Where(p => (string)p.Attribute("name") == p_strName).Select(p => p.Value).FirstOrDefault();
        }

        public static XDocument Store(string p_strFolder)
        {
            string[] arrFiles = Directory.GetFiles(p_strFolder, "*.pst", SearchOption.AllDirectories);
            return arrFiles.Length == 0 ? null : XDocument.Load(arrFiles[0]);
        }
    }
}

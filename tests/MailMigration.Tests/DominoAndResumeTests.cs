/*
 * Drives the migration screens against Domino mail files copied into a folder named by
 * DOMINO_DATA, then checks what lands on disk: Migration.xml, its archived Migration_*.xml copy
 * and the PST stores, which are read back as XML. Each test builds its step on the shared main
 * window and presses buttons through Ui. RunToEnd pumps window messages until the status report's
 * OK button turns enabled. The resume tests first write a cancelled run's files with the program's
 * own methods, then open a resume window that must read them back. Working files in the startup
 * folder are deleted before and after every test.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    // Domino server mailboxes to PST and the resume of an unfinished run, through the screens.
    public class DominoAndResumeTests : IClassFixture<DominoAndResumeTests.Owner>, IDisposable
    {
        // The main window the steps live in; built once (5 s splash) without the first-run dialog.
        public class Owner : IDisposable
        {
            public MainForm Main;
            public Owner()
            {
                // The empty marker exists only while MainForm is built, and every dialog raised
                // meanwhile is answered OK; deleting it afterwards means later tests don't start
                // with it in place.
                string strMarker = Path.Combine(Application.StartupPath, "LNPrerequisite.txt");
                File.WriteAllText(strMarker, "");
                Ui.Answering(f => DialogResult.OK, () => Main = new MainForm());
                File.Delete(strMarker);
            }
            public void Dispose() { Main.Dispose(); }
        }

        readonly MainForm m_objMain;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own server folder.
        /// </summary>
        readonly string m_strServerData = Sample.NewFolder();

        public DominoAndResumeTests(Owner p_objOwner)
        {
            m_objMain = p_objOwner.Main;
            Directory.CreateDirectory(Path.Combine(m_strServerData, "SRV1", "mail"));
            // Points the Domino lookups at this test's folder; AddMailbox copies mail files into
            // its SRV1\mail subfolder.
            Environment.SetEnvironmentVariable("DOMINO_DATA", m_strServerData);
            // Clears working files a previous test may have left, so RunToEnd's Single() sees only
            // this test's archive.
            Dispose();
        }

        /// <summary>
        /// Covers the live Migration.xml, the archived Migration_*.xml copies and the saved filter
        /// options. File.Delete does nothing for a file that is absent, so this also runs cleanly
        /// when a test wrote none.
        /// </summary>
        public void Dispose()
        {
            foreach (string strFile in Directory.GetFiles(Application.StartupPath, "Migration*.xml").Concat(new[] { Path.Combine(Application.StartupPath, "FilterData.lnf") }))
                File.Delete(strFile);
        }

        string AddMailbox(string p_strName)
        {
            return Sample.CopyMailFile(Path.Combine(m_strServerData, "SRV1", "mail"), p_strName);
        }

        // Creates the step's window (Load runs), lets it run to the end (answering every alert with OK
        // and the folder dialog with p_strDest) and returns the archived Migration.xml.
        XDocument RunToEnd(FilterUsrCntrl p_objFilter, bool p_bClickExport, string p_strDest)
        {
            // Set before Load. Resume runs pass null and depend on the destination saved with the
            // filter options.
            p_objFilter.selectDestinationFolder.SelectedPath = p_strDest;
            m_objMain.pnlMainBody.Controls.Remove(p_objFilter); // its own window: the unshown panel has none
            Ui.Answering(f => DialogResult.OK, () =>
            {
                IntPtr objHandle = p_objFilter.Handle; // fires Load, as being shown does
                if (p_bClickExport) Ui.Click(p_objFilter, "exportBtn_Click");
                // Polls for up to 60 s. DoEvents lets queued window messages, such as the run's
                // updates and alerts, be processed. On timeout the loop just stops, and the
                // assertions fail instead of hanging.
                DateTime dtEnd = DateTime.Now.AddSeconds(60);
                while (!Ui.Get<StatusReport>(p_objFilter, "m_objStatusReport").btnOk.Enabled && DateTime.Now < dtEnd)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            });
            // Single() throws unless exactly one archive exists.
            return XDocument.Load(Directory.GetFiles(Application.StartupPath, "Migration_*.xml").Single());
        }

        static string[] Classes(string p_strPst)
        {
            // Returns each distinct class attribute of the store's item elements, e.g. IPM.Note
            // once, however many mails there are.
            return XDocument.Load(p_strPst).Descendants("item").Select(i => (string)i.Attribute("class")).Distinct().ToArray();
        }

        /// <summary>
        /// When the target folder already exists, the store is expected in the same name with (1)
        /// appended.
        /// </summary>
        [Theory]
        [InlineData(false, "Mail M 2010")]
        [InlineData(true, "Mail M 2010(1)")]
        public void DominoMailboxToPst_WritesEveryCategoryIntoTheDestination(bool p_bFolderExists, string p_strFolder)
        {
            AddMailbox("jdoe");
            string strDest = Sample.NewFolder();
            if (p_bFolderExists) Directory.CreateDirectory(Path.Combine(strDest, "Mail M 2010"));
            var objLogon = new LogonUserControl(m_objMain, "DominoToPst", true);
            Ui.Get<TextBox>(objLogon, "txtServerName").Text = "SRV1";
            Ui.Get<TextBox>(objLogon, "txtPassword").Text = "any";
            Ui.Click(objLogon, "btnConnect_Click");
            Ui.Get<CheckedListBox>(objLogon, "chkLstMailboxes").SetItemChecked(0, true);
            Ui.Click(objLogon, "btnNext_Click");
            // Next writes the pending list before the filter step opens, so this check comes
            // before any migration.
            Assert.Contains("<Mailbox Name=\"jdoe\" Status=\"Pending\" />", File.ReadAllText(Path.Combine(Application.StartupPath, "Migration.xml")));

            // Next replaced the panel's content with the filter step, which is its first control.
            XDocument objXml = RunToEnd((FilterUsrCntrl)m_objMain.pnlMainBody.Controls[0], true, strDest);

            Assert.Equal("Done", (string)objXml.Root.Element("Mailbox").Attribute("Status"));
            string[] arrClasses = Classes(Path.Combine(strDest, p_strFolder, "jdoe.pst"));
            foreach (string strClass in new[] { "IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.Task", "IPM.Activity" })
                Assert.Contains(strClass, arrClasses);
        }

        // p_strExchange: for Domino to Exchange, the Exchange mailbox chosen for jdoe in the mapping grid.
        [Theory]
        [InlineData("DominoToPst", null)]
        [InlineData("DominoToExchange", "jsmith")]
        public void Resume_MigratesOnlyUnfinishedMailboxesWithTheSavedOptions(string p_strOption, string p_strExchange)
        {
            AddMailbox("asmith");
            AddMailbox("jdoe");
            string strDest = Sample.NewFolder();
            // The Exchange case creates each mailbox store as <alias>.pst under EXCHANGE_DATA, so
            // pointing it at strDest lets both cases be checked in one folder.
            Environment.SetEnvironmentVariable("EXCHANGE_DATA", strDest);
            // the cancelled run's working files, written by the program's own code
            Ui.Call(new LogonUserControl(m_objMain, p_strOption, false), "createMigrationXmlFile", new ArrayList { "asmith", "jdoe" });
            // Only the Exchange case has the mapping grid. Columns 0 and 3 carry each Domino name,
            // and cell 1 of the second row maps jdoe to p_strExchange.
            if (p_strExchange != null)
            {
                var objTable = new DataTable();
                for (int i = 0; i < 4; i++) objTable.Columns.Add();
                objTable.Rows.Add("asmith", null, null, "asmith");
                objTable.Rows.Add("jdoe", null, null, "jdoe");
                var objMapping = new DominoToExchangeMailboxList(m_objMain, new ArrayList { "asmith", "jdoe" }, objTable, "SRV1", "any", false, p_strOption);
                Ui.Get<DataGridView>(objMapping, "dgvMailboxes").Rows[1].Cells[1].Value = p_strExchange;
                Ui.Click(objMapping, "btnNext_Click");
            }
            // Plays the first run: asmith finished, jdoe cut off in progress, Mails the only
            // category, and the destination and server password saved with the options.
            var objFirstRun = new FilterUsrCntrl(new ArrayList(), null, "SRV1", "srv1-secret", false, p_strOption, m_objMain);
            Ui.Call(objFirstRun, "updateDominoMigrationXML", "asmith.nsf", "Done");
            Ui.Call(objFirstRun, "updateDominoMigrationXML", "jdoe.nsf", "Inprogress");
            Ui.Set(objFirstRun, "m_strPathToSave", strDest);
            Ui.Get<CheckBox>(objFirstRun, "chkMails").Checked = true;
            Ui.Call(objFirstRun, "serializeFilterOptions");
            // The saved options must not hold the password as plain text, yet the resume must
            // recover it.
            Assert.DoesNotContain("srv1-secret", File.ReadAllText(Path.Combine(Application.StartupPath, "FilterData.lnf")));

            // The two-argument constructor is the resume path; it takes no mailbox list or options
            // from the caller.
            var objResume = new FilterUsrCntrl(m_objMain, true);
            XDocument objXml = RunToEnd(objResume, false, null);

            Assert.Equal("srv1-secret", Ui.Get<string>(objResume, "m_strDominoPwd"));
            Assert.Equal(new[] { "Done", "Done" }, objXml.Root.Elements("Mailbox").Select(e => (string)e.Attribute("Status")));
            // Worked case: for DominoToExchange, jdoe maps to jsmith, so only jsmith.pst may
            // exist; for DominoToPst, it is jdoe.pst. The absence of asmith.pst shows the Done
            // mailbox was skipped.
            string strPst = (p_strExchange ?? "jdoe") + ".pst";
            Assert.Equal(new[] { strPst }, Directory.GetFiles(strDest, "*.pst").Select(Path.GetFileName));
            // Only mail was checked in the first run, so the resumed store holds IPM.Note items
            // alone.
            Assert.Equal(new[] { "IPM.Note" }, Classes(Path.Combine(strDest, strPst)));
        }

        // A resume whose mailboxes are all done has nothing to migrate and ends.
        [Fact]
        public void Resume_WithEveryMailboxDone_Ends()
        {
            string strDest = Sample.NewFolder();
            Ui.Call(new LogonUserControl(m_objMain, "DominoToPst", false), "createMigrationXmlFile", new ArrayList { "jdoe" });
            var objFirstRun = new FilterUsrCntrl(new ArrayList(), null, "SRV1", "any", false, "DominoToPst", m_objMain);
            Ui.Call(objFirstRun, "updateDominoMigrationXML", "jdoe.nsf", "Done");
            Ui.Set(objFirstRun, "m_strPathToSave", strDest);
            Ui.Get<CheckBox>(objFirstRun, "chkMails").Checked = true;
            Ui.Call(objFirstRun, "serializeFilterOptions");

            XDocument objXml = RunToEnd(new FilterUsrCntrl(m_objMain, true), false, null);

            Assert.Equal("Done", (string)objXml.Root.Element("Mailbox").Attribute("Status"));
            // With nothing left, the run still archives its list and ends without writing any
            // store.
            Assert.Empty(Directory.GetFiles(strDest, "*.pst"));
        }
    }
}

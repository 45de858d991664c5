/*
 * Drives the settings, folder-mapping, report, log and import screens through Ui and checks what
 * each leaves behind for later steps. These are the filter control reading the saved settings, a
 * PST export using the folder map, the report window reading the run's status files, the log
 * window reading the log, and the import writing a PST that is read back as XML. Each instance
 * snapshots the config text in its constructor and writes it back in Dispose. The startup folder's
 * report files are restored inside their own test.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MsgKit;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    // Options > Configure, Help > Folder Mapping, Help > View Report, Help > Check Log File and
    // Options > Import Mails, through the dialogs the menu items open. The settings file the dialogs
    // save to is restored after each test.
    public class SettingsAndImportTests : IDisposable
    {
        // Logging and the settings refresh are set up as the program's start does.
        static SettingsAndImportTests() { Sample.Root.ToString(); }

        /// <summary>
        /// Path of the running program's own config. ConfigurationUserLevel.None selects the exe
        /// config, not a per-user one.
        /// </summary>
        readonly string m_strConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
        readonly string m_strConfigText;

        public SettingsAndImportTests()
        {
            // Read before any dialog saves, so the snapshot holds the settings as they stood
            // before this test.
            m_strConfigText = File.ReadAllText(m_strConfig);
        }

        public void Dispose()
        {
            File.WriteAllText(m_strConfig, m_strConfigText);
            // Without the refresh, ConfigurationManager keeps serving the cached appSettings that
            // the test saved, even after the file on disk is put back.
            ConfigurationManager.RefreshSection("appSettings");
        }

        static void WriteMsg(string p_strPath, string p_strSubject, string p_strTo, string p_strCc)
        {
            using (var objEmail = new Email(new Sender("jdoe@corp.local", "Jane Doe"), p_strSubject))
            {
                foreach (string strName in p_strTo.Split(';'))
                    objEmail.Recipients.AddTo(strName.Replace(" ", ".") + "@corp.local", strName);
                objEmail.Recipients.AddCc(p_strCc.Replace(" ", ".") + "@corp.local", p_strCc);
                objEmail.BodyText = "About " + p_strSubject;
                objEmail.Save(p_strPath);
            }
        }

        /// <summary>
        /// Joins with ';' the text of the recipient elements whose type attribute equals p_iType.
        /// The import test reads 1 as To and 2 as Cc, and gets an empty string when none match.
        /// </summary>
        static string Recipients(XElement p_objItem, int p_iType)
        {
            return string.Join(";", p_objItem.Elements("recipient").Where(r => (int)r.Attribute("type") == p_iType).Select(r => r.Value));
        }

        // The sample's mail into a new PST, as FilterUsrCntrl.exportNsf joins the manager.
        static XDocument ExportSampleToPst(StatusReport p_objStatus)
        {
            string strFolder = Sample.NewFolder();
            string strNsf = Sample.CopyMailFile(strFolder, "jdoe");
            // Reading Handle makes the status window create its native handle before the manager
            // reports into it.
            IntPtr objHandle = p_objStatus.Handle;
            var objManager = new BulkNSFManager();
            objManager._lotesNotesSession = new Domino.NotesSessionClass();
            // ConvertToPST works through this session, so it is created and initialized first.
            objManager._lotesNotesSession.Initialize(null);
            // Only mail is selected. The PST lands in the same temp folder as the copied NSF,
            // where Sample.Store finds it by searching for *.pst.
            objManager.ConvertToPST(strNsf, null, strFolder, new ExportFilterOptions { MailSelected = true }, p_objStatus, null, true, false);
            return Sample.Store(strFolder);
        }

        [Fact]
        public void Configure_SavedSettingsAreReadBackByTheFilterStep()
        {
            // The callback fills in the modal ConfigureForm and calls its save handler directly.
            // Returning None means Answering itself does not close the window.
            Ui.Answering(f =>
            {
                Ui.Get<TextBox>(f, "txtEmail").Text = "ops@corp.local";
                Ui.Get<NumericUpDown>(f, "numThreads").Value = 3;
                Ui.Get<TextBox>(f, "txtPwd").Text = "secret";
                Ui.Get<CheckBox>(f, "chkUnicode").Checked = false;
                Ui.Get<TextBox>(f, "txtCN").Text = "CN=Ops";
                Ui.Click(f, "btnSave_Click");
                return DialogResult.None;
            }, () => new ConfigureForm(new ConfigureDetails()).ShowDialog());

            // A new ConfigureDetails, not the one the dialog was given, is compared. ThreadCount
            // compares as the decimal 3m.
            var objDetails = new ConfigureDetails();
            Assert.Equal(("ops@corp.local", 3m, "secret", false, "CN=Ops"), (objDetails.EmailId, objDetails.ThreadCount, objDetails.NotesPwd, objDetails.IsUnicode, objDetails.ContactCNValue));
            var objFilter = new FilterUsrCntrl(null, false);
            // Load is called without showing the control. Its private fields are then compared,
            // and there the thread count is an int.
            Ui.Call(objFilter, "FilterUsrCntrl_Load", null, EventArgs.Empty);
            Assert.Equal(("ops@corp.local", 3, "secret", false), (Ui.Get<string>(objFilter, "emailID"), Ui.Get<int>(objFilter, "m_iThreadPoolLimit"), Ui.Get<string>(objFilter, "m_strNotesPassword"), Ui.Get<bool>(objFilter, "m_bIsUnicode")));
        }

        // An emptied name falls back to the standard one.
        [Theory]
        [InlineData("Posteingang", "Posteingang")]
        [InlineData("", "Inbox")]
        public void FolderMapping_NextPstExportNamesTheInboxAsSaved(string p_strName, string p_strFolder)
        {
            Ui.Answering(f =>
            {
                DataGridView objGrid = Ui.Get<DataGridView>(f, "dgvFolders");
                // The row whose first cell is "Inbox" gets the new name in its second cell. The
                // empty case checks that the export still names the folder Inbox.
                objGrid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Inbox").Cells[1].Value = p_strName;
                Ui.Click(f, "btnSave_Click");
                return DialogResult.None;
            }, () => new FolderMapping().ShowDialog());

            // Only a folder with that name that also holds items matches, and there must be
            // exactly one. The sample's Inbox holds two mails, Q2 figures and Salary review.
            XElement objInbox = ExportSampleToPst(new StatusReport(null)).Descendants("folder").Single(e => (string)e.Attribute("name") == p_strFolder && e.Elements("item").Any());
            Assert.Equal(2, objInbox.Elements("item").Count());
        }

        [Fact]
        public void ViewReport_ShowsTheRunThatStatusReportSavedOnOk()
        {
            string[] arrFiles = { "MigrationReport.xml", "CurrMigrationReport.xml", "RetainDates.xml", "LNPrerequisite.txt" };
            // These files sit in the startup folder. Their text, or null when absent, is kept for
            // the finally block.
            string[] arrSaved = arrFiles.Select(f => Path.Combine(Application.StartupPath, f)).Select(f => File.Exists(f) ? File.ReadAllText(f) : null).ToArray();
            try
            {
                // Cleared so the report can only show this run.
                foreach (string strFile in arrFiles) File.Delete(Path.Combine(Application.StartupPath, strFile));
                File.WriteAllText(Path.Combine(Application.StartupPath, "LNPrerequisite.txt"), "");
                MainForm objMain = null;
                // Any modal window that opens while MainForm is constructed is answered OK.
                Ui.Answering(f => DialogResult.OK, () => objMain = new MainForm());
                StatusReport objStatus = new StatusReport(objMain);
                objStatus.Show();
                // The row in the current grid names the mailbox, and the report's first cell is
                // expected to show it.
                objStatus.grdvwCurrent.Rows.Add("jdoe");
                ExportSampleToPst(objStatus);
                // OK comes after the export so the run it saves includes what the manager reported
                // into objStatus.
                Ui.Click(objStatus, "btnOk_Click");

                string[] arrRow = null;
                Ui.Answering(f =>
                {
                    // Every modal window seen while the menu handler runs is passed here. Only
                    // ViewReportFrm's grid is read, its first row turned into strings.
                    DataTable objTable = f is ViewReportFrm ? Ui.Get<DataGridView>(f, "dgvReport").DataSource as DataTable : null;
                    if (objTable != null) arrRow = objTable.Rows[0].ItemArray.Select(Convert.ToString).ToArray();
                    return DialogResult.OK;
                }, () => Ui.Click(objMain, "viewReportToolStripMenuItem_Click"));
                // 5 matches the sample's mail items: two in Inbox, and one each in Projects,
                // Projects/Sub and Sent Items.
                Assert.Equal(new[] { "jdoe", "5", "0", "0", "0", "0" }, arrRow.Take(6));
                Assert.Equal("Done", arrRow.Last());
            }
            finally
            {
                for (int i = 0; i < arrFiles.Length; i++)
                {
                    string strPath = Path.Combine(Application.StartupPath, arrFiles[i]);
                    // Files absent before the test are deleted again, and the others get their old
                    // text back.
                    if (arrSaved[i] == null) File.Delete(strPath); else File.WriteAllText(strPath, arrSaved[i]);
                }
            }
        }

        // The window's Load fills it; it is not shown, as Mono takes seconds to lay out a long log
        // in a TextBox with some fonts.
        [Fact]
        public void CheckLogFile_ShowsTheLinesTheProgramLogged()
        {
            // A unique line, so the check cannot match text that earlier runs left in the log.
            string strLine = "SettingsAndImportTests " + Guid.NewGuid();
            log4net.LogManager.GetLogger("SettingsAndImportTests").Error(strLine);
            using (FrmLog objLog = new FrmLog())
            {
                // Assert.Empty checks that no modal window opened while Load ran.
                Assert.Empty(Ui.Answering(f => DialogResult.OK, () => Ui.Call(objLog, "FrmLog_Load", null, EventArgs.Empty)));
                Assert.Contains(strLine, Ui.Get<TextBox>(objLog, "txtLog").Text);
            }
        }

        [Fact]
        public void ImportMails_PutsEachMsgFileIntoThePstFolderItsNameStartsWith()
        {
            string strMsgs = Sample.NewFolder();
            // Each file name starts with a PST folder name and an underscore, which decides the
            // folder the message goes to.
            WriteMsg(Path.Combine(strMsgs, "Inbox_1.msg"), "Budget", "Ann Lee;Bob Roe", "Cy Doe");
            WriteMsg(Path.Combine(strMsgs, "Projects_1.msg"), "Plan", "Bob Roe", "Ann Lee");
            string strPst = Path.Combine(Sample.NewFolder(), "import.pst");
            var objForm = new MailImportForm();
            // Preset so the browse step ends with the message folder chosen.
            objForm.selectDestMsgFolder.SelectedPath = strMsgs;
            List<string> lstSeen = Ui.Answering(f => DialogResult.OK, () =>
            {
                Ui.Click(objForm, "btnBrowseFolder_Click");
                Ui.Get<TextBox>(objForm, "txtDestPstPath").Text = strPst;
                // Both the text box and the private field are set, so the path is in place
                // whichever one the import handler reads.
                Ui.Set(objForm, "m_strDestPstPath", strPst);
                Ui.Click(objForm, "btnImport_Click");
            });
            // The first window seen is skipped, and only the message after the import is checked.
            Assert.Equal(new[] { MessageClass.strAppTitle + ": File(s) imported successfully." }, lstSeen.Skip(1));

            XElement[] arrItems = XDocument.Load(strPst).Descendants("item").ToArray();
            // The only item in Inbox is the Budget mail, carrying both To names and the one Cc.
            XElement objBudget = arrItems.Single(i => i.Parent.Attribute("name").Value == "Inbox");
            Assert.Equal("Ann Lee;Bob Roe", Recipients(objBudget, 1));
            Assert.Equal("Cy Doe", Recipients(objBudget, 2));
            Assert.Equal("Projects", arrItems.Single(i => i.Elements("prop").Any(p => p.Value == "Plan")).Parent.Attribute("name").Value);
        }
    }
}

/*
 * Converts a sample NSF mail file, or a Domino server mailbox chosen on the screens, into Exchange
 * mailboxes and checks the stores written under EXCHANGE_DATA, one <alias>.pst per mailbox, read
 * back as XML. ConvertNsf drives BulkNSFManager directly with a fresh status report and Notes
 * session. The Domino test walks the logon, mapping and filter steps on the shared main window.
 * Several tests also convert the same file straight to PST and require both stores to agree. The
 * rest fill the Exchange details form and the bulk grid's directory check, answering dialogs
 * through Ui.Answering and counting the ones it reports.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    // NSF files and Domino server mailboxes to Exchange mailboxes, on the seed directory (slapd on 127.0.0.1).
    public class ExchangeJobsTests : IClassFixture<DominoAndResumeTests.Owner>, IDisposable
    {
        readonly MainForm m_objMain;
        readonly string m_strFolder = Sample.NewFolder();
        readonly string m_strExchange;

        public ExchangeJobsTests(DominoAndResumeTests.Owner p_objOwner)
        {
            m_objMain = p_objOwner.Main;
            // Stores go to an exchange subfolder, so an empty listing of it shows nothing was
            // written. Domino data points at the folder root, where the server mailbox test adds
            // SRV1\mail.
            m_strExchange = Directory.CreateDirectory(Path.Combine(m_strFolder, "exchange")).FullName;
            Environment.SetEnvironmentVariable("EXCHANGE_DATA", m_strExchange);
            Environment.SetEnvironmentVariable("DOMINO_DATA", m_strFolder);
        }

        public void Dispose()
        {
            // Removes the live and archived migration lists and the saved filter options that the
            // screen-driven test leaves in the startup folder.
            foreach (string strFile in Directory.GetFiles(Application.StartupPath, "Migration*.xml").Concat(new[] { Path.Combine(Application.StartupPath, "FilterData.lnf") }))
                File.Delete(strFile);
        }

        StatusReport ConvertNsf(string p_strMailbox, bool p_bHtmlWithoutLineWrap = false)
        {
            // Default run: a fresh copy of the sample mail file, with every category selected.
            return ConvertNsf(p_strMailbox, Sample.CopyMailFile(m_strFolder, "jsmith"), Sample.AllCategories(), p_bHtmlWithoutLineWrap);
        }

        StatusReport ConvertNsf(string p_strMailbox, string p_strNsf, ExportFilterOptions p_objFilter, bool p_bHtmlWithoutLineWrap)
        {
            // Reading Handle creates the report's window handle, as showing it would.
            StatusReport objStatus = new StatusReport(null);
            IntPtr objHandle = objStatus.Handle;
            var objManager = new BulkNSFManager();
            // The manager takes its Notes session from the caller, initialised with a null
            // argument before any conversion.
            objManager._lotesNotesSession = new Domino.NotesSessionClass();
            objManager._lotesNotesSession.Initialize(null);
            // The current grid gets the mailbox's row first; the unknown-user test later counts
            // its rows.
            objStatus.grdvwCurrent.Rows.Add(p_strMailbox);
            // The flag is set on the options and also passed on its own, so both places agree.
            p_objFilter.DisableLineWrapper = p_bHtmlWithoutLineWrap;
            objManager.convertToExchangeServer(p_strNsf, p_objFilter, objStatus, p_strMailbox, null, p_bHtmlWithoutLineWrap, true);
            return objStatus;
        }

        [Fact]
        public void NsfFileToExchange_WritesEveryItemIntoItsFolderOfTheUsersMailbox()
        {
            ConvertNsf("jsmith");
            Sample.AssertHoldsTheMailFile(XDocument.Load(Path.Combine(m_strExchange, "jsmith.pst")));
        }

        // A monthly meeting on one day of the month (one RepeatAdjust value) keeps its pattern in
        // the mailbox and in the PST.
        [Fact]
        public void MonthlyMeetingOnOneDay_KeepsItsPatternInMailboxAndPst()
        {
            // The string pairs change the copied file's meeting to RepeatUnit MD with RepeatAdjust
            // 6. The loop then expects olRecursMonthly with DayOfMonth 6.
            string strNsf = Sample.CopyMailFile(m_strFolder, "jsmith", "RepeatUnit\"><text>W<", "RepeatUnit\"><text>MD<", "RepeatAdjust\"><text>1<", "RepeatAdjust\"><text>6<");
            ConvertNsf("jsmith", strNsf, new ExportFilterOptions { CalendarSelected = true }, false);
            // The same options go to the Exchange conversion and to a direct PST conversion, and
            // each store must show the monthly pattern.
            foreach (XDocument objStore in new[] { XDocument.Load(Path.Combine(m_strExchange, "jsmith.pst")), Sample.ConvertToPst(strNsf, new ExportFilterOptions { CalendarSelected = true }) })
            {
                XElement objPattern = objStore.Descendants("recurrence").Single();
                Assert.Equal(new[] { "olRecursMonthly", "6" }, new[] { "RecurrenceType", "DayOfMonth" }.Select(n => Sample.Prop(objPattern, n)));
            }
        }

        // An excluded folder takes its subfolders with it, and not a folder whose name merely holds
        // the excluded name, in the mailbox and in the PST.
        [Theory]
        [InlineData("Projects", false)]
        [InlineData("Project", true)]
        public void ExcludedFolder_SkipsItAndItsSubfoldersOnly(string p_strExclude, bool p_bKept)
        {
            string strNsf = Sample.CopyMailFile(m_strFolder, "jsmith");
            // A fresh options object for each conversion, so nothing set on one run, such as
            // ConvertNsf setting DisableLineWrapper, carries into the other.
            Func<ExportFilterOptions> fnFilter = () => new ExportFilterOptions { MailSelected = true, ExcludeFoldersSelected = true, ExcludeFolders = p_strExclude };
            ConvertNsf("jsmith", strNsf, fnFilter(), false);
            // Worked case: excluding Projects drops both Projects and Projects/Sub; excluding
            // Project drops neither, because it is not the whole name of either folder.
            foreach (XDocument objStore in new[] { XDocument.Load(Path.Combine(m_strExchange, "jsmith.pst")), Sample.ConvertToPst(strNsf, fnFilter()) })
                Assert.Equal(new[] { p_bKept, p_bKept }, new[] { "Projects|IPM.Note|Project kick-off", "Projects/Sub|IPM.Note|Sub-project budget" }.Select(s => Sample.Items(objStore).Contains(s)));
        }

        // Without the OtherFolder setting no folder is skipped, in the mailbox and in the PST.
        [Fact]
        public void WithoutTheOtherFolderSetting_FoldersAreStillMigrated()
        {
            // Removes the key from the test host's config file and reloads appSettings, because
            // ConfigurationManager otherwise keeps the values it already read.
            Configuration objConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            Action actSave = () => { objConfig.Save(ConfigurationSaveMode.Modified); ConfigurationManager.RefreshSection("appSettings"); };
            objConfig.AppSettings.Settings.Remove("OtherFolder");
            actSave();
            try
            {
                string strNsf = Sample.CopyMailFile(m_strFolder, "jsmith");
                ConvertNsf("jsmith", strNsf, new ExportFilterOptions { MailSelected = true }, false);
                foreach (XDocument objStore in new[] { XDocument.Load(Path.Combine(m_strExchange, "jsmith.pst")), Sample.ConvertToPst(strNsf, new ExportFilterOptions { MailSelected = true }) })
                    Assert.Contains("Projects/Sub|IPM.Note|Sub-project budget", Sample.Items(objStore));
            }
            finally
            {
                // Puts the key back with an empty value, even when an assertion failed, so later
                // tests run with the setting present.
                objConfig.AppSettings.Settings.Add("OtherFolder", "");
                actSave();
            }
        }

        // HTML takes the body from the native reader; Disable Line Wrapper then has no plain text to unwrap.
        [Fact]
        public void NsfFileToExchange_HtmlWithLineWrapperDisabled_WritesTheMails()
        {
            // The flag set to true disables the line wrapper; one IPM.Note item shows mails are
            // still written.
            ConvertNsf("jsmith", true);
            Assert.Contains(XDocument.Load(Path.Combine(m_strExchange, "jsmith.pst")).Descendants("item"), i => (string)i.Attribute("class") == "IPM.Note");
        }

        [Fact]
        public void NsfFileToExchange_UserUnknownToTheDirectory_IsReportedAsErrorAndNoMailboxIsWritten()
        {
            // No file at all, not even powershell.log, means no mailbox command ran for the
            // unknown user.
            StatusReport objStatus = ConvertNsf("nobody");
            Assert.Empty(Directory.GetFiles(m_strExchange));
            // The row ConvertNsf added is still the only one in the current grid.
            Assert.Equal(1, objStatus.grdvwCurrent.Rows.Count);
        }

        // A mailbox mapped to a user the directory does not know stays in the current grid and is
        // marked Error under its Domino name in Migration.xml.
        [Theory]
        [InlineData("jsmith", "Done")]
        [InlineData("nobody", "Error")]
        public void DominoMailboxToExchange_MigratesIntoTheMappedMailbox(string p_strExchange, string p_strStatus)
        {
            // The new folder holds only this mail file, so it is the mailbox the logon step lists
            // first.
            Sample.CopyMailFile(Directory.CreateDirectory(Path.Combine(m_strFolder, "SRV1", "mail")).FullName, "jdoe");
            var objLogon = new LogonUserControl(m_objMain, "DominoToExchange", true);
            Ui.Get<TextBox>(objLogon, "txtServerName").Text = "SRV1";
            Ui.Click(objLogon, "btnConnect_Click");
            Ui.Get<CheckedListBox>(objLogon, "chkLstMailboxes").SetItemChecked(0, true);
            Ui.Click(objLogon, "btnNext_Click");
            // Next replaced the panel with the mapping step. Cell 1 of its first row names the
            // Exchange mailbox that jdoe goes to.
            var objMapping = (DominoToExchangeMailboxList)m_objMain.pnlMainBody.Controls[0];
            Ui.Get<DataGridView>(objMapping, "dgvMailboxes").Rows[0].Cells[1].Value = p_strExchange;
            Ui.Click(objMapping, "btnNext_Click");
            var objFilter = (FilterUsrCntrl)m_objMain.pnlMainBody.Controls[0];
            Ui.Answering(f => DialogResult.OK, () =>
            {
                // Load is called directly, because this filter stays in the main panel rather than
                // getting its own window.
                Ui.Call(objFilter, "FilterUsrCntrl_Load", null, EventArgs.Empty);
                Ui.Click(objFilter, "exportBtn_Click");
                for (DateTime dtEnd = DateTime.Now.AddSeconds(60); !Ui.Get<StatusReport>(objFilter, "m_objStatusReport").btnOk.Enabled && DateTime.Now < dtEnd; Thread.Sleep(20))
                    Application.DoEvents();
            });
            // The status is kept under the Domino name, so the archived list's single mailbox
            // reads Done or Error.
            Assert.Equal(p_strStatus, (string)XDocument.Load(Directory.GetFiles(Application.StartupPath, "Migration_*.xml").Single()).Root.Element("Mailbox").Attribute("Status"));
            // Worked case: mapping to jsmith writes jsmith.pst; mapping to nobody writes no store
            // at all.
            Assert.Equal(p_strStatus == "Done" ? new[] { "jsmith.pst" } : new string[0], Directory.GetFiles(m_strExchange, "*.pst").Select(Path.GetFileName));
            if (p_strStatus == "Done")
                Assert.Contains(XDocument.Load(Path.Combine(m_strExchange, "jsmith.pst")).Descendants("item"), i => (string)i.Attribute("class") == "IPM.Note");
        }

        // Connect on the Exchange details window: the seed store passes; any other is refused and
        // the mailbox details window takes homeMDB, homeMTA and the home server by hand.
        [Theory]
        [InlineData("MailStore01", "CN=Microsoft Exchange System Objects", "CN=MailStore01,CN=First Storage Group")]
        [InlineData("mailstore01", "Users", "CN=MailStore01,CN=First Storage Group")]
        [InlineData("MailStore0", "CN=Users", "CN=Typed")]
        public void ExchangeDetails_AcceptsTheSeedStoreAndTakesOthersByHand(string p_strStore, string p_strSysMailbox, string p_strHomeMDB)
        {
            var objForm = new ExchangeDtlsForm();
            // Name and value pairs: the loop steps by two, filling each named box with the value
            // after it.
            string[] arrFields = { "txtNameofServer", "dc01", "txtNameofDomain", "corp.local", "txtNameofMailStore", p_strStore, "txtSysMailboxPath", p_strSysMailbox,
                "txtUsrName", "CN=Administrator,CN=Users,DC=corp,DC=local", "txtPwd", "Passw0rd", "txtOUPath", "CN=Users", "txtExchServerName", "EXCH01" };
            for (int i = 0; i < arrFields.Length; i += 2) Ui.Get<TextBox>(objForm, arrFields[i]).Text = arrFields[i + 1];
            // Every form except the mailbox details form is answered OK. That form is filled by
            // hand and confirmed with its own button, and the handler returns None for it.
            var lstSeen = Ui.Answering(f =>
            {
                if (!(f is MaiboxDtlsFrm)) return DialogResult.OK;
                Ui.Get<TextBox>(f, "txtHomeMDB").Text = "CN=Typed";
                Ui.Get<TextBox>(f, "txtHomeMTA").Text = "CN=Microsoft MTA";
                Ui.Get<TextBox>(f, "txtHomeServer").Text = "EXCH01";
                Ui.Click(f, "btnOk_Click");
                return DialogResult.None;
            }, () => Ui.Click(objForm, "btnOk_Click"));
            // Either path ends successful. The home database path must start with the seed store's
            // path, even for the lowercase name, or with the typed value when the store was
            // refused.
            Assert.True(objForm.m_bIsSuccessfull);
            Assert.StartsWith(p_strHomeMDB, objForm.m_strHomeMDBPath);
            // Worked case: MailStore0 is refused and two forms pass through the handler, one of
            // them the mailbox details form; the seed names show none.
            Assert.Equal(p_strHomeMDB == "CN=Typed" ? 2 : 0, lstSeen.Count);
        }

        // The directory check of the sAMAccountName column: underlined when the user has a mailbox, struck through otherwise.
        [Theory]
        [InlineData("jsmith", FontStyle.Underline, 0)]
        [InlineData("JSmith", FontStyle.Underline, 0)]
        [InlineData("nobody", FontStyle.Strikeout, 0)]
        [InlineData("Administrator", FontStyle.Strikeout, 1)]
        public void DirectoryCheck_MarksTheRowByTheUsersMailbox(string p_strName, FontStyle p_enStyle, int p_iAlerts)
        {
            var objBulk = new BulkMigrationUsrCntrl(m_objMain, true, "NsfToExchange");
            DataGridView objGrid = Ui.Get<DataGridView>(objBulk, "NSfGridView");
            // Rows.Add returns the new row's index, which the check is given so it knows which row
            // to restyle.
            int iRow = objGrid.Rows.Add("x.nsf", p_strName);
            var lstSeen = Ui.Answering(f => DialogResult.OK, () => Ui.Call(objBulk, "checkUserInActiveDirectory", p_strName, iRow));
            // JSmith passing like jsmith shows the lookup ignores case. Administrator is struck
            // through with one alert, and nobody is struck through without one.
            Assert.Equal(p_enStyle, objGrid.Rows[iRow].DefaultCellStyle.Font.Style);
            Assert.Equal(p_iAlerts, lstSeen.Count);
        }
    }
}

/*
 * Walks the NSF-to-PST export through the real user controls: the toolbar's Export, the option
 * step, the file step (whose file dialogs are filled in as a user would), the criteria step and
 * the status window. Each test makes its own main window and sample folder. Dispose removes the
 * Migration*.xml and .lnf files a run leaves in the program folder. ToCriteria and AddFilesAndNext
 * move from step to step by clicking handlers, collecting the message window texts as alerts.
 * Export prepares the interop library and clicks the export button. The checks read the PST
 * written as XML, the CSV report, the state files and the sent mail files.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    // NSF file(s) to PST as a user runs it: Export → option → Add Files → criteria → status window.
    public class NsfToPstFlowTests : IDisposable
    {
        /// <summary>
        /// A new folder for each test, because xUnit makes a new instance of the class per test.
        /// </summary>
        readonly string m_strFolder = Sample.NewFolder();

        public void Dispose()
        {
            // Removes state files from the program folder that would otherwise make a later test's
            // Single() see two.
            foreach (string strFile in Directory.GetFiles(Application.StartupPath, "Migration*.xml").Concat(Directory.GetFiles(Application.StartupPath, "*.lnf")))
                File.Delete(strFile);
        }

        static MainForm NewMainForm()
        {
            return new DominoAndResumeTests.Owner().Main;
        }

        // Export on the toolbar, Next on the option step, Add Files (the file dialog answered with
        // p_arrFiles one by one), Next; returns the criteria step and the alerts seen.
        static FilterUsrCntrl ToCriteria(MainForm p_objMain, out string p_strAlerts, params string[] p_arrFiles)
        {
            Ui.Click(p_objMain, "toolStrpMigrationBtn_Click");
            // Next on the option step, leaving the option it starts with.
            Ui.Click(p_objMain.pnlMainBody.Controls[0], "btnNext_Click");
            p_strAlerts = AddFilesAndNext((BulkMigrationUsrCntrl)p_objMain.pnlMainBody.Controls[0], p_arrFiles, null);
            // Uses as rather than a cast. When the file step refuses to go on, the body still
            // holds that step, so this returns null, which the demo-limit test checks.
            return p_objMain.pnlMainBody.Controls[0] as FilterUsrCntrl;
        }

        // Step 2: Add Files for each file, p_actBeforeNext, then Next; returns the alerts seen.
        static string AddFilesAndNext(BulkMigrationUsrCntrl p_objBulk, string[] p_arrFiles, Action p_actBeforeNext)
        {
            // Load is raised by hand so the control's setup runs before Add Files is clicked.
            Ui.Call(p_objBulk, "BulkMigrationUsrCntrl_Load", null, EventArgs.Empty);
                        string strAlerts = "";
            foreach (string strFile in p_arrFiles)
                strAlerts += string.Join("|", Ui.Answering(f => f.GetType().FullName.Contains("MessageBox") ? DialogResult.OK : TypeFileName(f, strFile), () => Ui.Click(p_objBulk, "AddNsf_btn_Click")));
            if (p_actBeforeNext != null) p_actBeforeNext();
            // Next on the file step. Its alerts are appended after the Add Files alerts.
            return strAlerts + string.Join("|", Ui.Answering(f => DialogResult.OK, () => Ui.Click(p_objBulk, "ExportToPst_btn_Click")));
        }

        // Mono's file dialog is a form: the name goes into its file name box, then Open/Save.
        static DialogResult TypeFileName(Form p_objForm, string p_strPath)
        {
            // Every visible combo box that can be typed into gets the path.
            foreach (Control c in Controls(p_objForm))
                if (c is ComboBox && c.Visible && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = p_strPath;
            // The button is Open in an open dialog and Save in a save dialog. The first match
            // anywhere in the form is clicked.
            Controls(p_objForm).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            return DialogResult.None;
        }

        static Control[] Controls(Control p_objParent)
        {
            // Returns every descendant depth first, each control before its own children.
            return p_objParent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c))).ToArray();
        }

        // The Notes interop the criteria step loads from the program folder (the test runner's here).
        static string Export(FilterUsrCntrl p_objFilter, string p_strDest, DialogResult p_enuAnswer = DialogResult.OK)
        {
            string strInterop = Path.Combine(Application.StartupPath, "Assembly", "Default", "Interop.Domino.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(strInterop));
            File.Copy(Path.Combine(Sample.Root, "src", "bin", "Assembly", "Default", "Interop.Domino.dll"), strInterop, true);
            // Reading Handle forces the control's window handle to be created before the click.
            IntPtr objHandle = p_objFilter.Handle;
            // Preset so that answering the folder dialog with OK picks this folder.
            p_objFilter.selectDestinationFolder.SelectedPath = p_strDest;
            // Every window gets the same answer. In the status report test, Yes or No here is what
            // the cancel question receives.
            return string.Join("|", Ui.Answering(f => p_enuAnswer, () => Ui.Click(p_objFilter, "exportBtn_Click")));
        }

        static XElement Item(XDocument p_objPst, string p_strSubject)
        {
            // Returns null when no item has that subject; SingleOrDefault throws when two items
            // do.
            return p_objPst.Descendants("item").SingleOrDefault(i => i.Elements("prop").Any(p => (string)p.Attribute("name") == "Subject" && p.Value == p_strSubject));
        }

        [Fact]
        public void NsfFileToPst_WithEncryptionRemoved_WritesPstCsvAndReports()
        {
            string strNsf = Sample.CopyMailFile(m_strFolder, "jdoe");
            string strDest = Directory.CreateDirectory(Path.Combine(m_strFolder, "out")).FullName;
            MainForm objMain = NewMainForm();
            string strAlerts;
            FilterUsrCntrl objFilter = ToCriteria(objMain, out strAlerts, strNsf);
            Ui.Call(objFilter, "FilterUsrCntrl_Load", null, EventArgs.Empty);
            Ui.Get<CheckBox>(objFilter, "chkBoxRemoveEncryption").Checked = true;
            // a copy left over from a run that did not end
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Application.StartupPath, "EncryptedNsf")).FullName, "jdoe.nsf"), "");

            // Export returns the alerts joined by '|', so Contains finds the success text among
            // them.
            Assert.Contains("Migration completed successfully.", Export(objFilter, strDest));

            XDocument objPst = XDocument.Load(Path.Combine(strDest, "Mail M 2010", "jdoe.pst"));
            Assert.Equal("Your review is on Friday.", Item(objPst, "Salary review").Elements("prop").Single(p => (string)p.Attribute("name") == "Body").Value);
            foreach (string strClass in new[] { "IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.DistList", "IPM.Task", "IPM.Activity" })
                Assert.Contains(objPst.Descendants("item"), i => (string)i.Attribute("class") == strClass);
            // The source file keeps its encrypted mark, and the EncryptedNsf folder, including the
            // leftover file, no longer exists.
            Assert.Contains("encrypted=\"true\"", File.ReadAllText(strNsf));
            Assert.False(Directory.Exists(Path.Combine(Application.StartupPath, "EncryptedNsf")));
            // The state file records the NSF as Done. Single also checks that there is only one
            // such file.
            Assert.Equal("Done", (string)XDocument.Load(Directory.GetFiles(Application.StartupPath, "Migration_*.xml").Single()).Root.Element("NSF").Attribute("Status"));

            StatusReport objStatus = Ui.Get<StatusReport>(objFilter, "m_objStatusReport");
            string strCsv = Path.Combine(m_strFolder, "report.csv");
            // The CSV save dialog gets the path and its Save button is clicked.
            Ui.Answering(f => TypeFileName(f, strCsv), () => Ui.Click(objStatus, "btnExport_Click"));
            // Blank lines are dropped before comparing. The row counts match the sample mail file:
            // 5 mails, 2 contacts and one each of the rest.
            Assert.Equal(new[] { "Mailbox Name,Mails,Contacts,Calender,Tasks,Journal", "jdoe,5,2,1,1,1" }, File.ReadAllLines(strCsv).Where(l => l != "").ToArray());

            // OK on the status window, with Yes to any question it asks, ends the run. The main
            // window is marked completed and a report row is written.
            Ui.Answering(f => DialogResult.Yes, () => Ui.Click(objStatus, "btnOk_Click"));
            Assert.True(objMain.m_bIsCompleted);
            XElement objRow = XDocument.Load(Path.Combine(Application.StartupPath, "MigrationReport.xml")).Root.Elements("MigrationReport").Last();
            // The element names are written as XML encodes them, so the space in "NSF Path"
            // becomes _x0020_.
            Assert.Equal(new[] { "jdoe", "5", "Done" }, new[] { "NSF_x0020_Path", "Mails", "Status" }.Select(n => (string)objRow.Element(n)));
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "RetainDates.xml")));
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "CurrMigrationReport.xml")));
        }

        // With an e-mail address configured, a migrated file sends "Migration Successfull" through the mail
        // server stand-in (stubs/start-mail.sh, mails in /tmp/mailmigration-mail/mail).
        [Fact]
        public void NsfFileToPst_WithEmailAddress_SendsTheCompletionMail()
        {
            // A unique address, so the one mail from this run can be told apart from others in the
            // shared mail folder.
            string strAddress = Guid.NewGuid().ToString("N") + "@corp.example";
            // Saves the setting and refreshes it. The finally block sets it back to empty so later
            // tests run without an address.
            Action<string> actSetAddress = strValue =>
            {
                Configuration objConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                objConfig.AppSettings.Settings["EmailAddress"].Value = strValue;
                objConfig.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            };
            actSetAddress(strAddress);
            try
            {
                string strNsf = Sample.CopyMailFile(m_strFolder, "jdoe");
                string strAlerts;
                FilterUsrCntrl objFilter = ToCriteria(NewMainForm(), out strAlerts, strNsf);
                Ui.Call(objFilter, "FilterUsrCntrl_Load", null, EventArgs.Empty);
                Export(objFilter, Directory.CreateDirectory(Path.Combine(m_strFolder, "out")).FullName);
                // Single fails if no mail, or more than one, went to this address.
                string strMail = Directory.GetFiles("/tmp/mailmigration-mail/mail", "*.eml").Select(File.ReadAllText).Single(m => m.Contains("To: " + strAddress));
                Assert.Contains("Subject: Migration Successfull", strMail);
                // The body starts at the first blank line and is base64. The leading CRLFs are
                // whitespace, which FromBase64String skips. Decoded as UTF-8, the body must name
                // the migrated file.
                Assert.Contains(strNsf, Encoding.UTF8.GetString(Convert.FromBase64String(strMail.Substring(strMail.IndexOf("\r\n\r\n")))));
            }
            finally
            {
                actSetAddress("");
            }
        }

        [Theory]
        [InlineData(false, false, "Demo version Limitation : Allow only 1 NSF file to export.")]
        [InlineData(true, true, "Demo version Limitation : Allow NSF file having size less than 500 MB.")]
        public void AddFiles_DemoLimits_RefuseASecondOrLargeFile(bool p_bLarge, bool p_bFirstIsLarge, string p_strAlert)
        {
            string strSmall = Sample.CopyMailFile(m_strFolder, "jdoe");
            string strLarge = Path.Combine(m_strFolder, "big.nsf");
            // The file is exactly 524288000 bytes, which is 500 × 1024 × 1024, so a file of
            // exactly 500 MB already counts as too large.
            using (FileStream objStream = File.Create(strLarge)) objStream.SetLength(524288000);
            string strAlerts;
            // In the first case there are two normal files, and the second is refused as one too
            // many. In the second case the large file is alone and refused, so the file step never
            // goes on.
            FilterUsrCntrl objFilter = ToCriteria(NewMainForm(), out strAlerts, p_bFirstIsLarge ? new[] { strLarge } : new[] { strSmall, p_bLarge ? strLarge : Sample.CopyMailFile(m_strFolder, "other") });
            Assert.Contains(p_strAlert, strAlerts);
            // There is no criteria step only when the refused file was the only one.
            Assert.Equal(p_bFirstIsLarge, objFilter == null);
            if (!p_bFirstIsLarge)
                Assert.Equal(new[] { strSmall }, XDocument.Load(Directory.GetFiles(Application.StartupPath, "Migration*.xml").Single()).Root.Elements("NSF").Select(e => (string)e.Attribute("Path")));
        }

        // NSF file(s) to Exchange, Step 2 as the option step shows it: a file whose mailbox name is
        // cleared is refused, and the criteria step is not shown.
        [Fact]
        public void NsfToExchange_FileWithoutMailboxName_IsRefusedAtStep2()
        {
            MainForm objMain = NewMainForm();
            // The file step is made directly for NsfToExchange and put in the body alone, so
            // Controls[0] identifies it afterwards.
            var objBulk = new BulkMigrationUsrCntrl(objMain, true, "NsfToExchange");
            objMain.pnlMainBody.Controls.Clear();
            objMain.pnlMainBody.Controls.Add(objBulk);
            // Clears the mailbox name cell of the first row before Next is clicked.
            string strAlerts = AddFilesAndNext(objBulk, new[] { Sample.CopyMailFile(m_strFolder, "jdoe") }, () => Ui.Get<DataGridView>(objBulk, "NSfGridView").Rows[0].Cells[1].Value = "");
            Assert.Contains("Please enter the mailbox names in the table corresponding to each NSF name.", strAlerts);
            Assert.Same(objBulk, objMain.pnlMainBody.Controls[0]);
        }

        [Theory]
        [InlineData(null, "Please select atleast one option to proceed further.")]
        [InlineData("Email", "Email date filter 'From-Date' cannot be greater than 'To-Date'.")]
        [InlineData("Calender", "Calendar date filter 'From-Date' cannot be greater than 'To-Date'.")]
        [InlineData("ToDo", "Task date filter 'From-Date' cannot be greater than 'To-Date'.")]
        public void Export_InvalidCriteria_IsRefusedBeforeTheDestinationIsAsked(string p_strFilter, string p_strAlert)
        {
            string strAlerts;
            FilterUsrCntrl objFilter = ToCriteria(NewMainForm(), out strAlerts, Sample.CopyMailFile(m_strFolder, "jdoe"));
            Ui.Call(objFilter, "FilterUsrCntrl_Load", null, EventArgs.Empty);
            // With null, every kind of item is cleared. Otherwise one date filter is turned on,
            // with From a month after To.
            if (p_strFilter == null)
                foreach (string strBox in new[] { "chkMails", "chkContacts", "chkCalenders", "chkTasks", "chkJournal" })
                    Ui.Get<CheckBox>(objFilter, strBox).Checked = false;
            else
            {
                Ui.Get<CheckBox>(objFilter, "chkBox" + p_strFilter + "Interval").Checked = true;
                Ui.Get<DateTimePicker>(objFilter, "dt" + p_strFilter + "From").Value = new DateTime(2024, 6, 1);
                Ui.Get<DateTimePicker>(objFilter, "dt" + p_strFilter + "To").Value = new DateTime(2024, 5, 1);
            }
            // Every window is answered OK. No '|' in the result means the alert was the only
            // window, so the folder dialog never opened.
            string strSeen = Export(objFilter, m_strFolder);
            Assert.Contains(p_strAlert, strSeen);
            Assert.DoesNotContain("|", strSeen);
            // With no FilterData.lnf, the refused criteria were not written out.
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "FilterData.lnf")));
        }

        [Fact]
        public void Export_DateFilterAndExcludedFolder_KeepOnlyMatchingMail()
        {
            string strDest = Directory.CreateDirectory(Path.Combine(m_strFolder, "out")).FullName;
            string strAlerts;
            FilterUsrCntrl objFilter = ToCriteria(NewMainForm(), out strAlerts, Sample.CopyMailFile(m_strFolder, "jdoe"));
            Ui.Call(objFilter, "FilterUsrCntrl_Load", null, EventArgs.Empty);
            Ui.Get<CheckBox>(objFilter, "chkBoxEmailInterval").Checked = true;
            // From and To on the same day keep only that day's mail. With Projects excluded, its
            // Sub folder is left out too.
            Ui.Get<DateTimePicker>(objFilter, "dtEmailFrom").Value = new DateTime(2024, 5, 2);
            Ui.Get<DateTimePicker>(objFilter, "dtEmailTo").Value = new DateTime(2024, 5, 2);
            Ui.Get<CheckBox>(objFilter, "chkBoxExcludeFolders").Checked = true;
            Ui.Get<TextBox>(objFilter, "txtExcludeFolders").Text = "Projects";
            Export(objFilter, strDest);

            XDocument objPst = XDocument.Load(Path.Combine(strDest, "Mail M 2010", "jdoe.pst"));
            Assert.Equal(new[] { "Salary review" }, objPst.Descendants("item").Where(i => (string)i.Attribute("class") == "IPM.Note")
                .Select(i => i.Elements("prop").Single(p => (string)p.Attribute("name") == "Subject").Value));
            Assert.DoesNotContain(objPst.Descendants("folder"), f => (string)f.Attribute("name") == "Projects" || (string)f.Attribute("name") == "Sub");
        }

        // Cancel in the status window while the file is exported (the main window disabled, as
        // the run leaves it): No goes on to the end; Yes closes the program and keeps what the resume needs.
        [Theory]
        [InlineData(DialogResult.No, false)]
        [InlineData(DialogResult.Yes, true)]
        public void StatusReportCancel_DuringARun_AsksAndYesClosesTheProgramKeepingTheWorkingFiles(DialogResult p_enuAnswer, bool p_bCancelled)
        {
            MainForm objMain = NewMainForm();
            // The window is shown before the run, and any window its start opens is answered OK.
            Ui.Answering(f => DialogResult.OK, objMain.Show);
            string strAlerts;
            FilterUsrCntrl objFilter = ToCriteria(objMain, out strAlerts, Sample.CopyMailFile(m_strFolder, "jdoe"));
            Ui.Call(objFilter, "FilterUsrCntrl_Load", null, EventArgs.Empty);
            // Keeps the Cancel click from being queued again when Enabled changes a second time.
            bool bClicked = false;
            // The run disables the main window while the status window is up. The first time that
            // is seen, the Cancel click is queued with BeginInvoke, so it runs from the message
            // loop during the export rather than inside this event.
            objMain.EnabledChanged += delegate
            {
                StatusReport objStatus = Ui.Get<StatusReport>(objFilter, "m_objStatusReport");
                if (!objMain.Enabled && objStatus != null && objStatus.Visible && !bClicked)
                {
                    bClicked = true;
                    objStatus.BeginInvoke(new Action(() => Ui.Click(objStatus, "btnCancel_Click")));
                }
            };
            string strDest = Directory.CreateDirectory(Path.Combine(m_strFolder, "out")).FullName;
            // Every window, including the cancel question, gets p_enuAnswer.
            Assert.Contains("Are you sure, you like to cancel the migration process ?", Export(objFilter, strDest, p_enuAnswer));
            Assert.Equal(p_bCancelled, objMain.m_bIsCancel);
            Assert.Equal(p_bCancelled, objMain.IsDisposed);
            Assert.Equal(!p_bCancelled, Ui.Get<StatusReport>(objFilter, "m_objStatusReport").Visible);
            // Migration*.xml also matches the report files, so the filter picks out the state
            // file. Yes leaves the state at Inprogress, and No lets it reach Done.
            Assert.Equal(p_bCancelled ? "Inprogress" : "Done", (string)XDocument.Load(Directory.GetFiles(Application.StartupPath, "Migration*.xml").Single(f => !f.Contains("Report"))).Root.Element("NSF").Attribute("Status"));
            // In both cases FilterData.lnf and MaintainBulkData.lnf remain.
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "FilterData.lnf")) && File.Exists(Path.Combine(Application.StartupPath, "MaintainBulkData.lnf")));
            // Disposes the window when No left it open. Disposing a control that is already
            // disposed is allowed.
            objMain.Dispose();
        }
    }
}

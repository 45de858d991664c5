/*
 * Drives the main window's menu and toolbar handlers and checks the message windows each one
 * opens, the settings file, the log and the working files. A shared fixture owns one UI thread
 * that runs a message loop. Tests hand their steps to that thread through OnUi, which rethrows any
 * exception on the test thread so the assertion fails there. Form makes the window lazily on that
 * thread and makes it again after a test closes it. Run wraps a handler click in Ui.Answering: the
 * answer function replies to every window the click opens, and the list of window texts is what
 * the test checks. The tests share one window and one settings file, so they restore PATH and the
 * form's flags themselves.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    // One main window for the class on its own UI thread (every test runs its steps there through
    // OnUi, as the window's messages are handled only on the thread that made it). It starts as after
    // the first run (LNPrerequisite.txt in the program folder, a Notes folder set): in the test host
    // the constructor's first-run block saves to the test host's own .exe.config, which has no
    // IsFirstRun key. stubs/bin (regsvr32.exe, IExplore.exe) goes on PATH as the start script puts it.
    // The settings file is restored at the end.
    public class MainWindowFixture : IDisposable
    {
        public readonly string m_strMarker = Path.Combine(Application.StartupPath, "LNPrerequisite.txt");
        /// <summary>
        /// This is the settings file the test host reads. Its text is kept in m_strConfigText and
        /// written back in Dispose, which undoes every save the tests make through
        /// ConfigurationManager.
        /// </summary>
        public readonly string m_strConfig = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        /// <summary>
        /// The program appends to this log. The constructor reads only what the window's start
        /// adds, counting from the length the log had before.
        /// </summary>
        public readonly string m_strLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MailMigration.log");
        /// <summary>
        /// Texts of every window opened during the start, captured once for the whole class.
        /// </summary>
        public List<string> m_lstStartWindows;
        /// <summary>
        /// Log text written during the start only.
        /// </summary>
        public string m_strStartLog;
        readonly string m_strConfigText;
        /// <summary>
        /// A hidden control made on the UI thread. Its Invoke is how OnUi reaches that thread, so
        /// it must exist before any OnUi call.
        /// </summary>
        Control m_objUi;
        MainForm m_objForm;

        public MainWindowFixture()
        {
            // The path is prepended with ':' as on Unix, so the programs in stubs/bin are found
            // before any program of the same name further along PATH.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Sample.Root, "stubs/bin") + ":" + Environment.GetEnvironmentVariable("PATH"));
            // The settings text is read before any save below, so that Dispose can write back the
            // exact original text.
            m_strConfigText = File.ReadAllText(m_strConfig);
            File.WriteAllText(m_strMarker, "");
            Configuration objConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // A fresh empty folder becomes the Notes path. Both values are saved and the section
            // is refreshed, so the window's constructor reads these values and not cached ones.
            objConfig.AppSettings.Settings["LotusNotesPath"].Value = Sample.NewFolder();
            objConfig.AppSettings.Settings["IsFirstRun"].Value = "false";
            objConfig.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            var objReady = new ManualResetEvent(false);
            // The thread makes the marshalling control, signals, and then runs a message loop with
            // no main form. The loop keeps running until Dispose calls ExitThread.
            var objThread = new Thread(() => { m_objUi = new Control(); m_objUi.CreateControl(); objReady.Set(); Application.Run(); });
            // Windows Forms needs a single-threaded apartment. Because the thread is a background
            // thread, it does not keep the test process alive if Dispose never runs.
            objThread.SetApartmentState(ApartmentState.STA);
            objThread.IsBackground = true;
            objThread.Start();
            // Waits until m_objUi exists, because OnUi would otherwise call Invoke on null.
            objReady.WaitOne();
            // The log's length before the start, for example 2048 bytes, so only the bytes from
            // 2048 on are read as the start's log. The length is 0 when no log exists yet.
            long lLogStart = File.Exists(m_strLog) ? new FileInfo(m_strLog).Length : 0;
            // Reading Form builds and shows the window inside Answering, so every window the start
            // opens is answered OK and recorded.
            OnUi(() => m_lstStartWindows = Ui.Answering(f => DialogResult.OK, () => Form.ToString()));
            // FileShare.ReadWrite allows the read to open the log even while it is still open for
            // writing elsewhere.
            using (var objStream = new FileStream(m_strLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                objStream.Seek(lLogStart, SeekOrigin.Begin);
                m_strStartLog = new StreamReader(objStream).ReadToEnd();
            }
        }

        // The window, started again if a test closed it. Use on the UI thread.
        public MainForm Form
        {
            get
            {
                // The field is null before the first use and disposed after a test exits or closes
                // the window. In either case a new window is made.
                if (m_objForm == null || m_objForm.IsDisposed)
                {
                    m_objForm = new MainForm();
                    m_objForm.Show();
                    // DoEvents handles the messages that Show queued before the window is
                    // returned.
                    Application.DoEvents();
                }
                return m_objForm;
            }
        }

        /// <summary>
        /// Runs the action synchronously on the UI thread. An exception is caught there and
        /// rethrown here with its original stack, so a failing assertion inside reports against the
        /// test instead of breaking the message loop.
        /// </summary>
        public void OnUi(Action p_actRun)
        {
            Exception objError = null;
            m_objUi.Invoke((MethodInvoker)delegate { try { p_actRun(); } catch (Exception ex) { objError = ex; } });
            if (objError != null) ExceptionDispatchInfo.Capture(objError).Throw();
        }

        public void Dispose()
        {
            OnUi(() =>
            {
                // With m_bIsCancel set, the closing handler opens no window, so Close cannot block
                // on a question that nobody here answers.
                if (m_objForm != null && !m_objForm.IsDisposed) { Ui.Set(m_objForm, "m_bIsCancel", true); m_objForm.Close(); }
                // Ends the message loop started in the constructor, which lets the UI thread
                // finish.
                Application.ExitThread();
            });
            // This runs after the UI thread's work has finished. It restores the marker state and
            // the settings text the constructor found, and the refresh makes later reads in the
            // process see the restored values.
            File.Delete(m_strMarker);
            File.WriteAllText(m_strConfig, m_strConfigText);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }

    public class MainWindowJobsTests : IClassFixture<MainWindowFixture>
    {
        /// <summary>
        /// The working files that the main window's Exit and closing handlers deal with.
        /// MakeWorkFiles writes each one with the content "x" in the program folder.
        /// </summary>
        static readonly string[] m_arrWorkFiles = { "MaintainBulkData.lnf", "MaintainDominoData.lnf", "FilterData.lnf", "Migration.xml" };
        readonly MainWindowFixture m_objFixture;

        public MainWindowJobsTests(MainWindowFixture p_objFixture)
        {
            m_objFixture = p_objFixture;
        }

        // Clicks the handler on the UI thread, answering each window it opens; returns their texts.
        List<string> Run(string p_strHandler, Func<Form, DialogResult> p_fnAnswer)
        {
            List<string> lstSeen = null;
            m_objFixture.OnUi(() => lstSeen = Ui.Answering(p_fnAnswer, () => Ui.Click(m_objFixture.Form, p_strHandler)));
            return lstSeen;
        }

        /// <summary>
        /// Answers every window the same way: OK, unless the caller asks for another answer.
        /// </summary>
        List<string> Run(string p_strHandler, DialogResult p_enmAnswer = DialogResult.OK)
        {
            return Run(p_strHandler, f => p_enmAnswer);
        }

        /// <summary>
        /// Any window other than the path dialog, such as the success message, gets OK. The path
        /// dialog is filled in and confirmed through its own button, and None is returned for it.
        /// </summary>
        static DialogResult TypePath(Form p_objForm, string p_strPath)
        {
            if (!(p_objForm is LotusNotesPath)) return DialogResult.OK;
            Ui.Get<TextBox>(p_objForm, "txtPath").Text = p_strPath;
            Ui.Click(p_objForm, "btnOk_Click");
            return DialogResult.None;
        }

        /// <summary>
        /// Returns the full paths in the order of m_arrWorkFiles; the Closing theory's expected
        /// flags follow that order.
        /// </summary>
        static string[] MakeWorkFiles()
        {
            var arrPaths = Array.ConvertAll(m_arrWorkFiles, s => Path.Combine(Application.StartupPath, s));
            foreach (string strPath in arrPaths) File.WriteAllText(strPath, "x");
            return arrPaths;
        }

        [Fact]
        public void Start_ShowsTheDemoTitleWithoutAlertsOrLoggedErrors()
        {
            // The title is read on the UI thread, because the window belongs to that thread.
            string strTitle = null;
            m_objFixture.OnUi(() => strTitle = m_objFixture.Form.Text);
            Assert.Equal(MessageClass.strAppTitle + " - Demo Version", strTitle);
            // The silent Redemption registration and the start's prerequisite check show nothing.
            Assert.Empty(m_objFixture.m_lstStartWindows);
            Assert.DoesNotContain("ERROR", m_objFixture.m_strStartLog);
        }

        // First run, as Options > RegisterLotusCOM repeats it while IsFirstRun is true: the path typed
        // in the Lotus Notes path dialog is saved, read back at once, and registered in.
        [Fact]
        public void FirstRun_SavesTheTypedNotesPathAndRegistersThere()
        {
            // A fresh folder, so the checks below can pass only if the typed path was saved.
            string strFolder = Sample.NewFolder();
            Configuration objConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Setting IsFirstRun to true makes the handler ask for the path first. The refresh
            // makes the handler read the new value.
            objConfig.AppSettings.Settings["IsFirstRun"].Value = "true";
            objConfig.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            List<string> lstSeen = Run("registerLotusNotesComponentToolStripMenuItem_Click", f => TypePath(f, strFolder));
            // Two windows are expected: the path dialog, then the success message.
            Assert.Equal(2, lstSeen.Count);
            Assert.EndsWith("Lotus COM registered successfully.", lstSeen[1]);
            // The result is checked both in the file text and through ConfigurationManager, so the
            // save and the re-read are both covered.
            string strConfig = File.ReadAllText(m_objFixture.m_strConfig);
            Assert.Contains("<add key=\"LotusNotesPath\" value=\"" + strFolder + "\" />", strConfig);
            Assert.Contains("<add key=\"IsFirstRun\" value=\"false\" />", strConfig);
            Assert.Equal(strFolder, ConfigurationManager.AppSettings["LotusNotesPath"]);
        }

        [Fact]
        public void RegisterLotusCom_ReportsSuccess()
        {
            // Answered with OK. The single text is the title, a colon and the message.
            Assert.Equal(new[] { MessageClass.strAppTitle + ": Lotus COM registered successfully." }, Run("registerLotusNotesComponentToolStripMenuItem_Click"));
        }

        [Fact]
        public void RegisterComponent_ReportsRedemptionRegistered()
        {
            Assert.Equal(new[] { MessageClass.strAppTitle + ": Redemption API registered successfully." }, Run("registerComponentToolStripMenuItem_Click"));
        }

        // Without regsvr32 the user is told why instead of a false success.
        [Fact]
        public void RegisterComponent_WithoutRegsvr32_ShowsTheError()
        {
            string strPath = Environment.GetEnvironmentVariable("PATH");
            // Form is read first, so any new window, and the start it runs, is made before PATH is
            // broken. After that, regsvr32 cannot be found.
            m_objFixture.OnUi(() => m_objFixture.Form.ToString());
            Environment.SetEnvironmentVariable("PATH", "/nonexistent");
            try
            {
                // Exactly one window is expected, and its text must not claim success.
                Assert.DoesNotContain("successfully", Assert.Single(Run("registerComponentToolStripMenuItem_Click")));
            }
            finally { Environment.SetEnvironmentVariable("PATH", strPath); }
        }

        [Fact]
        public void PreRequisite_ReportsAllMet()
        {
            Assert.Equal(new[] { "Pre-Requisite: All prerequisites are met." }, Run("preRequisiteToolStripMenuItem1_Click"));
        }

        [Fact]
        public void AboutUs_ShowsNameVersionAndSite()
        {
            Assert.Equal("About PrinoVex Mail Migration 2010: PrinoVex Mail Migration 2010\nVersion v3.1.0.0\n\nhttp://www.prinovexgroup.com", Assert.Single(Run("aboutUsToolStripMenuItem_Click")));
        }

        [Fact]
        public void ActivateProduct_RefusesTheKeyAndStaysDemo()
        {
            // Every text box in each window gets the key. The refusal is the second window, after
            // the activation dialog.
            List<string> lstSeen = Run("activateProductToolStripMenuItem_Click", f =>
            {
                foreach (Control c in f.Controls) if (c is TextBox) c.Text = "ABCD-1234-EFGH";
                return DialogResult.OK;
            });
            Assert.Equal(2, lstSeen.Count);
            Assert.Contains("refused the key \"ABCD-1234-EFGH\"", lstSeen[1]);
            // The refused key leaves the program in demo mode and leaves the title unchanged.
            Assert.False(Gadgets.Util.IsFullVersion());
            string strTitle = null;
            m_objFixture.OnUi(() => strTitle = m_objFixture.Form.Text);
            Assert.EndsWith(" - Demo Version", strTitle);
        }

        // Mono's Help.ShowHelp starts $MONO_HELP_VIEWER (xchm, as the start script sets it) on the
        // program folder's Help.chm, which the build puts next to the program.
        [Fact]
        public void HelpContents_OpensHelpChmInTheHelpViewer()
        {
            string strChm = Path.Combine(Application.StartupPath, "Help.chm");
            // Copied into the program folder, overwriting any earlier copy.
            File.Copy(Path.Combine(Sample.Root, "src", "bin", "Help.chm"), strChm, true);
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", "xchm");
            Assert.Empty(Run("contentsToolStripMenuItem_Click"));
            System.Diagnostics.Process objViewer = null;
            // Polls up to 50 times, 100 ms apart (about 5 seconds), because the viewer runs in its
            // own process and may appear after the handler returns.
            for (int i = 0; i < 50 && objViewer == null; i++, Thread.Sleep(100))
                objViewer = System.Diagnostics.Process.GetProcessesByName("xchm").FirstOrDefault();
            Assert.NotNull(objViewer);
            // /proc/<id>/cmdline holds the arguments separated by NUL bytes, so Contains finds the
            // .chm path among them. The viewer is killed before the assertion, so a failure does
            // not leave it running.
            string strArgs = File.ReadAllText("/proc/" + objViewer.Id + "/cmdline");
            objViewer.Kill();
            Assert.Contains(strChm, strArgs);
        }

        [Fact]
        public void Support_StartsTheBrowser()
        {
            // The handler must open no window of its own. IExplore.exe is found through the
            // stubs/bin entry the fixture put on PATH.
            Assert.Empty(Run("Support_Click"));
        }

        [Fact]
        public void Home_BringsTheWelcomePageBack()
        {
            m_objFixture.OnUi(() =>
            {
                MainForm objForm = m_objFixture.Form;
                // Export replaces the body with the option step.
                Ui.Click(objForm, "toolStrpMigrationBtn_Click");
                Assert.IsType<OptionUsrControls>(objForm.pnlMainBody.Controls[0]);
                // Dashboard puts the WelCome control back as the only child, disables Home and
                // enables Export again.
                Ui.Click(objForm, "toolStrpDashboardBtn_Click");
                Assert.Same(Ui.Get<Control>(objForm, "WelCome"), Assert.Single(objForm.pnlMainBody.Controls.Cast<Control>()));
                Assert.False(Ui.Get<ToolStripButton>(objForm, "toolStrpHomeBtn").Enabled);
                Assert.True(Ui.Get<ToolStripButton>(objForm, "toolStrpMigrationBtn").Enabled);
            });
        }

        [Fact]
        public void Exit_AsksThenNoKeepsTheWindowAndYesDeletesTheWorkingFiles()
        {
            string[] arrPaths = MakeWorkFiles();
            MainForm objForm = null;
            // The same window is kept so that its disposal can be checked after the Yes answer.
            m_objFixture.OnUi(() => objForm = m_objFixture.Form);
            // With No, one question is shown and nothing is closed or deleted.
            Assert.Single(Run("Exit_Click", DialogResult.No));
            Assert.False(objForm.IsDisposed);
            Assert.All(arrPaths, p => Assert.True(File.Exists(p)));
            // With Yes, the form is disposed and every working file is deleted.
            m_objFixture.OnUi(() => Assert.Single(Ui.Answering(f => DialogResult.Yes, () => Ui.Click(objForm, "Exit_Click"))));
            Assert.True(objForm.IsDisposed);
            Assert.All(arrPaths, p => Assert.False(File.Exists(p)));
        }

        // After a completed run the .lnf files go without a question and Migration.xml (already
        // renamed by the run) is left; after a cancelled run every file stays for the resume.
        [Theory]
        [InlineData(true, false, new[] { false, false, false, true })]
        [InlineData(false, true, new[] { true, true, true, true })]
        public void Closing_AfterARun_KeepsWhatAResumeNeeds(bool p_bCompleted, bool p_bCancel, bool[] p_arrKept)
        {
            string[] arrPaths = MakeWorkFiles();
            List<string> lstSeen = null;
            m_objFixture.OnUi(() =>
            {
                MainForm objForm = m_objFixture.Form;
                // The flags are set directly, as a finished or cancelled run would leave them.
                // They are reset in finally so the shared window is ordinary for the tests that
                // follow.
                Ui.Set(objForm, "m_bIsCompleted", p_bCompleted);
                Ui.Set(objForm, "m_bIsCancel", p_bCancel);
                // The handler is called directly, not through Close, with a user-closing event.
                // Any question would be answered No, but none is expected.
                try { lstSeen = Ui.Answering(f => DialogResult.No, () => Ui.Call(objForm, "MainForm_FormClosing", objForm, new FormClosingEventArgs(CloseReason.UserClosing, false))); }
                finally { Ui.Set(objForm, "m_bIsCompleted", false); Ui.Set(objForm, "m_bIsCancel", false); }
            });
            Assert.Empty(lstSeen);
            // The expected flags follow m_arrWorkFiles. For example, a completed run gives false,
            // false, false, true: the three .lnf files are gone and Migration.xml remains.
            Assert.Equal(p_arrKept, Array.ConvertAll(arrPaths, File.Exists));
            // Cleanup, because kept files would otherwise stay in the program folder for later
            // tests.
            foreach (string strPath in arrPaths) File.Delete(strPath);
        }
    }
}

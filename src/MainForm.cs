/*
 * Hosts the main window of the mail migration tool and prepares the machine on first start. The
 * constructor checks for a marker file; when it is absent and the IsFirstRun setting is true, it
 * finds the Notes program folder (registry or a dialog), saves it in the app config, copies
 * bundled libraries there and registers a COM dll through regsvr32, then writes the marker so
 * later starts skip this. After a splash, the form is built, prerequisites are checked, and
 * MainForm_Load sets the title and registers Redemption.dll. The body panel switches between the
 * welcome control and a newly built migration page, and closing deletes working files according to
 * the public completion and cancel flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Configuration;
using System.Security.Principal;
using log4net;
using Microsoft.Win32;
using System.Threading;
using System.Collections;
using PrinoVex.UIFramework;

namespace PrinoVex.MailMigration
{
    public partial class MainForm : Form
    {
        #region Variables...
        ArrayList arrMailBoxes = new ArrayList();
        private bool m_LotusNotesPathCloseEventRaised = false;
        private bool m_bIsDemoVersion = false;
        public bool m_bIsCompleted = false;
        public bool m_bIsCancel = false;       
        public static ILog m_objLogFile = LogManager.GetLogger("MainForm class");
        public ConfigureDetails m_objConfigureDtls;
        /// <summary>
        /// Current migration page, kept so the next loadMigratePage call can dispose it after
        /// replacing it.
        /// </summary>
        private OptionUsrControls m_objMigratePage = null;

        #endregion

        /// <summary>
        /// Adds extended window styles to every window handle this form creates.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x02000000 is WS_EX_COMPOSITED, which paints the form and its children together
                // in one off-screen pass.
                cp.ExStyle |= 0x02000000;
                // 0x00080000 is WS_EX_LAYERED.
                cp.ExStyle |= 0x00080000;
                return cp;
            }
        }

        #region Constructor...
        public MainForm()
        {
            try
            {
                try
                {
                    string strFirstRun = "";
                    // The marker file's existence alone means first-run setup is done; its content
                    // is never read.
                    string strProcessPath = Application.StartupPath + "\\LNPrerequisite.txt";
                    FileInfo fileInfos = new FileInfo(strProcessPath);
                    if (!fileInfos.Exists)
                    {
                        // A missing IsFirstRun key makes ToUpper throw; the inner catch logs it
                        // and startup goes on to the splash and form.
                        strFirstRun = ConfigurationManager.AppSettings["IsFirstRun"].ToUpper();
                        // Both sides are upper-cased, so "true", "True" and "TRUE" all match.
                        if (strFirstRun.ToUpper() == "TRUE".ToUpper())
                        {
                            // Registry.GetValue returns null when the key or the PROGDIR value is
                            // absent, which sends the user to the path dialog.
                            object oLotusPath = Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Lotus\\Notes\\Installer", "PROGDIR", null);
                            if (oLotusPath == null)
                            {
                                // The handler subscribed here sets
                                // m_LotusNotesPathCloseEventRaised to false, which lets the code
                                // below continue.
                                LotusNotesPath objLotusNotesPath = new LotusNotesPath();
                                objLotusNotesPath.CloseFormEvent += new LotusNotesPath.CloseForm(obj_LotusNotesPath_CloseFormEvent);
                                objLotusNotesPath.ShowDialog();
                            }
                            else
                            {
                                string strConfigFile = Application.ExecutablePath;
                                Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                                configFile.AppSettings.Settings["LotusNotesPath"].Value = oLotusPath.ToString();
                                configFile.AppSettings.Settings["IsFirstRun"].Value = "false"; //To restrict prompting path registration window                       
                                configFile.Save(ConfigurationSaveMode.Modified);
                                // Without the refresh, the cached appSettings would still return
                                // the old LotusNotesPath when it is read a few lines below.
                                ConfigurationManager.RefreshSection("appSettings");
                            }

                            if (!m_LotusNotesPathCloseEventRaised)
                            {
                                string strLotusNotesPath = ConfigurationManager.AppSettings["LotusNotesPath"].ToString();
                                if (!string.IsNullOrEmpty(strLotusNotesPath))
                                {
                                    // Registration uses whatever path is now in config, whether it
                                    // came from the registry or from the dialog.
                                    bool bRet = RegisterLNCOM(strLotusNotesPath);
                                    if (bRet)
                                    {
                                        // This overload opens the same config file as the
                                        // ConfigurationUserLevel.None call above.
                                        Configuration configFile = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                                        configFile.AppSettings.Settings["IsFirstRun"].Value = "false"; //To restrict prompting path registration window                       
                                        configFile.Save(ConfigurationSaveMode.Modified);
                                        ConfigurationManager.RefreshSection("appSettings");
                                        Application.DoEvents();
                                    }
                                    // The marker is written even when registration failed, so the
                                    // next start skips setup; the RegisterLotusCOM menu item is
                                    // the later way to retry. Create returns an open FileStream,
                                    // so it is disposed at once to release the file.
                                    fileInfos.Create().Dispose();
                                }
                                else
                                {
                                    m_objLogFile.Error("MainForm() LotusNotesPath is empty");
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This inner catch keeps any setup failure from stopping the splash and the
                    // building of the window below.
                    m_objLogFile.Error("Lotus Notes COM dll registration::" + ex.StackTrace + ex.Message);
                }
                if (!m_LotusNotesPathCloseEventRaised)
                {
                    Splash objSplash = new Splash();
                    objSplash.Show();
                    // Holds the splash on screen for five seconds before the form is built,
                    // blocking the calling thread meanwhile.
                    System.Threading.Thread.Sleep(5000);
                    objSplash.Close();
                    // Controls exist only after this call, so every reference to designer fields
                    // must come after it.
                    InitializeComponent();
                    checkPrerequisite(true);
                    // The demo flag is read later by MainForm_Load for the title and passed into
                    // each migration page.
                    if (!Gadgets.Util.IsFullVersion())
                    {
                        m_bIsDemoVersion = true;

                    }
                    // The welcome page is shown first, so Home starts disabled and Export enabled;
                    // the toolbar handlers keep exactly one of the two disabled.
                    toolStrpHomeBtn.Enabled = false;
                    this.SizeChanged += new EventHandler(MainForm_SizeChanged);
                }
                else
                    this.Close();
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("MainForm Class -> MainForm()[Constructor] :: " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        void obj_LotusNotesPath_CloseFormEvent()
        {
            try
            {
                // Clearing the flag lets the constructor go on to register the dll and build the
                // form after the path dialog closes.
                m_LotusNotesPathCloseEventRaised = false;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Copies the bundled libraries from the install folder into the Lotus Notes program
        /// folder, overwriting older copies. Each file is copied only if present.
        /// PrinoVexInternal.dll is then registered from the Notes folder. Returns false if a copy
        /// or the registration start fails.
        /// </summary>
        private bool RegisterLNCOM(string p_strLotusNotesPath)
        {
            try
            {
                ///
                /// Copy the .dll from our installation folder to lotus notes dir.
                ///
                String strOriginalPath = (String)p_strLotusNotesPath;
                // Source folder for the copies is the folder holding the running executable.
                String strInstalledPath = Application.StartupPath;

                m_objLogFile.Info("LN Path1::");
                m_objLogFile.Info("App Path1::" + strInstalledPath);
                m_objLogFile.Info("Root Path1::" + strOriginalPath.ToString());

                if (System.IO.File.Exists(Path.Combine(strInstalledPath, "ChilkatRelDll.lib")))
                    System.IO.File.Copy(Path.Combine(strInstalledPath, "ChilkatRelDll.lib"), Path.Combine(strOriginalPath.ToString(), "ChilkatRelDll.lib"), true); ;
                m_objLogFile.Info("App Path2::" + strInstalledPath.ToString());
                m_objLogFile.Info("Root Path2::" + strOriginalPath.ToString());

                if (System.IO.File.Exists(Path.Combine(strInstalledPath, "CkBaseRelDll.lib")))
                    System.IO.File.Copy(Path.Combine(strInstalledPath, "CkBaseRelDll.lib"), Path.Combine(strOriginalPath.ToString(), "CkBaseRelDll.lib"), true); ;
                m_objLogFile.Info("App Path3::" + strInstalledPath.ToString());
                m_objLogFile.Info("Root Path3::" + strOriginalPath.ToString());

                if (System.IO.File.Exists(Path.Combine(strInstalledPath, "lcppn.dll")))
                    System.IO.File.Copy(Path.Combine(strInstalledPath, "lcppn.dll"), Path.Combine(strOriginalPath.ToString(), "lcppn.dll"), true); ;
                
                    m_objLogFile.Info("App Path4::" + strInstalledPath.ToString());
                m_objLogFile.Info("Root Path4::" + strOriginalPath.ToString());

                // A failure copying PrinoVexInternal.dll is logged but not returned. Registration
                // is still attempted with whatever copy is already in the Notes folder.
                try
                {
                    if (System.IO.File.Exists(Path.Combine(strInstalledPath.ToString(), "PrinoVexInternal.dll")))
                        System.IO.File.Copy(Path.Combine(strInstalledPath, "PrinoVexInternal.dll"), Path.Combine(strOriginalPath.ToString(), "PrinoVexInternal.dll"), true); ;
                    m_objLogFile.Info("App Path5::" + strInstalledPath.ToString());
                    m_objLogFile.Info("Root Path5::" + strOriginalPath.ToString());
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("MainForm Class -> RegisterLNCOM() :: " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                ///
                /// Registering our dll
                ///
                m_objLogFile.Info("LN Path::" + strOriginalPath.ToString());
                // The path passed is absolute, so RegisterCOMdll's Path.Combine keeps it
                // unchanged.
                bool bIsSuccess = RegisterCOMdll(Path.Combine(strOriginalPath.ToString(), "PrinoVexInternal.dll"));
                if (bIsSuccess)
                    return true;
                // False here comes only from RegisterCOMdll failing to start regsvr32.
                return false;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MainForm Class -> RegisterLNCOM() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                // Any failure, including a null path making ToString throw, is logged and reported
                // as false.
                return false; 
            }
        }

        /// <summary>
        /// Registers a COM dll silently with regsvr32 and reports whether the process could be
        /// started and waited on.
        /// </summary>
        private bool RegisterCOMdll(string dllName)
        {
            try
            {
                String strAppPath = Application.StartupPath;
                // When dllName is already rooted, Path.Combine returns it as is: Combine("C:\App",
                // "D:\Notes\x.dll") gives "D:\Notes\x.dll"; a bare name such as "x.dll" resolves
                // to "C:\App\x.dll".
                string strpath = System.IO.Path.Combine(strAppPath, dllName);

                m_objLogFile.Info("dllName" + dllName.ToString());

                // /s suppresses regsvr32's result dialog, and the quotes keep paths with spaces as
                // one argument.
                string arg = "/s \"" + strpath + "\"";
                Process Proc = new Process();
                Proc.StartInfo.FileName = "regsvr32.exe";
                Proc.StartInfo.Arguments = arg;
                Proc.StartInfo.UseShellExecute = false;
                Proc.StartInfo.CreateNoWindow = true;
                Proc.StartInfo.RedirectStandardOutput = true;
                Proc.Start();
                // Blocks the calling thread until regsvr32 exits, so registration is finished
                // before the caller continues.
                Proc.WaitForExit();
                Proc.Close();
                // True means regsvr32 ran and exited; its exit code is not read, so the result
                // does not tell whether registration itself succeeded.
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MainForm Class -> RegisterCOMdll() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return false;
            }
        }

        #endregion Constructor
        #region Private Methods…

       /// <summary>
       /// Builds a fresh migration page on each call and puts it alone into the body panel.
       /// </summary>
       private void loadMigratePage()
        {
            try
            {
             
                // The page receives this form, the demo flag and the mode string "NsfToPst"
                // unchanged.
                OptionUsrControls objUserControl = new OptionUsrControls(this,m_bIsDemoVersion,"NsfToPst");
                objUserControl.Dock = DockStyle.Fill;
                // Clear removes controls without disposing them, which keeps the welcome control
                // usable when Home re-adds it.
                pnlMainBody.Controls.Clear();                     
                // The old page is disposed only after it has been removed from the panel; if the
                // constructor above throws, the previous page is left as it was.
                if (m_objMigratePage != null)
                    m_objMigratePage.Dispose();
                m_objMigratePage = objUserControl;
      
                pnlMainBody.Controls.Add(objUserControl);
                // Publishes this form through a static field on MessageClass for code that reaches
                // the main window that way.
                MessageClass.objMailForm = this;


            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("MainForm Class -> loadMigratePage():: " +Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// CheckOnce is true from the constructor and false from the Pre-Requisite menu item; it is
        /// passed straight to Gadgets.Util.CheckPrerequisite.
        /// </summary>
        private void checkPrerequisite(bool CheckOnce)
        {
            try
            {
                // All six prerequisite flags are switched on, so every check is requested each
                // time.
                Gadgets.Requisite objRequisite = new Gadgets.Requisite();
                objRequisite.AccessToFileSystem = true;
                objRequisite.LotusNotes = true;
                objRequisite.NLSXBE = true;
                objRequisite.Outlook = true;
                objRequisite.OutlookConfigured = true;
                objRequisite.Redemption = true;
                Gadgets.Util.CheckPrerequisite(objRequisite, CheckOnce);
                Application.DoEvents();

            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("MainForm Class -> checkPrerequisite() " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        #endregion Private Methods...
        #region New Design..
        void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // Runs on every size change of the form, as subscribed in the constructor.
            SetImage(picHeader);
        }
        private void SetImage(PictureBox pb)
        {
            try
            {
            }
            catch (Exception ex)
            {
            }
            
        }
        #endregion
        #region Events

        /// <summary>
        /// Runs after the constructor, so m_bIsDemoVersion is already set here.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (m_bIsDemoVersion)
                {
                    this.Text = MessageClass.strAppTitle + " - Demo Version";
                    // Activation is offered only in the demo version; the full version disables
                    // the menu item.
                    activateProductToolStripMenuItem.Enabled = true;
                }
                else
                {
                    this.Text = MessageClass.strAppTitle + " - Full Version";
                    activateProductToolStripMenuItem.Enabled = false;
                }
                // Single ConfigureDetails instance that the Configure menu item hands to each
                // ConfigureForm it opens.
                m_objConfigureDtls = new ConfigureDetails();
                bool bIsFormLoadCall = true;
                // Passing true suppresses the success alert, so registration at start is silent
                // unless it throws.
                RegisterRedemption(bIsFormLoadCall);
                
            }
            catch (Exception Ex)
            {

                m_objLogFile.Error("MainForm Class -> MainForm_Load() :: " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }
        #endregion 
        #region Events
        private void aboutUsToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Gadgets.Util.ShowAboutUs(MessageClass.strAppName, MessageClass.strAppVersion, "http://www.prinovexgroup.com");

        }
        #endregion Events
      

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Behaviour depends on two public flags: completed closes without asking, cancel closes
        /// and leaves files in place, otherwise the user is asked first.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (m_bIsCompleted)
                {
                    // After a completed run the three .lnf working files are removed but
                    // Migration.xml is kept.
                    if (File.Exists(Path.Combine(Application.StartupPath, "MaintainBulkData.lnf")))
                    {
                        File.Delete(Path.Combine(Application.StartupPath, "MaintainBulkData.lnf"));
                    }

                    if (File.Exists(Path.Combine(Application.StartupPath, "MaintainDominoData.lnf")))
                    {
                        File.Delete(Path.Combine(Application.StartupPath, "MaintainDominoData.lnf"));
                    }

                    if (File.Exists(Path.Combine(Application.StartupPath, "FilterData.lnf")))
                    {
                        File.Delete(Path.Combine(Application.StartupPath, "FilterData.lnf"));
                    }
                   
                }
                else if (m_bIsCancel)
                {

                }
                else if (!m_bIsCompleted)
                {
                    // Answering No sets e.Cancel and returns, so the form stays open and no files
                    // are touched.
                    if (Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Are you sure, you like to close this application ?", Gadgets.Choice.YESNO, Gadgets.IconType.QUESTION) == System.Windows.Forms.DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (File.Exists(Path.Combine(Application.StartupPath, "MaintainBulkData.lnf")))
                    {
                        File.Delete(Path.Combine(Application.StartupPath, "MaintainBulkData.lnf"));
                    }

                    if (File.Exists(Path.Combine(Application.StartupPath, "MaintainDominoData.lnf")))
                    {
                        File.Delete(Path.Combine(Application.StartupPath, "MaintainDominoData.lnf"));
                    }

                    if (File.Exists(Path.Combine(Application.StartupPath, "FilterData.lnf")))
                    {
                        File.Delete(Path.Combine(Application.StartupPath, "FilterData.lnf"));
                    }
                    // Only this branch, a close the user confirmed without completion, also
                    // removes Migration.xml.
                    if (File.Exists(Path.Combine(Application.StartupPath, "Migration.xml")))
                    {
                        File.Delete(Path.Combine(Application.StartupPath, "Migration.xml"));
                    }

                }

            }
            catch (Exception Ex)
            {

                // A delete error is logged and the close proceeds, since e.Cancel is left false.
                m_objLogFile.Error("MainForm Class -> MainForm_FormClosing() :: " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }


        }

        private void connectToDominoToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void exportToPSTToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }



        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            help();
        }

        private void lotusNotesPasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Each opening receives the same ConfigureDetails instance created in
                // MainForm_Load.
                ConfigureForm objForm = new ConfigureForm(m_objConfigureDtls);
                objForm.ShowDialog();
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("MainForm Class -> lotusNotesPasswordToolStripMenuItem_Click() :: " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Its menu item is set invisible in the designer, so this runs only if that item is shown.
        /// </summary>
        private void importMSGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                MailImportForm objImportForm = new MailImportForm();
                objImportForm.ShowDialog();
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("MainForm Class -> importMSGToolStripMenuItem_Click() :: " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        private void activateProductToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Gadgets.Util.ActivateProduct("PrinoVex Mail Migration 2010");
        }

        private void registerComponentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // False makes RegisterRedemption show a success alert after regsvr32 exits.
            bool bIsFormLoadCall = false;
            RegisterRedemption(bIsFormLoadCall);
        }

        /// <summary>
        /// Registers Redemption.dll from the startup folder through a silent regsvr32 call.
        /// </summary>
        private void RegisterRedemption(bool IsFormLoadCall)
        {
            try
            {
                string strpath = System.IO.Path.Combine(Application.StartupPath, "Redemption.dll");
                string arg = "/s \"" + strpath + "\"";
                Process Proc = new Process();
                Proc.StartInfo.FileName = "regsvr32.exe";
                Proc.StartInfo.Arguments = arg;
                Proc.StartInfo.UseShellExecute = false;
                Proc.StartInfo.CreateNoWindow = true;
                Proc.StartInfo.RedirectStandardOutput = true;
                Proc.Start();
                Proc.WaitForExit();
                Proc.Close();

                // The success alert depends only on regsvr32 exiting, not on its exit code.
                if (!IsFormLoadCall)
                {
                    Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Redemption API registered successfully.", Gadgets.Choice.OK, Gadgets.IconType.INFORMATION);
                }
            }
            catch (Exception Ex)
            {
                // Errors are shown in an alert whether the call came from form load or from the
                // menu.
                Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, Ex.Message, Gadgets.Choice.OK, Gadgets.IconType.INFORMATION);
            }
        }

        /// <summary>
        /// Its menu item is set invisible in the designer.
        /// </summary>
        private void checkLogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmLog ofrmLog = new FrmLog();
                ofrmLog.ShowDialog();
        }

        private void viewReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewReportFrm ofrmReport = new ViewReportFrm();
            ofrmReport.ShowDialog();
        }

        private void preRequisiteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // False is passed here where the constructor passes true.
            checkPrerequisite(false);
        }

        private void folderMappingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FolderMapping objMapping = new FolderMapping();
                objMapping.ShowDialog();
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("MainForm Class -> folderMappingToolStripMenuItem_Click() :: " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        #region New Design
        private void toolStrpDashboardBtn_Click(object sender, EventArgs e)
        {
            toolStrpHomeBtn.Enabled = false;
            toolStrpMigrationBtn.Enabled = true;
            // Removes the migration page without disposing it; it stays in m_objMigratePage and is
            // disposed by the next loadMigratePage call.
            pnlMainBody.Controls.Clear();
            WelCome.Dock = DockStyle.Fill;
            pnlMainBody.Controls.Add(WelCome);
        }

        /// <summary>
        /// Delegate types for calls into this form, one taking the row text, one returning an int
        /// status and three with no arguments.
        /// </summary>
        public delegate void AddInitialRowDelegate(string AddInitialRow);
        public delegate void ClearDataGridView();
        public delegate void EnableOkBtn();
        public delegate void EnableForm();
        public delegate int CheckDataGridStatus();

        /// <summary>
        /// Export disables itself and enables Home, the reverse of the Home button handler.
        /// </summary>
        private void toolStrpMigrationBtn_Click(object sender, EventArgs e)
        {
            toolStrpMigrationBtn.Enabled = false;
            toolStrpHomeBtn.Enabled = true;
            loadMigratePage();
        }

        /// <summary>
        /// The welcome page's product link acts exactly like the Export button.
        /// </summary>
        private void WelCome_SendProductLinkEvent(object sender, LinkEventArgs e)
        {
            toolStrpMigrationBtn.Enabled = false;
            toolStrpHomeBtn.Enabled = true;
            loadMigratePage();
        }

        private void WelCome_SendHelpLinkEvent(object sender, LinkEventArgs e)
        {
            help();
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Help_Click(object sender, EventArgs e)
        {
            help();
        }

        private void Support_Click(object sender, EventArgs e)
        {
            // Starts IExplore.exe with the support page address as its argument.
            System.Diagnostics.Process.Start("IExplore.exe", "http://messenger.providesupport.com/messenger/example.html");
        }

        private void help()
        {
            try
            {
                // Help.chm is expected in the executable's folder; failures are logged, not shown.
                string strCHMPath = Application.StartupPath + "\\Help.chm";
                Help.ShowHelp(this, strCHMPath);
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("Main Form-> help()" + Ex.Message);
                m_objLogFile.Error("Main Form-> help()" + Ex.StackTrace);
            }
        }
        /// <summary>
        /// Reruns the first-run registration on demand without touching the marker file.
        /// </summary>
        private void registerLotusNotesComponentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string strFirstRun = "";
                strFirstRun = ConfigurationManager.AppSettings["IsFirstRun"].ToUpper();
                // While IsFirstRun is still true the path dialog is shown first, without the
                // close-event handler used at startup.
                if (strFirstRun.ToUpper() == "TRUE".ToUpper())
                {
                    LotusNotesPath objLotusNotesPath = new LotusNotesPath();
                    objLotusNotesPath.ShowDialog();
                }

                // Uses whatever path is configured now, including a value just saved by the
                // dialog.
                string strLotusNotesPath = ConfigurationManager.AppSettings["LotusNotesPath"].ToString();
                if (!string.IsNullOrEmpty(strLotusNotesPath))
                {
                    bool bRet = RegisterLNCOM(strLotusNotesPath);
                    // A false result shows nothing to the user; the reason is only in the log.
                    if (bRet)
                    {
                        Gadgets.Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Lotus COM registered successfully.", Gadgets.Choice.OK, Gadgets.IconType.INFORMATION);
                        Application.DoEvents();
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Main Form->registerLotusCOMToolStripMenuItem_Click()" + ex.Message);
                m_objLogFile.Error("Main Form->registerLotusCOMToolStripMenuItem_Click()" + ex.StackTrace);
            }
        }
        #endregion
    }
}

/*
 * Shows a fixed-size dialog that collects Active Directory and Exchange connection details and
 * validates them through CheckExchangeValidation. On success it leaves the results in public
 * fields, so the caller can read them once the dialog has closed. The Connect button runs
 * validation first and then writes the typed values to a text file in the application startup
 * folder using DataContractSerializer. Releasing a key in the server-name box reads that same file
 * back and refills the other fields when the typed name matches the stored one. Focusing a box or
 * clicking a version button only rewrites the help label at the bottom.
 */
namespace PrinoVex.MailMigration
{
    using log4net;
    using log4net.Config;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using PrinoVex.MailMigration.Properties;
    using PrinoVex.Gadgets;

    public class ExchangeDtlsForm : Form
    {
        private IContainer components;
        private GroupBox gbxExchDetails;
        private TextBox txtNameofMailStore;
        private Label lblNameofMailStore;
        private TextBox txtNameofDomain;
        private TextBox txtNameofServer;
        private Label label2;
        private Label lblServerName;
        private Button btnOk;
        private Label lblHelpInfo;
        private Panel panel1;
        private TextBox txtPwd;
        private TextBox txtUsrName;
        private Label lblPwd;
        private Label lblUsrName;
        private Panel pnlAction;
        private Button btnCancel;
        private TextBox txtSysMailboxPath;
        private Label lblSystemMailboxPath;
        private TextBox txtOUPath;
        private Label lblOUPath;
        private RadioButton rbtnExch2010;
        private RadioButton rbtnExch2007;
        private RadioButton rbtnExch2003;
        private Label lblExchangeVersion;
        private TextBox txtExchServerName;
        private Label label1;
        /// <summary>
        /// Set to true by the FormClosing handler, so it becomes true however the form is closed:
        /// Connect success, Cancel or the title bar.
        /// </summary>
        public bool m_bFormClose;
        /// <summary>
        /// Becomes true only on the NO_ERROR path, or on the MAILSTORE_NAME_NOT_FOUND path when the
        /// follow-up dialog is not cancelled; Cancel leaves it false.
        /// </summary>
        public bool m_bIsSuccessfull;
        public string m_strDomainName;
        /// <summary>
        /// Filled either from CheckExchangeValidation or from MaiboxDtlsFrm, depending on which
        /// switch case succeeded.
        /// </summary>
        public string m_strExchHomeServerName;
        public string m_strExchServerName;
        /// <summary>
        /// Holds "exch2003", "exch2007" or "exch2010" once Connect passes the empty-field check;
        /// until then it stays null.
        /// </summary>
        public string m_strExchVer;
        public string m_strHomeMDBPath;
        public string m_strHomeMTAPath;
        public string m_strMailStoreName;
        public string m_strOUPath;
        public string m_strPwd;
        /// <summary>
        /// Server name read back from the file; it becomes the only entry in the server box's
        /// autocomplete list.
        /// </summary>
        private string m_strRdDSrzStore;
        public string m_strServerName;
        public string m_strSysMailboxPath;
        public string m_strUserName;
        public static ILog m_objLogFile = LogManager.GetLogger("ExchangeDtlsForm class");
        /// <summary>
        /// Replaced with a fresh instance both when saving and when loading, so no values carry
        /// over between the two paths.
        /// </summary>
        private SerializationImport m_objrdDSrzStore;
        /// <summary>
        /// Used by both ImportSerialization and txtNameofServer_KeyUp, so both build exactly the
        /// same path under Application.StartupPath.
        /// </summary>
        private string strSrzFilename = " PrinoVexImportSerialization.txt ";

        /// <summary>
        /// The fields are reset before InitializeComponent. XmlConfigurator.Configure then loads
        /// log4net settings from the application configuration each time a form is constructed.
        /// </summary>
        public ExchangeDtlsForm()
        {
            this.components = null;
            this.m_strServerName = null;
            this.m_strDomainName = null;
            this.m_strMailStoreName = null;
            this.m_strSysMailboxPath = null;
            this.m_strExchServerName = null;
            this.m_strHomeMDBPath = null;
            this.m_strHomeMTAPath = null;
            this.m_strExchHomeServerName = null;
            this.m_bFormClose = false;
            this.m_bIsSuccessfull = false;
            this.m_strUserName = null;
            this.m_strPwd = null;
            this.m_strOUPath = null;
            this.m_strExchVer = null;
            this.InitializeComponent();
            XmlConfigurator.Configure();
        }

        /// <summary>
        /// Validates and publishes the entered details but does not save them; btnOk_Click_1 does
        /// the saving. Every outcome except success, or a completed mailbox dialog, leaves the form
        /// open so the user can correct the input.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                string str = null;
                // All eight text boxes must be non-empty; for example, a blank password with
                // everything else filled shows the alert and stops here.
                if (((((this.txtNameofDomain.Text == "") || (this.txtNameofServer.Text == "")) || ((this.txtNameofMailStore.Text == "") || (this.txtUsrName.Text == ""))) || (((this.txtPwd.Text == "") || (this.txtSysMailboxPath.Text == "")) || (this.txtOUPath.Text == ""))) || (this.txtExchServerName.Text == ""))
                {
                    Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please enter all the text fields.", Choice.OK, IconType.INFORMATION);
                }
                else
                {
                    this.m_strServerName = this.txtNameofServer.Text;
                    this.m_strDomainName = this.txtNameofDomain.Text;
                    this.m_strMailStoreName = this.txtNameofMailStore.Text;
                    this.m_strSysMailboxPath = this.txtSysMailboxPath.Text;
                    this.m_strExchServerName = this.txtExchServerName.Text;
                    this.m_strUserName = this.txtUsrName.Text;
                    this.m_strPwd = this.txtPwd.Text;
                    this.m_strOUPath = this.txtOUPath.Text;
                    // rbtnExch2003 starts checked and the buttons share one group box, so normally
                    // exactly one branch assigns the version.
                    if (this.rbtnExch2003.Checked)
                    {
                        this.m_strExchVer = "exch2003";
                    }
                    else if (this.rbtnExch2007.Checked)
                    {
                        this.m_strExchVer = "exch2007";
                    }
                    else if (this.rbtnExch2010.Checked)
                    {
                        this.m_strExchVer = "exch2010";
                    }
                    CheckExchangeValidation validation = new CheckExchangeValidation();
                    // The OU path and version are not passed to the query; they reach the caller
                    // only through the public fields.
                    str = validation.executeOnDomainQuery(this.m_strServerName, this.m_strDomainName, this.m_strMailStoreName, this.m_strUserName, this.m_strPwd, this.m_strSysMailboxPath, this.m_strExchServerName);
                    // A result that matches no case, including null, shows nothing and keeps the
                    // dialog open.
                    switch (str)
                    {
                        case "SERVER_NAME_NOT_FOUND":
                            Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Server name is invalid. \n\nError : The server is not operational.", Choice.OK, IconType.INFORMATION);
                            break;

                        case "LOG_ON_FAILURE":
                            Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "User name or password is invalid. \n\nError : Logon failure: unknown user name or bad password.", Choice.OK, IconType.INFORMATION);
                            break;

                        case "UNABLE_TO_CONNECT":
                            Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Unable to connect to the Exchange Server, please try again. \n\nError : The server is not operational.", Choice.OK, IconType.INFORMATION);
                            break;

                        case "DOMAIN_NAME_INVALID":
                            Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Invalid domain name. Please enter valid domain name. \n\nError : The server is not operational.", Choice.OK, IconType.INFORMATION);
                            break;

                        case "RESULT_COLL_FAILURE":
                            Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Please enter valid administrator name and password. \n\nError : The server is not operational.", Choice.OK, IconType.INFORMATION);
                            break;

                        // When the mail store cannot be found, MaiboxDtlsFrm is opened modally to
                        // collect the home MDB/MTA paths and server by hand. The form closes as a
                        // success only if that dialog was not cancelled; it is disposed either
                        // way.
                        case "MAILSTORE_NAME_NOT_FOUND":
                            Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "MailStore name does not exist.", Choice.OK, IconType.INFORMATION);
                            MaiboxDtlsFrm frm = new MaiboxDtlsFrm();
                            frm.ShowDialog();
                            if (!frm.m_bCancelForm)
                            {
                                this.m_strHomeMDBPath = frm.m_strHomeMDBPath;
                                this.m_strHomeMTAPath = frm.m_strHomeMTAPath;
                                this.m_strExchHomeServerName = frm.m_strMSExchHomeServerName;
                                this.m_bIsSuccessfull = true;
                                base.Close();
                            }
                            frm.Dispose();
                            break;

                        // The paths found by the domain query become the published results, and
                        // the form closes.
                        case "NO_ERROR":
                            this.m_strHomeMDBPath = validation.m_strHomeMDBPath;
                            this.m_strHomeMTAPath = validation.m_strHomeMTAPath;
                            this.m_strExchHomeServerName = validation.m_strExchHomeServerName;
                            this.m_bIsSuccessfull = true;
                            base.Close();
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and also shown, so the user can retry without the form
                // closing.
                m_objLogFile.Error("ExchangeDtlsForm class -> btnOk_Click() : " + exception.Message);
                Util.ShowAlert(MessageClass.CompanyName, MessageClass.strAppTitle, "Unable to validate the Exchange details, please try again. \n\nError : " + exception.Message, Choice.OK, IconType.INFORMATION);
            }
        }

        /// <summary>
        /// This is the Connect button's real Click handler. Saving runs after btnOk_Click returns,
        /// whatever the outcome, so the current text is written even when validation failed or
        /// fields were empty.
        /// </summary>
        private void btnOk_Click_1(object sender, EventArgs e)
        {
            this.btnOk_Click(sender, e);
            this.ImportSerialization();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing here leaves m_bIsSuccessfull at whatever it already holds, which is false
            // unless an earlier Connect succeeded.
            base.Close();
        }

        private void ExchangeDtlsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                this.m_bFormClose = true;
            }
            catch (Exception exception)
            {
                m_objLogFile.Error("ExchangeDtlsForm class ExchangeDtlsForm_FormClosing() : " + exception.Message);
            }
        }

        private void ExchangeDtlsForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Only the server, domain and mail-store boxes are cleared; the OU and
                // system-mailbox boxes keep the defaults set in InitializeComponent.
                this.Text = MessageClass.strAppTitle;
                this.txtNameofDomain.Text = "";
                this.txtNameofServer.Text = "";
                this.txtNameofMailStore.Text = "";
            }
            catch (Exception exception)
            {
                m_objLogFile.Error("ExchangeDtlsForm class ExchangeDtlsForm_Load() : " + exception.Message);
            }
        }

        /// <summary>
        /// Writes the current box values as one SerializationImport record. The password box is not
        /// copied, so the file never holds it and txtNameofServer_KeyUp never refills it.
        /// </summary>
        private void ImportSerialization()
        {
            try
            {
                // Pending window messages are processed first, so the UI repaints after a possible
                // Close and any alerts before the file is written.
                Application.DoEvents();
                this.m_objrdDSrzStore = new SerializationImport();
                this.m_objrdDSrzStore.StrSrzServerName = this.txtNameofServer.Text;
                this.m_objrdDSrzStore.StrSrzUserName = this.txtUsrName.Text;
                this.m_objrdDSrzStore.StrSrzDomainName = this.txtNameofDomain.Text;
                this.m_objrdDSrzStore.StrSrzMailStorename = this.txtNameofMailStore.Text;
                this.m_objrdDSrzStore.StrSrzSystmMailbxFldrPath = this.txtSysMailboxPath.Text;
                this.m_objrdDSrzStore.StrSrzUserOUPath = this.txtOUPath.Text;
                this.m_objrdDSrzStore.StrSrzExchServerName = this.txtExchServerName.Text;
                // StartupPath has no trailing separator, so a backslash is added before the file
                // name.
                string str = Application.StartupPath + @"\" + this.strSrzFilename;
                // The version is read from the radio buttons so it matches the current selection
                // even when a field is empty.
                this.m_objrdDSrzStore.StrSrzExchangeVersion = this.rbtnExch2007.Checked ? "exch2007" : (this.rbtnExch2010.Checked ? "exch2010" : "exch2003");
                // FileMode.Create overwrites any existing file, so the file only ever holds the
                // most recent connection details.
                FileStream serializationStream = new FileStream(str, FileMode.Create, FileAccess.Write);
                new DataContractSerializer(typeof(SerializationImport)).WriteObject(serializationStream, this.m_objrdDSrzStore);
                serializationStream.Close();
            }
            catch (Exception exception)
            {
                // Failures are only logged; the user sees no alert for a failed save.
                m_objLogFile.Error("ExchangeDtlsForm class-> ImportSerialization() : " + exception.Message);
                m_objLogFile.Error("Stack Strace ::" + exception.StackTrace);
            }
        }

        /// <summary>
        /// Disposes the designer container, if one was created, before the base form's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Connect is wired to btnOk_Click_1, not btnOk_Click. The 2003 button
        /// starts checked, and the OU and system-mailbox boxes get default texts. The server box
        /// gets both KeyUp and Enter handlers, while the Exchange server box gets neither, so
        /// focusing it leaves the help text unchanged.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ExchangeDtlsForm));
            this.gbxExchDetails = new GroupBox();
            this.rbtnExch2010 = new RadioButton();
            this.rbtnExch2007 = new RadioButton();
            this.rbtnExch2003 = new RadioButton();
            this.lblExchangeVersion = new Label();
            this.txtOUPath = new TextBox();
            this.lblOUPath = new Label();
            this.txtSysMailboxPath = new TextBox();
            this.lblSystemMailboxPath = new Label();
            this.pnlAction = new Panel();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.txtPwd = new TextBox();
            this.txtUsrName = new TextBox();
            this.lblPwd = new Label();
            this.lblUsrName = new Label();
            this.txtNameofMailStore = new TextBox();
            this.lblNameofMailStore = new Label();
            this.txtNameofDomain = new TextBox();
            this.txtNameofServer = new TextBox();
            this.label2 = new Label();
            this.lblServerName = new Label();
            this.lblHelpInfo = new Label();
            this.panel1 = new Panel();
            this.txtExchServerName = new TextBox();
            this.label1 = new Label();
            this.gbxExchDetails.SuspendLayout();
            this.pnlAction.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.gbxExchDetails.BackColor = Color.Transparent;
            this.gbxExchDetails.Controls.Add(this.txtExchServerName);
            this.gbxExchDetails.Controls.Add(this.label1);
            this.gbxExchDetails.Controls.Add(this.rbtnExch2010);
            this.gbxExchDetails.Controls.Add(this.rbtnExch2007);
            this.gbxExchDetails.Controls.Add(this.rbtnExch2003);
            this.gbxExchDetails.Controls.Add(this.lblExchangeVersion);
            this.gbxExchDetails.Controls.Add(this.txtOUPath);
            this.gbxExchDetails.Controls.Add(this.lblOUPath);
            this.gbxExchDetails.Controls.Add(this.txtSysMailboxPath);
            this.gbxExchDetails.Controls.Add(this.lblSystemMailboxPath);
            this.gbxExchDetails.Controls.Add(this.pnlAction);
            this.gbxExchDetails.Controls.Add(this.txtPwd);
            this.gbxExchDetails.Controls.Add(this.txtUsrName);
            this.gbxExchDetails.Controls.Add(this.lblPwd);
            this.gbxExchDetails.Controls.Add(this.lblUsrName);
            this.gbxExchDetails.Controls.Add(this.txtNameofMailStore);
            this.gbxExchDetails.Controls.Add(this.lblNameofMailStore);
            this.gbxExchDetails.Controls.Add(this.txtNameofDomain);
            this.gbxExchDetails.Controls.Add(this.txtNameofServer);
            this.gbxExchDetails.Controls.Add(this.label2);
            this.gbxExchDetails.Controls.Add(this.lblServerName);
            this.gbxExchDetails.Dock = DockStyle.Fill;
            this.gbxExchDetails.Location = new Point(0, 0);
            this.gbxExchDetails.Margin = new Padding(0);
            this.gbxExchDetails.Name = "gbxExchDetails";
            this.gbxExchDetails.Size = new Size(0x1f7, 0x180);
            this.gbxExchDetails.TabIndex = 8;
            this.gbxExchDetails.TabStop = false;
            this.gbxExchDetails.Text = "Exchange Server Details";
            this.rbtnExch2010.AutoSize = true;
            this.rbtnExch2010.Location = new Point(0x15c, 0x105);
            this.rbtnExch2010.Name = "rbtnExch2010";
            this.rbtnExch2010.Size = new Size(53, 0x11);
            this.rbtnExch2010.TabIndex = 40;
            this.rbtnExch2010.Text = "2010";
            this.rbtnExch2010.UseVisualStyleBackColor = true;
            this.rbtnExch2010.Click += new EventHandler(this.rbtnExch2010_Click);
            this.rbtnExch2007.AutoSize = true;
            this.rbtnExch2007.Location = new Point(0x11c, 0x105);
            this.rbtnExch2007.Name = "rbtnExch2007";
            this.rbtnExch2007.Size = new Size(53, 0x11);
            this.rbtnExch2007.TabIndex = 0x27;
            this.rbtnExch2007.Text = "2007";
            this.rbtnExch2007.UseVisualStyleBackColor = true;
            this.rbtnExch2007.Click += new EventHandler(this.rbtnExch2007_Click);
            this.rbtnExch2003.AutoSize = true;
            this.rbtnExch2003.Checked = true;
            this.rbtnExch2003.Location = new Point(0xd6, 0x105);
            this.rbtnExch2003.Name = "rbtnExch2003";
            this.rbtnExch2003.Size = new Size(53, 0x11);
            this.rbtnExch2003.TabIndex = 0x26;
            this.rbtnExch2003.TabStop = true;
            this.rbtnExch2003.Text = "2003";
            this.rbtnExch2003.UseVisualStyleBackColor = true;
            this.rbtnExch2003.Click += new EventHandler(this.rbtnExch2003_Click);
            this.lblExchangeVersion.AutoSize = true;
            this.lblExchangeVersion.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblExchangeVersion.Location = new Point(0x37, 0x106);
            this.lblExchangeVersion.Name = "lblExchangeVersion";
            this.lblExchangeVersion.Size = new Size(0x99, 13);
            this.lblExchangeVersion.TabIndex = 0x25;
            this.lblExchangeVersion.Text = "MS Exchange Version :";
            this.txtOUPath.Location = new Point(0xd5, 0xe8);
            this.txtOUPath.Name = "txtOUPath";
            this.txtOUPath.Size = new Size(0x114, 0x15);
            this.txtOUPath.TabIndex = 0x1f;
            this.txtOUPath.Text = "CN=Users";
            this.txtOUPath.Enter += new EventHandler(this.txtOUPath_Enter);
            this.lblOUPath.AutoSize = true;
            this.lblOUPath.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblOUPath.Location = new Point(0x6c, 0xeb);
            this.lblOUPath.Name = "lblOUPath";
            this.lblOUPath.Size = new Size(100, 13);
            this.lblOUPath.TabIndex = 0x20;
            this.lblOUPath.Text = "User OU Path :";
            this.txtSysMailboxPath.Location = new Point(0xd5, 0x91);
            this.txtSysMailboxPath.Name = "txtSysMailboxPath";
            this.txtSysMailboxPath.Size = new Size(0x114, 0x15);
            this.txtSysMailboxPath.TabIndex = 15;
            this.txtSysMailboxPath.Text = "CN=Microsoft Exchange System Objects";
            this.txtSysMailboxPath.Enter += new EventHandler(this.txtSysMailboxPath_Enter);
            this.lblSystemMailboxPath.AutoSize = true;
            this.lblSystemMailboxPath.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblSystemMailboxPath.Location = new Point(0x3a, 0x94);
            this.lblSystemMailboxPath.Name = "lblSystemMailboxPath";
            this.lblSystemMailboxPath.Size = new Size(150, 13);
            this.lblSystemMailboxPath.TabIndex = 30;
            this.lblSystemMailboxPath.Text = "System Mailbox Path :";
            this.pnlAction.BackgroundImage = Resources.back3;
            this.pnlAction.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlAction.Controls.Add(this.btnCancel);
            this.pnlAction.Controls.Add(this.btnOk);
            this.pnlAction.Location = new Point(0, 0x128);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new Size(500, 40);
            this.pnlAction.TabIndex = 0x1b;
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnCancel.ForeColor = Color.MidnightBlue;
            this.btnCancel.Location = new Point(0xea, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x5d, 0x1a);
            this.btnCancel.TabIndex = 0x13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnOk.BackColor = Color.White;
            this.btnOk.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnOk.ForeColor = Color.MidnightBlue;
            this.btnOk.Location = new Point(0x87, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x5d, 0x1a);
            this.btnOk.TabIndex = 0x12;
            this.btnOk.Text = "Connect";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click_1);
            this.txtPwd.Location = new Point(0xd5, 0xcb);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new Size(0x114, 0x15);
            this.txtPwd.TabIndex = 0x11;
            this.txtPwd.Enter += new EventHandler(this.txtPwd_Enter);
            this.txtUsrName.Location = new Point(0xd5, 0xad);
            this.txtUsrName.Name = "txtUsrName";
            this.txtUsrName.Size = new Size(0x114, 0x15);
            this.txtUsrName.TabIndex = 0x10;
            this.txtUsrName.Enter += new EventHandler(this.txtUsrName_Enter);
            this.lblPwd.AutoSize = true;
            this.lblPwd.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPwd.Location = new Point(0x83, 0xce);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new Size(0x4d, 13);
            this.lblPwd.TabIndex = 0x18;
            this.lblPwd.Text = "Password :";
            this.lblUsrName.AutoSize = true;
            this.lblUsrName.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblUsrName.Location = new Point(0x67, 0xb0);
            this.lblUsrName.Name = "lblUsrName";
            this.lblUsrName.Size = new Size(0x69, 13);
            this.lblUsrName.TabIndex = 0x17;
            this.lblUsrName.Text = "Administrator :";
            this.txtNameofMailStore.Location = new Point(0xd5, 0x75);
            this.txtNameofMailStore.Name = "txtNameofMailStore";
            this.txtNameofMailStore.Size = new Size(0x114, 0x15);
            this.txtNameofMailStore.TabIndex = 14;
            this.txtNameofMailStore.Enter += new EventHandler(this.txtNameofMailStore_Enter);
            this.lblNameofMailStore.AutoSize = true;
            this.lblNameofMailStore.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblNameofMailStore.Location = new Point(0x17, 120);
            this.lblNameofMailStore.Name = "lblNameofMailStore";
            this.lblNameofMailStore.Size = new Size(0xb9, 13);
            this.lblNameofMailStore.TabIndex = 13;
            this.lblNameofMailStore.Text = "Enter the mail store name :";
            this.txtNameofDomain.Location = new Point(0xd5, 0x57);
            this.txtNameofDomain.Name = "txtNameofDomain";
            this.txtNameofDomain.Size = new Size(0x114, 0x15);
            this.txtNameofDomain.TabIndex = 13;
            this.txtNameofDomain.Enter += new EventHandler(this.txtNameofDomain_Enter);
            this.txtNameofServer.Location = new Point(0xd4, 0x19);
            this.txtNameofServer.Name = "txtNameofServer";
            this.txtNameofServer.Size = new Size(0x114, 0x15);
            this.txtNameofServer.TabIndex = 12;
            this.txtNameofServer.KeyUp += new KeyEventHandler(this.txtNameofServer_KeyUp);
            this.txtNameofServer.Enter += new EventHandler(this.txtNameofServer_Enter);
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(0x29, 0x5b);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0xa7, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Enter the domain name :";
            this.lblServerName.AutoSize = true;
            this.lblServerName.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblServerName.Location = new Point(0x18, 0x1c);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new Size(0xb8, 13);
            this.lblServerName.TabIndex = 9;
            this.lblServerName.Text = "Enter the AD server name :";
            this.lblHelpInfo.ForeColor = SystemColors.ControlText;
            this.lblHelpInfo.Location = new Point(7, 10);
            this.lblHelpInfo.Name = "lblHelpInfo";
            this.lblHelpInfo.Size = new Size(0x1cd, 0x1c);
            this.lblHelpInfo.TabIndex = 9;
            this.lblHelpInfo.Text = "Please enter the details to create the  mail boxes in the paricular mailstore of a domain on the Exchange Server.";
            this.lblHelpInfo.UseCompatibleTextRendering = true;
            this.panel1.BackColor = Color.LightGray;
            this.panel1.Controls.Add(this.lblHelpInfo);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 0x150);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x1f7, 0x30);
            this.panel1.TabIndex = 10;
            this.txtExchServerName.Location = new Point(0xd4, 0x39);
            this.txtExchServerName.Name = "txtExchServerName";
            this.txtExchServerName.Size = new Size(0x114, 0x15);
            this.txtExchServerName.TabIndex = 0x2a;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(4, 60);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0xcc, 13);
            this.label1.TabIndex = 0x29;
            this.label1.Text = "Enter Exchange server name :";
            base.AutoScaleDimensions = new SizeF(7f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImage = Resources.back;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            base.ClientSize = new Size(0x1f7, 0x180);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.gbxExchDetails);
            this.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ExchangeDtlsForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Exchange details";
            base.Load += new EventHandler(this.ExchangeDtlsForm_Load);
            base.FormClosing += new FormClosingEventHandler(this.ExchangeDtlsForm_FormClosing);
            this.gbxExchDetails.ResumeLayout(false);
            this.gbxExchDetails.PerformLayout();
            this.pnlAction.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The version buttons only change the help text; the chosen version itself is read from
        /// their Checked state when Connect is pressed or the file is saved.
        /// </summary>
        private void rbtnExch2003_Click(object sender, EventArgs e)
        {
            this.lblHelpInfo.Text = "For MS Exchange Server 2003, if the mailbox for the specified users are not present will get created in the above specified Organisation Unit(OU) path.";
        }

        private void rbtnExch2007_Click(object sender, EventArgs e)
        {
            this.lblHelpInfo.Text = "For MS Exchange Server 2007, the mailbox for the specified users should be created prior to migration.";
        }

        private void rbtnExch2010_Click(object sender, EventArgs e)
        {
            this.lblHelpInfo.Text = "For MS Exchange Server 2010, the mailbox for the specified users should be created prior to migration.";
        }

        /// <summary>
        /// The Enter handlers here and below only swap the help label's text to describe the
        /// focused box.
        /// </summary>
        private void txtNameofDomain_Enter(object sender, EventArgs e)
        {
            this.lblHelpInfo.Text = "Please enter the full name of the domain \"ex: corpdomain.example\" .";
        }

        private void txtNameofMailStore_Enter(object sender, EventArgs e)
        {
            this.lblHelpInfo.Text = "Please enter the name of the mail store in which you need to create or migrate into existing user mailbox(s).";
        }

        private void txtNameofServer_Enter(object sender, EventArgs e)
        {
            this.lblHelpInfo.Text = "Please enter the name of the machine where Active Directory is installed.";
        }

        /// <summary>
        /// Runs on every key release in the server box, re-reading the whole file each time.
        /// </summary>
        private void txtNameofServer_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                string path = Application.StartupPath + @"\" + this.strSrzFilename;
                // A missing file is logged as an error on every key release; autocomplete is then
                // left as it was.
                if (File.Exists(path))
                {
                    this.txtNameofServer.AutoCompleteSource = AutoCompleteSource.CustomSource;
                    this.txtNameofServer.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    AutoCompleteStringCollection values = new AutoCompleteStringCollection();
                    this.m_objrdDSrzStore = new SerializationImport();
                    // The stream sits in a using block, so it is closed even when deserialization
                    // throws.
                    using (FileStream serializationStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        this.m_objrdDSrzStore = (SerializationImport)new DataContractSerializer(typeof(SerializationImport)).ReadObject(serializationStream);
                        this.m_strRdDSrzStore = this.m_objrdDSrzStore.StrSrzServerName;
                        // This is an exact, case-sensitive match. For example, with "SRV1" stored,
                        // typing "SRV" clears three fields, and the next key completing "SRV1"
                        // refills all six boxes and the version.
                        if (this.txtNameofServer.Text == this.m_objrdDSrzStore.StrSrzServerName)
                        {
                            this.txtNameofDomain.Text = this.m_objrdDSrzStore.StrSrzDomainName;
                            this.txtNameofMailStore.Text = this.m_objrdDSrzStore.StrSrzMailStorename;
                            this.txtUsrName.Text = this.m_objrdDSrzStore.StrSrzUserName;
                            this.txtOUPath.Text = this.m_objrdDSrzStore.StrSrzUserOUPath;
                            this.txtSysMailboxPath.Text = this.m_objrdDSrzStore.StrSrzSystmMailbxFldrPath;
                            this.txtExchServerName.Text = this.m_objrdDSrzStore.StrSrzExchServerName;
                            string strSrzExchangeVersion = this.m_objrdDSrzStore.StrSrzExchangeVersion;
                            // An unknown or null stored version falls back to 2003, matching the
                            // designer default.
                            switch (strSrzExchangeVersion)
                            {
                                case "exch2007":
                                    this.rbtnExch2007.Checked = true;
                                    break;

                                case "exch2010":
                                    this.rbtnExch2010.Checked = true;
                                    break;

                                default:
                                    this.rbtnExch2003.Checked = true;
                                    break;
                            }
                        }
                        else
                        {
                            // Only the domain, mail-store and user-name boxes are cleared on a
                            // mismatch; the OU path, system-mailbox path and Exchange server name
                            // keep their current text.
                            this.txtNameofDomain.Text = null;
                            this.txtNameofMailStore.Text = null;
                            this.txtUsrName.Text = null;
                        }
                        // A new single-entry collection replaces the previous one on every key
                        // release, so only the stored server name is ever suggested.
                        values.Add(this.m_strRdDSrzStore);
                        this.txtNameofServer.AutoCompleteCustomSource = values;
                    }
                }
                else
                {
                    m_objLogFile.Error("ExchangeDtlsForm class txtServerName_KeyDown() in file does not exists  Stmt 18: ");
                }
            }
            catch (Exception exception)
            {
                // An empty file is recognised by the exact exception message and ignored without
                // logging; any other failure is logged with its stack trace.
                if (exception.Message == "Attempting to deserialize an empty stream.")
                {
                    return;
                }
                m_objLogFile.Error("ExchangeDtlsForm class txtNameofServer_KeyUp() : " + exception.Message);
                m_objLogFile.Error("Stack Strace ::" + exception.StackTrace);
            }
        }

        private void txtOUPath_Enter(object sender, EventArgs e)
        {
            this.lblHelpInfo.Text = "Please enter the Organisational Unit (OU) path where the user's are located or need to create in the particular OU.";
        }

        private void txtPwd_Enter(object sender, EventArgs e)
        {
            this.lblHelpInfo.Text = "Please enter the valid password for the administrator to access the Active Directory.";
        }

        private void txtSysMailboxPath_Enter(object sender, EventArgs e)
        {
            this.lblHelpInfo.Text = "Please enter the Active Directory folder path where the System Mailbox for the specified mailstore is located.";
        }

        private void txtUsrName_Enter(object sender, EventArgs e)
        {
            this.lblHelpInfo.Text = "Please enter the user name having administrator rights to access the Active Directory.";
        }
    }
}

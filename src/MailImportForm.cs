/*
 * Windows Forms dialog that copies the .MSG files in one chosen folder into a chosen PST file
 * through Redemption. The two browse buttons store the folder and PST paths in fields, and Import
 * then opens the PST with loadPstFile, runs importMSGFiles and, in its finally block, logs the
 * session off and clears the session, store and folder fields. For each file, importMSGFiles picks
 * a destination folder from the file name prefix, lets readMSG pull To, Cc, Subject and Body text
 * straight out of the compound file through ole32, imports the file as a new item and reports
 * progress through updateProgress. Most methods catch their own exceptions and write them to the
 * shared log4net logger instead of showing them.
 */
using log4net;
using Redemption;
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using PrinoVex.Gadgets;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Holds the import state across one Import click: the Redemption session, the opened store and
    /// the cached destination folder live in fields from loadPstFile until the finally block in
    /// btnImport_Click clears them.
    /// </summary>
    public class MailImportForm : Form
    {
        /// <summary>
        /// Returns S_OK (0) when the named file is an OLE compound file, the container format of
        /// .MSG files; readMSG reads nothing from a file unless this holds.
        /// </summary>
        [DllImport("ole32.dll")]
        private static extern int StgIsStorageFile(
        [MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

        /// <summary>
        /// Opens the root storage of a compound file; readMSG passes no priority storage and no
        /// exclusion list, and releases the storage before importMSGFiles hands the same file to
        /// Redemption's Import.
        /// </summary>
        [DllImport("ole32.dll")]
        private static extern int StgOpenStorage(
            [MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
            IStorage pstgPriority, STGM grfMode, IntPtr snbExclude,
            uint reserved, out IStorage ppstgOpen);

        #region Initialization of Variables and Declaration

        #region declaration

        private System.Windows.Forms.Button btnBrowseFolder;

        private System.Windows.Forms.TextBox txtMsgFolderPath;

        private System.Windows.Forms.Label lblSelectMsgFolder;

        private System.Windows.Forms.Label lblDestPstPath;

        private System.Windows.Forms.TextBox txtDestPstPath;

        private System.Windows.Forms.Button btnSelectPst;

        /// <summary>
        /// Public and reused across clicks, so its SelectedPath keeps the last folder the user
        /// chose.
        /// </summary>
        public FolderBrowserDialog selectDestMsgFolder = null;

        private System.Windows.Forms.OpenFileDialog openPSTFileDialog;

        private System.Windows.Forms.Button btnImport;

        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.Label lblMsgFileCnt;

        private System.Windows.Forms.Label lblCountOfMsg;

        private System.Windows.Forms.ProgressBar prgbarMailImport;

        private System.Windows.Forms.Button btnOk;

        /// <summary>
        /// Static, so every instance writes to one logger, whose name is the string given here
        /// rather than the class name.
        /// </summary>
        public static log4net.ILog m_objLogFile = LogManager.GetLogger
                                       ("MainForm class");
        private IContainer components = null;

        #endregion

        #region Variables

        /// <summary>
        /// Set only when the browsed folder holds at least one .MSG file; importMSGFiles lists the
        /// folder again when the import starts.
        /// </summary>
        private string m_strMSGFolderPath = null;

        /// <summary>
        /// Set from the PST dialog and read by loadPstFile; it stays null until a PST has been
        /// chosen.
        /// </summary>
        private string m_strDestPstPath = null;

        /// <summary>
        /// To and Cc text read by readMSG for the current file; importMSGFiles clears both before
        /// each file, so a file without these streams does not take the previous file's values.
        /// </summary>
        private string m_strToValue = "";

        private string m_strCcValue = "";

        private string m_strBCcValue = "";

        /// <summary>
        /// Body and subject text read by readMSG; importMSGFiles uses them only when saving the
        /// imported item fails and a fresh item has to be built.
        /// </summary>
        private string m_strBodyValue = "";

        private string m_strSubjectValue = "";

        /// <summary>
        /// Number of .MSG files found when the import starts, used by updateProgress as the divisor
        /// for the percentage.
        /// </summary>
        private int m_iTotalMsgCount = 0;

        /// <summary>
        /// Session and store are opened by loadPstFile, and the folder is cached by importMSGFiles
        /// and getFolderInstance; all three are reset to null in the finally block of
        /// btnImport_Click so each import starts from a fresh session.
        /// </summary>
        private RDOSession m_objDstRdoSession = null;

        private RDOPstStore m_objDstRdoPstStr = null;

        private RDOFolder m_objDestFolder = null;

        #endregion

        #region protected override void Dispose(bool disposing)

        /// <summary>
        /// Disposes the designer container, which owns any components registered with it, before
        /// the base form releases its controls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        #region private void InitializeComponent()

        /// <summary>
        /// Builds the layout: both path boxes are read-only, so paths only arrive through the
        /// dialogs; Import and OK share one spot in the bottom panel and are swapped through
        /// visibility; the form has a fixed size, no minimize or maximize box and stays on top.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailImportForm));
            this.btnBrowseFolder = new System.Windows.Forms.Button();
            this.txtMsgFolderPath = new System.Windows.Forms.TextBox();
            this.lblSelectMsgFolder = new System.Windows.Forms.Label();
            this.lblDestPstPath = new System.Windows.Forms.Label();
            this.txtDestPstPath = new System.Windows.Forms.TextBox();
            this.btnSelectPst = new System.Windows.Forms.Button();
            this.selectDestMsgFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.openPSTFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.btnImport = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblMsgFileCnt = new System.Windows.Forms.Label();
            this.lblCountOfMsg = new System.Windows.Forms.Label();
            this.prgbarMailImport = new System.Windows.Forms.ProgressBar();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBrowseFolder
            // 
            this.btnBrowseFolder.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowseFolder.BackColor = System.Drawing.Color.White;
            this.btnBrowseFolder.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseFolder.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnBrowseFolder.Location = new System.Drawing.Point(501, 34);
            this.btnBrowseFolder.Name = "btnBrowseFolder";
            this.btnBrowseFolder.Size = new System.Drawing.Size(106, 26);
            this.btnBrowseFolder.TabIndex = 6;
            this.btnBrowseFolder.Text = "Browse";
            this.btnBrowseFolder.UseVisualStyleBackColor = false;
            this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
            // 
            // txtMsgFolderPath
            // 
            this.txtMsgFolderPath.BackColor = System.Drawing.Color.White;
            this.txtMsgFolderPath.Location = new System.Drawing.Point(14, 37);
            this.txtMsgFolderPath.Name = "txtMsgFolderPath";
            this.txtMsgFolderPath.ReadOnly = true;
            this.txtMsgFolderPath.Size = new System.Drawing.Size(478, 21);
            this.txtMsgFolderPath.TabIndex = 7;
            // 
            // lblSelectMsgFolder
            // 
            this.lblSelectMsgFolder.AutoSize = true;
            this.lblSelectMsgFolder.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectMsgFolder.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectMsgFolder.Location = new System.Drawing.Point(11, 21);
            this.lblSelectMsgFolder.Name = "lblSelectMsgFolder";
            this.lblSelectMsgFolder.Size = new System.Drawing.Size(166, 13);
            this.lblSelectMsgFolder.TabIndex = 8;
            this.lblSelectMsgFolder.Text = "Select .MSG folder Path :";
            // 
            // lblDestPstPath
            // 
            this.lblDestPstPath.AutoSize = true;
            this.lblDestPstPath.BackColor = System.Drawing.Color.Transparent;
            this.lblDestPstPath.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDestPstPath.Location = new System.Drawing.Point(12, 85);
            this.lblDestPstPath.Name = "lblDestPstPath";
            this.lblDestPstPath.Size = new System.Drawing.Size(111, 13);
            this.lblDestPstPath.TabIndex = 11;
            this.lblDestPstPath.Text = "Select PST File :";
            // 
            // txtDestPstPath
            // 
            this.txtDestPstPath.BackColor = System.Drawing.Color.White;
            this.txtDestPstPath.Location = new System.Drawing.Point(15, 101);
            this.txtDestPstPath.Name = "txtDestPstPath";
            this.txtDestPstPath.ReadOnly = true;
            this.txtDestPstPath.Size = new System.Drawing.Size(478, 21);
            this.txtDestPstPath.TabIndex = 10;
            // 
            // btnSelectPst
            //  
            this.btnSelectPst.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnSelectPst.BackColor = System.Drawing.Color.White;
            this.btnSelectPst.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectPst.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnSelectPst.Location = new System.Drawing.Point(502, 97);
            this.btnSelectPst.Name = "btnSelectPst";
            this.btnSelectPst.Size = new System.Drawing.Size(106, 26);
            this.btnSelectPst.TabIndex = 9;
            this.btnSelectPst.Text = "Select";
            this.btnSelectPst.UseVisualStyleBackColor = false;
            this.btnSelectPst.Click += new System.EventHandler(this.btnSelectPst_Click);
            // 
            // openPSTFileDialog
            // 
            this.openPSTFileDialog.FileName = "openFileDialog1";
            // 
            // btnImport
            // 
            this.btnImport.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnImport.BackColor = System.Drawing.Color.White;
            this.btnImport.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImport.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnImport.Location = new System.Drawing.Point(181, 16);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(106, 26);
            this.btnImport.TabIndex = 12;
            this.btnImport.Text = "Import >";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::PrinoVex.MailMigration.Properties.Resources.back3;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnImport);
            this.panel1.Location = new System.Drawing.Point(0, 197);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(622, 52);
            this.panel1.TabIndex = 13;
            // 
            // btnOk
            //             
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnOk.Location = new System.Drawing.Point(181, 16);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(106, 26);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(293, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(106, 26);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblMsgFileCnt
            // 
            this.lblMsgFileCnt.AutoSize = true;
            this.lblMsgFileCnt.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgFileCnt.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMsgFileCnt.Location = new System.Drawing.Point(12, 149);
            this.lblMsgFileCnt.Name = "lblMsgFileCnt";
            this.lblMsgFileCnt.Size = new System.Drawing.Size(111, 13);
            this.lblMsgFileCnt.TabIndex = 14;
            this.lblMsgFileCnt.Text = "MSG File Count :";
            // 
            // lblCountOfMsg
            // 
            this.lblCountOfMsg.AutoSize = true;
            this.lblCountOfMsg.BackColor = System.Drawing.Color.Transparent;
            this.lblCountOfMsg.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCountOfMsg.Location = new System.Drawing.Point(129, 149);
            this.lblCountOfMsg.Name = "lblCountOfMsg";
            this.lblCountOfMsg.Size = new System.Drawing.Size(14, 13);
            this.lblCountOfMsg.TabIndex = 15;
            this.lblCountOfMsg.Text = "1";
            // 
            // prgbarMailImport
            // 
            this.prgbarMailImport.Location = new System.Drawing.Point(15, 164);
            this.prgbarMailImport.Name = "prgbarMailImport";
            this.prgbarMailImport.Size = new System.Drawing.Size(592, 17);
            this.prgbarMailImport.TabIndex = 16;
            // 
            // MailImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::PrinoVex.MailMigration.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(619, 250);
            this.Controls.Add(this.prgbarMailImport);
            this.Controls.Add(this.lblCountOfMsg);
            this.Controls.Add(this.lblMsgFileCnt);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblDestPstPath);
            this.Controls.Add(this.txtDestPstPath);
            this.Controls.Add(this.btnSelectPst);
            this.Controls.Add(this.lblSelectMsgFolder);
            this.Controls.Add(this.txtMsgFolderPath);
            this.Controls.Add(this.btnBrowseFolder);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox= false;
            this.Name = "MailImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrinoVex Mail Import";
            this.TopMost = true;
            this.Load += new System.EventHandler(MailImportForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        #endregion

        #region public MailImportForm()

        /// <summary>
        /// InitializeComponent must run first because every handler touches the controls it
        /// creates; log4net is then configured from the application's configuration file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailImportForm()
        {
            InitializeComponent();

            //Configure the application logs
            log4net.Config.XmlConfigurator.Configure();
        }

        #endregion

        #region private void btnBrowseFolder_Click(object sender, EventArgs e)

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            // Only files directly inside the chosen folder are counted, since GetFiles is called
            // without a search option; "a.msg" and "b.MsG" match the extension test, "a.msg.bak"
            // does not.
            try
            {
                // If user cancel button is pressed don't process
                if (selectDestMsgFolder.ShowDialog() == DialogResult.Cancel)
                {
                    // Cancelling leaves the earlier folder path and text box untouched.
                    return;
                }

                // Gets the .MSG files (extension in any case, as Windows matches it)
                string[] arrFolderFles = Directory.GetFiles
                                        (selectDestMsgFolder.SelectedPath).Where(f => f.EndsWith(".MSG", StringComparison.OrdinalIgnoreCase)).ToArray();

                // Gets the total count of .MSG files
                int iCount = (int)(arrFolderFles.Length);

                // If the folder don't have any .MSG files
                if (iCount == 0)
                {
                    // The path fields are not changed here, so an earlier valid folder choice
                    // stays in place after this alert.
                    Util.ShowAlert(MessageClass.CompanyName,
                        MessageClass.strAppTitle, "The selected folder does not contain .MSG file(s).",
                        Choice.OK, IconType.INFORMATION);
                    return;
                }

                // Gets the selected folder path
                m_strMSGFolderPath = selectDestMsgFolder.SelectedPath.ToString();

                // Show the folder path in textbox
                txtMsgFolderPath.Text = m_strMSGFolderPath;
            }
            catch (Exception ex)
            {
                // Errors such as a folder that cannot be listed are only logged; the user sees no
                // alert.
                m_objLogFile.Error("MailImportForm Class -> " +
                   "btnBrowseFolder_Click() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return;
            }
        }

        #endregion

        #region private void importMSGFiles()

        /// <summary>
        /// Imports each .MSG file in the folder into the open PST store and expects loadPstFile to
        /// have set m_objDstRdoPstStr; btnImport_Click checks that before calling it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void importMSGFiles()
        {
            // The folder is listed again here, so files added or removed since browsing are
            // reflected in the count and the loop.
            try
            {
                // Get the list of .MSG files from the selected folder
                string[] arrMSGFiles = Directory.GetFiles(m_strMSGFolderPath).Where(f => f.EndsWith(".MSG", StringComparison.OrdinalIgnoreCase)).ToArray();

                // Total count of the .MSG files
                m_iTotalMsgCount = arrMSGFiles.Length;

                // Iterate the .MSG files and import to PST file
                for (int iMsgCount = 0; iMsgCount < arrMSGFiles.Length; iMsgCount++)
                {
                    // A failing file is logged and skipped; the loop goes on and the progress
                    // still advances for it.
                    try
                    {
                        // Gets the full file path of the .MSG file
                        string strMsgFilePath = arrMSGFiles[iMsgCount].ToString();

                        // The destination folder name is the part of the file name before the first '_'
                        string strFileName = Path.GetFileName(strMsgFilePath);
                        // Example: "Clients_0042.msg" splits into "Clients" and "0042.msg", so the
                        // folder is "Clients"; "report.msg" has no underscore, so the whole name
                        // "report.msg" becomes the folder name.
                        string[] arrNameParts = strFileName.Split(new char[] { '_' });
                        string strFolderName = arrNameParts[0];
                        string strFolderPath = "\\" + strFolderName;

                        // Find the destination folder in the PST file
                        if (m_objDestFolder == null)
                        {
                            // First file, or no folder cached yet: search the whole tree under the
                            // IPM root.
                            getFolderInstance(m_objDstRdoPstStr.IPMRootFolder, strFolderName, strFolderPath);
                        }
                        else if (m_objDestFolder.Name != strFolderName)
                        {
                            // The cache is cleared before searching because getFolderInstance only
                            // assigns the field on a match; this name check is case-sensitive,
                            // while the search ignores case, so "clients" and "Clients" prefixes
                            // lead to a new search each time they alternate.
                            m_objDestFolder = null;
                            getFolderInstance(m_objDstRdoPstStr.IPMRootFolder, strFolderName, strFolderPath);
                        }

                        // Create the destination folder if it is not found
                        if (m_objDestFolder == null)
                        {
                            // A missing folder is created directly under the IPM root and is then
                            // reused for following files with the same prefix.
                            m_objDestFolder = m_objDstRdoPstStr.IPMRootFolder.Folders.Add(strFolderName, rdoDefaultFolders.olFolderInbox);
                        }

                        // Cleared before readMSG so that values from the previous file cannot be
                        // written onto this one.
                        m_strToValue = "";
                        m_strCcValue = "";
                        m_strBCcValue = "";

                        // Read the contents of the .MSG file
                        readMSG(strMsgFilePath);

                        // Import the .MSG file into the destination folder
                        RDOItems objItems = m_objDestFolder.Items;
                        // The new item takes the destination folder's default item type, and
                        // Import then fills it from the whole .MSG file.
                        RDOMail objMail = objItems.Add(m_objDestFolder.DefaultItemType);
                        objMail.Import(arrMSGFiles[iMsgCount].ToString(), rdoSaveAsType.olMSG);
                        // To and CC are set after Import so they replace the values the import
                        // brought in, when readMSG found them (it finds none in a Unicode .MSG
                        // file, nor where ole32 is missing).
                        if (m_strToValue != "") objMail.To = m_strToValue;
                        if (m_strCcValue != "") objMail.CC = m_strCcValue;

                        // If Save throws, a second item is built by hand from the text readMSG
                        // found plus the attachments of the imported item, and that one is saved
                        // instead.
                        try
                        {
                            objMail.Save();
                        }
                        catch
                        {
                            // Build a new item from the values read from the .MSG file
                            RDOMail objNewMail = objItems.Add(m_objDestFolder.DefaultItemType);
                            objNewMail.To = m_strToValue;
                            objNewMail.CC = m_strCcValue;
                            objNewMail.Subject = m_strSubjectValue;
                            objNewMail.Body = m_strBodyValue;

                            RDOAttachments objAttachments = objNewMail.Attachments;
                            // Attachments are copied by value at positions 1, 2, 3 and so on, in
                            // the order the imported item lists them.
                            int iPosition = 0;
                            foreach (RDOAttachment objAttachment in objMail.Attachments)
                            {
                                iPosition++;
                                objAttachments.Add(objAttachment, rdoAttachmentType.olByValue, iPosition, "");
                            }
                            objNewMail.Save();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from a single file land here and do not stop the loop.
                        m_objLogFile.Error("MailImportForm Class -> " +
                                           "importMSGFiles() [ForLoop] :: " + ex.Message);
                        m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                    }
                    // Update the progress
                    updateProgress(iMsgCount + 1);
                }
            }
            catch (Exception ex)
            {
                // Errors outside the loop, such as a folder that can no longer be listed, end the
                // import; btnImport_Click still shows its success alert because this method does
                // not rethrow.
                m_objLogFile.Error("MailImportForm Class -> " +
                     "importMSGFiles() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return;
            }
        }

        #endregion

        #region private void btnSelectPst_Click(object sender, EventArgs e)

        /// <summary>
        /// Lets the user pick an existing .pst file; OpenFileDialog checks that the file exists by
        /// default, so no new PST is created through this dialog.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSelectPst_Click(object sender, EventArgs e)
        {
            try
            {
                // Filter the pst file type only
                openPSTFileDialog.Filter = "PST files .pst|*.pst";

                // If cancel button is pressed don't process
                if (openPSTFileDialog.ShowDialog(this) == DialogResult.Cancel)
                    return;

                // The read-only text box and the field are filled together, and btnImport_Click
                // validates the text box.
                txtDestPstPath.Text = openPSTFileDialog.FileName.ToString();

                m_strDestPstPath = txtDestPstPath.Text;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> " +
                    "btnSelectPst_Click() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return;
            }
        }

        #endregion

        #region private void loadPstFile()

        /// <summary>
        /// Opens the PST in a new RDOSession and leaves the store in m_objDstRdoPstStr, or leaves
        /// it null when both attempts fail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void loadPstFile()
        {
            try
            {
                /*Open the specified PST file*/
                m_objDstRdoSession = new RDOSession();
                try
                {
                    // First attempt: open the file as a store of its own through LogonPstStore,
                    // without a mail profile.
                    m_objDstRdoPstStr = m_objDstRdoSession.LogonPstStore(m_strDestPstPath, (object)1, null, null, null);
                }
                catch
                {
                    // Fallback: log on with the default profile and add the PST to that profile's
                    // stores; this session is logged on, so the finally block in btnImport_Click
                    // logs it off.
                    m_objDstRdoSession.Logon();
                    m_objDstRdoPstStr = m_objDstRdoSession.Stores.AddPSTStore(@m_strDestPstPath, 2,"");
                }
            }
            catch (Exception ex)
            {
                // After a failure the store field stays null, which btnImport_Click checks
                // straight after calling this method.
                m_objLogFile.Error("MailImportForm Class -> " +
                     "loadPstFile() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return;
            }
        }

        #endregion

        #region private void btnImport_Click(object sender, EventArgs e)

        /// <summary>
        /// Runs the whole import: validates both paths, shows the progress controls, opens the PST,
        /// imports the files and swaps Import for OK; the finally block logs off and clears the
        /// session fields on every path out of the try block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Validate the MSG folder path is selected
                if (txtMsgFolderPath.Text == "")
                {
                    Util.ShowAlert(MessageClass.CompanyName,
                       MessageClass.strAppTitle, "Please select the folder having .MSG file(s).",
                       Choice.OK, IconType.INFORMATION);
                    return;
                }

                // Validate the PST files path is selected
                if (txtDestPstPath.Text == "")
                {
                    Util.ShowAlert(MessageClass.CompanyName,
                        MessageClass.strAppTitle, "Please select the MS Outlook (.pst) file to import the .MSG file(s).",
                        Choice.OK, IconType.INFORMATION);
                    return;
                }

                // Disable the Import button
                btnImport.Enabled = false;

                // Make the controls visible if user import more than one time
                makeControlsVisible();

                // Load pst file
                loadPstFile();

                // Stop if the PST file could not be opened
                if (m_objDstRdoPstStr == null)
                {
                    Util.ShowAlert(MessageClass.CompanyName,
                        MessageClass.strAppTitle, "The selected PST file could not be opened.",
                        Choice.OK, IconType.INFORMATION);
                    // Re-enabled so the user can pick another PST and try again.
                    btnImport.Enabled = true;
                    return;
                }

                // Import the .MSG files 
                importMSGFiles();

                // Show the status of the conversion
                Util.ShowAlert(MessageClass.CompanyName,
                    MessageClass.strAppTitle, "File(s) imported successfully.",
                    Choice.OK, IconType.INFORMATION);

                // Change the buttons
                btnImport.Visible = false;
                // OK sits where Import was, so after a finished import the only ways on are OK or
                // the close box; Cancel is disabled.
                btnOk.Visible = true;
                btnCancel.Enabled = false;

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> " +
                    "btnImport_Click() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return;
            }
            finally
            {
                // Runs after success, after failure and after the early return when the PST cannot
                // be opened; the fields are cleared so a later import cannot reuse a logged-off
                // session or a stale folder.
                if (m_objDstRdoSession != null)
                {
                    if (m_objDstRdoSession.LoggedOn)
                    {
                        m_objDstRdoSession.Logoff();
                    }
                    m_objDstRdoSession = null;
                    m_objDstRdoPstStr = null;
                    m_objDestFolder = null;
                }
            }
        }

        #endregion

        #region private void btnCancel_Click(object sender, EventArgs e)

        /// <summary>
        /// Closes the form without touching any session; during an import the finally block in
        /// btnImport_Click logs the session off.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close the form
            Close();
        }

        #endregion

        #region private void readMSG(string p_strMsgPath)

        /// <summary>
        /// Reads selected property streams from a .MSG compound file into the To, Cc, Subject and
        /// Body fields; a file that is not a compound file, or cannot be opened, leaves the fields
        /// as they were.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void readMSG(string p_strMsgPath)
        {
            try
            {
                string strMsgPath = p_strMsgPath;

                /*Check the file is a storage file*/
                if (StgIsStorageFile(p_strMsgPath) == 0)
                {
                    // Stays null if StgOpenStorage fails.
                    IStorage objStorage = null;

                    /*Open the storage file*/
                    if (StgOpenStorage(strMsgPath, null, STGM.SHARE_EXCLUSIVE,
                       IntPtr.Zero, 0, out objStorage) == 0)
                    {
                        // Filled by Stat and used only to seed the one-element array that Next
                        // writes into.
                        System.Runtime.InteropServices.ComTypes.STATSTG stat;

                        /*Stat of the storage*/
                        objStorage.Stat(out stat, 0);

                        // Enumerates only the direct children of the root storage, so streams
                        // inside sub-storages such as attachments or recipients are not visited.
                        IEnumSTATSTG objEnumSTATSTG = null;

                        /*Enumerate the storage*/
                        objStorage.EnumElements(0, IntPtr.Zero, 0, out objEnumSTATSTG);

                        System.Runtime.InteropServices.ComTypes.STATSTG[] arrstat =
                            new System.Runtime.InteropServices.ComTypes.STATSTG[] { stat };

                        /*Get the next element*/
                        uint iRes;
                        // Next asks for one element and returns 0 (S_OK) when it fetched one and 1
                        // (S_FALSE) when no element is left.
                        uint hr = objEnumSTATSTG.Next(1, arrstat, out iRes);

                        // An empty root storage makes the first Next return 1, and the loop is
                        // skipped.
                        if (hr == 0)
                        {
                            stat = arrstat[0];
                            while (hr != 1)
                            {

                                // The first pass uses the element fetched before the loop, because
                                // Next fills arrstat and stat is copied from arrstat[0] before the
                                // loop and at the end of each pass.
                                string strName = stat.pwcsName;

                                /*Confirm the MSG Property Stream*/
                                bool bIsFound = false;

                                // The matched names end in 001E, the 8-bit string property type,
                                // so a Unicode .MSG file, which stores these properties with a
                                // 001F suffix, matches none of them; four of the names have a
                                // branch below that stores the text.
                                if (strName == "__substg1.0_1000001E" ||
                                    strName == "__substg1.0_0E03001E" ||
                                    strName == "__substg1.0_0E04001E" ||
                                    strName == "__substg1.0_0E1D001E" ||
                                    strName == "__substg1.0_1000001E" ||
                                    strName == "__substg1.0_1013001E")

                                {
                                    bIsFound = true;
                                }

                                if (bIsFound)
                                {
                                    // Type 1 is a storage element and type 2 a stream, as in the
                                    // STGTY values.
                                    switch (stat.type)
                                    {
                                        /*If storage*/
                                        case 1:
                                            {
                                                // The sub-storage is opened and released right away,
                                                // and nothing is read from it.
                                                IStorage objStorage_1 = null;
                                                objStorage.OpenStorage(stat.pwcsName, null, (int)STGM.READ |
                                                   (int)STGM.SHARE_EXCLUSIVE, IntPtr.Zero, 0, out objStorage_1);
                                                Marshal.ReleaseComObject(objStorage_1);
                                            }
                                            break;

                                        /*If Stream*/
                                        case 2:
                                            {
                                                System.Runtime.InteropServices.ComTypes.IStream objStream;

                                                objStorage.OpenStream(stat.pwcsName,
                                                    IntPtr.Zero, (int)STGM.READ |
                                                    (int)STGM.SHARE_EXCLUSIVE, 0, out objStream);

                                                // The buffer is sized from the stream length, a
                                                // 64-bit value cast to int, and the stream is read
                                                // in one call; IntPtr.Zero is passed because the
                                                // byte count read is not needed.
                                                byte[] arrByte = new byte[(int)stat.cbSize];

                                                /*Reading the stream*/
                                                objStream.Read(arrByte, arrByte.Length, IntPtr.Zero);

                                                //email Cc
                                                if (strName == "__substg1.0_0E03001E")
                                                {
                                                    // Decoded as ASCII, so any byte above 127 turns into
                                                    // '?'.
                                                    m_strCcValue = System.Text.Encoding.ASCII.GetString(arrByte);
                                                }
                                                //email To
                                                else if (strName == "__substg1.0_0E04001E")
                                                {
                                                    m_strToValue = System.Text.Encoding.ASCII.GetString(arrByte);
                                                }
                                                //email Subject
                                                else if (strName == "__substg1.0_0E1D001E")
                                                {
                                                    m_strSubjectValue = System.Text.Encoding.ASCII.GetString(arrByte);
                                                }
                                                //email Body
                                                else if (strName == "__substg1.0_1000001E")
                                                {
                                                    m_strBodyValue = System.Text.Encoding.ASCII.GetString(arrByte);
                                                }

                                                // Each stream is released before the next element is
                                                // fetched, since it is opened with exclusive
                                                // sharing.
                                                Marshal.ReleaseComObject(objStream);
                                            }
                                            break;
                                    } // ENd switch
                                }     // End if

                                // stat is updated only when Next fetched an element; a return of 1
                                // ends the while loop.
                                if ((hr = objEnumSTATSTG.Next(1, arrstat, out iRes)) != 1)
                                {
                                    stat = arrstat[0];
                                }

                            } // End while
                        }     // End if

                        // The enumerator and the root storage are released here, before
                        // importMSGFiles opens the same file with Redemption.
                        Marshal.ReleaseComObject(objEnumSTATSTG);

                    }        // Ende if

                    Marshal.ReleaseComObject(objStorage);
                }
            }
            catch (Exception ex)
            {
                // Any COM error while reading is logged, and the import still goes ahead with
                // whatever fields were filled before it.
                m_objLogFile.Error("MailImportForm Class -> " +
                  "readMSG() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return;
            }
        }

        #endregion

        #region public void getFolderInstance(RDOFolder p_objFolder,
        //            string f_strFolderToSearch, string f_strFolderPath)

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void getFolderInstance(RDOFolder p_objFolder,
                       string f_strFolderToSearch, string f_strFolderPath)
        {
            string strPath;

            // Depth-first search under p_objFolder for a folder whose name matches
            // f_strFolderToSearch ignoring case, storing a match in m_objDestFolder; the method
            // returns nothing, so the caller reads that field to learn whether a match was found.
            try
            {
                // Get the sub foler content
                int count = p_objFolder.Folders.Count;
                // Redemption folder collections start at index 1, so the loop runs from 1 to Count
                // inclusive.
                int folderCount = 1;
                while (folderCount <= count)
                {
                    // Cast to RDOFolder2 to reach FolderPath.
                    RDOFolder2 objFolder = (RDOFolder2)p_objFolder.Folders[folderCount];
                    strPath = objFolder.FolderPath;
                    strPath = strPath.Replace(m_objDstRdoPstStr.Name, "");

                    // If the folder is found
                    if (objFolder.Name.Equals(f_strFolderToSearch, StringComparison.OrdinalIgnoreCase))
                    {
                        m_objDestFolder = (RDOFolder)objFolder;
                        //Take the object of the final folder
                        break;
                    }
                    // If subfolders are found
                    if (objFolder.Folders.Count > 0)
                    {
                        // Recursive call to folder method
                        getFolderInstance((RDOFolder)objFolder, f_strFolderToSearch, f_strFolderPath);
                    }
                    // Sub-folders are searched before moving on to the next sibling at this level.
                    folderCount++;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> " +
                     "getFolderInstance() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return;
            }
        }

        #endregion

        #region private void updateProgress(int p_iMsgCount)

        /// <summary>
        /// Shows how many files are done and sets the bar to that share of m_iTotalMsgCount;
        /// importMSGFiles calls it only inside its loop, so the total is at least 1 and the
        /// division never divides by zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateProgress(int p_iMsgCount)
        {
            float fProgress = 0;
            int iPercentage = 0;

            try
            {
                // The import runs on the UI thread, so DoEvents lets the label and bar repaint and
                // the form process pending messages between files.
                Application.DoEvents();

                // Display the .MSG files count in label
                lblCountOfMsg.Text = p_iMsgCount.ToString();

                Application.DoEvents();

                // Calculate the progress count in percentage
                fProgress = (((float)p_iMsgCount / (float)m_iTotalMsgCount) * 100);
                // The cast truncates: 3 of 8 files gives 37.5, shown as 37; the last file gives
                // exactly 100.
                iPercentage = (int)fProgress;

                // If percentage if less than 100
                if (iPercentage <= 100)
                {
                    // The bar keeps its default range of 0 to 100, so the value must stay inside
                    // it, or the assignment throws.
                    prgbarMailImport.Value = iPercentage;
                }
                // If percentage more than 100
                else if (iPercentage > 100)
                {
                    // Caps the value at 100, the top of the bar's range.
                    prgbarMailImport.Value = 100;
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> " +
                     "updateProgress() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return;
            }
        }

        #endregion

        #region private void MailImportForm_Load(object sender, EventArgs e)

        /// <summary>
        /// Hides the count label, the counter and the progress bar until an import starts, and
        /// shows Import instead of OK, because both buttons share one position.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MailImportForm_Load(object sender, EventArgs e)
        {
            try
            {
                lblMsgFileCnt.Visible = false;
                lblCountOfMsg.Visible = false;
                prgbarMailImport.Visible = false;
                btnOk.Visible = false;
                btnImport.Visible = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> " +
                     "MailImportForm_Load() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return;
            }

        }

        #endregion

        #region private void makeControlsVisible()

        /// <summary>
        /// Shows the count label, counter and progress bar once the inputs pass validation;
        /// btnImport_Click calls it before opening the PST.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void makeControlsVisible()
        {
            try
            {
                lblMsgFileCnt.Visible = true;
                lblCountOfMsg.Visible = true;
                prgbarMailImport.Visible = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> " +
                     "makeControlsVisible() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return;
            }
        }

        #endregion

        #region private void btnOk_Click(object sender, EventArgs e)

        /// <summary>
        /// Shown only after an import has finished, and simply closes the form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Close the form
            Close();
        }

        #endregion
    }
}

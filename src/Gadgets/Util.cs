using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;

namespace PrinoVex.Gadgets
{
    public enum Choice { OK, YESNO }

    public enum IconType { INFORMATION, QUESTION, ERROR }

    /// <summary>
    /// The prerequisites CheckPrerequisite is asked to verify.
    /// </summary>
    public class Requisite
    {
        public bool AccessToFileSystem { get; set; }
        public bool LotusNotes { get; set; }
        public bool NLSXBE { get; set; }
        public bool Outlook { get; set; }
        public bool OutlookConfigured { get; set; }
        public bool Redemption { get; set; }
    }

    /// <summary>
    /// Message boxes, the prerequisite check and the licence helpers of the program.
    /// </summary>
    public static class Util
    {
        #region Variables
        public static ILog m_objLogFile = LogManager.GetLogger("Util class");
        // Written only from a grant of the licence server, which it checks again on every read.
        private const string m_strActivationFile = "Activation.lic";
        #endregion

        #region Public Methods
        /// <summary>
        /// Shows a message box without an owner, so any thread may call it.
        /// </summary>
        public static DialogResult ShowAlert(string p_strCompany, string p_strTitle, string p_strMessage, Choice p_enmChoice, IconType p_enmIcon)
        {
            return MessageBox.Show(p_strMessage, p_strTitle,
                p_enmChoice == Choice.YESNO ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
                p_enmIcon == IconType.ERROR ? MessageBoxIcon.Error : p_enmIcon == IconType.QUESTION ? MessageBoxIcon.Question : MessageBoxIcon.Information);
        }

        /// <summary>
        /// True only when the program folder holds an activation record that the licence server confirms.
        /// </summary>
        public static bool IsFullVersion()
        {
            try
            {
                string l_strPath = Path.Combine(Application.StartupPath, m_strActivationFile);
                return File.Exists(l_strPath) && LicenceServer.Confirms(File.ReadAllText(l_strPath));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Util Class -> IsFullVersion() :: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Checks each requested prerequisite and shows what is missing. With p_bCheckOnce it
        /// speaks only when something is missing.
        /// </summary>
        public static void CheckPrerequisite(Requisite p_objRequisite, bool p_bCheckOnce)
        {
            List<string> l_lstMissing = new List<string>();
            try
            {
                if (p_objRequisite.AccessToFileSystem && !HasFileSystemAccess())
                    l_lstMissing.Add("Write access to the program folder " + Application.StartupPath);
                if (p_objRequisite.LotusNotes && !IsLotusNotesFound())
                    l_lstMissing.Add("Lotus Notes (set its folder in the LotusNotesPath setting)");
                if (p_objRequisite.NLSXBE && !IsLoadable("Domino.NotesSessionClass"))
                    l_lstMissing.Add("Lotus Notes back-end classes (Domino.NotesSessionClass)");
                bool l_bMapi = IsLoadable("Redemption.RDOSessionClass");
                if (p_objRequisite.Redemption && !l_bMapi)
                    l_lstMissing.Add("Redemption (Redemption.RDOSessionClass)");
                // Outlook is reached only through Redemption's MAPI session, so its check is the same.
                if ((p_objRequisite.Outlook || p_objRequisite.OutlookConfigured) && !l_bMapi)
                    l_lstMissing.Add("Microsoft Outlook / MAPI through a Redemption session");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Util Class -> CheckPrerequisite() :: " + ex.Message);
                l_lstMissing.Add(ex.Message);
            }
            if (l_lstMissing.Count > 0)
                ShowAlert("", "Pre-Requisite", "The following prerequisites are missing:\n\n- " + string.Join("\n- ", l_lstMissing), Choice.OK, IconType.ERROR);
            else if (!p_bCheckOnce)
                ShowAlert("", "Pre-Requisite", "All prerequisites are met.", Choice.OK, IconType.INFORMATION);
        }

        public static void ShowAboutUs(string p_strName, string p_strVersion, string p_strUrl)
        {
            ShowAlert("", "About " + p_strName, p_strName + "\nVersion " + p_strVersion + "\n\n" + p_strUrl, Choice.OK, IconType.INFORMATION);
        }

        /// <summary>
        /// Asks for a product key and sends it to the licence server, then shows the server's answer.
        /// </summary>
        public static void ActivateProduct(string p_strProduct)
        {
            try
            {
                string l_strKey = AskKey(p_strProduct);
                if (string.IsNullOrEmpty(l_strKey))
                    return;
                ShowAlert("", "Activate " + p_strProduct, LicenceServer.Activate(p_strProduct, l_strKey), Choice.OK, IconType.ERROR);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Util Class -> ActivateProduct() :: " + ex.Message);
            }
        }
        #endregion

        #region Private Methods
        private static bool HasFileSystemAccess()
        {
            try
            {
                string l_strPath = Path.Combine(Application.StartupPath, Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(l_strPath, "");
                File.Delete(l_strPath);
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Util Class -> HasFileSystemAccess() :: " + ex.Message);
                return false;
            }
        }

        private static bool IsLotusNotesFound()
        {
            string l_strPath = ConfigurationManager.AppSettings["LotusNotesPath"];
            if (!string.IsNullOrEmpty(l_strPath) && Directory.Exists(l_strPath))
                return true;
            l_strPath = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Lotus\Notes\Installer", "PROGDIR", null) as string;
            return !string.IsNullOrEmpty(l_strPath) && Directory.Exists(l_strPath);
        }

        /// <summary>
        /// True when an assembly the program references defines the type.
        /// </summary>
        private static bool IsLoadable(string p_strType)
        {
            foreach (AssemblyName l_objName in Assembly.GetExecutingAssembly().GetReferencedAssemblies())
            {
                try
                {
                    if (Assembly.Load(l_objName).GetType(p_strType) != null)
                        return true;
                }
                catch { }
            }
            return false;
        }

        private static string AskKey(string p_strProduct)
        {
            using (Form l_frmKey = new Form())
            {
                TextBox l_txtKey = new TextBox { Left = 12, Top = 36, Width = 330 };
                Button l_btnOk = new Button { Text = "Activate", Left = 186, Top = 70, DialogResult = DialogResult.OK };
                Button l_btnCancel = new Button { Text = "Cancel", Left = 267, Top = 70, DialogResult = DialogResult.Cancel };
                l_frmKey.Text = "Activate " + p_strProduct;
                l_frmKey.ClientSize = new System.Drawing.Size(354, 106);
                l_frmKey.FormBorderStyle = FormBorderStyle.FixedDialog;
                l_frmKey.StartPosition = FormStartPosition.CenterScreen;
                l_frmKey.MaximizeBox = l_frmKey.MinimizeBox = false;
                l_frmKey.AcceptButton = l_btnOk;
                l_frmKey.CancelButton = l_btnCancel;
                l_frmKey.Controls.AddRange(new Control[] { new Label { Text = "Product key:", Left = 12, Top = 14, AutoSize = true }, l_txtKey, l_btnOk, l_btnCancel });
                return l_frmKey.ShowDialog() == DialogResult.OK ? l_txtKey.Text.Trim() : null;
            }
        }
        #endregion
    }
}

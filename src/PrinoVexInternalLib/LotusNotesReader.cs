using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Domino;

namespace PrinoVexInternalLib
{
    /// <summary>
    /// Reads a Notes database through the Notes classes and writes its mails, with body,
    /// attachments and inline images, as .eml files under TempFolderPath. Every call clears
    /// ErrorMsg and puts its failure there; the callers log it.
    /// </summary>
    public class LotusNotesReader
    {
        #region Variables
        private NotesSession m_objSession;
        private NotesDatabase m_objDatabase;
        private NotesView m_objView;
        private NotesDocument m_objDocument;
        private ArrayList m_arrFolders = new ArrayList();

        public string TempFolderPath, ErrorMsg = "", EmlPath = "", Subject = "", folderName = "", OtherFolderName = "", BSTRDTFrom, BSTRDTTo;
        // Notes keeps unread marks per user outside the documents, and the Notes classes used here
        // do not read them, so every mail is written as read (1).
        public int isMailRead, MailSensitivity, isEOView = 1, isEOFolder, otherFolderIndex = -1, IsDTFiltersApplied;
        #endregion

        #region Public Methods
        /// <summary>
        /// Opens the database p_strPath, on p_strServer or locally when it is null.
        /// </summary>
        public void Initialize(string p_strServer, string p_strPath, string p_strPassword)
        {
            ErrorMsg = "";
            try
            {
                m_objSession = new NotesSessionClass();
                m_objSession.Initialize(p_strPassword);
                m_objDatabase = m_objSession.GetDatabase(p_strServer ?? "", p_strPath, false);
                if (m_objDatabase == null)
                    ErrorMsg = "LotusNotesReader -> Initialize() :: cannot open the database " + p_strPath;
            }
            catch (Exception ex)
            {
                ErrorMsg = "LotusNotesReader -> Initialize() :: " + ex.Message;
            }
        }

        public void CloseDBConnection()
        {
            ErrorMsg = "";
            m_objDocument = null;
            m_objView = null;
            m_objDatabase = null;
            m_objSession = null;
        }

        /// <summary>
        /// Writes the document with this note ID as an .eml file and sets EmlPath ("" on failure).
        /// </summary>
        public void AddBodyNAttachments(int p_iNoteId)
        {
            ErrorMsg = "";
            EmlPath = "";
            try
            {
                NotesDocument l_objDoc = m_objDatabase.GetDocumentByID(p_iNoteId.ToString("X"));
                if (l_objDoc == null)
                    ErrorMsg = "LotusNotesReader -> AddBodyNAttachments() :: no document with note ID " + p_iNoteId.ToString("X");
                else
                    WriteEml(l_objDoc);
            }
            catch (Exception ex)
            {
                ErrorMsg = "LotusNotesReader -> AddBodyNAttachments() :: " + ex.Message;
            }
        }

        /// <summary>
        /// Lists the database's user folders (not the "($...)" system ones) for ReadOtherFolder.
        /// </summary>
        public void InitialiseOtherFolder()
        {
            ErrorMsg = "";
            m_arrFolders.Clear();
            otherFolderIndex = -1;
            isEOFolder = 1;
            try
            {
                foreach (NotesView l_objView in (object[])m_objDatabase.Views)
                    if (l_objView.IsFolder && !l_objView.Name.StartsWith("($"))
                        m_arrFolders.Add(l_objView.Name);
                isEOFolder = m_arrFolders.Count == 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                ErrorMsg = "LotusNotesReader -> InitialiseOtherFolder() :: " + ex.Message;
            }
        }

        /// <summary>
        /// Moves to the next user folder; isEOFolder becomes 1 with the last one.
        /// </summary>
        public void ReadOtherFolder()
        {
            ErrorMsg = "";
            OtherFolderName = ++otherFolderIndex < m_arrFolders.Count ? (string)m_arrFolders[otherFolderIndex] : "";
            isEOFolder = otherFolderIndex + 1 >= m_arrFolders.Count ? 1 : 0;
        }

        public void ReadView(string p_strView)
        {
            OpenView(p_strView, p_strView);
        }

        public void ReadOtherFolderView(string p_strView, short p_iIndex)
        {
            OpenView(p_iIndex >= 0 && p_iIndex < m_arrFolders.Count ? (string)m_arrFolders[p_iIndex] : p_strView, p_strView);
        }

        /// <summary>
        /// Writes the current document of the view as an .eml file and moves to the next one.
        /// </summary>
        public void Read()
        {
            ErrorMsg = "";
            EmlPath = "";
            NotesDocument l_objDoc = m_objDocument;
            try
            {
                MoveTo(l_objDoc == null ? null : m_objView.GetNextDocument(l_objDoc));
                if (l_objDoc != null)
                    WriteEml(l_objDoc);
            }
            catch (Exception ex)
            {
                ErrorMsg = "LotusNotesReader -> Read() :: " + ex.Message;
            }
        }
        #endregion

        #region Private Methods
        private void OpenView(string p_strView, string p_strFolderName)
        {
            ErrorMsg = "";
            folderName = p_strFolderName;
            try
            {
                m_objView = m_objDatabase.GetView(p_strView);
                MoveTo(m_objView == null ? null : m_objView.GetFirstDocument());
            }
            catch (Exception ex)
            {
                isEOView = 1;
                ErrorMsg = "LotusNotesReader -> ReadView() :: " + ex.Message;
            }
        }

        /// <summary>
        /// Makes the first document from p_objDoc on that passes the date filter the current one.
        /// </summary>
        private void MoveTo(NotesDocument p_objDoc)
        {
            m_objDocument = null;
            isEOView = 1;
            Subject = "";
            while (p_objDoc != null && !InRange(p_objDoc))
                p_objDoc = m_objView.GetNextDocument(p_objDoc);
            if (p_objDoc == null)
                return;
            m_objDocument = p_objDoc;
            isEOView = 0;
            Subject = ItemText(p_objDoc, "Subject", " ");
        }

        /// <summary>
        /// With the date filter on, a dated document must lie in [BSTRDTFrom, BSTRDTTo).
        /// </summary>
        private bool InRange(NotesDocument p_objDoc)
        {
            object l_objDate = DateOf(p_objDoc);
            return IsDTFiltersApplied != 1 || !(l_objDate is DateTime)
                || ((DateTime)l_objDate >= DateTime.ParseExact(BSTRDTFrom, "MM/dd/yyyy HH:mm:ss", null)
                && (DateTime)l_objDate < DateTime.ParseExact(BSTRDTTo, "MM/dd/yyyy HH:mm:ss", null));
        }

        private static object DateOf(NotesDocument p_objDoc)
        {
            object l_objDate = ((object[])p_objDoc.GetItemValue("DeliveredDate"))[0];
            return l_objDate is DateTime ? l_objDate : ((object[])p_objDoc.GetItemValue("PostedDate"))[0];
        }

        private static string ItemText(NotesDocument p_objDoc, string p_strItem, string p_strSeparator)
        {
            object[] l_arrValues = p_objDoc.GetItemValue(p_strItem) as object[];
            return l_arrValues == null ? "" : string.Join(p_strSeparator, Array.ConvertAll(l_arrValues, Convert.ToString));
        }

        /// <summary>
        /// Writes the document as a MIME message: headers, the body (HTML when it starts with a tag)
        /// and every $FILE attachment; attachments the HTML body refers to by "cid:" are inline.
        /// </summary>
        private void WriteEml(NotesDocument p_objDoc)
        {
            string l_strBody = ItemText(p_objDoc, "Body", "\r\n");
            bool l_bHtml = l_strBody.TrimStart().StartsWith("<");
            string l_strBoundary = "=_" + Guid.NewGuid().ToString("N");
            StringBuilder l_sbEml = new StringBuilder();
            Header(l_sbEml, "From", ItemText(p_objDoc, "From", ", "));
            Header(l_sbEml, "To", ItemText(p_objDoc, "SendTo", ", "));
            Header(l_sbEml, "Cc", ItemText(p_objDoc, "CopyTo", ", "));
            Header(l_sbEml, "Subject", Encode(ItemText(p_objDoc, "Subject", " ")));
            object l_objDate = DateOf(p_objDoc);
            if (l_objDate is DateTime)
                Header(l_sbEml, "Date", ((DateTime)l_objDate).ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + ((DateTime)l_objDate).ToString("zzz").Replace(":", ""));
            l_sbEml.Append("MIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"" + l_strBoundary + "\"\r\n");
            Part(l_sbEml, l_strBoundary, (l_bHtml ? "text/html" : "text/plain") + "; charset=utf-8", null, Encoding.UTF8.GetBytes(l_strBody));
            if (p_objDoc.HasItem("$FILE"))
            {
                foreach (object l_objName in (object[])p_objDoc.GetItemValue("$FILE"))
                {
                    string l_strName = Convert.ToString(l_objName);
                    NotesEmbeddedObject l_objFile = l_strName == "" ? null : p_objDoc.GetAttachment(l_strName);
                    if (l_objFile == null)
                        continue;
                    string l_strTemp = Path.Combine(TempFolderPath, Guid.NewGuid().ToString("N"));
                    l_objFile.ExtractFile(l_strTemp);
                    byte[] l_arrData = File.ReadAllBytes(l_strTemp);
                    File.Delete(l_strTemp);
                    string l_strExt = Path.GetExtension(l_strName).TrimStart('.').ToLower().Replace("jpg", "jpeg");
                    Match l_objCid = Regex.Match(l_strBody, "cid:(" + Regex.Escape(l_strName) + "[^\"'\\s>]*)");
                    bool l_bInline = l_bHtml && l_objCid.Success;
                    Part(l_sbEml, l_strBoundary, (",jpeg,gif,png,bmp,".Contains("," + l_strExt + ",") ? "image/" + l_strExt : "application/octet-stream") + "; name=\"" + Encode(l_strName) + "\"",
                        (l_bInline ? "inline" : "attachment") + "; filename=\"" + Encode(l_strName) + "\"" + (l_bInline ? "\r\nContent-ID: <" + l_objCid.Groups[1].Value + ">" : ""), l_arrData);
                }
            }
            l_sbEml.Append("--" + l_strBoundary + "--\r\n");
            string l_strPath = Path.Combine(TempFolderPath, Guid.NewGuid().ToString("N") + ".eml");
            File.WriteAllText(l_strPath, l_sbEml.ToString());
            EmlPath = l_strPath;
            isMailRead = 1;
            MailSensitivity = ItemText(p_objDoc, "ConfidentialString", "") == "" ? 0 : 2;
        }

        private static void Header(StringBuilder p_sbEml, string p_strName, string p_strValue)
        {
            if (p_strValue != "")
                p_sbEml.Append(p_strName + ": " + p_strValue.Replace("\r", " ").Replace("\n", " ") + "\r\n");
        }

        private static void Part(StringBuilder p_sbEml, string p_strBoundary, string p_strType, string p_strDisposition, byte[] p_arrData)
        {
            p_sbEml.Append("\r\n--" + p_strBoundary + "\r\nContent-Type: " + p_strType + "\r\nContent-Transfer-Encoding: base64\r\n"
                + (p_strDisposition == null ? "" : "Content-Disposition: " + p_strDisposition + "\r\n") + "\r\n"
                + Convert.ToBase64String(p_arrData, Base64FormattingOptions.InsertLineBreaks) + "\r\n");
        }

        /// <summary>
        /// Leaves ASCII text as it is and writes other text as a UTF-8 encoded word.
        /// </summary>
        private static string Encode(string p_strText)
        {
            return Encoding.UTF8.GetByteCount(p_strText) == p_strText.Length ? p_strText : "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(p_strText)) + "?=";
        }
        #endregion
    }

    /// <summary>
    /// The class the converters create.
    /// </summary>
    public class LotusNotesReaderClass : LotusNotesReader
    {
    }
}

// Stand-in for Lotus Notes' COM classes (namespace Domino): database and views.
// An .nsf file here is a subset of DXL:
//   <database title="Mail"><view name="Projects" folder="true"/>
//     <document noteid="8F6" form="Memo" folders="($Inbox);Projects\Sub" encrypted="false"
//               deleted="false" created="2024-05-01T10:00:00">
//       <item name="Subject"><text>Hi</text></item> ... </document></database>
// Views: a view or folder holds, in file order, the documents that name it in `folders` (";"
// between names, "\" between a folder and its subfolder). Views lists the <view>s, every name in
// `folders` (with its parent folders) and the standard views of a mail file, which always exist
// and also hold documents by form:
//   ($Inbox) ($Sent) ($Drafts) ($Trash) ($JunkMail)  only what names them
//   ($Contacts) Person · Groups Group · ($Meetings), Calendar Appointment, Notice · ($ToDo) Task
//   ($All) every document
// Any other name, e.g. ($People) or ($Journal), exists only when a document or a <view> names it,
// so the converters fall back to ($Contacts) and ($All). IsFolder: the <view>'s folder attribute,
// false for the standard views, true for names that only `folders` gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Domino
{
    public class NotesDatabase
    {
        #region Variables
        private static readonly Dictionary<string, string> s_objStandardViews = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "($Inbox)", "" }, { "($Sent)", "" }, { "($Drafts)", "" }, { "($Trash)", "" }, { "($JunkMail)", "" },
            { "($Contacts)", ";Person;" }, { "Groups", ";Group;" }, { "($Meetings)", ";Appointment;Notice;" },
            { "Calendar", ";Appointment;Notice;" }, { "($ToDo)", ";Task;" }, { "($All)", "*" }
        };
        internal XDocument m_objXml;
        internal string m_strFile;
        #endregion

        internal NotesDatabase(string p_strFile, string p_strServer, string p_strPath)
        {
            m_strFile = p_strFile;
            m_objXml = XDocument.Load(p_strFile, LoadOptions.PreserveWhitespace);
            FilePath = string.IsNullOrEmpty(p_strServer) ? Path.GetFullPath(p_strFile) : p_strPath;
            FileName = Path.GetFileName(p_strFile);
            Title = (string)m_objXml.Root.Attribute("title") ?? Path.GetFileNameWithoutExtension(p_strFile);
        }

        #region Properties
        public string FilePath { get; private set; }
        public string FileName { get; private set; }
        public string Title { get; private set; }

        /// <summary>
        /// object[] of NotesView.
        /// </summary>
        public object Views
        {
            get { return ViewNames().Select(l_strName => (object)new NotesView(this, l_strName)).ToArray(); }
        }
        #endregion

        #region Public Methods
        public NotesView GetView(string p_strName)
        {
            string l_strName = ViewNames().FirstOrDefault(l_strView => string.Equals(l_strView, p_strName, StringComparison.OrdinalIgnoreCase));
            return l_strName == null ? null : new NotesView(this, l_strName);
        }

        public NotesDocument GetDocumentByID(string p_strNoteID)
        {
            int l_iID = Convert.ToInt32(p_strNoteID, 16);
            XElement l_objDoc = m_objXml.Root.Elements("document").FirstOrDefault(l_objXml => Convert.ToInt32((string)l_objXml.Attribute("noteid"), 16) == l_iID);
            return l_objDoc == null ? null : new NotesDocument(this, l_objDoc);
        }
        #endregion

        #region Internal Methods
        internal void Write()
        {
            lock (this)
                m_objXml.Save(m_strFile, SaveOptions.DisableFormatting);
        }

        internal bool IsFolder(string p_strView)
        {
            XElement l_objView = DeclaredViews().FirstOrDefault(l_objXml => string.Equals((string)l_objXml.Attribute("name"), p_strView, StringComparison.OrdinalIgnoreCase));
            if (l_objView != null && l_objView.Attribute("folder") != null)
                return (bool)l_objView.Attribute("folder");
            return !s_objStandardViews.ContainsKey(p_strView);
        }

        /// <summary>
        /// The documents of a view, in file order.
        /// </summary>
        internal List<XElement> ViewDocuments(string p_strView)
        {
            string l_strForms;
            s_objStandardViews.TryGetValue(p_strView, out l_strForms);
            return m_objXml.Root.Elements("document").Where(l_objDoc => l_strForms == "*"
                || Folders(l_objDoc).Contains(p_strView, StringComparer.OrdinalIgnoreCase)
                || (l_strForms ?? "").Contains(";" + NotesDocument.FormOf(l_objDoc) + ";")).ToList();
        }
        #endregion

        #region Private Methods
        private IEnumerable<XElement> DeclaredViews()
        {
            return m_objXml.Root.Elements("view");
        }

        private static IEnumerable<string> Folders(XElement p_objDoc)
        {
            return ((string)p_objDoc.Attribute("folders") ?? "").Split(';').Select(l_strName => l_strName.Trim()).Where(l_strName => l_strName != "");
        }

        private List<string> ViewNames()
        {
            List<string> l_objNames = new List<string>();
            IEnumerable<string> l_objFolders = m_objXml.Root.Elements("document").SelectMany(Folders);
            foreach (string l_strName in DeclaredViews().Select(l_objView => (string)l_objView.Attribute("name")).Concat(l_objFolders).Concat(s_objStandardViews.Keys))
            {
                // A subfolder "A\B" needs its parent folder "A" listed first.
                for (int l_iEnd = l_strName.IndexOf('\\'); l_iEnd > 0; l_iEnd = l_strName.IndexOf('\\', l_iEnd + 1))
                    AddName(l_objNames, l_strName.Substring(0, l_iEnd));
                AddName(l_objNames, l_strName);
            }
            return l_objNames;
        }

        private static void AddName(List<string> p_objNames, string p_strName)
        {
            if (!p_objNames.Contains(p_strName, StringComparer.OrdinalIgnoreCase))
                p_objNames.Add(p_strName);
        }
        #endregion
    }

    public class NotesView
    {
        private NotesDatabase m_objDatabase;
        private List<XElement> m_objDocuments;

        internal NotesView(NotesDatabase p_objDatabase, string p_strName)
        {
            m_objDatabase = p_objDatabase;
            Name = p_strName;
            IsFolder = p_objDatabase.IsFolder(p_strName);
            m_objDocuments = p_objDatabase.ViewDocuments(p_strName);
        }

        public string Name { get; private set; }
        public bool IsFolder { get; private set; }

        public NotesViewEntryCollection AllEntries
        {
            get { return new NotesViewEntryCollection(m_objDocuments.Count); }
        }

        public NotesDocument GetFirstDocument()
        {
            return DocumentAt(0);
        }

        public NotesDocument GetNextDocument(NotesDocument p_objDocument)
        {
            return DocumentAt(m_objDocuments.IndexOf(p_objDocument.m_objXml) + 1);
        }

        private NotesDocument DocumentAt(int p_iIndex)
        {
            return p_iIndex < m_objDocuments.Count ? new NotesDocument(m_objDatabase, m_objDocuments[p_iIndex]) : null;
        }
    }

    public class NotesViewEntryCollection
    {
        internal NotesViewEntryCollection(int p_iCount)
        {
            Count = p_iCount;
        }

        public int Count { get; private set; }
    }
}

// Stand-in for Lotus Notes' COM classes (namespace Domino): the session, a server's database
// directory and the DXL exporter. A database is an .nsf file written as a subset of DXL (XML),
// see NotesDatabase.cs for the format and the view rules.
//  - GetDatabase("", path) opens a local file (Windows backslashes are accepted); GetDatabase(S, path)
//    opens $DOMINO_DATA/S/path. A missing file gives null.
//  - Initialize accepts any password.
using System;
using System.IO;

namespace Domino
{
    public class NotesSession
    {
        #region Public Methods
        public void Initialize(string p_strPassword)
        {
        }

        public NotesDatabase GetDatabase(string p_strServer, string p_strPath, bool p_bCreateOnFail)
        {
            string l_strFile = FullPath(p_strServer, p_strPath);
            return File.Exists(l_strFile) ? new NotesDatabase(l_strFile, p_strServer, p_strPath) : null;
        }

        public NotesDbDirectory GetDbDirectory(string p_strServer)
        {
            return new NotesDbDirectory(p_strServer);
        }

        public NotesDXLExporter CreateDXLExporter()
        {
            return new NotesDXLExporter();
        }
        #endregion

        /// <summary>
        /// The file of a database: a local path, or a path under the server's folder $DOMINO_DATA/S.
        /// </summary>
        internal static string FullPath(string p_strServer, string p_strPath)
        {
            string l_strPath = (p_strPath ?? "").Replace('\\', Path.DirectorySeparatorChar);
            if (string.IsNullOrEmpty(p_strServer))
                return l_strPath;
            return Path.Combine(Environment.GetEnvironmentVariable("DOMINO_DATA") ?? "", p_strServer, l_strPath);
        }
    }

    public class NotesSessionClass : NotesSession
    {
    }

    public enum DB_TYPES
    {
        DATABASE = 1247
    }

    /// <summary>
    /// The .nsf files of a server's folder (and its subfolders), in name order. A database's
    /// FilePath is its path inside the server folder, as GetDatabase(server, path) takes it.
    /// </summary>
    public class NotesDbDirectory
    {
        private string m_strServer;
        private string[] m_arrFiles;
        private int m_iNext;

        internal NotesDbDirectory(string p_strServer)
        {
            m_strServer = p_strServer;
            string l_strRoot = NotesSession.FullPath(p_strServer, "");
            m_arrFiles = Directory.Exists(l_strRoot) ? Directory.GetFiles(l_strRoot, "*.nsf", SearchOption.AllDirectories) : new string[0];
            Array.Sort(m_arrFiles, StringComparer.OrdinalIgnoreCase);
        }

        public NotesDatabase GetFirstDatabase(DB_TYPES p_eType)
        {
            m_iNext = 0;
            return GetNextDatabase();
        }

        public NotesDatabase GetNextDatabase()
        {
            if (m_iNext >= m_arrFiles.Length)
                return null;
            string l_strFile = m_arrFiles[m_iNext++];
            string l_strRoot = NotesSession.FullPath(m_strServer, "");
            return new NotesDatabase(l_strFile, m_strServer, l_strFile.Substring(l_strRoot.Length).TrimStart(Path.DirectorySeparatorChar));
        }
    }

    /// <summary>
    /// Export gives the document's own XML, which is already DXL.
    /// </summary>
    public class NotesDXLExporter
    {
        public bool ConvertNotesbitmapsToGIF { get; set; }
        public bool OutputDOCTYPE { get; set; }

        public string Export(NotesDocument p_objDocument)
        {
            return p_objDocument.m_objXml.ToString();
        }
    }

    /// <summary>
    /// Declared by ReadDXLClass and never used.
    /// </summary>
    public class NotesStream
    {
    }
}

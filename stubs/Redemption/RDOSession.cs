// Stand-in for Redemption (Outlook Redemption Data Objects), the COM library through which the program writes
// Outlook PST files and Exchange mailboxes over MAPI. A store here is an XML file, written whenever an item is
// saved or a folder added: <store name="Mail" format="2"><folder name="Top of Personal Folders" itemtype="0">
// <folder name="Inbox" itemtype="0" default="6"><item class="IPM.Note"><prop name="Subject">Hi</prop>
// <recipient type="1" address="a@b.example">A</recipient><attachment><prop name="FileName">a.txt</prop>
// <data>BASE64</data></attachment></item></folder></folder></store>.
// The Exchange mailbox of user U is the file $EXCHANGE_DATA/U.pst (default: folder ExchangeData beside the program).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace Redemption
{
    #region Enums (Redemption's values, spelled as the program writes them)

    public enum rdoDefaultFolders { olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, rdoFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10, olFolderJournal = 11, olFolderNotes = 12, olFolderTasks = 13, olFolderDrafts = 16, olFolderJunk = 23 }
    public enum rdoStoreType { olStoreUnicode = 2, olStoreANSI = 3 }
    public enum rdoSaveAsType { olRFC822 = 1024, olMSG = 3 }
    public enum rdoAttachmentType { olByValue = 1 }
    public enum rdoTaskStatus { olTaskNotStarted = 0, olTaskInProgress = 1, olTaskComplete = 2 }
    public enum rdoBusyStatus { olFree = 0, olBusy = 2 }
    public enum rdoRecurrenceType { olRecursDaily = 0, olRecursWeekly = 1, rdoRecurrenceWeekly = 1, olRecursMonthly = 2, rdoRecurrenceMonthly = 2, rdoRecurrenceMonthNth = 3, rdoRecurrenceYearly = 5 }
    public enum rdoDayOfWeekMask { rdoSunday = 1, rdoMonday = 2, rdoTuesday = 4, rdoWednesday = 8, rdoThursday = 16, rdoFriday = 32, rdoSaturday = 64 }

    #endregion

    #region internal class PstFile

    /// <summary>One open store file, shared by every session that opens the same path.</summary>
    internal class PstFile
    {
        private static readonly Dictionary<string, PstFile> s_dctOpen = new Dictionary<string, PstFile>(StringComparer.OrdinalIgnoreCase);
        internal XDocument m_objDoc;
        private string m_strPath;
        private int m_iRefs;

        internal static PstFile Open(string p_strPath, string p_strName, string p_strRootName, object p_objFormat)
        {
            p_strPath = Path.GetFullPath(p_strPath);
            lock (s_dctOpen)
            {
                PstFile objFile;
                if (!s_dctOpen.TryGetValue(p_strPath, out objFile))
                {
                    objFile = new PstFile { m_strPath = p_strPath };
                    objFile.m_objDoc = File.Exists(p_strPath) ? XDocument.Load(p_strPath, LoadOptions.PreserveWhitespace) : new XDocument(new XElement("store",
                        new XAttribute("name", p_strName), new XAttribute("format", p_objFormat ?? 1),
                        new XElement("folder", new XAttribute("name", p_strRootName), new XAttribute("itemtype", 0))));
                    // Whitespace is kept in values only, so that the file is indented again when written
                    objFile.m_objDoc.Root.DescendantNodes().OfType<XText>().Where(t => t.Parent.HasElements && string.IsNullOrWhiteSpace(t.Value)).ToList().ForEach(t => t.Remove());
                    objFile.Write();
                    s_dctOpen[p_strPath] = objFile;
                }
                objFile.m_iRefs++;
                return objFile;
            }
        }

        internal void Write()
        {
            lock (this)
                using (XmlWriter objWriter = XmlWriter.Create(m_strPath, new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize }))
                    m_objDoc.Save(objWriter);
        }

        internal void Close()
        {
            lock (s_dctOpen)
                if (--m_iRefs == 0)
                    s_dctOpen.Remove(m_strPath);
            Write();
        }

        internal static COMException NotFound(string p_strWhat)
        {
            return new COMException("Could not find " + p_strWhat, unchecked((int)0x8004010F));
        }
    }

    #endregion

    #region Session

    public class RDOSession
    {
        internal List<RDOStore> m_lstStores = new List<RDOStore>();

        public bool LoggedOn { get; private set; }

        public RDOStores Stores { get { return new RDOStores(this); } }

        public RDOPstStore LogonPstStore(string p_strPath, object p_objFormat = null, object p_objDisplayName = null, object p_objPassword = null, object p_objEncryption = null)
        {
            // The password and encryption arguments are ignored: the file is opened or created the
            // same way whatever they hold.
            RDOPstStore objStore = Stores.AddPSTStore(p_strPath, p_objFormat, p_objDisplayName);
            LoggedOn = true;
            return objStore;
        }

        /// <summary>Logs on to the default profile, which holds no store until one is added or opened.</summary>
        public void Logon(object p_objProfileName = null, object p_objPassword = null, object p_objShowDialog = null, object p_objNewSession = null, object p_objParentWindowHandle = null, object p_objNoMailbox = null)
        {
            LoggedOn = true;
        }

        public void LogonExchangeMailbox(string p_strUserName, string p_strServerName)
        {
            // The server name is ignored: the mailbox is the local file of that user, and it is
            // created if it does not exist yet.
            m_lstStores.Add(openMailbox(p_strUserName));
            LoggedOn = true;
        }

        public RDOStore GetSharedMailbox(object p_objName)
        {
            RDOStore objStore = openMailbox(p_objName.ToString());
            m_lstStores.Add(objStore);
            return objStore;
        }

        /// <summary>Path form "\\Store name\Folder\Subfolder".</summary>
        public RDOFolder GetFolderFromPath(string p_strPath)
        {
            string[] arrParts = p_strPath.Substring(2).Split('\\');
            RDOStore objStore = m_lstStores.FirstOrDefault(s => s.Name.Equals(arrParts[0], StringComparison.OrdinalIgnoreCase));
            if (objStore == null)
                throw PstFile.NotFound("store \"" + arrParts[0] + "\"");
            RDOFolder objFolder = objStore.IPMRootFolder;
            foreach (string strName in arrParts.Skip(1))
                objFolder = objFolder.Folders.Cast<RDOFolder>().FirstOrDefault(f => f.Name.Equals(strName, StringComparison.OrdinalIgnoreCase)) ?? throw PstFile.NotFound("folder " + p_strPath);
            return objFolder;
        }

        public void Logoff()
        {
            foreach (RDOStore objStore in m_lstStores)
                objStore.m_objFile.Close();
            m_lstStores.Clear();
            LoggedOn = false;
        }

        /// <summary>The mailbox of a user given by name or by legacyExchangeDN (".../cn=Recipients/cn=user").</summary>
        private static RDOStore openMailbox(string p_strUser)
        {
            string strUser = Regex.Match(p_strUser, @"(?i)(?:.*cn=)?([^/]*)$").Groups[1].Value;
            string strDir = Environment.GetEnvironmentVariable("EXCHANGE_DATA");
            if (string.IsNullOrEmpty(strDir))
                strDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExchangeData");
            Directory.CreateDirectory(strDir);
            RDOStore objStore = new RDOStore(PstFile.Open(Path.Combine(strDir, strUser + ".pst"), "Mailbox - " + strUser, "Top of Information Store", null));
            objStore.ValidateIPMTree();
            return objStore;
        }
    }

    public class RDOSessionClass : RDOSession
    {
    }

    public class RDOStores : IEnumerable
    {
        private RDOSession m_objSession;

        internal RDOStores(RDOSession p_objSession) { m_objSession = p_objSession; }

        public RDOPstStore AddPSTStore(string p_strPath, object p_objFormat = null, object p_objDisplayName = null)
        {
            string strName = p_objDisplayName as string;
            RDOPstStore objStore = new RDOPstStore(PstFile.Open(p_strPath, string.IsNullOrEmpty(strName) ? Path.GetFileNameWithoutExtension(p_strPath) : strName, "Top of Personal Folders", p_objFormat));
            m_objSession.m_lstStores.Add(objStore);
            return objStore;
        }

        public IEnumerator GetEnumerator() { return m_objSession.m_lstStores.GetEnumerator(); }
    }

    #endregion

    #region Stores

    public class RDOStore
    {
        // Outlook's default folders: name and rdoDefaultFolders value
        private static readonly object[] s_arrDefaults = { "Inbox", 6, "Sent Items", 5, "Drafts", 16, "Deleted Items", 3, "Junk E-mail", 23,
            "Calendar", 9, "Contacts", 10, "Tasks", 13, "Journal", 11, "Notes", 12, "Outbox", 4 };
        internal PstFile m_objFile;

        internal RDOStore(PstFile p_objFile) { m_objFile = p_objFile; }

        public string Name { get { return (string)m_objFile.m_objDoc.Root.Attribute("name"); } }

        public RDOFolder IPMRootFolder { get { return new RDOFolder2(this, m_objFile.m_objDoc.Root.Element("folder")); } }

        public RDOFolder GetDefaultFolder(rdoDefaultFolders p_enFolderType)
        {
            XElement objElem = m_objFile.m_objDoc.Root.Descendants("folder").FirstOrDefault(e => (int?)e.Attribute("default") == (int)p_enFolderType);
            return objElem == null ? null : new RDOFolder2(this, objElem);
        }

        public void Save() { m_objFile.Write(); }

        /// <summary>Creates the default folders that are missing (a top-level folder of that name becomes the default one).</summary>
        public void ValidateIPMTree()
        {
            lock (m_objFile)
            {
                for (int i = 0; i < s_arrDefaults.Length; i += 2)
                {
                    if (GetDefaultFolder((rdoDefaultFolders)s_arrDefaults[i + 1]) != null)
                        continue;
                    RDOFolder objFolder = IPMRootFolder.Folders.Cast<RDOFolder>().FirstOrDefault(f => f.Name.Equals((string)s_arrDefaults[i], StringComparison.OrdinalIgnoreCase))
                        ?? IPMRootFolder.Folders.Add((string)s_arrDefaults[i], s_arrDefaults[i + 1]);
                    objFolder.m_objElem.SetAttributeValue("default", s_arrDefaults[i + 1]);
                }
                m_objFile.Write();
            }
        }
    }

    public class RDOPstStore : RDOStore
    {
        internal RDOPstStore(PstFile p_objFile) : base(p_objFile) { }
    }

    #endregion

    #region Folders

    public class RDOFolder
    {
        internal RDOStore m_objStore;
        internal XElement m_objElem;

        internal RDOFolder(RDOStore p_objStore, XElement p_objElem) { m_objStore = p_objStore; m_objElem = p_objElem; }

        public string Name { get { return (string)m_objElem.Attribute("name"); } }

        /// <summary>0 mail, 1 appointment, 2 contact, 3 task, 4 journal, 5 note.</summary>
        public int DefaultItemType { get { return (int)m_objElem.Attribute("itemtype"); } }

        public RDOFolders Folders { get { return new RDOFolders(this); } }

        public RDOItems Items { get { return new RDOItems(this); } }
    }

    public class RDOFolder2 : RDOFolder
    {
        internal RDOFolder2(RDOStore p_objStore, XElement p_objElem) : base(p_objStore, p_objElem) { }

        /// <summary>"\\Store name\Folder\Subfolder"; the root of the IPM tree is "\\Store name".</summary>
        public string FolderPath
        {
            get { return "\\\\" + m_objStore.Name + string.Concat(m_objElem.AncestorsAndSelf("folder").Reverse().Skip(1).Select(e => "\\" + (string)e.Attribute("name"))); }
        }
    }

    public class RDOFolders : IEnumerable
    {
        private RDOFolder m_objParent;

        internal RDOFolders(RDOFolder p_objParent) { m_objParent = p_objParent; }

        public int Count { get { return m_objParent.m_objElem.Elements("folder").Count(); } }

        /// <summary>1-based.</summary>
        public RDOFolder this[int p_iIndex] { get { return new RDOFolder2(m_objParent.m_objStore, m_objParent.m_objElem.Elements("folder").ElementAt(p_iIndex - 1)); } }

        /// <summary>p_objFolderType is an rdoDefaultFolders value; it sets the folder's item type.</summary>
        public RDOFolder Add(string p_strName, object p_objFolderType)
        {
            XElement objElem = new XElement("folder", new XAttribute("name", p_strName),
                new XAttribute("itemtype", Array.IndexOf(new[] { 9, 10, 13, 11, 12 }, Convert.ToInt32(p_objFolderType)) + 1));
            lock (m_objParent.m_objStore.m_objFile)
            {
                if (m_objParent.m_objElem.Elements("folder").Any(e => p_strName.Equals((string)e.Attribute("name"), StringComparison.OrdinalIgnoreCase)))
                    throw new COMException("A folder named \"" + p_strName + "\" already exists", unchecked((int)0x80040604));
                m_objParent.m_objElem.Add(objElem);
                m_objParent.m_objStore.m_objFile.Write();
            }
            return new RDOFolder2(m_objParent.m_objStore, objElem);
        }

        public IEnumerator GetEnumerator()
        {
            return m_objParent.m_objElem.Elements("folder").Select(e => new RDOFolder2(m_objParent.m_objStore, e)).GetEnumerator();
        }
    }

    #endregion

    #region Items

    public class RDOItems
    {
        private static readonly string[] s_arrClasses = { "IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.Task", "IPM.Activity", "IPM.StickyNote", "IPM.Post", "IPM.DistList" };
        private RDOFolder m_objFolder;

        internal RDOItems(RDOFolder p_objFolder) { m_objFolder = p_objFolder; }

        public int Count { get { return m_objFolder.m_objElem.Elements("item").Count(); } }

        /// <summary>p_objType: an item type (int, as DefaultItemType) or a message class such as "IPM.DistList".
        /// The item joins the folder on Save.</summary>
        public RDOMail Add(object p_objType = null)
        {
            string strClass = p_objType as string ?? s_arrClasses[Convert.ToInt32(p_objType ?? m_objFolder.DefaultItemType)];
            return RDOMail.Wrap(m_objFolder, new XElement("item", new XAttribute("class", strClass)));
        }

        /// <summary>Filters of the form "[Prop] = 'value' and [Prop] = 'value'"; dates compare as dates,
        /// text ignoring case. Returns the first match or null.</summary>
        public RDOMail Find(string p_strFilter)
        {
            // Only "[Prop] = 'value'" parts are read. Any other operator or an "or" is skipped, so
            // it does not restrict the match, and a filter with no such part gives the folder's
            // first item. Redemption's Find evaluates the whole restriction.
            Match[] arrConds = Regex.Matches(p_strFilter, @"\[(\w+)\]\s*=\s*'((?:[^']|'')*)'").Cast<Match>().ToArray();
            lock (m_objFolder.m_objStore.m_objFile)
                return m_objFolder.m_objElem.Elements("item").Select(e => RDOMail.Wrap(m_objFolder, e))
                    .FirstOrDefault(m => arrConds.All(c => m.matches(c.Groups[1].Value, c.Groups[2].Value.Replace("''", "'"))));
        }
    }

    #endregion
}

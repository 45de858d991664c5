// Stand-in for Lotus Notes' COM classes (namespace Domino): documents, items, rich text and
// attachments, read from the <document> elements of an .nsf file (see NotesDatabase.cs).
// Item values: <text>s (string), <number>s (double), <datetime>s (DateTime, "2024-05-01T10:00:00"),
// one <richtext> (its text, one line per <par>; <doclink server= database= view= document=
// description=>hotspot</doclink> elements are its links) or <file name="a.txt">BASE64</file>s
// (the file names; the attachments). Item names are case-insensitive; a missing item gives { "" },
// a missing Form item the document's form attribute.
// RemoveItem changes the document and Save writes the whole file back. A document marked
// encrypted="true" that is saved without a $Seal item is written as encrypted="false".
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Domino
{
    public class NotesDocument
    {
        private NotesDatabase m_objDatabase;
        internal XElement m_objXml;

        internal NotesDocument(NotesDatabase p_objDatabase, XElement p_objXml)
        {
            m_objDatabase = p_objDatabase;
            m_objXml = p_objXml;
        }

        #region Properties
        public string NoteID
        {
            get { return (string)m_objXml.Attribute("noteid"); }
        }

        public bool IsEncrypted
        {
            get { return (bool?)m_objXml.Attribute("encrypted") ?? false; }
        }

        public bool IsDeleted
        {
            get { return (bool?)m_objXml.Attribute("deleted") ?? false; }
        }

        /// <summary>
        /// The created attribute, else the time the file was last written.
        /// </summary>
        public DateTime Created
        {
            get { return m_objXml.Attribute("created") == null ? File.GetLastWriteTime(m_objDatabase.m_strFile) : ParseDate(m_objXml.Attribute("created").Value); }
        }

        /// <summary>
        /// Bytes of the document's XML.
        /// </summary>
        public int Size
        {
            get { return Encoding.UTF8.GetByteCount(m_objXml.ToString(SaveOptions.DisableFormatting)); }
        }

        /// <summary>
        /// object[] of NotesItem (NotesRichTextItem for rich text), in file order.
        /// </summary>
        public object Items
        {
            get { return m_objXml.Elements("item").Select(l_objItem => (object)NotesItem.Create(l_objItem)).ToArray(); }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// object[] of string, double or DateTime.
        /// </summary>
        public object GetItemValue(string p_strName)
        {
            XElement l_objItem = FindItem(p_strName);
            if (l_objItem != null)
                return NotesItem.ValuesOf(l_objItem);
            if (string.Equals(p_strName, "Form", StringComparison.OrdinalIgnoreCase))
                return new object[] { (string)m_objXml.Attribute("form") ?? "" };
            return new object[] { "" };
        }

        public bool HasItem(string p_strName)
        {
            return FindItem(p_strName) != null;
        }

        public NotesItem GetFirstItem(string p_strName)
        {
            XElement l_objItem = FindItem(p_strName);
            return l_objItem == null ? null : NotesItem.Create(l_objItem);
        }

        public NotesEmbeddedObject GetAttachment(string p_strFileName)
        {
            XElement l_objFile = m_objXml.Elements("item").Elements("file").FirstOrDefault(l_objXml => (string)l_objXml.Attribute("name") == p_strFileName);
            return l_objFile == null ? null : new NotesEmbeddedObject(l_objFile);
        }

        public void RemoveItem(string p_strName)
        {
            m_objXml.Elements("item").Where(l_objItem => IsNamed(l_objItem, p_strName)).Remove();
        }

        public bool Save(bool p_bForce, bool p_bMakeResponse, bool p_bMarkRead)
        {
            if (IsEncrypted && !HasItem("$Seal"))
                m_objXml.SetAttributeValue("encrypted", "false");
            m_objDatabase.Write();
            return true;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// The first value of the Form item, else the form attribute.
        /// </summary>
        internal static string FormOf(XElement p_objDoc)
        {
            XElement l_objItem = p_objDoc.Elements("item").FirstOrDefault(l_objXml => IsNamed(l_objXml, "Form"));
            return l_objItem == null ? (string)p_objDoc.Attribute("form") ?? "" : Convert.ToString(NotesItem.ValuesOf(l_objItem)[0]);
        }

        internal static DateTime ParseDate(string p_strValue)
        {
            return DateTime.Parse(p_strValue, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Private Methods
        private XElement FindItem(string p_strName)
        {
            return m_objXml.Elements("item").FirstOrDefault(l_objItem => IsNamed(l_objItem, p_strName));
        }

        private static bool IsNamed(XElement p_objItem, string p_strName)
        {
            return string.Equals((string)p_objItem.Attribute("name"), p_strName, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }

    public class NotesItem
    {
        internal XElement m_objXml;

        internal static NotesItem Create(XElement p_objItem)
        {
            return p_objItem.Element("richtext") != null ? new NotesRichTextItem { m_objXml = p_objItem } : new NotesItem { m_objXml = p_objItem };
        }

        public string Name
        {
            get { return (string)m_objXml.Attribute("name"); }
        }

        /// <summary>
        /// object[], as GetItemValue.
        /// </summary>
        public object Values
        {
            get { return ValuesOf(m_objXml); }
        }

        internal static object[] ValuesOf(XElement p_objItem)
        {
            object[] l_arrValues = p_objItem.Elements().Select(l_objValue =>
            {
                switch (l_objValue.Name.LocalName)
                {
                    case "number": return double.Parse(l_objValue.Value, CultureInfo.InvariantCulture);
                    case "datetime": return NotesDocument.ParseDate(l_objValue.Value);
                    case "file": return (string)l_objValue.Attribute("name");
                    case "richtext":
                        return l_objValue.Elements("par").Any() ? string.Join(Environment.NewLine, l_objValue.Elements("par").Select(l_objPar => l_objPar.Value)) : l_objValue.Value;
                    default: return (object)l_objValue.Value;
                }
            }).ToArray();
            return l_arrValues.Length == 0 ? new object[] { "" } : l_arrValues;
        }
    }

    public class NotesRichTextItem : NotesItem
    {
        public NotesRichTextNavigator CreateNavigator()
        {
            return new NotesRichTextNavigator(m_objXml.Descendants("doclink").ToArray());
        }
    }

    public enum RT_ELEM
    {
        RTELEM_TYPE_DOCLINK = 5
    }

    /// <summary>
    /// Walks the doclinks of a rich text item (the only element type the code asks for).
    /// </summary>
    public class NotesRichTextNavigator
    {
        private XElement[] m_arrLinks;
        private int m_iPosition;

        internal NotesRichTextNavigator(XElement[] p_arrLinks)
        {
            m_arrLinks = p_arrLinks;
        }

        public bool FindFirstElement(RT_ELEM p_eType)
        {
            m_iPosition = 0;
            return m_arrLinks.Length > 0;
        }

        public object GetFirstElement(RT_ELEM p_eType)
        {
            m_iPosition = 0;
            return Current();
        }

        public object GetNextElement(RT_ELEM p_eType, int p_iOccurrence = 1)
        {
            m_iPosition += p_iOccurrence;
            return Current();
        }

        private object Current()
        {
            return m_iPosition < m_arrLinks.Length ? new NotesRichTextDoclink(m_arrLinks[m_iPosition]) : null;
        }
    }

    public class NotesRichTextDoclink
    {
        private XElement m_objXml;

        internal NotesRichTextDoclink(XElement p_objXml)
        {
            m_objXml = p_objXml;
        }

        public string ServerHint { get { return Attribute("server"); } }
        public string DBReplicaID { get { return Attribute("database"); } }
        public string ViewUNID { get { return Attribute("view"); } }
        public string DocUNID { get { return Attribute("document"); } }
        public string DisplayComment { get { return Attribute("description"); } }
        public string HotSpotText { get { return m_objXml.Value; } }

        private string Attribute(string p_strName)
        {
            return (string)m_objXml.Attribute(p_strName) ?? "";
        }
    }

    /// <summary>
    /// A file attachment: a <file name="..">BASE64</file> value of a $FILE item.
    /// </summary>
    public class NotesEmbeddedObject
    {
        private XElement m_objXml;

        internal NotesEmbeddedObject(XElement p_objXml)
        {
            m_objXml = p_objXml;
        }

        public string Name
        {
            get { return (string)m_objXml.Attribute("name"); }
        }

        public void ExtractFile(string p_strPath)
        {
            File.WriteAllBytes(p_strPath, Convert.FromBase64String(m_objXml.Value));
        }
    }
}

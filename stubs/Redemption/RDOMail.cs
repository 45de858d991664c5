// Stand-in for Redemption's items (mail, appointment with recurrence, task, contact, distribution list, journal),
// recipients and attachments. Each item is an <item> element of its store's XML file (see RDOSession.cs), each
// property the program sets a <prop name="..."> child. Import reads .eml and .msg files with MsgReader, SaveAs writes
// .msg files with MsgKit.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MsgKit;
using MsgReader.Outlook;

namespace Redemption
{
    #region public class RDOObject

    /// <summary>An element of the store file whose properties are its &lt;prop&gt; children.</summary>
    public class RDOObject
    {
        internal XElement m_objElem;

        private XElement prop(string p_strName)
        {
            return m_objElem.Elements("prop").FirstOrDefault(e => (string)e.Attribute("name") == p_strName);
        }

        internal T G<T>([CallerMemberName] string p_strName = null)
        {
            XElement objProp = prop(p_strName);
            if (objProp == null)
                return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
            return (T)(typeof(T).IsEnum ? Enum.Parse(typeof(T), objProp.Value) : Convert.ChangeType(objProp.Value, typeof(T), CultureInfo.InvariantCulture));
        }

        internal void P(object p_objValue, [CallerMemberName] string p_strName = null)
        {
            XElement objProp = prop(p_strName);
            if (p_objValue == null)
            {
                // null leaves the property unset
                objProp?.Remove();
                return;
            }
            if (objProp == null)
                m_objElem.Add(objProp = new XElement("prop", new XAttribute("name", p_strName)));
            // Characters XML cannot hold are dropped
            objProp.Value = Regex.Replace(p_objValue is DateTime ? ((DateTime)p_objValue).ToString("s") : Convert.ToString(p_objValue, CultureInfo.InvariantCulture),
                "[\x00-\x08\x0B\x0C\x0E-\x1F\uFFFE\uFFFF]", "");
        }

        /// <summary>A MAPI tag (int) is kept as "0x3712001F", a named property under its name.</summary>
        internal static string fieldName(object p_objTag)
        {
            return p_objTag is string ? (string)p_objTag : "0x" + Convert.ToInt64(p_objTag).ToString("X8");
        }
    }

    #endregion

    #region public class RDOMail

    public class RDOMail : RDOObject
    {
        internal RDOFolder m_objFolder;

        internal static RDOMail Wrap(RDOFolder p_objFolder, XElement p_objElem)
        {
            string strClass = (string)p_objElem.Attribute("class");
            RDOMail objMail = strClass.StartsWith("IPM.Appointment") ? new RDOAppointmentItem() : strClass.StartsWith("IPM.Contact") ? new RDOContactItem()
                : strClass.StartsWith("IPM.DistList") ? new RDODistListItem() : strClass.StartsWith("IPM.Task") ? new RDOTaskItem()
                : strClass.StartsWith("IPM.Activity") ? (RDOMail)new RDOJournalItem() : new RDOMail();
            objMail.m_objFolder = p_objFolder;
            objMail.m_objElem = p_objElem;
            return objMail;
        }

        #region Properties

        public string Subject { get { return G<string>(); } set { P(value); } }
        public string Body { get { return G<string>(); } set { P(value); } }
        public string HTMLBody { get { return G<string>(); } set { P(value); } }
        public string Categories { get { return G<string>(); } set { P(value); } }
        public string SenderName { get { return G<string>(); } set { P(value); } }
        public string SenderEmailAddress { get { return G<string>(); } set { P(value); } }
        public string SentOnBehalfOfName { get { return G<string>(); } set { P(value); } }
        public string SentOnBehalfOfEmailAddress { get { return G<string>(); } set { P(value); } }
        public string ReceivedByName { get { return G<string>(); } set { P(value); } }
        public bool Sent { get { return G<bool>(); } set { P(value); } }
        public bool UnRead { get { return G<bool>(); } set { P(value); } }
        public bool DeleteAfterSubmit { get { return G<bool>(); } set { P(value); } }
        public bool ReadReceiptRequested { get { return G<bool>(); } set { P(value); } }
        public bool OriginatorDeliveryReportRequested { get { return G<bool>(); } set { P(value); } }
        public bool DownloadPictures { get { return G<bool>(); } set { P(value); } }
        public int Sensitivity { get { return G<int>(); } set { P(value); } }
        public int Importance { get { return G<int>(); } set { P(value); } }
        public int FlagStatus { get { return G<int>(); } set { P(value); } }
        public int FlagIcon { get { return G<int>(); } set { P(value); } }
        public int BodyFormat { get { return G<int>(); } set { P(value); } }
        public DateTime SentOn { get { return G<DateTime>(); } set { P(value); } }
        public DateTime ReceivedTime { get { return G<DateTime>(); } set { P(value); } }
        public DateTime FlagDueBy { get { return G<DateTime>(); } set { P(value); } }

        /// <summary>To, CC and BCC are the display names of the recipients of type 1, 2 and 3, joined by "; ";
        /// setting one replaces those recipients by the ';'-separated names.</summary>
        public string To { get { return recipients(1); } set { setRecipients(1, value); } }
        public string CC { get { return recipients(2); } set { setRecipients(2, value); } }
        public string BCC { get { return recipients(3); } set { setRecipients(3, value); } }

        public RDORecipients Recipients { get { return new RDORecipients(this); } }

        public RDOAttachments Attachments { get { return new RDOAttachments(this); } }

        #endregion

        #region Recipients

        private string recipients(int p_iType)
        {
            return string.Join("; ", m_objElem.Elements("recipient").Where(e => (int)e.Attribute("type") == p_iType).Select(e => e.Value));
        }

        private void setRecipients(int p_iType, string p_strNames)
        {
            m_objElem.Elements("recipient").Where(e => (int)e.Attribute("type") == p_iType).Remove();
            foreach (string strName in (p_strNames ?? "").Split(';').Select(s => s.Trim()).Where(s => s != ""))
                addRecipient(strName, strName, p_iType);
        }

        internal void addRecipient(string p_strName, string p_strAddress, int p_iType)
        {
            m_objElem.Add(new XElement("recipient", new XAttribute("type", p_iType), new XAttribute("address", p_strAddress ?? ""),
                string.IsNullOrEmpty(p_strName) ? p_strAddress : p_strName));
        }

        #endregion

        #region Save, Import, SaveAs

        /// <summary>Puts a new item into its folder and writes the store file.</summary>
        public void Save()
        {
            PstFile objFile = m_objFolder.m_objStore.m_objFile;
            lock (objFile)
            {
                if (m_objElem.Parent == null)
                    m_objFolder.m_objElem.Add(m_objElem);
                objFile.Write();
            }
        }

        /// <summary>Fills the item from a message file: olRFC822 (.eml) or olMSG (.msg).</summary>
        public void Import(string p_strPath, object p_objType)
        {
            // Any type value other than olMSG is read as an .eml file, including values Redemption
            // treats as other formats, and no type is rejected.
            if (Convert.ToInt32(p_objType) == (int)rdoSaveAsType.olMSG)
            {
                using (Storage.Message objMsg = new Storage.Message(p_strPath, FileAccess.Read))
                {
                    Subject = objMsg.Subject;
                    Body = objMsg.BodyText;
                    HTMLBody = objMsg.BodyHtml;
                    if (objMsg.Sender != null)
                    {
                        SenderName = objMsg.Sender.DisplayName;
                        SenderEmailAddress = objMsg.Sender.Email;
                    }
                    if (objMsg.SentOn != null)
                        SentOn = objMsg.SentOn.Value.LocalDateTime;
                    if (objMsg.ReceivedOn != null)
                        ReceivedTime = objMsg.ReceivedOn.Value.LocalDateTime;
                    foreach (Storage.Recipient objRecip in objMsg.Recipients)
                        addRecipient(objRecip.DisplayName, objRecip.Email, objRecip.Type == RecipientType.Cc ? 2 : objRecip.Type == RecipientType.Bcc ? 3 : 1);
                    foreach (Storage.Attachment objAttach in objMsg.Attachments.OfType<Storage.Attachment>())
                        Attachments.add(objAttach.FileName, objAttach.Data, 1, 0, objAttach.FileName).Fields[0x3712001F] = objAttach.ContentId;
                }
            }
            else
            {
                MsgReader.Mime.Message objEml = MsgReader.Mime.Message.Load(new FileInfo(p_strPath));
                Subject = objEml.Headers.Subject;
                Body = objEml.TextBody?.GetBodyAsText();
                HTMLBody = objEml.HtmlBody?.GetBodyAsText();
                if (objEml.Headers.From != null)
                {
                    SenderName = objEml.Headers.From.DisplayName;
                    SenderEmailAddress = objEml.Headers.From.Address;
                }
                if (objEml.Headers.DateSent != default(DateTimeOffset))
                    SentOn = ReceivedTime = objEml.Headers.DateSent.LocalDateTime;
                foreach (MsgReader.Mime.Header.RfcMailAddress objAddr in objEml.Headers.To)
                    addRecipient(objAddr.DisplayName, objAddr.Address, 1);
                foreach (MsgReader.Mime.Header.RfcMailAddress objAddr in objEml.Headers.Cc)
                    addRecipient(objAddr.DisplayName, objAddr.Address, 2);
                foreach (MsgReader.Mime.Header.RfcMailAddress objAddr in objEml.Headers.Bcc)
                    addRecipient(objAddr.DisplayName, objAddr.Address, 3);
                foreach (MsgReader.Mime.MessagePart objPart in objEml.Attachments)
                    Attachments.add(objPart.FileName, objPart.Body, 1, 0, objPart.FileName).Fields[0x3712001F] = objPart.ContentId;
            }
        }

        /// <summary>Writes the item as an Outlook .msg file (olMSG).</summary>
        public void SaveAs(string p_strPath, object p_objType = null)
        {
            // The type argument is ignored and the file is always written as .msg, whereas
            // Redemption's SaveAs writes the format the type names, such as olRFC822.
            using (Email objEmail = new Email(new Sender(SenderEmailAddress, SenderName), Subject))
            {
                foreach (XElement objRecip in m_objElem.Elements("recipient"))
                {
                    string strAddress = (string)objRecip.Attribute("address");
                    switch ((int)objRecip.Attribute("type"))
                    {
                        case 2: objEmail.Recipients.AddCc(strAddress, objRecip.Value); break;
                        case 3: objEmail.Recipients.AddBcc(strAddress, objRecip.Value); break;
                        default: objEmail.Recipients.AddTo(strAddress, objRecip.Value); break;
                    }
                }
                objEmail.BodyText = Body;
                if (HTMLBody != "")
                    objEmail.BodyHtml = HTMLBody;
                if (SentOn != default(DateTime))
                    objEmail.SentOn = SentOn;
                foreach (RDOAttachment objAttach in Attachments)
                {
                    string strCid = (string)objAttach.Fields[0x3712001F];
                    objEmail.Attachments.Add(new MemoryStream(objAttach.data), objAttach.FileName, -1, strCid != "", strCid);
                }
                objEmail.Save(p_strPath);
            }
        }

        #endregion

        internal bool matches(string p_strProp, string p_strValue)
        {
            object objValue = GetType().GetProperty(p_strProp)?.GetValue(this);
            DateTime dtValue;
            if (objValue is DateTime)
                return DateTime.TryParse(p_strValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue) && dtValue == (DateTime)objValue;
            return string.Equals(Convert.ToString(objValue, CultureInfo.InvariantCulture), p_strValue, StringComparison.OrdinalIgnoreCase);
        }
    }

    #endregion

    #region Item types

    public class RDOAppointmentItem : RDOMail
    {
        public string Location { get { return G<string>(); } set { P(value); } }
        public string Resources { get { return G<string>(); } set { P(value); } }
        public string OptionalAttendees { get { return G<string>(); } set { P(value); } }
        public string RequiredAttendees { get { return G<string>(); } set { P(value); } }
        public DateTime Start { get { return G<DateTime>(); } set { P(value); } }
        public DateTime End { get { return G<DateTime>(); } set { P(value); } }
        public bool AllDayEvent { get { return G<bool>(); } set { P(value); } }
        public bool ReminderSet { get { return G<bool>(); } set { P(value); } }
        public int ReminderMinutesBeforeStart { get { return G<int>(); } set { P(value); } }
        public rdoBusyStatus BusyStatus { get { return G<rdoBusyStatus>(); } set { P(value); } }

        /// <summary>Makes the appointment recurring; the pattern is its &lt;recurrence&gt; element.</summary>
        public RDORecurrencePattern GetRecurrencePattern()
        {
            XElement objElem = m_objElem.Element("recurrence");
            if (objElem == null)
                m_objElem.Add(objElem = new XElement("recurrence"));
            return new RDORecurrencePattern { m_objElem = objElem, m_objAppointment = this };
        }
    }

    public class RDORecurrencePattern : RDOObject
    {
        internal RDOAppointmentItem m_objAppointment;

        public rdoRecurrenceType RecurrenceType { get { return G<rdoRecurrenceType>(); } set { P(value); } }
        public int Interval { get { return G<int>(); } set { P(value); } }
        public int Occurrences { get { return G<int>(); } set { P(value); } }
        public int Duration { get { return G<int>(); } set { P(value); } }
        public int DayOfMonth { get { return G<int>(); } set { P(value); } }
        public int Instance { get { return G<int>(); } set { P(value); } }
        public int DayOfWeekMask { get { return G<int>(); } set { P(value); } }
        public DateTime PatternStartDate { get { return G<DateTime>(); } set { P(value); } }
        public DateTime PatternEndDate { get { return G<DateTime>(); } set { P(value); } }

        /// <summary>Start of the first occurrence: the pattern's start date at the appointment's time of day.</summary>
        public DateTime StartTime
        {
            get { return PatternStartDate == default(DateTime) ? m_objAppointment.Start : PatternStartDate.Date + m_objAppointment.Start.TimeOfDay; }
        }
    }

    public class RDOTaskItem : RDOMail
    {
        public DateTime StartDate { get { return G<DateTime>(); } set { P(value); } }
        public DateTime DueDate { get { return G<DateTime>(); } set { P(value); } }
        public DateTime DateCompleted { get { return G<DateTime>(); } set { P(value); } }
        public rdoTaskStatus Status { get { return G<rdoTaskStatus>(); } set { P(value); } }
    }

    public class RDOJournalItem : RDOMail
    {
        public DateTime Start { get { return G<DateTime>(); } set { P(value); } }
    }

    public class RDODistListItem : RDOMail
    {
        public string DLName { get { return G<string>(); } set { P(value); } }

        public void AddMemberEx(string p_strName, string p_strAddress, string p_strAddressType = "SMTP")
        {
            m_objElem.Add(new XElement("member", new XAttribute("address", p_strAddress ?? ""), new XAttribute("type", p_strAddressType ?? ""), p_strName));
        }
    }

    public class RDOContactItem : RDOMail
    {
        public string FirstName { get { return G<string>(); } set { P(value); } }
        public string MiddleName { get { return G<string>(); } set { P(value); } }
        public string LastName { get { return G<string>(); } set { P(value); } }
        public string NickName { get { return G<string>(); } set { P(value); } }
        public string Title { get { return G<string>(); } set { P(value); } }
        public string Suffix { get { return G<string>(); } set { P(value); } }
        public string Email1Address { get { return G<string>(); } set { P(value); } }
        public string Email2Address { get { return G<string>(); } set { P(value); } }
        public string Email3Address { get { return G<string>(); } set { P(value); } }
        public string InternetFreeBusyAddress { get { return G<string>(); } set { P(value); } }
        public string BusinessTelephoneNumber { get { return G<string>(); } set { P(value); } }
        public string Business2TelephoneNumber { get { return G<string>(); } set { P(value); } }
        public string BusinessFaxNumber { get { return G<string>(); } set { P(value); } }
        public string HomeTelephoneNumber { get { return G<string>(); } set { P(value); } }
        public string Home2TelephoneNumber { get { return G<string>(); } set { P(value); } }
        public string HomeFaxNumber { get { return G<string>(); } set { P(value); } }
        public string MobileTelephoneNumber { get { return G<string>(); } set { P(value); } }
        public string PrimaryTelephoneNumber { get { return G<string>(); } set { P(value); } }
        public string PagerNumber { get { return G<string>(); } set { P(value); } }
        public string AssistantTelephoneNumber { get { return G<string>(); } set { P(value); } }
        public string OtherTelephoneNumber { get { return G<string>(); } set { P(value); } }
        public string OtherFaxNumber { get { return G<string>(); } set { P(value); } }
        public string ISDNNumber { get { return G<string>(); } set { P(value); } }
        public string BusinessAddressCity { get { return G<string>(); } set { P(value); } }
        public string BusinessAddressCountry { get { return G<string>(); } set { P(value); } }
        public string BusinessAddressPostalCode { get { return G<string>(); } set { P(value); } }
        public string BusinessAddressState { get { return G<string>(); } set { P(value); } }
        public string BusinessAddressStreet { get { return G<string>(); } set { P(value); } }
        public string HomeAddressCity { get { return G<string>(); } set { P(value); } }
        public string HomeAddressCountry { get { return G<string>(); } set { P(value); } }
        public string HomeAddressPostalCode { get { return G<string>(); } set { P(value); } }
        public string HomeAddressState { get { return G<string>(); } set { P(value); } }
        public string HomeAddressStreet { get { return G<string>(); } set { P(value); } }
        public string OtherAddressCity { get { return G<string>(); } set { P(value); } }
        public string OtherAddressCountry { get { return G<string>(); } set { P(value); } }
        public string OtherAddressPostalCode { get { return G<string>(); } set { P(value); } }
        public string OtherAddressState { get { return G<string>(); } set { P(value); } }
        public string OtherAddressStreet { get { return G<string>(); } set { P(value); } }
        public string PersonalHomePage { get { return G<string>(); } set { P(value); } }
        public string WebPage { get { return G<string>(); } set { P(value); } }
        public string JobTitle { get { return G<string>(); } set { P(value); } }
        public string CompanyName { get { return G<string>(); } set { P(value); } }
        public string Department { get { return G<string>(); } set { P(value); } }
        public string OfficeLocation { get { return G<string>(); } set { P(value); } }
        public string ManagerName { get { return G<string>(); } set { P(value); } }
        public string AssistantName { get { return G<string>(); } set { P(value); } }
        public string Spouse { get { return G<string>(); } set { P(value); } }
        public string Children { get { return G<string>(); } set { P(value); } }
        public DateTime Anniversary { get { return G<DateTime>(); } set { P(value); } }
        public DateTime Birthday { get { return G<DateTime>(); } set { P(value); } }

        /// <summary>First, middle and last name.</summary>
        public string FullName
        {
            get { return string.Join(" ", new[] { FirstName, MiddleName, LastName }.Where(s => s != "")); }
        }

        /// <summary>Sets a property by name (a named property when it is not one of the item's own).</summary>
        public void set_Fields(object p_objName, object p_objValue)
        {
            P(p_objValue, fieldName(p_objName));
        }

        /// <summary>The contact's picture: an attachment named ContactPicture.jpg.</summary>
        public void AddPicture(string p_strPath)
        {
            Attachments.add("ContactPicture.jpg", File.ReadAllBytes(p_strPath), 1, 0, "ContactPicture.jpg");
        }
    }

    #endregion

    #region Recipients and attachments

    public class RDORecipients
    {
        private RDOMail m_objMail;

        internal RDORecipients(RDOMail p_objMail) { m_objMail = p_objMail; }

        /// <summary>Adds a To recipient.</summary>
        public void Add(string p_strName)
        {
            // The name is stored as the address too, so ResolveAll later succeeds for this
            // recipient only if the name itself contains '@'. Unlike Redemption's Add, which
            // returns the new recipient, nothing is returned.
            m_objMail.addRecipient(p_strName, p_strName, 1);
        }

        /// <summary>True when every recipient has an SMTP address (there is no address book to look names up in).</summary>
        public bool ResolveAll(object p_objShowDialog = null, object p_objParentWndHandle = null)
        {
            return m_objMail.m_objElem.Elements("recipient").All(e => ((string)e.Attribute("address")).Contains("@"));
        }
    }

    public class RDOAttachments : IEnumerable
    {
        private RDOMail m_objMail;

        internal RDOAttachments(RDOMail p_objMail) { m_objMail = p_objMail; }

        /// <summary>p_objSource: a file path or another attachment; its content is copied into the item.</summary>
        public RDOAttachment Add(object p_objSource, object p_objType = null, object p_objPosition = null, object p_objDisplayName = null)
        {
            RDOAttachment objSource = p_objSource as RDOAttachment;
            string strFileName = objSource != null ? objSource.FileName : Path.GetFileName((string)p_objSource);
            string strDisplayName = p_objDisplayName as string;
            return add(strFileName, objSource != null ? objSource.data : File.ReadAllBytes((string)p_objSource), p_objType ?? 1, p_objPosition ?? 0,
                string.IsNullOrEmpty(strDisplayName) ? strFileName : strDisplayName);
        }

        internal RDOAttachment add(string p_strFileName, byte[] p_arrData, object p_objType, object p_objPosition, string p_strDisplayName)
        {
            RDOAttachment objAttach = new RDOAttachment { m_objElem = new XElement("attachment") };
            objAttach.P(p_strFileName, "FileName");
            objAttach.P(p_strDisplayName, "DisplayName");
            objAttach.P(Convert.ToInt32(p_objType), "Type");
            objAttach.P(p_objPosition, "Position");
            objAttach.m_objElem.Add(new XElement("data", Convert.ToBase64String(p_arrData ?? new byte[0])));
            m_objMail.m_objElem.Add(objAttach.m_objElem);
            return objAttach;
        }

        public IEnumerator GetEnumerator()
        {
            return m_objMail.m_objElem.Elements("attachment").Select(e => new RDOAttachment { m_objElem = e }).GetEnumerator();
        }
    }

    public class RDOAttachment : RDOObject
    {
        public string FileName { get { return G<string>(); } }

        /// <summary>Properties by MAPI tag, e.g. Fields[0x3712001F] (PR_ATTACH_CONTENT_ID).</summary>
        public RDOFields Fields { get { return new RDOFields(this); } }

        internal byte[] data { get { return Convert.FromBase64String(m_objElem.Element("data").Value); } }
    }

    public class RDOFields
    {
        private RDOObject m_objOwner;

        internal RDOFields(RDOObject p_objOwner) { m_objOwner = p_objOwner; }

        public object this[object p_objTag]
        {
            // Every value is read back as a string, "" when the tag was never set, whatever the
            // tag's MAPI type. Redemption returns the value in that type.
            get { return m_objOwner.G<string>(RDOObject.fieldName(p_objTag)); }
            set { m_objOwner.P(value, RDOObject.fieldName(p_objTag)); }
        }
    }

    #endregion
}

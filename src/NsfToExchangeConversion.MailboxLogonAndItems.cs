/*
 * Moves converted mail and task data into an Exchange mailbox through a Redemption RDO session.
 * logOnToExchMailBox looks up the user's legacyExchangeDN and home server in Active Directory,
 * then logs the session on through a chain of fallbacks. It stores the chosen store in
 * m_objExchMailBox and sets m_bExchLogon. The folder methods then set the shared m_objDestFolder
 * under that store's IPM root, and createMailItem or createTaskItem add one item to whatever
 * folder m_objDestFolder holds at that moment, so a folder method has to run before the items
 * meant for it. Most failures are caught and written to m_objLogFile and the migration log rather
 * than thrown.
 */
using System;
using System.Collections;
using System.Data;
using System.DirectoryServices;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrinoVex.MailMigration {
    partial class NsfToExchangeConversion {

        #region "logOnToExchMailBox"
        /// <summary>
        ///Function logon to mailbox on Exchange Server
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void logOnToExchMailBox(String p_strMailBoxUsrName)
        {
            // user_legacyExchangeDN is declared outside the try so that the final catch can hand
            // the DN already found to the shared-mailbox fallback.
            bool isSharedMailbox = false;
            string user_legacyExchangeDN = null;
            string exchServerName = null;
            try
            {
                //using LDAP to retrieve the user's legacyDN and exchange server name.
                user_legacyExchangeDN = getLegacyExchangeDN(p_strMailBoxUsrName, out exchServerName);
                // A null or empty DN skips everything, whether the user was not found or the
                // lookup failed inside getLegacyExchangeDN. No session is created, and
                // m_bExchLogon and m_objExchMailBox keep whatever values they had.
                if (!string.IsNullOrEmpty(user_legacyExchangeDN))
                {
                    //Initialize Exchange session
                    m_objExchSession = new Redemption.RDOSessionClass();
                    //Logon the session

                    try
                    {
                        // Logon attempts run in a fixed order, each one only if the one before it
                        // threw. The first uses the server name taken from homeMDB, the second the
                        // ExchangeServerName app setting, the third no server name, and the last
                        // the plain account name with no server.
                        m_objLogFile.Debug("legacyExchangeDN:" + user_legacyExchangeDN);
                        m_objLogFile.Debug("exchServerName:" + exchServerName);
                        // exchServerName can be null here when the user had no homeMDB, or the
                        // untrimmed homeMDB text when the CN=Servers pattern was not found.
                        m_objExchSession.LogonExchangeMailbox(user_legacyExchangeDN, exchServerName);
                        m_objLogFile.Debug("Success");
                    }
                    catch (Exception e)
                    {
                        m_objLogFile.Error("ExportToExchangeMailBox class logOnToExchMailBox() : first attempt " + e.Message);
                        m_objLogFile.Error("Stack Trace ::" + e.StackTrace);
                        try
                        {
                            // A missing or empty setting is turned into an exception, so control
                            // drops straight to the third attempt.
                            if (System.Configuration.ConfigurationManager.AppSettings["ExchangeServerName"] != null
                                && !string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["ExchangeServerName"].ToString()))
                            {
                                m_objExchSession.LogonExchangeMailbox(user_legacyExchangeDN,
                                System.Configuration.ConfigurationManager.AppSettings["ExchangeServerName"].ToString());
                                m_objLogFile.Debug("Success");
                            }
                            else
                            {
                                throw new InvalidOperationException("ExchangeServerName app setting is not set");
                            }
                        }
                        catch (Exception e1)
                        {
                            m_objLogFile.Error("ExportToExchangeMailBox class logOnToExchMailBox() : Second attempt " + e1.Message);
                            m_objLogFile.Error("Stack Trace ::" + e1.StackTrace);

                            try
                            {
                                // The third attempt keeps the DN but gives no server name.
                                m_objExchSession.LogonExchangeMailbox(user_legacyExchangeDN, null);
                                m_objLogFile.Debug("Success");
                            }
                            catch (Exception e2)
                            {
                                m_objLogFile.Error("ExportToExchangeMailBox class logOnToExchMailBox() : third attempt " + e2.Message);
                                m_objLogFile.Error("Stack Trace ::" + e2.StackTrace);
                                // The last attempt uses the raw account name in place of the DN.
                                // It is not wrapped in its own try, so if it throws, the exception
                                // leaves the whole chain and reaches the outer catch, which
                                // switches to useSharedMailboxMethod.
                                m_objExchSession.LogonExchangeMailbox(p_strMailBoxUsrName, null);
                                m_objLogFile.Debug("Success");
                            }
                        }
                    }



                    // The first store whose name does not contain "Public Folders" becomes the
                    // target mailbox. A store whose Name read throws is logged and skipped, and
                    // the loop goes on to the next one. If every store is a public folder store,
                    // m_objExchMailBox is left as it was.
                    foreach (Redemption.RDOStore objStore in m_objExchSession.Stores)
                    {
                        try
                        {
                            if (!objStore.Name.Contains("Public Folders"))
                            {
                                m_objExchMailBox = objStore;
                                m_bExchLogon = true;
                            }
                            // This check comes after the assignment, so the loop ends as soon as
                            // m_bExchLogon is true.
                            if (m_bExchLogon)
                            {
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            m_objLogFile.Error("ExportToExchangeMailBox class logOnToExchMailBox() : Inside for loop " + e.Message);
                            m_objLogFile.Error("Stack Trace ::" + e.StackTrace);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // This catch is reached when session creation, the last logon attempt or the store
                // enumeration throws. Errors in the directory lookup are handled inside
                // getLegacyExchangeDN and do not arrive here.
                m_objLogFile.Error("ExportToExchangeMailBox class logOnToExchMailBox() : " + e.Message);
                m_objLogFile.Error("Stack Trace ::" + e.StackTrace);

                m_objLogFile.Error("Run GetSharedMailbox method -> ");
                // The same DN is passed to the fallback, which logs the session on again and opens
                // the mailbox by that DN as a shared mailbox.
                useSharedMailboxMethod(p_strMailBoxUsrName, user_legacyExchangeDN);

            }
        }

        /// <summary>
        /// Function to get the legacyExchangeDN from Active Directory
        /// </summary>
        /// <param name="p_strMailBoxUsrName"></param>
        /// <param name="exchServerName"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getLegacyExchangeDN(string p_strMailBoxUsrName, out string exchServerName)
        {
            // Both results start as null. They come back as null when the user is not found or the
            // lookup throws, because exchServerName is finally copied from homeMdb.
            string legacyExchangeDn = null;
            string homeMdb = null;
            DirectoryEntry entry = null;
            DirectoryEntry root = null;
            DirectorySearcher searcher = null;
            DirectoryEntry de = null;
            try
            {
                // rootDSE is read to get the domain's default naming context, so no domain name is
                // written into the search root.
                root = new DirectoryEntry("LDAP://rootDSE");

                // Without a defaultNamingContext value, entry stays null and the searcher below is
                // built with a null root.
                if (root.Properties["defaultNamingContext"].Value != null)
                {
                    entry = new DirectoryEntry("LDAP://" + root.Properties["defaultNamingContext"].Value);
                }

                // The account name is escaped before it goes into the filter, so a value such as
                // a*b matches only that literal name instead of acting as a wildcard.
                searcher = new DirectorySearcher(entry);
                // We want to search for a user (samaccountname is what I used in this example, but you can easily find users by any key you want
                searcher.Filter = "(&(objectClass=USER)(sAMAccountName=" + escapeLdapFilterValue(p_strMailBoxUsrName) + "))";

                // FindOne runs once to test for a match and again to fetch the entry. With no
                // match, de stays null and the else branch logs the miss.
                if (searcher != null)
                    if (searcher.FindOne() != null)
                        de = searcher.FindOne().GetDirectoryEntry();

                if (de != null)
                {
                    // here I can query the entry for properties (de.Properties["PROPERTYNAME"].Value)

                    string displayName = Convert.ToString(de.Properties["displayName"].Value);
                    m_objLogFile.Debug("searced User is " + displayName);

                    // legacyExchangeDN is read without a null check. A user object without that
                    // attribute throws here, and the outer catch logs it and leaves both results
                    // null.
                    legacyExchangeDn = de.Properties["legacyExchangeDN"].Value.ToString();
                    m_objLogFile.Debug("legacyExchangeDN " + legacyExchangeDn);
                    try
                    {
                        // homeMDB is the distinguished name of the user's mailbox database. The
                        // server name is cut out of it as the CN that comes just before
                        // CN=Servers.
                        if (de.Properties["homeMDB"].Value != null)
                            homeMdb = de.Properties["homeMDB"].Value.ToString();

                        if (!string.IsNullOrEmpty(homeMdb))
                            if (homeMdb.LastIndexOf("CN=Servers") > 0)
                            {
                                // Example:
                                // CN=DB1,CN=SG1,CN=InformationStore,CN=EXCH01,CN=Servers,CN=Group,...
                                // is cut here to CN=DB1,CN=SG1,CN=InformationStore,CN=EXCH01, and
                                // the next line drops the trailing comma.
                                homeMdb = homeMdb.Substring(0, homeMdb.LastIndexOf("CN=Servers"));
                                homeMdb = homeMdb.TrimEnd(new char[] { ',' });
                                // The last CN= left belongs to the server. Continuing the example,
                                // CN=EXCH01 is taken and its prefix removed, giving EXCH01.
                                // Because the test is > 0, a CN= found only at position 0 is not
                                // cut.
                                if (homeMdb.LastIndexOf("CN=") > 0)
                                {
                                    homeMdb = homeMdb.Substring(homeMdb.LastIndexOf("CN="));
                                    homeMdb = homeMdb.Replace("CN=", "");
                                    exchServerName = homeMdb;
                                }
                            }
                    }
                    catch (Exception e1)
                    {
                        exchServerName = "";
                    }
                    // Whatever happened above, the out value is set to homeMdb here. That is the
                    // bare server name when the pattern matched, otherwise whatever homeMdb holds
                    // at this point, or null when the attribute was missing. It also replaces the
                    // empty string set in the catch.
                    exchServerName = homeMdb;
                    // Only a non-empty DN returns early. An empty one falls through the finally
                    // block and is returned at the end with the same out value.
                    if (legacyExchangeDn != null)
                        if (legacyExchangeDn != "")
                            return legacyExchangeDn;

                }
                else
                {
                    m_objLogFile.Debug("Could not find the user " + p_strMailBoxUsrName);
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getLegacyExchangeDN() : " + e.Message);
                m_objLogFile.Error("Stack Trace ::" + e.StackTrace);
            }
            finally
            {
                // The user entry, searcher, search root and rootDSE entry are disposed on every
                // path, including the early return.
                if (de != null)
                {
                    de.Dispose();
                }
                if (searcher != null)
                {
                    searcher.Dispose();
                }
                if (entry != null)
                {
                    entry.Dispose();
                }
                if (root != null)
                {
                    root.Dispose();
                }
            }
            exchServerName = homeMdb;
            return legacyExchangeDn;
        }

        /// <summary>
        /// Escapes the characters that have a meaning inside an LDAP search filter
        /// </summary>
        private static string escapeLdapFilterValue(string p_strValue)
        {
            // Null or empty input is returned unchanged, which leaves the filter as
            // sAMAccountName= with no value.
            if (string.IsNullOrEmpty(p_strValue))
                return p_strValue;
            // The backslash is replaced first, so the backslashes added by the later replacements
            // are not escaped a second time. Each special character becomes a backslash and its
            // two-digit hex code. For example, a(b)* becomes a\28b\29\2a.
            return p_strValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        /// <summary>
        /// Function to use the mailbox on Exchange Server if 32-bit MS Outlook client is configured
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void useSharedMailboxMethod(string p_strMailBoxUsrName, string legacyExchangeDN)
        {
            Redemption.RDOStore objEachStore = null;
            //Logon the session
            try
            {
                // An earlier logon on the same session object is ended first, and then Logon is
                // called with no arguments. If m_objExchSession was never created, the first
                // access throws, the catch only logs it, and m_bExchLogon keeps its earlier value.
                if (m_objExchSession.LoggedOn)
                {
                    m_objExchSession.Logoff();
                }
                m_objExchSession.Logon();

                // The mailbox is opened by legacyExchangeDN through GetSharedMailbox and becomes
                // the target store just as in the normal path.
                objEachStore = m_objExchSession.GetSharedMailbox(legacyExchangeDN);

                m_objExchMailBox = objEachStore;
                m_bExchLogon = true;


            }
            catch (Exception ShEx)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> useSharedMailboxMethod() : " + ShEx.Message);
                m_objLogFile.Error("Stack Strace :: " + ShEx.StackTrace);
            }
        }
        #endregion


        #region "iterateMailboxFolders"
        /// <summary>
        /// Code to Create Folder Hierarchy for Mails
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void iterateMailboxFolders(Redemption.RDOFolder p_objRootFolder)
        {
            try
            {
                // Only the direct child folders of the given root are walked, and each one's name
                // is read. Nothing is stored or returned, and any error is dropped by the empty
                // catch.
                foreach (Redemption.RDOFolder oFolder in p_objRootFolder.Folders)
                {
                    string s1 = oFolder.Name;
                }
            }
            catch (Exception Ex)
            {

            }
        }
        #endregion

        #region "createMailTypeFolders"

        /// <summary>
        /// Function to : Create Mail type folders in Exchange
        /// </summary>
        /// <param name="p_iParentId"></param>
        /// <param name="p_strFolderName"></param>
        /// <param name="p_strFolderPath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createMailTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                // Trash is renamed to Deleted Items only when it is the whole folder name. Nested
                // paths are rewritten separately below.
                string FldrName = p_strFolderName;
                if (FldrName == "Trash")
                {
                    FldrName = "Deleted Items";
                }

                m_objDestFolder = null;
                //Check whether inside parent folder
                if (m_objDestFolder == null)
                {
                    // With parent id 0, createFolders looks up or makes the folder under the IPM
                    // root with the Inbox item type. If that gives null, the folder is added
                    // directly under the root.
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, FldrName, (int)Redemption.rdoDefaultFolders.olFolderInbox);
                        if (m_objDestFolder == null)
                        {
                            m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(FldrName, Redemption.rdoDefaultFolders.olFolderInbox);
                        }
                    }
                    else if (p_iParentId > 0)
                    {
                        // With a positive parent id, the whole path goes to createFolders after
                        // every occurrence of Trash is replaced, so a path that begins with Trash
                        // now begins with Deleted Items. A negative id matches neither branch and
                        // leaves m_objDestFolder null.
                        string strFldrPath = null;
                        m_objParentFolder = null;
                        strFldrPath = p_strFolderPath;
                        if (strFldrPath.Contains("Trash"))
                        {
                            strFldrPath = strFldrPath.Replace("Trash", "Deleted Items");
                        }
                        m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, strFldrPath, (int)Redemption.rdoDefaultFolders.olFolderInbox);

                    }
                }
            }
            catch (Exception e)
            {
                // A failure only logs and can leave m_objDestFolder null. In that case
                // createMailItem fails on its first folder access and records the item in the
                // migration log.
                m_objLogFile.Error("NsfToExchangeConversion class -> createMailTypeFolders() :  On " + e.StackTrace + e.Message);
            }
        }
        #endregion

        #region "createMailItem"
        /// <summary>
        /// Function to : Create Mail Item in Exchange Folder
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createMailItem(String Received, DateTime DeliveredDate, string form, String From, String SendTo, String CopyTo, String BlindCopyTo, String Subject,
                                    String Body, string bodyFormat, bool IsDeleted, ArrayList f_arrLstOfAttachments, String MessageID, int DeliveryPriority, int FlagStatus,
                                    bool ReturnReceiptStatus, DateTime PostedDate, DateTime FollowUpDate, DateTime FollowUpTime, DateTime ForwardedDate, DateTime OriginalModTime,
                                    DateTime SentToRepositoryDate, DateTime RevisionsDate, DateTime DisplayDate, DateTime DocCreatedDate, String ConfidentialString,
                                    ArrayList f_arrLstOfInlineImages)
        {
            // The COM wrappers are kept in locals so that the finally block can release each one,
            // whichever branch ran.
            Redemption.RDOMail objMail = null;
            Redemption.RDOItems objItems = null;
            Redemption.RDOAttachments objAttachments = null;
            try
            {
                try
                {
                    // The new item is made in the shared m_objDestFolder with that folder's
                    // default item type and then cast to RDOMail. The folder set by the last
                    // createMailTypeFolders call is therefore the one that receives it.
                    objItems = m_objDestFolder.Items;

                    //Get message
                    objMail = (Redemption.RDOMail)objItems.Add(m_objDestFolder.DefaultItemType);

                    // Sent is set to true before anything else is written. The same assignment is
                    // repeated after the attachments in the non-import path.
                    objMail.Sent = true;      //Mark Mail As READ
                    #region Read And Write Inline Images to EML
                    // With m_inlineImages on, the whole message is first imported from the EML
                    // file prepared by m_notesReader. The fields set further down then overwrite
                    // the imported values, and the body and attachment block below is skipped. If
                    // m_notesReader is null, nothing is imported and no body is set.
                    if (m_inlineImages)
                    {
                        if (m_notesReader != null)
                        {
                            //Read The EML file
                            //Inline images will come as a attachment and <img> tag in HTML with the attachment file name.
                            //Eg:<img height="403" width="804" border="0" src="cid:attach.jpg@8D94CCC9.9805E8B5" alt="Image Removed">
                            //Here "cid" value will be the attachment display name.
                            //Once "Import" will take care of creating <img> tags in HTML
                            if (!string.IsNullOrEmpty(m_notesReader.EmlPath))
                                objMail.Import(m_notesReader.EmlPath, Redemption.rdoSaveAsType.olRFC822);

                            //To update mail Read/Unread status
                            int iMailReadStatus = m_notesReader.isMailRead;
                            int iMailSensitivity = m_notesReader.MailSensitivity;
                            // An isMailRead value of 1 marks the item read. Any other value,
                            // including 0, leaves it unread.
                            if (iMailReadStatus == 1)
                                objMail.UnRead = false;
                            else
                                objMail.UnRead = true;

                            // This Save stores the imported content before the EML file is
                            // removed. The item is saved again at the end with the remaining
                            // fields.
                            objMail.Save();

                            //To delete the EML file in temporary processing folder.
                            try
                            {
                                // Deleting the temporary EML is best effort: a failure is ignored
                                // and the item is still completed.
                                File.Delete(m_notesReader.EmlPath);
                            }
                            catch { }

                            if (m_notesReader.ErrorMsg != null && m_notesReader.ErrorMsg != "")
                                m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + m_notesReader.ErrorMsg);
                        }
                    }
                    #endregion
                    // SentOn takes the first date that is not DateTime.MinValue, in this order:
                    // delivered, posted, original modified, forwarded, sent to repository,
                    // display, created, revisions. For example, with no delivered or posted date
                    // but a set original modified time, that time is used. If every date is
                    // MinValue, DeliveredDate, itself MinValue, is written.
                    if (DeliveredDate != DateTime.MinValue)
                    {
                        objMail.SentOn = DeliveredDate;
                    }
                    else if (PostedDate != DateTime.MinValue)
                    {
                        objMail.SentOn = PostedDate;
                    }
                    else if (OriginalModTime != DateTime.MinValue)
                    {
                        objMail.SentOn = OriginalModTime;
                    }
                    else if (ForwardedDate != DateTime.MinValue)
                    {
                        objMail.SentOn = ForwardedDate;
                    }
                    else if (SentToRepositoryDate != DateTime.MinValue)
                    {
                        objMail.SentOn = SentToRepositoryDate;
                    }
                    else if (DisplayDate != DateTime.MinValue)
                    {
                        objMail.SentOn = DisplayDate;
                    }
                    else if (DocCreatedDate != DateTime.MinValue)
                    {
                        objMail.SentOn = DocCreatedDate;
                    }
                    else if (RevisionsDate != DateTime.MinValue)
                    {
                        objMail.SentOn = RevisionsDate;
                    }
                    else
                    {
                        objMail.SentOn = DeliveredDate;
                    }

                    // ReceivedTime always copies the chosen SentOn, so both show the same moment.
                    objMail.ReceivedTime = objMail.SentOn;

                    objMail.ReceivedByName = Received;
                    // The single From value fills the sender address and both on-behalf-of fields.
                    objMail.SenderEmailAddress = From;
                    objMail.SentOnBehalfOfName = From;
                    objMail.SentOnBehalfOfEmailAddress = From;
                    objMail.To = SendTo;
                    objMail.CC = CopyTo;
                    objMail.BCC = BlindCopyTo;
                    objMail.Subject = Subject;
                    objMail.DeleteAfterSubmit = IsDeleted;
                    // Any positive FlagStatus marks the item flagged with FlagStatus 2 and picks
                    // an icon: 1 gives icon 6, 2 gives 3, and 3 gives 5. A larger value flags the
                    // item without setting an icon.
                    if (FlagStatus > 0)
                    {
                        objMail.FlagStatus = 2;
                        switch (FlagStatus)
                        {
                            case 1:
                                objMail.FlagIcon = 6;
                                break;
                            case 2:
                                objMail.FlagIcon = 3;
                                break;
                            case 3:
                                objMail.FlagIcon = 5;
                                break;
                        }
                        // new DateTime() equals DateTime.MinValue, which the check below treats as
                        // no due date. With both parts set, the day comes from FollowUpDate and
                        // the clock time from FollowUpTime. With only the date, the due time is
                        // midnight, and a time without a date sets nothing.
                        DateTime objFollowUpdateTime = new DateTime();
                        if (FollowUpDate != DateTime.MinValue && FollowUpTime != DateTime.MinValue)
                        {
                            objFollowUpdateTime = new DateTime(FollowUpDate.Year, FollowUpDate.Month, FollowUpDate.Day, FollowUpTime.Hour, FollowUpTime.Minute, FollowUpTime.Second);
                        }
                        else if (FollowUpDate != DateTime.MinValue)
                        {
                            objFollowUpdateTime = new DateTime(FollowUpDate.Year, FollowUpDate.Month, FollowUpDate.Day);
                        }
                        if (objFollowUpdateTime != DateTime.MinValue)
                        {
                            objMail.FlagDueBy = objFollowUpdateTime;
                        }
                    }
                    // DeliveryPriority is written to Importance unchanged, with no mapping, unlike
                    // the task path.
                    objMail.Importance = DeliveryPriority;
                    objMail.ReadReceiptRequested = ReturnReceiptStatus;
                    // The same receipt flag drives both the read receipt request and the delivery
                    // report request.
                    objMail.OriginatorDeliveryReportRequested = ReturnReceiptStatus;

                    // Resolution runs after To, CC and BCC are all assigned, so it covers all
                    // three.
                    objMail.Recipients.ResolveAll(false, null);

                    // The body and attachments come from the arguments only when the EML import
                    // was not used.
                    if (!m_inlineImages)
                    {
                        switch (bodyFormat)
                        {
                            // RICHTEXT bodies are stored as HTML. Each inline image file is
                            // attached by value at position 1, with its bare file name (path
                            // removed) written into field 0x3712001F of the attachment.
                            case "RICHTEXT":
                                objMail.HTMLBody = Body;
                                for (int i = 0; i < f_arrLstOfInlineImages.Count; i++)
                                {
                                    string strAttachFileName = Path.GetFileName(f_arrLstOfInlineImages[i].ToString());
                                    Redemption.RDOAttachment objAttachment = objMail.Attachments.Add(f_arrLstOfInlineImages[i].ToString(), Redemption.rdoAttachmentType.olByValue, 1);
                                    objAttachment.Fields[0x3712001F] = strAttachFileName;
                                }
                                break;
                            case "HTML":
                                // HTML bodies set DownloadPictures and BodyFormat 2 before
                                // HTMLBody. Inline image files are not attached for this format,
                                // and any other format value sets no body at all.
                                objMail.DownloadPictures = true;
                                objMail.BodyFormat = 2;
                                objMail.HTMLBody = Body;
                                break;
                            case "PLAINTEXT":
                                // Plain text has nowhere to place inline images, so each image
                                // path is added to the ordinary attachment list, which is created
                                // here when the caller passed null.
                                objMail.Body = Body;
                                if (f_arrLstOfInlineImages != null)
                                    for (int i = 0; i < f_arrLstOfInlineImages.Count; i++)
                                    {
                                        if (f_arrLstOfAttachments == null) f_arrLstOfAttachments = new ArrayList();
                                        f_arrLstOfAttachments.Add(f_arrLstOfInlineImages[i].ToString());
                                    }
                                //Eg: myImage.gif, Not able to set the HTML body content id as 'myImage.gif'
                                break;
                        }
                        // Each attachment path is added by value at position i + 1. A file that
                        // fails is logged with its folder, subject and path, and the remaining
                        // files are still added.
                        if (f_arrLstOfAttachments != null)
                        {
                            objAttachments = objMail.Attachments;
                            for (int i = 0; i < f_arrLstOfAttachments.Count; i++)
                            {
                                try
                                {
                                    objAttachments.Add(f_arrLstOfAttachments[i].ToString(), Redemption.rdoAttachmentType.olByValue, i + 1);
                                }
                                catch (Exception AttEx)
                                {
                                    m_objLogFile.Error(" createMailItem()[objAttachments.Add(Attachment Path)] :: " + AttEx.Message);
                                    m_objLogFile.Error(" Folder Name     :: " + m_objDestFolder.Name.ToString());
                                    m_objLogFile.Error(" Subject Name    :: " + Subject.ToString());
                                    m_objLogFile.Error(" Attachment Name :: " + f_arrLstOfAttachments[i].ToString());
                                }
                            }
                        }

                        objMail.Sent = true;      //Mark Mail As READ
                    }
                    // Only Confidential in any letter case, or one of the two other labels spelled
                    // exactly, sets Sensitivity. Any other value leaves it unchanged.
                    if (!ConfidentialString.Equals(System.DBNull.Value) && ConfidentialString != "")
                    {
                        //Also accepts the German and Swedish labels
                        if (ConfidentialString.Equals("Confidential", StringComparison.OrdinalIgnoreCase) || ConfidentialString == "Vertraulich" || ConfidentialString == "Konfidentiellt")
                        {
                            objMail.Sensitivity = 2;     //Sensitivity : 2 - marks Mail as Confidential Mail.
                        }
                    }

                    try
                    {
                        // If the store rejects the save, the item is written to disk as a .msg
                        // file instead. It goes under m_strDestFoldPath, in a folder named after
                        // the NSF plus _Mails, with a file name made from the destination folder
                        // and the running mail count. Example: NSF name user1, folder Inbox and
                        // count 42 give user1_Mails\Inbox_42.msg.
                        objMail.Save();
                    }
                    catch
                    {
                        try
                        {
                            string MsgFilePath = Path.Combine(m_strDestFoldPath, m_strNSFName + "_Mails");
                            if (!Directory.Exists(MsgFilePath))
                            {
                                Directory.CreateDirectory(MsgFilePath);
                            }
                            objMail.SaveAs(Path.Combine(MsgFilePath, m_objDestFolder.Name + "_" + m_iMailCnt + ".msg"), Redemption.rdoSaveAsType.olMSG);
                            m_objLogFile.Error("Saved the mail as MSG in the Destination Folder.");
                        }
                        catch (Exception e)
                        {
                            m_objLogFile.Error("createMailItem()[objMail.SaveAs(MSG File)] :: " + e.Message);
                            m_objLogFile.Error("Stack Strace : " + e.StackTrace);
                        }
                    }
                    // The counters rise once the save step has run, whether the item went to the
                    // mailbox, went to a .msg file, or neither save succeeded. They do not rise
                    // when an earlier step threw.
                    m_iMailCnt = m_iMailCnt + 1;
                    m_iPstMailCnt = m_iPstMailCnt + 1;
                }
                catch (Exception inner)
                {
                    // A failure before the save step records the subject, sender and delivery date
                    // in the migration log for this NSF folder, and the item is not counted.
                    updateMigrationLogFile(m_strNsfFolderPath, Subject, From, DeliveredDate.ToString(), "createMailItem() : " + inner.Message, "");
                    m_objLogFile.Error("-------------------- " + m_strNSFName + "----------------------");
                    m_objLogFile.Error("NsfToExchangeConversion class -> createMailItem() : " + inner.Message);
                    m_objLogFile.Error("Stack Strace : " + inner.StackTrace);
                    m_objLogFile.Error("");
                    m_objLogFile.Error("Folder Name   :: " + (m_objDestFolder != null ? m_objDestFolder.Name : ""));
                    m_objLogFile.Error(" Subject Name :: " + Subject.ToString());
                }
            }
            finally
            {
                // The wrappers are released in reverse order of use: attachments, then the mail,
                // then the Items collection. Each local is set to null after its release.
                if (objAttachments != null)
                {
                    Marshal.ReleaseComObject(objAttachments);
                }
                objAttachments = null;
                if (objMail != null)
                {
                    Marshal.ReleaseComObject(objMail);
                }
                objMail = null;
                if (objItems != null)
                {
                    Marshal.ReleaseComObject(objItems);
                }
                objItems = null;
            }

        }
        #endregion

        #region "createTaskTypeFolders"
        /// <summary>
        /// Function to : Create Task type folders in Exchange
        /// </summary>
        /// <param name="p_iParentId"></param>
        /// <param name="p_strFolderName"></param>
        /// <param name="p_strFolderPath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createTaskTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                string FldrName = p_strFolderName;
                if (FldrName == "ToDo")
                {
                    FldrName = "Tasks";
                }
                //Check whether inside parent folder
                m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, FldrName, (int)Redemption.rdoDefaultFolders.olFolderTasks);
                // Unlike the mail version, the bare folder name goes through createFolders first
                // for every parent id. The parent id matters only when that call returns null: 0
                // adds the folder under the IPM root, and a positive id retries with the full
                // path.
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(FldrName, Redemption.rdoDefaultFolders.olFolderTasks);
                    }
                    else if (p_iParentId > 0)
                    {
                        string strFldrPath = null;
                        m_objParentFolder = null;
                        //Get the complete hirarchy of the folder
                        strFldrPath = p_strFolderPath;
                        //Subfolders of Trash are created under Deleted Items
                        if (strFldrPath.Contains("Trash"))
                        {
                            strFldrPath = strFldrPath.Replace("Trash", "Deleted Items");
                        }
                        m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, strFldrPath, (int)Redemption.rdoDefaultFolders.olFolderTasks);
                    }
                }
            }
            catch (Exception e)
            {
                // As with mail folders, a failure only logs, and m_objDestFolder may stay null for
                // the task rows that follow.
                m_objLogFile.Error("NsfToExchangeConversion class -> createTaskTypeFolders :  On " + e.StackTrace + e.Message);
            }
        }
        #endregion

        #region "createTaskItem"

        /// <summary>
        /// Function to : Create new Task item folder in Exchange
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createTaskItem(DataRow p_objDataRow)
        {
            Redemption.RDOTaskItem objTask = null;
            Redemption.RDOItems rdoItems = null;
            // This fixed date is a second empty marker. Dates equal to it or to DateTime.MinValue
            // are not copied to the task.
            DateTime dtUtcDate = new DateTime(1999, 11, 30, 00, 00, 00);      //UTC Date. It could be the min. date for the UTC.

            try
            {
                // Items are added to the shared m_objDestFolder with its default item type and
                // cast to RDOTaskItem. If that folder does not produce task items, the cast throws
                // and the row is only logged.
                rdoItems = m_objDestFolder.Items;

                //Get message
                objTask = (Redemption.RDOTaskItem)rdoItems.Add(m_objDestFolder.DefaultItemType);

                // used to write the lotus notes task items to platting machine.
                objTask.Subject = p_objDataRow["Subject"].ToString();
                // Each column below is read by name and cast directly. A missing column, or a
                // DBNull in a date or DueState column, throws, and the whole row is logged as
                // failed without being saved.
                objTask.Body = p_objDataRow["Body"].ToString();
                objTask.Categories = p_objDataRow["Categories"].ToString();
                if ((DateTime)p_objDataRow["StartDate"] != DateTime.MinValue && (DateTime)p_objDataRow["StartDate"] != dtUtcDate)
                    objTask.StartDate = (DateTime)p_objDataRow["StartDate"];
                // EndDate is written to DateCompleted. COMPLETEDDATETIME, when set, overwrites it
                // further down.
                if ((DateTime)p_objDataRow["EndDate"] != DateTime.MinValue && (DateTime)p_objDataRow["EndDate"] != dtUtcDate)
                    objTask.DateCompleted = (DateTime)p_objDataRow["EndDate"];
                // DueDate is used first. DueDateTime is used only when DueDate matches one of the
                // two empty markers.
                if ((DateTime)p_objDataRow["DueDate"] != DateTime.MinValue && (DateTime)p_objDataRow["DueDate"] != dtUtcDate)
                {
                    objTask.DueDate = (DateTime)p_objDataRow["DueDate"];
                }
                else if ((DateTime)p_objDataRow["DueDateTime"] != DateTime.MinValue && (DateTime)p_objDataRow["DueDateTime"] != dtUtcDate)
                {
                    //Falls back to DueDateTime when DueDate is not set
                    objTask.DueDate = (DateTime)p_objDataRow["DueDateTime"];
                }
                if ((DateTime)p_objDataRow["COMPLETEDDATETIME"] != DateTime.MinValue && (DateTime)p_objDataRow["COMPLETEDDATETIME"] != dtUtcDate)
                {
                    objTask.DateCompleted = (DateTime)p_objDataRow["COMPLETEDDATETIME"];
                }

                // DueState 9 maps to complete and 2 to not started. Values 0, 1 and any other
                // value give in progress.
                switch ((int)p_objDataRow["DueState"])
                {
                    case 0: objTask.Status = Redemption.rdoTaskStatus.olTaskInProgress;
                        break;
                    case 1: objTask.Status = Redemption.rdoTaskStatus.olTaskInProgress;
                        break;
                    case 9: objTask.Status = Redemption.rdoTaskStatus.olTaskComplete;
                        break;
                    case 2: objTask.Status = Redemption.rdoTaskStatus.olTaskNotStarted;
                        break;
                    default: objTask.Status = Redemption.rdoTaskStatus.olTaskInProgress;
                        break;
                }

                objTask.To = p_objDataRow["SendTo"].ToString();
                objTask.CC = p_objDataRow["CopyTo"].ToString();
                objTask.BCC = p_objDataRow["BlindCopyTo"].ToString();
                objTask.SenderName = p_objDataRow["From"].ToString();

                //Notes priority 1 - High, 2 - Normal, 3 - Low
                switch (p_objDataRow["Importance"].ToString())
                {
                    // The Notes scale runs the opposite way: 1 becomes Importance 2, 2 becomes 1,
                    // and 3 becomes 0. Any other text leaves the task's default importance.
                    case "1": objTask.Importance = 2;
                        break;
                    case "2": objTask.Importance = 1;
                        break;
                    case "3": objTask.Importance = 0;
                        break;
                }

                // The Attachments column holds one string that getAttachmentPaths turns into
                // paths. Each path is added by value at position i + 1. A failing file sends the
                // whole row to the catch, unlike the per-file handling for mail.
                if (p_objDataRow["Attachments"].ToString() != "")
                {
                    string[] strAttachments = getAttachmentPaths(p_objDataRow["Attachments"].ToString());
                    for (int i = 0; i < strAttachments.Length; i++)
                    {
                        objTask.Attachments.Add(strAttachments[i], Redemption.rdoAttachmentType.olByValue, i + 1);
                    }
                }

                // Recipients are resolved and the task is saved only after every field is set. The
                // counters rise only when Save returns.
                objTask.Recipients.ResolveAll(false, null);
                objTask.Save();

                m_iTasksCnt = m_iTasksCnt + 1;
                m_iPstToDoCount = m_iPstToDoCount + 1;
            }
            catch (Exception e)
            {

                // A failed row is recorded in the migration log with its subject, sender and start
                // value, then logged again with the stack trace.
                updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["Subject"].ToString(),
                        p_objDataRow["From"].ToString(), p_objDataRow["STARTDATETIME"].ToString(), "createTaskItem() : " + e.Message, "");
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createTaskItem() : " + e.Message);
                m_objLogFile.Error("Stack Strace :: " + e.StackTrace);

            }
            finally
            {
                // The task and Items wrappers are released and set to null on every path,
                // including a failed row.
                if (objTask != null)
                {
                    Marshal.ReleaseComObject(objTask);
                }
                objTask = null;
                if (rdoItems != null)
                {
                    Marshal.ReleaseComObject(rdoItems);
                }
                rdoItems = null;
            }
        }
        #endregion
    }
}

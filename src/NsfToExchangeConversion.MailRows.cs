/*
 * Turns one Notes mail document into the values passed to createMailItem: the sender, the To, Cc
 * and Bcc lists, subject, body, a set of dates, priority, follow-up and receipt flags, and the
 * paths of attachments and document-link files. Each recipient list is built by trying item
 * sources in a fixed order and joining the non-blank entries with ';'. Directory-style names are
 * mapped through checkLDAPAddress or getFormattedID along the way. Most item reads sit in their
 * own try/catch, so a bad item is logged through m_objLogFile and left at its default while the
 * mail goes on. m_inlineImages, m_LDAPCheck, m_domainName and m_ExportFilter decide how bodies,
 * addresses, line breaks and links are handled, and the document's COM wrapper is released at the
 * end in every case.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Configuration;
using System.Linq;
using Domino;
using Microsoft.Win32;
using Redemption;
using log4net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        #region Mail
        /// <summary>
        /// Method used to export the mail item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addMailTableData(String attachmentPath, NotesDocument CurDocInbox, Int32 parentId, String FolderName, String FolderPath)
        {
            // These are declared before the outer try so that its catch block can still report the
            // subject, sender and creation date gathered up to the point of failure.
            String MessageTo = "";
            String MsgSubject = "";
            string strMailFrom = null;
            DateTime creationDateTime = DateTime.MinValue;

            try
            {
                string sFrom, sbccopyTo, sMsgContent, sIsDeleted;

                MessageTo = CurDocInbox.NoteID;

                // Starts false, so a document whose IsDeleted property cannot be read is exported
                // as not deleted; the error is logged and processing continues.
                bool bIsDeletedMessage = false;
                try
                {
                    bIsDeletedMessage = CurDocInbox.IsDeleted;
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[IsDeleted] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                string sMsgImportance = "";
                // The ConfidentialString value is passed through unchanged as the importance
                // argument of createMailItem; a missing item gives "".
                sMsgImportance = readMailAttribute(CurDocInbox, "ConfidentialString");

                // Holds the first value of the Form item, which createMailItem receives in its
                // reply-to position.
                String MsgReplyToDetails = readMailAttribute(CurDocInbox, "Form");

                // Sender sources are tried in order: Internet form, then From, then Principal.
                // Blank and "." both count as missing.
                strMailFrom = readMailAttribute(CurDocInbox, "INetFrom");
                if (strMailFrom == null || strMailFrom == "" || strMailFrom == ".")
                {
                    sFrom = readMailAttribute(CurDocInbox, "From");
                    strMailFrom = sFrom;
                    if (strMailFrom == null || strMailFrom == "" || strMailFrom == ".")
                    {
                        // If Principal is missing too, readMailAttribute returns "" rather than
                        // null, so strMailFrom can still be tested with Contains below.
                        strMailFrom = readMailAttribute(CurDocInbox, "Principal");
                    }
                }
                // Indexing AppSettings throws if the key is missing, and ToString is called on the
                // result; the outer catch then logs the mail as failed.
                string strSMTPEmailID = ConfigurationManager.AppSettings["EmailAddress"].ToString();
                // A sender still in directory form, such as "CN=Name/O=Org", is replaced by the
                // configured address whenever one is set.
                if (strMailFrom.Contains("CN=") && strSMTPEmailID != "" && strSMTPEmailID != null)
                {
                    strMailFrom = strSMTPEmailID;
                }
                // Strips the directory prefixes, so "CN=Name/OU=Dept/O=Org" becomes
                // "Name/Dept/Org". "C=" is removed last so that it does not cut into "CN=" first.
                strMailFrom = strMailFrom.Replace("CN=", "");
                strMailFrom = strMailFrom.Replace("OU=", "");
                strMailFrom = strMailFrom.Replace("O=", "");
                strMailFrom = strMailFrom.Replace("C=", "");
                
                #region SendTo
                // strSendTo starts as null, and C# string concatenation treats null as empty, so
                // the first append yields "a;" rather than failing.
                string strSendTo = null;
                String ssendToProperty = null;
                // Temp holds the first entry and is used only to pick the source, while temp holds
                // each entry in turn; the two names differ only in case.
                String Temp = null;
                String temp = null;

                try
                {
                    // GetItemValue is called again for each test and each entry instead of being
                    // kept in a local, so every loop pass makes two calls into the Notes
                    // interface. A value that is not an object array fails the cast and lands in
                    // the catch at the end of this block.
                    if (((Array)CurDocInbox.GetItemValue("InetSendTo")).Length > 0)
                    {
                        // Only the first entry decides the source: if it is blank or ".", the
                        // whole InetSendTo list is ignored even when later entries hold addresses.
                        ssendToProperty = ((Object[])CurDocInbox.GetItemValue("InetSendTo"))[0] as String;

                        // Blank or "." marks an empty Internet address list, so the
                        // directory-style SendTo list is used in its place.
                        if (ssendToProperty != null && ssendToProperty != "." && ssendToProperty!="")
                        {
                            // Each entry passes through checkLDAPAddress and is joined with ';',
                            // e.g. {"a@x", "b@y"} gives "a@x;b@y" after the trailing ';' is
                            // trimmed.
                            for (int i = 0; i < ((Array)CurDocInbox.GetItemValue("InetSendTo")).Length; i++)
                            {
                                temp = ((Object[])CurDocInbox.GetItemValue("InetSendTo"))[i] as String;
                                // Blank and "." entries are skipped, so {"a@x", ".", "b@y"} still
                                // gives "a@x;b@y".
                                if (temp != null && temp != "" && temp != ".")
                                {
                                    // With m_LDAPCheck off this returns the entry as is; with it
                                    // on, an entry without "CN=" is also returned unchanged.
                                    temp = checkLDAPAddress(temp);
                                    strSendTo = strSendTo + temp + ";";
                                }
                                temp = null;
                            }
                            // TrimEnd removes all trailing ';' characters, which here is the
                            // separator added after the last entry plus any that the entries
                            // themselves end with.
                            if (strSendTo != null && strSendTo != "")
                                strSendTo = strSendTo.TrimEnd(';');
                        }

                        else
                        {
                            // Reached when InetSendTo has entries but its first one is blank or
                            // "."; the directory-style SendTo list is then read in the same way.
                            if (((Array)CurDocInbox.GetItemValue("SendTo")).Length > 0)
                            {
                                Temp = ((Object[])CurDocInbox.GetItemValue("SendTo"))[0] as String;
                                if (Temp != null && Temp != "." && Temp != "")
                                {
                                    for (int i = 0; i < ((Array)CurDocInbox.GetItemValue("SendTo")).Length; i++)
                                    {
                                        temp = ((Object[])CurDocInbox.GetItemValue("SendTo"))[i] as String;

                                        // Unlike the InetSendTo loop, only null is skipped here,
                                        // so an empty entry still adds an empty slot between
                                        // separators.
                                        if (temp != null)
                                        {
                                            temp = checkLDAPAddress(temp);
                                            strSendTo = strSendTo + temp + ";";
                                        }
                                        temp = null;
                                    }

                                    if (strSendTo != null && strSendTo != "")
                                        strSendTo = strSendTo.TrimEnd(';');
                                }
                            }
                            else
                            {
                                // Here the first InetSendTo value is blank or ".", so
                                // readMailAttribute yields "" or "" and checkLDAPAddress passes
                                // either one through; the second pass below then treats it as
                                // missing.
                                temp = checkLDAPAddress(readMailAttribute(CurDocInbox, "InetSendTo"));
                                strSendTo = temp;
                            }
                        }
                    }

                    // Second pass: anything that left the recipients null, "." or empty falls back
                    // to SendTo, including the case where InetSendTo has no entries at all.
                    if (strSendTo == null || strSendTo == "." || strSendTo == "")
                    {
                        if (((Array)CurDocInbox.GetItemValue("SendTo")).Length > 0)
                        {
                            Temp = ((Object[])CurDocInbox.GetItemValue("SendTo"))[0] as String;
                            // When SendTo has entries but the first is blank or ".", neither
                            // branch assigns, and strSendTo keeps the null, "" or "." it arrived
                            // with.
                            if (Temp != null && Temp != "." && Temp != "")
                            {
                                for (int i = 0; i < ((Array)CurDocInbox.GetItemValue("SendTo")).Length; i++)
                                {
                                    temp = ((Object[])CurDocInbox.GetItemValue("SendTo"))[i] as String;

                                    // Only null entries are skipped, so {"a", "", "b"} gives
                                    // "a;;b" after the trim.
                                    if (temp != null)
                                    {
                                        temp = checkLDAPAddress(temp);
                                        strSendTo = strSendTo + temp + ";";
                                    }
                                    temp = null;
                                }

                                if (strSendTo != null && strSendTo != "")
                                    strSendTo = strSendTo.TrimEnd(';');
                            }
                        }
                        else
                        {
                            // Recipients become "" rather than null when SendTo is empty, so
                            // createMailItem gets an empty string.
                            strSendTo = "";
                        }
                    }

                }
                catch (Exception ex)
                {
                    // A failure here leaves strSendTo with whatever was built before it, possibly
                    // null, and the mail is still created.
                    m_objLogFile.Error("addMailTableData[SendTo] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                #endregion SendTo
                
                #region CopyTo
                string strCopyTo = null;
                String scopyToProperty = null;
                Temp = null;
                temp = null;

                try
                {
                    // Carbon-copy sources are tried in a fixed order, InetCopyTo, CopyTo,
                    // AltCopyTo, EnterCopyTo; each later source is read only while the result is
                    // still null, "." or empty.
                    if (((Array)CurDocInbox.GetItemValue("InetCopyTo")).Length > 0)
                    {
                        // As with the recipients, only the first entry decides whether the
                        // InetCopyTo list is used at all.
                        scopyToProperty = ((Object[])CurDocInbox.GetItemValue("InetCopyTo"))[0] as String;
                        if (scopyToProperty != null && scopyToProperty != "." && scopyToProperty != "")
                        {

                            for (int i = 0; i < ((Array)CurDocInbox.GetItemValue("InetCopyTo")).Length; i++)
                            {
                                temp = ((Object[])CurDocInbox.GetItemValue("InetCopyTo"))[i] as String;


                                if (temp != null && temp != "" && temp != ".")
                                {
                                    // Internet copy addresses go through getFormattedID, which
                                    // keeps only the part inside angle brackets, while the later
                                    // fallbacks go through checkLDAPAddress.
                                    temp = getFormattedID(temp);
                                    strCopyTo = strCopyTo + temp + ";";
                                }
                                temp = null;
                            }

                            if (strCopyTo != null && strCopyTo != "")
                                strCopyTo = strCopyTo.TrimEnd(';');
                        }
                        else
                        {
                            // Reached when the first InetCopyTo entry is blank or ".";
                            // getFormattedID leaves "" and "." unchanged, so the CopyTo fallback
                            // runs next.
                            temp = getFormattedID(readMailAttribute(CurDocInbox, "InetCopyTo"));
                            strCopyTo = temp;
                        }
                    }

                    if (strCopyTo == null || strCopyTo == "." || strCopyTo == "")
                    {

                        // CopyTo is read here through GetItemValue directly, not through
                        // readMailAttribute, so a failing read ends the whole Cc block in its
                        // catch and skips AltCopyTo and EnterCopyTo.
                        if (((Array)CurDocInbox.GetItemValue("CopyTo")).Length > 0)
                        {
                            Temp = ((Object[])CurDocInbox.GetItemValue("CopyTo"))[0] as String;

                            if (Temp != null && Temp != "." && Temp != "")
                            {

                                for (int i = 0; i < ((Array)CurDocInbox.GetItemValue("CopyTo")).Length; i++)
                                {
                                    temp = ((Object[])CurDocInbox.GetItemValue("CopyTo"))[i] as String;

                                    if (temp != null)
                                    {
                                        temp = checkLDAPAddress(temp);
                                        // strCopyTo may already be "." from the InetCopyTo
                                        // fallback, so {"a", "b"} yields ".a;b" here; the
                                        // Trim('.') after this block removes the leading dot.
                                        strCopyTo = strCopyTo + temp + ";";
                                    }
                                    temp = null;
                                }

                                if (strCopyTo != null && strCopyTo != "")
                                    strCopyTo = strCopyTo.TrimEnd(';');



                            }
                            else
                            {
                                // This fallback reads the first InetCopyTo value, not CopyTo; when
                                // that value was blank or ".", the result stays "" or "." and
                                // AltCopyTo is tried next.
                                temp = checkLDAPAddress(readMailAttribute(CurDocInbox, "InetCopyTo"));
                                strCopyTo = temp;
                            }
                        }
                    }

                    if (strCopyTo == null || strCopyTo == "." || strCopyTo == "")
                    {
                        // AltCopyTo and EnterCopyTo skip blank and "." entries, unlike the CopyTo
                        // loop, which skips only null.
                        if (((Array)CurDocInbox.GetItemValue("AltCopyTo")).Length > 0)
                        {
                            Temp = ((Object[])CurDocInbox.GetItemValue("AltCopyTo"))[0] as String;
                            if (Temp != null && Temp != "." && Temp != "")
                            {
                                for (int i = 0; i < ((Array)CurDocInbox.GetItemValue("AltCopyTo")).Length; i++)
                                {
                                    temp = ((Object[])CurDocInbox.GetItemValue("AltCopyTo"))[i] as String;
                                    if (temp != null && temp != "" && temp != ".")
                                    {
                                        temp = checkLDAPAddress(temp);
                                        strCopyTo = strCopyTo + temp + ";";
                                    }
                                    temp = null;
                                }

                                if (strCopyTo != null && strCopyTo != "")
                                    strCopyTo = strCopyTo.TrimEnd(';');

                            }
                            else
                            {
                                // Reached when the first AltCopyTo entry is blank or ".";
                                // readMailAttribute returns that same value, or "" for a
                                // non-string, so the EnterCopyTo step still runs.
                                temp = checkLDAPAddress(readMailAttribute(CurDocInbox, "AltCopyTo"));
                                strCopyTo = temp;
                            }
                        }
                    }

                    if (strCopyTo == null || strCopyTo == "." || strCopyTo == "")
                    {
                        // EnterCopyTo is the last source; if it also gives nothing usable,
                        // strCopyTo stays null, "" or ".", and the Trim below acts only on a
                        // non-empty value.
                        if (((Array)CurDocInbox.GetItemValue("EnterCopyTo")).Length > 0)
                        {
                            Temp = ((Object[])CurDocInbox.GetItemValue("EnterCopyTo"))[0] as String;
                            if (Temp != null && Temp != "." && Temp != "")
                            {

                                for (int i = 0; i < ((Array)CurDocInbox.GetItemValue("EnterCopyTo")).Length; i++)
                                {
                                    temp = ((Object[])CurDocInbox.GetItemValue("EnterCopyTo"))[i] as String;
                                    if (temp != null && temp != "" && temp != ".")
                                    {
                                        temp = checkLDAPAddress(temp);
                                        strCopyTo = strCopyTo + temp + ";";
                                    }
                                    temp = null;
                                }

                                if (strCopyTo != null && strCopyTo != "")
                                    strCopyTo = strCopyTo.TrimEnd(';');

                            }
                            else
                            {
                                temp = checkLDAPAddress(readMailAttribute(CurDocInbox, "EnterCopyTo"));
                                strCopyTo = temp;
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // The log tag names InetCopyTo, but this catch covers every Cc source above.
                    m_objLogFile.Error("addMailTableData[InetCopyTo] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                // Strips leading and trailing dots, so a lone "." left by a fallback becomes "".
                if ((strCopyTo != null) && (strCopyTo != ""))
                    strCopyTo = strCopyTo.Trim('.');
                #endregion CopyTo

                #region bccCopyTo
                string strbccCopyTo = null;
                Temp = null;
                temp = null;
                sbccopyTo = null;

                try
                {
                    // An item with no entries gives "", so on this path Bcc is set to "" rather
                    // than being left null as To and Cc can be.
                    if (((Array)CurDocInbox.GetItemValue("BlindCopyTo")).Length > 0)
                    {
                        Temp = ((Object[])CurDocInbox.GetItemValue("BlindCopyTo"))[0] as String;

                        // sbccopyTo is always null at this point, so this test depends only on
                        // Temp.
                        if (Temp != null && sbccopyTo != "")
                        {
                            // Each entry keeps its full hierarchy minus the prefixes, so "CN=Ann
                            // Lee/OU=Sales/O=Org" is added as "Ann Lee/Sales/Org;".
                            for (int i = 0; i < ((Array)CurDocInbox.GetItemValue("BlindCopyTo")).Length; i++)
                            {
                                temp = ((Object[])CurDocInbox.GetItemValue("BlindCopyTo"))[i] as String;

                                if (temp != null && temp != "" && temp != ".")
                                {
                                    // Blind copies are never mapped to e-mail addresses; only the
                                    // directory prefixes are removed. "C=" is removed last so the
                                    // "OU=" and "O=" prefixes, which do not contain it, are
                                    // handled first.
                                    temp = temp.Replace("CN=", "");
                                    temp = temp.Replace("OU=", "");
                                    temp = temp.Replace("O=", "");
                                    temp = temp.Replace("C=", "");

                                    strbccCopyTo = strbccCopyTo + temp + ";";
                                }
                                temp = null;
                            }

                            // If every entry was blank or ".", the list becomes "" rather than
                            // null.
                            if (strbccCopyTo != null && strbccCopyTo != "")
                                strbccCopyTo = strbccCopyTo.TrimEnd(';');
                            else
                                strbccCopyTo = "";
                        }
                        else
                        {

                            // Reached only when the first value is not a string; readMailAttribute
                            // turns that same first value into "", so strbccCopyTo ends up "".
                            strbccCopyTo = readMailAttribute(CurDocInbox, "BlindCopyTo");
                        }
                    } else
                        strbccCopyTo = "";
                }
                catch (Exception ex)
                {
                    // A failure leaves strbccCopyTo null, or partly built with its trailing ';',
                    // and the mail continues.
                    m_objLogFile.Error("addMailTableData[BlindCopyTo] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                #endregion bccCopyTo
                
                // Passed to createMailItem as its last argument; this method adds nothing to it.
                ArrayList objArrList = new ArrayList();

                // A missing Subject item gives "", so MsgSubject is never null when the logs below
                // use it.
                MsgSubject = readMailAttribute(CurDocInbox, "Subject");

                string strBodyContentType = null;
                string strBodyContentForRTF = null;
                // With inline images, the body and attachments go through the native reader keyed
                // by the note ID parsed as hex, e.g. "8FA" becomes 2298. The body strings stay
                // null in that case.
                if (m_inlineImages)
                {
                    string bodyNoteID = CurDocInbox.NoteID;
                    // Int32.Parse throws on text that is not hexadecimal; the outer catch then
                    // logs the whole mail as failed and createMailItem is not called.
                    int bodyDocID = Int32.Parse(bodyNoteID,
                            System.Globalization.NumberStyles.HexNumber);
                    // When m_notesReader is null, neither path reads the body, and the mail is
                    // created with a null body and a null content type.
                    if (m_notesReader != null)
                    {
                        m_notesReader.AddBodyNAttachments(bodyDocID);
                        // Errors reported through ErrorMsg are only logged; the mail is still
                        // created afterwards.
                        if (m_notesReader.ErrorMsg != null && m_notesReader.ErrorMsg != "")
                            m_objLogFile.Error("NsfToPstConversion class -> "
                                + "ReadDocumentCPP()-> " + m_notesReader.ErrorMsg);
                    }
                }
                else
                {
                    // Only the first value of Body is read, as text, through readMailAttribute.
                    sMsgContent = readMailAttribute(CurDocInbox, "Body");
                    // readMailAttribute returns "" for a missing item, so the $Body item is tried
                    // only when Body is absent or empty.
                    if (sMsgContent == "")
                        sMsgContent = readMailAttribute(CurDocInbox, "$Body");

                    if (sMsgContent == null)
                    {
                        strBodyContentForRTF = "";
                        strBodyContentType = "";
                    }
                    else
                    {
                        // Any body read here, including an empty one, is labelled PLAINTEXT.
                        strBodyContentType = "PLAINTEXT";
                        strBodyContentForRTF = sMsgContent;

                        if (m_ExportFilter.DisableLineWrapper)
                        {
                            // Removes only Environment.NewLine pairs ("\r\n" on Windows); a lone
                            // "\n" or "\r" is kept.
                            strBodyContentForRTF = strBodyContentForRTF.Replace(Environment.NewLine, "");
                        }
                    }
                }

                sIsDeleted = "False";

                DateTime ReceivedTime = DateTime.MinValue;
                try
                {
                    // PostedDate is read after DeliveredDate and overwrites it whenever it is
                    // present, so the posted date takes priority as the creation time.
                    if (!((Object[])CurDocInbox.GetItemValue("DeliveredDate"))[0].Equals(DBNull.Value))
                    {
                        // If the item yields no values, [0] throws and the catch logs it, leaving
                        // creationDateTime unchanged.
                        if (!String.IsNullOrEmpty(((Object[])CurDocInbox.GetItemValue("DeliveredDate"))[0].ToString()))
                        {
                            // A cast to DateTime throws if the item holds a non-date value; the
                            // per-field catch logs it and keeps the earlier value.
                            creationDateTime = (DateTime)((Object[])CurDocInbox.GetItemValue("DeliveredDate"))[0];
                        }
                        else
                            creationDateTime = DateTime.MinValue;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[DeliveredDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                try
                {
                    if (!((Object[])CurDocInbox.GetItemValue("PostedDate"))[0].Equals(DBNull.Value))
                    {
                        // A PostedDate whose first value prints as empty resets creationDateTime
                        // to MinValue and discards a DeliveredDate read just before. With both
                        // set, e.g. DeliveredDate 10:05 and PostedDate 10:00, the result is 10:00.
                        if (!String.IsNullOrEmpty(((Object[])CurDocInbox.GetItemValue("PostedDate"))[0].ToString()))
                        {
                            creationDateTime = (DateTime)((Object[])CurDocInbox.GetItemValue("PostedDate"))[0];
                        }
                        else
                            creationDateTime = DateTime.MinValue;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[PostedDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                // The remaining date items follow the same pattern, each into its own local that
                // stays DateTime.MinValue when the item is missing, DBNull or unreadable.
                DateTime dtForwardedDate = DateTime.MinValue;
                try
                {
                    if (!((Object[])CurDocInbox.GetItemValue("ForwardedDate"))[0].Equals(DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])CurDocInbox.GetItemValue("ForwardedDate"))[0].ToString()))
                        {
                            dtForwardedDate = (DateTime)((Object[])CurDocInbox.GetItemValue("ForwardedDate"))[0];
                        }
                        else
                            dtForwardedDate = DateTime.MinValue;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[ForwardedDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                DateTime dtOriginalModTime = DateTime.MinValue;
                try
                {
                    if (!((Object[])CurDocInbox.GetItemValue("OriginalModTime"))[0].Equals(DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])CurDocInbox.GetItemValue("OriginalModTime"))[0].ToString()))
                        {
                            dtOriginalModTime = (DateTime)((Object[])CurDocInbox.GetItemValue("OriginalModTime"))[0];
                        }
                        else
                            dtOriginalModTime = DateTime.MinValue;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[OriginalModTime] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                DateTime dtSentToRepositoryDate = DateTime.MinValue;
                try
                {
                    if (!((Object[])CurDocInbox.GetItemValue("SentToRepository"))[0].Equals(DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])CurDocInbox.GetItemValue("SentToRepository"))[0].ToString()))
                        {
                            dtSentToRepositoryDate = (DateTime)((Object[])CurDocInbox.GetItemValue("SentToRepository"))[0];
                        }
                        else
                            dtSentToRepositoryDate = DateTime.MinValue;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[SentToRepositoryDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                DateTime dtRevisionsDate = DateTime.MinValue;
                try
                {
                    // Only the first value of $Revisions is used.
                    if (!((Object[])CurDocInbox.GetItemValue("$Revisions"))[0].Equals(DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])CurDocInbox.GetItemValue("$Revisions"))[0].ToString()))
                        {
                            dtRevisionsDate = (DateTime)((Object[])CurDocInbox.GetItemValue("$Revisions"))[0];
                        }
                        else
                            dtRevisionsDate = DateTime.MinValue;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[RevisionsDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                DateTime dtDisplayDate = DateTime.MinValue;
                try
                {
                    if (!((Object[])CurDocInbox.GetItemValue("DisplayDate"))[0].Equals(DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])CurDocInbox.GetItemValue("DisplayDate"))[0].ToString()))
                        {
                            dtDisplayDate = (DateTime)((Object[])CurDocInbox.GetItemValue("DisplayDate"))[0];
                        }
                        else
                            dtDisplayDate = DateTime.MinValue;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[DisplayDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                DateTime dtDocCreatedDate = DateTime.MinValue;
                try
                {
                    // Created comes back as an object from the COM interface and is unboxed to
                    // DateTime.
                    dtDocCreatedDate = (DateTime)CurDocInbox.Created;
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[DocCreatedDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                // These start at 0, 0 and false and change only for the item values handled below.
                int iDeliveryPriority = 0;
                int iFollowUpStatus = 0;
                bool bIsReturnReceipt = false;

                // Only the first Received value is read; a missing item gives "".
                string sReceivedTime = readMailAttribute(CurDocInbox, "Received");
                string sTimeZone = null;
                // The time-zone text is taken from the last ';' part of the Received header: the
                // piece after the last '-', as "0500" for "...; 10 Jan 2013 10:00:00 -0500", or
                // without '-', the piece after the last '+'.
                if (sReceivedTime != "" && sReceivedTime != null)
                {
                    string[] m_lstStatus = null;

                    m_lstStatus = sReceivedTime.Split(';');

                    // Without any ';', Split returns the whole header as one part, and that part
                    // is used as the last one.
                    string lisreceivedtime = m_lstStatus[m_lstStatus.Length - 1];

                    // A '-' anywhere in the last part decides the split, so "10-Jan-2013 10:00
                    // +0100" gives "2013 10:00 +0100" rather than "0100".
                    if (lisreceivedtime.Contains("-"))
                    {

                        m_lstStatus = lisreceivedtime.Split('-');

                        sTimeZone = m_lstStatus[m_lstStatus.Length - 1];

                    }
                    else
                    {
                        // When neither sign is present, Split returns the whole part, so sTimeZone
                        // is the full text after the last ';'.
                        m_lstStatus = lisreceivedtime.Split('+');

                        sTimeZone = m_lstStatus[m_lstStatus.Length - 1];
                    }
                }
                else
                {
                    // Leaves sTimeZone as "" (or null) when there is no Received header.
                    sTimeZone = sReceivedTime;
                }

                // Starts as "" so that a failed Size read passes "" to createMailItem.
                string strMsgSize = "";
                try
                {
                    // Size is reported with a " KB" suffix but the number is written out as is,
                    // without conversion.
                    strMsgSize = CurDocInbox.Size.ToString() + " KB";
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[Size] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                // Stays null when the mail has no $File item or inline images are on, and no
                // document links are added.
                ArrayList arrMailAttachments = null;

                // Check for attachments
                if (CurDocInbox.HasItem("$File"))
                {
                    // Attachments are read here only when inline images are off, because the
                    // native reader already handles them otherwise.
                    if (!m_inlineImages)
                        arrMailAttachments = getMailAttachments(CurDocInbox, FolderName
                            ,attachmentPath, MsgSubject);
                }

                //Read DocLink
                if (m_ExportFilter.AllowDocLinks)
                {
                    try
                    {
                        if (CurDocInbox.HasItem("$Links"))
                        {
                            ArrayList m_NDLPathList;

                            // Document links are added to the same list as file attachments, as
                            // paths to generated link files.
                            readDocLinkMails(CurDocInbox, MsgSubject, out m_NDLPathList);

                            if (m_NDLPathList.Count > 0)
                            {
                                // The list is created here when no file attachments were read, so
                                // a mail that has only links still gets an attachment list.
                                if (arrMailAttachments == null) arrMailAttachments = new ArrayList();
                                foreach (string s in m_NDLPathList)
                                {
                                    arrMailAttachments.Add(s);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("addMailTableData [DocLink] Exception : " + ex.Message);
                        m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                    }
                }

                string strDeliveryPriority = null;
                // A missing item gives "", which getDeliveryPriority receives like any other
                // value.
                strDeliveryPriority = readMailAttribute(CurDocInbox, "DeliveryPriority");

                // The current value (0) is passed in as the starting value for
                // getDeliveryPriority.
                iDeliveryPriority = getDeliveryPriority(iDeliveryPriority, strDeliveryPriority);

                string strFollowUpStatus = readMailAttribute(CurDocInbox, "FollowUpStatus");

                // Values outside "1" to "3" leave the follow-up status at 0.
                switch (strFollowUpStatus)
                {
                    // Matching is exact, so text such as " 1" or "01" falls to the default case.
                    case "1": iFollowUpStatus = (int)ShieldMessageStatus.Delivered;
                        break;
                    case "2": iFollowUpStatus = (int)ShieldMessageStatus.Read;
                        break;
                    case "3": iFollowUpStatus = (int)ShieldMessageStatus.NoTrackingRequested;
                        break;
                    default:
                        break;
                }

                string strReturnReceipt = readMailAttribute(CurDocInbox, "ReturnReceipt");

                // Any value other than "0" or "1" leaves the receipt flag false.
                switch (strReturnReceipt)
                {
                    case "0": bIsReturnReceipt = false;
                        break;
                    case "1": bIsReturnReceipt = true;
                        break;
                    default:
                        break;
                }
                // Follow-up values stay at default(DateTime), which equals DateTime.MinValue, when
                // the item is DBNull.
                DateTime dtFollowUpDate = default(DateTime);
                DateTime dtFollowUpTime = default(DateTime);

                try
                {
                    // Date and time are read as separate items, each with the same DBNull and
                    // empty-text checks as the dates above.
                    if (!((Object[])CurDocInbox.GetItemValue("FollowUpDate"))[0].Equals(DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])CurDocInbox.GetItemValue("FollowUpDate"))[0].ToString()))
                        {
                            dtFollowUpDate = (DateTime)((Object[])CurDocInbox.GetItemValue("FollowUpDate"))[0];
                        }
                        else
                            dtFollowUpDate = DateTime.MinValue;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[dtFollowUpDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                try
                {
                    if (!((Object[])CurDocInbox.GetItemValue("FollowUpTime"))[0].Equals(DBNull.Value))
                    {
                        if (!String.IsNullOrEmpty(((Object[])CurDocInbox.GetItemValue("FollowUpTime"))[0].ToString()))
                        {
                            dtFollowUpTime = (DateTime)((Object[])CurDocInbox.GetItemValue("FollowUpTime"))[0];
                        }
                        else
                            dtFollowUpTime = DateTime.MinValue;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[FollowUpTime] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                // ReceivedTime is still DateTime.MinValue here, and sIsDeleted is always "False";
                // the real deleted state is passed separately in bIsDeletedMessage.
                createMailItem(sTimeZone, creationDateTime, MsgReplyToDetails
                    , strMailFrom, strSendTo, strCopyTo, strbccCopyTo, MsgSubject, strBodyContentForRTF
                    , strBodyContentType, bIsDeletedMessage, arrMailAttachments
                    , sIsDeleted, iDeliveryPriority, iFollowUpStatus, bIsReturnReceipt, ReceivedTime
                    , dtFollowUpDate, dtFollowUpTime, dtForwardedDate, dtOriginalModTime,
                    dtSentToRepositoryDate, dtRevisionsDate, dtDisplayDate, dtDocCreatedDate
                    , sMsgImportance, objArrList);

            }
            catch (Exception ex)
            {
                // Reached for failures outside the inner guards, such as the AppSettings read, the
                // hex parse of the note ID or createMailItem itself.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion  -> "
                        + "addMailTableData() : " + ex.Message);
                m_objLogFile.Error(" Stack Trace :: " + ex.StackTrace);
                m_objLogFile.Error("");
                // m_objDestFolder is reported here, not the FolderName parameter; the name is ""
                // when that field is null.
                m_objLogFile.Error("Folder Name   :: " + (m_objDestFolder != null ? m_objDestFolder.Name : ""));
                // MsgSubject starts as "" so this works even when the failure happens before the
                // subject is read.
                m_objLogFile.Error(" Subject Name :: " + MsgSubject.ToString());
                // Records the mail in the migration log; creationDateTime.ToString() gives the
                // text of DateTime.MinValue when no date was read before the failure.
                updateMigrationLogFile(m_strNsfFolderPath, MsgSubject, 
                    strMailFrom,
                    creationDateTime.ToString(),
                    "addMailTableData() : " + ex.Message,
                    CurDocInbox.NoteID.ToString());
            }
            finally
            {
                if (CurDocInbox != null)
                {
                    // Releases the COM wrapper of every processed document, even on failure. The
                    // caller must not use the document after this call.
                    Marshal.ReleaseComObject(CurDocInbox);
                }
                // Setting the parameter to null affects only this method's copy; the caller's
                // reference still points at the released wrapper.
                CurDocInbox = null;
            }
        }
        #endregion Mail

        #region Contact
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getFormattedID(String emailID)
        {
            try
            {
                if (emailID != "" && emailID != null)
                    if (emailID.Contains("<") && emailID.Contains(">"))
                    {
                        int startIndex = emailID.IndexOf("<");
                        emailID = emailID.Substring(startIndex + 1);
                        emailID = emailID.TrimEnd('>');
                    }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFToPSTConversion -> getFormattedID ->" + ex.Message + ex.StackTrace);
            }
            return emailID;
        }
        #endregion Contact

        #region Utilities
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String checkLDAPAddress(String emailAddress)
        {
            // Starts as "", which is what the method returns for inputs that match no branch or
            // that throw.
            string OutputAddress = "";

            try
            {
                // When the check is off, addresses pass through unchanged, including null.
                if (!m_LDAPCheck)
                    return emailAddress;

                String tempEmail = emailAddress;

                String tempCopyTo = tempEmail;
                // Input containing "CN=" but no "/" falls through both branches, so the result is
                // "".
                if (tempEmail.Contains("CN=") == true)
                {
                    int indexCN = tempEmail.IndexOf("CN=");
                    if (tempEmail.Contains("/"))
                    {
                        // The '/' is searched from the "CN=" position on. For "O=Org/CN=Ann" there
                        // is none after it, so IndexOf gives -1, the length goes negative,
                        // Substring throws and "" is returned.
                        int indexForward = tempEmail.IndexOf("/", indexCN);
                        // The name runs from after "CN=" to the next "/". For "CN=Ann Lee/O=Org"
                        // that gives "Ann Lee", which becomes "Ann.Lee@" plus the domain.
                        string tempStr = tempCopyTo.Substring(indexCN + 3, indexForward - indexCN - 3);
                        // For "CN=/O=Org" the name is empty, and the whole input is returned as
                        // is.
                        if (tempStr != "")
                        {
                            tempStr = str_LDAPreplace(tempStr);

                            tempStr = tempStr + "@";
                            // With m_domainName null, string concatenation leaves "Ann.Lee@" with
                            // nothing after the '@'.
                            tempStr += m_domainName;
                            // Only the part from "CN=" to the next '/' is used; the rest of the
                            // hierarchy is dropped, and so is any text before "CN=".
                            OutputAddress = OutputAddress + tempStr ;
                        }
                        else
                        {
                            OutputAddress += tempEmail;
                        }
                    }
                }
                else
                {
                    OutputAddress += tempEmail;
                }
            }

            catch (Exception ex)
            {
                m_objLogFile.Error("checkLDAPAddress -> " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            // A null input throws at Contains; the error is logged and "" is returned.
            return OutputAddress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private String str_LDAPreplace(String emailAddress)
        {
            // Returns "" for null input, because ToCharArray throws and the catch logs it.
            string strAddress = "";
            try
            {
                char[] arrayCharEmail;
                arrayCharEmail = emailAddress.ToCharArray();
                // Each space becomes one dot, so "Ann  Lee" with two spaces gives "Ann..Lee"; tabs
                // and other whitespace are kept.
                for (int k = 0; k < arrayCharEmail.Length; k++)
                {
                    // Spaces become dots, so "Ann Lee" becomes "Ann.Lee". Other characters are
                    // kept as they are.
                    if (arrayCharEmail[k] != ' ')
                        strAddress = strAddress + arrayCharEmail[k];
                    else
                        strAddress = strAddress + ".";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("str_LDAPreplace -> " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return strAddress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private String readMailAttribute(NotesDocument docMailDoc, String key)
        {
            String strValue = null;
            try
            {
                // Only the first value of a multi-value item is read, and a non-string value gives
                // "". A missing item or an empty array lands in the catch and also gives "".
                strValue = ((Object[])docMailDoc.GetItemValue(key))[0] as String;
                if (strValue == null)
                {
                    strValue = "";
                }
            }
            catch (Exception ex)
            {
                // A failed read always yields "", so callers can compare the result with ""
                // without first checking for null.
                strValue = "";
                // Failures on CopyTo are not logged, because that item is often missing.
                if (key != "CopyTo")
                {
                    m_objLogFile.Error("NsfToExchangeConversion class -> "
                        + "readMailAttribute() :: " + ex.Message);
                    m_objLogFile.Error("Property Name :: " + key);
                }
            }

            return strValue;
        }
        #endregion Utilities

        #region DocLink
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void readDocLinkMails(NotesDocument CurDocInbox,
            String Subject, out ArrayList NDLPathList)
        {

            // Links are found through the rich-text navigator. For each one, the server, replica,
            // view and document IDs and the comment go to createNDLFile, which returns the path
            // that is added to NDLPathList.
            NotesRichTextItem rtitem = null;
            NotesRichTextNavigator rtnav = null;
            NotesRichTextDoclink rtdoc = null;

            String server = null;
            String comment = null;
            String display = null;
            String dbReplicaID = null;
            String viewUniversalID = null;
            String documentUniversalID = null;

            // The list is always created, so the caller may use Count even when reading fails.
            NDLPathList = null;
            NDLPathList = new ArrayList();
            try
            {
                // Links are read only from the Body item; a body that is not rich text throws on
                // the cast and is logged below.
                rtitem = (NotesRichTextItem)(CurDocInbox.GetFirstItem("Body"));
                rtnav = rtitem.CreateNavigator();
                // FindFirstElement reports whether any link exists; with none, the list stays
                // empty and no file is written.
                if (rtnav.FindFirstElement(RT_ELEM.RTELEM_TYPE_DOCLINK))
                {
                    rtdoc = (NotesRichTextDoclink)rtnav.GetFirstElement(RT_ELEM.RTELEM_TYPE_DOCLINK);

                    while (rtdoc != null)
                    {
                        string m_strNDLPath = null;
                        // Links without a server hint point to a local database.
                        if (rtdoc.ServerHint == "")
                        {
                            server = "Local";
                        }
                        else
                        {
                            server = rtdoc.ServerHint;
                        }

                        comment = rtdoc.DisplayComment;
                        display = rtdoc.HotSpotText;
                        dbReplicaID = rtdoc.DBReplicaID;
                        viewUniversalID = rtdoc.ViewUNID;
                        documentUniversalID = rtdoc.DocUNID;

                        // createNDLFile receives the server, the replica, view and document IDs
                        // and the link comment, and returns the written file's path through the
                        // out parameter.
                        createNDLFile(server, dbReplicaID, viewUniversalID,
                            documentUniversalID,
                            comment, out m_strNDLPath);

                        // The returned path is added as is, so the list holds one entry for each
                        // link reached.
                        NDLPathList.Add(m_strNDLPath);
                        try
                        {
                            // Stepping past the last link is expected to throw or return null;
                            // either one ends the loop while keeping the links already collected.
                            rtdoc = (NotesRichTextDoclink)rtnav.GetNextElement(RT_ELEM.RTELEM_TYPE_DOCLINK,
                                    1);
                        }
                        catch (Exception e2)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                // Links collected before a failure stay in NDLPathList, because the list is filled
                // as each link is processed.
                m_objLogFile.Error("NsfToExchangeConversion class -> readDocLinkMails() : "
                    + e1.Message);
                m_objLogFile.Error(" Stack Strace : " + e1.StackTrace);
                m_objLogFile.Debug("Subject Name :: " + Subject);
            }
        }
        #endregion DocLink

    }
}

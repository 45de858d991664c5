/*
 * Creates Exchange items in the current destination folder, m_objDestFolder, from rows of Lotus
 * Notes address-book data. A contact row becomes an RDOContactItem with names, e-mail addresses,
 * phones, business, home and other addresses, a picture and attachments. A distribution-list row
 * becomes an IPM.DistList item whose members get their e-mail addresses by a FullName lookup in
 * that same folder. Each saved item raises the shared contact counters, and each failure is
 * written to the migration log and to log4net. createJournalTypeFolders sets m_objDestFolder, and
 * items created after it go into that folder.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using log4net;
using log4net.Appender;
using Redemption;
using PrinoVex;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// This Function Will Create Contact Item in Exchange
        /// </summary>
        /// <param name="p_objDataRow">Datarow Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createContactItem(DataRow p_objDataRow)
        {
            // Declared outside the try so the finally block can release whichever COM objects were
            // obtained before a failure.
            Redemption.RDOContactItem objContactItem = null;
            Redemption.RDOItems objItems = null;
            Redemption.RDOAttachments objAttachments = null;
            try
            {
                try
                {
                    objItems = m_objDestFolder.Items;
                    // Adds a new item of the folder's default type and casts it to a contact. If
                    // the destination folder does not create contact items, the cast throws
                    // InvalidCastException, the outer catch logs it, and nothing is saved.
                    objContactItem = (Redemption.RDOContactItem)objItems.Add(m_objDestFolder.DefaultItemType);
                    // DataRow fields that hold DBNull turn into empty strings through ToString. A
                    // column name that is not in the table throws, and the whole contact is then
                    // skipped.
                    objContactItem.FirstName = p_objDataRow["FirstName"].ToString();
                    objContactItem.MiddleName = p_objDataRow["MiddleInitial"].ToString();
                    objContactItem.LastName = p_objDataRow["LastName"].ToString();
                    objContactItem.InternetFreeBusyAddress = p_objDataRow["InternetAddress"].ToString();

                    if (p_objDataRow["MailAddress"].ToString() != "")
                    {
                        objContactItem.Email1Address = p_objDataRow["MailAddress"].ToString();
                    }
                    else if (p_objDataRow["InternetAddress"].ToString() != "")
                    {
                        objContactItem.Email1Address = p_objDataRow["InternetAddress"].ToString();
                    }

                    // Each of the three Notes misc slots is read only when its value is non-empty.
                    // Its label picks the target, and ToUpper makes the match ignore case.
                    if (p_objDataRow["MiscPhone1"].ToString() != "")
                    {
                        // Labels with a matching contact property write into that property. The
                        // other known labels keep the value as a named custom field.
                        switch (p_objDataRow["MiscLabel1"].ToString().ToUpper())
                        {
                            // Any NickName set from a misc slot is replaced later by the
                            // AltFullName assignment, which always runs.
                            case "NICKNAME": objContactItem.NickName = p_objDataRow["MiscPhone1"].ToString();
                                break;                                                                                           
                            case "WORK2EMAIL": objContactItem.Email2Address = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "WORK3EMAIL": objContactItem.Email3Address = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            // The field name passed is the label exactly as stored, with its
                            // casing, not the uppercased text used for matching. A label
                            // "HomeEmail" therefore creates a field named "HomeEmail".
                            case "HOMEEMAIL": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "SCHOOLEMAIL": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "OTHEREMAIL": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;

                            // A slot value written here is kept, because the OfficePhoneNumber2
                            // fallback further down only fills Business2TelephoneNumber when it is
                            // still empty.
                            case "WORK2PHONE": objContactItem.Business2TelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "WORK3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;                            
                            case "HOME2PHONE": objContactItem.Home2TelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "HOME3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;                            
                            // BusinessFaxNumber is assigned again further down from
                            // OfficeFAXPhoneNumber or dspFax, and that assignment replaces the
                            // value written here.
                            case "WORKFAX2PHONE": objContactItem.BusinessFaxNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "WORKFAX3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;                            
                            case "ASSISTANTPHONE": objContactItem.AssistantTelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "ASSISTANT2PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "ASSISTANT3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "OTHERPHONE": objContactItem.OtherTelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "OTHERFAXPHONE": objContactItem.OtherFaxNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "SCHOOLPHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "ISDNPHONE": objContactItem.ISDNNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "HOMEURL": objContactItem.PersonalHomePage = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "SCHOOLURL": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "OTHERURL": objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            // An unrecognised label becomes a custom field named by the label.
                            // With no label at all, the field is named after the slot. For
                            // example, label "" with value "555-1234" gives field "MiscPhone1" =
                            // "555-1234", and label "Boat" gives field "Boat".
                            default: if (p_objDataRow["MiscLabel1"].ToString() == "")
                                    { objContactItem.set_Fields("MiscPhone1", p_objDataRow["MiscPhone1"].ToString()); }
                                    else { objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString()); }
                                break;
                        }
                    }

                    // The second slot uses the same mapping as the first. Because it runs later,
                    // it replaces a property or field of the same name that slot 1 set. For
                    // example, two slots both labelled OTHERPHONE leave slot 2's number.
                    if (p_objDataRow["MiscPhone2"].ToString() != "")
                    {
                        // Same label table as slot 1. Keep the three switch blocks in step when
                        // adding or changing a label.
                        switch (p_objDataRow["MiscLabel2"].ToString().ToUpper())
                        {
                            case "NICKNAME": objContactItem.NickName = p_objDataRow["MiscPhone2"].ToString();
                                break;                                              
                            case "WORK2EMAIL": objContactItem.Email2Address = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "WORK3EMAIL": objContactItem.Email3Address = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "HOMEEMAIL": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "SCHOOLEMAIL": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "OTHEREMAIL": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;

                            case "WORK2PHONE": objContactItem.Business2TelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "WORK3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "HOME2PHONE": objContactItem.Home2TelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "HOME3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "WORKFAX2PHONE": objContactItem.BusinessFaxNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "WORKFAX3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "ASSISTANTPHONE": objContactItem.AssistantTelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "ASSISTANT2PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "ASSISTANT3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "OTHERPHONE": objContactItem.OtherTelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "OTHERFAXPHONE": objContactItem.OtherFaxNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "SCHOOLPHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "ISDNPHONE": objContactItem.ISDNNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "HOMEURL": objContactItem.PersonalHomePage = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "SCHOOLURL": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "OTHERURL": objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            // An empty label creates the field "MiscPhone2", so values from
                            // different slots without labels never collide.
                            default: if (p_objDataRow["MiscLabel2"].ToString() == "")
                                    { objContactItem.set_Fields("MiscPhone2", p_objDataRow["MiscPhone2"].ToString()); }
                                else { objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString()); }
                                break;
                        }
                    }

                    // The third slot runs last, so it wins over slots 1 and 2 when the same target
                    // is chosen.
                    if (p_objDataRow["MiscPhone3"].ToString() != "")
                    {
                        // Matching ignores case here as well, through ToUpper. The field name
                        // written is still the label as stored.
                        switch (p_objDataRow["MiscLabel3"].ToString().ToUpper())
                        {
                            case "NICKNAME": objContactItem.NickName = p_objDataRow["MiscPhone3"].ToString();
                                break;                                                             
                            case "WORK2EMAIL": objContactItem.Email2Address = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "WORK3EMAIL": objContactItem.Email3Address = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "HOMEEMAIL": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "SCHOOLEMAIL": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "OTHEREMAIL": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;

                            case "WORK2PHONE": objContactItem.Business2TelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "WORK3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "HOME2PHONE": objContactItem.Home2TelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "HOME3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "WORKFAX2PHONE": objContactItem.BusinessFaxNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "WORKFAX3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "ASSISTANTPHONE": objContactItem.AssistantTelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "ASSISTANT2PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "ASSISTANT3PHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "OTHERPHONE": objContactItem.OtherTelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "OTHERFAXPHONE": objContactItem.OtherFaxNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "SCHOOLPHONE": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "ISDNPHONE": objContactItem.ISDNNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "HOMEURL": objContactItem.PersonalHomePage = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "SCHOOLURL": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "OTHERURL": objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());   
                                break;
                            // An empty label creates the field "MiscPhone3". Otherwise the label
                            // text is the field name.
                            default: if (p_objDataRow["MiscLabel3"].ToString() == "")
                                    { objContactItem.set_Fields("MiscPhone3", p_objDataRow["MiscPhone3"].ToString()); }
                                else { objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString()); }
                                break;
                        }
                    }

                    // A direct cast. A DBNull or non-date value throws InvalidCastException, the
                    // outer catch handles it, and the contact is not saved. The source table must
                    // therefore supply DateTime values for both date columns; DateTime.MinValue
                    // marks an unset date, which is not written.
                    if (DateTime.MinValue != (DateTime)p_objDataRow["Anniversary"]) objContactItem.Anniversary = (DateTime)p_objDataRow["Anniversary"];
                    if (DateTime.MinValue != (DateTime)p_objDataRow["Birthday"]) objContactItem.Birthday = (DateTime)p_objDataRow["Birthday"];
                    objContactItem.Spouse = p_objDataRow["Spouse"].ToString();
                    objContactItem.AssistantName = p_objDataRow["Assistant"].ToString();
                    objContactItem.ManagerName = p_objDataRow["Manager"].ToString();
                    objContactItem.Children = p_objDataRow["Children"].ToString();
                    objContactItem.WebPage = p_objDataRow["WebSite"].ToString();
                    objContactItem.Department = p_objDataRow["Department"].ToString();
                    objContactItem.CompanyName = p_objDataRow["CompanyName"].ToString();
                    // Always assigned, even when AltFullName is empty, so it replaces any NickName
                    // that came from a misc slot.
                    objContactItem.NickName = p_objDataRow["AltFullName"].ToString();
                    // The Notes comment becomes the contact's body text.
                    objContactItem.Body = p_objDataRow["Comment"].ToString();
                    objContactItem.OfficeLocation = p_objDataRow["Location"].ToString();
                    objContactItem.Categories =  p_objDataRow["Categories"].ToString();
                    // These custom fields are always created, even when the source value is empty.
                    objContactItem.set_Fields("MailDomain", p_objDataRow["MailDomain"].ToString());
                    objContactItem.set_Fields("ShortName", p_objDataRow["ShortName"].ToString());
                    objContactItem.set_Fields("Personal Pager", p_objDataRow["PersPager"].ToString());
                    objContactItem.set_Fields("Phonetic Name", p_objDataRow["PhoneticName"].ToString());
                    // An empty JobTitle falls back to the DisplyJobTitle column. The column name
                    // must match the source table exactly as it is spelled here.
                    if (p_objDataRow["JobTitle"].ToString() != "")
                    { objContactItem.JobTitle = p_objDataRow["JobTitle"].ToString(); }
                    else { objContactItem.JobTitle = p_objDataRow["DisplyJobTitle"].ToString(); }

                    // Office or cell numbers prefer the main column and fall back to the matching
                    // dsp display column when the main one is empty.
                    if (p_objDataRow["CellPhoneNumber"].ToString() != "")
                    { objContactItem.MobileTelephoneNumber = p_objDataRow["CellPhoneNumber"].ToString(); }
                    else { objContactItem.MobileTelephoneNumber = p_objDataRow["dspCellPhone"].ToString(); }

                    objContactItem.PrimaryTelephoneNumber = p_objDataRow["primaryPhoneNumber"].ToString();
                    // The pager uses dspPager, then PhoneNumber_6, and below that PersPager as a
                    // third choice. For example, "" and "" and "555-9" end as PagerNumber "555-9".
                    if (p_objDataRow["dspPager"].ToString() != "")
                    { objContactItem.PagerNumber = p_objDataRow["dspPager"].ToString(); }
                    else { objContactItem.PagerNumber = p_objDataRow["PhoneNumber_6"].ToString(); }

                    // The office number, when present, is used before dspPhone.
                    if (p_objDataRow["OfficePhoneNumber"].ToString() != "")
                    { objContactItem.BusinessTelephoneNumber = p_objDataRow["OfficePhoneNumber"].ToString(); }
                    else { objContactItem.BusinessTelephoneNumber = p_objDataRow["dspPhone"].ToString(); }
                    // This only fills the value when no misc slot labelled WORK2PHONE has already
                    // set it.
                    if (objContactItem.Business2TelephoneNumber == "")
                    { objContactItem.Business2TelephoneNumber = p_objDataRow["OfficePhoneNumber2"].ToString(); }
                    // This always replaces any value set by a WORKFAX2PHONE misc slot.
                    if (p_objDataRow["OfficeFAXPhoneNumber"].ToString() != "")
                    { objContactItem.BusinessFaxNumber = p_objDataRow["OfficeFAXPhoneNumber"].ToString(); }
                    else { objContactItem.BusinessFaxNumber = p_objDataRow["dspFax"].ToString(); }
                    objContactItem.BusinessAddressCity = p_objDataRow["OfficeCity"].ToString();
                    objContactItem.BusinessAddressCountry = p_objDataRow["OfficeCountry"].ToString();
                    objContactItem.BusinessAddressPostalCode = p_objDataRow["OfficeZip"].ToString();
                    objContactItem.BusinessAddressState = p_objDataRow["OfficeState"].ToString();
                    objContactItem.BusinessAddressStreet = p_objDataRow["OfficeStreetAddress"].ToString();

                    // Home phone and home address come from the Notes columns that have no prefix.
                    objContactItem.HomeTelephoneNumber = p_objDataRow["PhoneNumber"].ToString();
                    // A HOME2PHONE misc slot value takes priority over HomePhoneNumber2.
                    if (objContactItem.Home2TelephoneNumber == "")
                    { objContactItem.Home2TelephoneNumber = p_objDataRow["HomePhoneNumber2"].ToString(); }
                    // This runs only after both the dspPager and PhoneNumber_6 choices turned out
                    // empty.
                    if (objContactItem.PagerNumber == "")
                    { objContactItem.PagerNumber = p_objDataRow["PersPager"].ToString(); }
                    objContactItem.HomeFaxNumber = p_objDataRow["HomeFaxPhoneNumber"].ToString();
                    objContactItem.HomeAddressCity = p_objDataRow["City"].ToString();
                    objContactItem.HomeAddressCountry = p_objDataRow["Country"].ToString();
                    objContactItem.HomeAddressPostalCode = p_objDataRow["Zip"].ToString();
                    objContactItem.HomeAddressState = p_objDataRow["State"].ToString();
                    objContactItem.HomeAddressStreet = p_objDataRow["StreetAddress"].ToString();

                    // The other address is copied field by field. Empty columns give empty
                    // properties.
                    objContactItem.OtherAddressCity = p_objDataRow["OtherCity"].ToString();
                    objContactItem.OtherAddressCountry = p_objDataRow["OtherCountry"].ToString();
                    objContactItem.OtherAddressPostalCode = p_objDataRow["OtherZip"].ToString();
                    objContactItem.OtherAddressState = p_objDataRow["OtherState"].ToString();
                    objContactItem.OtherAddressStreet = p_objDataRow["OtherStreetAddress"].ToString();
                    // A Title of "0" leaves the contact's title unset, and the same rule applies
                    // to Suffix below.
                    if (p_objDataRow["Title"].ToString() != "0")
                    { objContactItem.Title = p_objDataRow["Title"].ToString(); }

                    if (p_objDataRow["Suffix"].ToString() != "0")
                    { objContactItem.Suffix = p_objDataRow["Suffix"].ToString(); }

                    // ContactImage holds a file path that AddPicture reads. The attachment loop
                    // skips that same path so the picture is not added twice.
                    if (p_objDataRow["ContactImage"].ToString() != "")
                    {
                        objContactItem.AddPicture(p_objDataRow["ContactImage"].ToString());
                    }
                    //Attachments
                    string[] strAttachmentPaths;
                    // AttachmentString is a list of file paths separated by semicolons.
                    string strAttachmentString = p_objDataRow["AttachmentString"].ToString();
                    if (strAttachmentString != null && strAttachmentString != "")
                    {
                        // For example, "a.doc;b.pdf" splits into two paths, added at positions 1
                        // and 2.
                        strAttachmentPaths = strAttachmentString.Split(';'); //splitting for more than 1 attachment
                        objAttachments = objContactItem.Attachments;
                        for (int i = 0; i < strAttachmentPaths.Length; i++)
                        {
                            try
                            {
                                // Position i+1 follows the path's index in the split list,
                                // including the skipped picture entry. A path equal to
                                // ContactImage is not added.
                                if (strAttachmentPaths[i].ToString() != p_objDataRow["ContactImage"].ToString())
                                    objAttachments.Add(strAttachmentPaths[i].ToString(), 1, (i + 1), "");
                            }
                            catch (Exception Ex)
                            {
                                // A failed attachment is logged with the contact name and path.
                                // The loop then moves on, so one bad file does not lose the
                                // contact.
                                m_objLogFile.Error(" createContactItem()[objAttachments.Add(Attachment Path)] :: " + Ex.Message);
                                m_objLogFile.Error(" Full Name    :: " + objContactItem.FullName);
                                m_objLogFile.Error(" Attachment Name :: " + strAttachmentPaths[i].ToString());
                            }
                        }
                    }
                    // Counters rise only after Save returns, so contacts that fail are not
                    // counted.
                    objContactItem.Save();
                    m_iContactCnt++;
                    m_iPstContactCount++;
                }
                catch (Exception Ex)
                {
                    // The row's name and internet address go to the migration log. The exception
                    // is not rethrown, so the caller goes on to the next row.
                    updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["FullName"].ToString(),p_objDataRow["InternetAddress"].ToString(),"","createContactItem() : " + Ex.Message,"");
                    m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                    m_objLogFile.Error("NsfToExchangeConversion class -> createContactItem() : " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }
            }
            finally
            {
                #region FinallyBlock
                // The COM references are released in the finally block so each row frees its
                // Redemption objects whether or not it succeeded.
                if (objContactItem != null)
                {
                    Marshal.ReleaseComObject(objContactItem);
                }
                objContactItem = null;

                if (objItems != null)
                {
                    Marshal.ReleaseComObject(objItems);
                }
                objItems = null;
                #endregion FinallyBlock
            }
        }

        /// <summary>
        /// This Function will create distribution items
        /// </summary>
        /// <param name="p_objDataRow">DataRow object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createDistributionItem(DataRow p_objDataRow)
        {
            Redemption.RDODistListItem objDistListItem = null;
            try
            {
                // The IPM.DistList message class asks the folder for a distribution-list item,
                // whatever the folder's default type is.
                objDistListItem = (Redemption.RDODistListItem)((Redemption.RDOItems)m_objDestFolder.Items).Add("IPM.DistList");
                objDistListItem.Body = p_objDataRow["Comment"].ToString();
                objDistListItem.Categories = p_objDataRow["Categories"].ToString();
                // DLName comes from the Notes ListName column. That same value names the list in
                // the migration log when it fails.
                objDistListItem.DLName = p_objDataRow["ListName"].ToString();
                string strMembers = p_objDataRow["Members"].ToString();
                // A list with no members is still saved as an empty distribution list.
                if (strMembers != "")
                {
                    // getMemberList turns the Members string into member names.
                    string[] strMemberList = getMemberList(strMembers);
                    for (int j = 0; j < strMemberList.Length; j++)
                    {
                        string memberMailAddess;
                        // The address is looked up among items already in the destination folder.
                        // Contacts must therefore be created before the lists that refer to them,
                        // or the address comes back empty.
                        searchContact(strMemberList[j], out memberMailAddess);
                        // The member is added with the name from the list and the address found,
                        // which may be empty or null when the lookup failed.
                        objDistListItem.AddMemberEx(strMemberList[j], memberMailAddess, "");
                    }
                }
                // The contact total and the distribution-list count rise only after a successful
                // Save.
                objDistListItem.Save();
                m_iContactCnt++;
                m_iPstDistListCount++;
            }
            catch (Exception Ex)
            {
                // A failure anywhere, including in a member lookup, skips the whole list after
                // logging it under its ListName.
                updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["ListName"].ToString(), "", "", "createDistributionItem[While-Loop]() : " + Ex.Message, "");
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createDistributionItem() : " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }
            finally
            {
                // Only the list item is released here. The Items collection was fetched inline and
                // is not kept in a variable.
                if (objDistListItem != null)
                {
                    Marshal.ReleaseComObject(objDistListItem);
                }
                objDistListItem = null;
            }
        }

        /// <summary>
        /// Thid function will search members in distribution list
        /// </summary>
        /// <param name="MemberName">Name Of Member</param>
        /// <param name="EmailAddress">Email Address Of Member</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void searchContact(string MemberName, out string EmailAddress)
        {
            // Starts as null, so the caller gets null if the search throws before any assignment.
            EmailAddress = null;
            Redemption.RDOContactItem objContactItem = null;
            Redemption.RDOItems objItems = null;
            try
            {
                objItems = m_objDestFolder.Items;
                // Single quotes in the name are doubled so the filter stays valid. For example,
                // O'Brien gives [FullName] = 'O''Brien'. A null name searches for ''. Find returns
                // the first match only.
                objContactItem = (Redemption.RDOContactItem)objItems.Find("[FullName] = '" + (MemberName ?? "").Replace("'", "''") + "'");
                // A missing contact gives an empty address rather than null, which lets the caller
                // tell "not found" apart from a failed search.
                if (objContactItem != null)
                {
                    // Only the primary address is returned. Email2 and Email3 are never used for
                    // list members.
                    EmailAddress = objContactItem.Email1Address;
                }
                else
                { EmailAddress = ""; }
            }
            catch (Exception Ex)
            {
                // Errors are logged and swallowed, and EmailAddress keeps its null value.
                m_objLogFile.Error("NsfToExchangeConversion class -> searchContact() : " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// This Function will create Journal folders
        /// </summary>
        /// <param name="p_iParentId">Paent Folder Id of Current Folder</param>
        /// <param name="p_strFolderName">Folder Name</param>
        /// <param name="p_strFolderPath">Folder Path Of Current Folder</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createJournalTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                string strFolderName = p_strFolderName;

                // The first attempt resolves the folder name under the mailbox root through
                // createFolders as a journal folder. The result becomes the shared destination
                // used by the item-creation methods.
                m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, strFolderName, (int)ePSTFolderType.olFolderJournal);

                // The fallbacks below run only when createFolders returned null.
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        // A parent id of 0 means a top-level folder, added directly under the IPM
                        // root with the journal type.
                        m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(strFolderName, (int)ePSTFolderType.olFolderJournal);
                    }
                    else if (p_iParentId > 0)
                    {
                        string strParentId = null;
                        // m_objParentFolder is cleared before the path-based createFolders call
                        // below. With a negative parent id neither branch runs, and
                        // m_objDestFolder stays null.
                        m_objParentFolder = null;
                        strParentId = p_strFolderPath;

                        // With a non-zero parent, the full folder path is passed to createFolders
                        // in place of the bare name.
                        m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, strParentId, (int)ePSTFolderType.olFolderJournal);
                    }
                }
            }

            catch (Exception Ex)
            {
                // If createFolders throws before returning, m_objDestFolder keeps the folder it
                // held before this call. The error is only logged.
                m_objLogFile.Error("NsfToExchangeConversion class -> createJournalTypeFolders() : " + Ex.Message);
                m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }
    }
}

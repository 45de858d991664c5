/*
 * Builds Outlook contact and distribution-list items in the current destination folder, one per
 * DataRow, and creates journal-type folders in the destination store. createContactItem copies
 * name, e-mail, phone, address, misc-label, picture and attachment columns, using a fallback
 * column whenever the preferred one is empty. createDistributionItem looks up each member's e-mail
 * by calling searchContact against that same folder. All three item methods work on the shared
 * m_objDestFolder, so a caller must point it at the right folder first; createJournalTypeFolders
 * is one place where it is set. Successful saves raise shared counters, while failures are logged
 * and the row is skipped without rethrowing.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Win32;
#endregion

namespace PrinoVex.MailMigration
{
    #region class NsfToPstConversion
    /// <summary>
    /// This class converts NSF Data to PST Format
    /// </summary>
    internal partial class NsfToPstConversion
    {
        #region FUNCTIONS USED FOR CONTACT CONVERSION

        /// <summary>
        /// This function is used to create a contact item
        /// </summary>
        /// <param name="p_objDataRow">DataRow object</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void createContactItem(DataRow p_objDataRow)
        {
            // The three COM references start as null so the finally block can tell which ones were
            // actually obtained and release only those.
            Redemption.RDOContactItem objContactItem = null;
            Redemption.RDOItems objDestItems = null;
            Redemption.RDOAttachments objAttachments = null;

            try
            {
                // The Items collection is held in its own variable so the finally block can
                // release it as well as the new contact.
                objDestItems = m_objDestFolder.Items;
                // The new item takes the folder's default item type and is cast to a contact.
                // m_objDestFolder must therefore be a contacts folder; any other default type
                // makes this cast throw, and the outer catch logs the row.
                objContactItem = ((Redemption.RDOContactItem)objDestItems.Add(m_objDestFolder.DefaultItemType));

                // Columns are read through ToString, so a DBNull value becomes an empty string and
                // reaches the contact as an empty field instead of throwing.
                objContactItem.FirstName = p_objDataRow["FirstName"].ToString();
                objContactItem.MiddleName = p_objDataRow["MiddleInitial"].ToString();
                objContactItem.LastName = p_objDataRow["LastName"].ToString();
                // The free/busy address always comes from InternetAddress, whichever column ends
                // up supplying Email1 below.
                objContactItem.InternetFreeBusyAddress = p_objDataRow["InternetAddress"].ToString();

                // Email1 prefers MailAddress and falls back to InternetAddress. When both are
                // empty, Email1 is not assigned at all.
                if (p_objDataRow["MailAddress"].ToString() != "")
                {
                    objContactItem.Email1Address = p_objDataRow["MailAddress"].ToString();
                }
                else if (p_objDataRow["InternetAddress"].ToString() != "")
                {
                    objContactItem.Email1Address = p_objDataRow["InternetAddress"].ToString();
                }

                /* Handling Email address fields [Misc fields] */
                #region Handling Email Fields
                if (p_objDataRow["MiscPhone1"].ToString() != "")
                {
                    // Each of the three MiscPhone/MiscLabel slots passes through the same switch.
                    // The label is upper-cased only for matching, so "Work2Email" and "WORK2EMAIL"
                    // select the same case. The value then goes either to a dedicated contact
                    // property or, through set_Fields, to a field named by the label exactly as it
                    // is stored in the row.
                    switch (p_objDataRow["MiscLabel1"].ToString().ToUpper())
                    {
                        // The value column is called MiscPhone1, but the label decides what it
                        // holds; here the slot carries a nickname rather than a number.
                        case "NICKNAME":
                            objContactItem.NickName = p_objDataRow["MiscPhone1"].ToString();
                            break;

                        case "WORK2EMAIL":
                            // WORK2EMAIL and WORK3EMAIL map onto the contact's second and third
                            // e-mail slots. Email1 is reserved for the MailAddress/InternetAddress
                            // choice above.
                            objContactItem.Email2Address = p_objDataRow["MiscPhone1"].ToString();
                            break;

                        case "WORK3EMAIL":
                            objContactItem.Email3Address = p_objDataRow["MiscPhone1"].ToString();
                            break;

                        case "HOMEEMAIL":
                            {
                                // Labels with no matching contact property store their value as a
                                // field named by the original label text, so the value still ends
                                // up on the item.
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;
                        case "SCHOOLEMAIL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;
                        case "OTHEREMAIL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;
                        /* End Of Email Fields */

                        #region PHONE FIELDS
                        case "WORK2PHONE":
                            // Business2TelephoneNumber set here is later kept by the
                            // OfficePhoneNumber2 check, because that check only fills the property
                            // when it is still empty.
                            objContactItem.Business2TelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;

                        case "WORK3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;

                        case "HOME2PHONE":
                            // Home2TelephoneNumber set here takes priority over HomePhoneNumber2,
                            // which is applied further down only when this property is still
                            // empty.
                            objContactItem.Home2TelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case "HOME3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;

                        case "WORKFAX2PHONE":
                            objContactItem.BusinessFaxNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case "WORKFAX3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;

                        case "ASSISTANTPHONE":
                            objContactItem.AssistantTelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case "ASSISTANT2PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;
                        case "ASSISTANT3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;

                        case "OTHERPHONE":
                            objContactItem.OtherTelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case "OTHERFAXPHONE":
                            objContactItem.OtherFaxNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case "SCHOOLPHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;
                        case "ISDNPHONE":
                            objContactItem.ISDNNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        /* END OF CASE FOR PHONE NUMERS */
                        #endregion

                        #region WEBSITE/URI FIELDS
                        case "HOMEURL":
                            // A HOMEURL label fills the personal home page. The business web page
                            // comes separately from the WebSite column.
                            objContactItem.PersonalHomePage = p_objDataRow["MiscPhone1"].ToString();
                            break;

                        case "SCHOOLURL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;
                        case "OTHERURL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;
                        #endregion /* END URI_FIELDS */

                        // A label that matches no case still keeps its value. An empty label
                        // stores it under the field name "MiscPhone1"; any other label stores it
                        // under the label text, so the slot is never dropped.
                        default:
                            {
                                if (p_objDataRow["MiscLabel1"].ToString() == "")
                                {
                                    objContactItem.set_Fields("MiscPhone1", p_objDataRow["MiscPhone1"].ToString());
                                }
                                else
                                {
                                    objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                }
                            }
                            break;
                    } //end of switch-case
                } // end of if

                // The second slot uses the same mapping as the first. Slots run in the order 1, 2,
                // 3, so when two slots carry the same label, the later slot's value is the one
                // left on the property. For example, WORK2PHONE in both slot 1 and slot 2 leaves
                // the slot-2 value in Business2TelephoneNumber.
                if (p_objDataRow["MiscPhone2"].ToString() != "")
                {
                    switch (p_objDataRow["MiscLabel2"].ToString().ToUpper())
                    {
                        case "NICKNAME":
                            objContactItem.NickName = p_objDataRow["MiscPhone2"].ToString();
                            break;

                        case "WORK2EMAIL":
                            objContactItem.Email2Address = p_objDataRow["MiscPhone2"].ToString();
                            break;

                        case "WORK3EMAIL":
                            objContactItem.Email3Address = p_objDataRow["MiscPhone2"].ToString();
                            break;

                        case "HOMEEMAIL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        case "SCHOOLEMAIL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        case "OTHEREMAIL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        /* End Of Email Fields */

                        #region PHONE FIELDS
                        //work
                        case "WORK2PHONE":
                            objContactItem.Business2TelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case "WORK3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        //home
                        case "HOME2PHONE":
                            objContactItem.Home2TelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case "HOME3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        //fax
                        case "WORKFAX2PHONE":
                            objContactItem.BusinessFaxNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case "WORKFAX3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        //assistance
                        case "ASSISTANTPHONE":
                            objContactItem.AssistantTelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case "ASSISTANT2PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        case "ASSISTANT3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        //others
                        case "OTHERPHONE":
                            objContactItem.OtherTelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case "OTHERFAXPHONE":
                            objContactItem.OtherFaxNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;

                        case "SCHOOLPHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        case "ISDNPHONE":
                            objContactItem.ISDNNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        #endregion /* END OF CASE FOR PHONE NUMBERS */

                        #region WEBSITE/URI FIELDS
                        case "HOMEURL":
                            objContactItem.PersonalHomePage = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case "SCHOOLURL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        case "OTHERURL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                        #endregion /* END OF CASE FOR URI FIELDS */

                        default:
                            {
                                if (p_objDataRow["MiscLabel2"].ToString() == "")
                                {
                                    // With an empty label, the value is kept under the field name
                                    // "MiscPhone2", matching the slot it came from.
                                    objContactItem.set_Fields("MiscPhone2", p_objDataRow["MiscPhone2"].ToString());
                                }
                                else
                                {
                                    objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                }
                            }
                            break;
                    } //end of switch-case
                } //end of if

                // The third and last slot is handled exactly like the first two. Its values are
                // applied last, so they win over equal labels in the earlier slots.
                if (p_objDataRow["MiscPhone3"].ToString() != "")
                {
                    switch (p_objDataRow["MiscLabel3"].ToString().ToUpper())
                    {
                        case "NICKNAME":
                            objContactItem.NickName = p_objDataRow["MiscPhone3"].ToString();
                            break;

                        case "WORK2EMAIL":
                            objContactItem.Email2Address = p_objDataRow["MiscPhone3"].ToString();
                            break;

                        case "WORK3EMAIL":
                            objContactItem.Email3Address = p_objDataRow["MiscPhone3"].ToString();
                            break;

                        case "HOMEEMAIL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        case "SCHOOLEMAIL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        case "OTHEREMAIL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        /* End Of Email Fields */

                        #region PHONE FIELDS
                        //work
                        case "WORK2PHONE":
                            objContactItem.Business2TelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case "WORK3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        //home
                        case "HOME2PHONE":
                            objContactItem.Home2TelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case "HOME3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        //fax
                        case "WORKFAX2PHONE":
                            objContactItem.BusinessFaxNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case "WORKFAX3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        //assistance
                        case "ASSISTANTPHONE":
                            objContactItem.AssistantTelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case "ASSISTANT2PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        case "ASSISTANT3PHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        //others
                        case "OTHERPHONE":
                            objContactItem.OtherTelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case "OTHERFAXPHONE":
                            objContactItem.OtherFaxNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;

                        case "SCHOOLPHONE":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        case "ISDNPHONE":
                            objContactItem.ISDNNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        #endregion

                        #region WEBSITE/URI FIELDS
                        case "HOMEURL":
                            objContactItem.PersonalHomePage = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case "SCHOOLURL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        case "OTHERURL":
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                        #endregion /* END OF CASE FOR URI FIELDS */

                        default:
                            {
                                if (p_objDataRow["MiscLabel3"].ToString() == "")
                                {
                                    // With an empty label, the value is kept under the field name
                                    // "MiscPhone3".
                                    objContactItem.set_Fields("MiscPhone3", p_objDataRow["MiscPhone3"].ToString());
                                }
                                else
                                {
                                    objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                }
                            }
                            break;
                    } //end of switch-case
                } //end of if

                #endregion // end of Handling Email Address field [Misc fields]

                /* Handle other fields like Birthday,anniversary,spouse,childred */
                #region Handling Others fields
                // DateTime.MinValue marks an unset anniversary or birthday, so each is written only
                // when the row holds a real date. The column must hold a DateTime, because the cast
                // throws on any other value and the outer catch then skips the whole contact.
                if (DateTime.MinValue != (DateTime)p_objDataRow["Anniversary"])
                {
                    objContactItem.Anniversary = (DateTime)p_objDataRow["Anniversary"];
                }
                if (DateTime.MinValue != (DateTime)p_objDataRow["Birthday"])
                {
                    objContactItem.Birthday = (DateTime)p_objDataRow["Birthday"];
                }

                // These plain text columns map one-to-one onto contact properties and are written
                // even when empty.
                objContactItem.Spouse = p_objDataRow["Spouse"].ToString();

                objContactItem.AssistantName = p_objDataRow["Assistant"].ToString();
                objContactItem.ManagerName = p_objDataRow["Manager"].ToString();
                objContactItem.Children = p_objDataRow["Children"].ToString();
                objContactItem.WebPage = p_objDataRow["WebSite"].ToString();
                objContactItem.Department = p_objDataRow["Department"].ToString();
                objContactItem.CompanyName = p_objDataRow["CompanyName"].ToString();
                objContactItem.NickName = p_objDataRow["AltFullName"].ToString();
                // The Comment column becomes the contact's body text.
                objContactItem.Body = p_objDataRow["Comment"].ToString();
                objContactItem.OfficeLocation = p_objDataRow["Location"].ToString();
                objContactItem.Categories = p_objDataRow["Categories"].ToString();
                // Columns with no standard contact property are stored as named fields so they
                // remain on the saved item.
                objContactItem.set_Fields("MailDomain", p_objDataRow["MailDomain"].ToString());
                objContactItem.set_Fields("ShortName", p_objDataRow["ShortName"].ToString());
                objContactItem.set_Fields("Personal Pager", p_objDataRow["PersPager"].ToString());
                objContactItem.set_Fields("Phonetic Name", p_objDataRow["PhoneticName"].ToString());

                //Check fields
                if (p_objDataRow["JobTitle"].ToString() != "")
                {
                    // JobTitle is preferred; when it is empty, DisplyJobTitle is used, even if
                    // that is empty too.
                    objContactItem.JobTitle = p_objDataRow["JobTitle"].ToString();
                }
                else
                {
                    objContactItem.JobTitle = p_objDataRow["DisplyJobTitle"].ToString();
                }
                if (p_objDataRow["CellPhoneNumber"].ToString() != "")
                {
                    // CellPhoneNumber is preferred for the mobile number, with dspCellPhone as the
                    // fallback.
                    objContactItem.MobileTelephoneNumber = p_objDataRow["CellPhoneNumber"].ToString();
                }
                else
                {
                    objContactItem.MobileTelephoneNumber = p_objDataRow["dspCellPhone"].ToString();
                }

                objContactItem.PrimaryTelephoneNumber = p_objDataRow["primaryPhoneNumber"].ToString();
                // The pager number comes from a chain: dspPager first, then PhoneNumber_6, and, if
                // the result is still empty, PersPager further down. For example, dspPager "" and
                // PhoneNumber_6 "" leaves the pager to come from PersPager.
                if (p_objDataRow["dspPager"].ToString() != "")
                {
                    objContactItem.PagerNumber = p_objDataRow["dspPager"].ToString();
                }
                else
                {
                    objContactItem.PagerNumber = p_objDataRow["PhoneNumber_6"].ToString();
                }
                if (p_objDataRow["OfficePhoneNumber"].ToString() != "")
                {
                    // OfficePhoneNumber is preferred for the business number, with dspPhone as the
                    // fallback.
                    objContactItem.BusinessTelephoneNumber = p_objDataRow["OfficePhoneNumber"].ToString();
                }
                else
                {
                    objContactItem.BusinessTelephoneNumber = p_objDataRow["dspPhone"].ToString();
                }
                // OfficePhoneNumber2 is used only when no misc slot already set
                // Business2TelephoneNumber, so a WORK2PHONE label takes priority. This check has
                // to stay after the misc switches to keep that order.
                if (objContactItem.Business2TelephoneNumber == "")
                {
                    objContactItem.Business2TelephoneNumber = p_objDataRow["OfficePhoneNumber2"].ToString();
                }
                // OfficeFAXPhoneNumber is preferred for the business fax, with dspFax as the
                // fallback.
                if (p_objDataRow["OfficeFAXPhoneNumber"].ToString() != "")
                {
                    objContactItem.BusinessFaxNumber = p_objDataRow["OfficeFAXPhoneNumber"].ToString();
                }
                else
                {
                    objContactItem.BusinessFaxNumber = p_objDataRow["dspFax"].ToString();
                }
                // The business address comes from the Office-prefixed columns.
                objContactItem.BusinessAddressCity = p_objDataRow["OfficeCity"].ToString();
                objContactItem.BusinessAddressCountry = p_objDataRow["OfficeCountry"].ToString();
                objContactItem.BusinessAddressPostalCode = p_objDataRow["OfficeZip"].ToString();
                objContactItem.BusinessAddressState = p_objDataRow["OfficeState"].ToString();
                objContactItem.BusinessAddressStreet = p_objDataRow["OfficeStreetAddress"].ToString();

                // The home number comes from the PhoneNumber column.
                objContactItem.HomeTelephoneNumber = p_objDataRow["PhoneNumber"].ToString();
                // HomePhoneNumber2 fills the second home number only when a HOME2PHONE misc label
                // did not already set it.
                if (objContactItem.Home2TelephoneNumber == "")
                {
                    objContactItem.Home2TelephoneNumber = p_objDataRow["HomePhoneNumber2"].ToString();
                }
                // This is the last step of the pager chain. PersPager is used only when both
                // dspPager and PhoneNumber_6 were empty.
                if (objContactItem.PagerNumber == "")
                {
                    objContactItem.PagerNumber = p_objDataRow["PersPager"].ToString();
                }
                objContactItem.HomeFaxNumber = p_objDataRow["HomeFaxPhoneNumber"].ToString();

                // The home address comes from the unprefixed address columns, and the other
                // address from the Other-prefixed columns below.
                objContactItem.HomeAddressCity = p_objDataRow["City"].ToString();
                objContactItem.HomeAddressCountry = p_objDataRow["Country"].ToString();
                objContactItem.HomeAddressPostalCode = p_objDataRow["Zip"].ToString();
                objContactItem.HomeAddressState = p_objDataRow["State"].ToString();
                objContactItem.HomeAddressStreet = p_objDataRow["StreetAddress"].ToString();

                objContactItem.OtherAddressCity = p_objDataRow["OtherCity"].ToString();
                objContactItem.OtherAddressCountry = p_objDataRow["OtherCountry"].ToString();
                objContactItem.OtherAddressPostalCode = p_objDataRow["OtherZip"].ToString();
                objContactItem.OtherAddressState = p_objDataRow["OtherState"].ToString();
                objContactItem.OtherAddressStreet = p_objDataRow["OtherStreetAddress"].ToString();
                // A Title of "0" is treated as no title and left unset. Any other string,
                // including an empty one, is written.
                if (p_objDataRow["Title"].ToString() != "0")
                {
                    objContactItem.Title = p_objDataRow["Title"].ToString();
                }
                // Suffix follows the same rule as Title: the string "0" is skipped and anything
                // else is written.
                if (p_objDataRow["Suffix"].ToString() != "0")
                {
                    objContactItem.Suffix = p_objDataRow["Suffix"].ToString();
                }
                // The picture is added from the path in ContactImage only when a path is given.
                // The attachment loop below skips that same path.
                if (p_objDataRow["ContactImage"].ToString() != "")
                {
                    objContactItem.AddPicture(p_objDataRow["ContactImage"].ToString());
                }
                #endregion /* END OF CASE FOR HANDLING OTHERS FIELDS*/

                // Attachments
                #region Handling Attachment
                string strAttachment = p_objDataRow["AttachmentString"].ToString();
                // AttachmentString holds file paths separated by semicolons; an empty string means
                // the contact has no attachments.
                if (strAttachment != null && strAttachment != "")
                {
                    // Split keeps empty entries, so "a;;b" yields three entries. An empty entry is
                    // passed to Add, and any exception from it is logged by the inner catch.
                    string[] atchArr = strAttachment.Split(';');
                    objAttachments = objContactItem.Attachments;

                    for (int iC = 0; iC < atchArr.Length; iC++)
                    {
                        // Each attachment has its own try, so one failing path is logged while the
                        // remaining attachments and the contact itself are still saved.
                        try
                        {
                            // The file already added as the contact picture is skipped so it is
                            // not attached a second time.
                            if (atchArr[iC].ToString() != p_objDataRow["ContactImage"].ToString())
                            {
                                // Each file is attached by value (type 1) at position iC + 1, so
                                // the first entry goes to position 1 and the second to 2; the
                                // display name is left empty.
                                objAttachments.Add(atchArr[iC].ToString(), 1, (iC + 1), "");
                            }
                        }
                        catch (Exception ex)
                        {
                            // The three log lines record the error, the contact's full name and
                            // the attachment path that failed.
                            m_objLogFile.Error(" createContactItem()[objAttachments.Add(Attachment Path)] :: " + ex.Message);
                            m_objLogFile.Error(" Full Name    :: " + objContactItem.FullName);
                            m_objLogFile.Error(" Attachment Name :: " + atchArr[iC].ToString());
                        }
                    }
                }
                #endregion

                // The counters after Save are reached only when Save returns, so they count stored
                // contacts only.
                objContactItem.Save();

                // m_iContactCnt counts contacts and distribution lists together, while
                // m_iPstContactCount counts contacts alone.
                m_iContactCnt++;
                m_iPstContactCount++;
            }
            catch (Exception ex)
            {
                // A failure records the folder path, FullName and InternetAddress in the migration
                // log. The counters stay unchanged and nothing is rethrown, so the caller goes on
                // to the next row.
                updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["FullName"].ToString(), p_objDataRow["InternetAddress"].ToString(), "", "createContactItem() : " + ex.Message, "");
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createContactItem() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }          
            finally
            {
                // The COM references are released here whether the contact was saved or not, and
                // the variables are then set to null.
                if (objContactItem != null)
                    Marshal.ReleaseComObject(objContactItem);
                objContactItem = null;
                if (objDestItems != null)
                    Marshal.ReleaseComObject(objDestItems);
                objDestItems = null;
            }

        }
        #endregion functions

        /// <summary>
        /// Create Distribution item
        /// </summary>
        /// <param name="p_objDataRow"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createDistributionItem(DataRow p_objDataRow)
        {
            // Starts as null so the finally block releases the list only if it was created.
            Redemption.RDODistListItem objDistItem = null;
            try
            {
                // The explicit message class IPM.DistList creates a list whatever the folder's
                // default type is, so lists and contacts can share the same destination folder.
                objDistItem = ((Redemption.RDODistListItem)m_objDestFolder.Items.Add("IPM.DistList"));
                objDistItem.Body = p_objDataRow["Comment"].ToString();
                objDistItem.Categories = p_objDataRow["Categories"].ToString();
                objDistItem.DLName = p_objDataRow["ListName"].ToString();
                // An empty Members column produces a list with a name, body and categories but no
                // members.
                string strMembers = p_objDataRow["Members"].ToString();
                if (strMembers != "" && strMembers != null)
                {
                    // Each entry returned by getMemberList is used both as the member's display
                    // name and as the search key for its e-mail address.
                    string[] strDlMembers = getMemberList(strMembers);
                    for (int i = 0; i < strDlMembers.Length; i++)
                    {
                        string strMemberEmail = null;
                        // The lookup runs against m_objDestFolder, so a member resolves only if a
                        // contact with exactly that FullName was already saved there. Converting
                        // contacts before lists is what lets addresses resolve.
                        searchContact(strDlMembers[i], out strMemberEmail);
                        // The member is added by name even when no address was found; in that case
                        // the address is an empty string, or null if searchContact caught an
                        // exception. The address type is passed as empty.
                        objDistItem.AddMemberEx(strDlMembers[i], strMemberEmail, "");
                    }
                }
                // Save commits the list, and only after it succeeds are the shared total and the
                // list count raised.
                objDistItem.Save();
                m_iContactCnt++;
                m_iPstDistListCount++;

            }
            catch (Exception ex)
            {
                // Only the list name identifies the failed row in the migration log, since lists
                // have no internet address column.
                updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["ListName"].ToString(), "", "", "createDistributionItem[While-Loop]() : " + ex.Message, "");
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createDistributionItem() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

            }
            finally
            {
                // The list's COM reference is released on both the success and the failure path.
                if (objDistItem != null)
                    Marshal.ReleaseComObject(objDistItem);
                objDistItem = null;
            }
        }

        /// <summary>
        /// It will find members from contact folder
        /// </summary>
        /// <param name="MemberName"></param>
        /// <param name="EmailAddress"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void searchContact(string MemberName, out string EmailAddress)
        {
            // EmailAddress is assigned on entry so the out parameter always has a value, even when
            // the catch is taken.
            EmailAddress = null;
            Redemption.RDOContactItem objContactItem = null;
            Redemption.RDOItems objDestItems = null;
            try
            {
                // Single quotes are doubled so the name stays inside the quoted filter literal;
                // for example O'Brien becomes O''Brien. A null name becomes an empty string.
                string strMemberName = MemberName == null ? "" : MemberName.Replace("'", "''");
                objDestItems = m_objDestFolder.Items;
                // Find returns the first item whose FullName equals the name exactly, or null when
                // none matches. The result is cast to a contact item.
                objContactItem = ((Redemption.RDOContactItem)objDestItems.Find("[FullName] = '" + strMemberName + "'"));
                if (objContactItem != null)
                {
                    // The resolved address is the contact's Email1, which createContactItem filled
                    // from MailAddress or InternetAddress.
                    EmailAddress = objContactItem.Email1Address;
                }
                else
                {
                    // When no contact matches, an empty string is returned, unlike the null that
                    // is left when an exception is caught.
                    EmailAddress = "";
                }

            }
            catch (Exception ex)
            {
                // A failed lookup is only logged. EmailAddress keeps the null set on entry, and
                // the caller still adds the member by name.
                m_objLogFile.Error("NsfToPstConversion class -> searchContact() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets m_objDestFolder to a journal-type folder in the destination store. createFolders is
        /// asked first for the folder by name under the IPM root. If it returns null, the folder is
        /// either added directly under the root (parent id 0) or requested from createFolders again
        /// by its full path (parent id above 0).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createJournalTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                string strFolderName = p_strFolderName;

                // The lookup is by folder name under the IPM root. Its result is stored straight
                // into the shared m_objDestFolder that later item creation uses.
                m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strFolderName, (int)Redemption.rdoDefaultFolders.olFolderJournal);
                if (m_objDestFolder == null)
                {
                    // A parent id of 0 marks a top-level folder, so a new journal folder is added
                    // directly under the IPM root.
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objDestPstStore.IPMRootFolder.Folders.Add(strFolderName, (int)Redemption.rdoDefaultFolders.olFolderJournal);
                    }
                    else if (p_iParentId > 0)
                    {
                        string strParentFolderPath = null;
                        m_objParentFolder = null;

                        // For a child folder, the full folder path is passed to createFolders
                        // instead of the bare name. A negative parent id matches neither branch
                        // and leaves m_objDestFolder null.
                        strParentFolderPath = p_strFolderPath;
                        m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strParentFolderPath, (int)Redemption.rdoDefaultFolders.olFolderJournal);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. If createFolders or Folders.Add throws, m_objDestFolder
                // keeps the value it held before that call.
                m_objLogFile.Error("NsfToPstConversion class -> createJournalTypeFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

    }// end of class
    #endregion // End class
} // end of namespace

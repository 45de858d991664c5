/*
 * Reads one contact document from the mail database and writes its items as a single row in
 * ContactTable. createContactItem then turns that row into a contact in the personal store, and
 * the row is removed again, so the table only ever holds one contact at a time. Most items are
 * read the same way: take the first value of the array GetItemValue returns and cast it with `as
 * string`. Dates, categories, the second values of two phone items and the picture attachment each
 * get their own handling. Any exception ends the work on this contact and is written to the
 * migration log and the error log. The COM document is released in every case, whether the contact
 * succeeded or failed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Management.Automation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Domino;
using log4net;
using log4net.Config;
using System.Net.Mail;

namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region Contacts Populate In Datatable 

        /// <summary>
        /// NoInlining keeps this method as its own frame, so the stack trace written to the error
        /// log names it. The method takes ownership of contactsDoc: the finally block releases the
        /// COM object, so the caller must not use the document after this returns, whether the
        /// contact succeeded or failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addContactTableData(NotesDocument contactsDoc)
        {
            // Declared outside the try so the catch block can pass them to the migration log. They
            // stay null if the failure happens before the FullName and InternetAddress items are
            // read.
            string contactUnid = null; string contactsmail = null;
            try
            {
                // Every item follows the same pattern. The object[] cast and the [0] index throw
                // if GetItemValue returns something that is not an array, or an empty array, and
                // that sends the whole contact to the catch block. The `as string` cast only gives
                // null for a value that is not a string; it does not throw.
                string ADMD = ((object[])contactsDoc.GetItemValue("ADMD"))[0] as string;
                string AltFullName = ((object[])contactsDoc.GetItemValue("AltFullName"))[0] as string;
                string AltFullNameLanguage = ((object[])contactsDoc.GetItemValue("AltFullNameLanguage"))[0] as string;
                string AltFullNameLanguageDisplay = ((object[])contactsDoc.GetItemValue("AltFullNameLanguageDisplay_1"))[0] as string;
                string AltFullNameSort = ((object[])contactsDoc.GetItemValue("AltFullNameSort"))[0] as string;

                // date7 keeps DateTime.MinValue when the Anniversary value is DBNull or its text
                // is empty, and MinValue then goes into the row as the missing-date value. Any
                // other value goes through Convert.ToDateTime. Text that does not parse throws a
                // FormatException, and the whole contact is logged and skipped rather than just
                // losing the date.
                DateTime date7 = DateTime.MinValue;
                if (!((object[])contactsDoc.GetItemValue("Anniversary"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])contactsDoc.GetItemValue("Anniversary"))[0].ToString()))
                    {
                        date7 = Convert.ToDateTime(((object[])contactsDoc.GetItemValue("Anniversary"))[0]);
                    }
                    else
                    {
                        date7 = DateTime.MinValue;
                    }
                }

                string AreaCodeFromLoc = ((object[])contactsDoc.GetItemValue("AreaCodeFromLoc"))[0] as string;

                string Assistant = ((object[])contactsDoc.GetItemValue("Assistant"))[0] as string;
                // Birthday follows the same rules into date1: DBNull or empty text leaves
                // DateTime.MinValue, other text must parse or the contact fails.
                DateTime date1 = DateTime.MinValue;
                if (!((object[])contactsDoc.GetItemValue("Birthday"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])contactsDoc.GetItemValue("Birthday"))[0].ToString()))
                    {
                        date1 = Convert.ToDateTime(((object[])contactsDoc.GetItemValue("Birthday"))[0]);

                    }
                    else
                    {
                        date1 = DateTime.MinValue;
                    }
                }
                string Blogsite = ((object[])contactsDoc.GetItemValue("Blogsite"))[0] as string;
                string Briefcase = ((object[])contactsDoc.GetItemValue("Briefcase"))[0] as string;
                string BusinessAddress = ((object[])contactsDoc.GetItemValue("BusinessAddress"))[0] as string;
                string C = ((object[])contactsDoc.GetItemValue("C"))[0] as string;
                // Categories becomes a comma-joined list of every non-empty string value of the
                // multi-valued item. For example, values ["Work", "", "Golf"] build "Work,", skip
                // the empty one, reach "Work,Golf,", and after the trailing comma is dropped end
                // as "Work,Golf". A first value that is null or has empty text gives "".
                string Categories = null;
                string cat = null;
                string catitem = null;
                if (((object[])contactsDoc.GetItemValue("Categories"))[0] != null)
                {
                    if (((object[])contactsDoc.GetItemValue("Categories"))[0].ToString().Length > 0)
                    {
                        cat = ((object[])contactsDoc.GetItemValue("Categories"))[0] as string;

                        if (cat != null)
                        {
                            // The loop reads the item again on every pass and walks all of its
                            // values, not just the first. Values that are not strings, or are
                            // empty strings, add nothing to the list.
                            for (int misscat = 0; misscat < (((object[])contactsDoc.GetItemValue("Categories")).Length); misscat++)
                            {
                                catitem = ((object[])contactsDoc.GetItemValue("Categories"))[misscat] as string;
                                if (catitem != null && catitem != "")
                                {
                                    Categories = Categories + catitem + ",";
                                }
                            }

                            // Since the first value is a non-empty string here, at least one entry
                            // was appended. Remove cuts off the last character, which is always
                            // the comma added after the final entry.
                            if (Categories != null && Categories != "")
                            {
                                Categories = Categories.Remove((Categories.Length) - 1);
                            }
                            else
                            {
                                Categories = "";
                            }

                        }
                        else
                        {
                            // Reached when the first value has text but is not a string. The same
                            // `as string` cast is repeated here, so Categories ends up null.
                            Categories = ((object[])contactsDoc.GetItemValue("Categories"))[0] as string;
                        }

                    }
                    else
                    {
                        Categories = "";
                    }
                }
                else
                {
                    Categories = "";
                }
                string CellPhoneNumber = ((object[])contactsDoc.GetItemValue("CellPhoneNumber"))[0] as string;
                string dspCellphone = ((object[])contactsDoc.GetItemValue("dspCellPhone"))[0] as string;
                string Certificate = ((object[])contactsDoc.GetItemValue("Certificate"))[0] as string;
                string Children = ((object[])contactsDoc.GetItemValue("Children"))[0] as string;
                string City = ((object[])contactsDoc.GetItemValue("City"))[0] as string;
                string Comment = ((object[])contactsDoc.GetItemValue("Comment"))[0] as string;
                string CompanyName = ((object[])contactsDoc.GetItemValue("CompanyName"))[0] as string;
                string Country = ((object[])contactsDoc.GetItemValue("Country"))[0] as string;
                string Department = ((object[])contactsDoc.GetItemValue("Department"))[0] as string;
                string DocumentAccess = ((object[])contactsDoc.GetItemValue("DocumentAccess"))[0] as string;

                string dspAltName = ((object[])contactsDoc.GetItemValue("dspAltName"))[0] as string;
                string dspAnniversary = ((object[])contactsDoc.GetItemValue("dspAnniversary"))[0] as string;
                string dspAssistant = ((object[])contactsDoc.GetItemValue("dspAssistant"))[0] as string;
                string dspBirthday = ((object[])contactsDoc.GetItemValue("dspBirthday"))[0] as string;
                string dspBlogsite = ((object[])contactsDoc.GetItemValue("dspBlogsite"))[0] as string;
                string dspCategories = ((object[])contactsDoc.GetItemValue("dspCategories"))[0] as string;
                string dspCertificate = ((object[])contactsDoc.GetItemValue("dspCertificate"))[0] as string;
                string dspChildren = ((object[])contactsDoc.GetItemValue("dspChildren"))[0] as string;
                string dspCompany = ((object[])contactsDoc.GetItemValue("dspCompany"))[0] as string;
                string dspCustom1 = ((object[])contactsDoc.GetItemValue("dspCustom1"))[0] as string;
                string dspCustom2 = ((object[])contactsDoc.GetItemValue("dspCustom2"))[0] as string;
                string dspCustom3 = ((object[])contactsDoc.GetItemValue("dspCustom3"))[0] as string;
                string dspDefaultPhone10 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone10"))[0] as string;
                string dspDefaultPhone2 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone2"))[0] as string;
                string dspDefaultPhone3 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone3"))[0] as string;
                string dspDefaultPhone4 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone4"))[0] as string;
                string dspDefaultPhone5 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone5"))[0] as string;
                string dspDefaultPhone6 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone6"))[0] as string;
                string dspDefaultPhone7 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone7"))[0] as string;
                string dspDefaultPhone8 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone8"))[0] as string;
                string dspDefaultPhone9 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone9"))[0] as string;
                string dspDepartment = ((object[])contactsDoc.GetItemValue("dspDepartment"))[0] as string;
                string dspEmail1 = ((object[])contactsDoc.GetItemValue("dspEmail1"))[0] as string;
                string dspEmail2 = ((object[])contactsDoc.GetItemValue("dspEmail2"))[0] as string;
                string dspEmail3 = ((object[])contactsDoc.GetItemValue("dspEmail3"))[0] as string;
                string dspEmail4 = ((object[])contactsDoc.GetItemValue("dspEmail4"))[0] as string;
                string dspEmail5 = ((object[])contactsDoc.GetItemValue("dspEmail5"))[0] as string;
                string dspFullName = ((object[])contactsDoc.GetItemValue("dspFullName"))[0] as string;
                string dspFullNameAdv = ((object[])contactsDoc.GetItemValue("dspFullNameAdv"))[0] as string;
                string dspJobTitle = ((object[])contactsDoc.GetItemValue("DisplyJobTitle"))[0] as string;
                string dspLocation = ((object[])contactsDoc.GetItemValue("dspLocation"))[0] as string;
                string dspMailDomain = ((object[])contactsDoc.GetItemValue("dspMailDomain"))[0] as string;
                string dspManager = ((object[])contactsDoc.GetItemValue("dspManager"))[0] as string;
                string dspNameDisplayPref = ((object[])contactsDoc.GetItemValue("dspNameDisplayPref"))[0] as string;
                string dspOfficePhone = ((object[])contactsDoc.GetItemValue("dspOfficePhone"))[0] as string;
                string dspPublicKey = ((object[])contactsDoc.GetItemValue("dspPublicKey"))[0] as string;
                string dspSametimeLogin = ((object[])contactsDoc.GetItemValue("dspSametimeLogin"))[0] as string;
                string dspShortName = ((object[])contactsDoc.GetItemValue("dspShortName"))[0] as string;
                string dspSpouse = ((object[])contactsDoc.GetItemValue("dspSpouse"))[0] as string;
                string dspUserCert = ((object[])contactsDoc.GetItemValue("dspUserCert"))[0] as string;
                string dspWebSite = ((object[])contactsDoc.GetItemValue("dspWebSite"))[0] as string;
                string dspX509 = ((object[])contactsDoc.GetItemValue("dspX509"))[0] as string;
                string dspPager = ((object[])contactsDoc.GetItemValue("dspPager"))[0] as string;
                string Email1 = ((object[])contactsDoc.GetItemValue("email_1"))[0] as string;
                string Email5 = ((object[])contactsDoc.GetItemValue("email_5"))[0] as string;
                string FirstName = ((object[])contactsDoc.GetItemValue("FirstName"))[0] as string;
                string LastName = ((object[])contactsDoc.GetItemValue("LastName"))[0] as string;
                string Form = ((object[])contactsDoc.GetItemValue("Form"))[0] as string;
                // contactUnid receives the FullName item. Besides going into the row, it
                // identifies the contact in the migration log when something fails.
                contactUnid = ((object[])contactsDoc.GetItemValue("FullName"))[0] as string;
                string FullNameInput = ((object[])contactsDoc.GetItemValue("FullNameInput"))[0] as string;
                string HomeAddress = ((object[])contactsDoc.GetItemValue("HomeAddress"))[0] as string;
                string HomeFaxPhoneNumber = ((object[])contactsDoc.GetItemValue("HomeFaxPhoneNumber"))[0] as string;
                // contactsmail receives the InternetAddress item. It goes into the row and, on
                // failure, into the migration log next to contactUnid.
                contactsmail = ((object[])contactsDoc.GetItemValue("InternetAddress"))[0] as string;
                string InternetAddress1 = ((object[])contactsDoc.GetItemValue("InternetAddress1"))[0] as string;
                string JobTitle = ((object[])contactsDoc.GetItemValue("JobTitle"))[0] as string;
                string Location = ((object[])contactsDoc.GetItemValue("Location"))[0] as string;
                string Logo = ((object[])contactsDoc.GetItemValue("Logo"))[0] as string;
                string MailAddress = ((object[])contactsDoc.GetItemValue("MailAddress"))[0] as string;
                string miscPhone1 = ((object[])contactsDoc.GetItemValue("miscPhone1"))[0] as string;
                string miscPhone2 = ((object[])contactsDoc.GetItemValue("miscPhone2"))[0] as string;
                string miscPhone3 = ((object[])contactsDoc.GetItemValue("miscPhone3"))[0] as string;
                string MailDomain = ((object[])contactsDoc.GetItemValue("MailDomain"))[0] as string;
                string MailSystem = ((object[])contactsDoc.GetItemValue("MailSystem"))[0] as string;
                string Manager = ((object[])contactsDoc.GetItemValue("Manager"))[0] as string;
                string MiddleInitial = ((object[])contactsDoc.GetItemValue("MiddleInitial"))[0] as string;
                string NameDisplayPref = ((object[])contactsDoc.GetItemValue("NameDisplayPref"))[0] as string;
                string NameHelperInput = ((object[])contactsDoc.GetItemValue("NameHelperInput"))[0] as string;
                string O = ((object[])contactsDoc.GetItemValue("O"))[0] as string;
                string OfficeCity = ((object[])contactsDoc.GetItemValue("OfficeCity"))[0] as string;
                string OfficeCountry = ((object[])contactsDoc.GetItemValue("OfficeCountry"))[0] as string;
                string OfficeFAXPhoneNumber = ((object[])contactsDoc.GetItemValue("OfficeFAXPhoneNumber"))[0] as string;
                string dspFax = ((object[])contactsDoc.GetItemValue("dspFax"))[0] as string;
                string OfficePhoneNumber = ((object[])contactsDoc.GetItemValue("OfficePhoneNumber"))[0] as string;
                string dspPhone = ((object[])contactsDoc.GetItemValue("dspPhone"))[0] as string;

                // phn2 stays "" unless OfficePhoneNumber has more than one value. With values
                // ["A", "B"], "A" goes into the OfficePhoneNumber column and "B" into phn2. Any
                // third or later value is not read.
                string phn2 = "";

                if (((object[])contactsDoc.GetItemValue("OfficePhoneNumber")).Length > 1)
                {
                    phn2 = ((object[])contactsDoc.GetItemValue("OfficePhoneNumber"))[1] as string;
                }

                string OfficeState = ((object[])contactsDoc.GetItemValue("OfficeState"))[0] as string;
                string OfficeStreetAddress = ((object[])contactsDoc.GetItemValue("OfficeStreetAddress"))[0] as string;
                string OfficeZip = ((object[])contactsDoc.GetItemValue("OfficeZip"))[0] as string;
                string OtherCity = ((object[])contactsDoc.GetItemValue("OtherCity"))[0] as string;
                string OtherCountry = ((object[])contactsDoc.GetItemValue("OtherCountry"))[0] as string;
                string OtherState = ((object[])contactsDoc.GetItemValue("OtherState"))[0] as string;
                string OtherStreetAddress = ((object[])contactsDoc.GetItemValue("OtherStreetAddress"))[0] as string;
                string OtherZip = ((object[])contactsDoc.GetItemValue("OtherZip"))[0] as string;
                string PersPager = ((object[])contactsDoc.GetItemValue("PersPager"))[0] as string;
                string phone = ((object[])contactsDoc.GetItemValue("phone_1"))[0] as string;
                string phone_2 = ((object[])contactsDoc.GetItemValue("phone_2"))[0] as string;
                string phone_3 = ((object[])contactsDoc.GetItemValue("phone_3"))[0] as string;
                string phone_4 = ((object[])contactsDoc.GetItemValue("phone_4"))[0] as string;
                string phone_5 = ((object[])contactsDoc.GetItemValue("phone_5"))[0] as string;
                string phone_6a = ((object[])contactsDoc.GetItemValue("phone_6a"))[0] as string;
                string phone_7 = ((object[])contactsDoc.GetItemValue("phone_7"))[0] as string;
                string phone_8 = ((object[])contactsDoc.GetItemValue("phone_8"))[0] as string;
                string phone_9 = ((object[])contactsDoc.GetItemValue("phone_9"))[0] as string;
                string phone_10 = ((object[])contactsDoc.GetItemValue("phone_10"))[0] as string;
                string PhoneNumber = ((object[])contactsDoc.GetItemValue("PhoneNumber"))[0] as string;

                // Same split for PhoneNumber: the first value fills the PhoneNumber column, and a
                // second value, if there is one, goes into phn; otherwise phn stays "".
                string phn = "";

                if (((object[])contactsDoc.GetItemValue("PhoneNumber")).Length > 1)
                {
                    phn = ((object[])contactsDoc.GetItemValue("PhoneNumber"))[1] as string;
                }

                string PhoneNumber_10 = ((object[])contactsDoc.GetItemValue("PhoneNumber_10"))[0] as string;
                string PhoneNumber_6 = ((object[])contactsDoc.GetItemValue("PhoneNumber_6"))[0] as string;
                string PhoneNumber_8 = ((object[])contactsDoc.GetItemValue("PhoneNumber_8"))[0] as string;
                string PhoneNumber_9 = ((object[])contactsDoc.GetItemValue("PhoneNumber_9"))[0] as string;
                string Photo = ((object[])contactsDoc.GetItemValue("Photo"))[0] as string;
                string PhotoURL = ((object[])contactsDoc.GetItemValue("PhotoURL"))[0] as string;
                string primaryAddress = ((object[])contactsDoc.GetItemValue("primaryAddress"))[0] as string;
                string primaryPhoneNumber = ((object[])contactsDoc.GetItemValue("primaryPhoneNumber"))[0] as string;
                string PrimaryPick = ((object[])contactsDoc.GetItemValue("PrimaryPick"))[0] as string;
                string PRMD = ((object[])contactsDoc.GetItemValue("PRMD"))[0] as string;
                string PublicKey = ((object[])contactsDoc.GetItemValue("PublicKey"))[0] as string;
                string SametimeLogin = ((object[])contactsDoc.GetItemValue("SametimeLogin"))[0] as string;
                string SavedUpdate = ((object[])contactsDoc.GetItemValue("SavedUpdate"))[0] as string;
                string setField = ((object[])contactsDoc.GetItemValue("setField"))[0] as string;
                string ShimmerFields = ((object[])contactsDoc.GetItemValue("ShimmerFields"))[0] as string;
                string ShortName = ((object[])contactsDoc.GetItemValue("ShortName"))[0] as string;
                string Spouse = ((object[])contactsDoc.GetItemValue("Spouse"))[0] as string;
                string State = ((object[])contactsDoc.GetItemValue("State"))[0] as string;
                string StreetAddress = ((object[])contactsDoc.GetItemValue("StreetAddress"))[0] as string;
                string Suffix = ((object[])contactsDoc.GetItemValue("Suffix"))[0] as string;
                string Title = ((object[])contactsDoc.GetItemValue("Title"))[0] as string;
                string Type = ((object[])contactsDoc.GetItemValue("Type"))[0] as string;
                string UnmappedData = ((object[])contactsDoc.GetItemValue("UnmappedData"))[0] as string;
                string userCertificateDisplay = ((object[])contactsDoc.GetItemValue("userCertificateDisplay"))[0] as string;
                string Website = ((object[])contactsDoc.GetItemValue("Website"))[0] as string;
                string X121 = ((object[])contactsDoc.GetItemValue("X121"))[0] as string;
                string X509Issuers = ((object[])contactsDoc.GetItemValue("X509Issuers"))[0] as string;
                string Zip = ((object[])contactsDoc.GetItemValue("Zip"))[0] as string;

                // getAttachment saves the document's attachments under m_strAttachmentPath and
                // returns a string that is split on ';'. Only the first entry is looked at. If the
                // result is null or empty, pictureFilePath stays null and ext stays empty.
                string thumbmail;
                string pictureFilePath = null;
                string ext = string.Empty;
                thumbmail = getAttachment(((NotesDocument)(contactsDoc)), null, m_strAttachmentPath);
                if (thumbmail != "" && thumbmail != null)
                {
                    string[] attachmentIDArr = thumbmail.Split(';');
                    if (attachmentIDArr.Length > 0)
                        ext = attachmentIDArr[0];

                    // Matching is done on a lowercased copy, but pictureFilePath keeps the entry
                    // as returned. For example, "Photo.PNG;notes.txt" gives ext "photo.png", which
                    // contains ".png", so pictureFilePath becomes "Photo.PNG". Contains matches
                    // the extension anywhere in the entry, not only at its end.
                    ext = ext.ToLower();
                    if (ext.Contains(".png") || ext.Contains(".ico") || ext.Contains(".bmp") || ext.Contains(".gif") || ext.Contains(".jpg") || ext.Contains(".jpeg") || ext.Contains(".tif") || ext.Contains(".tiff"))
                        pictureFilePath = attachmentIDArr[0];

                    else
                    {
                        // A first entry with none of the listed image extensions gives "" here,
                        // whereas a contact with no attachment at all keeps null.
                        pictureFilePath = "";
                    }

                }

                // The labels are stored crosswise: MiscLabel1 goes into Miscellaneous3 and
                // MiscLabel3 into Miscellaneous. These variables fill the row in that order near
                // its end.
                string Miscellaneous3 = ((object[])contactsDoc.GetItemValue("MiscLabel1"))[0] as string;
                string Miscellaneous2 = ((object[])contactsDoc.GetItemValue("MiscLabel2"))[0] as string;
                string Miscellaneous = ((object[])contactsDoc.GetItemValue("MiscLabel3"))[0] as string;

                // AltFullNameSort is read a second time into AltFullName1, which fills the last
                // column of the row. The same value also sits in the AltFullNameSort column near
                // the start.
                string AltFullName1 = ((object[])contactsDoc.GetItemValue("AltFullNameSort"))[0] as string;

                // Values are positional, so their order must match ContactTable's column order
                // exactly. Adding, removing or moving a field means changing both the table
                // definition and this list. The leading 0, the "Contact" text and the literal
                // "False" fill fixed columns. The full thumbmail string is stored as well as the
                // chosen pictureFilePath.
                ContactTable.Rows.Add(0, "Contact", ADMD, AltFullName, AltFullNameLanguage, AltFullNameLanguageDisplay, AltFullNameSort,
                 date7, AreaCodeFromLoc, Assistant, date1, Blogsite, Briefcase, BusinessAddress,
                 C, Categories, CellPhoneNumber, Certificate, Children, City, Comment,
                 CompanyName, Country, Department, DocumentAccess, dspAltName, dspAnniversary, dspAssistant, dspBirthday,
                 dspBlogsite, dspCategories, dspCertificate, dspChildren, dspCompany,
                 dspCustom1, dspCustom2, dspCustom3, dspDefaultPhone10, dspDefaultPhone2, dspDefaultPhone3,
                 dspDefaultPhone4, dspDefaultPhone5, dspDefaultPhone6, dspDefaultPhone7, dspDefaultPhone8, dspDefaultPhone9,
                 dspDepartment, dspEmail1, dspEmail2, dspEmail3, dspEmail4, dspEmail5, dspFullName,
                 dspFullNameAdv, dspJobTitle, dspLocation, dspMailDomain, dspManager, dspNameDisplayPref, dspOfficePhone,
                 dspPublicKey, dspSametimeLogin, dspShortName, dspSpouse, dspUserCert, dspWebSite, dspX509,
                 Email1, Email5, FirstName, Form, contactUnid, FullNameInput, HomeAddress, HomeFaxPhoneNumber,
                 contactsmail, InternetAddress1, JobTitle, LastName, Location, Logo, MailAddress,
                 MailDomain, MailSystem, Manager, MiddleInitial, miscPhone1, miscPhone2, miscPhone3, NameDisplayPref,
                 NameHelperInput, O, OfficeCity, OfficeCountry, OfficeFAXPhoneNumber, OfficePhoneNumber, OfficeState, OfficeStreetAddress,
                 OfficeZip, OtherCity, OtherCountry, OtherState, OtherStreetAddress, OtherZip, PersPager,
                 PhoneNumber, PhoneNumber_10, PhoneNumber_6, PhoneNumber_8, PhoneNumber_9, Photo, PhotoURL, primaryAddress, primaryPhoneNumber,
                 PrimaryPick, PRMD, PublicKey, SametimeLogin, SavedUpdate, setField, ShimmerFields, ShortName,
                 Spouse, State, StreetAddress, Suffix, Title, Type, UnmappedData, userCertificateDisplay, Website,
                 X121, X509Issuers, Zip, phone, phone_2, phone_3, phone_4, phone_5, phone_6a, phone_7, phone_8, phone_9, phone_10,
                 "False", phn2, phn, dspPager, pictureFilePath, dspFax, dspPhone, dspCellphone, Miscellaneous3, Miscellaneous2, Miscellaneous, thumbmail, AltFullName1);

                // Rows[0] is the row just added only when the table was empty before this call.
                // Removing the row after createContactItem brings the table back to empty for the
                // next contact.
                DataRow dr = ContactTable.Rows[0];
                if (dr != null)
                {
                    // createContactItem builds the contact from the row's values, so the row must
                    // stay in the table until that call returns.
                    try
                    {
                        createContactItem(dr);
                    }
                    finally
                    {
                        ContactTable.Rows.Remove(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                // contactsDoc is still usable here for its NoteID, because the finally block that
                // releases it runs only after this catch. The migration log gets the folder path,
                // name, address and message. The error log gets the database name, message and
                // stack trace.
                updateMigrationLogFile(m_strNsfFolderPath, contactUnid, contactsmail, "", "addContactTableData() : " + ex.Message, contactsDoc.NoteID.ToString());
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> addContactTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

            }
            finally
            {
                // Runs after success and after a logged failure alike, releasing this method's COM
                // reference to the document. Setting the parameter to null only clears the local
                // copy; the caller's variable is not changed, which is why the caller must not use
                // it.
                if (contactsDoc != null)
                {
                    Marshal.ReleaseComObject(contactsDoc);
                }
                contactsDoc = null;
            }
        }
        #endregion
    }
}

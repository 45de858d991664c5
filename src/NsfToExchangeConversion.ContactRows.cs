/*
 * Reads a single Notes contact document into local values, one item at a time. Most items
 * contribute only their first value; Categories is joined into one comma-separated string, and
 * OfficePhoneNumber and PhoneNumber also yield their second values. The first image-like
 * attachment name becomes a picture reference. All values are added as one row of the shared
 * ContactTable, which is handed to createContactItem and then removed, so the table is empty again
 * between contacts. Any failure skips the whole contact and is written to the migration report and
 * the log4net error log, and the document's COM object is always released on exit.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Data;
using System.Data.Odbc;
using Domino;
#pragma warning disable 0219, 0168
using System.Windows.Forms;
using log4net;
using System.Collections;
using PrinoVex.MailMigration;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// Prevents the JIT from inlining this method, so it keeps its own frame in the stack trace
        /// that the catch block logs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addContactTableData(NotesDocument contactsDoc)
        {
            // These two are declared outside the try block so the catch block can name the contact
            // in the migration report. They hold whatever was read before the failure, or null if
            // the failure came first.
            string displayname = null;
            string sentEmailAddr = null;
            // Every item read below can throw, for example GetValue(0) on an empty value array.
            // One failure anywhere aborts the whole contact: no row is added and createContactItem
            // is never reached.
            try
            {
                #region Changes as on 4 June 2016

                // Pattern used for nearly every item: GetItemValue returns the item's values as an
                // array, and only element 0 is kept. The "as string" cast yields null instead of
                // throwing when that value is not a string, such as a number or a date.
                string strADMD1 = ((Array)contactsDoc.GetItemValue("ADMD")).GetValue(0) as string;

                string strAltFullName = ((Array)contactsDoc.GetItemValue("AltFullName")).GetValue(0) as string;

                string strAltFullNameLanguage = ((Array)contactsDoc.GetItemValue("AltFullNameLanguage")).GetValue(0) as string;

                string strAltFullNameLanguageDisplay = ((Array)contactsDoc.GetItemValue("AltFullNameLanguageDisplay_1")).GetValue(0) as string;

                string strAltFullNameSort = ((Array)contactsDoc.GetItemValue("AltFullNameSort")).GetValue(0) as string;

                // DateTime.MinValue is the "no date" value. It stays in place when the item is
                // DBNull or empty, because DataRow columns here take a DateTime rather than null.
                DateTime Anniversary = DateTime.MinValue;
                // A DBNull first value leaves Anniversary at MinValue without running the string
                // test below.
                if (!((Array)contactsDoc.GetItemValue("Anniversary")).GetValue(0).Equals(DBNull.Value))
                {
                    // An item holding an empty string also ends as MinValue. For example, a value
                    // of "" gives String.IsNullOrEmpty true, so the else branch runs and
                    // Convert.ToDateTime is never handed text it cannot parse.
                    if (!String.IsNullOrEmpty(((Array)contactsDoc.GetItemValue("Anniversary")).GetValue(0).ToString()))
                    {
                        Anniversary = Convert.ToDateTime(((Array)contactsDoc.GetItemValue("Anniversary")).GetValue(0));
                    }
                    else
                    {
                        Anniversary = DateTime.MinValue;
                    }
                }

              
                string strAreaCodeFromLoc = ((Array)contactsDoc.GetItemValue("AreaCodeFromLoc")).GetValue(0) as string;
                
                string strAssistant = ((Array)contactsDoc.GetItemValue("Assistant")).GetValue(0) as string;

                // Same rule as Anniversary: DBNull or empty text gives DateTime.MinValue, and
                // anything else goes through Convert.ToDateTime, which throws into the catch block
                // if the value cannot be converted.
                DateTime Birthday = DateTime.MinValue;
                if (!((Array)contactsDoc.GetItemValue("Birthday")).GetValue(0).Equals(DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((Array)contactsDoc.GetItemValue("Birthday")).GetValue(0).ToString()))
                    {
                        Birthday = Convert.ToDateTime(((Array)contactsDoc.GetItemValue("Birthday")).GetValue(0));
                    }
                    else
                    {
                        Birthday = DateTime.MinValue;
                    }
                }

               
                string strBlogsite = ((Array)contactsDoc.GetItemValue("Blogsite")).GetValue(0) as string;

                string strBriefcase = ((Array)contactsDoc.GetItemValue("Briefcase")).GetValue(0) as string;

                string strBusinessAddress = ((Array)contactsDoc.GetItemValue("BusinessAddress")).GetValue(0) as string;

                string strC1 = ((Array)contactsDoc.GetItemValue("C")).GetValue(0) as string;

                // strCategories holds the final joined text. strCategory is the current element in
                // the loop, and strCategories1 only tests whether the first value is a string.
                string strCategories = null;
                string strCategory = null;
                string strCategories1 = null;

                // Only the first value decides whether any categories are read. A null first value
                // gives "" here.
                if (((Array)contactsDoc.GetItemValue("Categories")).GetValue(0) != null)
                {
                    if (((Array)contactsDoc.GetItemValue("Categories")).GetValue(0).ToString().Length > 0)
                    {
                        // The first value must be a string for the join loop to run. Otherwise the
                        // else branch below is taken.
                        strCategories1 = ((Array)contactsDoc.GetItemValue("Categories")).GetValue(0) as string;

                        if (strCategories1 != null)
                        {
                            // Joins every non-empty string value with a trailing comma. For
                            // example, values "Work", "" and "Friends" build "Work," and then
                            // "Work,Friends,", because the empty element is skipped. The trailing
                            // comma is trimmed afterwards.
                            for (int j = 0; j < ((Array)contactsDoc.GetItemValue("Categories")).Length; j++)
                            {
                                strCategory = ((Array)contactsDoc.GetItemValue("Categories")).GetValue(j) as string;

                                if (strCategory != null)
                                {
                                    if (strCategory != "")
                                        strCategories = strCategories + strCategory + ",";
                                }
                            }

                            // Removes the one trailing comma the loop always leaves, so
                            // "Work,Friends," becomes "Work,Friends".
                            if (strCategories != null && strCategories != "")
                            {
                                strCategories = strCategories.Remove(strCategories.Length - 1);
                            }
                            else
                            {
                                // When every value was empty or not a string, the column gets ""
                                // rather than null.
                                strCategories = "";
                            }
                        }
                        else
                        {
                            // Reached when the first value is non-empty but not a string. The same
                            // "as string" cast then gives null, and null is what goes into the
                            // Categories column.
                            strCategories = ((Array)contactsDoc.GetItemValue("Categories")).GetValue(0) as string;
                        }
                    }
                    else
                    {
                        // A first value that is an empty string gives "", even if later values of
                        // the item hold categories.
                        strCategories = "";
                    }
                }
                else
                {
                    strCategories = "";
                }

                string strCellPhoneNumber = ((Array)contactsDoc.GetItemValue("CellPhoneNumber")).GetValue(0) as string;

                // The dsp variant does not sit beside CellPhoneNumber in the row. It fills the
                // labelled cell phone slot near the end of the row's values.
                string strdspCellPhone = ((Array)contactsDoc.GetItemValue("dspCellPhone")).GetValue(0) as string;

                string strCertificate = ((Array)contactsDoc.GetItemValue("Certificate")).GetValue(0) as string;

                string strChildren = ((Array)contactsDoc.GetItemValue("Children")).GetValue(0) as string;

                string strCity = ((Array)contactsDoc.GetItemValue("City")).GetValue(0) as string;

                string strComment = ((Array)contactsDoc.GetItemValue("Comment")).GetValue(0) as string;

                string strCompanyName = ((Array)contactsDoc.GetItemValue("CompanyName")).GetValue(0) as string;

                string strCountry = ((Array)contactsDoc.GetItemValue("Country")).GetValue(0) as string;

                string strDepartment = ((Array)contactsDoc.GetItemValue("Department")).GetValue(0) as string;

                string strDocumentAccess = ((Array)contactsDoc.GetItemValue("DocumentAccess")).GetValue(0) as string;

                string strdspAltName = ((Array)contactsDoc.GetItemValue("dspAltName")).GetValue(0) as string;

                string strdspAnniversary = ((Array)contactsDoc.GetItemValue("dspAnniversary")).GetValue(0) as string;

                string strdspAssistant = ((Array)contactsDoc.GetItemValue("dspAssistant")).GetValue(0) as string;

                string strdspBirthday = ((Array)contactsDoc.GetItemValue("dspBirthday")).GetValue(0) as string;

                string strdspBlogsite = ((Array)contactsDoc.GetItemValue("dspBlogsite")).GetValue(0) as string;

                string strdspCategories = ((Array)contactsDoc.GetItemValue("dspCategories")).GetValue(0) as string;

                string strdspCertificate = ((Array)contactsDoc.GetItemValue("dspCertificate")).GetValue(0) as string;

                string strdspChildren = ((Array)contactsDoc.GetItemValue("dspChildren")).GetValue(0) as string;

                string strdspCompany = ((Array)contactsDoc.GetItemValue("dspCompany")).GetValue(0) as string;

                string strdspCustom1 = ((Array)contactsDoc.GetItemValue("dspCustom1")).GetValue(0) as string;

                string strdspCustom2 = ((Array)contactsDoc.GetItemValue("dspCustom2")).GetValue(0) as string;

                string strdspCustom3 = ((Array)contactsDoc.GetItemValue("dspCustom3")).GetValue(0) as string;

                string strdspDefaultPhone10 = ((Array)contactsDoc.GetItemValue("dspDefaultPhone10")).GetValue(0) as string;

                string strdspDefaultPhone2 = ((Array)contactsDoc.GetItemValue("dspDefaultPhone2")).GetValue(0) as string;

                string strdspDefaultPhone3 = ((Array)contactsDoc.GetItemValue("dspDefaultPhone3")).GetValue(0) as string;

                string strdspDefaultPhone4 = ((Array)contactsDoc.GetItemValue("dspDefaultPhone4")).GetValue(0) as string;

                string strdspDefaultPhone5 = ((Array)contactsDoc.GetItemValue("dspDefaultPhone5")).GetValue(0) as string;

                string strdspDefaultPhone6 = ((Array)contactsDoc.GetItemValue("dspDefaultPhone6")).GetValue(0) as string;

                string strdspDefaultPhone7 = ((Array)contactsDoc.GetItemValue("dspDefaultPhone7")).GetValue(0) as string;

                string strdspDefaultPhone8 = ((Array)contactsDoc.GetItemValue("dspDefaultPhone8")).GetValue(0) as string;

                string strdspDefaultPhone9 = ((Array)contactsDoc.GetItemValue("dspDefaultPhone9")).GetValue(0) as string;

                string strdspDepartment = ((Array)contactsDoc.GetItemValue("dspDepartment")).GetValue(0) as string;

                string strdspEmail1 = ((Array)contactsDoc.GetItemValue("dspEmail1")).GetValue(0) as string;

                string strdspEmail2 = ((Array)contactsDoc.GetItemValue("dspEmail2")).GetValue(0) as string;

                string strdspEmail3 = ((Array)contactsDoc.GetItemValue("dspEmail3")).GetValue(0) as string;

                string strdspEmail4 = ((Array)contactsDoc.GetItemValue("dspEmail4")).GetValue(0) as string;

                string strdspEmail5 = ((Array)contactsDoc.GetItemValue("dspEmail5")).GetValue(0) as string;

                string strdspFullName = ((Array)contactsDoc.GetItemValue("dspFullName")).GetValue(0) as string;

                string strdspFullNameAdv = ((Array)contactsDoc.GetItemValue("dspFullNameAdv")).GetValue(0) as string;

                string strDisplyJobTitle = ((Array)contactsDoc.GetItemValue("DisplyJobTitle")).GetValue(0) as string;

                string strdspLocation = ((Array)contactsDoc.GetItemValue("dspLocation")).GetValue(0) as string;

                string strdspMailDomain = ((Array)contactsDoc.GetItemValue("dspMailDomain")).GetValue(0) as string;

                string strdspManager = ((Array)contactsDoc.GetItemValue("dspManager")).GetValue(0) as string;

                string strdspNameDisplayPref = ((Array)contactsDoc.GetItemValue("dspNameDisplayPref")).GetValue(0) as string;

                string strdspOfficePhone = ((Array)contactsDoc.GetItemValue("dspOfficePhone")).GetValue(0) as string;

                string strdspPublicKey = ((Array)contactsDoc.GetItemValue("dspPublicKey")).GetValue(0) as string;

                string strdspSametimeLogin = ((Array)contactsDoc.GetItemValue("dspSametimeLogin")).GetValue(0) as string;

                string strdspShortName = ((Array)contactsDoc.GetItemValue("dspShortName")).GetValue(0) as string;

                string strdspSpouse = ((Array)contactsDoc.GetItemValue("dspSpouse")).GetValue(0) as string;

                string strdspUserCert = ((Array)contactsDoc.GetItemValue("dspUserCert")).GetValue(0) as string;

                string strdspWebSite = ((Array)contactsDoc.GetItemValue("dspWebSite")).GetValue(0) as string;

                string strdspX509 = ((Array)contactsDoc.GetItemValue("dspX509")).GetValue(0) as string;

                string strdspPager = ((Array)contactsDoc.GetItemValue("dspPager")).GetValue(0) as string;

                string stremail_1 = ((Array)contactsDoc.GetItemValue("email_1")).GetValue(0) as string;

                string stremail_5 = ((Array)contactsDoc.GetItemValue("email_5")).GetValue(0) as string;

                string strFirstName = ((Array)contactsDoc.GetItemValue("FirstName")).GetValue(0) as string;

                string strLastName = ((Array)contactsDoc.GetItemValue("LastName")).GetValue(0) as string;
                
                string strForm = ((Array)contactsDoc.GetItemValue("Form")).GetValue(0) as string;
                
                // Assigned to the outer variable, not a local one, so the error path can report
                // the contact's FullName.
                displayname = ((Array)contactsDoc.GetItemValue("FullName")).GetValue(0) as string;

                string strFullNameInput = ((Array)contactsDoc.GetItemValue("FullNameInput")).GetValue(0) as string;

                string strHomeAddress = ((Array)contactsDoc.GetItemValue("HomeAddress")).GetValue(0) as string;

                string strHomeFaxPhoneNumber = ((Array)contactsDoc.GetItemValue("HomeFaxPhoneNumber")).GetValue(0) as string;

                // InternetAddress also feeds the outer variable. It is both the row's address
                // column and the address shown in the migration report on failure.
                sentEmailAddr = ((Array)contactsDoc.GetItemValue("InternetAddress")).GetValue(0) as string;

                string strInternetAddress1 = ((Array)contactsDoc.GetItemValue("InternetAddress1")).GetValue(0) as string;

                string strJobTitle = ((Array)contactsDoc.GetItemValue("JobTitle")).GetValue(0) as string;

                string strLocation = ((Array)contactsDoc.GetItemValue("Location")).GetValue(0) as string;

                string strLogo = ((Array)contactsDoc.GetItemValue("Logo")).GetValue(0) as string;

                string strMailAddress = ((Array)contactsDoc.GetItemValue("MailAddress")).GetValue(0) as string;

                string strmiscPhone1 = ((Array)contactsDoc.GetItemValue("miscPhone1")).GetValue(0) as string;

                string strmiscPhone2 = ((Array)contactsDoc.GetItemValue("miscPhone2")).GetValue(0) as string;

                string strmiscPhone3 = ((Array)contactsDoc.GetItemValue("miscPhone3")).GetValue(0) as string;

                string strMailDomain = ((Array)contactsDoc.GetItemValue("MailDomain")).GetValue(0) as string;

                string strMailSystem = ((Array)contactsDoc.GetItemValue("MailSystem")).GetValue(0) as string;

                string strManager = ((Array)contactsDoc.GetItemValue("Manager")).GetValue(0) as string;

                string strMiddleInitial = ((Array)contactsDoc.GetItemValue("MiddleInitial")).GetValue(0) as string;

                string strNameDisplayPref = ((Array)contactsDoc.GetItemValue("NameDisplayPref")).GetValue(0) as string;

                string strNameHelperInput = ((Array)contactsDoc.GetItemValue("NameHelperInput")).GetValue(0) as string;

                string strO = ((Array)contactsDoc.GetItemValue("O")).GetValue(0) as string;

                string strOfficeCity = ((Array)contactsDoc.GetItemValue("OfficeCity")).GetValue(0) as string;

                string strOfficeCountry = ((Array)contactsDoc.GetItemValue("OfficeCountry")).GetValue(0) as string;

                string strOfficeFAXPhoneNumber = ((Array)contactsDoc.GetItemValue("OfficeFAXPhoneNumber")).GetValue(0) as string;

                // Like dspCellPhone, dspFax goes to a labelled slot near the end of the row, not
                // beside OfficeFAXPhoneNumber.
                string strdspFax = ((Array)contactsDoc.GetItemValue("dspFax")).GetValue(0) as string;

                string strOfficePhoneNumber = ((Array)contactsDoc.GetItemValue("OfficePhoneNumber")).GetValue(0) as string;

                // dspPhone also goes to its labelled slot at the end of the row.
                string strdspPhone = ((Array)contactsDoc.GetItemValue("dspPhone")).GetValue(0) as string;

                // Stays "" when OfficePhoneNumber has only one value, so the secondary-phone
                // column is never null from this path.
                string strsecondaryTelephone = "";
                // A multi-value OfficePhoneNumber supplies two numbers. For example, with values A
                // and B, A goes to strOfficePhoneNumber and B to strsecondaryTelephone, and any
                // third value is ignored.
                if (((Array)contactsDoc.GetItemValue("OfficePhoneNumber")).Length > 1)
                {
                    strsecondaryTelephone = ((Array)contactsDoc.GetItemValue("OfficePhoneNumber")).GetValue(1) as string;
                }

                string strOfficeState = ((Array)contactsDoc.GetItemValue("OfficeState")).GetValue(0) as string;

                string strOfficeStreetAddress = ((Array)contactsDoc.GetItemValue("OfficeStreetAddress")).GetValue(0) as string;

                string strOfficeZip = ((Array)contactsDoc.GetItemValue("OfficeZip")).GetValue(0) as string;

                string strOtherCity = ((Array)contactsDoc.GetItemValue("OtherCity")).GetValue(0) as string;

                string strOtherCountry = ((Array)contactsDoc.GetItemValue("OtherCountry")).GetValue(0) as string;

                string strOtherState = ((Array)contactsDoc.GetItemValue("OtherState")).GetValue(0) as string;

                string strOtherStreetAddress = ((Array)contactsDoc.GetItemValue("OtherStreetAddress")).GetValue(0) as string;

                string strOtherZip = ((Array)contactsDoc.GetItemValue("OtherZip")).GetValue(0) as string;

                string strPersPager = ((Array)contactsDoc.GetItemValue("PersPager")).GetValue(0) as string;

                string strphone_1 = ((Array)contactsDoc.GetItemValue("phone_1")).GetValue(0) as string;

                string strphone_2 = ((Array)contactsDoc.GetItemValue("phone_2")).GetValue(0) as string;

                string strphone_3 = ((Array)contactsDoc.GetItemValue("phone_3")).GetValue(0) as string;

                string strphone_4 = ((Array)contactsDoc.GetItemValue("phone_4")).GetValue(0) as string;

                string strphone_5 = ((Array)contactsDoc.GetItemValue("phone_5")).GetValue(0) as string;

                string strphone_6 = ((Array)contactsDoc.GetItemValue("phone_6a")).GetValue(0) as string;

                string strphone_7 = ((Array)contactsDoc.GetItemValue("phone_7")).GetValue(0) as string;

                string strphone_8 = ((Array)contactsDoc.GetItemValue("phone_8")).GetValue(0) as string;

                string strphone_9 = ((Array)contactsDoc.GetItemValue("phone_9")).GetValue(0) as string;

                string strphone_10 = ((Array)contactsDoc.GetItemValue("phone_10")).GetValue(0) as string;

                string strPhoneNumber = ((Array)contactsDoc.GetItemValue("PhoneNumber")).GetValue(0) as string;

                // Defaults to "" and takes the second value of PhoneNumber only when that item has
                // more than one value, mirroring the OfficePhoneNumber case.
                string strsmData = "";
                if (((Array)contactsDoc.GetItemValue("PhoneNumber")).Length > 1)
                {
                    strsmData = ((Array)contactsDoc.GetItemValue("PhoneNumber")).GetValue(1) as string;
                }

                string strPhoneNumber_10 = ((Array)contactsDoc.GetItemValue("PhoneNumber_10")).GetValue(0) as string;

                string strPhoneNumber_6 = ((Array)contactsDoc.GetItemValue("PhoneNumber_6")).GetValue(0) as string;

                string strPhoneNumber_8 = ((Array)contactsDoc.GetItemValue("PhoneNumber_8")).GetValue(0) as string;

                string strPhoneNumber_9 = ((Array)contactsDoc.GetItemValue("PhoneNumber_9")).GetValue(0) as string;

                // Photo is read as a text item. The picture slot in the row comes from the
                // attachment list further down, not from this value.
                string strPhoto = ((Array)contactsDoc.GetItemValue("Photo")).GetValue(0) as string;

                string strPhotoURL = ((Array)contactsDoc.GetItemValue("PhotoURL")).GetValue(0) as string;

                string strprimaryAddress = ((Array)contactsDoc.GetItemValue("primaryAddress")).GetValue(0) as string;

                string strprimaryPhoneNumber = ((Array)contactsDoc.GetItemValue("primaryPhoneNumber")).GetValue(0) as string;

                string strPrimaryPick = ((Array)contactsDoc.GetItemValue("PrimaryPick")).GetValue(0) as string;

                string strPRMD = ((Array)contactsDoc.GetItemValue("PRMD")).GetValue(0) as string;

                string strPublicKey = ((Array)contactsDoc.GetItemValue("PublicKey")).GetValue(0) as string;

                string strSametimeLogin = ((Array)contactsDoc.GetItemValue("SametimeLogin")).GetValue(0) as string;

                string strSavedUpdate = ((Array)contactsDoc.GetItemValue("SavedUpdate")).GetValue(0) as string;

                string strsetField = ((Array)contactsDoc.GetItemValue("setField")).GetValue(0) as string;

                string strShimmerFields = ((Array)contactsDoc.GetItemValue("ShimmerFields")).GetValue(0) as string;

                string strShortName = ((Array)contactsDoc.GetItemValue("ShortName")).GetValue(0) as string;

                string strSpouse = ((Array)contactsDoc.GetItemValue("Spouse")).GetValue(0) as string;

                string strState = ((Array)contactsDoc.GetItemValue("State")).GetValue(0) as string;

                string strStreetAddress = ((Array)contactsDoc.GetItemValue("StreetAddress")).GetValue(0) as string;

                string strSuffix = ((Array)contactsDoc.GetItemValue("Suffix")).GetValue(0) as string;

                string strTitle = ((Array)contactsDoc.GetItemValue("Title")).GetValue(0) as string;

                string strType = ((Array)contactsDoc.GetItemValue("Type")).GetValue(0) as string;

                string strUnmappedData = ((Array)contactsDoc.GetItemValue("UnmappedData")).GetValue(0) as string;

                string struserCertificateDisplay = ((Array)contactsDoc.GetItemValue("userCertificateDisplay")).GetValue(0) as string;

                string strWebsite = ((Array)contactsDoc.GetItemValue("Website")).GetValue(0) as string;

                string strX121 = ((Array)contactsDoc.GetItemValue("X121")).GetValue(0) as string;

                string strX509Issuers = ((Array)contactsDoc.GetItemValue("X509Issuers")).GetValue(0) as string;

                string strZip = ((Array)contactsDoc.GetItemValue("Zip")).GetValue(0) as string;

                // getAttachment's result is treated as a ';'-separated list of attachment names.
                // The whole string is kept for the row's attachment column, and only its first
                // name is tested as a picture.
                string str = getAttachment(contactsDoc, null, m_strAttachmentPath);

                // words and _attachmentName are working values for the test. _attcachName is the
                // picture name that goes into the row, and it stays empty when there is no
                // attachment.
                string[] words = null;
                string _attachmentName = null;
                string _attcachName = string.Empty;


                // Skips the picture test for a null or empty result, so _attcachName stays
                // string.Empty.
                if (str != "" && str != null)
                {
                    // Split always returns at least one element, so words[0] exists even when the
                    // string has no ';'.
                    words = str.Split(new char[] { ';' });
                    if (words.Length > 0) _attachmentName = words[0];

                    // Lower-casing is only for the extension test. The name stored at the next
                    // step keeps its original case from words[0].
                    _attachmentName = _attachmentName.ToLower();
                    // This is a substring test, not an ending test, so a listed extension anywhere
                    // in the name counts. For example, "Photo.PNG;card.txt" gives the first name
                    // "photo.png", which contains ".png", so "Photo.PNG" becomes the picture name.
                    if (_attachmentName.Contains(".png") || _attachmentName.Contains(".ico") || _attachmentName.Contains(".bmp")
                    || _attachmentName.Contains(".gif") || _attachmentName.Contains(".jpeg") || _attachmentName.Contains(".tif")
                    || _attachmentName.Contains(".tiff") || _attachmentName.Contains(".jpg"))
                    {
                        _attcachName = words[0];
                    }
                    else
                    {
                        // A first attachment that is not an image leaves the picture slot empty,
                        // even if a later name in the list is an image.
                        _attcachName = "";
                    }
                }

                // The three MiscLabel items are placed after the labelled phone slots in the row.
                string strMiscLabel1 = ((Array)contactsDoc.GetItemValue("MiscLabel1")).GetValue(0) as string;
                string strMiscLabel2 = ((Array)contactsDoc.GetItemValue("MiscLabel2")).GetValue(0) as string;
                string strMiscLabel3 = ((Array)contactsDoc.GetItemValue("MiscLabel3")).GetValue(0) as string;
                // AltFullNameSort is read a second time for the row's last value, so two columns
                // receive the same text.
                string strAltFullNameSort1 = ((Array)contactsDoc.GetItemValue("AltFullNameSort")).GetValue(0) as string;


                // DataRowCollection.Add maps these values to ContactTable's columns by position
                // only. Their order must match the table's column order exactly: an item inserted
                // or moved here shifts every later value into the wrong column. Passing more
                // values than the table has columns throws into the catch block. The leading 0 and
                // "Contact", and the "False" after the phone values, are fixed for every contact.
                ContactTable.Rows.Add
                    (
                    0,
                    "Contact",
                    strADMD1,
                    strAltFullName,
                    strAltFullNameLanguage,
                    strAltFullNameLanguageDisplay,
                    strAltFullNameSort,
                    Anniversary,
                    strAreaCodeFromLoc,
                    strAssistant,
                    Birthday,
                    strBlogsite,
                    strBriefcase,
                    strBusinessAddress,
                    strC1,
                    strCategories,
                    strCellPhoneNumber,
                    strCertificate,
                    strChildren,
                    strCity,
                    strComment,
                    strCompanyName,
                    strCountry,
                    strDepartment,
                    strDocumentAccess,
                    strdspAltName,
                    strdspAnniversary,
                    strdspAssistant,
                    strdspBirthday,
                    strdspBlogsite,
                    strdspCategories,
                    strdspCertificate,
                    strdspChildren,
                    strdspCompany,
                    strdspCustom1,
                    strdspCustom2,
                    strdspCustom3,
                    strdspDefaultPhone10,
                    strdspDefaultPhone2,
                    strdspDefaultPhone3,
                    strdspDefaultPhone4,
                    strdspDefaultPhone5,
                    strdspDefaultPhone6,
                    strdspDefaultPhone7,
                    strdspDefaultPhone8,
                    strdspDefaultPhone9,
                    strdspDepartment,
                    strdspEmail1,
                    strdspEmail2,
                    strdspEmail3,
                    strdspEmail4,
                    strdspEmail5,
                    strdspFullName,
                    strdspFullNameAdv,
                    strDisplyJobTitle,
                    strdspLocation,
                    strdspMailDomain,
                    strdspManager,
                    strdspNameDisplayPref,
                    strdspOfficePhone,
                    strdspPublicKey,
                    strdspSametimeLogin,
                    strdspShortName,
                    strdspSpouse,
                    strdspUserCert,
                    strdspWebSite,
                    strdspX509,
                    stremail_1,
                    stremail_5,
                    strFirstName,
                    strForm,
                    displayname,
                    strFullNameInput,
                    strHomeAddress,
                    strHomeFaxPhoneNumber,
                    sentEmailAddr,
                    strInternetAddress1,
                    strJobTitle,
                    strLastName,
                    strLocation,
                    strLogo,
                    strMailAddress,
                    strMailDomain,
                    strMailSystem,
                    strManager,
                    strMiddleInitial,
                    strmiscPhone1,
                    strmiscPhone2,
                    strmiscPhone3,
                    strNameDisplayPref,
                    strNameHelperInput,
                    strO,
                    strOfficeCity,
                    strOfficeCountry,
                    strOfficeFAXPhoneNumber,
                    strOfficePhoneNumber,
                    strOfficeState,
                    strOfficeStreetAddress,
                    strOfficeZip,
                    strOtherCity,
                    strOtherCountry,
                    strOtherState,
                    strOtherStreetAddress,
                    strOtherZip,
                    strPersPager,
                    strPhoneNumber,
                    strPhoneNumber_10,
                    strPhoneNumber_6,
                    strPhoneNumber_8,
                    strPhoneNumber_9,
                    strPhoto,
                    strPhotoURL,
                    strprimaryAddress,
                    strprimaryPhoneNumber,
                    strPrimaryPick,
                    strPRMD,
                    strPublicKey,
                    strSametimeLogin,
                    strSavedUpdate,
                    strsetField,
                    strShimmerFields,
                    strShortName,
                    strSpouse,
                    strState,
                    strStreetAddress,
                    strSuffix,
                    strTitle,
                    strType,
                    strUnmappedData,
                    struserCertificateDisplay,
                    strWebsite,
                    strX121,
                    strX509Issuers,
                    strZip,
                    strphone_1,
                    strphone_2,
                    strphone_3,
                    strphone_4,
                    strphone_5,
                    strphone_6,
                    strphone_7,
                    strphone_8,
                    strphone_9,
                    strphone_10,
                    "False",
                    strsecondaryTelephone,          //Secondary telephone number
                    strsmData,
                    strdspPager,                    // pager number
                    _attcachName,                      //profile picture url
                    strdspFax,                           // fax number
                    strdspPhone,                           // phone number
                    strdspCellPhone,                       // cell phone number
                    strMiscLabel1,
                    strMiscLabel2,
                    strMiscLabel3,
                    str, 
                    strAltFullNameSort1
                    );


                #endregion

                // Takes the row at index 0, which is the one just added only while the table was
                // empty before this call. The removal below keeps that true for the next contact.
                DataRow dr = ContactTable.Rows[0];
                if (dr != null)
                {
                    // createContactItem works from this row alone. An exception from it still
                    // lands in the catch block, after the row is removed.
                    try
                    {
                        createContactItem(dr);
                    }
                    finally
                    {
                        // Removing the row after the create attempt leaves ContactTable empty,
                        // ready for the next document's row at index 0.
                        ContactTable.Rows.Remove(dr);
                    }

                }


            }
            catch (Exception objException)
            {
                // Writes one report entry with the folder path, the contact's name and address as
                // far as they were read, the error message and the document's NoteID. NoteID is
                // read here, before the finally block releases the COM object.
                updateMigrationLogFile(m_strNsfFolderPath, displayname, sentEmailAddr, "", "addContactTableData() : " + objException.Message, contactsDoc.NoteID.ToString()); m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                // The log4net error lines add the class and method name to the message, after a
                // separator naming the NSF file.
                m_objLogFile.Error("NsfToExchangeConversion class -> addContactTableData() : " + objException.Message);
                // The stack trace is logged separately so the failing item read or call can be
                // found.
                m_objLogFile.Error("Stack Strace ::" + objException.StackTrace);
            }
            finally
            {
                // The document's COM object is always released here, whether the contact succeeded
                // or failed. The caller must not use contactsDoc after this method returns.
                if (contactsDoc != null)
                {
                    Marshal.ReleaseComObject(contactsDoc);
                }
                // Clears only this method's copy of the reference. The caller's variable still
                // points to the released object.
                contactsDoc = null;
            }
        }
    }
}

/*
 * Copies Notes contacts into a PST contact folder and turns Notes hierarchical names into mail
 * addresses. getContactTable first walks the "($People)" view, or "($Contacts)" if that is
 * missing, and collects every document's NoteID. It then reopens each document by ID, checks the
 * PST size and passes the document to addContactTableData, and finally adds a folder report.
 * checkLDAPAddress uses str_LDAPreplace and m_domainName to build an address when m_LDAPCheck is
 * set. The shared fields _ContactsView and _ContactsDoc hold COM objects that getContactTable
 * releases and sets to null on every exit path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data.SqlClient;
using System.Configuration;
using Redemption;
using Domino;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Management.Automation.Runspaces;
using System.Management.Automation;

using PrinoVex;
using Microsoft.Win32;

namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        /// <summary>
        /// Method is used for get-ing data from Contact table from NSF to PST
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getContactTable()
        {
            int _iContactCount = 0;
            createContactTable();
            try
            {
                int index = 0;
                // A missing or empty "Contact" app setting falls back to the folder name
                // "Contacts".
                string strLogFileContactFolderName = ConfigurationManager.AppSettings.Get("Contact");
                if (strLogFileContactFolderName == "" || strLogFileContactFolderName == null)
                {
                    strLogFileContactFolderName = "Contacts";
                }
                // Both the working name and this copy are passed to createContactTypeFolders and
                // checkMergePSTFileSize.
                string strLogFileContactFolderNameConst = strLogFileContactFolderName;
                _ContactsView = _serverDatabase.GetView("($People)");

                if (_ContactsView == null)
                {
                    _ContactsView = _serverDatabase.GetView("($Contacts)");
                }

                // This runs before the view null check, so the contact folders are created even
                // when neither view exists.
                createContactTypeFolders(index, strLogFileContactFolderName, strLogFileContactFolderNameConst);

                if (_ContactsView == null)
                {
                }
                else
                {
                    _ContactsDoc = _ContactsView.GetFirstDocument();
                    if (_ContactsDoc == null)
                    {
                    }
                    else
                    {
                        if (_ContactsView.AllEntries.Count > 0)
                        {
                            int TotalDocuments;
                            int i = 0;
                            TotalDocuments = _ContactsView.AllEntries.Count;
                            NotesDocument tempNotesDocument;
                            // The first pass only records NoteIDs. This lets each view document be
                            // released as soon as its successor is fetched, and the second pass
                            // reopens the documents by ID.
                            ArrayList NoteIDs = new ArrayList();
                            try
                            {
                                while (i < TotalDocuments)
                                {
                                    NoteIDs.Add(_ContactsDoc.NoteID);

                                    // The current document is kept so it can be released after
                                    // GetNextDocument has used it as its argument. For a view with
                                    // 3 entries, IDs are added at i = 0, 1 and 2, and the null
                                    // successor after the third ends the loop.
                                    tempNotesDocument = (NotesDocument)_ContactsDoc;
                                    _ContactsDoc = _ContactsView.GetNextDocument(_ContactsDoc);
                                    if (_ContactsDoc == null)
                                    {
                                        Marshal.ReleaseComObject((object)tempNotesDocument);
                                        break;
                                    }
                                    Marshal.ReleaseComObject((object)tempNotesDocument);
                                    ++i;
                                }
                            }
                            catch (Exception ex)
                            {
                                // An error here ends the walk, but the IDs gathered so far are
                                // still converted by the second pass.
                                m_objLogFile.Error("[Contacts While Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                            // When the loop stops because i reaches TotalDocuments, _ContactsDoc
                            // still holds the next, unrecorded document, so it is released here.
                            if (_ContactsDoc != null)
                            {
                                Marshal.ReleaseComObject((object)_ContactsDoc);
                            }
                            _ContactsDoc = null;
                           

                            try
                            {
                                for (int i1 = 0; i1 < NoteIDs.Count; i1++)
                                {
                                    _ContactsDoc = _serverDatabase.GetDocumentByID(NoteIDs[i1].ToString());

                                    // The PST size is checked before each contact is added, with
                                    // the contacts default folder type.
                                    checkMergePSTFileSize(index, strLogFileContactFolderName, strLogFileContactFolderNameConst, Redemption.rdoDefaultFolders.olFolderContacts, false, 2);
                                    addContactTableData(_ContactsDoc);
                                    ++_iContactCount;

                                    // Each reopened document is released before the next ID is
                                    // loaded, so only one is held at a time.
                                    if (_ContactsDoc != null)
                                    {
                                        Marshal.ReleaseComObject((object)_ContactsDoc);
                                    }
                                    _ContactsDoc = null;
                                }
                            }
                            catch (Exception ex)
                            {
                                // The try wraps the whole loop, so one failing contact stops all
                                // remaining contacts.
                                m_objLogFile.Error("[Contacts For Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }

                        }
                    }
                }
                // The report pairs the view's entry count with m_iPstContactCount.
                if (_ContactsView != null)
                    addFolderReport(m_strNsfFolderPath, _ContactsView.AllEntries.Count.ToString(), m_iPstContactCount.ToString());

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> getContactTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

            // Cleanup runs after any logged exception as well, because the catch blocks do not
            // rethrow.
            if (_ContactsDoc != null)
            {
                Marshal.ReleaseComObject((object)_ContactsDoc);
            }
            _ContactsDoc = null;
            if (_ContactsView != null)
            {
                Marshal.ReleaseComObject((object)_ContactsView);
            }
            _ContactsView = null;
        }

        /// <summary>
        /// Returns the input unchanged when m_LDAPCheck is false. Otherwise it takes the text
        /// between the first "CN=" and the next "/", swaps spaces for dots and appends "@" and
        /// m_domainName. Input without "CN=" is returned as is. Exceptions are logged and the
        /// result built so far is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string checkLDAPAddress(string emailAddress)
        {
            String strEmailAddress = "";
            try
            {
                if (!m_LDAPCheck) return emailAddress;

                String emailValue = emailAddress;
                String emailValueTemp = emailValue;

                if (emailValue.Contains("CN="))
                {
                    int iCN = emailValue.IndexOf("CN=");
                    if (emailValue.Contains("/"))
                    {
                        // The search starts at the CN position, so only a slash after "CN=" ends
                        // the name.
                        int iFSlash = emailValue.IndexOf("/", iCN);
                        // The offset of 3 skips "CN=". For "CN=Ann Lee/O=X", iCN is 0 and iFSlash
                        // is 10, so Substring(3, 7) gives "Ann Lee", which becomes "Ann.Lee@" plus
                        // m_domainName.
                        String strNewEmail = emailValueTemp.Substring(iCN + 3, iFSlash - iCN - 3);

                        // An empty common name, as in "CN=/O=X", returns the original value
                        // instead of a bare "@domain".
                        if (strNewEmail != "")
                        {
                            strNewEmail = str_LDAPreplace(strNewEmail);
                            strNewEmail += "@";
                            strNewEmail += m_domainName;
                            strEmailAddress += strNewEmail;
                        }
                        else
                        {
                            strEmailAddress += emailValue;
                        }
                    }
                }
                else
                {
                    strEmailAddress += emailValue;
                }
            }
            catch(Exception ex)
            {
                m_objLogFile.Error("checkLDAPAddress -> " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

            return strEmailAddress;
        }
        /// <summary>
        /// Builds a copy of the input with each space character replaced by a dot. Only ' ' is
        /// replaced, so tabs and other whitespace pass through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String str_LDAPreplace(String emailAddress)
        {
            String strFinalValue = "";
            try
            {
                char[] tempValue = emailAddress.ToCharArray();
                for (int iloop = 0; iloop < tempValue.Length; iloop++)
                {
                    if (tempValue[iloop] != ' ')
                        strFinalValue += tempValue[iloop];
                    else
                        strFinalValue += ".";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("str_LDAPreplace -> " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return strFinalValue;
        }
    }
}

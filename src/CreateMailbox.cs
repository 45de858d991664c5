/*
 * Creates an Active Directory user with an Exchange mailbox for one account name, or adds a
 * mailbox to an existing account, and returns the mail alias. createActiveDirUser copies
 * connection and Exchange settings from ExchangeInfoClass into fields and looks the account up in
 * the target folder. For "exch2003" it then writes user and mailbox attributes over LDAP; for any
 * other version it runs New-Mailbox in a remote Exchange PowerShell session. The private methods
 * read those fields, so they work only after createActiveDirUser has filled them, and they report
 * back through the shared alias field. Exceptions are logged through log4net, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.DirectoryServices;
using System.Windows.Forms;

//for logs
using log4net;

using System.Management.Automation.Runspaces;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Security;
using System.Collections;

namespace PrinoVex.MailMigration
{
    class CreateMailbox
    {
        /// <summary>
        /// CreateMailbox.cs
        /// 
        /// This file work for creation for user and corresponding mailbox.
        /// </summary>

        string m_strServerName;
        /// <summary>
        /// DNS name of the domain, such as corp.example; it is the LDAP host, the source of the DC
        /// components built by createDCString, the suffix of every user principal name and the
        /// prefix of the PowerShell user ID.
        /// </summary>
        string m_strDomainName;
        string m_strUserName;
        string m_strPassword;
        /// <summary>
        /// Passed only to New-Mailbox as its Database parameter; the LDAP path for exch2003 uses
        /// m_strHomeMDBPath instead.
        /// </summary>
        string m_strMailStoreName;
        /// <summary>
        /// Written unchanged to the homeMDB attribute on both exch2003 paths; the next two fields
        /// likewise go straight to homeMTA and msExchHomeServerName.
        /// </summary>
        string m_strHomeMDBPath;
        string m_strHomeMTAPath;
        string m_strExchHomeServerName;
        /// <summary>
        /// Result of the folder search in createActiveDirUser; it decides between creating a new
        /// user and giving an existing account a mailbox.
        /// </summary>
        bool m_bSAMAcctNameExist;
        /// <summary>
        /// Shared result slot: the search and creation methods write the alias here and
        /// createActiveDirUser returns it, so null means no alias was found or created.
        /// </summary>
        string m_strMailNickName;
        /// <summary>
        /// Relative name of the folder inside the domain, such as CN=Users or OU=Sales;
        /// runPowerShellScript strips its prefix in place.
        /// </summary>
        string m_strUserOUPath;

        /// <summary>
        /// One static logger shared by every instance; each catch block writes the message and the
        /// stack trace to it.
        /// </summary>
        public static  log4net.ILog  m_objLogFile = LogManager.GetLogger("CreateMailbox Class");

        /// <summary>
        /// Every field starts empty; nothing here is usable until createActiveDirUser has copied
        /// the settings in.
        /// </summary>
        public CreateMailbox()
        {
            m_strServerName = null;
            m_strDomainName = null;
            m_strUserName = null;
            m_strPassword = null;
            m_strMailStoreName = null;
            m_strHomeMDBPath = null;
            m_strHomeMTAPath = null;
            m_strExchHomeServerName = null;
            m_bSAMAcctNameExist = false;
            m_strMailNickName = null;
            m_strUserOUPath = null;
        }
        #region active dirc user creation
        /// <summary>
        /// This function creates AD user in the domain.
        /// </summary>
        /// <param name="p_objExchInfo">exchange information</param>
        /// <param name="p_strSAMAccountName">SAM account name</param>
        /// <returns></returns>
        public string createActiveDirUser(ExchangeInfoClass p_objExchInfo, string p_strSAMAccountName)
        {
           // Any exception below is logged and swallowed, and the method still returns whatever
           // alias the field holds at that point.
           try
            {
                // Cleared first so an alias from an earlier call on the same instance is never
                // returned for this account.
                m_strMailNickName = null;
                m_strDomainName = p_objExchInfo.m_strDomainName;
                m_strServerName = p_objExchInfo.m_strServerName;
                m_strMailStoreName = p_objExchInfo.m_strMailStoreName;
                m_strHomeMDBPath = p_objExchInfo.m_strHomeMDBPath;
                m_strHomeMTAPath = p_objExchInfo.m_strHomeMTAPath;
                m_strExchHomeServerName = p_objExchInfo.m_strExchHomeServerName;
                m_strUserName = p_objExchInfo.m_strUserName;
                m_strPassword = p_objExchInfo.m_strPassword;
                m_strUserOUPath = p_objExchInfo.m_strUserOUPath;
                if (m_strUserOUPath == "" ||m_strUserOUPath == null)
                {
                    m_strUserOUPath = "CN=Users";
                }
                
                // Only the direct children of the folder are checked, so an account with the same
                // name elsewhere in the domain counts as absent here.
                m_bSAMAcctNameExist = SearchSAMAcctName(m_strUserOUPath, p_strSAMAccountName);
                if (m_bSAMAcctNameExist == false)
                {
                   // Exact, case-sensitive match; any other value, null included, takes the
                   // PowerShell route.
                   if (p_objExchInfo.m_strExchVer == "exch2003")
                    {
                        m_strMailNickName = CreateMailBoxUserForExch2003(p_strSAMAccountName, m_strUserOUPath);
                    }
                    else
                    {
                        // runPowerShellScript takes no name argument, so the alias must be placed
                        // in the field before the call.
                        m_strMailNickName = p_strSAMAccountName;
                        runPowerShellScript(false);
                    }
                }
                else if (m_bSAMAcctNameExist == true)            
                 {
                        // When the account already has a mail attribute, this search sets the
                        // field to its existing mailNickname and nothing is created, so that alias
                        // is returned unchanged.
                        if(SearchMailboxForSAMAcctName(m_strUserOUPath,p_strSAMAccountName)==false)
                            {
                                 if (p_objExchInfo.m_strExchVer == "exch2003")
                                 {
                                       // Returns nothing; it sets the alias field itself, and only
                                       // when it finds and updates the account.
                                       CreateMailboxForSAMAcctName(p_strSAMAccountName, m_strUserOUPath);
                                 }
                                 else
                                 {
                                        m_strMailNickName = p_strSAMAccountName;
                                        runPowerShellScript(false);
                                 }
                            }
                 }
             

            }
           catch (Exception eCreateADUser)
            {
                m_objLogFile.Error("CreateMailbox class -> createActiveDirUser() : " + eCreateADUser.Message);
                m_objLogFile.Error("Stack Strace ::" + eCreateADUser.StackTrace);
            }

            // Either the new or existing alias, or null when creation failed or, on the exch2003
            // existing-account path, no matching account was updated.
            return m_strMailNickName;
        }

        #endregion
        #region common functions

        /// <summary>
        /// This function search whether user is of type user personal or not 
        /// for a particular user of given mailbox.
        /// 
        /// note :- We have used Directory object in this approach 
        /// because this approach is faster. So approach which
        /// work for domain of exch2003 and exch2007 should not be
        /// changed.
        /// 
        /// </summary>
        /// <param name="p_strMailboxName"></param>
        /// <returns></returns>
        private bool searchUser(string p_strMailboxName)
        {
            // Reports whether any person user under the server's directory root carries this
            // mailNickname; unlike the folder searches it looks through the whole directory rather
            // than one folder.
            bool bEntryFound = false;
            try
            {
                // Directory calls block the Windows Forms thread, so pending UI messages are
                // pumped before, during and after the loop.
                Application.DoEvents();
                
                // Binds to the root of the server's directory with the stored administrator name
                // and password and secure authentication.
                DirectoryEntry objDirnEntry = new DirectoryEntry("LDAP://" + m_strServerName, m_strUserName, m_strPassword, AuthenticationTypes.Secure);
              
                DirectorySearcher mySearcher = new DirectorySearcher(objDirnEntry);
                // Restricts results to user objects whose category is person.
                mySearcher.Filter = "(&(objectClass=user)(objectcategory=person))";

                // DirectorySearcher searches the subtree by default, so every matching user below
                // the root is returned.
                SearchResultCollection results = mySearcher.FindAll();

                System.DirectoryServices.DirectoryEntry directoryUser;

                foreach (SearchResult sr in results)
                {
                    Application.DoEvents();

                    directoryUser = sr.GetDirectoryEntry();

                    // check for mailNickName, exch2003 does not have these field 
                    if (directoryUser.Properties["mail"].Value != null)
                    {
                        // Exact, case-sensitive comparison; the loop keeps scanning after a match,
                        // so the result only says whether at least one entry matched.
                        if (directoryUser.Properties["mailNickname"].Value.ToString() == p_strMailboxName)
                        {
                            bEntryFound = true;
                        }
                    }

                    Application.DoEvents();
                }
            }
            catch (Exception eSearchUser)
            {
                m_objLogFile.Error("CreateMailbox class -> searchUser() : " + eSearchUser.Message);
                m_objLogFile.Error("Stack Strace ::" + eSearchUser.StackTrace);
            }

            return bEntryFound;
        }

        /// <summary>
        /// This function searches the given folder for a mail enabled user 
        /// with the given SAMAccountName and reads its mailNickname.
        /// </summary>
        /// <param name="p_strUserFolderName">Folder in which to search</param>
        /// <param name="p_strsAMAcctName">SAMAccountName to be searched</param>
        /// <returns>true if user is found in folder and also user has mail</returns>
        private bool SearchMailboxForSAMAcctName(string p_strUserFolderName, string p_strsAMAcctName)
        {
            // Finds an account in one folder that both has a mail attribute and matches the name,
            // and copies its mailNickname into the shared alias field.
            bool bEntryFound = false;
            string strUserFolderDN = null;
            string strDomain = null;

            try
            {
                // For corp.example this yields DC=corp,DC=example, which is appended to the folder
                // to form the full LDAP path.
                createDCString(m_strDomainName, out strUserFolderDN, out strDomain);

                DirectoryEntry oUserFolder = new DirectoryEntry(
                    "LDAP://" + m_strDomainName + "/" + p_strUserFolderName + "," + strUserFolderDN,
                    m_strUserName, m_strPassword, AuthenticationTypes.Secure);

                // Children enumerates only the immediate entries of the folder, not nested
                // containers.
                foreach (DirectoryEntry child in oUserFolder.Children)
                {
                    Application.DoEvents();

                    // if mail is not null then do the work
                    try
                    {
                        // An account without a mail attribute is treated as having no mailbox,
                        // even when its name matches.
                        if (child.Properties["mail"].Value != null)
                        {
                            // ToUpper on both sides makes the name match case-insensitive, so JDoe
                            // and jdoe are the same account.
                            if (child.Properties["sAMAccountName"].Value.ToString().ToUpper() == p_strsAMAcctName.ToUpper())
                            {
                                m_strMailNickName = child.Properties["mailNickname"].Value.ToString();
                                bEntryFound = true;
                            }
                        }
                    }
                    catch { }
                    
                    // Stops at the first match, so the alias copied above comes from that entry.
                    if (bEntryFound)
                    {
                        break;
                    }
                    Application.DoEvents();


                }
            }
            catch (Exception eMailboxNameExists)
            {
                m_objLogFile.Error("CreateMailbox class -> SearchMailboxForSAMAcctName() : " + eMailboxNameExists.Message);
                m_objLogFile.Error("Stack Strace :: " + eMailboxNameExists.StackTrace);
            }

            return bEntryFound;
        }

        /// <summary>
        /// This function search that whether a particular SAMAccountName 
        /// is present in the given folder.
        /// </summary>
        private bool SearchSAMAcctName(string p_strUserFolderName, string p_strsAMAcctName)
        {
            // Same one-level scan as the mailbox search, but any entry with a matching
            // sAMAccountName counts, mail-enabled or not, and no field is changed.
            bool bEntryFound = false;
            string strUserFolderDN = null;
            string strDomain = null;

            try
            {
                createDCString(m_strDomainName, out strUserFolderDN, out strDomain);

                DirectoryEntry oUserFolder = new DirectoryEntry(
                    "LDAP://" + m_strDomainName + "/" + p_strUserFolderName + "," + strUserFolderDN,
                    m_strUserName, m_strPassword, AuthenticationTypes.Secure);

                foreach (DirectoryEntry child in oUserFolder.Children)
                {
                    Application.DoEvents();

                    // An entry whose attribute cannot be read throws here, is skipped, and the
                    // scan goes on with the next child.
                    try
                    {
                        if (child.Properties["sAMAccountName"].Value != null)
                        {
                            if (child.Properties["sAMAccountName"].Value.ToString().ToUpper() == p_strsAMAcctName.ToUpper())
                            {
                                bEntryFound = true;
                            }
                        }
                    }
                    catch { }

                    if (bEntryFound)
                    {
                        break;
                    }

                    Application.DoEvents();
                }
            }
            catch (Exception eMailboxNameExists)
            {
                m_objLogFile.Error("Checking sAMAccountName -> " + p_strsAMAcctName);
                m_objLogFile.Error("CreateMailbox class -> searchUserDomainQuery() : " + eMailboxNameExists.Message);
                m_objLogFile.Error("Stack Strace :: " + eMailboxNameExists.StackTrace);
            }

            return bEntryFound;
        }

        /// <summary>
        /// This function creates mailbox for a given SAMAccountName 
        /// on exch2003.
        /// </summary>
        /// <param name="p_strSAMAcctName">SAMAccountName of the existing user</param>
        /// <param name="p_strOUPath">Folder in which the user is present</param>
        private void CreateMailboxForSAMAcctName(string p_strSAMAcctName, string p_strOUPath)
        {
            // Gives an existing account in the folder the Exchange mailbox attributes and records
            // its alias; only the account's name is used for the alias.
            string strEmailAlias = null;
            string strDisplayName = null;
            string strFirstName = null;
            string strDCString = null;
            string strDomain = null;

            try
            {

                strEmailAlias = p_strSAMAcctName;
                strDisplayName = p_strSAMAcctName;
                strFirstName = p_strSAMAcctName;

                // A bare Users is turned back into its relative name; any other value must already
                // be in CN= or OU= form to build a valid path.
                if (p_strOUPath == "Users")
                {
                    p_strOUPath = "CN=Users";
                }
            
                createDCString(m_strDomainName, out strDCString, out strDomain);

                DirectoryEntry oUserFolder = new DirectoryEntry(
                    "LDAP://" + m_strDomainName + "/" + p_strOUPath + "," + strDCString,
                    m_strUserName, m_strPassword, AuthenticationTypes.Secure);

                // There is no break, so every child with a matching name is updated, not just the
                // first.
                foreach (DirectoryEntry child in oUserFolder.Children)
                {
                    Application.DoEvents();

                    if (child.Properties["sAMAccountName"].Value != null)
                    {
                        if (child.Properties["sAMAccountName"].Value.ToString().ToUpper() == p_strSAMAcctName.ToUpper())
                        {
                            // The alias written is the account name itself, which is also what
                            // ends up in the shared field.
                            child.Properties["mailNickname"].Value = strEmailAlias;
                            
                            child.Properties["homeMDB"].Value = m_strHomeMDBPath;
                            child.Properties["mDBUseDefaults"].Value = true;
                            child.Properties["msExchHomeServerName"].Value = m_strExchHomeServerName;
                            
                            // Only the mailbox attributes are written; the existing account
                            // keeps its flags and password.
                            child.CommitChanges();

                            // Set only after CommitChanges succeeds, so a failed write leaves the
                            // alias null.
                            m_strMailNickName = strEmailAlias;
                        }
                    }
                    Application.DoEvents();
                }
            }
            catch (Exception eCreateMailboxForSAMAccount)
            {
                m_objLogFile.Error("CreateMailbox class -> CreateMailboxForSAMAcctName() : " + eCreateMailboxForSAMAccount.Message);
                m_objLogFile.Error("Stack Strace ::" + eCreateMailboxForSAMAccount.StackTrace);
            }
        }

        #region create user for exchange 2003


        /// <summary>
        /// This function create a  user for exchange 2003. This function involves 
        /// use of DirectoryObject.
        /// </summary>
        /// <param name="p_strMailBoxName">Mailbox Name</param>
        /// <param name="p_strOUPath">Folder in which New User should be created</param>
        private string CreateMailBoxUserForExch2003(string p_strMailBoxName, string p_strOUPath)
        {
            // Creates a new user in the folder with the mailbox attributes already set, then gives
            // it a password and enables it; returns the alias or null.
            string strEmailAlias = null;
            string strDisplayName = null;
            string strFirstName = null;
            string strDCString = null;
            string strDomain = null;

            try
            {
                strEmailAlias = p_strMailBoxName;
                strDisplayName = p_strMailBoxName;
                strFirstName = p_strMailBoxName;

                if (p_strOUPath == "Users")
                {
                    p_strOUPath = "CN=Users";
                }

                createDCString(m_strDomainName, out strDCString, out strDomain);

                DirectoryEntry oUserFolder = new DirectoryEntry(
                    "LDAP://" + m_strDomainName + "/" + p_strOUPath + "," + strDCString,
                    m_strUserName, m_strPassword, AuthenticationTypes.Secure);

                // The name becomes the relative name cn=<name> under the folder; the object is not
                // stored until the first CommitChanges.
                DirectoryEntry oNewUser = oUserFolder.Children.Add("cn=" + strFirstName, "user");

                // The logon name equals the mailbox name; every alias-type attribute below uses
                // that same value.
                oNewUser.Properties["sAMAccountName"].Add(strEmailAlias);

                oNewUser.Properties["homeMTA"].Value = m_strHomeMTAPath;
                oNewUser.Properties["homeMDB"].Value = m_strHomeMDBPath;
                oNewUser.Properties["mailNickname"].Value = strEmailAlias;
                oNewUser.Properties["userPrincipalName"].Value = strEmailAlias + "@" + m_strDomainName;
                oNewUser.Properties["msExchHomeServerName"].Value = m_strExchHomeServerName;

                // The object has to exist before its password and userAccountControl are written,
                // hence two commits. 0x200 is ADS_UF_NORMAL_ACCOUNT, enabled, with a password.
                oNewUser.CommitChanges();

                oNewUser.Invoke("SetPassword", new object[] { createInitialPassword() });
                oNewUser.Properties["userAccountControl"].Value = 0x200;
                oNewUser.CommitChanges();

            }
            catch (Exception eCreateMailBoxUserForExch2003)
            {
                // Nothing was created, so no alias is handed back.
                strEmailAlias = null;
                m_objLogFile.Error("CreateMailbox class -> CreateMailBoxUserForExch2003() : " + eCreateMailBoxUserForExch2003.Message);
                m_objLogFile.Error("Stack Strace ::" + eCreateMailBoxUserForExch2003.StackTrace);
            }

            // Stays the mailbox name on success; the catch block clears it.
            return strEmailAlias;
        }

        /// <summary>
        /// This function will read the full domain name such as 
        /// corp.example and make a DC string DC=corp,DC=example
        /// First string assumes the value as DC=corp,DC=example and second 
        /// assumes the value as corp
        /// </summary>
        private void createDCString(string FullDomainName, out string p_strDCString, out string p_strDomainDN)
        {
            // Both outputs start as null, so callers receive null values when the split or replace
            // throws and the exception is only logged.
            p_strDCString = null;
            p_strDomainDN = null;
            StringBuilder sbDCConnectionStr = new StringBuilder();

            try
            {
                string strDomainName = FullDomainName;
                // Splitting corp.example on dots gives the labels corp and example.
                string[] DC = strDomainName.Split('.');
                // Removes every occurrence of a dot plus the last label, so corp.example gives
                // corp and a.b.example gives a.b.
                p_strDomainDN = FullDomainName.Replace("." + DC[DC.Length - 1].ToString(), "");

                // Each label becomes DC=<label> followed by a comma, in the original order.
                foreach (string innerDN in DC)
                {
                    sbDCConnectionStr.Append("DC=" + innerDN + ",");
                }
                p_strDCString = sbDCConnectionStr.ToString();
                // Dropping the trailing comma turns DC=corp,DC=example, into DC=corp,DC=example.
                p_strDCString = p_strDCString.TrimEnd(',');
            }
            catch (Exception eCreateDCString)
            {
                m_objLogFile.Error("CheckExchangeValidation class createDCString() : " + eCreateDCString.Message);
                m_objLogFile.Error("Stack Strace ::" + eCreateDCString.StackTrace);
                m_objLogFile.Debug("p_strDCString : " + p_strDCString);
            }
        }

        /// <summary>
        /// A random initial password for a new user, with upper and lower case letters, digits and
        /// a symbol; the user changes it, or an administrator resets it, before first use.
        /// </summary>
        private string createInitialPassword()
        {
            // Eighteen random bytes encode to exactly 24 Base64 characters with no padding; the
            // fixed four-character suffix makes the total 28 and guarantees an upper case letter,
            // a lower case letter, a digit and a symbol.
            byte[] arrRandom = new byte[18];
            using (System.Security.Cryptography.RandomNumberGenerator objRandom = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                objRandom.GetBytes(arrRandom);
            }
            return Convert.ToBase64String(arrRandom) + "aA1!";
        }
        #endregion

        /// <summary>
        /// This function creates mailbox using powershell for exch2010.
        /// </summary>
        /// <param name="p_bCreateMultiMailbox">whether multiple mailboxes are to be created</param>
        private void runPowerShellScript(bool p_bCreateMultiMailbox)
        {
            // Runs New-Mailbox for the alias in the shared field, through a remote session opened
            // with the stored administrator credentials, and clears the alias when the command
            // fails.
            string strUserID = null;
            Runspace runspace = null;
            PowerShell powershell = null;

            try
            {
                strUserID = m_strDomainName + "\\" + m_strUserName;
                // The administrator password is the connection credential only; the new mailbox
                // gets its own random initial password below.
                System.Security.SecureString securePassword = new System.Security.SecureString();
                System.Security.SecureString secureInitialPassword = new System.Security.SecureString();

                // PSCredential needs a SecureString, so the plain password is copied into one
                // character by character.
                string strpassword = m_strPassword;
                foreach (char _char in strpassword)
                {
                    securePassword.AppendChar(_char);
                }
                foreach (char _char in createInitialPassword())
                {
                    secureInitialPassword.AppendChar(_char);
                }

                PSCredential credential = new PSCredential(strUserID, securePassword);
                // The endpoint is the server's fully qualified name, server name plus domain,
                // followed by /powershell, reached over HTTP.
                string powershelltocall = "http://" + m_strServerName+"."+m_strDomainName + "/powershell";
                // The second argument selects the Exchange session configuration, which is what
                // makes New-Mailbox available in the remote runspace.
                WSManConnectionInfo wsManConnectionInfo = new WSManConnectionInfo(
                           new Uri(
                           powershelltocall)
                           ,
                           "http://schemas.microsoft.com/powershell/Microsoft.Exchange"
                           , credential);
             
                runspace = RunspaceFactory.CreateRunspace(wsManConnectionInfo);
                // Set before the runspace is opened further down, so the connection authenticates
                // with Kerberos.
                wsManConnectionInfo.AuthenticationMechanism = AuthenticationMechanism.Kerberos;
                powershell = PowerShell.Create();
                PSCommand command = new PSCommand();
                // New-Mailbox accepts a plain container name here, so CN=Users becomes Users and
                // OU=Sales becomes Sales; the field itself is changed, so createActiveDirUser
                // copies it fresh on each call.
                m_strUserOUPath = m_strUserOUPath.Replace("CN=", "");
                m_strUserOUPath = m_strUserOUPath.Replace("OU=", "");

                if (p_bCreateMultiMailbox)
                {
                }
                else
                {
                    command.AddCommand("New-Mailbox");
                    // Built the same way as the exch2003 path, alias@domain.
                    command.AddParameter("UserPrincipalName", m_strMailNickName + "@" + m_strDomainName);
                    command.AddParameter("Alias", m_strMailNickName);
                    command.AddParameter("Database", m_strMailStoreName);
                    command.AddParameter("Name", m_strMailNickName);
                    command.AddParameter("OrganizationalUnit", m_strUserOUPath);
                    command.AddParameter("Password", secureInitialPassword);
                    command.AddParameter("FirstName", m_strMailNickName);
                    // The last name is passed as an empty string; the first, display and object
                    // names all reuse the alias.
                    command.AddParameter("LastName", "");
                    command.AddParameter("DisplayName", m_strMailNickName);
                    // The new user must change the initial password at first logon.
                    command.AddParameter("ResetPasswordOnNextLogon", true);
                }

                // The command is attached first, the remote session is opened, and only then is
                // the runspace assigned to the pipeline; Invoke needs the open runspace.
                powershell.Commands = command;
                runspace.Open();
                powershell.Runspace = runspace;
                // Results are not inspected; errors reported in the pipeline do not throw, so
                // they are checked here: the mailbox was not created then.
                Collection<PSObject> results = powershell.Invoke();
                if (powershell.HadErrors)
                {
                    m_objLogFile.Error("CheckExchangeValidation class runPowerShellScript() : New-Mailbox reported errors for " + m_strMailNickName);
                    m_strMailNickName = null;
                }
            }
            catch (Exception ePowerShellExch2010)
            {
                // Any thrown error, such as a failed connection, is treated like a pipeline error:
                // no alias is returned.
                m_strMailNickName = null;
                m_objLogFile.Error("CheckExchangeValidation class runPowerShellScript() : " + ePowerShellExch2010.Message);
                m_objLogFile.Error("Stack Strace ::" + ePowerShellExch2010.StackTrace);
            }
            finally
            {
                // Closes the remote session on the server.
                if (powershell != null) powershell.Dispose();
                // Runs whether or not Invoke succeeded, so a failed call does not leave the remote
                // session open.
                if (runspace != null) runspace.Dispose();
            }
        }

        #endregion
    }
}

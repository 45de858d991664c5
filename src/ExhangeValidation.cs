/*
 * Validates Exchange connection settings against Active Directory over LDAP and records the
 * mailbox store paths of the first user whose homeMDB lies on a named store. connectToExchange
 * binds to a server, checks the domain's Users container, then scans person users.
 * executeOnDomainQuery lists the direct children of one container and, if that fails as a whole,
 * falls back to executeOnServerQuery, which does a server-wide search. Each reports its outcome as
 * a status string such as NO_ERROR, LOG_ON_FAILURE or MAILSTORE_NAME_NOT_FOUND, mapping caught
 * exceptions to codes. On a match it leaves homeMDB, homeMTA and msExchHomeServerName in public
 * instance fields, which persist across calls.
 */
using System;
using System.DirectoryServices;
using System.Text;
using System.Collections;
using System.IO;
using log4net;
using System.Configuration;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Plain container of public string fields; nothing here fills or checks them, and the
    /// constructor leaves all ten null.
    /// </summary>
    public class ExchangeInfoClass
    {
        public string m_strUserName;
        public string m_strPassword;
        public string m_strServerName, m_strDomainName, m_strMailStoreName;

        public string m_strHomeMDBPath;
        public string m_strHomeMTAPath;
        public string m_strExchHomeServerName;
        public string m_strUserOUPath;
        public string m_strExchVer;

        #region Constructors
        public ExchangeInfoClass()
        {
            m_strUserName = null;
            m_strPassword = null;
            m_strServerName = null;
            m_strDomainName = null;
            m_strMailStoreName = null;
            m_strHomeMDBPath = null;
            m_strHomeMTAPath = null;
            m_strExchHomeServerName = null;
            m_strUserOUPath = null;
            m_strExchVer = null;

        }
        #endregion
    }

    /// <summary>
    /// Each query method writes its findings into the three public fields below, so a caller reads
    /// them after a NO_ERROR result from the same instance.
    /// </summary>
    class CheckExchangeValidation
    {
        /// <summary>
        /// Written only when a matching mailbox user is found and never reset, so after a failed
        /// call they still hold values from an earlier successful call on this instance, or null if
        /// there was none.
        /// </summary>
        public string m_strHomeMDBPath;
        public string m_strHomeMTAPath;
        public string m_strExchHomeServerName;
        /// <summary>
        /// One logger shared by all instances; the static constructor creates it before any
        /// instance exists.
        /// </summary>
        public static log4net.ILog m_objLogFile;

        #region Constructors
        static CheckExchangeValidation()
        {
            m_objLogFile = log4net.LogManager.GetLogger("CheckExchangeValidation class");
        }

        public CheckExchangeValidation()
        {

            m_strHomeMDBPath = null;
            m_strHomeMTAPath = null;
            m_strExchHomeServerName = null;

            // Runs on every construction, so log4net is configured again from the application
            // configuration file each time an instance is created.
            log4net.Config.XmlConfigurator.Configure();
        }

        #endregion

        #region Public Function
        /// <summary>
        /// To Check the values entered for the Exchange Server.
        /// </summary>
        public string connectToExchange(string p_strServerName, string p_strDomainName, string p_strMailStoreName, string p_strUsrName, string p_strPwd)
        {
            string strFunReturnValue = null;
            string strLDAPConnString = null;
            string strDomainPath = null;
            bool isGroupMBFound = false;


            DirectoryEntry entry;
            DirectorySearcher deSearcher;
            SearchResultCollection srchResult;

            DirectoryEntry entryGrpEntry;

            #region Get Domain Controller LDAP

            try
            {
                m_objLogFile.Error("   -> Start Connection");

                strLDAPConnString = ConfigurationManager.AppSettings.Get("LDAPConnString");
                if (strLDAPConnString == "" || strLDAPConnString == null)
                {
                    entry = new DirectoryEntry("LDAP://" + p_strServerName, p_strUsrName, p_strPwd, AuthenticationTypes.Secure);
                }
                else
                {
                    entry = new DirectoryEntry(strLDAPConnString, p_strUsrName, p_strPwd, AuthenticationTypes.Secure);
                }

                m_objLogFile.Error("   -> Connected to server successfully");
                deSearcher = new DirectorySearcher(entry);
                // A nonzero PageSize turns on paged searching, so result sets larger than the
                // server's size limit are returned page by page.
                deSearcher.PageSize = 1000;
                m_objLogFile.Error(" -> Get the Directory Searcher Instance");
                // Matches only objects that are both of class user and of category person.
                deSearcher.Filter = "(&(objectClass=user)(objectcategory=person))";
                m_objLogFile.Error(" -> Filter the Direcotry Searcher Obejct");
                srchResult = deSearcher.FindAll();
                m_objLogFile.Error(" -> Get the Result Collection from the DirectorySearcher.FindAll()");
            }
            catch (Exception ex)
            {
                // The code is chosen by searching the exception's message text; a message worded
                // any other way yields UNABLE_TO_CONNECT.
                if (ex.Message.Contains("The server is not operational."))
                {
                    strFunReturnValue = "SERVER_NAME_NOT_FOUND";
                }
                else if (ex.Message.Contains("Logon failure: unknown user name or bad password."))
                {
                    strFunReturnValue = "LOG_ON_FAILURE";
                }
                else
                {
                    strFunReturnValue = "UNABLE_TO_CONNECT";
                }

                m_objLogFile.Error("CheckExchangeValidation class connectToExchange() [Check Server Name]: " +
                     ex.Message + " Stack Strace : " + ex.StackTrace);
                return strFunReturnValue;
            }
            #endregion


            #region Get Group Mailbox LDAP Path


            try
            {
                // Each label of the domain becomes a DC part: "corp.local" gives
                // "DC=corp,DC=local". Constructing a DirectoryEntry does not bind, so the entry is
                // bound here and a domain that cannot be reached is refused in this block.
                string domain = p_strDomainName.Replace(".", ",DC=");
                strDomainPath = "LDAP://" + p_strDomainName + "/CN=Users,DC="
                    + domain;

                entryGrpEntry = new DirectoryEntry(strDomainPath, p_strUsrName, p_strPwd, AuthenticationTypes.Secure);
                entryGrpEntry.RefreshCache();

            }
            catch (Exception ex)
            {
                // Every failure in this block, bad credentials included, is reported as
                // DOMAIN_NAME_INVALID.
                strFunReturnValue = "DOMAIN_NAME_INVALID";
                m_objLogFile.Error("CheckExchangeValidation class connectToExchange() [Check Domain Name]: " +
                     ex.Message + ex.StackTrace);
                m_objLogFile.Error("DomainPath :: " + strDomainPath);

                return strFunReturnValue;
            }

            #endregion

            #region Get Group Mailbox Info
            try
            {
                // Users are visited in the order the search returns them; the first one on the
                // named store supplies the fields and the loop stops right after.
                foreach (SearchResult rs in srchResult)
                {

                    using (DirectoryEntry deTemp = rs.GetDirectoryEntry())
                    if (deTemp.Properties["mail"].Value != null && deTemp.Properties["homeMDB"].Value != null)
                    {
                        string strUserName = null;
                        string strMailNickName = null;
                        string strModDBName = null;

                        // Users without homeMDB are skipped. cn, homeMTA and msExchHomeServerName
                        // are assumed present on every mailbox user; a missing one throws here, and
                        // the outer catch turns that into an error code for the whole search.
                        strUserName = deTemp.Properties["cn"].Value.ToString();
                        strMailNickName = Convert.ToString(deTemp.Properties["mailNickname"].Value);
                        strModDBName = deTemp.Properties["homeMDB"].Value.ToString();

                        // The store must equal the first RDN of homeMDB, ignoring case, as in the
                        // other queries.
                        string[] strServerName = strModDBName.Split(',');
                        if (strServerName[0].Equals("CN=" + p_strMailStoreName, StringComparison.OrdinalIgnoreCase))
                        {
                            if (isGroupMBFound == false)
                            {
                                isGroupMBFound = true;
                                m_strHomeMDBPath = strModDBName;
                                m_strHomeMTAPath = deTemp.Properties["homeMTA"].Value.ToString();
                                m_strExchHomeServerName = deTemp.Properties["msExchHomeServerName"].Value.ToString();
                            }
                        }
                    }
                    if (isGroupMBFound)
                    {
                        break;
                    }
                }

                // The store is recognized only through some user's homeMDB, so a store that exists
                // but holds no matching mailbox user is reported as not found.
                if (isGroupMBFound == false)
                {
                    strFunReturnValue = "MAILSTORE_NAME_NOT_FOUND";
                    return strFunReturnValue;
                }
                strFunReturnValue = "NO_ERROR";
                return strFunReturnValue;
            }
            catch (Exception ex)
            {
                // Failures here come from reading results or user properties and get their own
                // codes, separate from the connection codes above.
                if (ex.Message.Contains("The server is not operational."))
                {
                    strFunReturnValue = "RESULT_COLL_FAILURE";
                }
                else
                {
                    strFunReturnValue = "UNABLE_TO_CONNECT";
                }

                m_objLogFile.Error("CheckExchangeValidation class connectToExchange()[Check MailStore Name]: " +
                     ex.Message + " Stack Strace : " + ex.StackTrace);

                return strFunReturnValue;
            }
            finally
            {
                // Runs after both return paths of this block, including the successful one, and
                // after the catch.
                srchResult.Dispose();
                deSearcher.Dispose();
                entryGrpEntry.Dispose();
                entry.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// To Check values entered for the Exch server 2000 or other than 2007 
        /// </summary>
        public string executeOnDomainQuery(
            string p_strServerName,
            string p_strDomainName,
            string p_strMailStoreName,
            string p_strUsrName,
            string p_strPwd,
            string p_strSysMailboxPath,
            string p_strExchServerName)
        {
            string strFunReturnValue = null;
            bool isGroupMBFound = false;
            DirectoryEntry entry;
            try
            {

                // Only the exact value "Users" is expanded; any other value is used verbatim as
                // the relative path in front of the DC string.
                if (p_strSysMailboxPath == "Users")
                {
                    p_strSysMailboxPath = "CN=Users";
                }

                // Set before any directory work, so the static value is stored even when
                // validation then fails.
                MessageClass.strExchServerName = p_strExchServerName;
                #region Get Group Mailbox LDAP Path


                string strDCString = null;
                string strDomainDN = null;

                createDCString(p_strDomainName, out strDCString, out strDomainDN);
                entry = new System.DirectoryServices.DirectoryEntry("LDAP://" + p_strDomainName + "/" + p_strSysMailboxPath + "," + strDCString, p_strUsrName, p_strPwd, AuthenticationTypes.Secure);

                #endregion

                m_objLogFile.Debug(" ------- Get the User List Entry from the domain  ------");
                m_objLogFile.Debug(" strDomainName : " + p_strDomainName);

                // Gets the users in the CN=Users Folder to identify the Server Name Block
                using (entry)
                foreach (DirectoryEntry de in entry.Children)
                {
                    // A child with mail but no cn, mailNickname, homeMDB, homeMTA or
                    // msExchHomeServerName throws a NullReferenceException here; it is logged and
                    // the loop moves to the next child.
                    try
                    {

                        // Unlike connectToExchange, only mail is tested, so mail-enabled children
                        // without homeMDB reach the property reads and fall into the catch below.
                        if (de.Properties["mail"].Value != null)
                        {
                            string strUserName = null;
                            string strMailNickName = null;
                            string strModDBName = null;

                            strUserName = de.Properties["cn"].Value.ToString();
                            strMailNickName = de.Properties["mailNickname"].Value.ToString();
                            strModDBName = de.Properties["homeMDB"].Value.ToString();
                            string[] strServerName = strModDBName.Split(',');
                            if (strServerName[0].Equals("CN=" + p_strMailStoreName, StringComparison.OrdinalIgnoreCase))
                            {
                                if (isGroupMBFound == false)
                                {
                                    m_strHomeMDBPath = strModDBName;
                                    m_strHomeMTAPath = de.Properties["homeMTA"].Value.ToString();
                                    m_strExchHomeServerName = de.Properties["msExchHomeServerName"].Value.ToString();
                                    isGroupMBFound = true;
                                }
                            }
                        }
                        // The break sits inside the try, so it runs only for the child that
                        // produced the match.
                        if (isGroupMBFound) break;
                    }
                    catch (Exception e)
                    {
                        // Reading de.Name may itself fail; the nested catch makes sure that
                        // something is still logged.
                        try
                        {
                            m_objLogFile.Error("User Name::" + de.Name);
                        }
                        catch
                        {
                            m_objLogFile.Error("Error while accessing User mail property :: " + e.StackTrace);
                        }
                        m_objLogFile.Error("CheckExchangeValidation class executeOnDomainQuery()(Inner Forloop): " + e.Message);
                        m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                    }
                }

                // To check if we have a match for the mail store
                if (isGroupMBFound == false)
                {
                    strFunReturnValue = "MAILSTORE_NAME_NOT_FOUND";
                    return strFunReturnValue;
                }

                strFunReturnValue = "NO_ERROR";
                return strFunReturnValue;
            }
            catch (Exception ex)
            {
                // Reached when the container cannot be bound or enumerated as a whole; the
                // per-child catch handles single entries.
                m_objLogFile.Error("CheckExchangeValidation class executeOnDomainQuery() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                if (ex.Message.Contains("Logon failure: unknown user name or bad password."))
                {
                    strFunReturnValue = "LOG_ON_FAILURE";
                }
                else if (ex.Message.Contains("The server is not operational."))
                {
                    strFunReturnValue = "RESULT_COLL_FAILURE";
                }
                else
                {
                    strFunReturnValue = "UNABLE_TO_CONNECT";
                }

                // The server-wide search runs with the same inputs, and its status string is what
                // this method returns.
                strFunReturnValue = executeOnServerQuery(p_strServerName,
                    p_strDomainName,
                    p_strMailStoreName,
                    p_strUsrName,
                    p_strPwd,
                    p_strSysMailboxPath);
            }

            return strFunReturnValue;
        }

        /// <summary>
        /// To check the validation only for the exch 2000 , other than 2007  through server
        /// </summary>
        public string executeOnServerQuery(string p_strServerName,
            string p_strDomainName,
            string p_strMailStoreName,
            string p_strUsrName,
            string p_strPwd,
            string
                p_strSysMailboxPath)
        {
            string strFunReturnValue = null;
            bool isGroupMBFound = false;
            DirectoryEntry entry;
            try
            {
                #region Get Domain Controller LDAP

                // Binds to the server root directly; unlike connectToExchange, the LDAPConnString
                // setting is not consulted.
                entry = new DirectoryEntry("LDAP://" + p_strServerName, p_strUsrName, p_strPwd, AuthenticationTypes.Secure);
                DirectorySearcher deSearcher = new DirectorySearcher(entry);
                deSearcher.PageSize = 1000;
                deSearcher.Filter = "(&(objectClass=user)(objectcategory=person))";


                #region Get Group Mailbox LDAP Path
                // The using covers the whole foreach below, so the result collection is disposed
                // when the loop ends or a return leaves it.
                using (SearchResultCollection srchResult = deSearcher.FindAll())

                #endregion
                #endregion


                foreach (SearchResult rs in srchResult)
                {

                    // The using covers the try/catch, so each user's entry is disposed after it is
                    // examined, even when reading its properties fails.
                    using (DirectoryEntry deTemp = rs.GetDirectoryEntry())
                    try
                    {


                        // Only mail is tested, so users with mail but without homeMDB throw on the
                        // reads below and are logged and skipped.
                        if (deTemp.Properties["mail"].Value != null)
                        {
                            string strUserName = null;
                            string strMailNickName = null;
                            string strModDBName = null;

                            strUserName = deTemp.Properties["cn"].Value.ToString();
                            strMailNickName = deTemp.Properties["mailNickname"].Value.ToString();
                            strModDBName = deTemp.Properties["homeMDB"].Value.ToString();
                            string[] strServerName = strModDBName.Split(',');
                            if (strServerName[0].Equals("CN=" + p_strMailStoreName, StringComparison.OrdinalIgnoreCase))
                            {
                                if (isGroupMBFound == false)
                                {
                                    m_strHomeMDBPath = strModDBName;
                                    m_strHomeMTAPath = deTemp.Properties["homeMTA"].Value.ToString();
                                    m_strExchHomeServerName = deTemp.Properties["msExchHomeServerName"].Value.ToString();
                                    isGroupMBFound = true;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            m_objLogFile.Error("executeOnServerQuery()[User Name]::" + deTemp.Name);
                        }
                        catch
                        {
                            m_objLogFile.Error("Error while accessing User mail property :: " + e.StackTrace);
                        }
                        m_objLogFile.Error("CheckExchangeValidation class executeOnServerQuery()(Inner Forloop): " + e.Message);
                        m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                    }
                    // Checked after the catch, so the first match stops the scan and later users
                    // are never read.
                    if (isGroupMBFound) break;
                }
                if (isGroupMBFound == false)
                {
                    strFunReturnValue = "MAILSTORE_NAME_NOT_FOUND";
                    return strFunReturnValue;
                }

                strFunReturnValue = "NO_ERROR";
                return strFunReturnValue;
            }
            catch (Exception ex)
            {
                // Reached for bind or search failures, such as wrong credentials or an unreachable
                // server; failures on single users are handled inside the loop.
                m_objLogFile.Error("CheckExchangeValidation class executeOnServerQuery() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                if (ex.Message.Contains("Logon failure: unknown user name or bad password."))
                {
                    strFunReturnValue = "LOG_ON_FAILURE";
                }
                else if (ex.Message.Contains("The server is not operational."))
                {
                    strFunReturnValue = "RESULT_COLL_FAILURE";
                }
                else
                {
                    strFunReturnValue = "UNABLE_TO_CONNECT";
                }

                return strFunReturnValue;
            }
        }
        #endregion

        #region Private Function

        /// <summary>
        /// To create the DC Strings from the given Domain Name
        /// </summary>
        private void createDCString(string FullDomainName, out string p_strDCString, out string p_strDomainDN)
        {
            // Both outputs stay null if splitting fails, for instance when FullDomainName is null.
            p_strDCString = null;
            p_strDomainDN = null;

            StringBuilder strBuilder = new StringBuilder();

            try
            {
                string[] strDomArr = FullDomainName.Split('.');

                // For "corp.example.com" the last label ".com" is removed, giving "corp.example";
                // a single-label name such as "local" has no ".local" to remove and comes back
                // unchanged.
                p_strDomainDN = FullDomainName.Replace("." + strDomArr[strDomArr.Length - 1].ToString(), "");
                // Every label becomes a DC component: "corp.example.com" gives
                // "DC=corp,DC=example,DC=com," before the trailing comma is trimmed.
                foreach (string domain in strDomArr)
                    strBuilder.Append("DC=" + domain + ",");

                p_strDCString = strBuilder.ToString();
                p_strDCString = p_strDCString.TrimEnd(',');
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("CheckExchangeValidation class createDCString() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                m_objLogFile.Debug("p_strDCString : " + p_strDCString);

            }
        }

        /// <summary>
        /// To Fetch the domain list from the specified connected server.
        /// </summary>
        private ArrayList GetDomainList(string p_strServerName)
        {
            // Returned even after an error, so the caller may get a partial or empty list.
            ArrayList alDomainName = new ArrayList();

            try
            {
                // No credentials are passed, so the bind uses the security context of the running
                // process.
                DirectoryEntry entry = new DirectoryEntry("LDAP://" + p_strServerName);
                DirectorySearcher deSearcher = new DirectorySearcher(entry);
                // Asks for objects of category Domain below the bound server.
                deSearcher.Filter = "objectCategory=Domain";

                SearchResultCollection srchResult = deSearcher.FindAll();
                ResultPropertyCollection resultPropCol;
                foreach (SearchResult rs in srchResult)
                {
                    resultPropCol = rs.Properties;
                    // Each value of the name property is added, so a result with several name
                    // values adds several entries.
                    foreach (object myCollection in resultPropCol["name"])
                    {
                        alDomainName.Add(myCollection.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the list collected up to the failure is still
                // returned.
                m_objLogFile.Error("CheckExchangeValidation class GetDomainList() : " + ex.Message);
            }
            return alDomainName;
        }

        #endregion

    }
}

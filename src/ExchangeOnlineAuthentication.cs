using System;
using System.Collections.Generic;
using Microsoft.Exchange.WebServices.Data;
using System.Configuration;
using System.Diagnostics;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Microsoft.Exchange.WebServices.Autodiscover;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using PrinoVex.MailMigration.Properties;

namespace PrinoVex.MailMigration
{
    class ExchangeOnlineAuthentication
    {
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("ExchangeOnlineAuthentication");

        string m_office365UserId;

        string m_office365UserPassword;

        ExchangeService m_service;

        /// <summary>
        /// constructor of exchange online authentiation
        /// </summary>
        /// <param name="office365UserId">account name of user</param>
        /// <param name="office365UserPassword">password of the user</param>
        internal ExchangeOnlineAuthentication(string office365UserId, string office365UserPassword)
        {
            m_office365UserId = office365UserId;
            m_office365UserPassword = office365UserPassword;
        }

        /// <summary>
        /// authenticate the exchange user
        /// </summary>
        /// <returns>true or false if authenticated by exchange client</returns>
        internal bool authenticate()
        {
            try
            {
                try
                {
                    #region if the domain is configured locally registering DNS
                    try
                    {
                        if (Convert.ToBoolean(ConfigurationManager.AppSettings["IsRegisterDomain"].ToString()))
                        {
                            File.WriteAllText(Application.StartupPath + @"\registerdns.bat", @"ipconfig/registerdns");

                            Process p = new Process();
                            p.StartInfo.FileName = Application.StartupPath + @"\registerdns.bat";
                            p.StartInfo.UseShellExecute = false;
                            p.StartInfo.CreateNoWindow = true;
                            p.StartInfo.RedirectStandardOutput = true;
                            p.Start();
                            p.WaitForExit();
                            p.Close();
                            Thread.Sleep(5000);
                        }
                    }
                    catch (Exception)
                    {

                    }
                    #endregion


                    ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CertificateValidationCallback);
                    m_service = new ExchangeService(ExchangeVersion.Exchange2010_SP1);
                    m_service.Credentials = new WebCredentials(m_office365UserId, m_office365UserPassword);
                    m_service.AutodiscoverUrl(m_office365UserId, RedirectionUrlValidationCallback);
                    m_service.Timeout = int.MaxValue;


                    ObjectHolder.exchangeService = m_service;
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("ExchangeOnlineAuthentication class : authenticate() AutodiscoverUrl : " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

                    ObjectHolder.exchangeService = m_service;
                    ObjectHolder.exchangeService.Url = new Uri(ConfigurationManager.AppSettings["AutodiscoverUrl"].ToString());
                    ObjectHolder.exchangeService.Timeout = int.MaxValue;
                }

                ObjectHolder.msgFolderRoot = Folder.Bind(ObjectHolder.exchangeService, WellKnownFolderName.MsgFolderRoot);
                return true;
            }
            catch (Exception ex)
            {

                m_objLogFile.Error("ExchangeOnlineAuthentication class : authenticate() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                return false;
            }
        }


        public static bool CertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // If the certificate is a valid, signed certificate, return true.
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }

            // If there are errors in the certificate chain, look at each error to determine the cause.
            if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != 0)
            {
                if (chain != null && chain.ChainStatus != null)
                {
                    foreach (X509ChainStatus status in chain.ChainStatus)
                    {
                        if ((certificate.Subject == certificate.Issuer) &&
                           (status.Status == X509ChainStatusFlags.UntrustedRoot))
                        {
                            // Self-signed certificates with an untrusted root are not trusted. 
                            continue;
                        }
                        else
                        {
                            if (status.Status != X509ChainStatusFlags.NoError)
                            {
                                // If there are any other errors in the certificate chain, the certificate is invalid,
                                // so the method returns false.
                                return false;
                            }
                        }
                    }
                }

                // When processing reaches this line, the certificate chain was still reported
                // as having errors, so the certificate is invalid and the method returns false.
                return false;
            }
            else
            {
                // In all other cases, return false.
                return false;
            }

        }

        private static bool RedirectionUrlValidationCallback(string redirectionUrl)
        {
            // The default for the validation callback is to reject the URL.
            bool result = false;

            // Only the known autodiscover redirection URL is accepted.

            if (redirectionUrl == "https://autodiscover-s.outlook.com/autodiscover/autodiscover.xml")
            {
                result = true;
            }
            return result;
        }

    }
}

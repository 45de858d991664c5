// Stand-in for Exchange management PowerShell remoting (System.Management.Automation) with the
// members CreateMailbox.runPowerShellScript calls. There is no Exchange server here and none is
// contacted: the connection details are only kept, Open() connects nowhere, and Invoke() runs the
// commands on this machine's stand-ins: New-Mailbox opens the mailbox of its Alias through the
// Redemption stand-in, which creates the store $EXCHANGE_DATA/<Alias>.pst with Outlook's default
// folders, and reports an error (HadErrors) when that store exists; every command is recorded in
// powershell.log in that folder.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Management.Automation.Runspaces;
using System.Security;

namespace System.Management.Automation
{
    public class PSCredential
    {
        public PSCredential(string p_strUserName, SecureString p_objPassword)
        {
            UserName = p_strUserName;
            Password = p_objPassword;
        }

        public string UserName { get; private set; }
        public SecureString Password { get; private set; }
    }

    public class PSObject
    {
        public PSObject(object p_objBase)
        {
            BaseObject = p_objBase;
        }

        public object BaseObject { get; private set; }
    }

    public class PSCommand
    {
        // Each command with its parameters in the order they were added.
        internal List<KeyValuePair<string, Dictionary<string, object>>> m_lstCommands = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public PSCommand AddCommand(string p_strCommand)
        {
            m_lstCommands.Add(new KeyValuePair<string, Dictionary<string, object>>(p_strCommand, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)));
            return this;
        }

        public PSCommand AddParameter(string p_strName, object p_objValue)
        {
            m_lstCommands[m_lstCommands.Count - 1].Value[p_strName] = p_objValue;
            return this;
        }
    }

    public class PowerShell : IDisposable
    {
        public static PowerShell Create()
        {
            return new PowerShell();
        }

        public PSCommand Commands { get; set; } = new PSCommand();
        public Runspace Runspace { get; set; }
        // Set by Invoke when a command failed without throwing, as New-Mailbox for an alias that has a mailbox.
        public bool HadErrors { get; private set; }

        public void Dispose()
        {
        }

        #region Invoke
        public Collection<PSObject> Invoke()
        {
            Collection<PSObject> colResults = new Collection<PSObject>();
            // The folder of the Redemption stand-in's mailboxes
            string strDataPath = Environment.GetEnvironmentVariable("EXCHANGE_DATA");
            if (string.IsNullOrEmpty(strDataPath))
                strDataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExchangeData");
            Directory.CreateDirectory(strDataPath);
            foreach (KeyValuePair<string, Dictionary<string, object>> objCommand in Commands.m_lstCommands)
            {
                string strLine = DateTime.Now.ToString("s") + " " + objCommand.Key;
                foreach (KeyValuePair<string, object> objParam in objCommand.Value)
                {
                    strLine += " -" + objParam.Key + " " + (objParam.Value is SecureString ? "****" : "\"" + objParam.Value + "\"");
                }
                if (objCommand.Key.Equals("New-Mailbox", StringComparison.OrdinalIgnoreCase))
                {
                    string strStore = Path.Combine(strDataPath, objCommand.Value["Alias"] + ".pst");
                    if (File.Exists(strStore))
                    {
                        HadErrors = true;
                        strLine += "  => error: " + strStore + " exists";
                    }
                    else
                    {
                        Redemption.RDOSession objSession = new Redemption.RDOSessionClass();
                        objSession.LogonExchangeMailbox(objCommand.Value["Alias"].ToString(), null);
                        objSession.Logoff();
                        strLine += "  => " + strStore;
                        colResults.Add(new PSObject(strStore));
                    }
                }
                File.AppendAllText(Path.Combine(strDataPath, "powershell.log"), strLine + Environment.NewLine);
            }
            return colResults;
        }
        #endregion
    }
}

namespace System.Management.Automation.Runspaces
{
    public enum AuthenticationMechanism
    {
        Kerberos
    }

    public class WSManConnectionInfo
    {
        public WSManConnectionInfo(Uri p_objConnectionUri, string p_strShellUri, PSCredential p_objCredential)
        {
            ConnectionUri = p_objConnectionUri;
            ShellUri = p_strShellUri;
            Credential = p_objCredential;
        }

        public Uri ConnectionUri { get; private set; }
        public string ShellUri { get; private set; }
        public PSCredential Credential { get; private set; }
        public AuthenticationMechanism AuthenticationMechanism { get; set; }
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(WSManConnectionInfo p_objConnectionInfo)
        {
            return new Runspace(p_objConnectionInfo);
        }
    }

    public class Runspace : IDisposable
    {
        internal Runspace(WSManConnectionInfo p_objConnectionInfo)
        {
            ConnectionInfo = p_objConnectionInfo;
        }

        public WSManConnectionInfo ConnectionInfo { get; private set; }

        // Nothing to connect to: the commands run locally when invoked.
        public void Open()
        {
        }

        public void Dispose()
        {
        }
    }
}

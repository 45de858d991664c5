/*
 * Loads migration settings from the application's appSettings once, at construction, and exposes
 * them through read-write properties that callers may overwrite later. The three string settings
 * are read first. The thread count is parsed inside its own try block, so a bad value is logged
 * and leaves the default of 4. The Unicode flag is parsed last; if it fails, the outer catch logs
 * it and the flag keeps its default of true.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Resources;


using log4net;
using Domino;
using PrinoVex.MailMigration;

namespace PrinoVex.MailMigration
{
    public class ConfigureDetails
    {
        private String strConfigureNotesPwd = "", strConfigureEmailId = "", strConfigureCNValue = "";
        /// <summary>
        /// Default of 4 survives only when parsing throws; a missing key gives 0, because
        /// Convert.ToDecimal returns 0 for a null string.
        /// </summary>
        private Decimal dConfigureThreadCnt = 4;
        private Boolean bConfigureUnicodeType = true;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("FilterUsrCntrl class");


        public ConfigureDetails()
        {
            try
            {
                //parse AppSettings and set values
                this.strConfigureEmailId = System.Configuration.ConfigurationManager.AppSettings["EmailAddress"];
                this.strConfigureNotesPwd = System.Configuration.ConfigurationManager.AppSettings["NotesPassword"];
                this.strConfigureCNValue = System.Configuration.ConfigurationManager.AppSettings["ContactCNValue"];
                // A malformed number is logged here and keeps its default; the Unicode line below still runs.
                try
                {
                    // "8" yields 8; "abc" throws FormatException, is logged below, and the count
                    // stays 4.
                    this.dConfigureThreadCnt = System.Convert.ToDecimal(System.Configuration.ConfigurationManager.AppSettings["ThreadPoolLimit"]);
                }
                catch (System.Exception threadExp)
                {
                    m_objLogFile.Error("ConfigureDetails Class -> ConfigureDetails()[Constructor] :: " + threadExp.Message);
                    m_objLogFile.Error("Stack Strace :: " + threadExp.StackTrace);
                }
                // Accepts "true" or "false" in any letter case, and a missing key gives false;
                // "yes" throws and leaves true.
                this.bConfigureUnicodeType = System.Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["IsUnicode"]);
            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("ConfigureDetails Class -> ConfigureDetails()[Constructor] :: " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);
            }
        }
        public String NotesPwd
        {
            get
            {
                return this.strConfigureNotesPwd;
            }
            set
            {
                this.strConfigureNotesPwd = value;
            }
        }
        public String EmailId
        {
            get
            {
                return this.strConfigureEmailId;
            }
            set
            {
                this.strConfigureEmailId = value;
            }
        }
        /// <summary>
        /// Decimal, so a configured "2.5" comes back unchanged as 2.5.
        /// </summary>
        public Decimal ThreadCount
        {
            get
            {
                return this.dConfigureThreadCnt;
            }
            set
            {
                this.dConfigureThreadCnt = value;
            }
        }
        public Boolean IsUnicode
        {
            get
            {
                return this.bConfigureUnicodeType;
            }
            set
            {
                this.bConfigureUnicodeType = value;
            }
        }

        public String ContactCNValue
        {
            get
            {
                return this.strConfigureCNValue;
            }
            set
            {
                this.strConfigureCNValue = value;
            }
        }
    }//class
}//namespace

/*
 * Holds the user's export choices and the per-thread work bundle, and routes three mediator
 * operations by checking whether the supplied migration type is the very NSFClass object stored
 * earlier. ExportFilterOptions carries content-type flags, date ranges, folder exclusions and
 * server settings. ExportThreadData pairs those options with a list of NSF entries. Each
 * ConcreateMediator override wraps its work in a try block, logs only the exception message on
 * failure, and returns normally, so callers never see an error.
 */
using System;

using log4net;
using PrinoVex.MailMigration;

namespace PrinoVex.MailMigration
{
    public class ExportFilterOptions
    {
        /// all options selected
        public bool MailSelected = false;
        public bool ContactSelected = false;
        public bool CalendarSelected = false;
        public bool ToDoSelected = false;
        public bool JournalSelected = false;

        //Email filter option
        public bool Email_DeletedItems = false;
        public bool Email_SentItems = false;
        /// <summary>
        /// Each DateTime default is read when an instance is constructed, so two objects built at
        /// different moments get different bounds.
        /// </summary>
        public DateTime Email_ReceivedOn_From = DateTime.Now;
        public DateTime Email_ReceivedOn_To = DateTime.Now;

        //Calendar filter option
        public DateTime Calendar_CreatedOn_From = DateTime.Now;
        public DateTime Calendar_CreatedOn_To = DateTime.Now;

        //ToDO filter option
        public DateTime ToDo_CreatedOn_From = DateTime.Now.AddYears(-2);
        public DateTime ToDo_CreatedOn_To = DateTime.Now.AddDays(1);

        //Check wheather user opted each seleted filter options
        public bool EmailDateFilter = false;
        public bool CalendarDateFilter = false;
        public bool ToDoDateFilter = false;

        // Exclude folders  option
        public bool ExcludeFoldersSelected = false;
        /// <summary>
        /// Null by default; the separate ExcludeFoldersSelected flag records whether exclusion was
        /// chosen.
        /// </summary>
        public string ExcludeFolders = null;

        // Export Sent, Received Mails Only
        public bool ExportSentItemsOnly = false;

        // Allow Document Links
        public bool AllowDocLinks = false;

        public bool DisableLineWrapper = false;

        public string m_strOptionSeleted = null;

        public string m_strDominoServerName = null;
    }//class

    public class ExportThreadData
    {
        /// <summary>
        /// Non-generic ListDictionary, so keys and values come back as object and need casting.
        /// </summary>
        public System.Collections.Specialized.ListDictionary NSFList;
        public ExportFilterOptions FiltterOptions;
    }

    /// <summary>
    /// Concreate class which implement Domino Exchange Mediator class and custom methods.
    /// </summary>
    class ConcreateMediator : DominoExchangeMediator
    {
        /// <summary>
        /// Stays null until the objNSFClass setter is called.
        /// </summary>
        private NSFClass _objNSFClass = null;
        /// <summary>
        /// Static, so one logger is shared by every instance; its name string contains a newline.
        /// </summary>
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("ConcreteMediator Class \n");

        /// <summary>
        /// Write-only: it has no getter, so the stored instance can only be compared against, not
        /// read back.
        /// </summary>
        public NSFClass objNSFClass
        {
            set
            {
                this._objNSFClass = value;
            }
        }

        //Overridden methods with some condition
        public override void exportToPstFile(string p_strPSTPath, MigrationType p_objMigrationType,StatusReport p_objStatusReport)
        {
            try
            {
                // Compares object identity, not type: a different NSFClass instance with equal
                // data takes the else branch, and if both are null the if branch runs.
                if (object.ReferenceEquals(p_objMigrationType, this._objNSFClass))
                {

                }//if
                else
                {

                }//else

            }
            catch (System.Exception exp)
            {
                // Only the message is logged, without the stack trace, and the exception is not
                // rethrown.
                m_objLogFile.Error("ConcreateMediator Class -> exportToPstFile() : " + exp.Message);

            }//catch

        }//exportToPstFile

        public override void createMailboxUser(ExchangeInfoClass p_objExchInfo, string p_strMailBoxName, MigrationType p_objMigrationType)
        {
            try
            {
                // This override has no else branch, so any other migration type simply returns.
                if (object.ReferenceEquals(p_objMigrationType, this._objNSFClass))
                {

                }//if

            }
            catch (System.Exception exp)
            {
                m_objLogFile.Error("ConcreateMediator Class -> createMailboxUser() : " + exp.Message);

            }//catch

        }//createMailboxUser

        public override void importNSFToExchnage(string p_strExchServerName, string p_strDomainName, MigrationType p_objMigrationType,StatusReport p_objStatusReport)
        {
            try
            {
                if (object.ReferenceEquals(p_objMigrationType, this._objNSFClass))
                {

                }//if
                else
                {

                }//else

            }
            catch (System.Exception exp)
            {
                // The logged method name is spelled differently from the method itself, so search
                // logs for "importNSFToExchange".
                m_objLogFile.Error("ConcreateMediator Class -> importNSFToExchange() : " + exp.Message);

            }//catch

        }//importNSFToExchnage

    }//class

}//namespace

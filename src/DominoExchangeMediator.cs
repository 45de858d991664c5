namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Mediator between a migration type and its PST or Exchange target; ConcreateMediator
    /// implements it.
    /// </summary>
    abstract class DominoExchangeMediator
    {
        public abstract void exportToPstFile(string p_strPSTPath, MigrationType p_objMigrationType, StatusReport p_objStatusReport);

        public abstract void createMailboxUser(ExchangeInfoClass p_objExchInfo, string p_strMailBoxName, MigrationType p_objMigrationType);

        public abstract void importNSFToExchnage(string p_strExchServerName, string p_strDomainName, MigrationType p_objMigrationType, StatusReport p_objStatusReport);
    }
}

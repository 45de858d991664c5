namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Carries one mailbox name to an Exchange worker thread.
    /// </summary>
    class ExchangeThreadData
    {
        public int ThreadIndex;
        public string strMailboxName;

        public ExchangeThreadData(string p_strMailboxName)
        {
            strMailboxName = p_strMailboxName;
        }
    }
}

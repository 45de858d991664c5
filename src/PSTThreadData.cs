using Domino;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Carries one Domino mailbox to a PST worker thread.
    /// </summary>
    class PSTThreadData
    {
        public int ThreadIndex;
        public string strMailboxName;
        public NotesSession objNotesSession;
        public NotesDatabase objNotesDB;
        public string strExchMailboxName;

        public PSTThreadData(string p_strMailboxName, NotesSession p_objNotesSession, NotesDatabase p_objNotesDB, string p_strExchMailboxName)
        {
            strMailboxName = p_strMailboxName;
            objNotesSession = p_objNotesSession;
            objNotesDB = p_objNotesDB;
            strExchMailboxName = p_strExchMailboxName;
        }
    }
}

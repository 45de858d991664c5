/*
 * Groups an NSF path, an Office 365 user ID and password, and a Notes session and database into
 * one object that code elsewhere in the assembly reads.
 */
using Domino;

namespace PrinoVex.MailMigration
{
    class ThreadDataOffice365
    {
        /// <summary>
        /// Stores each argument exactly as given, with no null checks or validation.
        /// </summary>
        internal ThreadDataOffice365(string nsfPath,
                                            string office365UserID,
                                            string office365Password,
                                            NotesSession notesSession,
                                            NotesDatabase notesDatabase)
        {
            this.nsfPath = nsfPath;
            this.office365UserID = office365UserID;
            this.office365Password = office365Password;
            this.notesSession = notesSession;
            this.notesDatabase = notesDatabase;
		}
        /// <summary>
        /// These fields stay writable after construction.
        /// </summary>
        internal string nsfPath;
        internal string office365UserID;
        internal string office365Password;
        internal NotesSession notesSession;
        internal NotesDatabase notesDatabase;
    }
}

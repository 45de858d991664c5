using Domino;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Removes the encryption of an NSF before export, through the converter's own
    /// RemoveEncryption, which opens its own session with the NSF password.
    /// </summary>
    class RemoveEncryption
    {
        public NotesSession _EncryptionNotesSession;

        public void removeEncryption(string p_strNsfPath, string p_strPassword)
        {
            new NsfToExchangeConversion(new ExportFilterOptions()).RemoveEncryption(p_strNsfPath, p_strPassword);
        }
    }
}

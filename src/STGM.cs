using System;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Storage access modes (objbase.h) that MailImportForm opens with.
    /// </summary>
    [Flags]
    enum STGM
    {
        READ = 0x00000000,
        SHARE_EXCLUSIVE = 0x00000010
    }
}

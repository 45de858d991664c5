namespace PrinoVex.MailMigration
{
    /// <summary>
    /// The NSF migration type that ConcreateMediator compares against.
    /// </summary>
    class NSFClass : MigrationType
    {
    }
}

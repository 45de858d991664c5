namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Held by BulkNSFManager beside the NSF reader; the conversion itself is NsfToPstConversion's.
    /// </summary>
    class BulkExportToPST
    {
    }
}

/*
 * Copies a sample mail file into a new folder, converts it to PST with all categories, and checks
 * that every item is in its folder.
 */
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    public class ExportJobsTests
    {
        [Fact]
        public void NsfFileToPst_WritesEveryItemIntoItsFolder()
        {
            Sample.AssertHoldsTheMailFile(Sample.ConvertToPst(Sample.CopyMailFile(Sample.NewFolder(), "jdoe"), Sample.AllCategories()));
        }
    }
}

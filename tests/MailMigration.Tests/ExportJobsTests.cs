using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    public class ExportJobsTests
    {
        static ExportFilterOptions AllCategories()
        {
            return new ExportFilterOptions { MailSelected = true, ContactSelected = true, CalendarSelected = true, ToDoSelected = true, JournalSelected = true };
        }

        [Fact]
        public void NsfFileToPst_WritesMailIntoThePst()
        {
            string strFolder = Sample.NewFolder();
            string strNsf = Sample.CopyMailFile(strFolder, "jdoe");
            string strDest = System.IO.Path.Combine(strFolder, "out");
            System.IO.Directory.CreateDirectory(strDest);
            StatusReport objStatus = new StatusReport(null);
            System.IntPtr objHandle = objStatus.Handle;
            var objManager = new BulkNSFManager();
            objManager._lotesNotesSession = new Domino.NotesSessionClass();
            objManager._lotesNotesSession.Initialize(null);
            objManager.ConvertToPST(strNsf, null, strDest, AllCategories(), objStatus, null, true, false);
            var objStore = Sample.Store(strDest);
            Assert.NotNull(objStore);
            Assert.Contains(objStore.Descendants("item"), i => (string)i.Attribute("class") == "IPM.Note");
        }
    }
}

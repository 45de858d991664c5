using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Progress pop-up that BulkMigrationUsrCntrl fills while it reads an NSF for preview.
    /// </summary>
    public partial class BulkFormProgress : Form
    {
        public BulkFormProgress()
        {
            InitializeComponent();
            this.Text = MessageClass.strAppTitle;
        }
    }
}

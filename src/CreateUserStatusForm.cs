using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Status list of mailboxes being created: name and a status image per row.
    /// </summary>
    public partial class CreateUserStatusForm : Form
    {
        public CreateUserStatusForm()
        {
            InitializeComponent();
            this.Text = MessageClass.strAppTitle;
        }
    }
}

using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Small "please wait" window; the caller sets its caption, shows it and closes it.
    /// </summary>
    public partial class ConnectingToDomino : Form
    {
        public ConnectingToDomino()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Start-up splash screen. MainForm blocks its thread right after Show(), so the splash
    /// pumps messages itself until it has been painted.
    /// </summary>
    public partial class Splash : Form
    {
        private bool m_bPainted = false;

        public Splash()
        {
            InitializeComponent();
            lblTitle.Text = MessageClass.strAppTitle;
        }

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            for (int i = 0; i < 100 && value && !m_bPainted; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        private void lblTitle_Paint(object sender, PaintEventArgs e)
        {
            m_bPainted = true;
        }
    }
}

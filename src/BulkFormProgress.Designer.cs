namespace PrinoVex.MailMigration
{
    partial class BulkFormProgress
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.Mailbox = new System.Windows.Forms.Label();
            this.Folder = new System.Windows.Forms.Label();
            this.progressStatus = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // Mailbox
            // 
            this.Mailbox.Location = new System.Drawing.Point(12, 10);
            this.Mailbox.Name = "Mailbox";
            this.Mailbox.Size = new System.Drawing.Size(340, 18);
            this.Mailbox.TabIndex = 0;
            // 
            // Folder
            // 
            this.Folder.Location = new System.Drawing.Point(12, 32);
            this.Folder.Name = "Folder";
            this.Folder.Size = new System.Drawing.Size(340, 18);
            this.Folder.TabIndex = 1;
            // 
            // progressStatus
            // 
            this.progressStatus.Location = new System.Drawing.Point(12, 56);
            this.progressStatus.Name = "progressStatus";
            this.progressStatus.Size = new System.Drawing.Size(340, 20);
            this.progressStatus.TabIndex = 2;
            // 
            // BulkFormProgress
            // 
            this.ClientSize = new System.Drawing.Size(364, 88);
            this.ControlBox = false;
            this.Controls.Add(this.Mailbox);
            this.Controls.Add(this.Folder);
            this.Controls.Add(this.progressStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "BulkFormProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.Label Mailbox;
        public System.Windows.Forms.Label Folder;
        public System.Windows.Forms.ProgressBar progressStatus;
    }
}

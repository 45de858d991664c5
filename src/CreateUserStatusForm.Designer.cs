namespace PrinoVex.MailMigration
{
    partial class CreateUserStatusForm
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
            this.dgviewCreateUser = new System.Windows.Forms.DataGridView();
            this.colMailbox = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgviewCreateUser)).BeginInit();
            this.SuspendLayout();
            // 
            // dgviewCreateUser
            // 
            this.dgviewCreateUser.AllowUserToAddRows = false;
            this.dgviewCreateUser.AllowUserToDeleteRows = false;
            this.dgviewCreateUser.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgviewCreateUser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMailbox,
            this.colStatus});
            this.dgviewCreateUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgviewCreateUser.Name = "dgviewCreateUser";
            this.dgviewCreateUser.ReadOnly = true;
            this.dgviewCreateUser.RowHeadersVisible = false;
            this.dgviewCreateUser.TabIndex = 0;
            // 
            // colMailbox
            // 
            this.colMailbox.HeaderText = "Mailbox Name";
            this.colMailbox.Name = "colMailbox";
            // 
            // colStatus
            // 
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            // 
            // CreateUserStatusForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.dgviewCreateUser);
            this.Name = "CreateUserStatusForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.dgviewCreateUser)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.DataGridView dgviewCreateUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMailbox;
        private System.Windows.Forms.DataGridViewImageColumn colStatus;
    }
}

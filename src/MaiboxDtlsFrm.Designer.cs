namespace PrinoVex.MailMigration
{
    partial class MaiboxDtlsFrm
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
            this.lblHomeMDB = new System.Windows.Forms.Label();
            this.txtHomeMDB = new System.Windows.Forms.TextBox();
            this.lblHomeMTA = new System.Windows.Forms.Label();
            this.txtHomeMTA = new System.Windows.Forms.TextBox();
            this.lblHomeServer = new System.Windows.Forms.Label();
            this.txtHomeServer = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblHomeMDB
            // 
            this.lblHomeMDB.AutoSize = true;
            this.lblHomeMDB.Location = new System.Drawing.Point(12, 15);
            this.lblHomeMDB.Name = "lblHomeMDB";
            this.lblHomeMDB.Text = "homeMDB:";
            // 
            // txtHomeMDB
            // 
            this.txtHomeMDB.Location = new System.Drawing.Point(165, 12);
            this.txtHomeMDB.Name = "txtHomeMDB";
            this.txtHomeMDB.Size = new System.Drawing.Size(305, 20);
            this.txtHomeMDB.TabIndex = 0;
            // 
            // lblHomeMTA
            // 
            this.lblHomeMTA.AutoSize = true;
            this.lblHomeMTA.Location = new System.Drawing.Point(12, 45);
            this.lblHomeMTA.Name = "lblHomeMTA";
            this.lblHomeMTA.Text = "homeMTA:";
            // 
            // txtHomeMTA
            // 
            this.txtHomeMTA.Location = new System.Drawing.Point(165, 42);
            this.txtHomeMTA.Name = "txtHomeMTA";
            this.txtHomeMTA.Size = new System.Drawing.Size(305, 20);
            this.txtHomeMTA.TabIndex = 1;
            // 
            // lblHomeServer
            // 
            this.lblHomeServer.AutoSize = true;
            this.lblHomeServer.Location = new System.Drawing.Point(12, 75);
            this.lblHomeServer.Name = "lblHomeServer";
            this.lblHomeServer.Text = "msExchHomeServerName:";
            // 
            // txtHomeServer
            // 
            this.txtHomeServer.Location = new System.Drawing.Point(165, 72);
            this.txtHomeServer.Name = "txtHomeServer";
            this.txtHomeServer.Size = new System.Drawing.Size(305, 20);
            this.txtHomeServer.TabIndex = 2;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(314, 105);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(395, 105);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // MaiboxDtlsFrm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 140);
            this.Controls.Add(this.lblHomeMDB);
            this.Controls.Add(this.txtHomeMDB);
            this.Controls.Add(this.lblHomeMTA);
            this.Controls.Add(this.txtHomeMTA);
            this.Controls.Add(this.lblHomeServer);
            this.Controls.Add(this.txtHomeServer);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MaiboxDtlsFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblHomeMDB;
        private System.Windows.Forms.TextBox txtHomeMDB;
        private System.Windows.Forms.Label lblHomeMTA;
        private System.Windows.Forms.TextBox txtHomeMTA;
        private System.Windows.Forms.Label lblHomeServer;
        private System.Windows.Forms.TextBox txtHomeServer;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}

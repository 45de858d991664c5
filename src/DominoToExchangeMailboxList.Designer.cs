namespace PrinoVex.MailMigration
{
    partial class DominoToExchangeMailboxList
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.mainTable = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMailboxHeading = new System.Windows.Forms.Panel();
            this.lblMailboxHeader = new System.Windows.Forms.Label();
            this.pnlMailboxes = new System.Windows.Forms.Panel();
            this.dgvMailboxes = new System.Windows.Forms.DataGridView();
            this.colDominoMailbox = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExchangeMailbox = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblMailboxes = new System.Windows.Forms.Label();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.mainTable.SuspendLayout();
            this.pnlMailboxHeading.SuspendLayout();
            this.pnlMailboxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMailboxes)).BeginInit();
            this.pnlAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTable
            // 
            this.mainTable.ColumnCount = 1;
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTable.Controls.Add(this.pnlMailboxHeading, 0, 0);
            this.mainTable.Controls.Add(this.pnlMailboxes, 0, 1);
            this.mainTable.Controls.Add(this.pnlAction, 0, 2);
            this.mainTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTable.Location = new System.Drawing.Point(0, 0);
            this.mainTable.Margin = new System.Windows.Forms.Padding(0);
            this.mainTable.Name = "mainTable";
            this.mainTable.RowCount = 3;
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.mainTable.Size = new System.Drawing.Size(805, 467);
            this.mainTable.TabIndex = 0;
            // 
            // pnlMailboxHeading
            // 
            this.pnlMailboxHeading.BackColor = System.Drawing.Color.Black;
            this.pnlMailboxHeading.Controls.Add(this.lblMailboxHeader);
            this.pnlMailboxHeading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMailboxHeading.Location = new System.Drawing.Point(0, 0);
            this.pnlMailboxHeading.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMailboxHeading.Name = "pnlMailboxHeading";
            this.pnlMailboxHeading.Size = new System.Drawing.Size(805, 24);
            this.pnlMailboxHeading.TabIndex = 0;
            // 
            // lblMailboxHeader
            // 
            this.lblMailboxHeader.AutoSize = true;
            this.lblMailboxHeader.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMailboxHeader.ForeColor = System.Drawing.Color.White;
            this.lblMailboxHeader.Location = new System.Drawing.Point(4, 5);
            this.lblMailboxHeader.Name = "lblMailboxHeader";
            this.lblMailboxHeader.Size = new System.Drawing.Size(399, 13);
            this.lblMailboxHeader.TabIndex = 0;
            this.lblMailboxHeader.Text = "Step 2: Map Domino Mailboxes to Microsoft Exchange Mailboxes";
            // 
            // pnlMailboxes
            // 
            this.pnlMailboxes.BackColor = System.Drawing.Color.Transparent;
            this.pnlMailboxes.Controls.Add(this.dgvMailboxes);
            this.pnlMailboxes.Controls.Add(this.lblMailboxes);
            this.pnlMailboxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMailboxes.Location = new System.Drawing.Point(0, 24);
            this.pnlMailboxes.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMailboxes.Name = "pnlMailboxes";
            this.pnlMailboxes.Size = new System.Drawing.Size(805, 394);
            this.pnlMailboxes.TabIndex = 1;
            // 
            // dgvMailboxes
            // 
            this.dgvMailboxes.AllowUserToAddRows = false;
            this.dgvMailboxes.AllowUserToDeleteRows = false;
            this.dgvMailboxes.AllowUserToResizeRows = false;
            this.dgvMailboxes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMailboxes.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvMailboxes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDominoMailbox,
            this.colExchangeMailbox});
            this.dgvMailboxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMailboxes.Location = new System.Drawing.Point(0, 13);
            this.dgvMailboxes.Name = "dgvMailboxes";
            this.dgvMailboxes.RowHeadersVisible = false;
            this.dgvMailboxes.Size = new System.Drawing.Size(805, 381);
            this.dgvMailboxes.TabIndex = 1;
            // 
            // colDominoMailbox
            // 
            this.colDominoMailbox.HeaderText = "Domino Mailbox";
            this.colDominoMailbox.Name = "colDominoMailbox";
            this.colDominoMailbox.ReadOnly = true;
            // 
            // colExchangeMailbox
            // 
            this.colExchangeMailbox.HeaderText = "Exchange Mailbox";
            this.colExchangeMailbox.Name = "colExchangeMailbox";
            // 
            // lblMailboxes
            // 
            this.lblMailboxes.AutoSize = true;
            this.lblMailboxes.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMailboxes.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMailboxes.Location = new System.Drawing.Point(0, 0);
            this.lblMailboxes.Name = "lblMailboxes";
            this.lblMailboxes.Size = new System.Drawing.Size(455, 13);
            this.lblMailboxes.TabIndex = 0;
            this.lblMailboxes.Text = "Enter the Exchange mailbox for each Domino mailbox.";
            // 
            // pnlAction
            // 
            this.pnlAction.BackgroundImage = global::PrinoVex.MailMigration.Properties.Resources.back3;
            this.pnlAction.Controls.Add(this.btnCancel);
            this.pnlAction.Controls.Add(this.btnPrevious);
            this.pnlAction.Controls.Add(this.btnNext);
            this.pnlAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAction.Location = new System.Drawing.Point(0, 418);
            this.pnlAction.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(805, 49);
            this.pnlAction.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(678, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 29);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnPrevious.BackColor = System.Drawing.Color.White;
            this.btnPrevious.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrevious.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnPrevious.Location = new System.Drawing.Point(435, 11);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(115, 29);
            this.btnPrevious.TabIndex = 2;
            this.btnPrevious.Text = "< Previous";
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnNext.BackColor = System.Drawing.Color.White;
            this.btnNext.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnNext.Location = new System.Drawing.Point(556, 11);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(115, 29);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "Next >";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // DominoToExchangeMailboxList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::PrinoVex.MailMigration.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.mainTable);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DominoToExchangeMailboxList";
            this.Size = new System.Drawing.Size(805, 467);
            this.mainTable.ResumeLayout(false);
            this.pnlMailboxHeading.ResumeLayout(false);
            this.pnlMailboxHeading.PerformLayout();
            this.pnlMailboxes.ResumeLayout(false);
            this.pnlMailboxes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMailboxes)).EndInit();
            this.pnlAction.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTable;
        private System.Windows.Forms.Panel pnlMailboxHeading;
        private System.Windows.Forms.Label lblMailboxHeader;
        private System.Windows.Forms.Panel pnlMailboxes;
        private System.Windows.Forms.DataGridView dgvMailboxes;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDominoMailbox;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExchangeMailbox;
        private System.Windows.Forms.Label lblMailboxes;
        private System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnNext;
    }
}

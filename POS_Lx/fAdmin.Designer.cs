namespace POS_Lx
{
	partial class fAdmin
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.b1LxPosSumCheck = new System.Windows.Forms.Button();
            this.b1LxPosSumFix = new System.Windows.Forms.Button();
            this.b2StockCheck = new System.Windows.Forms.Button();
            this.bMappingDelete = new System.Windows.Forms.Button();
            this.b4StockCount = new System.Windows.Forms.Button();
            this.bGroupsDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // b1LxPosSumCheck
            // 
            this.b1LxPosSumCheck.Location = new System.Drawing.Point(12, 12);
            this.b1LxPosSumCheck.Name = "b1LxPosSumCheck";
            this.b1LxPosSumCheck.Size = new System.Drawing.Size(104, 23);
            this.b1LxPosSumCheck.TabIndex = 0;
            this.b1LxPosSumCheck.Text = "Lx PosSum prüfen";
            this.b1LxPosSumCheck.UseVisualStyleBackColor = true;
            this.b1LxPosSumCheck.Click += new System.EventHandler(this.b1LxPosSumCheck_Click);
            // 
            // b1LxPosSumFix
            // 
            this.b1LxPosSumFix.Location = new System.Drawing.Point(122, 12);
            this.b1LxPosSumFix.Name = "b1LxPosSumFix";
            this.b1LxPosSumFix.Size = new System.Drawing.Size(121, 23);
            this.b1LxPosSumFix.TabIndex = 1;
            this.b1LxPosSumFix.Text = "Lx PosSum korrigieren";
            this.b1LxPosSumFix.UseVisualStyleBackColor = true;
            this.b1LxPosSumFix.Click += new System.EventHandler(this.b1LxPosSumFix_Click);
            // 
            // b2StockCheck
            // 
            this.b2StockCheck.Location = new System.Drawing.Point(12, 41);
            this.b2StockCheck.Name = "b2StockCheck";
            this.b2StockCheck.Size = new System.Drawing.Size(113, 23);
            this.b2StockCheck.TabIndex = 2;
            this.b2StockCheck.Text = "Lx Lag.-Jour.  prüfen";
            this.b2StockCheck.UseVisualStyleBackColor = true;
            this.b2StockCheck.Click += new System.EventHandler(this.b2StockCheck_Click);
            // 
            // bMappingDelete
            // 
            this.bMappingDelete.Location = new System.Drawing.Point(12, 104);
            this.bMappingDelete.Name = "bMappingDelete";
            this.bMappingDelete.Size = new System.Drawing.Size(157, 23);
            this.bMappingDelete.TabIndex = 3;
            this.bMappingDelete.Text = "GS Tastenbelegung löschen";
            this.bMappingDelete.UseVisualStyleBackColor = true;
            this.bMappingDelete.Click += new System.EventHandler(this.bBtnMappingDelete_Click);
            // 
            // b4StockCount
            // 
            this.b4StockCount.Location = new System.Drawing.Point(12, 70);
            this.b4StockCount.Name = "b4StockCount";
            this.b4StockCount.Size = new System.Drawing.Size(149, 23);
            this.b4StockCount.TabIndex = 4;
            this.b4StockCount.Text = "Lx 2018  LagerBestand null";
            this.b4StockCount.UseVisualStyleBackColor = true;
            this.b4StockCount.Click += new System.EventHandler(this.b4StockCount_Click);
            // 
            // bGroupsDelete
            // 
            this.bGroupsDelete.Location = new System.Drawing.Point(12, 133);
            this.bGroupsDelete.Name = "bGroupsDelete";
            this.bGroupsDelete.Size = new System.Drawing.Size(157, 23);
            this.bGroupsDelete.TabIndex = 5;
            this.bGroupsDelete.Text = "GS Tastengruppen löschen";
            this.bGroupsDelete.UseVisualStyleBackColor = true;
            this.bGroupsDelete.Click += new System.EventHandler(this.bGroupsDelete_Click);
            // 
            // fAdmin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.bGroupsDelete);
            this.Controls.Add(this.b4StockCount);
            this.Controls.Add(this.bMappingDelete);
            this.Controls.Add(this.b2StockCheck);
            this.Controls.Add(this.b1LxPosSumFix);
            this.Controls.Add(this.b1LxPosSumCheck);
            this.Name = "fAdmin";
            this.Text = "Pos-Lx Admin";
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button b1LxPosSumCheck;
		private System.Windows.Forms.Button b1LxPosSumFix;
		private System.Windows.Forms.Button b2StockCheck;
        private System.Windows.Forms.Button bMappingDelete;
        private System.Windows.Forms.Button b4StockCount;
        private System.Windows.Forms.Button bGroupsDelete;
	}
}

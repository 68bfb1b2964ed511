namespace POS_Lx
{
	partial class fChangeSerialNo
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
			this.lArticle = new System.Windows.Forms.Label();
			this.lvSerialNos = new System.Windows.Forms.ListView();
			this.chSerialNo = new System.Windows.Forms.ColumnHeader();
			this.chAmountFree = new System.Windows.Forms.ColumnHeader();
			this.bOk = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lArticle
			// 
			this.lArticle.AutoEllipsis = true;
			this.lArticle.Location = new System.Drawing.Point(12, 9);
			this.lArticle.Name = "lArticle";
			this.lArticle.Size = new System.Drawing.Size(297, 13);
			this.lArticle.TabIndex = 0;
			this.lArticle.Text = "Artikel:";
			// 
			// lvSerialNos
			// 
			this.lvSerialNos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvSerialNos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chSerialNo,
			this.chAmountFree});
			this.lvSerialNos.FullRowSelect = true;
			this.lvSerialNos.HideSelection = false;
			this.lvSerialNos.Location = new System.Drawing.Point(12, 28);
			this.lvSerialNos.MultiSelect = false;
			this.lvSerialNos.Name = "lvSerialNos";
			this.lvSerialNos.Size = new System.Drawing.Size(297, 282);
			this.lvSerialNos.TabIndex = 1;
			this.lvSerialNos.UseCompatibleStateImageBehavior = false;
			this.lvSerialNos.View = System.Windows.Forms.View.Details;
			this.lvSerialNos.SelectedIndexChanged += new System.EventHandler(this.lvSerialNos_SelectedIndexChanged);
			// 
			// chSerialNo
			// 
			this.chSerialNo.Text = "Seriennummer";
			this.chSerialNo.Width = 180;
			// 
			// chAmountFree
			// 
			this.chAmountFree.Text = "Menge frei";
			this.chAmountFree.Width = 90;
			// 
			// bOk
			// 
			this.bOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOk.Location = new System.Drawing.Point(12, 316);
			this.bOk.Name = "bOk";
			this.bOk.Size = new System.Drawing.Size(75, 23);
			this.bOk.TabIndex = 2;
			this.bOk.Text = "Ok";
			this.bOk.UseVisualStyleBackColor = true;
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(93, 316);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 3;
			this.bCancel.Text = "Abbrechen";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// fChangeSerialNo
			// 
			this.AcceptButton = this.bOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(321, 351);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOk);
			this.Controls.Add(this.lvSerialNos);
			this.Controls.Add(this.lArticle);
			this.Name = "fChangeSerialNo";
			this.Text = "Seriennummer ändern";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lArticle;
		private System.Windows.Forms.ListView lvSerialNos;
		private System.Windows.Forms.ColumnHeader chSerialNo;
		private System.Windows.Forms.ColumnHeader chAmountFree;
		private System.Windows.Forms.Button bOk;
		private System.Windows.Forms.Button bCancel;
	}
}

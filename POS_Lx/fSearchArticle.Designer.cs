namespace POS_Lx
{
	partial class fSearchArticle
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
			this.lSearch = new System.Windows.Forms.Label();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.bSearch = new System.Windows.Forms.Button();
			this.lvArticles = new System.Windows.Forms.ListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.bOk = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lSearch
			// 
			this.lSearch.AutoSize = true;
			this.lSearch.Location = new System.Drawing.Point(12, 9);
			this.lSearch.Name = "lSearch";
			this.lSearch.Size = new System.Drawing.Size(160, 13);
			this.lSearch.TabIndex = 0;
			this.lSearch.Text = "Artikelnummer oder Bezeichnung:";
			// 
			// tbSearch
			// 
			this.tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbSearch.Location = new System.Drawing.Point(12, 27);
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.Size = new System.Drawing.Size(316, 20);
			this.tbSearch.TabIndex = 1;
			// 
			// bSearch
			// 
			this.bSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bSearch.Location = new System.Drawing.Point(334, 25);
			this.bSearch.Name = "bSearch";
			this.bSearch.Size = new System.Drawing.Size(75, 23);
			this.bSearch.TabIndex = 2;
			this.bSearch.Text = "Suchen";
			this.bSearch.UseVisualStyleBackColor = true;
			this.bSearch.Click += new System.EventHandler(this.bSearch_Click);
			// 
			// lvArticles
			// 
			this.lvArticles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvArticles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chNo,
			this.chName});
			this.lvArticles.FullRowSelect = true;
			this.lvArticles.HideSelection = false;
			this.lvArticles.Location = new System.Drawing.Point(12, 54);
			this.lvArticles.MultiSelect = false;
			this.lvArticles.Name = "lvArticles";
			this.lvArticles.Size = new System.Drawing.Size(397, 256);
			this.lvArticles.TabIndex = 3;
			this.lvArticles.UseCompatibleStateImageBehavior = false;
			this.lvArticles.View = System.Windows.Forms.View.Details;
			this.lvArticles.DoubleClick += new System.EventHandler(this.lvArticles_DoubleClick);
			// 
			// chNo
			// 
			this.chNo.Text = "Artikel-Nr.";
			this.chNo.Width = 100;
			// 
			// chName
			// 
			this.chName.Text = "Bezeichnung";
			this.chName.Width = 270;
			// 
			// bOk
			// 
			this.bOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOk.Location = new System.Drawing.Point(12, 316);
			this.bOk.Name = "bOk";
			this.bOk.Size = new System.Drawing.Size(75, 23);
			this.bOk.TabIndex = 4;
			this.bOk.Text = "Ok";
			this.bOk.UseVisualStyleBackColor = true;
			this.bOk.Click += new System.EventHandler(this.bOk_Click);
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(93, 316);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 5;
			this.bCancel.Text = "Abbrechen";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// fSearchArticle
			// 
			this.AcceptButton = this.bSearch;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(421, 351);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOk);
			this.Controls.Add(this.lvArticles);
			this.Controls.Add(this.bSearch);
			this.Controls.Add(this.tbSearch);
			this.Controls.Add(this.lSearch);
			this.Name = "fSearchArticle";
			this.Text = "Artikel suchen";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lSearch;
		private System.Windows.Forms.TextBox tbSearch;
		private System.Windows.Forms.Button bSearch;
		private System.Windows.Forms.ListView lvArticles;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.Button bOk;
		private System.Windows.Forms.Button bCancel;
	}
}

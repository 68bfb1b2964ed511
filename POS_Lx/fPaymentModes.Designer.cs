namespace POS_Lx
{
	partial class fPaymentModes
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
			this.lRegister = new System.Windows.Forms.Label();
			this.lLexware = new System.Windows.Forms.Label();
			this.pModes = new System.Windows.Forms.Panel();
			this.bOk = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lRegister
			// 
			this.lRegister.AutoSize = true;
			this.lRegister.Location = new System.Drawing.Point(15, 9);
			this.lRegister.Name = "lRegister";
			this.lRegister.Size = new System.Drawing.Size(108, 13);
			this.lRegister.TabIndex = 0;
			this.lRegister.Text = "Zahlungsart Kasse";
			// 
			// lLexware
			// 
			this.lLexware.AutoSize = true;
			this.lLexware.Location = new System.Drawing.Point(171, 9);
			this.lLexware.Name = "lLexware";
			this.lLexware.Size = new System.Drawing.Size(113, 13);
			this.lLexware.TabIndex = 1;
			this.lLexware.Text = "Zahlungsart Lexware";
			// 
			// pModes
			// 
			this.pModes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pModes.AutoScroll = true;
			this.pModes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pModes.Location = new System.Drawing.Point(12, 28);
			this.pModes.Name = "pModes";
			this.pModes.Size = new System.Drawing.Size(355, 282);
			this.pModes.TabIndex = 2;
			// 
			// bOk
			// 
			this.bOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOk.Location = new System.Drawing.Point(12, 316);
			this.bOk.Name = "bOk";
			this.bOk.Size = new System.Drawing.Size(75, 23);
			this.bOk.TabIndex = 3;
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
			this.bCancel.TabIndex = 4;
			this.bCancel.Text = "Abbrechen";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// fPaymentModes
			// 
			this.AcceptButton = this.bOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(379, 351);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOk);
			this.Controls.Add(this.pModes);
			this.Controls.Add(this.lLexware);
			this.Controls.Add(this.lRegister);
			this.Name = "fPaymentModes";
			this.Text = "Zahlungsarten zuordnen";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lRegister;
		private System.Windows.Forms.Label lLexware;
		private System.Windows.Forms.Panel pModes;
		private System.Windows.Forms.Button bOk;
		private System.Windows.Forms.Button bCancel;
	}
}

/*
 * Downloads a file from a given URL to "temp\download.zip" under the given application-data folder
 * and shows its percentage in a progress bar. UpdateDownload creates a fresh WebClient, attaches
 * the completion and progress handlers, then starts the asynchronous download. OnDownloadCompleted
 * enables the install button on success, and closes the form after an error or a cancellation. The
 * cancel button cancels a running download, whose completion then closes the form, or closes the
 * form directly when nothing is running.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;


namespace Xlicense
{
    public class fDownload : Form
    {   private string                  m_sPathFileDownload;

        private IContainer components;
        private ProgressBar pbDownload;
        private Label lProgress;
        private Button bInstall;
        private Button bCancel;
        private WebClient m_rWeb = new WebClient();

        public fDownload()
        {
            this.InitializeComponent();
        }

        public void                     EnableInstallButton()
        {
            this.bInstall.Enabled = true;
        }

        public void                     UpdateDownload(string i_sSource, string i_sPathAppData)
        {   string                      sPathTemp;

            // For example, "C:\Data" becomes "C:\Data\temp" and then, two steps later,
            // "C:\Data\temp\download.zip".
            sPathTemp = Path.Combine(i_sPathAppData, "temp");

        // get or create temp directory
            try
            {	Directory.CreateDirectory(sPathTemp);
            }
            catch (Exception e)
            {   POS_Lx.DlgMessageBox.Msg.ShowError("Fehler beim Ermitteln des temporären Ordners:\n\n" + e.ToString(), this);
            }

            // A failure to create the folder is only reported, and the download is still started
            // against this path.
            sPathTemp = Path.Combine(sPathTemp, "download.zip");
            m_sPathFileDownload = sPathTemp;

        // request using async method
            m_rWeb.Dispose();
            // A new client per call keeps each handler attached exactly once, even when
            // UpdateDownload is called again.
            m_rWeb = new WebClient();

            m_rWeb.DownloadFileCompleted += OnDownloadCompleted;
            m_rWeb.DownloadProgressChanged += OnDownloadProgress;

            // A malformed or relative source makes new Uri throw and is reported here, while
            // errors during the transfer arrive in OnDownloadCompleted.
            try
            {	m_rWeb.DownloadFileAsync(new Uri(i_sSource), sPathTemp);
            }
            catch (Exception e)
            {   POS_Lx.DlgMessageBox.Msg.ShowError("Fehler beim Herunterladen:\n\n" + e.ToString(), this);
            }
        }

        public void                     OnDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Cancelled is set after CancelAsync from bCancel_Click, so a user cancel closes the
            // form without a message.
            if (!e.Cancelled)
            {
                if (e.Error == null)
                {
                    EnableInstallButton();
                }
                else
                {   POS_Lx.DlgMessageBox.Msg.ShowError("Fehler beim Herunterladen:\n\n" + e.Error.ToString(), this);
                    Close();
                }
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// ProgressPercentage runs from 0 to 100, matching the bar's default range.
        /// </summary>
        public void                    OnDownloadProgress(object sender, DownloadProgressChangedEventArgs e)
        {   pbDownload.Value = e.ProgressPercentage;
        }

        private void                    bCancel_Click(object sender, EventArgs e)
        {
            // While a download is running, the first click only requests cancellation, and the
            // form closes later in OnDownloadCompleted.
            if (m_rWeb != null && m_rWeb.IsBusy)
            {   m_rWeb.CancelAsync();
            }
            else
            {   Close();
            }
        }

        protected override void         Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            // The client is not part of components, so it is disposed separately here.
            if (disposing && m_rWeb != null)
            {   m_rWeb.Dispose();
            }
            base.Dispose(disposing);
        }

        private void                    InitializeComponent()
        {
            this.pbDownload = new System.Windows.Forms.ProgressBar();
            this.lProgress = new System.Windows.Forms.Label();
            this.bInstall = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pbDownload
            // 
            this.pbDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pbDownload.Location = new System.Drawing.Point(12, 25);
            this.pbDownload.Name = "pbDownload";
            this.pbDownload.Size = new System.Drawing.Size(268, 16);
            this.pbDownload.TabIndex = 0;
            // 
            // lProgress
            // 
            this.lProgress.AutoSize = true;
            this.lProgress.Location = new System.Drawing.Point(12, 9);
            this.lProgress.Name = "lProgress";
            this.lProgress.Size = new System.Drawing.Size(53, 13);
            this.lProgress.TabIndex = 1;
            this.lProgress.Text = "Fortschritt";
            // 
            // bInstall
            // 
            this.bInstall.Enabled = false;
            this.bInstall.Location = new System.Drawing.Point(12, 58);
            this.bInstall.Name = "bInstall";
            this.bInstall.Size = new System.Drawing.Size(75, 23);
            this.bInstall.TabIndex = 2;
            this.bInstall.Text = "Installieren";
            this.bInstall.UseVisualStyleBackColor = true;
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(93, 58);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "Abbrechen";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // fDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 110);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bInstall);
            this.Controls.Add(this.lProgress);
            this.Controls.Add(this.pbDownload);
            this.Name = "fDownload";
            this.ShowIcon = false;
            this.Text = "Update herunterladen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
}
}

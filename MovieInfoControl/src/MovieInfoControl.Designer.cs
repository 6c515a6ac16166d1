namespace MovieInfoControl
{
    partial class MovieInfoControl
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
            this.lblName = new System.Windows.Forms.Label();
            this.picPoster = new System.Windows.Forms.PictureBox();
            this.lblCert = new System.Windows.Forms.Label();
            this.lblRuntime = new System.Windows.Forms.Label();
            this.lblRegions = new System.Windows.Forms.Label();
            this.cmdShowTimes = new System.Windows.Forms.Button();
            this.lblCast = new System.Windows.Forms.Label();
            this.txtSynopsis = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblName.Location = new System.Drawing.Point(4, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(232, 20);
            // 
            // picPoster
            // 
            this.picPoster.Location = new System.Drawing.Point(4, 22);
            this.picPoster.Name = "picPoster";
            this.picPoster.Size = new System.Drawing.Size(54, 80);
            this.picPoster.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lblCert
            // 
            this.lblCert.Location = new System.Drawing.Point(62, 22);
            this.lblCert.Name = "lblCert";
            this.lblCert.Size = new System.Drawing.Size(174, 16);
            // 
            // lblRuntime
            // 
            this.lblRuntime.Location = new System.Drawing.Point(62, 40);
            this.lblRuntime.Name = "lblRuntime";
            this.lblRuntime.Size = new System.Drawing.Size(174, 16);
            // 
            // lblRegions
            // 
            this.lblRegions.Location = new System.Drawing.Point(62, 58);
            this.lblRegions.Name = "lblRegions";
            this.lblRegions.Size = new System.Drawing.Size(174, 28);
            // 
            // cmdShowTimes
            // 
            this.cmdShowTimes.Location = new System.Drawing.Point(62, 86);
            this.cmdShowTimes.Name = "cmdShowTimes";
            this.cmdShowTimes.Size = new System.Drawing.Size(100, 22);
            this.cmdShowTimes.Text = "Showtimes";
            this.cmdShowTimes.Click += new System.EventHandler(this.cmdShowTimes_Click);
            // 
            // lblCast
            // 
            this.lblCast.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lblCast.Location = new System.Drawing.Point(4, 108);
            this.lblCast.Name = "lblCast";
            this.lblCast.Size = new System.Drawing.Size(232, 26);
            // 
            // txtSynopsis
            // 
            this.txtSynopsis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSynopsis.Location = new System.Drawing.Point(4, 136);
            this.txtSynopsis.Multiline = true;
            this.txtSynopsis.Name = "txtSynopsis";
            this.txtSynopsis.ReadOnly = true;
            this.txtSynopsis.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSynopsis.Size = new System.Drawing.Size(232, 60);
            // 
            // MovieInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.picPoster);
            this.Controls.Add(this.lblCert);
            this.Controls.Add(this.lblRuntime);
            this.Controls.Add(this.lblRegions);
            this.Controls.Add(this.cmdShowTimes);
            this.Controls.Add(this.lblCast);
            this.Controls.Add(this.txtSynopsis);
            this.Name = "MovieInfoControl";
            this.Size = new System.Drawing.Size(240, 199);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.PictureBox picPoster;
        private System.Windows.Forms.Label lblCert;
        private System.Windows.Forms.Label lblRuntime;
        private System.Windows.Forms.Label lblRegions;
        private System.Windows.Forms.Button cmdShowTimes;
        private System.Windows.Forms.Label lblCast;
        private System.Windows.Forms.TextBox txtSynopsis;
    }
}

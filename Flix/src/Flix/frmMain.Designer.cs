namespace Flix
{
    partial class frmMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mnuMain = new System.Windows.Forms.MainMenu();
            this.mnuAbout = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.lblLastUpdate = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblMovies = new System.Windows.Forms.Label();
            this.lblCinemas = new System.Windows.Forms.Label();
            this.lblConfig = new System.Windows.Forms.Label();
            this.lblOnline = new System.Windows.Forms.Label();
            this.pbOnline = new System.Windows.Forms.PictureBox();
            this.pbConfig = new System.Windows.Forms.PictureBox();
            this.pbTheatre = new System.Windows.Forms.PictureBox();
            this.pbMovies = new System.Windows.Forms.PictureBox();
            this.pnlUpdate = new System.Windows.Forms.Panel();
            this.prgUpdate = new System.Windows.Forms.ProgressBar();
            this.lblUpdateLabel = new System.Windows.Forms.Label();
            this.pnlUpdate.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.Add(this.mnuAbout);
            this.mnuMain.MenuItems.Add(this.mnuExit);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Text = "About";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // lblLastUpdate
            // 
            this.lblLastUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLastUpdate.Location = new System.Drawing.Point(19, 248);
            this.lblLastUpdate.Name = "lblLastUpdate";
            this.lblLastUpdate.Size = new System.Drawing.Size(221, 20);
            this.lblLastUpdate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgress.Location = new System.Drawing.Point(4, 26);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(228, 47);
            // 
            // lblMovies
            // 
            this.lblMovies.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lblMovies.Location = new System.Drawing.Point(32, 7);
            this.lblMovies.Name = "lblMovies";
            this.lblMovies.Size = new System.Drawing.Size(64, 13);
            this.lblMovies.Text = "Movies";
            this.lblMovies.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblCinemas
            // 
            this.lblCinemas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCinemas.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lblCinemas.Location = new System.Drawing.Point(140, 8);
            this.lblCinemas.Name = "lblCinemas";
            this.lblCinemas.Size = new System.Drawing.Size(64, 12);
            this.lblCinemas.Text = "Cinemas";
            this.lblCinemas.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblConfig
            // 
            this.lblConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblConfig.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lblConfig.Location = new System.Drawing.Point(32, 165);
            this.lblConfig.Name = "lblConfig";
            this.lblConfig.Size = new System.Drawing.Size(64, 13);
            this.lblConfig.Text = "Config";
            this.lblConfig.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblOnline
            // 
            this.lblOnline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOnline.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lblOnline.Location = new System.Drawing.Point(140, 165);
            this.lblOnline.Name = "lblOnline";
            this.lblOnline.Size = new System.Drawing.Size(64, 13);
            this.lblOnline.Text = "Update";
            this.lblOnline.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbOnline
            // 
            this.pbOnline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbOnline.Image = ((System.Drawing.Image)(resources.GetObject("pbOnline.Image")));
            this.pbOnline.Location = new System.Drawing.Point(140, 181);
            this.pbOnline.Name = "pbOnline";
            this.pbOnline.Size = new System.Drawing.Size(64, 64);
            this.pbOnline.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbOnline.Click += new System.EventHandler(this.pbOnline_Click);
            // 
            // pbConfig
            // 
            this.pbConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbConfig.Image = ((System.Drawing.Image)(resources.GetObject("pbConfig.Image")));
            this.pbConfig.Location = new System.Drawing.Point(32, 181);
            this.pbConfig.Name = "pbConfig";
            this.pbConfig.Size = new System.Drawing.Size(64, 64);
            this.pbConfig.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbConfig.Click += new System.EventHandler(this.pbConfig_Click);
            // 
            // pbTheatre
            // 
            this.pbTheatre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTheatre.Image = ((System.Drawing.Image)(resources.GetObject("pbTheatre.Image")));
            this.pbTheatre.Location = new System.Drawing.Point(140, 23);
            this.pbTheatre.Name = "pbTheatre";
            this.pbTheatre.Size = new System.Drawing.Size(64, 64);
            this.pbTheatre.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbTheatre.Click += new System.EventHandler(this.pbTheatre_Click);
            // 
            // pbMovies
            // 
            this.pbMovies.Image = ((System.Drawing.Image)(resources.GetObject("pbMovies.Image")));
            this.pbMovies.Location = new System.Drawing.Point(32, 23);
            this.pbMovies.Name = "pbMovies";
            this.pbMovies.Size = new System.Drawing.Size(64, 64);
            this.pbMovies.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbMovies.Click += new System.EventHandler(this.pbMovies_Click);
            // 
            // pnlUpdate
            // 
            this.pnlUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUpdate.BackColor = System.Drawing.Color.LightCyan;
            this.pnlUpdate.Controls.Add(this.prgUpdate);
            this.pnlUpdate.Controls.Add(this.lblUpdateLabel);
            this.pnlUpdate.Controls.Add(this.lblProgress);
            this.pnlUpdate.Location = new System.Drawing.Point(3, 66);
            this.pnlUpdate.Name = "pnlUpdate";
            this.pnlUpdate.Size = new System.Drawing.Size(234, 124);
            this.pnlUpdate.Visible = false;
            // 
            // prgUpdate
            // 
            this.prgUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.prgUpdate.Location = new System.Drawing.Point(4, 92);
            this.prgUpdate.Name = "prgUpdate";
            this.prgUpdate.Size = new System.Drawing.Size(227, 20);
            // 
            // lblUpdateLabel
            // 
            this.lblUpdateLabel.Location = new System.Drawing.Point(4, 6);
            this.lblUpdateLabel.Name = "lblUpdateLabel";
            this.lblUpdateLabel.Size = new System.Drawing.Size(227, 20);
            this.lblUpdateLabel.Text = "Update progress";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.pnlUpdate);
            this.Controls.Add(this.lblOnline);
            this.Controls.Add(this.lblConfig);
            this.Controls.Add(this.lblCinemas);
            this.Controls.Add(this.lblMovies);
            this.Controls.Add(this.lblLastUpdate);
            this.Controls.Add(this.pbOnline);
            this.Controls.Add(this.pbConfig);
            this.Controls.Add(this.pbTheatre);
            this.Controls.Add(this.pbMovies);
            this.Menu = this.mnuMain;
            this.Name = "frmMain";
            this.Text = "Flix";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.pnlUpdate.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

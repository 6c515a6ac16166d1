/*
 * Runs the app's main screen. On load it shows a splash, opens the database and reads the
 * configuration into the shared clsCore. It forces the config dialog when country or postcode is
 * missing, and offers an update once the last one is more than a week old. Four picture buttons
 * open the movie, theatre and config screens or run an update. ShowShade and KillShade disable and
 * grey the buttons around each of these steps. During an update clsCore receives this form and
 * reports through SetProgressBar and SetProgressLabel. Closing the form saves the database.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Flix
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region " Windows Form Designer generated code "

        public frmMain()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }
        #endregion
        private System.Windows.Forms.MainMenu mnuMain;
        private System.Windows.Forms.PictureBox pbMovies;
        private System.Windows.Forms.PictureBox pbTheatre;
        private System.Windows.Forms.PictureBox pbConfig;
        private System.Windows.Forms.PictureBox pbOnline;
        private System.Windows.Forms.Label lblLastUpdate;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.MenuItem mnuAbout;
        private System.Windows.Forms.MenuItem mnuExit;
        private System.Windows.Forms.Label lblMovies;
        private System.Windows.Forms.Label lblCinemas;
        private System.Windows.Forms.Label lblConfig;
        private System.Windows.Forms.Label lblOnline;
        private System.Windows.Forms.Panel pnlUpdate;
        private System.Windows.Forms.ProgressBar prgUpdate;
        private System.Windows.Forms.Label lblUpdateLabel;

        /// <summary>
        /// The single clsCore instance shared with each dialog this form opens; the config and the
        /// last update time are held here.
        /// </summary>
        private clsCore Core = new clsCore();

        private void frmMain_Load(System.Object sender, System.EventArgs e)
        {
            clsSupport.LogError(null, "Flix - Starting up!");
            frmSplash s = new frmSplash();
            s.Show();
            // DoEvents lets the splash paint before the blocking database load.
            Application.DoEvents();
            // If the data cannot be loaded, the form closes before any config is read or shown.
            if (!clsDatabase.LoadData())
            {
                clsSupport.ShowError("Opening Database", "The database could not be opened or created. Check the log for details");
                s.Dispose();
                this.Close();
                return;
            }
            this.Core.GetConfig();
            SizeButtons();
            this.Show();
            Application.DoEvents();
            s.Dispose();
            // On a first run, or when either value is blank, the app goes straight to the config
            // dialog and then saves whatever it leaves.
            if (Core.Country == "" || Core.PostCode == "")
            {
                frmConfig f = new frmConfig(this.Core);
                f.ShowDialog();
                f.Dispose();
                this.Core.WriteConfig();
            }

            clsLanguage.CoreRef = Core;
            SetLastUpdateMessage();
            AskUpdate();

            
        }
        private void SizeButtons()
        {
            // Screens narrower than 480 pixels get 64-pixel buttons and wider ones get 128: a
            // 240-wide screen keeps 64, and a 480-wide one gets 128.
            if (Screen.PrimaryScreen.Bounds.Width < 480)
            {
                this.pbConfig.Size = new Size(64, 64);
                this.pbMovies.Size = new Size(64, 64);
                this.pbTheatre.Size = new Size(64, 64);
                this.pbOnline.Size = new Size(64, 64);
            }
            else
            {
                this.pbConfig.Size = new Size(128, 128);
                this.pbMovies.Size = new Size(128, 128);
                this.pbTheatre.Size = new Size(128, 128);
                this.pbOnline.Size = new Size(128, 128);
            }
        }

        private void SetLastUpdateMessage()
        {
            lblLastUpdate.Text = clsLanguage.GetMessage("LASTUPDATE") + Core.LastUpdateToString();
        }

        /// <summary>
        /// A failed save is only reported; the close is not cancelled.
        /// </summary>
        private void frmMain_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!clsDatabase.SaveData())
            {
                clsSupport.ShowError("Saving the database", "An error occurred saving data to storage. Check the log for details");
            }
            this.Dispose();
        }

        private void AskUpdate()
        {
            DialogResult ans;
            // .Days counts whole days, so 7 days and 23 hours gives 7 and no prompt; the question
            // first appears on the eighth full day.
            if (DateTime.Now.Subtract(this.Core.LastUpdate).Days > 7)
            {

                ans = MessageBox.Show(clsLanguage.GetMessage("ASKUPDATE"), "Flix", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (ans == DialogResult.Yes)
                    DoUpdate();
            }
       
        }
        /// <summary>
        /// ProgressBar throws when Value is set outside Minimum..Maximum, so val must lie within
        /// min..max.
        /// </summary>
        internal void SetProgressBar(int min, int max, int val)
        {
            this.prgUpdate.Minimum = min;
            this.prgUpdate.Maximum = max;
            this.prgUpdate.Value = val;
            this.prgUpdate.Refresh();
        }
        internal void SetProgressLabel(string Message)
        {
            // A non-empty message shows the progress panel and an empty one hides it. DoEvents
            // lets the label repaint while the update holds the UI thread.
            if (Message != "") this.pnlUpdate.Visible = true; else this.pnlUpdate.Visible = false;
            this.lblProgress.Text = Message;
            this.lblProgress.Refresh();
            Application.DoEvents();
        }
        
        private void pbConfig_Click(object sender, EventArgs e)
        {
            // The config is written after the dialog closes, whichever button closed it.
            frmConfig f = new frmConfig(this.Core);
            f.ShowDialog();
            f.Dispose();
            this.Core.WriteConfig();
        }
        /// <summary>
        /// Must be paired with KillShade, because the buttons stay disabled and grey until it runs.
        /// </summary>
        internal void ShowShade()
        {
            this.lblUpdateLabel.Text = clsLanguage.GetMessage("UPDATEPROGRESS");
            this.pbOnline.Enabled = false;
            this.pbTheatre.Enabled = false;
            this.pbMovies.Enabled = false;
            this.pbConfig.Enabled = false;
            this.pbConfig.Image = Properties.Resources.configbw;
            this.pbMovies.Image = Properties.Resources.clapperbw;
            this.pbOnline.Image = Properties.Resources.earthbw;
            this.pbTheatre.Image = Properties.Resources.popcornbw;
            
            Application.DoEvents();
            
        }
        internal void KillShade()
        {
            this.pbOnline.Enabled = true;
            this.pbTheatre.Enabled = true;
            this.pbMovies.Enabled = true;
            this.pbConfig.Enabled = true;

            this.pbConfig.Image = Properties.Resources.config;
            this.pbMovies.Image = Properties.Resources.clapper;
            this.pbOnline.Image = Properties.Resources.earth;
            this.pbTheatre.Image = Properties.Resources.popcorn;

            Application.DoEvents();
        }
        
        private void pbOnline_Click(object sender, EventArgs e)
        {
            DoUpdate();
        }
        private void DoUpdate()
        {
            this.lblCinemas.Visible = false;
            this.lblMovies.Visible = false;
            
            string Ret;
            ShowShade();
            // Core.DoUpdate runs to completion before it returns and reports its outcome as a
            // string; the form is passed in so progress can be shown meanwhile.
            this.Core.DoUpdate(out Ret, this);
            // Only the exact text "Request OK" counts as success and stamps LastUpdate with the
            // current time. On the other paths the Movies and Cinemas captions stay hidden.
            if (Ret == "Request OK")
            {
                this.SetProgressLabel(clsLanguage.GetMessage("SAVINGDATA"));
                this.Core.LastUpdate = DateTime.Now;
                this.Core.WriteConfig();
                this.SetLastUpdateMessage();
                this.lblCinemas.Visible = true;
                this.lblMovies.Visible = true;
            }
            else if (Ret == "Request returned status code 0")
            {
                // Status code 0 is treated as no network connection and shown with the localized
                // message; any other text is shown as returned.
                this.SetProgressLabel(clsLanguage.GetMessage("NONET"));
                MessageBox.Show(clsLanguage.GetMessage("NONET"), "Flix");
            }
            else
            {
                this.SetProgressLabel("Update returned: " + Ret);
                MessageBox.Show(Ret, "Flix");
            }
            // Clearing the label also hides the progress panel before the buttons come back.
            this.SetProgressLabel("");
            this.KillShade();
        }

        private void pbMovies_Click(object sender, EventArgs e)
        {
            ShowShade();
            // The wait cursor covers only the construction of frmMovies, not the time the dialog
            // is open.
            Cursor.Current = Cursors.WaitCursor;
            frmMovies m = new frmMovies(this.Core);
            Cursor.Current = Cursors.Default;
            m.ShowDialog();
            m.Dispose();
            KillShade();
        }

        private void pbTheatre_Click(object sender, EventArgs e)
        {
            ShowShade();
            frmTheatres m = new frmTheatres(this.Core);
            m.ShowDialog();
            m.Dispose();
            KillShade();
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            frmAbout m = new frmAbout();
            m.ShowDialog();
            m.Dispose();
        }
    }
}

/*
 * Builds the film list from clsDatabase, one MovieInfoControl per distinct film name, and opens a
 * showtimes dialog when a film is clicked.
 */
using System.Windows.Forms;

namespace Flix
{
    /// <summary>
    /// The Movies screen: one MovieInfoControl per film in a SlideyPaneControl. A film listed
    /// under several regions is one control that holds all of them.
    /// </summary>
    public class frmMovies : Form
    {
        private clsCore Core;
        private SlideyPaneControl.SlideyPaneControl spcMovies = new SlideyPaneControl.SlideyPaneControl();

        public frmMovies(clsCore core)
        {
            Core = core;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Text = "Movies";
            spcMovies.Dock = DockStyle.Fill;
            spcMovies.TitleText = "Movies";
            this.Controls.Add(spcMovies);
            this.Menu = new MainMenu();
            this.Menu.MenuItems.Add("Back", delegate { this.Close(); });
            foreach (clsMovie m in clsDatabase.GetMovies())
            {
                // Looks up an existing control by the stored name, so a film repeated under
                // another region reuses it; only the first row's details and poster are shown.
                MovieInfoControl.MovieInfoControl c = (MovieInfoControl.MovieInfoControl)spcMovies.GetControl(m.MovieName);
                if (c == null)
                {
                    c = new MovieInfoControl.MovieInfoControl();
                    // The label shows "&&" as "&"; GetControl and GetShowTimes turn it back.
                    c.MovieName = m.MovieName.Replace("amp;", "&");
                    c.MovieCert = m.MovieCert;
                    c.MovieRuntime = m.MovieRuntime;
                    c.MovieCast = m.MovieCast;
                    c.MovieSynopsis = m.MovieSynopsis;
                    if (Core.Posters && m.MoviePoster != null) c.MoviePoster = m.MoviePoster;
                    c.MovieClick += new MovieInfoControl.MovieClickHandler(MovieClick);
                    spcMovies.AddControl(c);
                }
                // Each row adds its region, so the control collects every region the film is
                // listed in.
                c.AddRegion(m.Region);
            }
            // Called once, after all controls have been added.
            spcMovies.InitControl();
        }

        private void MovieClick(object sender, MovieInfoControl.MovieClickedArgs e)
        {
            // Showtimes are looked up by the control's name and all its regions; '&&' becomes '&'
            // only for the window title.
            frmShowTimes f = new frmShowTimes(e.MovieName.Replace("&&", "&"), clsDatabase.GetShowTimes(e.MovieName, e.Regions));
            // Shown modally, then disposed as soon as it closes.
            f.ShowDialog();
            f.Dispose();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MovieInfoControl
{
    /// <summary>
    /// Shows one film: name, certificate, runtime, cast, synopsis, poster and the regions it is
    /// listed under. The showtimes button raises MovieClick with the name and the regions.
    /// </summary>
    public partial class MovieInfoControl : UserControl
    {
        private string _movieName = "";
        private List<string> _regions = new List<string>();

        public MovieInfoControl()
        {
            InitializeComponent();
        }

        public event MovieClickHandler MovieClick;

        /// <summary>
        /// The name as a label shows it: "&&" stands for one "&".
        /// </summary>
        public string MovieName
        {
            get { return _movieName; }
            set { _movieName = value; lblName.Text = _movieName; }
        }

        public string MovieCert
        {
            get { return lblCert.Text; }
            set { lblCert.Text = value; }
        }

        public string MovieRuntime
        {
            get { return lblRuntime.Text; }
            set { lblRuntime.Text = value; }
        }

        public string MovieCast
        {
            get { return lblCast.Text; }
            set { lblCast.Text = value; }
        }

        public string MovieSynopsis
        {
            get { return txtSynopsis.Text; }
            set { txtSynopsis.Text = value; }
        }

        public byte[] MoviePoster
        {
            set { picPoster.Image = Image.FromStream(new MemoryStream(value)); }
        }

        public List<string> Regions
        {
            get { return _regions; }
        }

        public void AddRegion(string Region)
        {
            _regions.Add(Region);
            lblRegions.Text = string.Join(", ", _regions.ToArray());
        }

        private void cmdShowTimes_Click(object sender, EventArgs e)
        {
            MovieClickedArgs args = new MovieClickedArgs();
            args.MovieName = _movieName;
            args.Regions = _regions;
            if (MovieClick != null) MovieClick(this, args);
        }
    }

    /// <summary>
    /// Carries the film's name and regions to the host so it can show the film's showtimes.
    /// </summary>
    public class MovieClickedArgs : EventArgs
    {
        public string MovieName { get; set; }
        public List<string> Regions { get; set; }
    }

    public delegate void MovieClickHandler(object sender, MovieClickedArgs e);
}

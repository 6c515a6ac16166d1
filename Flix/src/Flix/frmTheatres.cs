/*
 * Builds the cinema list from clsDatabase, one TheatreInfoControl per stored cinema, and shows
 * that cinema's showtimes when one is clicked.
 */
using System.Windows.Forms;

namespace Flix
{
    /// <summary>
    /// The Cinemas screen: one TheatreInfoControl per cinema in a SlideyPaneControl.
    /// </summary>
    public class frmTheatres : Form
    {
        private clsCore Core;
        private SlideyPaneControl.SlideyPaneControl spcTheatres = new SlideyPaneControl.SlideyPaneControl();

        public frmTheatres(clsCore core)
        {
            Core = core;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Text = "Cinemas";
            spcTheatres.Dock = DockStyle.Fill;
            spcTheatres.TitleText = "Cinemas";
            this.Controls.Add(spcTheatres);
            this.Menu = new MainMenu();
            this.Menu.MenuItems.Add("Back", delegate { this.Close(); });
            foreach (clsMovieTheatre t in clsDatabase.GetMovieTheatres())
            {
                // Every record gets its own control here, so unlike the films screen no merging by
                // name or region takes place.
                TheatreInfoControl.TheatreInfoControl c = new TheatreInfoControl.TheatreInfoControl();
                c.TheatreName = t.TheatreName;
                c.TheatreAddress = t.TheatreAddress;
                c.TheatreScreens = t.TheatreScreens;
                c.TheatreSound = t.TheatreSound;
                c.TheatreNumber = t.TheatrePhone;
                c.TheatreID = t.TheatreID;
                c.Region = t.Region;
                c.TheatreClick += new TheatreInfoControl.TheatreClickHandler(TheatreClick);
                spcTheatres.AddControl(c);
            }
            spcTheatres.InitControl();
        }

        private void TheatreClick(object sender, TheatreInfoControl.TheatreClickedArgs e)
        {
            // The title comes from the clicked control's TheatreName, while the lookup uses the ID
            // and region carried in the event args.
            frmShowTimes f = new frmShowTimes(((TheatreInfoControl.TheatreInfoControl)sender).TheatreName, clsDatabase.GetShowTimes(0, e.TheatreID, e.Region));
            // Shown modally and disposed as soon as it closes.
            f.ShowDialog();
            f.Dispose();
        }
    }
}

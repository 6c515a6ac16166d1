/*
 * Checks the Cinemas and Movies screens and the sliding pane that pages through their info
 * controls. SavedDatabase writes three theatres, four movie rows and three showtime rows through
 * the model classes, saves them and restarts, so each screen is built from the saved data. Named
 * walks the control tree to find an info control by its shown name. CinemaShowTimes and
 * FilmShowTimes then trigger that control's showtimes action and collect what
 * Support.ShowTimesShownBy reports as name|day|times strings.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Flix;
using NUnit.Framework;

namespace Tests
{
    /// <summary>
    /// The Cinemas and Movies screens over a saved database: cinemas Alpha and Beta in North and
    /// Gamma in South; "Fast &amp; Loud" listed in both regions, "Quiet" and "Silent" in North.
    /// </summary>
    public class ScreenTests
    {
        clsCore core = new clsCore();

        [SetUp]
        public void SavedDatabase()
        {
            Support.NewDatabase();
            Theatre(1, "Alpha", "North");
            Theatre(2, "Beta", "North");
            Theatre(3, "Gamma", "South");
            // Movie 10 is saved once for each region; the Movies test expects these two rows to
            // become one control that lists both regions.
            Movie(10, "Fast &amp; Loud", "North");
            Movie(10, "Fast &amp; Loud", "South");
            Movie(11, "Quiet", "North");
            Movie(12, "Silent", "North");
            // Times are stored with a tab before each one, while the expected strings below give
            // them separated by spaces, as in "12:00 15:00".
            ShowTime(1, 10, "Fast &amp; Loud", "Mon", "\t12:00\t15:00");
            ShowTime(3, 10, "Fast &amp; Loud", "Tue", "\t18:00");
            ShowTime(1, 11, "Quiet", "Mon", "\t20:00");
            clsDatabase.SaveData();
            // Restart follows SaveData so the screens are built from the saved data and not from
            // the rows made above.
            Support.Restart();
        }

        static void Theatre(int id, string name, string region)
        {
            clsMovieTheatre t = new clsMovieTheatre();
            t.TheatreID = id;
            t.TheatreName = name;
            t.Region = region;
            t.SaveToDatabase();
        }

        static void Movie(int id, string name, string region)
        {
            clsMovie m = new clsMovie();
            m.MovieID = id;
            m.MovieName = name;
            m.Region = region;
            m.SaveToDatabase();
        }

        static void ShowTime(int theatre, int movie, string name, string day, string times)
        {
            clsShowtime s = new clsShowtime();
            s.TheatreID = theatre;
            s.MovieID = movie;
            s.MovieName = name;
            s.ShowTimeDay = day;
            s.ShowTimeTimes = times;
            s.SaveToDatabase();
        }

        /// <summary>
        /// Depth first: each child is tested before its own children, and the first match in
        /// control order is returned, or null when nothing in the tree matches.
        /// </summary>
        static T Named<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T;
                if (found != null && match(found)) return found;
                found = Named(c, match);
                if (found != null) return found;
            }
            return null;
        }

        static string[] CinemaShowTimes(frmTheatres screen, string name)
        {
            TheatreInfoControl.TheatreInfoControl c = Named<TheatreInfoControl.TheatreInfoControl>(screen, t => t.TheatreName == name);
            // The theatre control's showtimes handler is not public, so it is found by reflection
            // and invoked with the picShowTimes picture box as sender, as a click would pass it.
            MethodInfo click = typeof(TheatreInfoControl.TheatreInfoControl).GetMethod("picShowTimes_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            return Support.ShowTimesShownBy(() => click.Invoke(c, new object[] { Support.Find<PictureBox>(c, "picShowTimes"), EventArgs.Empty }));
        }

        static string[] FilmShowTimes(frmMovies screen, string name)
        {
            MovieInfoControl.MovieInfoControl c = Named<MovieInfoControl.MovieInfoControl>(screen, m => m.MovieName == name);
            return Support.ShowTimesShownBy(() => Support.Find<Button>(c, "cmdShowTimes").PerformClick());
        }

        [Test]
        public void CinemasShowOneControlEachAndTheirShowTimes()
        {
            frmTheatres screen = new frmTheatres(core);
            // The results are captured inside the delegate and asserted only after the screen has
            // closed.
            string[] alpha = null, gamma = null, beta = null;
            Support.WhileShown(screen, delegate
            {
                alpha = CinemaShowTimes(screen, "Alpha");
                gamma = CinemaShowTimes(screen, "Gamma");
                beta = CinemaShowTimes(screen, "Beta");
                screen.Close();
            });
            Assert.AreEqual(3, Support.CountOf<TheatreInfoControl.TheatreInfoControl>(screen));
            // Alpha has rows for two movies on Mon, Gamma has one on Tue, and Beta has no showtime
            // rows at all, so its list is empty.
            CollectionAssert.AreEqual(new[] { "Fast & Loud|Mon|12:00 15:00", "Quiet|Mon|20:00" }, alpha);
            CollectionAssert.AreEqual(new[] { "Fast & Loud|Tue|18:00" }, gamma);
            CollectionAssert.IsEmpty(beta);
        }

        [Test]
        public void RemovingTheShownPaneShowsTheNextAndKeepsTheOrder()
        {
            SlideyPaneControl.SlideyPaneControl pane = new SlideyPaneControl.SlideyPaneControl();
            Label[] panes = { new Label(), new Label(), new Label(), new Label() };
            Form screen = new Form();
            screen.Controls.Add(pane);
            // Only the first three labels are added before InitControl; the fourth is added after
            // a removal to check that it is placed last.
            for (int i = 0; i < 3; i++) pane.AddControl(panes[i]);
            pane.InitControl();
            screen.Show();
            // The test expects RemoveControl(1) to take out panes[0], the pane being shown, and to
            // show panes[1] in its place.
            pane.RemoveControl(1);
            Assert.IsNull(panes[0].Parent);
            Assert.IsTrue(panes[1].Visible);
            pane.AddControl(panes[3]);
            pane.InitControl();
            Button right = Support.Find<Button>(pane, "cmdPanelRight");
            // After the removal the order is panes[1], panes[2], panes[3]; two presses of the
            // right button reach the last pane, where the button must be disabled.
            right.PerformClick();
            right.PerformClick();
            Assert.IsTrue(panes[3].Visible);
            Assert.IsFalse(right.Enabled);
            screen.Dispose();
        }

        [Test]
        public void AFilmInTwoRegionsIsOneControlWithItsShowTimes()
        {
            frmMovies screen = new frmMovies(core);
            string[] fast = null, silent = null;
            Support.WhileShown(screen, delegate
            {
                // The movie control's name carries the ampersand doubled, the form a WinForms
                // label needs to display a single &, while the showtimes strings carry a single
                // one.
                fast = FilmShowTimes(screen, "Fast && Loud");
                // PerformClick does nothing on a button that cannot be selected, so the pane is
                // moved along twice until Silent's control is the one shown.
                Support.Find<Button>(screen, "cmdPanelRight").PerformClick();
                Support.Find<Button>(screen, "cmdPanelRight").PerformClick();
                silent = FilmShowTimes(screen, "Silent");
                screen.Close();
            });
            // Four movie rows give three controls because the two regions of Fast & Loud are
            // merged; its showtimes come from both Alpha and Gamma.
            Assert.AreEqual(3, Support.CountOf<MovieInfoControl.MovieInfoControl>(screen));
            CollectionAssert.AreEqual(new[] { "North", "South" }, Named<MovieInfoControl.MovieInfoControl>(screen, m => m.MovieName == "Fast && Loud").Regions);
            CollectionAssert.AreEqual(new[] { "Alpha|Mon|12:00 15:00", "Gamma|Tue|18:00" }, fast);
            // Silent has no showtime rows, so its list is empty.
            CollectionAssert.IsEmpty(silent);
        }
    }
}

/*
 * Shows showtime rows in a details ListView that fills the window, one row per ShowTimeInfo.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Flix
{
    /// <summary>
    /// Lists showtimes: the film or cinema, the day and its times, one row a day.
    /// </summary>
    public class frmShowTimes : Form
    {
        internal ListView lvShowTimes = new ListView();

        internal frmShowTimes(string Title, List<ShowTimeInfo> ShowTimes)
        {
            lvShowTimes.View = View.Details;
            lvShowTimes.FullRowSelect = true;
            lvShowTimes.Dock = DockStyle.Fill;
            lvShowTimes.Columns.Add("", 90);
            lvShowTimes.Columns.Add("Day", 60);
            lvShowTimes.Columns.Add("Times", 200);
            foreach (ShowTimeInfo s in ShowTimes)
            {
                // When MovieName is null the TheatreName fills the first column instead, and
                // '&amp;' is shown as '&'.
                string name = (s.MovieName ?? s.TheatreName).Replace("&amp;", "&");
                // Times are stored tab-separated, so the leading tab is trimmed and the remaining
                // tabs become spaces.
                lvShowTimes.Items.Add(new ListViewItem(new string[] { name, s.ShowTimeDay, s.ShowTimeTimes.Trim().Replace('\t', ' ') }));
            }
            this.Controls.Add(lvShowTimes);
            this.Menu = new MainMenu();
            this.Menu.MenuItems.Add("Back", delegate { this.Close(); });
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Text = Title;
        }
    }
}

using System;
using System.Windows.Forms;

namespace Flix
{
    /// <summary>
    /// The settings dialog. The settings go back into Core only when it is closed with OK; the
    /// caller saves them. The GPS button looks the postcode up through clsGPS.
    /// </summary>
    public partial class frmConfig : Form
    {
        private clsCore Core;
        private clsGPS GPS;

        internal frmConfig(clsCore core)
        {
            InitializeComponent();
            Core = core;
            cboCountry.SelectedIndex = Math.Max(0, cboCountry.Items.IndexOf(Core.Country ?? ""));
            txtPostCode.Text = Core.PostCode;
            chkPosters.Checked = Core.Posters;
        }

        /// <summary>
        /// Shows a status line; an empty text hides it.
        /// </summary>
        internal void Progress(string Message)
        {
            lblStatus.Text = Message;
            lblStatus.Visible = Message != "";
            lblStatus.Refresh();
        }

        internal void SetLocation(string Location)
        {
            txtPostCode.Text = Location;
        }

        private void cmdGPS_Click(object sender, EventArgs e)
        {
            if (GPS != null) GPS.CloseGPS();
            GPS = new clsGPS();
            GPS.StartGPS(this);
        }

        private void frmConfig_Closing(object sender, FormClosingEventArgs e)
        {
            if (GPS != null) GPS.CloseGPS();
            if (DialogResult != DialogResult.OK) return;
            Core.Country = (string)cboCountry.SelectedItem;
            Core.PostCode = txtPostCode.Text.Trim();
            Core.Posters = chkPosters.Checked;
        }
    }
}

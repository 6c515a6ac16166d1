/*
 * Builds a borderless, centred 240 by 268 splash form showing the program name above a Loading
 * line.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Flix
{
    /// <summary>
    /// Shown while the database loads.
    /// </summary>
    public class frmSplash : Form
    {
        public frmSplash()
        {
            Label lblName = new Label();
            lblName.Font = new Font("Tahoma", 20F, FontStyle.Bold);
            lblName.Text = "Flix";
            lblName.TextAlign = ContentAlignment.MiddleCenter;
            lblName.Dock = DockStyle.Fill;
            Label lblLoading = new Label();
            lblLoading.Text = "Loading...";
            lblLoading.TextAlign = ContentAlignment.MiddleCenter;
            // The loading label is added after the fill label, so docking gives it the bottom
            // strip and the name fills the rest.
            lblLoading.Dock = DockStyle.Bottom;
            this.Controls.Add(lblName);
            this.Controls.Add(lblLoading);
            this.BackColor = Color.LightCyan;
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(240, 268);
            this.Text = "Flix";
        }
    }
}

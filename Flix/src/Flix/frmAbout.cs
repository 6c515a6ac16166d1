/*
 * Builds a fixed 240 by 268 dialog in code that shows the program name, the version from
 * clsSupport.GetAssemblyVersion and one OK button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Flix
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public class frmAbout : Form
    {
        public frmAbout()
        {
            Label lblName = new Label();
            lblName.Font = new Font("Tahoma", 16F, FontStyle.Bold);
            lblName.Text = "Flix";
            lblName.TextAlign = ContentAlignment.MiddleCenter;
            lblName.SetBounds(4, 40, 232, 40);
            Label lblVersion = new Label();
            lblVersion.Name = "lblVersion";
            lblVersion.Text = "Version " + clsSupport.GetAssemblyVersion();
            lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            lblVersion.SetBounds(4, 84, 232, 20);
            Button cmdOK = new Button();
            cmdOK.Text = "OK";
            // Setting DialogResult lets OK close the form when it is shown with ShowDialog, and
            // AcceptButton makes Enter do the same.
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.SetBounds(80, 236, 80, 28);
            this.Controls.Add(lblName);
            this.Controls.Add(lblVersion);
            this.Controls.Add(cmdOK);
            this.AcceptButton = cmdOK;
            this.ClientSize = new Size(240, 268);
            this.Text = "About";
        }
    }
}

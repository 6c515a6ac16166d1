/*
 * Shows one theatre's name, address, screen count, sound system and phone number, and offers three
 * tappable images. Each property setter stores its value and copies it into the matching label or
 * text box. A tap first plays a short grow-and-shrink animation on the tapped image, then does one
 * of three things: it places a phone call, raises TheatreClick with the stored ID and region, or
 * starts Google Maps at a postcode taken from the address. To start Google Maps, the code searches
 * the file system from the root for GoogleMaps.exe and falls back to a fixed path if it finds
 * nothing.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace TheatreInfoControl
{
    public partial class TheatreInfoControl : UserControl
    {

        #region Member variables

        private string _theatreName = "";
        private string _theatreAddress = "";
        private string _theatreScreens = "";
        private string _theatreSound = "";
        private string _theatreNumber = "";
        private string _region = "";
        private int _theatreID;        
        
        #endregion

        public TheatreInfoControl()
        {
            InitializeComponent();
        }

        #region Events
        /// <summary>
        /// ShowShowtimes raises this event directly, passing the stored TheatreID and Region, so a
        /// host subscribes to it to react to the showtimes image.
        /// </summary>
        public event TheatreClickHandler TheatreClick;
        protected virtual void OnTheatreClick(TheatreClickedArgs e)
        {
            TheatreClick(this, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The field and the control are set together, so the shown text always matches the last
        /// value assigned; TheatreID and Region have no control and are only carried into
        /// TheatreClickedArgs.
        /// </summary>
        public string TheatreName
        {
            get { return _theatreName; }
            set { _theatreName = value; lblDescription.Text = _theatreName; }
        }

        public string TheatreAddress
        {
            get { return _theatreAddress; }
            set { _theatreAddress = value; txtAddress.Text = _theatreAddress; }
        }

        public string TheatreScreens
        {
            get { return _theatreScreens; }
            set { _theatreScreens = value; lblScreens.Text = _theatreScreens; }
        }

        public string TheatreSound
        {
            get { return _theatreSound; }
            set { _theatreSound = value; lblSound.Text = _theatreSound; }
        }

        public string TheatreNumber
        {
            get { return _theatreNumber; }
            set { _theatreNumber = value; lblPhone.Text = _theatreNumber; }
        }

        public int TheatreID
        {
            get { return _theatreID; }
            set { _theatreID = value; }
        }

        public string Region
        {
            get { return _region; }
            set { _region = value; }
        }
        #endregion


        #region Events

        private void CallTheatre()
        {
            Microsoft.WindowsMobile.Telephony.Phone p = new Microsoft.WindowsMobile.Telephony.Phone();
            // Only spaces and parentheses are removed, so "(01234) 567 890" is dialled as
            // "01234567890"; hyphens and other characters are passed through unchanged.
            p.Talk(_theatreNumber.Replace(" ", "").Replace("(", "").Replace(")", "") , true);
        }

        private void ShowShowtimes()
        {
            TheatreClickedArgs startArgs = new TheatreClickedArgs();
            startArgs.TheatreID = _theatreID;
            startArgs.Region = _region;
            TheatreClick(this, startArgs);
        }

        private void LoadMap()
        {            
            // Now just try to load GMM.
            LoadGMM();
        }

      

        private void LoadGMM()
        {
            // The wait cursor covers the postcode match and the file search, which can take a
            // while because it walks every directory from the root down.
            Cursor.Current = Cursors.WaitCursor;
            // look for a postcode in the address using a regex and use it for directions
            string PostCode = UKPostcodeRegex(_theatreAddress);


            string strLoader = FindGMExe();

            Cursor.Current = Cursors.Default;

            try
            {
                // The whole -URL value is wrapped in double quotes so that it reaches the map
                // application as one argument; the values in it are escaped for the query, so no
                // space, '&' or '"' in them breaks the query or the argument.
                ProcessStartInfo info = new ProcessStartInfo(strLoader, @"-URL ""http://www.google.com/gmm/x?action=LOCN&a=" + Uri.EscapeDataString(PostCode) + @"&title=" + Uri.EscapeDataString(_theatreName) +@"""");
                Process p = new Process();
                p.StartInfo = info;
                p.Start();
            }
            catch (Exception ex)
            {
                Flix.clsSupport.LogError(ex, "Opening Google Maps");
                // The message shows the unescaped postcode and name, so it can differ from the
                // argument that was actually passed to the process.
                MessageBox.Show(@"Error launching Google Maps! Please check the logfile. Launched:  " + strLoader +  @"-URL ""http://www.google.com/gmm/x?action=LOCN&a=" + PostCode + @"&title=" + _theatreName + @"""");
            }
        }

       

        private string FindGMExe()
        {
            // If the search finds nothing, this path is used; if the file is missing there too,
            // Start throws and the catch in LoadGMM reports the failure.
            string DefaultGMPath =  @"\Program Files\GoogleMaps\GoogleMaps.exe";

            // search the SD card for GoogleMaps.exe
            string Path = ProcessDir(@"\");

            if (Path != "") return Path;
            else
                return DefaultGMPath;
        }

        

        /// <summary>
        /// The search is depth-first: it checks this directory's files before descending and
        /// returns the first match, or "" if there is none. The match is a lower-cased substring
        /// test, so "GoogleMaps.exe.bak" would match too. A failure reading a subdirectory skips
        /// only that subtree, but a failure reading sourceDir itself goes to the caller.
        /// </summary>
        private string ProcessDir(string sourceDir)
        {
            // Process the list of files found in the directory.
            string[] fileEntries = Directory.GetFiles(sourceDir);
            foreach (string fileName in fileEntries)
            {
                try
                {
                    if (fileName.ToLower().Contains("googlemaps.exe"))
                        return fileName;
                }
                catch
                {
                    continue;
                }
                
            }

            // Recurse into subdirectories of this directory.
            string[] subdirEntries = Directory.GetDirectories(sourceDir);
            foreach (string subdir in subdirEntries)
                try
                {
                    string found = ProcessDir(subdir);
                    if (found != "") return found;
                }
                catch
                {
                    continue;
                }
            return "";
        }

       
        internal string UKPostcodeRegex(string Address)
        {

            // The pattern matches upper-case UK postcodes with a single space between the two
            // parts. For example, "1 High St, London SW1A 1AA" gives "SW1A 1AA", because "SW1A"
            // fits the letter-letter-digit-letter branch. Lower-case postcodes do not match, and
            // in that case the whole address is returned and used as the map query.
            Regex regEx = new Regex(@"(GIR 0AA)|((([A-Z-[QVX]][0-9][0-9]?)|(([A-Z-[QVX]][A-Z-[IJZ]][0-9][0-9]?)|(([A-Z-[QVX]][0-9][A-HJKSTUW])|([A-Z-[QVX]][A-Z-[IJZ]][0-9][ABEHMNPRVWXY])))) [0-9][A-Z-[CIKMOV]]{2})", RegexOptions.Singleline);
            Match result = regEx.Match(Address);
            if (result.Success)
                return result.Value;
            else
                return Address;

        }
        #endregion

        #region Options

        /// <summary>
        /// The control is enlarged by a quarter and kept centred. A 64x64 image at Left 4 becomes
        /// 80x80 at Left 4-(80-64)/2 = -4, using integer division. This all runs on the UI thread,
        /// so the form is blocked for the 100 ms sleep.
        /// </summary>
        private void BounceButton(Control c)
        {
            //Making the button bigger
            int origW = c.Width;
            int origH = c.Height;
            int origL = c.Left;
            int origT = c.Top;

            c.SuspendLayout();
            c.Width = (int)(c.Width * 1.25);
            c.Height = (int)(c.Height * 1.25);
            //Solving the possinble left coordinate out of bounds after scaling
            c.Left = c.Left - (c.Width - origW) / 2;
            c.Top = c.Top - (c.Height - origH) / 2;
            c.ResumeLayout();
            Application.DoEvents();//without this, animation wouldn't work

            //Suspending the thread for 100 msecs 
            Thread.Sleep(100);
            //Restoring the button to normal size and its place
            c.SuspendLayout();
            c.Width = origW;
            c.Height = origH;
            c.Left = origL;
            c.Top = origT;
            c.ResumeLayout();
            Application.DoEvents();//again, without this animation wouldn't work

        }


        #endregion

        /// <summary>
        /// The bounce finishes before the action starts; sender is cast to Control, which holds
        /// because the designer wires these handlers only to PictureBoxes.
        /// </summary>
        private void picCall_Click(object sender, EventArgs e)
        {
            BounceButton((Control)sender);
            CallTheatre();
        }

        private void picShowTimes_Click(object sender, EventArgs e)
        {
            BounceButton((Control)sender);
            ShowShowtimes();
        }

        private void cmdNav_Click(object sender, EventArgs e)
        {
            BounceButton((Control)sender);
            LoadMap();
            
        }

    }

    /// <summary>
    /// Carries the theatre's ID and region from ShowShowtimes to TheatreClick subscribers.
    /// </summary>
    public class TheatreClickedArgs : EventArgs
    {
        private int _theatreID;
        private string _region;

        public int TheatreID
        {
            get { return _theatreID; }
            set { _theatreID = value; }
        }

        public string Region
        {
            get { return _region; }
            set { _region = value; }
        }
    }

    /// <summary>
    /// Signature of TheatreClick handlers, which receive the control as sender.
    /// </summary>
    public delegate void TheatreClickHandler(object sender, TheatreClickedArgs e);
}

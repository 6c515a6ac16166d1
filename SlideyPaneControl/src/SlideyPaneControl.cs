/*
 * Shows a set of child controls one at a time inside a panel, with left and right buttons to page
 * between them under a title label. Children are kept in a dictionary keyed from 1 in the order
 * they are added; AddControl only records and hides them, and InitControl must run afterwards to
 * dock them in the panel and show key 1. Each button click moves the shown key by one through
 * ScrollControls, then SetButtons enables each button according to that position. RemoveControl
 * closes the gap in keys and keeps the shown key on a fitting child.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SlideyPaneControl
{
    public partial class SlideyPaneControl : UserControl
    {         
        #region Variables

        /// <summary>
        /// Keys are assigned as Count + 1, so they run 1..Count; key 0 is not used.
        /// </summary>
        private Dictionary<int, Control> ControlList = new Dictionary<int, Control>();
        /// <summary>
        /// Key of the shown child; 0 means nothing is shown, as before InitControl runs.
        /// </summary>
        private int CurrentlyDisplayedControl = 0;
        private Timer timer = new Timer();
        private int timerCount = 0;

        #endregion
        #region Constructor

        public SlideyPaneControl()
        {
            InitializeComponent();
            // The timer starts disabled, and its tick only increments timerCount.
            timer.Interval = 5;
            timer.Enabled = false;
            timer.Tick += new EventHandler(timer_Tick);

        }

        #endregion

        #region Events


        #endregion

        #region Overridden Events
        #endregion

        #region Private/Internal Methods

        private void ScrollLeft()
        {
            // From key 1 this asks for key 0, which ScrollControls ignores, so the display stays
            // put.
            ScrollControls(CurrentlyDisplayedControl,CurrentlyDisplayedControl-1);
            SetButtons();
        }

        private void ScrollRight()
        {
            ScrollControls(CurrentlyDisplayedControl, CurrentlyDisplayedControl + 1);
            SetButtons();
        }
        /// <summary>
        /// With 0 or 1 child both buttons are off; with 3 children, key 1 gives only right, key 2
        /// gives both, and key 3 gives only left.
        /// </summary>
        private void SetButtons()
        {
            if (ControlList.Count == 0 || ControlList.Count == 1)
            {
                cmdPanelLeft.Enabled = false;
                cmdPanelRight.Enabled = false;
            }
            else
            {
                if (ControlList.Count>CurrentlyDisplayedControl)
                    cmdPanelRight.Enabled = true;
                if (CurrentlyDisplayedControl>1)
                    cmdPanelLeft.Enabled = true;
                if (CurrentlyDisplayedControl==1)
                    cmdPanelLeft.Enabled = false;
                if (CurrentlyDisplayedControl == ControlList.Count)
                    cmdPanelRight.Enabled = false;
            }
        }
        /// <summary>
        /// Hides the child at CurrentControl, places the child at NewControl at the panel's origin,
        /// shows it and records its key.
        /// </summary>
        private void ScrollControls(int CurrentControl, int NewControl)
        {
            Control c;

            if (NewControl == 0) return;

            ControlList.TryGetValue(CurrentControl, out c);
            c.Visible = false;
            ControlList.TryGetValue(NewControl, out c);
            c.Top = 0;
            c.Left = 0;
            c.Width = pnlContainer.Height;
            c.Height = pnlContainer.Height;
            c.Visible = true;
            CurrentlyDisplayedControl = NewControl;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            timerCount++;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The loop walks keys 1..Count and adds each child to the panel docked to fill it, with
        /// only key 1 visible; DoEvents lets pending messages run before the buttons are set.
        /// </summary>
        public void InitControl()
        {
            if (ControlList.Count == 0) return;

            Control c; 
            for (int i = 1; i <= ControlList.Count; i++)
            {

                ControlList.TryGetValue(i, out c);
                c.Top = 0;
                c.Left = 0;
                c.Width = pnlContainer.Width;
                c.Height = pnlContainer.Height;
                c.Dock = DockStyle.Fill;
                if (i == 1)
                    c.Visible = true;
                else
                    c.Visible=false;

                pnlContainer.Controls.Add(c);
            }
            CurrentlyDisplayedControl = 1;
            Application.DoEvents();
            SetButtons();
        }

        /// <summary>
        /// Scans keys 0..Count, skipping missing ones, casts each child to MovieInfoControl and
        /// returns the first whose MovieName equals cName with every "amp;" replaced by "&amp;", or
        /// null.
        /// </summary>
        public Control GetControl(string cName)
        {

            Control c = null;
            for (int i = 0; i <= ControlList.Count; i++)
            {
                ControlList.TryGetValue(i, out c);
                if (c!=null)
                    if (((MovieInfoControl.MovieInfoControl)c).MovieName 
                        == cName.Replace("amp;","&"))
                        return c;
            }
            return null;
        }

        public void AddControl(Control c)
        {
            c.Visible = false;
            ControlList.Add(ControlList.Count + 1, c);
        }

        public void RemoveControl(int ControlIndex)
        {
            Control c;
            if (!ControlList.TryGetValue(ControlIndex, out c)) return;
            pnlContainer.Controls.Remove(c);
            // The children after it move down one key, so the keys stay 1..Count with no gaps.
            for (int i = ControlIndex; i < ControlList.Count; i++)
                ControlList[i] = ControlList[i + 1];
            // After the shift the last key repeats the child before it, so it is dropped.
            ControlList.Remove(ControlList.Count);
            // The displayed child keeps its place; if it was the one removed, the child that now
            // has its key (or the new last one) is shown.
            if (CurrentlyDisplayedControl > ControlIndex)
                CurrentlyDisplayedControl--;
            else if (CurrentlyDisplayedControl == ControlIndex)
            {
                // Example: removing the shown last child of 3 leaves 2 children, and Min(3, 2)
                // shows key 2.
                CurrentlyDisplayedControl = Math.Min(ControlIndex, ControlList.Count);
                if (ControlList.TryGetValue(CurrentlyDisplayedControl, out c)) c.Visible = true;
            }
            // Before InitControl nothing is displayed and the buttons stay off.
            if (CurrentlyDisplayedControl != 0) SetButtons();
        }

        public void SetTitle(string Titletext)
        {
            lblTitle.Text = Titletext;
        }
        #endregion

        #region Properties
        private string _titleText;

        /// <summary>
        /// Setting stores the text and pushes it to the label; SetTitle alone changes only the
        /// label, so this getter returns the last value set here.
        /// </summary>
        public string TitleText
        {
            get { return _titleText; }
            set { _titleText = value;
                SetTitle(_titleText);
            }
        }
        #endregion

        private void cmdPanelLeft_Click(object sender, EventArgs e)
        {
            ScrollLeft();
        }

        private void cmdPanelRight_Click(object sender, EventArgs e)
        {
            ScrollRight();
        }
    }
}

namespace SlideyPaneControl
{
    partial class SlideyPaneControl
    {
        #region Variables

        private System.Windows.Forms.Button cmdPanelLeft;
        private System.Windows.Forms.Button cmdPanelRight;
        private System.Windows.Forms.Panel pnlContainer;
        private System.Windows.Forms.Label lblTitle;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
        #region Constructor
        #endregion

        #region Events
        #endregion

        #region Overridden Events

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdPanelLeft = new System.Windows.Forms.Button();
            this.cmdPanelRight = new System.Windows.Forms.Button();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmdPanelLeft
            // 
            this.cmdPanelLeft.BackColor = System.Drawing.Color.LightCyan;
            this.cmdPanelLeft.Enabled = false;
            this.cmdPanelLeft.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.cmdPanelLeft.Location = new System.Drawing.Point(3, 3);
            this.cmdPanelLeft.Name = "cmdPanelLeft";
            this.cmdPanelLeft.Size = new System.Drawing.Size(32, 32);
            this.cmdPanelLeft.TabIndex = 0;
            this.cmdPanelLeft.Text = "<";
            this.cmdPanelLeft.Click += new System.EventHandler(this.cmdPanelLeft_Click);
            // 
            // cmdPanelRight
            // 
            this.cmdPanelRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdPanelRight.BackColor = System.Drawing.Color.LightCyan;
            this.cmdPanelRight.Enabled = false;
            this.cmdPanelRight.Location = new System.Drawing.Point(205, 3);
            this.cmdPanelRight.Name = "cmdPanelRight";
            this.cmdPanelRight.Size = new System.Drawing.Size(32, 32);
            this.cmdPanelRight.TabIndex = 1;
            this.cmdPanelRight.Text = ">";
            this.cmdPanelRight.Click += new System.EventHandler(this.cmdPanelRight_Click);
            // 
            // pnlContainer
            // 
            this.pnlContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlContainer.Location = new System.Drawing.Point(0, 41);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(240, 199);
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(41, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(158, 32);
            this.lblTitle.Text = "Title";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SlideyPaneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pnlContainer);
            this.Controls.Add(this.cmdPanelRight);
            this.Controls.Add(this.cmdPanelLeft);
            this.Name = "SlideyPaneControl";
            this.Size = new System.Drawing.Size(240, 240);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}

namespace TheatreInfoControl
{
    partial class TheatreInfoControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TheatreInfoControl));
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblScreens = new System.Windows.Forms.Label();
            this.lblSound = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.picScreens = new System.Windows.Forms.PictureBox();
            this.picSound = new System.Windows.Forms.PictureBox();
            this.picCall = new System.Windows.Forms.PictureBox();
            this.picShowTimes = new System.Windows.Forms.PictureBox();
            this.cmdNav = new System.Windows.Forms.PictureBox();
            this.lblPhone = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lblDescription.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblDescription.Location = new System.Drawing.Point(4, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(473, 74);
            this.lblDescription.Text = "Cinema Name";
            // 
            // lblScreens
            // 
            this.lblScreens.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblScreens.Location = new System.Drawing.Point(74, 222);
            this.lblScreens.Name = "lblScreens";
            this.lblScreens.Size = new System.Drawing.Size(65, 38);
            // 
            // lblSound
            // 
            this.lblSound.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lblSound.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSound.Location = new System.Drawing.Point(239, 222);
            this.lblSound.Name = "lblSound";
            this.lblSound.Size = new System.Drawing.Size(238, 34);
            // 
            // txtAddress
            // 
            this.txtAddress.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.txtAddress.Location = new System.Drawing.Point(0, 78);
            this.txtAddress.Multiline = true;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.ReadOnly = true;
            this.txtAddress.Size = new System.Drawing.Size(480, 130);
            this.txtAddress.TabIndex = 7;
            // 
            // picScreens
            // 
            this.picScreens.Image = ((System.Drawing.Image)(resources.GetObject("picScreens.Image")));
            this.picScreens.Location = new System.Drawing.Point(4, 212);
            this.picScreens.Name = "picScreens";
            this.picScreens.Size = new System.Drawing.Size(64, 64);
            this.picScreens.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picSound
            // 
            this.picSound.Image = ((System.Drawing.Image)(resources.GetObject("picSound.Image")));
            this.picSound.Location = new System.Drawing.Point(169, 212);
            this.picSound.Name = "picSound";
            this.picSound.Size = new System.Drawing.Size(64, 64);
            this.picSound.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picCall
            // 
            this.picCall.Image = ((System.Drawing.Image)(resources.GetObject("picCall.Image")));
            this.picCall.Location = new System.Drawing.Point(4, 290);
            this.picCall.Name = "picCall";
            this.picCall.Size = new System.Drawing.Size(64, 64);
            this.picCall.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picCall.Click += new System.EventHandler(this.picCall_Click);
            // 
            // picShowTimes
            // 
            this.picShowTimes.Image = ((System.Drawing.Image)(resources.GetObject("picShowTimes.Image")));
            this.picShowTimes.Location = new System.Drawing.Point(4, 370);
            this.picShowTimes.Name = "picShowTimes";
            this.picShowTimes.Size = new System.Drawing.Size(64, 64);
            this.picShowTimes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picShowTimes.Click += new System.EventHandler(this.picShowTimes_Click);
            // 
            // cmdNav
            // 
            this.cmdNav.Image = ((System.Drawing.Image)(resources.GetObject("cmdNav.Image")));
            this.cmdNav.Location = new System.Drawing.Point(88, 370);
            this.cmdNav.Name = "cmdNav";
            this.cmdNav.Size = new System.Drawing.Size(64, 64);
            this.cmdNav.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.cmdNav.Click += new System.EventHandler(this.cmdNav_Click);
            // 
            // lblPhone
            // 
            this.lblPhone.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblPhone.Location = new System.Drawing.Point(74, 304);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(394, 40);
            // 
            // TheatreInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.cmdNav);
            this.Controls.Add(this.picShowTimes);
            this.Controls.Add(this.picCall);
            this.Controls.Add(this.picSound);
            this.Controls.Add(this.picScreens);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.lblSound);
            this.Controls.Add(this.lblScreens);
            this.Controls.Add(this.lblDescription);
            this.Name = "TheatreInfoControl";
            this.Size = new System.Drawing.Size(480, 480);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblScreens;
        private System.Windows.Forms.Label lblSound;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.PictureBox picScreens;
        private System.Windows.Forms.PictureBox picSound;
        private System.Windows.Forms.PictureBox picCall;
        private System.Windows.Forms.PictureBox picShowTimes;
        private System.Windows.Forms.PictureBox cmdNav;
        private System.Windows.Forms.Label lblPhone;
    }
}

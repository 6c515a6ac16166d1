namespace Flix
{
    partial class frmConfig
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblCountry = new System.Windows.Forms.Label();
            this.cboCountry = new System.Windows.Forms.ComboBox();
            this.lblPostCode = new System.Windows.Forms.Label();
            this.txtPostCode = new System.Windows.Forms.TextBox();
            this.cmdGPS = new System.Windows.Forms.Button();
            this.chkPosters = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCountry
            // 
            this.lblCountry.Location = new System.Drawing.Point(4, 8);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(232, 16);
            this.lblCountry.Text = "Country";
            // 
            // cboCountry
            // 
            this.cboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCountry.Items.AddRange(new object[] { "United Kingdom", "United States & Canada", "France", "Deutschland" });
            this.cboCountry.Location = new System.Drawing.Point(4, 26);
            this.cboCountry.Name = "cboCountry";
            this.cboCountry.Size = new System.Drawing.Size(232, 22);
            this.cboCountry.TabIndex = 0;
            // 
            // lblPostCode
            // 
            this.lblPostCode.Location = new System.Drawing.Point(4, 56);
            this.lblPostCode.Name = "lblPostCode";
            this.lblPostCode.Size = new System.Drawing.Size(232, 16);
            this.lblPostCode.Text = "Postcode";
            // 
            // txtPostCode
            // 
            this.txtPostCode.Location = new System.Drawing.Point(4, 74);
            this.txtPostCode.Name = "txtPostCode";
            this.txtPostCode.Size = new System.Drawing.Size(170, 22);
            this.txtPostCode.TabIndex = 1;
            // 
            // cmdGPS
            // 
            this.cmdGPS.Location = new System.Drawing.Point(180, 73);
            this.cmdGPS.Name = "cmdGPS";
            this.cmdGPS.Size = new System.Drawing.Size(56, 24);
            this.cmdGPS.TabIndex = 2;
            this.cmdGPS.Text = "GPS";
            this.cmdGPS.Click += new System.EventHandler(this.cmdGPS_Click);
            // 
            // chkPosters
            // 
            this.chkPosters.Location = new System.Drawing.Point(4, 106);
            this.chkPosters.Name = "chkPosters";
            this.chkPosters.Size = new System.Drawing.Size(232, 20);
            this.chkPosters.TabIndex = 3;
            this.chkPosters.Text = "Download posters";
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.LightCyan;
            this.lblStatus.Location = new System.Drawing.Point(4, 134);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(232, 60);
            this.lblStatus.Visible = false;
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(4, 236);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(110, 28);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(126, 236);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(110, 28);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            // 
            // frmConfig
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.cboCountry);
            this.Controls.Add(this.lblPostCode);
            this.Controls.Add(this.txtPostCode);
            this.Controls.Add(this.cmdGPS);
            this.Controls.Add(this.chkPosters);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Name = "frmConfig";
            this.Text = "Config";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmConfig_Closing);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.ComboBox cboCountry;
        private System.Windows.Forms.Label lblPostCode;
        private System.Windows.Forms.TextBox txtPostCode;
        private System.Windows.Forms.Button cmdGPS;
        private System.Windows.Forms.CheckBox chkPosters;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
    }
}

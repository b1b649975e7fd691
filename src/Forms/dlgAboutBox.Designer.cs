namespace Weltador.Application.Prjmsp.Forms
{
    partial class dlgAboutBox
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgAboutBox));
            this.labelBuildDate = new System.Windows.Forms.Label();
            this.pbOk = new System.Windows.Forms.Button();
            this.labelProductVersion = new System.Windows.Forms.Label();
            this.labelComponentVersion = new System.Windows.Forms.Label();
            this.panelSideband = new System.Windows.Forms.Panel();
            this.labelHeader = new System.Windows.Forms.Label();
            this.pictureBoxSidePanel = new System.Windows.Forms.PictureBox();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.panelSideband.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSidePanel)).BeginInit();
            this.SuspendLayout();
            // 
            // labelBuildDate
            // 
            resources.ApplyResources(this.labelBuildDate, "labelBuildDate");
            this.labelBuildDate.Name = "labelBuildDate";
            // 
            // pbOk
            // 
            resources.ApplyResources(this.pbOk, "pbOk");
            this.pbOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.pbOk.Name = "pbOk";
            this.pbOk.UseVisualStyleBackColor = true;
            // 
            // labelProductVersion
            // 
            resources.ApplyResources(this.labelProductVersion, "labelProductVersion");
            this.labelProductVersion.Name = "labelProductVersion";
            // 
            // labelComponentVersion
            // 
            resources.ApplyResources(this.labelComponentVersion, "labelComponentVersion");
            this.labelComponentVersion.Name = "labelComponentVersion";
            // 
            // panelSideband
            // 
            this.panelSideband.BackColor = System.Drawing.Color.FromArgb(135, 62, 141);
            this.panelSideband.Controls.Add(this.labelHeader);
            this.panelSideband.Controls.Add(this.pictureBoxSidePanel);
            resources.ApplyResources(this.panelSideband, "panelSideband");
            this.panelSideband.Name = "panelSideband";
            // 
            // labelHeader
            // 
            this.labelHeader.BackColor = System.Drawing.Color.FromArgb(54, 0, 101);
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.ForeColor = System.Drawing.Color.White;
            this.labelHeader.Name = "labelHeader";
            // 
            // pictureBoxSidePanel
            // 
            this.pictureBoxSidePanel.BackColor = System.Drawing.Color.FromArgb(54, 0, 101);
            resources.ApplyResources(this.pictureBoxSidePanel, "pictureBoxSidePanel");
            this.pictureBoxSidePanel.Image = global::Weltador.Application.Prjmsp.Properties.Resources.weltador_new_logo_purple_bg;
            this.pictureBoxSidePanel.Name = "pictureBoxSidePanel";
            this.pictureBoxSidePanel.TabStop = false;
            // 
            // labelCopyright
            // 
            resources.ApplyResources(this.labelCopyright, "labelCopyright");
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.UseMnemonic = false;
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.AutoEllipsis = true;
            this.labelDescription.Name = "labelDescription";
            // 
            // dlgAboutBox
            // 
            this.AcceptButton = this.pbOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.panelSideband);
            this.Controls.Add(this.labelBuildDate);
            this.Controls.Add(this.labelProductVersion);
            this.Controls.Add(this.pbOk);
            this.Controls.Add(this.labelComponentVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgAboutBox";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.dlgAboutBox_Load);
            this.panelSideband.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSidePanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelProductVersion;
        private System.Windows.Forms.Label labelBuildDate;
        private System.Windows.Forms.Button pbOk;
        private System.Windows.Forms.Label labelComponentVersion;
        private System.Windows.Forms.Panel panelSideband;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.PictureBox pictureBoxSidePanel;
    }
}

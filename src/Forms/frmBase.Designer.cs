namespace Weltador.Application.Prjmsp.Forms
{
    partial class frmBase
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBase));
            this.panelSideband = new System.Windows.Forms.Panel();
            this.pictureBoxSidePanel = new System.Windows.Forms.PictureBox();
            this.toolTipManager = new System.Windows.Forms.ToolTip(this.components);
            this.panelSideband.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSidePanel)).BeginInit();
            this.SuspendLayout();
            // 
            // panelSideband
            // 
            this.panelSideband.BackColor = System.Drawing.Color.FromArgb(54, 0, 101);
            this.panelSideband.Controls.Add(this.pictureBoxSidePanel);
            this.panelSideband.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSideband.Location = new System.Drawing.Point(0, 0);
            this.panelSideband.Name = "panelSideband";
            this.panelSideband.Size = new System.Drawing.Size(46, 262);
            this.panelSideband.TabIndex = 0;
            // 
            // pictureBoxSidePanel
            // 
            this.pictureBoxSidePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxSidePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBoxSidePanel.Image = global::Weltador.Application.Prjmsp.Properties.Resources.weltador_new_logo_purple_bg;
            this.pictureBoxSidePanel.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxSidePanel.Name = "pictureBoxSidePanel";
            this.pictureBoxSidePanel.Size = new System.Drawing.Size(46, 52);
            this.pictureBoxSidePanel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxSidePanel.TabIndex = 0;
            this.pictureBoxSidePanel.TabStop = false;
            // 
            // toolTipManager
            // 
            this.toolTipManager.ShowAlways = true;
            // 
            // frmBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.panelSideband);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmBase";
            this.ShowInTaskbar = false;
            this.Text = "frmBase";
            this.panelSideband.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSidePanel)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelSideband;
        private System.Windows.Forms.PictureBox pictureBoxSidePanel;
        internal System.Windows.Forms.ToolTip toolTipManager;
    }
}

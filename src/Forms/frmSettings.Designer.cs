namespace Weltador.Application.Prjmsp.Forms
{
    partial class frmSettings
    {
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Label labelConnectedTo;
        private System.Windows.Forms.TextBox textBoxConnectedTo;
        private System.Windows.Forms.Label labelConnectedLanguage;
        private System.Windows.Forms.TextBox textBoxConnectedLanguage;
        private Controls.ucHeader ucHeaderConnection;
        private Controls.ucHeader ucHeaderMiscellaneous;
        private System.Windows.Forms.CheckBox checkBoxCheckLocalization;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMiscellaneous;
        private System.Windows.Forms.CheckBox checkBoxLogErrors;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.buttonReset = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.labelConnectedTo = new System.Windows.Forms.Label();
            this.textBoxConnectedTo = new System.Windows.Forms.TextBox();
            this.labelConnectedLanguage = new System.Windows.Forms.Label();
            this.textBoxConnectedLanguage = new System.Windows.Forms.TextBox();
            this.ucHeaderConnection = new Weltador.Application.Prjmsp.Controls.ucHeader();
            this.ucHeaderMiscellaneous = new Weltador.Application.Prjmsp.Controls.ucHeader();
            this.flowLayoutPanelMiscellaneous = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxLogErrors = new System.Windows.Forms.CheckBox();
            this.checkBoxCheckLocalization = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanelMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.buttonOK);
            this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel1.Controls.Add(this.buttonApply);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // labelConnectedTo
            // 
            resources.ApplyResources(this.labelConnectedTo, "labelConnectedTo");
            this.labelConnectedTo.Name = "labelConnectedTo";
            // 
            // textBoxConnectedTo
            // 
            resources.ApplyResources(this.textBoxConnectedTo, "textBoxConnectedTo");
            this.textBoxConnectedTo.Name = "textBoxConnectedTo";
            this.textBoxConnectedTo.ReadOnly = true;
            this.textBoxConnectedTo.Tag = "ConnectedTo";
            // 
            // labelConnectedLanguage
            // 
            resources.ApplyResources(this.labelConnectedLanguage, "labelConnectedLanguage");
            this.labelConnectedLanguage.Name = "labelConnectedLanguage";
            // 
            // textBoxConnectedLanguage
            // 
            resources.ApplyResources(this.textBoxConnectedLanguage, "textBoxConnectedLanguage");
            this.textBoxConnectedLanguage.Name = "textBoxConnectedLanguage";
            this.textBoxConnectedLanguage.ReadOnly = true;
            this.textBoxConnectedLanguage.Tag = "ConnectedLanguage";
            // 
            // ucHeaderConnection
            // 
            resources.ApplyResources(this.ucHeaderConnection, "ucHeaderConnection");
            this.ucHeaderConnection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            this.ucHeaderConnection.Name = "ucHeaderConnection";
            // 
            // ucHeaderMiscellaneous
            // 
            resources.ApplyResources(this.ucHeaderMiscellaneous, "ucHeaderMiscellaneous");
            this.ucHeaderMiscellaneous.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            this.ucHeaderMiscellaneous.Name = "ucHeaderMiscellaneous";
            // 
            // flowLayoutPanelMiscellaneous
            // 
            this.flowLayoutPanelMiscellaneous.Controls.Add(this.checkBoxLogErrors);
            this.flowLayoutPanelMiscellaneous.Controls.Add(this.checkBoxCheckLocalization);
            resources.ApplyResources(this.flowLayoutPanelMiscellaneous, "flowLayoutPanelMiscellaneous");
            this.flowLayoutPanelMiscellaneous.Name = "flowLayoutPanelMiscellaneous";
            // 
            // checkBoxLogErrors
            // 
            resources.ApplyResources(this.checkBoxLogErrors, "checkBoxLogErrors");
            this.checkBoxLogErrors.CheckState = global::Weltador.Application.Prjmsp.Properties.Settings.Default.LogErrors;
            this.checkBoxLogErrors.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", global::Weltador.Application.Prjmsp.Properties.Settings.Default, "LogErrors", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxLogErrors.Name = "checkBoxLogErrors";
            this.checkBoxLogErrors.UseVisualStyleBackColor = true;
            this.checkBoxLogErrors.CheckedChanged += new System.EventHandler(this.checkBoxLogErrors_CheckedChanged);
            // 
            // checkBoxCheckLocalization
            // 
            resources.ApplyResources(this.checkBoxCheckLocalization, "checkBoxCheckLocalization");
            this.checkBoxCheckLocalization.CheckState = global::Weltador.Application.Prjmsp.Properties.Settings.Default.CheckLocalization;
            this.checkBoxCheckLocalization.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", global::Weltador.Application.Prjmsp.Properties.Settings.Default, "CheckLocalization", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxCheckLocalization.Name = "checkBoxCheckLocalization";
            this.checkBoxCheckLocalization.UseVisualStyleBackColor = true;
            this.checkBoxCheckLocalization.CheckedChanged += new System.EventHandler(this.checkBoxCheckLocalization_CheckedChanged);
            // 
            // frmSettings
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelConnectedTo);
            this.Controls.Add(this.textBoxConnectedTo);
            this.Controls.Add(this.flowLayoutPanelMiscellaneous);
            this.Controls.Add(this.ucHeaderMiscellaneous);
            this.Controls.Add(this.labelConnectedLanguage);
            this.Controls.Add(this.ucHeaderConnection);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.textBoxConnectedLanguage);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmSettings_HelpButtonClicked);
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.textBoxConnectedLanguage, 0);
            this.Controls.SetChildIndex(this.buttonReset, 0);
            this.Controls.SetChildIndex(this.ucHeaderConnection, 0);
            this.Controls.SetChildIndex(this.labelConnectedLanguage, 0);
            this.Controls.SetChildIndex(this.ucHeaderMiscellaneous, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanelMiscellaneous, 0);
            this.Controls.SetChildIndex(this.textBoxConnectedTo, 0);
            this.Controls.SetChildIndex(this.labelConnectedTo, 0);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanelMiscellaneous.ResumeLayout(false);
            this.flowLayoutPanelMiscellaneous.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

namespace Weltador.Application.Prjmsp.Forms
{
    partial class frmSearch
    {
        private System.Windows.Forms.Label labelSearchProjectID;
        private System.Windows.Forms.Label labelSearchName;
        private System.Windows.Forms.Label labelSearchDescription;
        private System.Windows.Forms.TextBox textBoxSearchName;
        private System.Windows.Forms.TextBox textBoxSearchDescription;
        private System.Windows.Forms.Button buttonSearchOk;
        private System.Windows.Forms.TextBox textBoxSearchProjectID;
        private System.Windows.Forms.CheckBox checkBoxMatchCase;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearch));
            this.labelSearchProjectID = new System.Windows.Forms.Label();
            this.labelSearchName = new System.Windows.Forms.Label();
            this.labelSearchDescription = new System.Windows.Forms.Label();
            this.textBoxSearchName = new System.Windows.Forms.TextBox();
            this.textBoxSearchDescription = new System.Windows.Forms.TextBox();
            this.textBoxSearchProjectID = new System.Windows.Forms.TextBox();
            this.buttonSearchOk = new System.Windows.Forms.Button();
            this.checkBoxMatchCase = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelSearchProjectID
            // 
            resources.ApplyResources(this.labelSearchProjectID, "labelSearchProjectID");
            this.labelSearchProjectID.Name = "labelSearchProjectID";
            // 
            // labelSearchName
            // 
            resources.ApplyResources(this.labelSearchName, "labelSearchName");
            this.labelSearchName.Name = "labelSearchName";
            // 
            // labelSearchDescription
            // 
            resources.ApplyResources(this.labelSearchDescription, "labelSearchDescription");
            this.labelSearchDescription.Name = "labelSearchDescription";
            // 
            // textBoxSearchName
            // 
            resources.ApplyResources(this.textBoxSearchName, "textBoxSearchName");
            this.textBoxSearchName.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Weltador.Application.Prjmsp.Properties.Settings.Default, "Search_Name", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxSearchName.Name = "textBoxSearchName";
            this.textBoxSearchName.Tag = "labelSearchName";
            this.textBoxSearchName.Text = global::Weltador.Application.Prjmsp.Properties.Settings.Default.Search_Name;
            // 
            // textBoxSearchDescription
            // 
            resources.ApplyResources(this.textBoxSearchDescription, "textBoxSearchDescription");
            this.textBoxSearchDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Weltador.Application.Prjmsp.Properties.Settings.Default, "Search_Description", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxSearchDescription.Name = "textBoxSearchDescription";
            this.textBoxSearchDescription.Tag = "labelSearchDescription";
            this.textBoxSearchDescription.Text = global::Weltador.Application.Prjmsp.Properties.Settings.Default.Search_Description;
            // 
            // textBoxSearchProjectID
            // 
            resources.ApplyResources(this.textBoxSearchProjectID, "textBoxSearchProjectID");
            this.textBoxSearchProjectID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxSearchProjectID.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Weltador.Application.Prjmsp.Properties.Settings.Default, "Search_ProjectId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxSearchProjectID.Name = "textBoxSearchProjectID";
            this.textBoxSearchProjectID.Tag = "labelSearchProjectID";
            this.textBoxSearchProjectID.Text = global::Weltador.Application.Prjmsp.Properties.Settings.Default.Search_ProjectId;
            // 
            // buttonSearchOk
            // 
            resources.ApplyResources(this.buttonSearchOk, "buttonSearchOk");
            this.buttonSearchOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSearchOk.Name = "buttonSearchOk";
            this.buttonSearchOk.UseVisualStyleBackColor = true;
            this.buttonSearchOk.Click += new System.EventHandler(this.buttonSearchOk_Click);
            // 
            // checkBoxMatchCase
            // 
            resources.ApplyResources(this.checkBoxMatchCase, "checkBoxMatchCase");
            this.checkBoxMatchCase.Checked = global::Weltador.Application.Prjmsp.Properties.Settings.Default.Search_MatchCase;
            this.checkBoxMatchCase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMatchCase.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Weltador.Application.Prjmsp.Properties.Settings.Default, "Search_MatchCase", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxMatchCase.Name = "checkBoxMatchCase";
            this.checkBoxMatchCase.UseVisualStyleBackColor = true;
            // 
            // frmSearch
            // 
            this.AcceptButton = this.buttonSearchOk;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelSearchProjectID);
            this.Controls.Add(this.labelSearchName);
            this.Controls.Add(this.labelSearchDescription);
            this.Controls.Add(this.textBoxSearchProjectID);
            this.Controls.Add(this.textBoxSearchName);
            this.Controls.Add(this.checkBoxMatchCase);
            this.Controls.Add(this.textBoxSearchDescription);
            this.Controls.Add(this.buttonSearchOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSearch";
            this.Load += new System.EventHandler(this.frmSearch_Load);
            this.Controls.SetChildIndex(this.buttonSearchOk, 0);
            this.Controls.SetChildIndex(this.textBoxSearchDescription, 0);
            this.Controls.SetChildIndex(this.checkBoxMatchCase, 0);
            this.Controls.SetChildIndex(this.textBoxSearchName, 0);
            this.Controls.SetChildIndex(this.textBoxSearchProjectID, 0);
            this.Controls.SetChildIndex(this.labelSearchDescription, 0);
            this.Controls.SetChildIndex(this.labelSearchName, 0);
            this.Controls.SetChildIndex(this.labelSearchProjectID, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

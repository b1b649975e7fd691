namespace Weltador.Application.Prjmsp.Controls
{
   partial class ucLovTextBox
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
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucLovTextBox));
         this.buttonLov = new System.Windows.Forms.Button();
         this.textBoxLov = new System.Windows.Forms.TextBox();
         this.toolTipControl = new System.Windows.Forms.ToolTip(this.components);
         this.SuspendLayout();
         // 
         // buttonLov
         // 
         resources.ApplyResources(this.buttonLov, "buttonLov");
         this.buttonLov.Name = "buttonLov";
         this.buttonLov.UseVisualStyleBackColor = true;
         this.buttonLov.Click += new System.EventHandler(this.buttonLov_Click);
         // 
         // textBoxLov
         // 
         this.textBoxLov.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Weltador.Application.Prjmsp.Properties.Settings.Default, "LOV_ProjectId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
         resources.ApplyResources(this.textBoxLov, "textBoxLov");
         this.textBoxLov.Name = "textBoxLov";
         this.textBoxLov.Text = global::Weltador.Application.Prjmsp.Properties.Settings.Default.LOV_ProjectId;
         this.textBoxLov.TextChanged += new System.EventHandler(this.textBoxLov_TextChanged);
         // 
         // toolTipControl
         // 
         this.toolTipControl.ShowAlways = true;
         // 
         // ucLovTextBox
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.textBoxLov);
         this.Controls.Add(this.buttonLov);
         this.Name = "ucLovTextBox";
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private System.Windows.Forms.Button buttonLov;
      private System.Windows.Forms.TextBox textBoxLov;
      private System.Windows.Forms.ToolTip toolTipControl;
   }
}

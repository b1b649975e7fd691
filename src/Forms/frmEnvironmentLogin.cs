/*
 * Collects the environment address, user name and password in a modal dialog and, on OK, copies
 * them into ODataConnectionInfo before closing with DialogResult.OK. The address box is bound to
 * the EnvironmentUrl setting with OnPropertyChanged updates, so each edit reaches the setting at
 * once and the Save on OK writes it to disk. Cancel closes the dialog through the button's own
 * DialogResult, without calling Save.
 */
using System;
using System.Windows.Forms;
using Weltador.Application.Prjmsp.Globals;
using Weltador.Application.Prjmsp.Services.Authentication;

namespace Weltador.Application.Prjmsp.Forms
{
   /// <summary>
   /// Sign-in dialog: the environment address (kept in the EnvironmentUrl setting), user name and
   /// password, handed to ODataConnectionInfo on OK.
   /// </summary>
   public class frmEnvironmentLogin : frmBase
   {
      #region variables
      private System.Windows.Forms.Label labelConnectedTo;
      private System.Windows.Forms.TextBox textBoxEnvironmentUrl;
      private System.Windows.Forms.Label labelUserName;
      private System.Windows.Forms.TextBox textBoxUserName;
      private System.Windows.Forms.Label labelPassword;
      private System.Windows.Forms.TextBox textBoxPassword;
      private System.Windows.Forms.Button buttonOk;
      private System.Windows.Forms.Button buttonCancel;
      #endregion

      #region constructor
      public frmEnvironmentLogin()
      {
         InitializeComponent();
      }
      #endregion

      #region Eventhandlers
      private void frmEnvironmentLogin_Load(object sender, EventArgs e)
      {
         try
         {
            labelConnectedTo.Text = Properties.Resources.FrmenvloginLabelConnectedTo;
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      private void buttonOk_Click(object sender, EventArgs e)
      {
         try
         {
            // Only the value handed to ODataConnectionInfo is trimmed; the bound setting that Save
            // writes keeps the text as typed.
            ODataConnectionInfo.ConnectionString = textBoxEnvironmentUrl.Text.Trim();
            ODataConnectionInfo.UserName = textBoxUserName.Text;
            ODataConnectionInfo.Password = textBoxPassword.Text;
            Properties.Settings.Default.Save();
            // Closes the modal dialog; if an earlier line throws, this step is skipped and the
            // dialog stays open after the error is shown.
            DialogResult = DialogResult.OK;
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }
      #endregion

      #region designer
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEnvironmentLogin));
         this.labelConnectedTo = new System.Windows.Forms.Label();
         this.textBoxEnvironmentUrl = new System.Windows.Forms.TextBox();
         this.labelUserName = new System.Windows.Forms.Label();
         this.textBoxUserName = new System.Windows.Forms.TextBox();
         this.labelPassword = new System.Windows.Forms.Label();
         this.textBoxPassword = new System.Windows.Forms.TextBox();
         this.buttonOk = new System.Windows.Forms.Button();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.SuspendLayout();
         resources.ApplyResources(this.labelConnectedTo, "labelConnectedTo");
         this.labelConnectedTo.Name = "labelConnectedTo";
         resources.ApplyResources(this.textBoxEnvironmentUrl, "textBoxEnvironmentUrl");
         this.textBoxEnvironmentUrl.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Weltador.Application.Prjmsp.Properties.Settings.Default, "EnvironmentUrl", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
         this.textBoxEnvironmentUrl.Name = "textBoxEnvironmentUrl";
         this.textBoxEnvironmentUrl.Text = global::Weltador.Application.Prjmsp.Properties.Settings.Default.EnvironmentUrl;
         resources.ApplyResources(this.labelUserName, "labelUserName");
         this.labelUserName.Name = "labelUserName";
         resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
         this.textBoxUserName.Name = "textBoxUserName";
         resources.ApplyResources(this.labelPassword, "labelPassword");
         this.labelPassword.Name = "labelPassword";
         resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
         this.textBoxPassword.Name = "textBoxPassword";
         this.textBoxPassword.UseSystemPasswordChar = true;
         resources.ApplyResources(this.buttonOk, "buttonOk");
         this.buttonOk.Name = "buttonOk";
         this.buttonOk.UseVisualStyleBackColor = true;
         this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
         resources.ApplyResources(this.buttonCancel, "buttonCancel");
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.UseVisualStyleBackColor = true;
         this.AcceptButton = this.buttonOk;
         this.CancelButton = this.buttonCancel;
         resources.ApplyResources(this, "$this");
         this.Controls.Add(this.labelConnectedTo);
         this.Controls.Add(this.textBoxEnvironmentUrl);
         this.Controls.Add(this.labelUserName);
         this.Controls.Add(this.textBoxUserName);
         this.Controls.Add(this.labelPassword);
         this.Controls.Add(this.textBoxPassword);
         this.Controls.Add(this.buttonOk);
         this.Controls.Add(this.buttonCancel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "frmEnvironmentLogin";
         this.Load += new System.EventHandler(this.frmEnvironmentLogin_Load);
         this.ResumeLayout(false);
         this.PerformLayout();
      }
      #endregion
   }
}

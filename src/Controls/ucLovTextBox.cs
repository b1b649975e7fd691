/*
 * A user control pairing a text box with a button that opens the frmLOV dialog. Choosing OK there
 * copies the dialog's ProjectId into the text box. Every text change, typed or picked, is raised
 * again as LovTextChanged. The designer binds the text to the LOV_ProjectId setting with
 * OnPropertyChanged, so each edit updates that setting at once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Weltador.Application.Prjmsp.Forms;
using Weltador.Application.Prjmsp.Globals;

namespace Weltador.Application.Prjmsp.Controls
{
   public partial class ucLovTextBox : UserControl
   {
      /// <summary>
      /// Holds the dialog from the latest button click. It is disposed once the dialog returns, so
      /// it cannot be shown again.
      /// </summary>
      private frmLOV lov;

      #region Events Fired
      [Description("Fires when the Lov TextBox Text Changed.")]
      public event EventHandler LovTextChanged;
      #endregion

      #region Constructors
      public ucLovTextBox()
      {
         InitializeComponent();
      }
      #endregion

      #region Properties
      [Category("Behavior")]
      public int MaxLength
      {
         get
         {
            return textBoxLov.MaxLength;
         }
         set
         {
            textBoxLov.MaxLength = value;
         }
      }

      [Category("Behavior")]
      public CharacterCasing CharacterCasing
      {
         get
         {
            return textBoxLov.CharacterCasing;
         }
         set
         {
            textBoxLov.CharacterCasing = value;
         }
      }

      /// <summary>
      /// Reads and writes the inner text box. Setting it fires TextChanged and therefore
      /// LovTextChanged, and also updates the bound setting.
      /// </summary>
      public override string Text 
      { 
         get { return textBoxLov.Text; } 
         set { textBoxLov.Text = value; } 
      }

      /// <summary>
      /// Acts only on the exact name "TEXTBOX". Any other name, including a different casing, is
      /// ignored.
      /// </summary>
      public void SetToolTip(string controlName, string tip)
      {
         if (controlName == "TEXTBOX")
         {
            toolTipControl.SetToolTip(this.textBoxLov, tip);
         }
      }
      #endregion

      #region Event Raising
      protected virtual void OnLovTextChanged(EventArgs e)
      {
         if (LovTextChanged != null)
            LovTextChanged(this, e);
      }
      #endregion

      #region Event Handling
      private void buttonLov_Click(object sender, EventArgs e)
      {
         try
         {
            lov = new frmLOV();
            // The dialog is modal and owned by this control. The text is replaced only on OK, so
            // Cancel leaves it unchanged.
            var res = lov.ShowDialog(this);
            if (res == DialogResult.OK)
            {
               textBoxLov.Text = lov.ProjectId;
            }                        
            lov.Dispose();
            textBoxLov.Focus();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      private void textBoxLov_TextChanged(object sender, EventArgs e)
      {
         OnLovTextChanged(e);
      }
      #endregion
   }
}

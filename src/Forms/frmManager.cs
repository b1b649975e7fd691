/*
 * A fixed-size dialog in which the user enters a Weltador project id and picks which data
 * categories to transfer. It then runs import or export validation, depending on the wizard type
 * given to the constructor. Load sets the localized texts, creates a Utility over the MS Project
 * application and fills in the project id from the active project. The text-change and checkbox
 * handlers keep the Start button and the dependent options enabled consistently. Start validates:
 * an OK result sets the form's DialogResult and closes it, and Abort closes it without that
 * result. Afterwards the caller reads the chosen options through MyWindowProgressInformation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Weltador.Application.Prjmsp.Data;
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Globals;
using static Weltador.Application.Prjmsp.Globals.Enums;
using Weltador.Application.Prjmsp.Properties;

namespace Weltador.Application.Prjmsp.Forms
{
   public class frmManager : frmBase
   {
      #region variables

      /// <summary>
      /// Created in Load rather than the constructor. The Start button's import validation and the
      /// help button both use it, so they depend on Load having reached that point.
      /// </summary>
      private Utility utility;
      /// <summary>
      /// Set once in the constructor. Load, Start, help, tooltips and the actual-hours rule all
      /// branch on it.
      /// </summary>
      private WizardType wizardType;
      private Microsoft.Office.Interop.MSProject.Application myApplication;

      private System.Windows.Forms.CheckBox checkBoxResources;
      private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
      private System.Windows.Forms.Button buttonCancel;
      private System.Windows.Forms.Button buttonStart;
      private System.Windows.Forms.CheckBox checkBoxResourceAllocations;
      private Weltador.Application.Prjmsp.Controls.ucLovTextBox ucLovTextBoxWELTADORProjectID;
      private System.Windows.Forms.Label labelWELTADORProjectID;
      private System.Windows.Forms.CheckBox checkBoxDependencies;
      private System.Windows.Forms.CheckBox checkBoxResourceActualHours;
      private Weltador.Application.Prjmsp.Controls.ucHeader ucHeaderProject;
      private System.Windows.Forms.CheckBox checkBoxConstraints;
      private Weltador.Application.Prjmsp.Controls.ucHeader ucHeaderOptions;
      private System.Windows.Forms.CheckBox checkBoxSubProjectStructure;
      private System.ComponentModel.IContainer components = null;

      #endregion

      #region constructor
      //------------------------------------------------------------------------
      // Metod for frmManager
      //------------------------------------------------------------------------
      public frmManager(Microsoft.Office.Interop.MSProject.Application application, WizardType typeOfWizard)
      {
         // Runs first so the controls exist before anything else. Load, which reads wizardType and
         // myApplication, fires only later when the form is shown.
         this.InitializeComponent();
         this.wizardType = typeOfWizard;
         this.myApplication = application;
      }
      #endregion


      #region Eventhandlers

      //------------------------------------------------------------------------
      // Eventhandler to initialize controls
      //------------------------------------------------------------------------
      private void frmManager_Load(object sender, EventArgs e)
      {
         try
         {
            // Shows the wait cursor for the whole setup. The finally block restores it even if an
            // exception occurs.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // A wizard type that is neither Import nor Export keeps the designer's title and shows
            // every option.
            if (wizardType == Globals.Enums.WizardType.Import)
            {
               //This is an Import of ifsdata
               this.Text = Properties.Resources.ThisImportText;
            }
            else if (wizardType == Globals.Enums.WizardType.Export)
            {
               //This is an Export of ifsdata
               this.Text = Properties.Resources.ThisExportText;

               // Hide not used option
               checkBoxResourceActualHours.Visible = false;
            }

            // Localize strings
            buttonCancel.Text = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerButtonCancel;
            buttonStart.Text = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerButtonStart;
            checkBoxConstraints.Text = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerCheckboxConstraints;
            checkBoxDependencies.Text = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerCheckboxDependencies;
            checkBoxResourceActualHours.Text = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerCheckboxResourceActualHours;
            checkBoxResourceAllocations.Text = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerCheckboxResourceAllocations;
            checkBoxResources.Text = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerCheckboxResources;
            checkBoxSubProjectStructure.Text = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerCheckboxSubProjectStructure;
            labelWELTADORProjectID.Text = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerLabelWeltadorProjectId;
            ucHeaderOptions.HeaderText = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerUcHeaderOptions;
            ucHeaderProject.HeaderText = Weltador.Application.Prjmsp.Properties.Resources.FrmmanagerUcHeaderProject;

            // Create instance of Utility
            utility = new Weltador.Application.Prjmsp.Data.Utility(myApplication);

            // Get weltador_project_id from active MS Project
            string ifsprojectid = utility.Msp.GetMSProjectId();
            // Only a non-blank id from the active project replaces the text box content; otherwise
            // the box keeps its current text.
            if (!String.IsNullOrWhiteSpace(ifsprojectid))
            {
               ucLovTextBoxWELTADORProjectID.Text = ifsprojectid;
            }

            // Set Start button to enabled / disabled
            EnableStartButtion();

            // Add tooltip
            SetToolTip();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
         finally
         {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
         }
      }


      //------------------------------------------------------------------------
      // Eventhandler to handle start button state (enabled / disabled)
      //------------------------------------------------------------------------
      private void ucLovTextBoxWELTADORProjectID_LOVTextChanged(object sender, EventArgs e)
      {
         try
         {
            // Keeps Start in step with the id text, because a blank id must disable it.
            EnableStartButtion();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      //------------------------------------------------------------------------
      // Eventhandler to cancel 
      //------------------------------------------------------------------------
      private void buttonCancel_Click(object sender, EventArgs e)
      {
         try
         {
            // Close down
            Close();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      //------------------------------------------------------------------------
      // Eventhandler to start import or export
      //------------------------------------------------------------------------
      private void buttonStart_Click(object sender, EventArgs e)
      {
         try
         {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // None remains when the wizard type is neither Import nor Export, so the form then
            // neither sets a result nor closes.
            DialogResult dialogResult = DialogResult.None;

            // Validate current controls to handle "enter" button active
            ValidateChildren(ValidationConstraints.ImmediateChildren);

            if (wizardType == Weltador.Application.Prjmsp.Globals.Enums.WizardType.Import)
            {
               // run validation
               dialogResult = ValidateImport.Validate ( ucLovTextBoxWELTADORProjectID.Text, utility );
            }
            else if (wizardType == Weltador.Application.Prjmsp.Globals.Enums.WizardType.Export)
            {
               // run validation
               dialogResult = ValidateExport.Validate ( myApplication ,ucLovTextBoxWELTADORProjectID.Text, checkBoxSubProjectStructure.Checked, checkBoxResources.Checked, checkBoxResourceAllocations.Checked);
            }

            // On a form shown with ShowDialog, setting DialogResult also ends the dialog with that
            // result.
            if (dialogResult == DialogResult.OK)
            {
               this.DialogResult = dialogResult;
            }

            // Abort closes the form without setting DialogResult, and closing a modal form this
            // way reports Cancel to the ShowDialog caller. Any other validation result leaves the
            // dialog open so the user can change the input.
            if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Abort)
            {
               // save sucessful settings
               try
               {
                  // Settings are saved only after OK or Abort. A failure to save is swallowed so
                  // that it does not keep the dialog from closing.
                  Weltador.Application.Prjmsp.Properties.Settings.Default.Save();
               }
               catch (Exception)
               {
               }

               // "Close" the Window
               Close();
            }

         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      //------------------------------------------------------------------------
      // Eventhandler to handle helpbutton
      //------------------------------------------------------------------------
      private void frmManager_HelpButtonClicked(object sender, CancelEventArgs e)
      {
         try
         {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Find address to help page
            string url = utility.Weltador.GetHelpURLFromWELTADOR();
            if (wizardType == Globals.Enums.WizardType.Import)
            {
               url += Weltador.Application.Prjmsp.Properties.Settings.Default.HelpWizardImportLocation;
            }
            else if (wizardType == Globals.Enums.WizardType.Export)
            {
               url += Weltador.Application.Prjmsp.Properties.Settings.Default.HelpWizardExportLocation;
            }

            // Start browser with website
            System.Diagnostics.Process.Start(url);
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
         finally
         {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
         }
      }

      //------------------------------------------------------------------------
      // Eventhandler to handle Checkbox resource assignsments changedevent
      //------------------------------------------------------------------------
      private void checkBoxResourceAssignments_CheckedChanged(object sender, EventArgs e)
      {
         try
         {
            // Actual hours become available or unavailable whenever the allocations box changes.
            EnableCheckBoxResourceActualHours();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }


      //------------------------------------------------------------------------
      // Eventhandler to handle Checkbox resource project changedevent
      //------------------------------------------------------------------------
      private void checkBoxSubProjectStructure_CheckedChanged(object sender, EventArgs e)
      {
         try
         {
            // Unchecking the sub-project structure disables the four dependent options but leaves
            // their Checked values unchanged. MyWindowProgressInformation can therefore still
            // report them as checked while they are disabled.
            if (checkBoxSubProjectStructure.Checked)
            {
               checkBoxResourceAllocations.Enabled = true;
               checkBoxConstraints.Enabled = true;
               checkBoxDependencies.Enabled = true;
               // This rechecks actual hours instead of enabling it outright, because that option
               // also needs allocations checked and an Import wizard.
               EnableCheckBoxResourceActualHours();
            }
            else
            {
               checkBoxResourceAllocations.Enabled = false;
               checkBoxConstraints.Enabled = false;
               checkBoxDependencies.Enabled = false;
               checkBoxResourceActualHours.Enabled = false;
            }

            // Start depends on this box as well, so its state is recomputed after the change.
            EnableStartButtion();

         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      //------------------------------------------------------------------------
      // Eventhandler to handle Checkbox resources changedevent
      //------------------------------------------------------------------------
      private void checkBoxResources_CheckedChanged(object sender, EventArgs e)
      {
         try
         {
            EnableStartButtion();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }
      #endregion

      #region Page handling methods


      //------------------------------------------------------------------------
      // Method to handle Start button state
      //------------------------------------------------------------------------
      private void EnableStartButtion()
      {
         // Set Start button to enabled / disabled
         if (!String.IsNullOrWhiteSpace(ucLovTextBoxWELTADORProjectID.Text) && (checkBoxResources.Checked || checkBoxSubProjectStructure.Checked))
         {
            buttonStart.Enabled = true;
         }
         else
         {
            buttonStart.Enabled = false;
         }
      }

      //------------------------------------------------------------------------
      // Method to handle Checkbox resource actual hours state
      //------------------------------------------------------------------------
      private void EnableCheckBoxResourceActualHours()
      {
         // Set checkBoxResourceActualHours to enabled / disabled
         if (checkBoxResourceAllocations.Checked && wizardType == Globals.Enums.WizardType.Import)
         {
            checkBoxResourceActualHours.Enabled = true;
         }
         else
         {
            checkBoxResourceActualHours.Enabled = false;
         }
      }


      //------------------------------------------------------------------------
      // Method to set method specific tooltips
      //------------------------------------------------------------------------
      private void SetToolTip()
      {
         // Any failure is passed on to the caller, which is Load, and Load's catch block shows it.
         try
         {
            if (wizardType == Globals.Enums.WizardType.Import)
            {
               // The project id box and the Resources box get different tooltip texts for import
               // and export. A wizard type that is neither gets no tooltips.
               ucLovTextBoxWELTADORProjectID.SetToolTip("TEXTBOX", Weltador.Application.Prjmsp.Properties.Resources.TooltipFrmmanagerUclovtextboxifsprojectidImport);
               this.toolTipManager.SetToolTip(this.checkBoxResources, Weltador.Application.Prjmsp.Properties.Resources.TooltipFrmmanagerCheckboxresourcesImport);
            }
            else if (wizardType == Globals.Enums.WizardType.Export)
            {
               ucLovTextBoxWELTADORProjectID.SetToolTip("TEXTBOX", Weltador.Application.Prjmsp.Properties.Resources.TooltipFrmmanagerUclovtextboxifsprojectidExport);
               toolTipManager.SetToolTip(checkBoxResources, Weltador.Application.Prjmsp.Properties.Resources.TooltipFrmmanagerCheckboxresourcesExport);
            }
         }
         catch (Exception)
         {
            throw;
         }
      }
      #endregion

      #region properties


      //------------------------------------------------------------------------
      // Property to get the current windows status in form of MyWindosProgressInformation
      //------------------------------------------------------------------------
      public Weltador.Application.Prjmsp.Entities.WindowProgressInformation MyWindowProgressInformation
      {
         get
         {
            try
            {
               // Builds a new snapshot on every read. Later changes on the form do not update an
               // object that was already returned, and disabled boxes still report their Checked
               // value.
               WindowProgressInformation windowProgressInformation = new WindowProgressInformation();
               windowProgressInformation.IsConstraintsChecked               = checkBoxConstraints.Checked;
               windowProgressInformation.IsDependenciesChecked              = checkBoxDependencies.Checked;
               windowProgressInformation.IsSubprojectStructureChecked       = checkBoxSubProjectStructure.Checked;
               windowProgressInformation.IsResourceAllocationsChecked       = checkBoxResourceAllocations.Checked;
               windowProgressInformation.IsResourceActualHoursChecked       = checkBoxResourceActualHours.Checked;
               windowProgressInformation.IsResourcesChecked                 = checkBoxResources.Checked;
               windowProgressInformation.ProjectId                          = ucLovTextBoxWELTADORProjectID.Text;
               windowProgressInformation.WizardType                         = wizardType;
               return windowProgressInformation;
            }
            catch (Exception)
            {
               throw;
            }
         }
      }

      #endregion

      #region designer

      /// <summary>
      /// Disposes the designer component container when one exists, then lets the base form dispose
      /// the controls.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Builds the controls. Sub-project structure, allocations, constraints and dependencies
      /// start checked, while resources and actual hours start unchecked. Because sub-project
      /// structure starts checked, its dependent options start enabled without its CheckedChanged
      /// handler having run. The project id box is upper-case with at most 10 characters.
      /// Constraints and dependencies have no change handlers, since no other control depends on
      /// them.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManager));
         this.checkBoxResources = new System.Windows.Forms.CheckBox();
         this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
         this.buttonStart = new System.Windows.Forms.Button();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.checkBoxResourceAllocations = new System.Windows.Forms.CheckBox();
         this.ucLovTextBoxWELTADORProjectID = new Weltador.Application.Prjmsp.Controls.ucLovTextBox();
         this.labelWELTADORProjectID = new System.Windows.Forms.Label();
         this.checkBoxDependencies = new System.Windows.Forms.CheckBox();
         this.checkBoxResourceActualHours = new System.Windows.Forms.CheckBox();
         this.ucHeaderProject = new Weltador.Application.Prjmsp.Controls.ucHeader();
         this.checkBoxConstraints = new System.Windows.Forms.CheckBox();
         this.ucHeaderOptions = new Weltador.Application.Prjmsp.Controls.ucHeader();
         this.checkBoxSubProjectStructure = new System.Windows.Forms.CheckBox();
         this.flowLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // checkBoxResources
         // 
         resources.ApplyResources(this.checkBoxResources, "checkBoxResources");
         this.checkBoxResources.Name = "checkBoxResources";
         this.checkBoxResources.UseVisualStyleBackColor = true;
         this.checkBoxResources.CheckedChanged += new System.EventHandler(this.checkBoxResources_CheckedChanged);
         // 
         // flowLayoutPanel1
         // 
         resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
         this.flowLayoutPanel1.Controls.Add(this.buttonStart);
         this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
         this.flowLayoutPanel1.Name = "flowLayoutPanel1";
         // 
         // buttonStart
         // 
         resources.ApplyResources(this.buttonStart, "buttonStart");
         this.buttonStart.Name = "buttonStart";
         this.buttonStart.UseVisualStyleBackColor = true;
         this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
         // 
         // buttonCancel
         // 
         resources.ApplyResources(this.buttonCancel, "buttonCancel");
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.UseVisualStyleBackColor = true;
         this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
         // 
         // checkBoxResourceAllocations
         // 
         resources.ApplyResources(this.checkBoxResourceAllocations, "checkBoxResourceAllocations");
         this.checkBoxResourceAllocations.Checked = true;
         this.checkBoxResourceAllocations.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxResourceAllocations.Name = "checkBoxResourceAllocations";
         this.checkBoxResourceAllocations.UseVisualStyleBackColor = true;
         this.checkBoxResourceAllocations.CheckedChanged += new System.EventHandler(this.checkBoxResourceAssignments_CheckedChanged);
         // 
         // ucLovTextBoxWELTADORProjectID
         // 
         this.ucLovTextBoxWELTADORProjectID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
         resources.ApplyResources(this.ucLovTextBoxWELTADORProjectID, "ucLovTextBoxWELTADORProjectID");
         this.ucLovTextBoxWELTADORProjectID.MaxLength = 10;
         this.ucLovTextBoxWELTADORProjectID.Name = "ucLovTextBoxWELTADORProjectID";
         this.ucLovTextBoxWELTADORProjectID.Tag = "";
         this.ucLovTextBoxWELTADORProjectID.LovTextChanged += new System.EventHandler(this.ucLovTextBoxWELTADORProjectID_LOVTextChanged);
         // 
         // labelWELTADORProjectID
         // 
         resources.ApplyResources(this.labelWELTADORProjectID, "labelWELTADORProjectID");
         this.labelWELTADORProjectID.Name = "labelWELTADORProjectID";
         // 
         // checkBoxDependencies
         // 
         resources.ApplyResources(this.checkBoxDependencies, "checkBoxDependencies");
         this.checkBoxDependencies.Checked = true;
         this.checkBoxDependencies.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxDependencies.Name = "checkBoxDependencies";
         this.checkBoxDependencies.UseVisualStyleBackColor = true;
         // 
         // checkBoxResourceActualHours
         // 
         resources.ApplyResources(this.checkBoxResourceActualHours, "checkBoxResourceActualHours");
         this.checkBoxResourceActualHours.Name = "checkBoxResourceActualHours";
         this.checkBoxResourceActualHours.UseVisualStyleBackColor = true;
         // 
         // ucHeaderProject
         // 
         resources.ApplyResources(this.ucHeaderProject, "ucHeaderProject");
         this.ucHeaderProject.BackColor = System.Drawing.Color.FromArgb(240, 242, 245);
         this.ucHeaderProject.Name = "ucHeaderProject";
         // 
         // checkBoxConstraints
         // 
         resources.ApplyResources(this.checkBoxConstraints, "checkBoxConstraints");
         this.checkBoxConstraints.Checked = true;
         this.checkBoxConstraints.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxConstraints.Name = "checkBoxConstraints";
         this.checkBoxConstraints.UseVisualStyleBackColor = true;
         // 
         // ucHeaderOptions
         // 
         resources.ApplyResources(this.ucHeaderOptions, "ucHeaderOptions");
         this.ucHeaderOptions.BackColor = System.Drawing.Color.FromArgb(240, 242, 245);
         this.ucHeaderOptions.Name = "ucHeaderOptions";
         // 
         // checkBoxSubProjectStructure
         // 
         resources.ApplyResources(this.checkBoxSubProjectStructure, "checkBoxSubProjectStructure");
         this.checkBoxSubProjectStructure.Checked = true;
         this.checkBoxSubProjectStructure.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxSubProjectStructure.Name = "checkBoxSubProjectStructure";
         this.checkBoxSubProjectStructure.UseVisualStyleBackColor = true;
         this.checkBoxSubProjectStructure.CheckedChanged += new System.EventHandler(this.checkBoxSubProjectStructure_CheckedChanged);
         // 
         // frmManager
         // 
         resources.ApplyResources(this, "$this");
         this.Controls.Add(this.ucLovTextBoxWELTADORProjectID);
         this.Controls.Add(this.labelWELTADORProjectID);
         this.Controls.Add(this.checkBoxDependencies);
         this.Controls.Add(this.checkBoxResources);
         this.Controls.Add(this.checkBoxConstraints);
         this.Controls.Add(this.checkBoxResourceActualHours);
         this.Controls.Add(this.flowLayoutPanel1);
         this.Controls.Add(this.checkBoxResourceAllocations);
         this.Controls.Add(this.checkBoxSubProjectStructure);
         this.Controls.Add(this.ucHeaderProject);
         this.Controls.Add(this.ucHeaderOptions);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.HelpButton = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "frmManager";
         this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmManager_HelpButtonClicked);
         this.Load += new System.EventHandler(this.frmManager_Load);
         this.Controls.SetChildIndex(this.ucHeaderOptions, 0);
         this.Controls.SetChildIndex(this.ucHeaderProject, 0);
         this.Controls.SetChildIndex(this.checkBoxSubProjectStructure, 0);
         this.Controls.SetChildIndex(this.checkBoxResourceAllocations, 0);
         this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
         this.Controls.SetChildIndex(this.checkBoxResourceActualHours, 0);
         this.Controls.SetChildIndex(this.checkBoxConstraints, 0);
         this.Controls.SetChildIndex(this.checkBoxResources, 0);
         this.Controls.SetChildIndex(this.checkBoxDependencies, 0);
         this.Controls.SetChildIndex(this.labelWELTADORProjectID, 0);
         this.Controls.SetChildIndex(this.ucLovTextBoxWELTADORProjectID, 0);
         this.flowLayoutPanel1.ResumeLayout(false);
         this.flowLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion


   }
}

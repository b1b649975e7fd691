using Weltador.Application.Prjmsp.Data;
using Weltador.Application.Prjmsp.Forms;
using Weltador.Application.Prjmsp.Globals;
using Microsoft.Office.Interop.MSProject;
using System;
using System.Globalization;
using System.Threading;

using FormManager = Weltador.Application.Prjmsp.Forms.frmManager;

namespace Weltador.Application.Prjmsp
{
   /// <summary>
   /// Entry point behind the add-in's import and export commands; holds the running Project
   /// application and picks the resource culture once per instance.
   /// </summary>
   public class Manager
   {
      private Microsoft.Office.Interop.MSProject.Application myApplication;

      public Manager(Microsoft.Office.Interop.MSProject.Application myApplication)
      {
         try
         {
            this.myApplication = myApplication;
            // A checked CheckLocalization setting forces en-NZ resources; otherwise resources
            // follow the Project locale ID.
            if (Properties.Settings.Default.CheckLocalization == System.Windows.Forms.CheckState.Checked)
            {
               Properties.Resources.Culture = new CultureInfo("en-NZ", false);
            }
            else
            {
               Properties.Resources.Culture = new CultureInfo(myApplication.LocaleID(), false);
            }
         }
         catch (Exception)
         {

            throw;
         }
      }

      public void ImportFromWeltador()
      {
         try
         {
            bool isValid = ValidateImport.ValidateBeforeImport(myApplication);

            if (isValid) { LoadWizard(Enums.WizardType.Import); }
         }
         catch (Exception)
         {

            throw;
         }
      }

      public void ExportToWeltador()
      {
         try
         {
            bool isValid = ValidateExport.ValidateBeforeExport(myApplication);

            if (isValid) { LoadWizard(Enums.WizardType.Export); }
         }
         catch (Exception)
         {

            throw;
         }
      }

      /// <summary>
      /// Shows the wizard modally and then, on OK, the progress form. For imports, AutoLevel and
      /// calculation are switched off after the wizard closes and restored in finally, even when an
      /// exception is thrown, or when a modeless progress form closes.
      /// </summary>
      private void LoadWizard(Enums.WizardType wizardType)
      {
         Utility utility = new Utility(myApplication);

         // Captured before the try so the finally block can restore the user's own AutoLevel
         // value.
         bool initialAutoLevel = myApplication.AutoLevel;
         bool restoreOnClose = false;

         try
         {
            // Forms created below read their text on this thread, so the UI culture must be set
            // before they are constructed.
            Thread.CurrentThread.CurrentUICulture = Properties.Resources.Culture;

            Forms.frmManager formManager = new FormManager(myApplication, wizardType);
            var dialogResult = formManager.ShowDialog();

            // Disable AutoLevel for import
            if (wizardType == Globals.Enums.WizardType.Import)
            {
               myApplication.AutoLevel = false;
               // Runs after ShowDialog returns, so only the progress phase runs with calculation
               // off, not the wizard itself.
               utility.Msp.CalculationSettings(false);
            }

            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
               frmProgress formProgress = new frmProgress(myApplication, formManager.MyWindowProgressInformation, utility);

               // LockWindows decides between a blocking progress dialog and a modeless topmost
               // one. In the modeless case an import's settings are restored when the progress
               // form closes, not by the finally block.
               if (Properties.Settings.Default.LockWindows == System.Windows.Forms.CheckState.Checked)
               {
                  formProgress.ShowDialog();
                  formProgress.Dispose();
               }
               else
               {
                  formProgress.TopMost = true;
                  if (wizardType == Globals.Enums.WizardType.Import)
                  {
                     formProgress.FormClosed += (sender, e) =>
                     {
                        myApplication.AutoLevel = initialAutoLevel;
                        utility.Msp.CalculationSettings(true);
                     };
                  }
                  formProgress.Show();
                  restoreOnClose = true;
               }
            }

            // The wizard form is kept only while a modeless progress form may still use its
            // MyWindowProgressInformation.
            if (Properties.Settings.Default.LockWindows == System.Windows.Forms.CheckState.Checked || dialogResult != System.Windows.Forms.DialogResult.OK)
            {
               formManager.Dispose();
            }
         }
         catch (Exception)
         {

            throw;
         }
         finally
         {

            if (wizardType == Globals.Enums.WizardType.Import && !restoreOnClose)
            {
               myApplication.AutoLevel = initialAutoLevel;
               utility.Msp.CalculationSettings(true);
            }
         }
      }
   }
}

using System;
using System.Windows.Forms;
using Weltador.Application.Prjmsp.Forms;
using Weltador.Application.Prjmsp.Globals;
using Weltador.Application.Prjmsp.Services.Authentication;

namespace Weltador.Application.Prjmsp
{
   /// <summary>
   /// The add-in's start: the host's ribbon tab shows the labels and calls one method per button.
   /// </summary>
   public class Ribbon
   {
      private Manager manager;

      /// <summary>
      /// The Manager is created with the ribbon, so the resource culture is picked before any dialog reads it.
      /// </summary>
      public Ribbon(Microsoft.Office.Interop.MSProject.Application application)
      {
         manager = new Manager(application);
      }

      /// <summary>
      /// The label of a ribbon control by its resource name, e.g. "ButtonConnectLabel".
      /// </summary>
      public string GetLabel(string name)
      {
         return Properties.Resources.ResourceManager.GetString(name, Properties.Resources.Culture);
      }

      #region Buttons
      public void Connect()
      {
         try
         {
            if (ODataConnectionInfo.Authenticate() == ODataConnectionInfo.INVALID_USER)
            {
               MessageBox.Show(Properties.Resources.LoginInvalidUser, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      public void Disconnect()
      {
         try
         {
            ODataConnectionInfo.LogoutUser();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      public void Import()
      {
         try
         {
            manager.ImportFromWeltador();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      public void Export()
      {
         try
         {
            manager.ExportToWeltador();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      public void Settings()
      {
         try
         {
            // Admin mode, which offers the localization check, while Ctrl is held.
            new frmSettings((Control.ModifierKeys & Keys.Control) == Keys.Control).ShowDialog();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      public void About()
      {
         try
         {
            new dlgAboutBox().ShowDialog();
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }
      #endregion
   }
}

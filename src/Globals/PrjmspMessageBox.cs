using System.Windows.Forms;

namespace Weltador.Application.Prjmsp.Globals
{
   /// <summary>
   /// Message boxes of the add-in.
   /// </summary>
   public static class PrjmspMessageBox
   {
      public static void ShowWarning(string caption, string text)
      {
         MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
   }
}

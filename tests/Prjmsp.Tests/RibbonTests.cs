using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Weltador.Application.Prjmsp;
using Weltador.Application.Prjmsp.Forms;
using Weltador.Application.Prjmsp.Properties;
using Xunit;

namespace Prjmsp.Tests
{
   /// <summary>
   /// Settings and About through the Ribbon as the host creates it, before any Import or Export.
   /// </summary>
   public class RibbonTests
   {
      /// <summary>
      /// Runs act on the first visible form of type T, inside the dialog's own loop, once no message box is open.
      /// </summary>
      private static Timer OnShown<T>(Action<T> act) where T : Form
      {
         var timer = new Timer { Interval = 200 };
         timer.Tick += (sender, e) =>
         {
            Form[] forms = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray();
            T form = forms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form != null && !forms.Any(f => f.GetType().Name == "MessageBoxForm"))
            {
               timer.Stop();
               act(form);
            }
         };
         timer.Start();
         return timer;
      }

      [Fact]
      public void SettingsOpensAfterConnectAndSavesLogErrors()
      {
         Resources.Culture = null;
         using (var server = new TestServer())
         using (var answer = new MessageBoxAnswer(DialogResult.OK))
         {
            server.SignIn();
            var ribbon = new Ribbon(new Microsoft.Office.Interop.MSProject.Application());
            try
            {
               using (OnShown<frmSettings>(form =>
               {
                  ((CheckBox)form.Controls.Find("checkBoxLogErrors", true).Single()).CheckState = CheckState.Checked;
                  ((Button)form.Controls.Find("buttonOK", true).Single()).PerformClick();
               }))
               {
                  ribbon.Settings();
               }
               Assert.Empty(answer.Texts);
               Assert.Equal(CheckState.Checked, Settings.Default.LogErrors);
            }
            finally
            {
               Settings.Default.LogErrors = CheckState.Unchecked;
               Settings.Default.Save();
            }
         }
      }

      [Fact]
      public void AboutShowsTheProductVersion()
      {
         string text = null;
         using (OnShown<dlgAboutBox>(form =>
         {
            text = form.Controls.Find("labelProductVersion", true).Single().Text;
            form.Close();
         }))
         {
            new Ribbon(new Microsoft.Office.Interop.MSProject.Application()).About();
         }
         Assert.EndsWith(" " + FileVersionInfo.GetVersionInfo(typeof(Ribbon).Assembly.Location).FileVersion, text);
      }
   }
}

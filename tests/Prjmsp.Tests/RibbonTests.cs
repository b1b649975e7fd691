/*
 * Drives the Ribbon commands as a user would, with one pattern throughout. A test calls a Ribbon
 * method that blocks in a modal dialog, and a timer from OnShown finds that dialog inside the
 * modal loop and fills in or clicks its controls. The Settings and Import tests sign in to a
 * TestServer first. A MessageBoxAnswer answers every message box and records its text, so a test
 * can assert how many appeared. Static Settings.Default values changed by a test are put back in
 * finally blocks.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using Weltador.Application.Prjmsp;
using Weltador.Application.Prjmsp.Controls;
using Weltador.Application.Prjmsp.Forms;
using Weltador.Application.Prjmsp.Properties;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Prjmsp.Tests
{
   /// <summary>
   /// Settings, About and an Import through the Ribbon as the host creates it.
   /// </summary>
   public class RibbonTests
   {
      /// <summary>
      /// Runs act on the first visible form of type T, inside the dialog's own loop, once no message box is open.
      /// </summary>
      internal static Timer OnShown<T>(Action<T> act) where T : Form
      {
         // The WinForms timer ticks on the UI thread's message loop, so its handler runs while
         // ShowDialog blocks the test and can use the dialog's controls directly.
         var timer = new Timer { Interval = 200 };
         timer.Tick += (sender, e) =>
         {
            // The snapshot lets both queries below see the same set of open forms.
            Form[] forms = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray();
            T form = forms.OfType<T>().FirstOrDefault(f => f.Visible);
            // Waiting while a message box is open keeps act from clicking the dialog underneath
            // it. The box is matched by its type name.
            if (form != null && !forms.Any(f => f.GetType().Name == "MessageBoxForm"))
            {
               // The timer is stopped before act runs, so a nested modal loop that act might start
               // cannot fire the tick again.
               timer.Stop();
               act(form);
            }
         };
         timer.Start();
         // The caller disposes the returned timer in a using block, which also ends polling if the
         // form never shows up.
         return timer;
      }

      [Fact]
      public void SettingsOpensAfterConnectAndSavesLogErrors()
      {
         Resources.Culture = null;
         using (var server = new TestServer())
         using (var answer = new MessageBoxAnswer(DialogResult.OK))
         {
            // The session is signed in first because the test expects Settings to open after
            // Connect.
            server.SignIn();
            var ribbon = new Ribbon(new Microsoft.Office.Interop.MSProject.Application());
            try
            {
               // The OK click is what should store LogErrors, so the checkbox is set before it.
               using (OnShown<frmSettings>(form =>
               {
                  ((CheckBox)form.Controls.Find("checkBoxLogErrors", true).Single()).CheckState = CheckState.Checked;
                  ((Button)form.Controls.Find("buttonOK", true).Single()).PerformClick();
               }))
               {
                  // Settings returns only after the timer's click closes the dialog.
                  ribbon.Settings();
               }
               // No message box of any kind may have appeared.
               Assert.Empty(answer.Texts);
               Assert.Equal(CheckState.Checked, Settings.Default.LogErrors);
            }
            finally
            {
               // Saving the unchecked value keeps this test's choice out of the stored user
               // settings.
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
            // The label is read inside the tick because the dialog is closed once About returns.
            text = form.Controls.Find("labelProductVersion", true).Single().Text;
            form.Close();
         }))
         {
            new Ribbon(new Microsoft.Office.Interop.MSProject.Application()).About();
         }
         // The label must end with a space followed by the assembly's file version.
         Assert.EndsWith(" " + FileVersionInfo.GetVersionInfo(typeof(Ribbon).Assembly.Location).FileVersion, text);
      }

      [Fact]
      public void ImportInAnUnlockedWindowKeepsCalculationOffUntilProgressCloses()
      {
         using (var server = new TestServer())
         using (var answer = new MessageBoxAnswer(DialogResult.Yes))
         {
            server.SignIn();
            var application = new Microsoft.Office.Interop.MSProject.Application();
            application.Projects.Add(false);
            // AutoTrack is switched on so the end of the test can show that the import leaves it
            // on.
            application.ActiveProject.AutoTrack = true;
            Settings.Default.LockWindows = CheckState.Unchecked;
            try
            {
               using (OnShown<frmManager>(form =>
               {
                  ((ucLovTextBox)form.Controls.Find("ucLovTextBoxWELTADORProjectID", true).Single()).Text = "PRJ100";
                  ((Button)form.Controls.Find("buttonStart", true).Single()).PerformClick();
               }))
               {
                  // frmProgress is still open when Import returns, which the lines below rely on.
                  new Ribbon(application).Import();
               }
               frmProgress progress = System.Windows.Forms.Application.OpenForms.OfType<frmProgress>().Single();
               // Calculation must still be manual while the progress form is open.
               Assert.Equal(PjCalculation.pjManual, application.Calculation);
               Button ok = (Button)progress.Controls.Find("buttonOK", true).Single();
               // This polls for up to 60 seconds. DoEvents pumps messages, since no modal loop
               // runs here, so the import can go on and show the OK button.
               DateTime deadline = DateTime.Now.AddSeconds(60);
               while (!ok.Visible && DateTime.Now < deadline)
               {
                  System.Windows.Forms.Application.DoEvents();
                  Thread.Sleep(20);
               }
               // Closing the progress form should switch calculation back, which the asserts check
               // right after.
               ok.PerformClick();
               Assert.Equal("PRJ100", application.ActiveProject.Name);
               Assert.Equal(PjCalculation.pjAutomatic, application.Calculation);
               Assert.True(application.ActiveProject.AutoTrack);
            }
            finally
            {
               // This sets LockWindows to checked afterwards, whatever its value was before the
               // test.
               Settings.Default.LockWindows = CheckState.Checked;
            }
         }
      }
   }
}

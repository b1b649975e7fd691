/*
 * Checks how a failed server call reaches the user. ServerRefusal signs in to a fresh TestServer,
 * asks for access to PRJ300 and captures the AggregateException that the call throws. The other
 * tests pass that exception to PrjmspException.Show, to the error log and to ExceptionWrapper.
 * Message texts are read through a MessageBoxAnswer that each test disposes at its end. LogErrors
 * is switched on only inside a try whose finally switches it off again, so later tests run without
 * logging.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Simple.OData.Client;
using Weltador.Application.Prjmsp.Data;
using Weltador.Application.Prjmsp.Globals;
using Weltador.Application.Prjmsp.Properties;
using Weltador.Application.Prjmsp.Services.Authentication;
using Xunit;

namespace Prjmsp.Tests
{
   /// <summary>
   /// How a server's refusal reaches the user (PrjmspException, the error log) and the public
   /// wrappers (ExceptionWrapper, ODataConnectionInfo.Test).
   /// </summary>
   public class ErrorTests
   {
      /// <summary>
      /// Each call starts its own server and disposes it before returning, so the exception
      /// outlives the server; a test that calls it twice, as ExceptionWrapperWalksTheChain does,
      /// gets two separate exceptions.
      /// </summary>
      private static Exception ServerRefusal()
      {
         using (var server = new TestServer())
         {
            server.SignIn();
            // Assert.Throws fails the test if the call returns, or throws any type other than
            // AggregateException, so every test here needs PRJ300 to stay refused.
            return Assert.Throws<AggregateException>(() => new WeltadorUtilities().IsAccessExistForEntireProject("PRJ300"));
         }
      }

      [Fact]
      public void ShowGivesTheServersTextAndLogsIt()
      {
         Exception refusal = ServerRefusal();
         // Loaded from no "assembly" folder, the add-in's own folder name is the log path's prefix.
         string logDirectory = Path.GetDirectoryName(typeof(Resources).Assembly.Location) + "Weltador/Projects/MspIntegration/ErrorLogs";
         // Removing earlier logs leaves the folder empty, so the Single lookup at the end finds
         // only the file this Show call wrote; a log left from an earlier run would make the test
         // fail.
         if (Directory.Exists(logDirectory))
         {
            Directory.Delete(logDirectory, true);
         }
         // The finally block puts Unchecked back even when an assertion fails.
         Settings.Default.LogErrors = CheckState.Checked;
         try
         {
            using (var answer = new MessageBoxAnswer(DialogResult.OK))
            {
               PrjmspException.Show(refusal);
               // The shown text keeps the server's sentence but drops the 'ProjectAccess:' prefix
               // that the raw message carries, as the wrapper test below shows. Single also
               // requires that exactly one box was shown.
               Assert.Contains("You do not have access", answer.Texts.Single());
               Assert.DoesNotContain("ProjectAccess:", answer.Texts.Single());
            }
            // The log file holds the message of the inner exception, not only the outer
            // AggregateException's text.
            Assert.Contains(refusal.InnerException.Message, File.ReadAllText(Directory.GetFiles(logDirectory).Single()));
         }
         finally
         {
            Settings.Default.LogErrors = CheckState.Unchecked;
         }
      }

      [Fact]
      public void ExceptionWrapperWalksTheChain()
      {
         var wrapper = new ExceptionWrapper(ServerRefusal());
         Assert.Equal("System.AggregateException", wrapper.GetExceptionType());
         // The chain is three deep: the AggregateException, one inner exception, then a
         // WebRequestException with no inner exception, so the third MoveInner returns false.
         Assert.True(wrapper.MoveInner());
         Assert.True(wrapper.MoveInner());
         Assert.Equal(typeof(WebRequestException).FullName, wrapper.GetCurrentExceptionType());
         Assert.False(wrapper.MoveInner());

         var serverError = new ExceptionWrapper(ServerRefusal().InnerException);
         // The raw message of the inner exception is the error code, a colon, then the server's
         // message with its own prefix still in place.
         Assert.StartsWith("PROJECT_ACCESS:ProjectAccess: You do not have access", serverError.GetExceptionMessage());
         // The debug trace carries the body of the server's answer, recognized here by its
         // "details" key.
         Assert.Contains("\"details\"", serverError.GetDebugTraceMessage());
      }

      [Fact]
      public void TestBuildsTheSettingsOfAService()
      {
         using (var server = new TestServer())
         {
            // No SignIn happens here; the server only has to be running for Test to return true.
            Assert.True(ODataConnectionInfo.Test());
         }
      }

      [Fact]
      public void ShowGivesTheTextOfAnyErrorBody()
      {
         using (var answer = new MessageBoxAnswer(DialogResult.OK))
         {
            // The three bodies have different shapes: HTML, empty, and a JSON error whose text
            // sits in details[0].message behind a 'ProjectLock:Locked: ' prefix. Each must give
            // its own box showing the status or the details text, and none may fall back to an
            // 'Unhandled' text.
            PrjmspException.Show(new WebRequestException("Bad Gateway", "<html>proxy error</html>"));
            PrjmspException.Show(new WebRequestException("Bad Request", ""));
            PrjmspException.Show(new WebRequestException("Conflict", "{\"error\":{\"code\":\"LOCKED\",\"message\":\"Locked\",\"details\":[{\"code\":\"PROJECT_LOCKED\",\"message\":\"ProjectLock:Locked: The project is being edited.\"}]}}"));
            string[] texts = answer.Texts.ToArray();
            Assert.Equal(3, texts.Length);
            Assert.Contains("Bad Gateway", texts[0]);
            Assert.Contains("Bad Request", texts[1]);
            Assert.Contains("The project is being edited.", texts[2]);
            Assert.DoesNotContain(texts, t => t.Contains("Unhandled"));
         }
      }
   }
}

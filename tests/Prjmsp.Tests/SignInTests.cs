/*
 * Checks the OData session that ODataConnectionInfo keeps in static fields. Signing in fills the
 * tokens, and a wrong password gives INVALID_USER. An expired access token is refused until
 * RefreshAccessToken replaces it, and after LogoutUser calls are refused. ProjectExists is the
 * shared probe: an authorized query for PRJ100. ProjectLookupTests runs the project search with
 * name patterns and checks that frmSearch stays open when a search fails.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Weltador.Application.Prjmsp.Data;
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Forms;
using Weltador.Application.Prjmsp.Services.Authentication;
using Xunit;

namespace Prjmsp.Tests
{
   /// <summary>
   /// Connect, the token refresh and Disconnect against the server stand-in.
   /// </summary>
   public class SignInTests
   {
      private static bool ProjectExists()
      {
         // The tests below expect an AggregateException when the server refuses the token, and
         // true when it accepts it.
         return new WeltadorUtilities().IsProjectExsistInWELTADOR("PRJ100");
      }

      [Fact]
      public void SignInGivesTokensThatServeODataCalls()
      {
         using (var server = new TestServer())
         {
            // SignIn returns either the access token or INVALID_USER.
            Assert.NotEqual("INVALID_USER", server.SignIn());
            Assert.False(string.IsNullOrEmpty(ODataConnectionInfo.RefreshToken));
            Assert.False(string.IsNullOrEmpty(ODataConnectionInfo.IdToken));
            Assert.Equal(ODataConnectionInfo.TOKEN_VALID, ODataConnectionInfo.isTokenExpired());
            Assert.True(ProjectExists());
         }
      }

      [Fact]
      public void WrongPasswordIsInvalidUser()
      {
         using (var server = new TestServer())
         {
            Assert.Equal("INVALID_USER", server.SignIn("wrong"));
         }
      }

      [Fact]
      public void RefreshGivesNewWorkingToken()
      {
         // A one-second token lifetime, together with the 1.5 s sleep below, makes the first
         // access token expire.
         using (var server = new TestServer(null, 1))
         {
            string first = server.SignIn();
            System.Threading.Thread.Sleep(1500);
            Assert.Throws<AggregateException>(() => ProjectExists());

            // The stored refresh token must yield a different AccessToken, which the probe then
            // shows to work.
            new OdataLogin(ODataConnectionInfo.ConnectionString).RefreshAccessToken(ODataConnectionInfo.RefreshToken);
            Assert.NotEqual(first, ODataConnectionInfo.AccessToken);
            Assert.True(ProjectExists());
         }
      }

      [Fact]
      public void LogoutEndsTheSession()
      {
         using (var server = new TestServer())
         {
            server.SignIn();
            ODataConnectionInfo.autoRefreshToken();
            ODataConnectionInfo.LogoutUser();
            // The connection string is set again so the call below reaches this server. Its
            // refusal must then come from the ended session.
            ODataConnectionInfo.ConnectionString = server.Url;
            Assert.Throws<AggregateException>(() => ProjectExists());
         }
      }
   }

   /// <summary>
   /// The project lookup behind the "..." button: frmSearch's filters through the OData client.
   /// </summary>
   public class ProjectLookupTests
   {
      private static string[] Find(string id, string name, bool matchCase)
      {
         // An empty field acts as no filter, as the name-only cases below show with an empty ID.
         var filter = new Project { ProjectId = id, Name = name, Description = "" };
         return new WeltadorUtilities().GetProjectsFromWELTADOR(filter, matchCase).Select(p => p.ProjectId).ToArray();
      }

      [Fact]
      public void FiltersByPatternAndCase()
      {
         using (var server = new TestServer())
         {
            server.SignIn();
            // % matches any run of characters. With case matching only PRJ300 matches; without it
            // PRJ100 matches too, and office% without case keeps only PRJ100.
            Assert.Equal(new[] { "PRJ300" }, Find("", "%office%", true));
            Assert.Equal(new[] { "PRJ100", "PRJ300" }, Find("", "%office%", false));
            Assert.Equal(new[] { "PRJ100" }, Find("", "office%", false));
            Assert.Equal(new[] { "PRJ300" }, Find("", "%renovation", true));
            Assert.Equal(new[] { "PRJ200" }, Find("PRJ200", "", true));
            // ID and name filters combine, so PRJ100 with a name lacking warehouse gives nothing.
            Assert.Empty(Find("PRJ100", "%warehouse%", false));
         }
      }

      [Fact]
      public void FailedSearchKeepsTheDialogOpen()
      {
         using (var server = new TestServer())
         using (var answer = new MessageBoxAnswer(DialogResult.OK))
         {
            // The server rejects this token, which makes the search fail.
            ODataConnectionInfo.AccessToken = "revoked";
            DialogResult afterSearch = DialogResult.OK;
            using (RibbonTests.OnShown<frmSearch>(form =>
            {
               ((Button)form.Controls.Find("buttonSearchOk", true).Single()).PerformClick();
               // None, read right after the click, means the OK handler did not close the dialog.
               afterSearch = form.DialogResult;
               form.Close();
            }))
            using (var search = new frmSearch())
            {
               search.ShowDialog();
            }
            Assert.Equal(DialogResult.None, afterSearch);
            // Exactly one message box, the search error, is expected.
            Assert.Single(answer.Texts);
         }
      }
   }
}

using Weltador.Application.Prjmsp.Forms;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using System.Threading;

using Simple.OData.Client;
using Newtonsoft.Json;

namespace Weltador.Application.Prjmsp.Services.Authentication
{
   /// <summary>
   /// Process-wide static session state (URL, credentials, tokens) shared by every OdataService
   /// instance.
   /// </summary>
   public class ODataConnectionInfo : WrapperBase
   {
      public const int LOGIN_SUCCESS = 1;
      public const int LOGIN_CANCELLED = -3;
      public const int INVALID_USER = -2;
      public const int EXCEPTION_RAISED = -1;
      /// <summary>
      /// TOKEN_EXPIRED shares the value -1 with EXCEPTION_RAISED, and TOKEN_VALID shares 1 with
      /// LOGIN_SUCCESS, so compare these codes only within the method that returned them.
      /// </summary>
      public const int TOKEN_EXPIRED = -1;
      public const int TOKEN_VALID = 1;

      public static int LOGIN_SUCCESS_VAL() { return LOGIN_SUCCESS; }
      public static int LOGIN_CANCELLED_VAL() { return LOGIN_CANCELLED; }
      public static int INVALID_USER_VAL() { return INVALID_USER; }
      public static int EXCEPTION_RAISED_VAL() { return EXCEPTION_RAISED; }


      private static ExceptionWrapper exception = null;

      public static string IdToken { get; set; }

      /// <summary>
      /// Gets or sets the connection string.
      /// </summary>
      /// <value>The connection string.</value>
      public static string ConnectionString
      {
         get { return connectionString; }
         set
         {
            connectionString = value;
            // Strips a single trailing slash so service paths, which start with "/", join cleanly.
            // Assigning null throws here.
            connectionString = connectionString.EndsWith("/") ? connectionString.Substring(0, connectionString.Length - 1) : connectionString;
         }
      }

      /// <summary>
      /// Gets or sets the service.
      /// </summary>
      /// <value>The service.</value>
      public static string Service
      {
         get { return service; }
         set { service = value; }
      }

      /// <summary>
      /// Gets or sets the username.
      /// </summary>
      /// <value>The username.</value>
      public static string UserName
      {
         get { return userName; }
         set { userName = value; }
      }

      /// <summary>
      /// Gets or sets the password.
      /// </summary>
      /// <value>The password.</value>
      public static string Password
      {
         get { return password; }
         set { password = value; }
      }

      /// <summary>
      /// Gets or sets the access token.
      /// </summary>
      /// <value>The access token.</value>
      public static string AccessToken
      {
         get { return accessToken; }
         set { accessToken = value; }
      }

      /// <summary>
      /// Gets or sets the refresh token.
      /// </summary>
      /// <value>The refresh token.</value>
      public static string RefreshToken
      {
         get { return refreshToken; }
         set { refreshToken = value; }
      }

      /// <summary>
      /// Gets or sets the expiration.
      /// </summary>
      /// <value>The expiration.</value>
      public static int Expiration
      {
         get { return expiration; }
         set { expiration = value; }
      }

      /// <summary>
      /// Gets or sets the expiration time.
      /// </summary>
      /// <value>The expiration time.</value>
      public static DateTime ExpirationTime
      {
         get { return expirationTime; }
         set { expirationTime = value; }
      }

      public static Thread RefreshThread { get; set; }

      #region Fields
      private static string connectionString;
      private static string service;
      private static string userName;
      private static string password;
      private static string accessToken;
      private static string refreshToken;
      private static int expiration;//this is got from response of login operation. this is expiration secs.
      private static DateTime expirationTime;//this is Expiration Secs+DateTime.Now.this is the datetime where the token expirs
      #endregion Fields

      public static Boolean Test()
      {
         try
         {
            OdataLogin server = new OdataLogin(ConnectionString);
            OdataSettingsWrapper setting = new OdataSettingsWrapper();
            // Uses the backing fields directly; they hold the same values as the properties.
            setting.CreateSettings(connectionString, service);
            server = null;
            setting = null;
            System.GC.Collect();
            return true;
         }
         catch (Exception ex)
         {
            System.Windows.Forms.MessageBox.Show(ex.ToString());
            return false;
         }
      }

      /// <summary>
      /// Returns a LOGIN_* code. Credentials come from the login dialog, and on success the
      /// background refresh thread is started.
      /// </summary>
      public static int Authenticate()
      {
         string token = null;
         try
         {
            frmEnvironmentLogin login = new frmEnvironmentLogin();
            System.Windows.Forms.DialogResult dr = login.ShowDialog();

            if (dr == System.Windows.Forms.DialogResult.OK)
            {
               OdataLogin server = new OdataLogin(ConnectionString);

               token = server.GetOauthTokens(refreshToken, ConnectionString, UserName);

               // GetOauthTokens reports failures as these sentinel strings rather than throwing.
               if (token == "INVALID_USER") return INVALID_USER;

               if (token == "LOGIN_CANCELLED") return LOGIN_CANCELLED;

               AccessToken = token;
               // Each successful login starts a new refresh thread in place of the one before.
               autoRefreshToken();
               return LOGIN_SUCCESS;
            }
            else
            {
               return LOGIN_CANCELLED;
            }
         }
         catch (Exception ex)
         {
            throw ex;
         }
      }


      public static int isTokenExpired()
      {
         if (ExpirationTime < (DateTime.Now))
            return TOKEN_EXPIRED;
         else
            return TOKEN_VALID;
      }

      public static void autoRefreshToken()
      {
         RefreshThread?.Abort();
         RefreshThread = new Thread(new ThreadStart(refresh));
         RefreshThread.IsBackground = true;
         RefreshThread.Start();
      }

      /// <summary>
      /// Polls every 150 seconds until ExpirationTime has passed, then refreshes once. The token
      /// can therefore be used up to about 150 seconds after it expires.
      /// </summary>
      public static void refresh()
      {
         Boolean error = false;

         Debug.WriteLine(Thread.CurrentThread.ManagedThreadId + " is Running Refresh");
         while (true)
         {
            Thread.Sleep(150 * 1000);
            if (isTokenExpired() == TOKEN_EXPIRED)
            {
               break;
            }
         }
         try
         {
            OdataLogin server = new OdataLogin(ConnectionString);
            // Any refresh failure is stored for GetException and ends the loop, so no further
            // refresh happens until the next login.
            server.RefreshAccessToken(refreshToken);
         }
         catch (Exception ex)
         {
            exception = new ExceptionWrapper(ex);
            error = true;
         }

         //Recursive call happens because we need to rerun the refresh method to check "while" loop does not get affected by time changes
         if (!error)//Inside the refresh method, if an exception occurs, "refresh()" will not call for a recursive call. We don't need to do
            //because an exception might cause to hit unlimited loop
         {
            // Every successful refresh adds a stack frame, so the depth grows for as long as the
            // session lasts.
            refresh();
         }

      }

      public static ExceptionWrapper GetException()
      {
         return exception;
      }

      public static void LogoutUser()
      {
         OdataLogin server = new OdataLogin(ConnectionString);
         server.Logout();

         //reset values
         ConnectionString=string.Empty;
         // No thread runs when no login has started one. Thread.Abort is only supported on .NET
         // Framework.
         RefreshThread?.Abort();
      }

      public static void SetLogging(bool b)
      {
      }

      public static void SetVerboseLogging(bool b)
      {
      }

      public static void SetLogDirectory(string directory)
      {
      }

   }
}

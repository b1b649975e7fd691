using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace Weltador.Application.Prjmsp.Services.Authentication
{
   /// <summary>
   /// Signs in at the environment's token endpoint and keeps the tokens in ODataConnectionInfo.
   /// </summary>
   public class OdataLogin
   {
      private const string TOKEN_PATH = "/auth/token";
      private const string LOGOUT_PATH = "/auth/logout";

      private readonly string connectionString;

      public OdataLogin(string connectionString)
      {
         this.connectionString = connectionString;
      }

      /// <summary>
      /// Password grant with ODataConnectionInfo's user name and password. Returns the access
      /// token, or "INVALID_USER" when the endpoint refuses the user.
      /// </summary>
      public string GetOauthTokens(string refreshToken, string connectionString, string userName)
      {
         HttpResponseMessage response = Post(TOKEN_PATH, new Dictionary<string, string>
         {
            { "grant_type", "password" },
            { "username", userName },
            { "password", ODataConnectionInfo.Password }
         });
         if (response.StatusCode == HttpStatusCode.BadRequest || response.StatusCode == HttpStatusCode.Unauthorized)
         {
            return "INVALID_USER";
         }
         JObject tokens = ReadTokens(response);
         ODataConnectionInfo.IdToken = (string)tokens["id_token"];
         return (string)tokens["access_token"];
      }

      /// <summary>
      /// Refresh grant; renews the access and refresh tokens. Throws when the endpoint refuses.
      /// </summary>
      public void RefreshAccessToken(string refreshToken)
      {
         JObject tokens = ReadTokens(Post(TOKEN_PATH, new Dictionary<string, string>
         {
            { "grant_type", "refresh_token" },
            { "refresh_token", refreshToken }
         }));
         ODataConnectionInfo.AccessToken = (string)tokens["access_token"];
      }

      public void Logout()
      {
         Post(LOGOUT_PATH, new Dictionary<string, string> { { "refresh_token", ODataConnectionInfo.RefreshToken } }).EnsureSuccessStatusCode();
      }

      private HttpResponseMessage Post(string path, Dictionary<string, string> fields)
      {
         using (HttpClient client = new HttpClient())
         {
            return client.PostAsync(connectionString + path, new FormUrlEncodedContent(fields)).Result;
         }
      }

      /// <summary>
      /// Stores the refresh token and the expiry of a successful token response.
      /// </summary>
      private static JObject ReadTokens(HttpResponseMessage response)
      {
         response.EnsureSuccessStatusCode();
         JObject tokens = JObject.Parse(response.Content.ReadAsStringAsync().Result);
         ODataConnectionInfo.RefreshToken = (string)tokens["refresh_token"];
         ODataConnectionInfo.Expiration = (int)tokens["expires_in"];
         ODataConnectionInfo.ExpirationTime = DateTime.Now.AddSeconds(ODataConnectionInfo.Expiration);
         return tokens;
      }
   }
}

using System;
using System.Net.Http;
using Weltador.Application.Prjmsp.Globals;
using Simple.OData.Client;

namespace Weltador.Application.Prjmsp.Services.Authentication
{
   /// <summary>
   /// Builds the OData client settings of one service of the environment.
   /// </summary>
   public class OdataSettingsWrapper : WrapperBase
   {
      /// <summary>
      /// The service address is INT_PATH + service + SVC_EXT, resolved against connectionString.
      /// </summary>
      public ODataClientSettings CreateSettings(string connectionString, string service)
      {
         HttpClient httpClient = new HttpClient();
         httpClient.BaseAddress = new Uri(connectionString);
         return new ODataClientSettings(httpClient, new Uri(Const.OdataSettings.INT_PATH + service + Const.OdataSettings.SVC_EXT, UriKind.Relative), null);
      }
   }
}

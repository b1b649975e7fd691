/*
 * Builds a configured OData client for one entity type, and EntityService creates a new one for
 * every call. The base address comes from ODataConnectionInfo.ConnectionString and the bearer
 * token from ODataConnectionInfo.AccessToken. Both are read only once, here, so a token refreshed
 * later does not reach an existing instance. The service path is chosen per entity type. Three
 * hooks drop the Prefer header on GET requests, rewrite $batch responses and send trace lines to
 * debug output.
 */
using Weltador.Application.Prjmsp.Globals;
using Weltador.Application.Prjmsp.Services.Authentication;
using Simple.OData.Client;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Weltador.Application.Prjmsp.Services
{
   class OdataService
   {
      internal ODataClient Odataclient { get; set; }

      private HttpClient HttpClient { get; set; }

      private ODataClientSettings OdataSettings { get; set; }

      public OdataService(Enums.EntityType entity)
      {
         // Touches the V4 adapter so its assembly is loaded before the client is created.
         Simple.OData.Client.V4Adapter.Reference();

         var environmentUri = GetEnvironmentUrl();

         var token = GetToken();

         var uri = GetServiceUrl(entity);

         HttpClient = new HttpClient();
         // An empty or null connection string, such as the empty one left by LogoutUser, makes
         // this Uri constructor throw.
         HttpClient.BaseAddress = new Uri(environmentUri);
         HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
         HttpClient.Timeout = TimeSpan.FromMinutes(15);

         // The service path is relative, so each request resolves against the HttpClient base
         // address.
         OdataSettings = new ODataClientSettings(HttpClient, new Uri(uri, UriKind.Relative), null);
         // Response properties with no match on the target type are ignored instead of failing the
         // read.
         OdataSettings.IgnoreUnmappedProperties = true;
         OdataSettings.BeforeRequest = BeforeRequestHandler;
         OdataSettings.AfterResponse = AfterResponseHandler;
         OdataSettings.OnTrace = OnTraceHandler;

         Odataclient = new ODataClient(OdataSettings);
      }

      private void OnTraceHandler(string format, object[] args)
      {
         // Debug.WriteLine is compiled only into debug builds, so release builds drop these
         // traces.
         System.Diagnostics.Debug.WriteLine(string.Format(format, args));
      }

      /// <summary>
      /// Rewrites $batch responses to strip "Content-Length: 0" lines, then rebuilds the content
      /// with a fresh Content-Length. It runs to its end before the client reads the response, so
      /// the client reads the replacement and an exception reaches the caller.
      /// </summary>
      private void AfterResponseHandler(HttpResponseMessage response)
      {
         if (response.RequestMessage.RequestUri.LocalPath.EndsWith("$batch"))
         {
            string batchResponse = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            // Every "Content-Length: 0" header line inside the multipart body is removed, but its
            // line break stays in place.
            batchResponse = batchResponse.Replace("Content-Length: 0", "");
            byte[] byteArray = Encoding.UTF8.GetBytes(batchResponse);
            System.IO.MemoryStream stream = new System.IO.MemoryStream(byteArray);
            stream.Position = 0;

            var content = new StreamContent(stream);
            foreach (var header in response.Content.Headers)
            {
               // The original Content-Length is skipped because the removal changes the body
               // length.
               if(header.Key != "Content-Length")
                  content.Headers.Add(header.Key, header.Value);
            }
            // The new length counts the UTF-8 bytes of the body.
            content.Headers.Add("Content-Length", byteArray.Length.ToString());
            response.Content = content;
         }
      }

      private void BeforeRequestHandler(HttpRequestMessage request)
      {
         // Only GET requests lose the Prefer header, and other methods keep whatever the client
         // set.
         if (request.Method.Method.ToUpper() == "GET")
         {
            request.Headers.Remove("Prefer");
         }
      }

      private string GetToken()
       {
         return ODataConnectionInfo.AccessToken;
       }

      public string GetEnvironmentUrl()
      {
         return ODataConnectionInfo.ConnectionString;
      }

      /// <summary>
      /// Only the Weltador project, dependency and assignment entities have their own services; all
      /// Msp entity types share MspIntegration. An unmapped type yields the path ".svc" with no
      /// name.
      /// </summary>
      public string GetServiceUrl(Enums.EntityType entity)
      {
         string serviceName = null;

         // Example: WeltadorProject gives INT_PATH + "ProjectIntegration" + SVC_EXT, and MspTask
         // gives INT_PATH + "MspIntegration" + SVC_EXT.
         if (entity == Enums.EntityType.WeltadorProject)
         {
            serviceName = Enums.WeltadorService.ProjectIntegration.ToString();
         }
         else if (entity == Enums.EntityType.WeltadorActivityDependency)
         {
            serviceName = Enums.WeltadorService.ActivityDependencyIntegration.ToString();
         }
         else if (entity == Enums.EntityType.WeltadorResourceAssignment)
         {
            serviceName = Enums.WeltadorService.ActivityResourceAssignmentIntegration.ToString();
         }
         else if (entity == Enums.EntityType.MspProject)
         {
            serviceName = Enums.WeltadorService.MspIntegration.ToString();
         }
         else if (entity == Enums.EntityType.MspTask)
         {
            serviceName = Enums.WeltadorService.MspIntegration.ToString();
         }
         else if (entity == Enums.EntityType.MspActivityConstraint)
         {
            serviceName = Enums.WeltadorService.MspIntegration.ToString();
         }
         else if (entity == Enums.EntityType.MspActivityDependency)
         {
            serviceName = Enums.WeltadorService.MspIntegration.ToString();
         }
         else if (entity == Enums.EntityType.MspActivityResource)
         {
            serviceName = Enums.WeltadorService.MspIntegration.ToString();
         }
         else if (entity == Enums.EntityType.MspResource)
         {
            serviceName = Enums.WeltadorService.MspIntegration.ToString();
         }

         serviceName = serviceName + Const.OdataSettings.SVC_EXT;
         return Const.OdataSettings.INT_PATH + serviceName;
      }
   }
}

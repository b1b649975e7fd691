// Stand-in replacement for the OData client library Simple.OData.Client, for running and testing the
// add-in here: the client, its settings and the error type, written from the add-in's callers in src/.
// Every call is one real HTTP request through the settings' HttpClient.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Simple.OData.Client
{
   /// <summary>
   /// The add-in calls Reference() to make sure the OData v4 support is loaded. Here everything lives
   /// in one assembly, so there is nothing to load.
   /// </summary>
   public static class V4Adapter
   {
      public static void Reference()
      {
      }
   }

   /// <summary>
   /// Settings of one client: the HttpClient that sends every request and the service path, which,
   /// when relative, is resolved against HttpClient.BaseAddress.
   /// </summary>
   public class ODataClientSettings
   {
      public ODataClientSettings(HttpClient httpClient, Uri relativeUri, ICredentials credentials)
      {
         HttpClient = httpClient;
         BaseUri = relativeUri;
         Credentials = credentials;
      }

      /// <summary>
      /// Kept for the callers; JSON properties the entity lacks are always ignored.
      /// </summary>
      public bool IgnoreUnmappedProperties { get; set; }

      /// <summary>
      /// Called with each request just before it is sent.
      /// </summary>
      public Action<HttpRequestMessage> BeforeRequest { get; set; }

      /// <summary>
      /// Called with each response once its content is buffered, before the body is read.
      /// </summary>
      public Action<HttpResponseMessage> AfterResponse { get; set; }

      /// <summary>
      /// Called with a format string and its arguments for each request and response.
      /// </summary>
      public Action<string, object[]> OnTrace { get; set; }

      internal HttpClient HttpClient { get; private set; }

      internal Uri BaseUri { get; private set; }

      internal ICredentials Credentials { get; private set; }
   }

   /// <summary>
   /// A request that got a status other than success. Response holds the body the server sent.
   /// </summary>
   public class WebRequestException : Exception
   {
      public WebRequestException(string message, string response)
         : base(message)
      {
         Response = response;
      }

      public string Response { get; private set; }
   }

   public class ODataClient
   {
      private readonly ODataClientSettings settings;

      public ODataClient(ODataClientSettings settings)
      {
         if (settings == null)
         {
            throw new ArgumentNullException("settings");
         }
         this.settings = settings;
      }

      /// <summary>
      /// A client that records inserts for an ODataBatch instead of sending them.
      /// </summary>
      internal ODataClient(ODataClientSettings settings, List<BatchInsert> recordedInserts)
         : this(settings)
      {
         RecordedInserts = recordedInserts;
      }

      internal ODataClientSettings Settings
      {
         get { return settings; }
      }

      /// <summary>
      /// Null for a client that sends its requests; the queue of an ODataBatch otherwise.
      /// </summary>
      internal List<BatchInsert> RecordedInserts { get; private set; }

      public UnboundClient Unbound()
      {
         return new UnboundClient(this);
      }

      /// <summary>
      /// Unbound calls whose result is read as T.
      /// </summary>
      public UnboundClient<T> Unbound<T>() where T : class
      {
         return new UnboundClient<T>(this);
      }

      /// <summary>
      /// Requests on an entity set; a null set name means the CLR type name of T.
      /// </summary>
      public BoundClient<T> For<T>(string collectionName = null)
      {
         return new BoundClient<T>(this, string.IsNullOrEmpty(collectionName) ? typeof(T).Name : collectionName);
      }

      /// <summary>
      /// The absolute address of the service (base address plus service path), without a trailing
      /// "/".
      /// </summary>
      internal string ServiceUrl
      {
         get
         {
            Uri service = settings.BaseUri;
            if (service == null || !service.IsAbsoluteUri)
            {
               Uri baseAddress = settings.HttpClient.BaseAddress;
               if (baseAddress == null)
               {
                  throw new InvalidOperationException("The HttpClient has no BaseAddress to resolve the service path against.");
               }
               service = service == null ? baseAddress : new Uri(baseAddress, service);
            }
            return service.AbsoluteUri.TrimEnd('/');
         }
      }

      /// <summary>
      /// Sends one request to the service URL plus "/" plus segment and returns the body. A status
      /// other than success throws WebRequestException with the body in Response.
      /// </summary>
      internal async Task<string> SendAsync(HttpMethod method, string segment, HttpContent content)
      {
         var request = new HttpRequestMessage(method, new Uri(ServiceUrl + "/" + segment));
         request.Content = content;
         if (settings.BeforeRequest != null)
         {
            settings.BeforeRequest(request);
         }
         Trace("Request: {0} {1}", request.Method, request.RequestUri);

         HttpResponseMessage response = await settings.HttpClient.SendAsync(request).ConfigureAwait(false);
         // The content is buffered before the handler sees it; the body is read from whatever
         // content the handler leaves in the response.
         if (response.Content != null)
         {
            await response.Content.LoadIntoBufferAsync().ConfigureAwait(false);
         }
         if (settings.AfterResponse != null)
         {
            settings.AfterResponse(response);
         }
         string body = response.Content == null ? string.Empty : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
         Trace("Response: {0} {1} for {2} {3}", (int)response.StatusCode, response.ReasonPhrase, request.Method, request.RequestUri);

         if (!response.IsSuccessStatusCode)
         {
            throw new WebRequestException(ReasonOf((int)response.StatusCode, response.ReasonPhrase), body);
         }
         return body;
      }

      internal static string ReasonOf(int statusCode, string reasonPhrase)
      {
         return string.IsNullOrEmpty(reasonPhrase) ? "HTTP status " + statusCode : reasonPhrase;
      }

      private void Trace(string format, params object[] args)
      {
         if (settings.OnTrace != null)
         {
            settings.OnTrace(format, args);
         }
      }
   }
}

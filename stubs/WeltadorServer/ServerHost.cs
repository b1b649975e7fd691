// Replacement for the business system's OData services, with a plain sign-in stand-in, for running
// and testing the add-in here: the HTTP side on http://127.0.0.1:<port>/ (sign-in, bearer tokens,
// routing of OData requests to the data store, $batch answers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WeltadorServer
{
   public sealed class ServerHost : IDisposable
   {
      private static readonly string[] ServicePrefix = { "int", "ifsapplications", "projection", "v1" };
      private const string JSON = "application/json; odata.metadata=minimal";

      /// <summary>A signed-in user's session; the token tables point at it.</summary>
      private sealed class Session
      {
         internal string User;
      }

      private readonly DataStore store;
      private readonly int tokenLifetimeSeconds;
      private readonly object gate = new object();
      private readonly Dictionary<string, Session> refreshTokens = new Dictionary<string, Session>();
      private readonly Dictionary<string, Tuple<Session, DateTime>> accessTokens = new Dictionary<string, Tuple<Session, DateTime>>();
      private HttpListener listener;

      public ServerHost(string dataFile, int tokenLifetimeSeconds)
      {
         store = new DataStore(dataFile);
         this.tokenLifetimeSeconds = tokenLifetimeSeconds;
      }

      /// <summary>Starts listening on http://127.0.0.1:port/ and answering on pool threads.</summary>
      public void Start(int port)
      {
         listener = new HttpListener();
         // Only loopback is served, over plain HTTP with no TLS.
         listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
         listener.Start();
         var thread = new Thread(Loop) { IsBackground = true, Name = "WeltadorServer" };
         thread.Start(listener);
      }

      public void Dispose()
      {
         HttpListener running = listener;
         listener = null;
         if (running != null)
         {
            try
            {
               running.Stop();
               running.Close();
            }
            catch (ObjectDisposedException)
            {
            }
         }
      }

      private void Loop(object state)
      {
         var running = (HttpListener)state;
         while (running.IsListening)
         {
            HttpListenerContext context;
            try
            {
               context = running.GetContext();
            }
            catch (Exception)
            {
               break;
            }
            ThreadPool.QueueUserWorkItem(_ => Handle(context));
         }
      }

      private void Handle(HttpListenerContext context)
      {
         try
         {
            Route(context);
         }
         catch (ServiceError e)
         {
            Write(context, e.Status, e.Body(), JSON);
         }
         catch (Exception e)
         {
            Write(context, 500, new ServiceError(500, "SERVER_ERROR", "Server", e.Message).Body(), JSON);
         }
         finally
         {
            try
            {
               context.Response.Close();
            }
            catch (Exception)
            {
            }
         }
      }

      private void Route(HttpListenerContext context)
      {
         HttpListenerRequest request = context.Request;
         string raw = request.RawUrl;
         if (raw.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || raw.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
         {
            raw = raw.Substring(raw.IndexOf('/', raw.IndexOf("//", StringComparison.Ordinal) + 2));
         }
         int question = raw.IndexOf('?');
         string path = question < 0 ? raw : raw.Substring(0, question);
         string query = question < 0 ? string.Empty : raw.Substring(question + 1);
         string[] segments = path.Split('/').Where(s => s.Length > 0).Select(Uri.UnescapeDataString).ToArray();

         if (segments.Length == 2 && segments[0] == "auth" && request.HttpMethod == "POST")
         {
            HandleAuth(context, segments[1]);
            return;
         }
         bool isService = segments.Length >= 5 && ServicePrefix.Select((s, i) => string.Equals(s, segments[i], StringComparison.OrdinalIgnoreCase)).All(b => b)
            && segments[4].EndsWith(".svc", StringComparison.OrdinalIgnoreCase);
         if (!isService)
         {
            throw new ServiceError(404, "NOT_FOUND", "Resource", "No resource at " + path + ".");
         }
         Session session = Authorize(request);
         string service = segments[4].Substring(0, segments[4].Length - 4);
         // A path with more than one segment after the .svc, such as a navigation
         // Orders('1')/Lines, answers 404 here, whereas OData addresses navigation properties that
         // way.
         if (!store.HasService(service) || segments.Length != 6)
         {
            throw new ServiceError(404, "NOT_FOUND", "Resource", "No resource at " + path + ".");
         }
         string resource = segments[5];
         string body = null;
         if (request.HasEntityBody)
         {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
               body = reader.ReadToEnd();
            }
         }

         if (resource == "$batch" && request.HttpMethod == "POST")
         {
            string answerType;
            string answer = Batch(service, session, request.ContentType, body ?? string.Empty, out answerType);
            WriteText(context, 200, answer, answerType);
            return;
         }

         int open = resource.IndexOf('(');
         string name = open < 0 ? resource : resource.Substring(0, open);
         string inside = null;
         if (open >= 0)
         {
            if (!resource.EndsWith(")"))
            {
               throw new ServiceError(400, "INVALID_REQUEST", "Syntax", "Bad resource " + resource + ".");
            }
            inside = resource.Substring(open + 1, resource.Length - open - 2);
         }

         if (request.HttpMethod == "GET")
         {
            lock (gate)
            {
               if (store.IsFunction(service, name))
               {
                  JToken result = store.CallFunction(name, ODataText.ParseParameters(inside ?? string.Empty));
                  if (result == null)
                  {
                     Write(context, 204, null, null);
                  }
                  else
                  {
                     Write(context, 200, result is JObject ? result : new JObject { ["value"] = result }, JSON);
                  }
               }
               else if (inside != null)
               {
                  Write(context, 200, store.Find(service, name, ODataText.ParseKey(inside)), JSON);
               }
               else
               {
                  string filter;
                  QueryOptions(query).TryGetValue("$filter", out filter);
                  // Only $filter is read from the query. $select, $top, $skip, $orderby, $expand
                  // and $count are ignored, so the whole filtered set comes back in one answer
                  // without paging.
                  Write(context, 200, new JObject { ["value"] = new JArray(store.Query(service, name, filter)) }, JSON);
               }
            }
         }
         else if (request.HttpMethod == "POST" && inside == null)
         {
            JObject args = string.IsNullOrWhiteSpace(body) ? new JObject() : ODataText.ParseJson(body) as JObject;
            if (args == null)
            {
               throw new ServiceError(400, "INVALID_REQUEST", "Syntax", "The action parameters must be a JSON object.");
            }
            string text;
            lock (gate)
            {
               text = store.CallAction(service, name, args, session);
            }
            if (text == null)
            {
               Write(context, 204, null, null);
            }
            else
            {
               Write(context, 200, new JObject { ["value"] = text }, JSON);
            }
         }
         else
         {
            // PATCH, PUT and DELETE, which OData uses for updates and deletes, end here with 405,
            // and so does a POST to a keyed resource.
            throw new ServiceError(405, "METHOD_NOT_ALLOWED", "Resource", request.HttpMethod + " is not supported on " + resource + ".");
         }
      }

      private static Dictionary<string, string> QueryOptions(string query)
      {
         var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
         foreach (string pair in query.Split('&').Where(p => p.Length > 0))
         {
            int equals = pair.IndexOf('=');
            string key = equals < 0 ? pair : pair.Substring(0, equals);
            string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
            options[Decode(key)] = Decode(value);
         }
         return options;
      }

      /// <summary>Form / query decoding: '+' is a space, %XX an escaped character.</summary>
      private static string Decode(string text)
      {
         return Uri.UnescapeDataString(text.Replace('+', ' '));
      }

      #region $batch

      /// <summary>
      /// Stages every change set (all or none each) and answers multipart/mixed: per change set a
      /// change set of "201 Created" parts, or on failure one "400 Bad Request" part with the
      /// error body.
      /// </summary>
      private string Batch(string service, Session session, string contentType, string body, out string answerType)
      {
         List<BatchGroup> groups = ODataText.ParseBatch(body, ODataText.Boundary(contentType));
         string batchBoundary = "batchresponse_" + Guid.NewGuid().ToString("N");
         answerType = "multipart/mixed; boundary=" + batchBoundary;
         var answer = new StringBuilder();
         foreach (BatchGroup group in groups)
         {
            var inserts = new List<KeyValuePair<string, JObject>>();
            ServiceError failure = null;
            try
            {
               foreach (BatchOperation operation in group.Operations)
               {
                  // A GET, PATCH or DELETE inside a $batch fails its whole group with 400 here,
                  // while OData lets a batch carry reads, updates and deletes.
                  if (operation.Method != "POST")
                  {
                     throw new ServiceError(400, "INVALID_REQUEST", "Batch", operation.Method + " is not supported in a $batch here; only inserts.");
                  }
                  var row = (operation.Body.Length == 0 ? null : ODataText.ParseJson(operation.Body)) as JObject;
                  if (row == null)
                  {
                     throw new ServiceError(400, "INVALID_REQUEST", "Batch", "An insert needs a JSON object body.");
                  }
                  inserts.Add(new KeyValuePair<string, JObject>(ODataText.SetOfUrl(operation.Url), row));
               }
               lock (gate)
               {
                  store.Stage(service, inserts, session);
               }
            }
            catch (ServiceError e)
            {
               failure = e;
            }
            catch (JsonException e)
            {
               failure = new ServiceError(400, "INVALID_REQUEST", "Batch", e.Message);
            }

            answer.Append("--").Append(batchBoundary).Append("\r\n");
            if (failure != null)
            {
               AppendResponsePart(answer, null, "400 Bad Request", failure.Body());
            }
            else if (!group.IsChangeset)
            {
               AppendResponsePart(answer, group.Operations[0].ContentId, "201 Created", inserts[0].Value);
            }
            else
            {
               string changesetBoundary = "changesetresponse_" + Guid.NewGuid().ToString("N");
               answer.Append("Content-Type: multipart/mixed; boundary=").Append(changesetBoundary).Append("\r\n\r\n");
               for (int i = 0; i < inserts.Count; i++)
               {
                  answer.Append("--").Append(changesetBoundary).Append("\r\n");
                  AppendResponsePart(answer, group.Operations[i].ContentId, "201 Created", inserts[i].Value);
               }
               answer.Append("--").Append(changesetBoundary).Append("--\r\n");
            }
         }
         answer.Append("--").Append(batchBoundary).Append("--\r\n");
         return answer.ToString();
      }

      private static void AppendResponsePart(StringBuilder answer, string contentId, string status, JObject body)
      {
         answer.Append("Content-Type: application/http\r\nContent-Transfer-Encoding: binary\r\n");
         if (contentId != null)
         {
            answer.Append("Content-ID: ").Append(contentId).Append("\r\n");
         }
         answer.Append("\r\nHTTP/1.1 ").Append(status).Append("\r\n");
         answer.Append("Content-Type: ").Append(JSON).Append("\r\n\r\n");
         answer.Append(body.ToString(Formatting.None)).Append("\r\n");
      }

      #endregion

      #region Sign-in

      private static string NewToken()
      {
         var bytes = new byte[32];
         using (var random = RandomNumberGenerator.Create())
         {
            random.GetBytes(bytes);
         }
         return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLowerInvariant();
      }

      /// <summary>
      /// POST /auth/token (password or refresh_token grant) and POST /auth/logout. A refresh keeps
      /// the session's earlier tokens valid until they expire or the session ends.
      /// </summary>
      private void HandleAuth(HttpListenerContext context, string what)
      {
         string body;
         using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
         {
            body = reader.ReadToEnd();
         }
         Dictionary<string, string> form = QueryOptions(body);
         string grant;
         string value;
         form.TryGetValue("grant_type", out grant);

         if (what == "logout")
         {
            lock (gate)
            {
               Session session;
               if (form.TryGetValue("refresh_token", out value) && value != null && refreshTokens.TryGetValue(value, out session))
               {
                  foreach (string token in refreshTokens.Where(t => t.Value == session).Select(t => t.Key).ToList())
                  {
                     refreshTokens.Remove(token);
                  }
                  foreach (string token in accessTokens.Where(t => t.Value.Item1 == session).Select(t => t.Key).ToList())
                  {
                     accessTokens.Remove(token);
                  }
               }
            }
            Write(context, 204, null, null);
            return;
         }
         if (what != "token")
         {
            throw new ServiceError(404, "NOT_FOUND", "Resource", "No resource at /auth/" + what + ".");
         }

         Session granted = null;
         lock (gate)
         {
            if (grant == "password")
            {
               string user;
               string password;
               form.TryGetValue("username", out user);
               form.TryGetValue("password", out password);
               if (user != null && store.Users.TryGetValue(user, out value) && value == password)
               {
                  granted = new Session { User = user };
               }
            }
            else if (grant == "refresh_token" && form.TryGetValue("refresh_token", out value) && value != null)
            {
               refreshTokens.TryGetValue(value, out granted);
            }

            if (granted == null)
            {
               // A refused grant answers 401 with invalid_grant, where an OAuth 2.0 token endpoint
               // answers 400 for that error. WriteText adds WWW-Authenticate only for the OData
               // JSON type, so this 401, sent as plain application/json, has none.
               Write(context, 401, new JObject { ["error"] = "invalid_grant" }, "application/json");
               return;
            }
            // This answer has no token_type, which OAuth 2.0 requires. Its id_token is random hex
            // rather than the signed JWT that OpenID Connect defines, so a client can read no
            // claims from it.
            var answer = new JObject
            {
               ["access_token"] = NewToken(),
               ["refresh_token"] = NewToken(),
               ["id_token"] = NewToken(),
               ["expires_in"] = tokenLifetimeSeconds,
            };
            refreshTokens[(string)answer["refresh_token"]] = granted;
            accessTokens[(string)answer["access_token"]] = Tuple.Create(granted, DateTime.UtcNow.AddSeconds(tokenLifetimeSeconds));
            Write(context, 200, answer, "application/json");
         }
      }

      /// <summary>The session of the request's live bearer token; 401 without one.</summary>
      private Session Authorize(HttpListenerRequest request)
      {
         string header = request.Headers["Authorization"] ?? string.Empty;
         string token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
         lock (gate)
         {
            Tuple<Session, DateTime> entry;
            if (token != null && accessTokens.TryGetValue(token, out entry))
            {
               if (entry.Item2 > DateTime.UtcNow)
               {
                  return entry.Item1;
               }
               accessTokens.Remove(token);
            }
         }
         throw new ServiceError(401, "UNAUTHORIZED", "Authentication", "The access token is missing, expired or revoked.");
      }

      #endregion

      private static void Write(HttpListenerContext context, int status, JToken body, string contentType)
      {
         WriteText(context, status, body == null ? null : body.ToString(Formatting.None), contentType);
      }

      private static void WriteText(HttpListenerContext context, int status, string text, string contentType)
      {
         HttpListenerResponse response = context.Response;
         response.StatusCode = status;
         if (status == 401 && contentType == JSON)
         {
            response.AddHeader("WWW-Authenticate", "Bearer");
         }
         if (text == null)
         {
            response.ContentLength64 = 0;
            return;
         }
         byte[] bytes = Encoding.UTF8.GetBytes(text);
         response.ContentType = contentType;
         response.ContentLength64 = bytes.Length;
         response.OutputStream.Write(bytes, 0, bytes.Length);
      }
   }
}

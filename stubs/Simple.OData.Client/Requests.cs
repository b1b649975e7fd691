// Stand-in replacement for the OData client library Simple.OData.Client, for running and testing the
// add-in here: the request builders the add-in uses (unbound actions and functions, key lookups,
// filtered queries and inserts). The add-in reaches some of them through dynamic, so they are public.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Simple.OData.Client
{
   public class UnboundClient
   {
      private readonly ODataClient client;

      internal UnboundClient(ODataClient client)
      {
         this.client = client;
      }

      /// <summary>
      /// An action: POST to the service with the parameters as a JSON body.
      /// </summary>
      public UnboundRequest<object> Action(string actionName)
      {
         return new UnboundRequest<object>(client, actionName, false);
      }

      /// <summary>
      /// A function: GET with the parameters in the URL, Name(p1='v',p2=2).
      /// </summary>
      public UnboundRequest<T> Function<T>(string functionName)
      {
         return new UnboundRequest<T>(client, functionName, true);
      }
   }

   /// <summary>
   /// Unbound calls typed with their result.
   /// </summary>
   public class UnboundClient<T> where T : class
   {
      private readonly ODataClient client;

      internal UnboundClient(ODataClient client)
      {
         this.client = client;
      }

      /// <summary>
      /// An action whose result is read as T.
      /// </summary>
      public UnboundRequest<T> Action(string actionName)
      {
         return new UnboundRequest<T>(client, actionName, false);
      }
   }

   /// <summary>
   /// One call of an unbound action or function, with the parameters read from the properties of the
   /// object given to Set.
   /// </summary>
   public class UnboundRequest<T>
   {
      private readonly ODataClient client;
      private readonly string name;
      private readonly bool isFunction;
      private object parameters;

      internal UnboundRequest(ODataClient client, string name, bool isFunction)
      {
         this.client = client;
         this.name = name;
         this.isFunction = isFunction;
      }

      public UnboundRequest<T> Set(object value)
      {
         parameters = value;
         return this;
      }

      /// <summary>
      /// Sends the call and ignores its result.
      /// </summary>
      public async Task ExecuteAsync()
      {
         await SendAsync().ConfigureAwait(false);
      }

      /// <summary>
      /// Sends the call and returns its result: a primitive from {"value": ...}, a complex type from
      /// the object's own properties. No content gives default(T).
      /// </summary>
      public async Task<T> ExecuteAsSingleAsync()
      {
         string body = await SendAsync().ConfigureAwait(false);
         JToken root = EntityJson.Parse(body);
         if (root == null)
         {
            return default(T);
         }
         if (EntityJson.IsPrimitive(typeof(T)) || typeof(T) == typeof(object))
         {
            JObject rootObject = root as JObject;
            if (rootObject != null && rootObject["value"] != null)
            {
               root = rootObject["value"];
            }
         }
         return EntityJson.ToObject<T>(root);
      }

      private Task<string> SendAsync()
      {
         IDictionary<string, object> values = EntityJson.ReadParameters(parameters);
         if (isFunction)
         {
            var segment = new StringBuilder(name).Append('(');
            bool first = true;
            foreach (var pair in values)
            {
               if (!first)
               {
                  segment.Append(',');
               }
               segment.Append(UrlLiteral.Escape(pair.Key)).Append('=').Append(UrlLiteral.Format(pair.Value));
               first = false;
            }
            segment.Append(')');
            return client.SendAsync(HttpMethod.Get, segment.ToString(), null);
         }
         return client.SendAsync(HttpMethod.Post, name, EntityJson.JsonContent(EntityJson.SerializeParameters(values)));
      }
   }

   /// <summary>
   /// Requests on one entity set: by key, by filter, all of it, or an insert.
   /// </summary>
   public class BoundClient<T>
   {
      private readonly ODataClient client;
      private readonly string collection;
      private object key;
      private bool hasKey;
      private string filter;
      private object entry;

      internal BoundClient(ODataClient client, string collection)
      {
         this.client = client;
         this.collection = collection;
      }

      public BoundClient<T> Key(object entryKey)
      {
         key = entryKey;
         hasKey = true;
         return this;
      }

      /// <summary>
      /// An OData $filter expression, sent as given (URL-encoded).
      /// </summary>
      public BoundClient<T> Filter(string filterExpression)
      {
         filter = filterExpression;
         return this;
      }

      /// <summary>
      /// The entity to insert.
      /// </summary>
      public BoundClient<T> Set(object value)
      {
         entry = value;
         return this;
      }

      /// <summary>
      /// GET Set('key'); without a key, the first entry of the (filtered) set, or default(T).
      /// </summary>
      public async Task<T> FindEntryAsync()
      {
         if (!hasKey)
         {
            foreach (T found in await FindEntriesAsync().ConfigureAwait(false))
            {
               return found;
            }
            return default(T);
         }
         string body = await client.SendAsync(HttpMethod.Get, UrlLiteral.Escape(collection) + "(" + UrlLiteral.Format(key) + ")", null).ConfigureAwait(false);
         JToken root = EntityJson.Parse(body);
         return root == null ? default(T) : EntityJson.ToObject<T>(root);
      }

      /// <summary>
      /// GET Set?$filter=..., or the whole set without a filter; the rows come from {"value":[...]}.
      /// </summary>
      public async Task<IEnumerable<T>> FindEntriesAsync()
      {
         string segment = UrlLiteral.Escape(collection);
         if (!string.IsNullOrEmpty(filter))
         {
            segment += "?$filter=" + UrlLiteral.Escape(filter);
         }
         string body = await client.SendAsync(HttpMethod.Get, segment, null).ConfigureAwait(false);
         var result = new List<T>();
         JToken root = EntityJson.Parse(body);
         JToken rows = root is JObject ? root["value"] : root;
         if (rows is JArray)
         {
            foreach (JToken row in rows)
            {
               result.Add(EntityJson.ToObject<T>(row));
            }
         }
         return result;
      }

      /// <summary>
      /// POST Set with the entity as JSON. On a client recording an ODataBatch the insert is only
      /// queued, and default(T) comes back at once.
      /// </summary>
      public async Task<T> InsertEntryAsync(bool resultRequired = true)
      {
         string json = EntityJson.SerializeEntity(entry);
         if (client.RecordedInserts != null)
         {
            client.RecordedInserts.Add(new BatchInsert(collection, json));
            return default(T);
         }
         string body = await client.SendAsync(HttpMethod.Post, UrlLiteral.Escape(collection), EntityJson.JsonContent(json)).ConfigureAwait(false);
         JToken root = resultRequired ? EntityJson.Parse(body) : null;
         return root == null ? default(T) : EntityJson.ToObject<T>(root);
      }
   }

   /// <summary>
   /// OData literals for URLs: strings quoted with '' doubling, numbers and booleans plain, and
   /// everything percent-encoded as UTF-8 except letters, digits and -._~'()*!,:@$
   /// </summary>
   internal static class UrlLiteral
   {
      private const string Unescaped = "-._~'()*!,:@$";

      internal static string Format(object value)
      {
         if (value == null)
         {
            return "null";
         }
         if (value is string || value is char || value is Enum)
         {
            return "'" + Escape(Convert.ToString(value).Replace("'", "''")) + "'";
         }
         if (value is bool)
         {
            return (bool)value ? "true" : "false";
         }
         if (value is DateTime || value is DateTimeOffset)
         {
            return Escape(Newtonsoft.Json.JsonConvert.SerializeObject(value).Trim('"'));
         }
         if (value is double)
         {
            return ((double)value).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
         }
         if (value is float)
         {
            return ((float)value).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
         }
         if (value is IFormattable)
         {
            return ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
         }
         return "'" + Escape(value.ToString().Replace("'", "''")) + "'";
      }

      internal static string Escape(string text)
      {
         var result = new StringBuilder();
         foreach (byte b in Encoding.UTF8.GetBytes(text))
         {
            char c = (char)b;
            if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || Unescaped.IndexOf(c) >= 0)
            {
               result.Append(c);
            }
            else
            {
               result.Append('%').Append(b.ToString("X2"));
            }
         }
         return result.ToString();
      }
   }
}

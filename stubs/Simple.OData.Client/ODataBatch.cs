// Stand-in replacement for the OData client library Simple.OData.Client, for running and testing the
// add-in here: ODataBatch, which sends all queued inserts as one multipart/mixed $batch request with
// one changeset.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Simple.OData.Client
{
   /// <summary>
   /// One insert recorded for a batch: the entity set and the entity as JSON.
   /// </summary>
   internal class BatchInsert
   {
      internal BatchInsert(string collection, string json)
      {
         Collection = collection;
         Json = json;
      }

      internal string Collection { get; private set; }

      internal string Json { get; private set; }
   }

   /// <summary>
   /// Operations added with += run, when ExecuteAsync runs, against a client that only records the
   /// inserts; the recorded inserts then go in one request. An empty batch sends nothing.
   /// </summary>
   public class ODataBatch
   {
      private static readonly Regex StatusLine = new Regex(@"^HTTP/\d\.\d\s+(\d{3})\s*(.*)$");

      private readonly ODataClient client;
      private readonly List<Func<ODataClient, Task>> operations = new List<Func<ODataClient, Task>>();

      public ODataBatch(ODataClient client)
      {
         this.client = client;
      }

      public static ODataBatch operator +(ODataBatch batch, Func<ODataClient, Task> operation)
      {
         batch.operations.Add(operation);
         return batch;
      }

      /// <summary>
      /// Sends the batch. An inner part answered with a status of 400 or more throws
      /// WebRequestException with that part's body in Response.
      /// </summary>
      public async Task ExecuteAsync()
      {
         var inserts = new List<BatchInsert>();
         var recorder = new ODataClient(client.Settings, inserts);
         foreach (var operation in operations)
         {
            await operation(recorder).ConfigureAwait(false);
         }
         if (inserts.Count == 0)
         {
            return;
         }

         string batchBoundary = "batch_" + Guid.NewGuid();
         string changesetBoundary = "changeset_" + Guid.NewGuid();
         string serviceUrl = client.ServiceUrl;
         var text = new StringBuilder();
         text.Append("--").Append(batchBoundary).Append("\r\n");
         text.Append("Content-Type: multipart/mixed; boundary=").Append(changesetBoundary).Append("\r\n");
         text.Append("\r\n");
         for (int i = 0; i < inserts.Count; i++)
         {
            text.Append("--").Append(changesetBoundary).Append("\r\n");
            text.Append("Content-Type: application/http\r\n");
            text.Append("Content-Transfer-Encoding: binary\r\n");
            text.Append("Content-ID: ").Append(i + 1).Append("\r\n");
            text.Append("\r\n");
            text.Append("POST ").Append(serviceUrl).Append('/').Append(UrlLiteral.Escape(inserts[i].Collection)).Append(" HTTP/1.1\r\n");
            text.Append("Content-Type: application/json\r\n");
            text.Append("\r\n");
            text.Append(inserts[i].Json).Append("\r\n");
         }
         text.Append("--").Append(changesetBoundary).Append("--\r\n");
         text.Append("--").Append(batchBoundary).Append("--\r\n");

         var content = new StringContent(text.ToString(), Encoding.UTF8);
         content.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/mixed; boundary=" + batchBoundary);
         string body = await client.SendAsync(HttpMethod.Post, "$batch", content).ConfigureAwait(false);
         CheckInnerResponses(body);
      }

      /// <summary>
      /// Finds each inner status line; the first one of 400 or more throws with the body that
      /// follows its headers, up to the next boundary line.
      /// </summary>
      private static void CheckInnerResponses(string body)
      {
         string[] lines = body.Replace("\r\n", "\n").Split('\n');
         for (int i = 0; i < lines.Length; i++)
         {
            Match match = StatusLine.Match(lines[i].Trim());
            if (!match.Success)
            {
               continue;
            }
            int status = int.Parse(match.Groups[1].Value);
            if (status < 400)
            {
               continue;
            }
            int j = i + 1;
            while (j < lines.Length && lines[j].Trim().Length > 0)
            {
               j++;
            }
            var response = new StringBuilder();
            for (j++; j < lines.Length && !lines[j].StartsWith("--"); j++)
            {
               response.Append(lines[j]).Append('\n');
            }
            throw new WebRequestException(ODataClient.ReasonOf(status, match.Groups[2].Value.Trim()), response.ToString().Trim());
         }
      }
   }
}

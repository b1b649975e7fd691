using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Weltador.Application.Prjmsp.Services.Authentication;
using WeltadorServer;
using Xunit;

// The add-in keeps its session in static state, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Prjmsp.Tests
{
   /// <summary>
   /// The server stand-in started in-process on a free port from (a changed copy of) its data
   /// file, with the add-in signed in to it the way Connect leaves it.
   /// </summary>
   internal sealed class TestServer : IDisposable
   {
      internal const string USER = "planner";
      internal const string PASSWORD = "planner-pw";

      private readonly ServerHost host;
      private readonly string dataFile;

      internal string Url { get; private set; }

      internal TestServer(Action<JObject> changeData = null, int tokenLifetimeSeconds = 3600)
      {
         JObject data = JObject.Parse(File.ReadAllText(Path.Combine(Root(), "stubs", "WeltadorServer", "data.json")));
         changeData?.Invoke(data);
         dataFile = Path.GetTempFileName();
         File.WriteAllText(dataFile, data.ToString());

         var listener = new TcpListener(IPAddress.Loopback, 0);
         listener.Start();
         int port = ((IPEndPoint)listener.LocalEndpoint).Port;
         listener.Stop();
         host = new ServerHost(dataFile, tokenLifetimeSeconds);
         host.Start(port);
         Url = "http://127.0.0.1:" + port;
         ODataConnectionInfo.ConnectionString = Url;
         // A new plan saved by the stand-in goes to the working directory.
         Environment.CurrentDirectory = Path.GetTempPath();
      }

      /// <summary>The checkout's root folder.</summary>
      internal static string Root()
      {
         string root = Path.GetDirectoryName(typeof(TestServer).Assembly.Location);
         while (!File.Exists(Path.Combine(root, "Prjmsp.sln")))
         {
            root = Path.GetDirectoryName(root);
         }
         return root;
      }

      /// <summary>Signs in as Authenticate does after its dialog; returns the token answer.</summary>
      internal string SignIn(string password = PASSWORD)
      {
         ODataConnectionInfo.UserName = USER;
         ODataConnectionInfo.Password = password;
         string token = new OdataLogin(ODataConnectionInfo.ConnectionString).GetOauthTokens(ODataConnectionInfo.RefreshToken, ODataConnectionInfo.ConnectionString, USER);
         if (token != "INVALID_USER")
         {
            ODataConnectionInfo.AccessToken = token;
         }
         return token;
      }

      /// <summary>The server's lock: no request is answered while a test holds it.</summary>
      internal object Gate
      {
         get { return typeof(ServerHost).GetField("gate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host); }
      }

      internal static JObject Row(JObject data, string set, string key, string value)
      {
         return data["Sets"][set].Cast<JObject>().First(r => (string)r[key] == value);
      }

      public void Dispose()
      {
         host.Dispose();
         File.Delete(dataFile);
      }
   }

   /// <summary>
   /// Answers every message box the code shows while it is alive, and keeps their texts. The
   /// answered boxes are disposed at the end: Mono leaves them to the finalizer, which fails when
   /// the form that owned one is finalized first.
   /// </summary>
   internal sealed class MessageBoxAnswer : IDisposable
   {
      internal readonly System.Collections.Concurrent.ConcurrentQueue<string> Texts = new System.Collections.Concurrent.ConcurrentQueue<string>();
      private readonly System.Collections.Concurrent.ConcurrentQueue<Form> answered = new System.Collections.Concurrent.ConcurrentQueue<Form>();
      private readonly System.Threading.Timer timer;

      internal MessageBoxAnswer(DialogResult answer)
      {
         timer = new System.Threading.Timer(_ =>
         {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray().Where(f => f.GetType().Name == "MessageBoxForm"))
            {
               form.BeginInvoke((Action)(() =>
               {
                  if (form.Visible)
                  {
                     Texts.Enqueue(string.Join(" ", form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form))));
                     form.DialogResult = answer;
                     answered.Enqueue(form);
                  }
               }));
            }
         }, null, 200, 200);
      }

      public void Dispose()
      {
         timer.Dispose();
         foreach (Form form in answered)
         {
            form.Dispose();
         }
      }
   }
}

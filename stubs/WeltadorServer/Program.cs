// Replacement for the business system's OData services, for running and testing the add-in here:
// the console entry. Usage: mono WeltadorServer.exe <port> <data.json> [tokenLifetimeSeconds]
using System;
using System.Globalization;
using System.Threading;

namespace WeltadorServer
{
   internal static class Program
   {
      private static int Main(string[] args)
      {
         if (args.Length < 2 || args.Length > 3)
         {
            Console.Error.WriteLine("usage: mono WeltadorServer.exe <port> <data.json> [tokenLifetimeSeconds]");
            return 2;
         }
         int port = int.Parse(args[0], CultureInfo.InvariantCulture);
         int lifetime = args.Length > 2 ? int.Parse(args[2], CultureInfo.InvariantCulture) : 3600;

         var host = new ServerHost(args[1], lifetime);
         host.Start(port);
         Console.WriteLine("WeltadorServer listening on http://127.0.0.1:" + port + "/ (data " + args[1] + ", token lifetime " + lifetime + " s)");
         Thread.Sleep(Timeout.Infinite);
         return 0;
      }
   }
}

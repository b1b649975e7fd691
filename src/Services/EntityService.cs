/*
 * Generic helpers that run OData calls for entity type T and block until they finish. Each call
 * builds a new OdataService for the given entity type, so it picks up the service path and the
 * access token current at that moment. It then waits on the client's task and returns its result,
 * and a failed task surfaces as the AggregateException thrown by Wait. GetEntries turns a
 * dictionary of column names and search terms into one $filter expression through ValidateFilter,
 * GetFilterFunction and GetFilterString.
 */
namespace Weltador.Application.Prjmsp.Services
{
   using Weltador.Application.Prjmsp.Globals;
   using Newtonsoft.Json;
   using Simple.OData.Client;
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Threading.Tasks;

   internal static class EntityService<T> where T : class
   {
      internal static T CallUnboundAction(Enums.EntityType entityType, string actionName, dynamic actionParams, bool responseExist = false)
      {
         var client = new OdataService(entityType).Odataclient;
         T result = default(T);
         dynamic action = client.Unbound<T>().Action(actionName).Set(actionParams);
         // Without a response the action is only awaited and the method returns default(T), which
         // is null under the class constraint.
         if (responseExist)
         {
            // The client is typed with T, so the action's result comes back as a Task<T>.
            var task = action.ExecuteAsSingleAsync() as Task<T>;
            task.Wait();
            result = task.Result;
         }
         else
         {
            var task = action.ExecuteAsync();
            task.Wait();
         }
         return result;
      }

      internal static T CallUnboundFunction(Enums.EntityType entityType, string functionName, dynamic functionParams)
      {
         var client = new OdataService(entityType).Odataclient;

         dynamic function = client.Unbound().Function<T>(functionName).Set(functionParams);
         var task = function.ExecuteAsSingleAsync() as Task<T>;
         task.Wait();
         return task.Result;
      }

      internal static void BatchCall(Enums.EntityType entityType, List<T> items, string entityset)
      {
         var client = new OdataService(entityType).Odataclient;

         ODataBatch batch = new ODataBatch(client);
         // All inserts go into one batch, so the items travel as a single $batch request, whose
         // response passes through OdataService's AfterResponseHandler.
         foreach (var item in items)
         {
            batch += (x => x.For<T>(entityset).Set(item).InsertEntryAsync(false));
         }
         var task = batch.ExecuteAsync();
         task.Wait();
      }

      internal static T GetEntry(Enums.EntityType entityType, object keys, string entityset = null)
      {
         var client = new OdataService(entityType).Odataclient;
         var task = client.For<T>(entityset).Key(keys).FindEntryAsync();
         task.Wait();
         return task.Result;
      }

      internal static List<T> GetEntries(Enums.EntityType entityType, IDictionary<string, string> filter = null, string entityset = null, bool matchCase = true)
      {
         var client = new OdataService(entityType).Odataclient;
         filter = ValidateFilter(filter);
         Task<IEnumerable<T>> task;
         // With no usable filter terms the whole entity set is read.
         if (filter == null || filter.Count == 0)
         {
            task = client.For<T>(entityset).FindEntriesAsync();
         }
         else
         {
            var filterString = GetFilterString(filter, matchCase);
            task = client.For<T>(entityset).Filter(filterString).FindEntriesAsync();
         }
         task.Wait();
         return task.Result.ToList();
      }

      private static IDictionary<string, string> ValidateFilter(IDictionary<string, string> filter)
      {
         IDictionary<string, string> filterList = new Dictionary<string, string>();
         if (filter != null)
         {
            // Terms whose value is null or empty are dropped, and a null filter becomes an empty
            // dictionary, never null.
            filterList = filter.Where(f => !string.IsNullOrEmpty(f.Value)).ToDictionary(x => x.Key, x => x.Value);
         }
         return filterList;
      }

      private static string GetFilterString(IDictionary<string, string> filter, bool isCaseSensitive)
      {
         var filters = new List<string>();
         foreach (var f in filter)
         {
            string filterClause;
            var key = f.Key;
            var value = f.Value;
            var functionName = GetFilterFunction(f.Value);

            // Case-insensitive matching lowers both sides: Name with "Abc%" becomes
            // startswith(tolower(Name), 'abc').
            if (!isCaseSensitive)
            {
               key = "tolower(" + f.Key + ")";
               value = value.ToLower();
            }
            // Single quotes are doubled so a value such as O'Neil stays inside the quoted literal
            // as 'O''Neil'.
            value = value.Replace("'", "''");
            if (functionName == Enums.OdataFunction.eq.ToString())
            {
               filterClause = key + " " + functionName + " '" + value + "'";
            }
            else
            {
               // Every % is removed, not only the leading or trailing one, so a lone "%" matches
               // as contains with an empty string.
               filterClause = functionName + "(" + key + ", '" + value.Replace("%", string.Empty) + "')";
            }
            filters.Add(filterClause);
         }
         return string.Join(" and ", filters);
      }

      private static string GetFilterFunction(string searchTerm)
      {
         string functionName = null;
         // A % at the start, the end or both picks endswith, startswith or contains. Without one
         // the term is an exact eq match, where any inner % is kept as a literal character.
         if (searchTerm.StartsWith("%") && searchTerm.EndsWith("%"))
         {
            functionName = Enums.OdataFunction.contains.ToString();
         }
         else if (searchTerm.StartsWith("%"))
         {
            functionName = Enums.OdataFunction.endswith.ToString();
         }
         else if (searchTerm.EndsWith("%"))
         {
            functionName = Enums.OdataFunction.startswith.ToString();
         }
         else
         {
            functionName = Enums.OdataFunction.eq.ToString();
         }
         return functionName;
      }
   }
}

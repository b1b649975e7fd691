// Stand-in replacement for the OData client library Simple.OData.Client, for running and testing the
// add-in here: JSON reading and writing of entities and parameters through Newtonsoft.Json.
// Entities are mapped over every instance property, public or not, that has a getter and a setter of
// any access; JSON names match ignoring case; unknown JSON properties and null values are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Simple.OData.Client
{
   internal static class EntityJson
   {
      private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

      private static readonly IContractResolver Resolver = new EntityContractResolver();

      private static readonly JsonSerializer Reader = JsonSerializer.Create(new JsonSerializerSettings
      {
         ContractResolver = Resolver,
         // A null leaves the property at its default, so non-nullable ones do not fail.
         NullValueHandling = NullValueHandling.Ignore,
         MissingMemberHandling = MissingMemberHandling.Ignore,
      });

      private static readonly JsonSerializerSettings EntityWriter = new JsonSerializerSettings
      {
         ContractResolver = Resolver,
         NullValueHandling = NullValueHandling.Include,
      };

      /// <summary>
      /// The body as a JSON token, or null when there is none. Date-like strings stay strings until
      /// a DateTime property asks for them.
      /// </summary>
      internal static JToken Parse(string body)
      {
         if (string.IsNullOrWhiteSpace(body))
         {
            return null;
         }
         using (var reader = new JsonTextReader(new StringReader(body)))
         {
            reader.DateParseHandling = DateParseHandling.None;
            return JToken.ReadFrom(reader);
         }
      }

      internal static T ToObject<T>(JToken token)
      {
         if (token == null || token.Type == JTokenType.Null)
         {
            return default(T);
         }
         return token.ToObject<T>(Reader);
      }

      internal static bool IsPrimitive(Type type)
      {
         type = Nullable.GetUnderlyingType(type) ?? type;
         return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
            || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(Guid) || type == typeof(TimeSpan);
      }

      internal static string SerializeEntity(object entity)
      {
         return JsonConvert.SerializeObject(entity, EntityWriter);
      }

      /// <summary>
      /// Name and value of every readable instance property of a parameter object (anonymous types
      /// have getters only), in declaration order. A dictionary is taken as it is.
      /// </summary>
      internal static IDictionary<string, object> ReadParameters(object parameters)
      {
         var values = new Dictionary<string, object>();
         if (parameters == null)
         {
            return values;
         }
         var dictionary = parameters as IDictionary<string, object>;
         if (dictionary != null)
         {
            foreach (var pair in dictionary)
            {
               values[pair.Key] = pair.Value;
            }
            return values;
         }
         foreach (PropertyInfo info in parameters.GetType().GetProperties(AnyInstance))
         {
            if (info.GetIndexParameters().Length == 0 && info.GetGetMethod(true) != null && !values.ContainsKey(info.Name))
            {
               values[info.Name] = info.GetValue(parameters, null);
            }
         }
         return values;
      }

      internal static string SerializeParameters(IDictionary<string, object> values)
      {
         return JsonConvert.SerializeObject(values);
      }

      internal static HttpContent JsonContent(string json)
      {
         return new StringContent(json, Encoding.UTF8, "application/json");
      }

      /// <summary>
      /// Maps every instance property with a getter and a setter, whatever their access, and creates
      /// objects through a parameterless constructor of any access.
      /// </summary>
      private class EntityContractResolver : DefaultContractResolver
      {
         protected override JsonObjectContract CreateObjectContract(Type objectType)
         {
            JsonObjectContract contract = base.CreateObjectContract(objectType);
            if (!objectType.IsAbstract && objectType.GetConstructor(AnyInstance, null, Type.EmptyTypes, null) != null)
            {
               contract.DefaultCreator = () => Activator.CreateInstance(objectType, true);
               contract.DefaultCreatorNonPublic = false;
            }
            return contract;
         }

         protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
         {
            var properties = new List<JsonProperty>();
            var names = new HashSet<string>();
            foreach (PropertyInfo info in type.GetProperties(AnyInstance))
            {
               if (info.GetIndexParameters().Length > 0 || info.GetGetMethod(true) == null || info.GetSetMethod(true) == null)
               {
                  continue;
               }
               // A property hidden by one of a derived class comes later; the first one wins.
               if (!names.Add(info.Name))
               {
                  continue;
               }
               JsonProperty property = CreateProperty(info, memberSerialization);
               property.Readable = true;
               property.Writable = true;
               property.Ignored = false;
               property.ValueProvider = new ReflectionValueProvider(info);
               properties.Add(property);
            }
            return properties;
         }
      }
   }
}

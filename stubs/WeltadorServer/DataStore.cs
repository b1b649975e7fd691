// Replacement for the business system's OData services, for running and testing the add-in here:
// the data behind them, held in memory for the server's life (loaded from the data file), the
// rows an export stages through $batch, and the functions and actions src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using static WeltadorServer.ODataText;

namespace WeltadorServer
{
   /// <summary>
   /// Rows are plain JSON objects named like the add-in's entity properties. Properties whose names
   /// start with "_" are the server's own (e.g. "_NoAccess" on a Project) and are never sent.
   /// Not thread-safe: the host locks around every call.
   /// </summary>
   internal sealed class DataStore
   {
      private const string MSP = "MspIntegration";
      private const string STRUCTURE = "SubProjectActivitySet";
      private const string RESOURCES = "ProjectResourceSet";
      private const string ALLOCATIONS = "ActivityResources";
      private const string LINKS = "ActivityDependencies";

      private static readonly Dictionary<string, string[]> ServiceSets = new Dictionary<string, string[]>
      {
         { "ProjectIntegration", new[] { "Project" } },
         { "ActivityDependencyIntegration", new[] { LINKS } },
         { "ActivityResourceAssignmentIntegration", new[] { ALLOCATIONS } },
         { MSP, new[] { STRUCTURE, RESOURCES, "ActivityResourceSet", "ResourceCostGeneralSet", "ResourceCostProjectSet" } },
      };

      /// <summary>Sets an export inserts into through $batch (MspIntegration only).</summary>
      private static readonly string[] StagingSets = { "MspTaskSet", "MspResourceSet", "MspActivityResourceSet", "MspActivityConstraintSet", "MspActivityDependencySet" };

      private static readonly string[] Functions = { "CheckProjectExist", "CheckSubProjectExist", "GetEarlyDates" };

      /// <summary>Fields an export sends for an activity and SetStructure takes over.</summary>
      private static readonly string[] ExportedActivityFields = { "Note", "EarlyStart", "EarlyFinish", "ActualStart", "ActualFinish", "LateStart", "LateFinish" };

      /// <summary>Upper-case constraint names sent by export → the spelling the rows hold.</summary>
      private static readonly Dictionary<string, string> ConstraintNames = new Dictionary<string, string>
      {
         { "START_NOT_EARLIER_THAN", "StartNotEarlierThan" },
         { "END_NOT_LATER_THAN", "EndNotLaterThan" },
         { "MUST_START_ON", "MustStartOn" },
         { "MUST_END_ON", "MustEndOn" },
         { "AS_LATE_AS_POSSIBLE", "AsLateAsPossible" },
      };

      private readonly Dictionary<string, List<JObject>> sets = new Dictionary<string, List<JObject>>();

      /// <summary>Project id (normalized) → staging set → rows, until ClearSession.</summary>
      private readonly Dictionary<string, Dictionary<string, List<JObject>>> staged = new Dictionary<string, Dictionary<string, List<JObject>>>();

      /// <summary>Sign-in session → project of its last ClearSession (its export).</summary>
      private readonly Dictionary<object, string> exportProjects = new Dictionary<object, string>();

      private double nextActivitySeq;

      internal Dictionary<string, string> Users { get; } = new Dictionary<string, string>();

      internal DataStore(string dataFile)
      {
         var root = (JObject)ParseJson(File.ReadAllText(dataFile));
         foreach (JObject user in root["Users"])
         {
            Users[(string)user["Name"]] = (string)user["Password"];
         }
         foreach (JProperty set in ((JObject)root["Sets"]).Properties())
         {
            sets[set.Name] = set.Value.Children<JObject>().ToList();
         }
         foreach (string name in ServiceSets.Values.SelectMany(s => s).Where(s => s != "ActivityResourceSet"))
         {
            if (!sets.ContainsKey(name))
            {
               sets[name] = new List<JObject>();
            }
         }
         nextActivitySeq = Rows(STRUCTURE).Select(r => Num(r, "ActivitySeq") ?? 0).DefaultIfEmpty(0).Max() + 1;
      }

      internal bool HasService(string service)
      {
         return ServiceSets.ContainsKey(service);
      }

      internal bool IsFunction(string service, string name)
      {
         return service == MSP && Functions.Contains(name);
      }

      private List<JObject> Rows(string set)
      {
         return sets[set];
      }

      /// <summary>Ids compare trimmed and upper-case; several parts join into one key.</summary>
      private static string Key(params string[] parts)
      {
         return string.Join("\u0001", parts.Select(p => (p ?? string.Empty).Trim().ToUpperInvariant()));
      }

      private static JObject Public(JObject row)
      {
         var copy = (JObject)row.DeepClone();
         foreach (JProperty own in copy.Properties().Where(p => p.Name.StartsWith("_")).ToList())
         {
            own.Remove();
         }
         return copy;
      }

      /// <summary>A whole number as an integer JSON value (1005, not 1005.0).</summary>
      private static JToken Number(double? value)
      {
         if (value == null)
         {
            return JValue.CreateNull();
         }
         double v = value.Value;
         return v == Math.Floor(v) && Math.Abs(v) < 1e15 ? new JValue((long)v) : new JValue(v);
      }

      private static ServiceError NotFound(string what)
      {
         return new ServiceError(404, "NOT_FOUND", "Resource", what + " was not found.");
      }

      private static ServiceError Bad(string name, string text)
      {
         return new ServiceError(400, "INVALID_DATA", name, text);
      }

      #region Reading

      private List<JObject> SetRows(string service, string set)
      {
         if (!ServiceSets[service].Contains(set))
         {
            throw NotFound("Entity set " + set + " of " + service);
         }
         if (set == "ActivityResourceSet")
         {
            // A project's resources that have at least one allocation.
            var allocated = new HashSet<string>(Rows(ALLOCATIONS).Select(a => Key(Str(a, "ProjectId"), Str(a, "ResourceId"), Str(a, "ResourceTypeClient"))));
            return Rows(RESOURCES).Where(r => allocated.Contains(Key(Str(r, "ProjectId"), Str(r, "ResourceId"), Str(r, "ResourceTypeClient")))).ToList();
         }
         return Rows(set);
      }

      /// <summary>Every row of the set matching the filter (all rows without one), in stored order.</summary>
      internal List<JObject> Query(string service, string set, string filter)
      {
         IEnumerable<JObject> rows = SetRows(service, set);
         if (!string.IsNullOrWhiteSpace(filter))
         {
            rows = rows.Where(ParseFilter(filter));
         }
         return rows.Select(Public).ToList();
      }

      /// <summary>One row by key; only Project has one (ProjectId).</summary>
      internal JObject Find(string service, string set, string key)
      {
         List<JObject> rows = SetRows(service, set);
         if (set != "Project")
         {
            throw new ServiceError(404, "NOT_FOUND", "Resource", "Entity set " + set + " cannot be read by key.");
         }
         JObject row = rows.FirstOrDefault(r => Str(r, "ProjectId") == key);
         if (row == null)
         {
            throw NotFound("Project " + key);
         }
         return Public(row);
      }

      /// <summary>The Project row with exactly this id (as Project('id') finds it).</summary>
      private JObject ProjectRow(string projectId)
      {
         return Rows("Project").FirstOrDefault(r => projectId != null && Str(r, "ProjectId") == projectId);
      }

      private JObject FindActivity(string project, string subProject, string activityNo)
      {
         if (string.IsNullOrWhiteSpace(activityNo))
         {
            return null;
         }
         string key = Key(project, subProject, activityNo);
         return Rows(STRUCTURE).FirstOrDefault(r => Key(Str(r, "ProjectId"), Str(r, "SubprojectId"), Str(r, "ActivityNo")) == key);
      }

      /// <summary>
      /// A function's result: a JValue (sent as {"value": …}), a JObject (sent as itself), or null
      /// for no content.
      /// </summary>
      internal JToken CallFunction(string name, IDictionary<string, string> args)
      {
         string projectId;
         args.TryGetValue("projectId", out projectId);
         if (name == "CheckProjectExist")
         {
            return new JValue(ProjectRow(projectId) != null ? "True" : "False");
         }
         if (name == "CheckSubProjectExist")
         {
            bool any = ProjectRow(projectId) != null && Rows(STRUCTURE).Any(r => Key(Str(r, "ProjectId")) == Key(projectId));
            return new JValue(any ? "True" : "False");
         }

         // GetEarlyDates: earliest EarlyStart and latest EarlyFinish of the project's activities.
         List<JObject> activities = Rows(STRUCTURE).Where(r => projectId != null && Key(Str(r, "ProjectId")) == Key(projectId) && !string.IsNullOrWhiteSpace(Str(r, "ActivityNo"))).ToList();
         string start = Extreme(activities, "EarlyStart", -1);
         string finish = Extreme(activities, "EarlyFinish", 1);
         // A date the project has none of is left out of the answer.
         JObject dates = new JObject();
         if (start != null)
         {
            dates["StartDate"] = start;
         }
         if (finish != null)
         {
            dates["FinishDate"] = finish;
         }
         return dates;
      }

      /// <summary>A row sent again under the same key replaces the earlier one in its place.</summary>
      private static void AddOrReplace(List<JObject> rows, Dictionary<string, int> indexByKey, string key, JObject row)
      {
         int index;
         if (indexByKey.TryGetValue(key, out index))
         {
            rows[index] = row;
         }
         else
         {
            indexByKey[key] = rows.Count;
            rows.Add(row);
         }
      }

      /// <summary>The stored text of the earliest (sign -1) or latest (sign 1) date of a field.</summary>
      private static string Extreme(List<JObject> rows, string field, int sign)
      {
         string best = null;
         DateTimeOffset bestValue = default(DateTimeOffset);
         foreach (JObject row in rows)
         {
            DateTimeOffset value;
            string text = Str(row, field);
            if (text != null && DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out value))
            {
               if (best == null || value.CompareTo(bestValue) * sign > 0)
               {
                  best = text;
                  bestValue = value;
               }
            }
         }
         return best;
      }

      #endregion

      #region Batch staging

      /// <summary>
      /// Stages one change set's inserts, all or none. Each row belongs to the project named by its
      /// ProjectId (ProjectID, FromProjectId); rows naming none (export's Resource rows) to the
      /// export the sign-in session opened with ClearSession.
      /// </summary>
      internal void Stage(string service, List<KeyValuePair<string, JObject>> inserts, object session)
      {
         string sessionProject;
         exportProjects.TryGetValue(session, out sessionProject);
         var checkedRows = new List<Tuple<string, string, JObject>>();
         foreach (KeyValuePair<string, JObject> insert in inserts)
         {
            string set = StagingSets.FirstOrDefault(s => s == insert.Key);
            if (service != MSP || set == null)
            {
               throw Bad("Batch", "Entity set " + insert.Key + " of " + service + " takes no inserts.");
            }
            string project = Str(insert.Value, "ProjectId") ?? Str(insert.Value, "FromProjectId") ?? sessionProject;
            if (string.IsNullOrWhiteSpace(project))
            {
               throw Bad(set, "A row of " + set + " names no project, and no export was started with ClearSession.");
            }
            checkedRows.Add(Tuple.Create(Key(project), set, insert.Value));
         }
         foreach (Tuple<string, string, JObject> row in checkedRows)
         {
            Dictionary<string, List<JObject>> projectStage;
            if (!staged.TryGetValue(row.Item1, out projectStage))
            {
               staged[row.Item1] = projectStage = new Dictionary<string, List<JObject>>();
            }
            if (!projectStage.ContainsKey(row.Item2))
            {
               projectStage[row.Item2] = new List<JObject>();
            }
            projectStage[row.Item2].Add(row.Item3);
         }
      }

      /// <summary>What is staged for a project in a set (every page since ClearSession).</summary>
      private List<JObject> Staged(string project, string set)
      {
         Dictionary<string, List<JObject>> projectStage;
         List<JObject> rows;
         if (staged.TryGetValue(Key(project), out projectStage) && projectStage.TryGetValue(set, out rows))
         {
            return rows;
         }
         return new List<JObject>();
      }

      #endregion

      #region Actions

      /// <summary>
      /// Runs an action for a sign-in session; returns its text (SetActivityResources' warning) or
      /// null.
      /// </summary>
      internal string CallAction(string service, string name, JObject args, object session)
      {
         if (service != MSP)
         {
            throw NotFound("Action " + name + " of " + service);
         }
         string key = Str(args, "Key");
         switch (name)
         {
            case "CheckAccessToEntireProject":
               CheckAccess(Str(args, "projectId"));
               return null;
            case "ClearSession":
               staged.Remove(Key(key));
               exportProjects[session] = key;
               return null;
            case "SetProject":
               SetProject(args);
               return null;
            case "SetStructure":
               SetStructure(RequireProject(key));
               return null;
            case "SetResources":
               SetResources(RequireProject(key));
               return null;
            case "SetActivityResources":
               return SetActivityResources(RequireProject(key), string.Equals(Str(args, "Resource_Assignment_Warning"), "TRUE", StringComparison.OrdinalIgnoreCase));
            case "SetActivityConstraints":
               SetActivityConstraints(RequireProject(key));
               return null;
            case "SetActivityDependencies":
               SetActivityDependencies(RequireProject(key));
               return null;
            default:
               throw NotFound("Action " + name);
         }
      }

      private string RequireProject(string projectId)
      {
         JObject row = ProjectRow(projectId);
         if (row == null)
         {
            throw new ServiceError(404, "PROJECT_NOT_FOUND", "Project", "Project " + projectId + " does not exist.");
         }
         return Str(row, "ProjectId");
      }

      private void CheckAccess(string projectId)
      {
         JObject row = ProjectRow(projectId);
         if (row != null && (bool?)Field(row, "_NoAccess") == true)
         {
            throw new ServiceError(403, "PROJECT_ACCESS", "ProjectAccess", "You do not have access to every sub-project and activity of project " + Str(row, "ProjectId") + ".");
         }
      }

      /// <summary>Name, description and the dates that are sent (a null date is left alone).</summary>
      private void SetProject(JObject args)
      {
         JObject row = ProjectRow(RequireProject(Str(args, "Project_ID")));
         row["Name"] = Copy(args, "Name");
         row["Description"] = Copy(args, "Description");
         foreach (string date in new[] { "StartDate", "FinishDate" })
         {
            if (Field(args, date) != null)
            {
               row[date] = Copy(args, date);
            }
         }
      }

      /// <summary>
      /// Rebuilds the project's structure from the staged MspTask rows, in the order sent (parent
      /// before child). Rows matched by SubprojectId + ActivityNo keep their ActivitySeq and the
      /// fields only the server holds; rows not sent go, with their allocations and links.
      /// </summary>
      private void SetStructure(string project)
      {
         // The last of several rows with one key wins, at the first one's place.
         var sent = new List<JObject>();
         var sentIndex = new Dictionary<string, int>();
         foreach (JObject row in Staged(project, "MspTaskSet"))
         {
            AddOrReplace(sent, sentIndex, Key(Str(row, "SubprojectId"), Str(row, "ActivityNo")), row);
         }
         if (sent.Count == 0)
         {
            return;
         }

         List<JObject> all = Rows(STRUCTURE);
         List<JObject> old = all.Where(r => Key(Str(r, "ProjectId")) == Key(project)).ToList();
         var oldByKey = new Dictionary<string, JObject>();
         foreach (JObject row in old)
         {
            string key = Key(Str(row, "SubprojectId"), Str(row, "ActivityNo"));
            if (!oldByKey.ContainsKey(key))
            {
               oldByKey[key] = row;
            }
         }

         var paths = new Dictionary<string, string>();
         var built = new List<JObject>();
         double seq = nextActivitySeq;
         foreach (JObject row in sent)
         {
            string subProject = Str(row, "SubprojectId");
            string activityNo = Str(row, "ActivityNo");
            bool isActivity = !string.IsNullOrWhiteSpace(activityNo);
            if (string.IsNullOrWhiteSpace(subProject))
            {
               throw Bad("MspTask", "Row " + Str(row, "Description") + " has no sub-project id.");
            }
            string path;
            if (isActivity)
            {
               if (!paths.TryGetValue(Key(subProject), out path))
               {
                  throw Bad("MspTask", "Sub-project " + subProject + " of activity " + activityNo + " was not sent before it.");
               }
               path += "^" + activityNo;
            }
            else
            {
               string parent = Str(row, "ParentSubprojectId");
               if (string.IsNullOrWhiteSpace(parent))
               {
                  path = "^" + subProject;
               }
               else if (paths.TryGetValue(Key(parent), out path))
               {
                  path += "^" + subProject;
               }
               else
               {
                  throw Bad("MspTask", "Parent sub-project " + parent + " of sub-project " + subProject + " was not sent before it.");
               }
               paths[Key(subProject)] = path;
            }

            JObject was;
            JObject result;
            if (oldByKey.TryGetValue(Key(subProject, activityNo), out was))
            {
               result = (JObject)was.DeepClone();
            }
            else
            {
               result = new JObject { ["ActivitySeq"] = Number(isActivity ? seq++ : 0) };
            }
            result["ProjectId"] = project;
            result["SubprojectId"] = subProject;
            result["ParentSubprojectId"] = Copy(row, "ParentSubprojectId");
            result["ActivityNo"] = isActivity ? activityNo : null;
            result["Description"] = Copy(row, "Description");
            if (isActivity)
            {
               foreach (string field in ExportedActivityFields)
               {
                  result[field] = Copy(row, field);
               }
            }
            result["TotalKeyPath"] = path + "^";
            built.Add(result);
         }

         nextActivitySeq = seq;
         var keptSeqs = new HashSet<double>(built.Select(r => Num(r, "ActivitySeq") ?? 0));
         var goneSeqs = new HashSet<double>(old.Select(r => Num(r, "ActivitySeq") ?? 0).Where(s => s > 0 && !keptSeqs.Contains(s)));
         int at = old.Count > 0 ? all.IndexOf(old[0]) : all.Count;
         var oldSet = new HashSet<JObject>(old);
         all.RemoveAll(r => oldSet.Contains(r));
         all.InsertRange(Math.Min(at, all.Count), built);
         Rows(ALLOCATIONS).RemoveAll(r => goneSeqs.Contains(Num(r, "ActivitySeq") ?? -1));
         Rows(LINKS).RemoveAll(r => goneSeqs.Contains(Num(r, "PredecessorActivitySeq") ?? -1) || goneSeqs.Contains(Num(r, "SuccessorActivitySeq") ?? -1));
      }

      /// <summary>Adds or updates the project's resources (key ResourceId + ResourceTypeClient).</summary>
      private void SetResources(string project)
      {
         foreach (JObject row in Staged(project, "MspResourceSet"))
         {
            string id = (Str(row, "ResourceId") ?? string.Empty).Trim();
            if (id.Length == 0)
            {
               continue;
            }
            string key = Key(project, id, Str(row, "ResourceTypeClient"));
            JObject resource = Rows(RESOURCES).FirstOrDefault(r => Key(Str(r, "ProjectId"), Str(r, "ResourceId"), Str(r, "ResourceTypeClient")) == key);
            if (resource == null)
            {
               resource = new JObject { ["ProjectId"] = project, ["ResourceId"] = id, ["ResourceTypeClient"] = Copy(row, "ResourceTypeClient"), ["Description"] = null, ["Category"] = null };
               Rows(RESOURCES).Add(resource);
            }
            resource["Description"] = Copy(row, "Description");
         }
      }

      /// <summary>
      /// Applies the staged DELETE and INSERT rows in order. An allocation of a resource the
      /// project doesn't have (or of an unknown activity) is skipped and, with the warning flag,
      /// named in the returned text.
      /// </summary>
      private string SetActivityResources(string project, bool warn)
      {
         var warnings = new List<string>();
         List<JObject> allocations = Rows(ALLOCATIONS);
         foreach (JObject row in Staged(project, "MspActivityResourceSet"))
         {
            string subProject = Str(row, "SubprojectId");
            string activityNo = Str(row, "ActivityNo");
            string resourceId = (Str(row, "ResourceId") ?? string.Empty).Trim();
            string type = Str(row, "ResourceTypeClient");
            string status = (Str(row, "Status") ?? string.Empty).Trim().ToUpperInvariant();
            JObject activity = FindActivity(project, subProject, activityNo);
            if (activity == null)
            {
               warnings.Add("Activity " + subProject + "/" + activityNo + " does not exist in project " + project + ".");
               continue;
            }
            double seq = Num(activity, "ActivitySeq") ?? 0;
            Func<JObject, bool> ofActivity = a => Key(Str(a, "ProjectId")) == Key(project) && Num(a, "ActivitySeq") == seq;
            string resourceKey = Key(resourceId, type);
            if (status == "DELETE")
            {
               bool everyResource = resourceId == "#" && type == "#";
               allocations.RemoveAll(a => ofActivity(a) && (everyResource || Key(Str(a, "ResourceId"), Str(a, "ResourceTypeClient")) == resourceKey));
            }
            else if (status == "INSERT")
            {
               if (!Rows(RESOURCES).Any(r => Key(Str(r, "ProjectId"), Str(r, "ResourceId"), Str(r, "ResourceTypeClient")) == Key(project, resourceId, type)))
               {
                  warnings.Add("Resource " + resourceId + " (" + type + ") on activity " + subProject + "/" + activityNo + " is not a resource of project " + project + ".");
                  continue;
               }
               JObject allocation = allocations.FirstOrDefault(a => ofActivity(a) && Key(Str(a, "ResourceId"), Str(a, "ResourceTypeClient")) == resourceKey);
               if (allocation == null)
               {
                  allocation = new JObject
                  {
                     ["ProjectId"] = project,
                     ["ActivitySeq"] = Number(seq),
                     ["SubprojectId"] = Str(activity, "SubprojectId"),
                     ["ActivityNo"] = Str(activity, "ActivityNo"),
                     ["ResourceId"] = resourceId,
                     ["ResourceTypeClient"] = type,
                     ["QtyPlanned"] = null,
                     ["QtyUsed"] = 0,
                  };
                  allocations.Add(allocation);
               }
               allocation["QtyPlanned"] = Copy(row, "QtyPlanned");
            }
            else
            {
               throw Bad("ResourceAssignment", "Unknown status '" + status + "' for activity " + subProject + "/" + activityNo + ".");
            }
         }
         return warn && warnings.Count > 0 ? string.Join("\r\n", warnings.Distinct()) : null;
      }

      /// <summary>Writes ConstraintTypeDb and ConstraintDate on the activities; no type clears them.</summary>
      private void SetActivityConstraints(string project)
      {
         foreach (JObject row in Staged(project, "MspActivityConstraintSet"))
         {
            JObject activity = FindActivity(project, Str(row, "SubProjectID"), Str(row, "ActivityNo"));
            if (activity == null)
            {
               continue;
            }
            string name;
            if (ConstraintNames.TryGetValue((Str(row, "ConstraintType") ?? string.Empty).Trim().ToUpperInvariant(), out name))
            {
               activity["ConstraintTypeDb"] = name;
               // As late as possible carries no date.
               activity["ConstraintDate"] = name == "AsLateAsPossible" ? JValue.CreateNull() : Copy(row, "ConstraintDate");
            }
            else
            {
               activity["ConstraintTypeDb"] = null;
               activity["ConstraintDate"] = null;
            }
         }
      }

      /// <summary>
      /// Replaces the project's links with the staged ones; each end is found by project,
      /// sub-project and activity no (links to unknown activities are skipped, a repeated pair
      /// keeps the last).
      /// </summary>
      private void SetActivityDependencies(string project)
      {
         var links = new List<JObject>();
         var byPair = new Dictionary<string, int>();
         foreach (JObject row in Staged(project, "MspActivityDependencySet"))
         {
            string fromProject = Str(row, "FromProjectId") ?? project;
            string toProject = Str(row, "ToProjectId") ?? project;
            JObject from = FindActivity(fromProject, Str(row, "FromSubProjectId"), Str(row, "FromActivityNo"));
            JObject to = FindActivity(toProject, Str(row, "ToSubProjectId"), Str(row, "ToActivityNo"));
            if (from == null || to == null)
            {
               continue;
            }
            var link = new JObject
            {
               ["ProjectId"] = project,
               ["PredecessorProjectId"] = Str(from, "ProjectId"),
               ["PredecessorActivitySeq"] = Number(Num(from, "ActivitySeq")),
               ["FromSubProjectId"] = Str(from, "SubprojectId"),
               ["FromActivityNo"] = Str(from, "ActivityNo"),
               ["SuccessorProjectId"] = Str(to, "ProjectId"),
               ["SuccessorActivitySeq"] = Number(Num(to, "ActivitySeq")),
               ["ToSubProjectId"] = Str(to, "SubprojectId"),
               ["ToActivityNo"] = Str(to, "ActivityNo"),
               ["DependencyTypeDb"] = Str(row, "DependencyTypeDb") ?? Str(row, "DependencyType"),
               ["LagInHours"] = Number(Num(row, "LagInHours") ?? 0),
            };
            AddOrReplace(links, byPair, Key(Str(link, "PredecessorActivitySeq"), Str(link, "SuccessorActivitySeq")), link);
         }
         if (links.Count == 0 && Staged(project, "MspActivityDependencySet").Count == 0)
         {
            return;
         }
         Rows(LINKS).RemoveAll(r => Key(Str(r, "PredecessorProjectId")) == Key(project) || Key(Str(r, "SuccessorProjectId")) == Key(project));
         Rows(LINKS).AddRange(links);
      }

      #endregion
   }
}

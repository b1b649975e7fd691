// Stand-in for Microsoft.Office.Interop.MSProject (the interop library of Microsoft Project), for
// running and testing the add-in here: a plan with its task rows, resources, links, assignments
// and task tables. The fields marked [JsonProperty] are what a plan file holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Microsoft.Office.Interop.MSProject
{
   [JsonObject(MemberSerialization.OptIn)]
   public class Project
   {
      [JsonProperty] internal string name = "Project1";
      [JsonProperty] internal string title;
      [JsonProperty] internal string company = "";
      [JsonProperty] internal string manager = "";
      [JsonProperty] internal string comments = "";
      [JsonProperty] internal DateTime projectStart = DateTime.Today.AddHours(8);
      [JsonProperty] internal DateTime? projectFinish;
      [JsonProperty] internal double hoursPerDay = 8;
      [JsonProperty] internal PjUnit defaultDurationUnits = PjUnit.pjDay;
      [JsonProperty] internal PjTaskFixedType defaultTaskType = PjTaskFixedType.pjFixedUnits;
      [JsonProperty] internal bool autoLinkTasks;
      [JsonProperty] internal bool autoTrack;
      [JsonProperty] internal bool manuallyScheduledTasksAutoRespectLinks = true;
      [JsonProperty] internal string currentTable = "Entry";
      [JsonProperty] internal List<Table> tables = new List<Table>();
      [JsonProperty] internal Dictionary<string, string> customFieldNames = new Dictionary<string, string>();
      [JsonProperty] internal List<Task> tasks = new List<Task>();
      /// <summary>Rows (1-based) left blank in the task list: the plan's Tasks yield null there, as the host program's do.</summary>
      [JsonProperty] internal List<int> blankRows = new List<int>();
      [JsonProperty] internal List<TaskDependency> links = new List<TaskDependency>();
      [JsonProperty] internal List<Resource> resources = new List<Resource>();
      [JsonProperty] internal List<Assignment> assignments = new List<Assignment>();

      internal _MSProject application;
      internal string path;
      internal bool saved = true;
      internal int nextTaskUniqueID = 1;
      internal int nextResourceUniqueID = 1;
      private Task summaryTask;
      private readonly Calendar calendar = new Calendar();

      internal Project()
      {
      }

      /// <summary>Links the loaded or new plan's parts to it and fills in what a plan always has.</summary>
      internal void Attach(_MSProject application, string path)
      {
         this.application = application;
         this.path = path;
         summaryTask = new Task { project = this, outlineLevel = 0 };
         if (FindTable("Entry") == null)
         {
            Table entry = new Table { name = "Entry" };
            foreach (string field in new[] { "ID", "Indicators", "Name", "Duration", "Start", "Finish", "Predecessors", "ResourceNames" })
            {
               entry.fields.Add(new TableField { field = field });
            }
            tables.Insert(0, entry);
         }

         foreach (Task task in tasks)
         {
            task.project = this;
            if (task.start == default(DateTime))
            {
               task.start = projectStart;
            }
            if (task.finish < task.start)
            {
               task.finish = task.start;
            }
            if (task.uniqueID <= 0)
            {
               task.uniqueID = Math.Max(tasks.Max(t => t.uniqueID), 0) + 1;
            }
         }
         nextTaskUniqueID = tasks.Select(t => t.uniqueID).DefaultIfEmpty(0).Max() + 1;

         foreach (Resource resource in resources)
         {
            resource.project = this;
            if (resource.uniqueID <= 0)
            {
               resource.uniqueID = Math.Max(resources.Max(r => r.uniqueID), 0) + 1;
            }
            resource.FillCostRateTables();
         }
         nextResourceUniqueID = resources.Select(r => r.uniqueID).DefaultIfEmpty(0).Max() + 1;

         links.RemoveAll(l => TaskByUniqueID(l.from) == null || TaskByUniqueID(l.to) == null);
         links.ForEach(l => l.project = this);
         assignments.RemoveAll(a => TaskByUniqueID(a.taskUniqueID) == null || ResourceByUniqueID(a.resourceUniqueID) == null);
         assignments.ForEach(a => a.project = this);
         saved = true;
      }

      /// <summary>Every change made through the stand-in's members marks the plan as unsaved.</summary>
      internal void Changed()
      {
         saved = false;
      }

      internal Table FindTable(string tableName)
      {
         return tables.FirstOrDefault(t => t.name == tableName);
      }

      internal Task TaskByUniqueID(int uniqueID)
      {
         return tasks.FirstOrDefault(t => t.uniqueID == uniqueID);
      }

      internal Resource ResourceByUniqueID(int uniqueID)
      {
         return resources.FirstOrDefault(r => r.uniqueID == uniqueID);
      }

      /// <summary>The project summary task: outline level 0, parent of the level-1 rows.</summary>
      internal Task SummaryTask
      {
         get { return summaryTask; }
      }

      public Tasks Tasks
      {
         get { return new Tasks(this, tasks); }
      }

      public ResourceCollection Resources
      {
         get { return new ResourceCollection(this); }
      }

      public Tables TaskTables
      {
         get { return new Tables(tables); }
      }

      public List TaskTableList
      {
         get { return new List(tables.Select(t => t.name)); }
      }

      public string CurrentTable
      {
         get { return currentTable; }
      }

      public string Name
      {
         get { return name; }
         set { name = value; Changed(); }
      }

      public object Title
      {
         get { return title ?? name; }
      }

      public object Comments
      {
         get { return comments; }
      }

      /// <summary>
      /// This stub only reads ProjectStart, while Project's ProjectStart property can also be set.
      /// </summary>
      public object ProjectStart
      {
         get { return projectStart; }
      }

      public object ProjectFinish
      {
         get { return projectFinish ?? projectStart; }
      }

      /// <summary>
      /// This stub only reads HoursPerDay, while Project's HoursPerDay can also be set; the value
      /// comes only from the plan file or the default of 8.
      /// </summary>
      public double HoursPerDay
      {
         get { return hoursPerDay; }
      }

      public int NumberOfTasks
      {
         get { return tasks.Count; }
      }

      public int NumberOfResources
      {
         get { return resources.Count; }
      }

      /// <summary>True after opening or saving, false after any change.</summary>
      public bool Saved
      {
         // This stub only reads Saved, while Project's Saved property can also be set by the
         // caller.
         get { return saved; }
      }

      public Calendar Calendar
      {
         get { return calendar; }
      }

      public PjUnit DefaultDurationUnits
      {
         get { return defaultDurationUnits; }
         set { defaultDurationUnits = value; Changed(); }
      }

      public PjTaskFixedType DefaultTaskType
      {
         get { return defaultTaskType; }
         set { defaultTaskType = value; Changed(); }
      }

      public bool AutoLinkTasks
      {
         get { return autoLinkTasks; }
         set { autoLinkTasks = value; Changed(); }
      }

      public bool AutoTrack
      {
         get { return autoTrack; }
         set { autoTrack = value; Changed(); }
      }

      public bool ManuallyScheduledTasksAutoRespectLinks
      {
         get { return manuallyScheduledTasksAutoRespectLinks; }
         set { manuallyScheduledTasksAutoRespectLinks = value; Changed(); }
      }
   }

   /// <summary>The plan's working calendar (Monday to Friday, HoursPerDay a day); opaque.</summary>
   public class Calendar
   {
      /// <summary>
      /// This stub's Calendar has no members at all, while Project's Calendar object exposes its
      /// name, working weekdays and exceptions.
      /// </summary>
      internal Calendar()
      {
      }
   }

   /// <summary>Task rows in order (a plan's tasks, or a task's outline children).</summary>
   public class Tasks : IEnumerable<Task>
   {
      private readonly Project project;
      private readonly List<Task> items;

      internal Tasks(Project project, List<Task> items)
      {
         this.project = project;
         this.items = items;
      }

      public int Count
      {
         get { return items.Count; }
      }

      /// <summary>
      /// Inserts a new task at row before (at the end when before is past the last row). It takes
      /// the outline level of the row it pushes down (or of the last row) and starts at the
      /// project start.
      /// </summary>
      public Task Add(string name, int before)
      {
         List<Task> rows = project.tasks;
         int index = Math.Max(0, Math.Min(before - 1, rows.Count));
         Task task = new Task
         {
            project = project,
            uniqueID = project.nextTaskUniqueID++,
            name = name ?? "",
            start = project.projectStart,
            finish = project.projectStart,
            type = project.defaultTaskType
         };
         if (index < rows.Count)
         {
            task.outlineLevel = rows[index].outlineLevel;
         }
         else if (rows.Count > 0)
         {
            task.outlineLevel = rows[rows.Count - 1].outlineLevel;
         }
         rows.Insert(index, task);
         project.Changed();
         return task;
      }

      public IEnumerator<Task> GetEnumerator()
      {
         List<Task> rows = items.ToList();
         if (items == project.tasks)
         {
            foreach (int row in project.blankRows.OrderBy(r => r))
            {
               rows.Insert(Math.Min(Math.Max(row - 1, 0), rows.Count), null);
            }
         }
         return rows.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }

   public class ResourceCollection : IEnumerable<Resource>
   {
      private readonly Project project;

      internal ResourceCollection(Project project)
      {
         this.project = project;
      }

      /// <summary>Appends a resource; its initials are the first letter of its name.</summary>
      public Resource Add(string name)
      {
         // Project's Resources.Add also takes an optional Before position, but this stub has no
         // such argument and always appends at the end.
         Resource resource = new Resource
         {
            project = project,
            uniqueID = project.nextResourceUniqueID++,
            name = name ?? "",
            initials = string.IsNullOrEmpty(name) ? "" : name.Substring(0, 1)
         };
         resource.FillCostRateTables();
         project.resources.Add(resource);
         project.Changed();
         return resource;
      }

      public IEnumerator<Resource> GetEnumerator()
      {
         return project.resources.ToList().GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }

   /// <summary>
   /// This stub only enumerates the tables, while Project's Tables collection also has Count and a
   /// 1-based Item.
   /// </summary>
   public class Tables : IEnumerable<Table>
   {
      private readonly List<Table> items;

      internal Tables(List<Table> items)
      {
         this.items = items;
      }

      public IEnumerator<Table> GetEnumerator()
      {
         return items.ToList().GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }

   [JsonObject(MemberSerialization.OptIn)]
   public class Table
   {
      [JsonProperty] internal string name;
      [JsonProperty] internal List<TableField> fields = new List<TableField>();

      internal Table()
      {
      }

      public string Name
      {
         get { return name; }
      }

      public TableFields TableFields
      {
         get { return new TableFields(fields); }
      }
   }

   [JsonObject(MemberSerialization.OptIn)]
   internal class TableField
   {
      [JsonProperty] internal string field;
      [JsonProperty] internal string title;
   }

   /// <summary>
   /// This stub offers only Count, while Project's TableFields collection also has Item and Add.
   /// </summary>
   public class TableFields
   {
      private readonly List<TableField> items;

      internal TableFields(List<TableField> items)
      {
         this.items = items;
      }

      public int Count
      {
         get { return items.Count; }
      }
   }

   /// <summary>A list of names (the plan's task tables).</summary>
   public class List : IEnumerable
   {
      private readonly List<string> items;

      internal List(IEnumerable<string> items)
      {
         this.items = items.ToList();
      }

      public IEnumerator GetEnumerator()
      {
         return items.GetEnumerator();
      }
   }
}

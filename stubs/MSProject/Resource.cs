// Stand-in for Microsoft.Office.Interop.MSProject (the interop library of Microsoft Project), for
// running and testing the add-in here: resources with their cost rate tables and pay rates, and
// the assignments of resources to tasks (work in minutes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Microsoft.Office.Interop.MSProject
{
   [JsonObject(MemberSerialization.OptIn)]
   public class Resource
   {
      [JsonProperty] internal int uniqueID;
      [JsonProperty] internal string name = "";
      [JsonProperty] internal string initials = "";
      [JsonProperty] internal string text1 = "";
      [JsonProperty] internal string text5 = "";
      [JsonProperty] internal string group = "";
      [JsonProperty] internal List<CostRateTable> costRateTables = new List<CostRateTable>();

      internal Project project;

      internal Resource()
      {
      }

      /// <summary>Every resource has the cost rate tables A to E, each with at least one pay rate.</summary>
      internal void FillCostRateTables()
      {
         foreach (string tableName in new[] { "A", "B", "C", "D", "E" })
         {
            if (!costRateTables.Any(t => t.name == tableName))
            {
               costRateTables.Add(new CostRateTable { name = tableName });
            }
         }
         costRateTables = costRateTables.OrderBy(t => t.name).ToList();
         foreach (CostRateTable table in costRateTables)
         {
            table.resource = this;
            if (table.payRates.Count == 0)
            {
               table.payRates.Add(new PayRate());
            }
            table.payRates.ForEach(r => r.table = table);
         }
      }

      private void Set(ref string field, string value)
      {
         field = value ?? "";
         project.Changed();
      }

      public int ID
      {
         get { return project.resources.IndexOf(this) + 1; }
      }

      public int UniqueID
      {
         get { return uniqueID; }
      }

      public string Name { get => name; set => Set(ref name, value); }
      public string Initials { get => initials; set => Set(ref initials, value); }
      public string Text1 { get => text1; set => Set(ref text1, value); }
      public string Text5 { get => text5; set => Set(ref text5, value); }
      public string Group { get => group; set => Set(ref group, value); }

      public Assignments Assignments
      {
         get { return new Assignments(project, null, this); }
      }

      public CostRateTables CostRateTables
      {
         get { return new CostRateTables(costRateTables); }
      }
   }

   /// <summary>
   /// This stub only enumerates the tables, while Project's CostRateTables collection also has
   /// Count and Item.
   /// </summary>
   public class CostRateTables : IEnumerable<CostRateTable>
   {
      private readonly List<CostRateTable> items;

      internal CostRateTables(List<CostRateTable> items)
      {
         this.items = items;
      }

      public IEnumerator<CostRateTable> GetEnumerator()
      {
         return items.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }

   [JsonObject(MemberSerialization.OptIn)]
   public class CostRateTable
   {
      [JsonProperty] internal string name;
      [JsonProperty] internal List<PayRate> payRates = new List<PayRate>();

      internal Resource resource;

      internal CostRateTable()
      {
      }

      public string Name
      {
         get { return name; }
      }

      public PayRates PayRates
      {
         get { return new PayRates(this); }
      }
   }

   /// <summary>A cost rate table's pay rates, 1-based.</summary>
   public class PayRates
   {
      private readonly CostRateTable table;

      internal PayRates(CostRateTable table)
      {
         this.table = table;
      }

      public int Count
      {
         get { return table.payRates.Count; }
      }

      public PayRate this[int index]
      {
         get { return table.payRates[index - 1]; }
      }

      /// <summary>Appends a pay rate effective from the date (none: from the start).</summary>
      public PayRate Add(DateTime? effectiveDate, double? standardRate)
      {
         // Project's PayRates.Add also takes an overtime rate and a per-use cost, but this stub's
         // Add has no such arguments and keeps only the standard rate.
         PayRate rate = new PayRate { effectiveDate = effectiveDate, standardRate = standardRate ?? 0, table = table };
         table.payRates.Add(rate);
         table.resource.project.Changed();
         return rate;
      }
   }

   [JsonObject(MemberSerialization.OptIn)]
   public class PayRate
   {
      [JsonProperty] internal DateTime? effectiveDate;
      [JsonProperty] internal double standardRate;

      internal CostRateTable table;

      internal PayRate()
      {
      }

      /// <summary>Removes the pay rate; a table's first pay rate cannot be deleted.</summary>
      public void Delete()
      {
         int index = table.payRates.IndexOf(this);
         if (index == 0)
         {
            throw new InvalidOperationException("The first pay rate of a cost rate table cannot be deleted.");
         }
         if (index > 0)
         {
            table.payRates.RemoveAt(index);
            table.resource.project.Changed();
         }
      }
   }

   /// <summary>The assignments of a task or of a resource, 1-based.</summary>
   public class Assignments : IEnumerable<Assignment>
   {
      private readonly Project project;
      private readonly Task task;
      private readonly Resource resource;

      internal Assignments(Project project, Task task, Resource resource)
      {
         this.project = project;
         this.task = task;
         this.resource = resource;
      }

      private List<Assignment> Items
      {
         get
         {
            return project.assignments.Where(a => task != null ? a.taskUniqueID == task.uniqueID : a.resourceUniqueID == resource.uniqueID).ToList();
         }
      }

      public int Count
      {
         get { return Items.Count; }
      }

      public Assignment this[int index]
      {
         get { return Items[index - 1]; }
      }

      /// <summary>
      /// Assigns a resource (by its ID) to the task, or the resource to a task (by its ID), at full
      /// units: its work is the task's duration.
      /// </summary>
      public Assignment Add(object taskID, int resourceID)
      {
         // Project's Assignments.Add also takes a Units argument, but this stub has none, so every
         // assignment is at full units and its work equals the task's duration.
         Task assignedTask = task ?? project.tasks[Convert.ToInt32(taskID) - 1];
         Resource assignedResource = resource ?? project.resources[resourceID - 1];
         if (project.assignments.Any(a => a.taskUniqueID == assignedTask.uniqueID && a.resourceUniqueID == assignedResource.uniqueID))
         {
            throw new InvalidOperationException("The resource is already assigned to the task.");
         }

         Assignment assignment = new Assignment
         {
            project = project,
            taskUniqueID = assignedTask.uniqueID,
            resourceUniqueID = assignedResource.uniqueID,
            start = assignedTask.StartDate,
            finish = assignedTask.FinishDate,
            work = Convert.ToDouble(assignedTask.Duration)
         };
         project.assignments.Add(assignment);
         project.Changed();
         return assignment;
      }

      public IEnumerator<Assignment> GetEnumerator()
      {
         return Items.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }

   [JsonObject(MemberSerialization.OptIn)]
   public class Assignment
   {
      [JsonProperty("task")] internal int taskUniqueID;
      [JsonProperty("resource")] internal int resourceUniqueID;
      [JsonProperty] internal DateTime start;
      [JsonProperty] internal DateTime finish;
      [JsonProperty] internal double work;
      [JsonProperty] internal double actualWork;

      internal Project project;

      internal Assignment()
      {
      }

      public int ResourceUniqueID
      {
         get { return resourceUniqueID; }
      }

      public object Start
      {
         get { return start; }
         set { SetDate(ref start, value); }
      }

      public object Finish
      {
         get { return finish; }
         set { SetDate(ref finish, value); }
      }

      /// <summary>Minutes; takes minutes or a text such as "8 hrs".</summary>
      public object Work
      {
         get { return work; }
         set { work = Values.ToMinutes(value, project.hoursPerDay, PjFormatUnit.pjHours, out _); project.Changed(); }
      }

      public object ActualWork
      {
         get { return actualWork; }
         set { actualWork = Values.ToMinutes(value, project.hoursPerDay, PjFormatUnit.pjHours, out _); project.Changed(); }
      }

      private void SetDate(ref DateTime field, object value)
      {
         DateTime? date = Values.ToDate(value);
         if (date.HasValue)
         {
            field = date.Value;
            project.Changed();
         }
      }

      /// <summary>Removes the assignment from its task and its resource; both stay.</summary>
      public void Delete()
      {
         if (project.assignments.Remove(this))
         {
            project.Changed();
         }
      }
   }
}

// Stand-in for Microsoft.Office.Interop.MSProject (the interop library of Microsoft Project), for
// running and testing the add-in here: a task row and the links between tasks. Outline parent,
// children, number and summary follow from the rows' order and outline levels; durations, work,
// lag and slack are minutes; an unset actual, baseline or constraint date reads "NA".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace Microsoft.Office.Interop.MSProject
{
   [JsonObject(MemberSerialization.OptIn)]
   public class Task
   {
      [JsonProperty] internal int uniqueID;
      [JsonProperty] internal string name = "";
      [JsonProperty] internal short outlineLevel = 1;
      [JsonProperty] internal string notes = "";
      [JsonProperty] internal string text1 = "";
      [JsonProperty] internal string text2 = "";
      [JsonProperty] internal string text4 = "";
      [JsonProperty] internal string text5 = "";
      [JsonProperty] internal string text6 = "";
      [JsonProperty] internal string text7 = "";
      [JsonProperty] internal string text11 = "";
      [JsonProperty] internal double number1;
      [JsonProperty] internal double number4;
      [JsonProperty] internal double number5;
      [JsonProperty] internal double number6;
      [JsonProperty] internal double number7;
      [JsonProperty] internal double number8;
      [JsonProperty] internal PjTaskFixedType type;
      [JsonProperty] internal bool effortDriven;
      [JsonProperty] internal DateTime start;
      [JsonProperty] internal DateTime finish;
      [JsonProperty] internal double duration;
      [JsonProperty] internal DateTime? actualStart;
      [JsonProperty] internal DateTime? actualFinish;
      [JsonProperty] internal double actualWork;
      [JsonProperty] internal int percentComplete;
      [JsonProperty] internal DateTime? baselineStart;
      [JsonProperty] internal DateTime? baselineFinish;
      [JsonProperty] internal PjConstraint constraintType;
      [JsonProperty] internal DateTime? constraintDate;
      // Computed by Project's scheduler, which the stand-in does not have: a plan file may hold
      // them; otherwise the late dates are the task's dates and the slack is zero.
      [JsonProperty] internal DateTime? lateStart;
      [JsonProperty] internal DateTime? lateFinish;
      [JsonProperty] internal double freeSlack;
      [JsonProperty] internal double totalSlack;

      internal Project project;

      internal Task()
      {
      }

      private void Set<T>(ref T field, T value)
      {
         field = value;
         project.Changed();
      }

      private int Row
      {
         get { return project.tasks.IndexOf(this); }
      }

      /// <summary>The rows below this one with a higher outline level (all rows for the project summary task).</summary>
      private List<Task> Descendants
      {
         get
         {
            List<Task> rows = project.tasks;
            List<Task> result = new List<Task>();
            for (int i = Row + 1; i < rows.Count && rows[i].outlineLevel > OutlineLevel; i++)
            {
               result.Add(rows[i]);
            }
            return result;
         }
      }

      public int ID
      {
         get { return Row + 1; }
      }

      public int UniqueID
      {
         get { return uniqueID; }
      }

      public string Name
      {
         get { return this == project.SummaryTask ? Convert.ToString(project.Title) : name; }
         set { Set(ref name, value ?? ""); }
      }

      public string Notes { get => notes; set => Set(ref notes, value ?? ""); }
      public string Text1 { get => text1; set => Set(ref text1, value ?? ""); }
      public string Text2 { get => text2; set => Set(ref text2, value ?? ""); }
      public string Text4 { get => text4; set => Set(ref text4, value ?? ""); }
      public string Text5 { get => text5; set => Set(ref text5, value ?? ""); }
      public string Text6 { get => text6; set => Set(ref text6, value ?? ""); }
      public string Text7 { get => text7; set => Set(ref text7, value ?? ""); }
      public string Text11 { get => text11; set => Set(ref text11, value ?? ""); }
      public double Number1 { get => number1; set => Set(ref number1, value); }
      public double Number4 { get => number4; set => Set(ref number4, value); }
      public double Number5 { get => number5; set => Set(ref number5, value); }
      public double Number6 { get => number6; set => Set(ref number6, value); }
      public double Number7 { get => number7; set => Set(ref number7, value); }
      public double Number8 { get => number8; set => Set(ref number8, value); }
      public PjTaskFixedType Type { get => type; set => Set(ref type, value); }

      /// <summary>
      /// Setting it moves the task's subtasks by the same number of levels; the level is kept
      /// between 1 and one more than the row above.
      /// </summary>
      public short OutlineLevel
      {
         get { return outlineLevel; }
         set
         {
            int row = Row;
            if (row < 0)
            {
               return;
            }
            short highest = row == 0 ? (short)1 : (short)(project.tasks[row - 1].outlineLevel + 1);
            short level = Math.Max((short)1, Math.Min(value, highest));
            int shift = level - outlineLevel;
            foreach (Task descendant in Descendants)
            {
               descendant.outlineLevel = (short)(descendant.outlineLevel + shift);
            }
            Set(ref outlineLevel, level);
         }
      }

      /// <summary>The nearest row above with a lower level; for level 1 the project summary task.</summary>
      public Task OutlineParent
      {
         get
         {
            if (this == project.SummaryTask)
            {
               return null;
            }
            for (int i = Row - 1; i >= 0; i--)
            {
               if (project.tasks[i].outlineLevel < outlineLevel)
               {
                  return project.tasks[i];
               }
            }
            return project.SummaryTask;
         }
      }

      public Tasks OutlineChildren
      {
         get { return new Tasks(project, Descendants.Where(t => t.outlineLevel == OutlineLevel + 1).ToList()); }
      }

      /// <summary>The position in the outline, e.g. "1.2.3" (the project summary task is "0").</summary>
      public string OutlineNumber
      {
         get
         {
            if (this == project.SummaryTask)
            {
               return "0";
            }
            List<int> numbers = new List<int>();
            foreach (Task task in project.tasks)
            {
               while (numbers.Count > task.outlineLevel)
               {
                  numbers.RemoveAt(numbers.Count - 1);
               }
               while (numbers.Count < task.outlineLevel)
               {
                  numbers.Add(0);
               }
               numbers[numbers.Count - 1]++;
               if (task == this)
               {
                  break;
               }
            }
            return string.Join(".", numbers);
         }
      }

      /// <summary>True when the task has subtasks.</summary>
      public object Summary
      {
         get { return Descendants.Count > 0; }
      }

      /// <summary>A summary task spans its subtasks.</summary>
      public object Start
      {
         get { return StartDate; }
         set { SetDate(ref start, value); }
      }

      public object Finish
      {
         get { return FinishDate; }
         set { SetDate(ref finish, value); }
      }

      internal DateTime StartDate
      {
         get
         {
            List<Task> descendants = Descendants;
            if (descendants.Count > 0)
            {
               return Leaves(descendants).Min(t => t.start);
            }
            return this == project.SummaryTask ? project.projectStart : start;
         }
      }

      internal DateTime FinishDate
      {
         get
         {
            List<Task> descendants = Descendants;
            if (descendants.Count > 0)
            {
               return Leaves(descendants).Max(t => t.finish);
            }
            return this == project.SummaryTask ? Convert.ToDateTime(project.ProjectFinish) : finish;
         }
      }

      /// <summary>The rows of the list that have no subtasks (the last row never has).</summary>
      private static IEnumerable<Task> Leaves(List<Task> rows)
      {
         return rows.Where((t, i) => i == rows.Count - 1 || rows[i + 1].outlineLevel <= t.outlineLevel);
      }

      /// <summary>Start and Finish always hold a date: "" or "NA" leaves them as they are.</summary>
      private void SetDate(ref DateTime field, object value)
      {
         DateTime? date = Values.ToDate(value);
         if (date.HasValue)
         {
            Set(ref field, date.Value);
         }
      }

      /// <summary>Minutes; takes a number of minutes or a text such as "2 days". A summary task's is its span in working time.</summary>
      public object Duration
      {
         get
         {
            if (Descendants.Count > 0)
            {
               return Values.WorkingMinutes(StartDate, FinishDate, project.hoursPerDay);
            }
            return duration;
         }
         set
         {
            PjFormatUnit defaultUnit = project.defaultDurationUnits == PjUnit.pjHour ? PjFormatUnit.pjHours : PjFormatUnit.pjDays;
            Set(ref duration, Values.ToMinutes(value, project.hoursPerDay, defaultUnit, out _));
         }
      }

      public object ActualStart
      {
         get { return Values.DateOrNA(actualStart); }
         set { Set(ref actualStart, Values.ToDate(value)); }
      }

      public object ActualFinish
      {
         get { return Values.DateOrNA(actualFinish); }
         set { Set(ref actualFinish, Values.ToDate(value)); }
      }

      public object BaselineStart
      {
         get { return Values.DateOrNA(baselineStart); }
         set { Set(ref baselineStart, Values.ToDate(value)); }
      }

      public object BaselineFinish
      {
         get { return Values.DateOrNA(baselineFinish); }
         set { Set(ref baselineFinish, Values.ToDate(value)); }
      }

      public object LateStart
      {
         get { return lateStart ?? StartDate; }
      }

      public object LateFinish
      {
         get { return lateFinish ?? FinishDate; }
      }

      public object FreeSlack
      {
         get { return freeSlack; }
      }

      public object TotalSlack
      {
         get { return totalSlack; }
      }

      public object ActualWork
      {
         get { return actualWork; }
         set { Set(ref actualWork, Values.ToMinutes(value, project.hoursPerDay, PjFormatUnit.pjHours, out _)); }
      }

      public object EffortDriven
      {
         get { return effortDriven; }
         set { Set(ref effortDriven, Convert.ToBoolean(value)); }
      }

      /// <summary>
      /// Whole percent, 0 to 100. Above 0 an unset actual start becomes the start, at 100 an unset
      /// actual finish becomes the finish.
      /// </summary>
      public object PercentComplete
      {
         get { return percentComplete; }
         set
         {
            int percent = (int)Math.Round(Convert.ToDouble(value, CultureInfo.CurrentCulture));
            Set(ref percentComplete, Math.Max(0, Math.Min(100, percent)));
            if (percentComplete > 0 && !actualStart.HasValue)
            {
               actualStart = StartDate;
            }
            if (percentComplete == 100 && !actualFinish.HasValue)
            {
               actualFinish = FinishDate;
            }
         }
      }

      /// <summary>
      /// A PjConstraint (or its number). As soon/late as possible clear the constraint date; the
      /// dated types without a date take the start (start constraints) or finish.
      /// </summary>
      public object ConstraintType
      {
         get { return constraintType; }
         set
         {
            PjConstraint constraint = (PjConstraint)Convert.ToInt32(value);
            Set(ref constraintType, constraint);
            if (constraint == PjConstraint.pjASAP || constraint == PjConstraint.pjALAP)
            {
               constraintDate = null;
            }
            else if (!constraintDate.HasValue)
            {
               constraintDate = constraint == PjConstraint.pjMSO || constraint == PjConstraint.pjSNET ? StartDate : FinishDate;
            }
         }
      }

      public object ConstraintDate
      {
         get { return Values.DateOrNA(constraintDate); }
         set { Set(ref constraintDate, Values.ToDate(value)); }
      }

      public Assignments Assignments
      {
         get { return new Assignments(project, this, null); }
      }

      /// <summary>The links that end or start at this task.</summary>
      public TaskDependencies TaskDependencies
      {
         get { return new TaskDependencies(project.links.Where(l => l.from == uniqueID || l.to == uniqueID).ToList()); }
      }

      /// <summary>
      /// The unique IDs of the predecessors, joined by the culture's list separator. Setting it
      /// replaces the task's predecessor links with finish-to-start links without lag.
      /// </summary>
      public string UniqueIDPredecessors
      {
         get
         {
            string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            return string.Join(separator, project.links.Where(l => l.to == uniqueID).Select(l => l.from.ToString(CultureInfo.InvariantCulture)));
         }
         set
         {
            char[] separators = (CultureInfo.CurrentCulture.TextInfo.ListSeparator + ",;").ToCharArray();
            List<int> predecessors = new List<int>();
            foreach (string part in (value ?? "").Split(separators, StringSplitOptions.RemoveEmptyEntries))
            {
               int predecessor = int.Parse(part.Trim(), CultureInfo.InvariantCulture);
               if (predecessor == uniqueID || project.TaskByUniqueID(predecessor) == null)
               {
                  throw new ArgumentException("\"" + part.Trim() + "\" is not another task's unique ID.");
               }
               if (!predecessors.Contains(predecessor))
               {
                  predecessors.Add(predecessor);
               }
            }

            project.links.RemoveAll(l => l.to == uniqueID);
            foreach (int predecessor in predecessors)
            {
               project.links.Add(new TaskDependency { project = project, from = predecessor, to = uniqueID });
            }
            project.Changed();
         }
      }

      /// <summary>Removes the task with its subtasks, their links and their assignments.</summary>
      public void Delete()
      {
         if (Row < 0)
         {
            return;
         }
         List<Task> removed = Descendants;
         removed.Add(this);
         HashSet<int> ids = new HashSet<int>(removed.Select(t => t.uniqueID));
         project.links.RemoveAll(l => ids.Contains(l.from) || ids.Contains(l.to));
         project.assignments.RemoveAll(a => ids.Contains(a.taskUniqueID));
         project.tasks.RemoveAll(t => ids.Contains(t.uniqueID));
         project.Changed();
      }
   }

   public class TaskDependencies : IEnumerable<TaskDependency>
   {
      private readonly List<TaskDependency> items;

      internal TaskDependencies(List<TaskDependency> items)
      {
         this.items = items;
      }

      public int Count
      {
         get { return items.Count; }
      }

      public IEnumerator<TaskDependency> GetEnumerator()
      {
         return items.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }

   /// <summary>A link from one task (predecessor) to another (successor).</summary>
   [JsonObject(MemberSerialization.OptIn)]
   public class TaskDependency
   {
      [JsonProperty] internal int from;
      [JsonProperty] internal int to;
      [JsonProperty] internal PjTaskLinkType type = PjTaskLinkType.pjFinishToStart;
      [JsonProperty] internal double lag;
      [JsonProperty] internal PjFormatUnit lagType = PjFormatUnit.pjDays;

      internal Project project;

      internal TaskDependency()
      {
      }

      public Task From
      {
         get { return project.TaskByUniqueID(from); }
      }

      public Task To
      {
         get { return project.TaskByUniqueID(to); }
      }

      public PjTaskLinkType Type
      {
         get { return type; }
         set { type = value; project.Changed(); }
      }

      /// <summary>Minutes when read; takes minutes or a duration text such as "-4 hrs", whose unit becomes LagType.</summary>
      public object Lag
      {
         get { return lag; }
         set
         {
            lag = Values.ToMinutes(value, project.hoursPerDay, lagType, out PjFormatUnit? unit);
            lagType = unit ?? lagType;
            project.Changed();
         }
      }

      public PjFormatUnit LagType
      {
         get { return lagType; }
      }

      /// <summary>Removes the link; a second call does nothing.</summary>
      public void Delete()
      {
         if (project.links.Remove(this))
         {
            project.Changed();
         }
      }
   }
}

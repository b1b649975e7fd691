// Stand-in for Microsoft.Office.Interop.MSProject (the interop library of Microsoft Project), for
// running and testing the add-in here: the application object. It holds the open plans, keeps the
// display settings the add-in switches, and reads and writes plans as plain JSON files of its own
// shape (FileOpen, FileSave).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Microsoft.Office.Interop.MSProject
{
   /// <summary>
   /// The application's members. Application inherits them, so an Application converts to
   /// _MSProject as the add-in expects.
   /// </summary>
   public class _MSProject
   {
      private PjGanttBarLink ganttBarLinks = PjGanttBarLink.pjToEndGanttBarLinks;
      private bool ganttShowBarSplits = true;
      private bool ganttShowDrawings = true;
      private bool alerts = true;
      private PjViewType currentView = PjViewType.pjGanttChartView;

      internal _MSProject()
      {
         Projects = new Projects(this);
      }

      public Projects Projects { get; }

      /// <summary>Null until a plan is opened or added.</summary>
      public Project ActiveProject { get; internal set; }

      public int LocaleID()
      {
         return CultureInfo.CurrentCulture.LCID;
      }

      public bool AutoLevel { get; set; }
      public bool ScreenUpdating { get; set; } = true;
      public PjCalculation Calculation { get; set; } = PjCalculation.pjAutomatic;
      public bool DisplayStatusBar { get; set; } = true;
      public bool DisplayEntryBar { get; set; } = true;
      public bool DisplayScrollBars { get; set; } = true;
      public bool DisplayAlerts { get; set; } = true;
      public bool DisplayNotesIndicator { get; set; } = true;
      public bool DisplayScheduleMessages { get; set; } = true;
      public bool DisplayOLEIndicator { get; set; } = true;
      public bool DisplayWizardErrors { get; set; } = true;
      public bool DisplayWizardScheduling { get; set; } = true;
      public bool AutomaticallyFillPhoneticFields { get; set; } = true;

      public void Alerts(bool show)
      {
         alerts = show;
      }

      public void GanttBarLinks(PjGanttBarLink links)
      {
         ganttBarLinks = links;
      }

      public void GanttShowBarSplits(bool show)
      {
         ganttShowBarSplits = show;
      }

      public void GanttShowDrawings(bool show)
      {
         ganttShowDrawings = show;
      }

      /// <summary>
      /// Applies a view. The current table stays as it is.
      /// </summary>
      public void ViewApplyEx(object name, object singlePane, object toggle, object splitPane, PjViewType viewType)
      {
         currentView = viewType;
      }

      /// <summary>Shows all outline levels; the stand-in has no collapsed rows.</summary>
      public void OutlineShowAllTasks()
      {
      }

      /// <summary>Fits a column of the current table; the stand-in has no column widths.</summary>
      public void ColumnBestFit(int column)
      {
      }

      /// <summary>Copies an item to another file; the stand-in has no global template.</summary>
      public void OrganizerMoveItem(object type, object fileName, object toFileName, object name, object fileType)
      {
      }

      /// <summary>The field's name, e.g. "Text1" or "PercentComplete".</summary>
      public string FieldConstantToFieldName(PjField field)
      {
         return field.ToString().Substring("pjTask".Length);
      }

      /// <summary>
      /// Edits a task table of the active plan. With create true it makes the table anew; every
      /// call appends the field named in newFieldName with the given title. Other arguments
      /// (widths, alignment, flags) have no effect here.
      /// </summary>
      public void TableEdit(string name, bool taskTable, object create, object overwriteExisting, object newName,
                            object fieldName, object newFieldName, object title, object width, object align,
                            object showInMenu, object lockFirstColumn, object dateFormat, object rowHeight,
                            object columnPosition, object alignTitle, object headerAutoRowHeightAdjustment, object wrapText)
      {
         if (!taskTable)
         {
            throw new NotSupportedException("The stand-in keeps task tables only.");
         }

         Project project = RequireProject();
         Table table = project.FindTable(name);
         if (Values.IsGiven(create) && Convert.ToBoolean(create))
         {
            if (table != null)
            {
               project.tables.Remove(table);
            }
            table = new Table { name = name };
            project.tables.Add(table);
         }
         else if (table == null)
         {
            throw new ArgumentException("The table \"" + name + "\" does not exist.");
         }

         if (Values.IsGiven(newFieldName) && !string.IsNullOrWhiteSpace(Convert.ToString(newFieldName)))
         {
            table.fields.Add(new TableField { field = Convert.ToString(newFieldName), title = Values.IsGiven(title) ? Convert.ToString(title) : null });
         }

         project.Changed();
      }

      public void TableApply(string name)
      {
         Project project = RequireProject();
         if (project.FindTable(name) == null)
         {
            throw new ArgumentException("The table \"" + name + "\" does not exist.");
         }

         project.currentTable = name;
         project.Changed();
      }

      public void CustomFieldRename(PjCustomField field, string newName)
      {
         Project project = RequireProject();
         project.customFieldNames[field.ToString()] = newName;
         project.Changed();
      }

      /// <summary>
      /// Sets the project information of the active plan: title, company, manager, comments, start
      /// and finish. Type.Missing leaves a field as it is; the other arguments have no effect here.
      /// </summary>
      public void ProjectSummaryInfo(object name, object title, object subject, object author, object company, object manager,
                                     object keywords, object comments, object start, object finish, object scheduleFrom,
                                     object currentDate, object calendar, object statusDate, object priority, object hyperlinkBase)
      {
         Project project = RequireProject();
         if (Values.IsGiven(title))
         {
            project.title = Convert.ToString(title);
         }
         if (Values.IsGiven(company))
         {
            project.company = Convert.ToString(company);
         }
         if (Values.IsGiven(manager))
         {
            project.manager = Convert.ToString(manager);
         }
         if (Values.IsGiven(comments))
         {
            project.comments = Convert.ToString(comments);
         }
         if (Values.IsGiven(start) && Values.ToDate(start).HasValue)
         {
            project.projectStart = Values.ToDate(start).Value;
         }
         if (Values.IsGiven(finish) && Values.ToDate(finish).HasValue)
         {
            project.projectFinish = Values.ToDate(finish).Value;
         }
         project.Changed();
      }

      /// <summary>A date as text in the current culture; no date gives "NA".</summary>
      public string DateFormat(DateTime? date)
      {
         return date.HasValue ? date.Value.ToString(CultureInfo.CurrentCulture) : Values.NA;
      }

      /// <summary>Working minutes between two dates (Monday to Friday, HoursPerDay a day).</summary>
      public int DateDifference(DateTime? start, DateTime? finish, object calendar)
      {
         if (!start.HasValue || !finish.HasValue)
         {
            return 0;
         }
         return (int)Math.Round(Values.WorkingMinutes(start.Value, finish.Value, HoursPerDay));
      }

      /// <summary>Minutes as duration text, e.g. "2 days" or "4 hrs", which Duration and Lag accept back.</summary>
      public string DurationFormat(object duration, object units)
      {
         return Values.FormatDuration(Convert.ToDouble(duration), Values.UnitOf(units), HoursPerDay);
      }

      /// <summary>
      /// When the active plan has changes, asks with the prompt whether to save it; Yes saves it.
      /// </summary>
      public void SaveProjectIfDirty(string prompt)
      {
         if (ActiveProject != null && !ActiveProject.Saved)
         {
            if (MessageBox.Show(prompt, "Microsoft Project", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
               FileSave();
            }
         }
      }

      /// <summary>Opens a plan file and makes it the active plan.</summary>
      public bool FileOpen(string name)
      {
         string path = Path.GetFullPath(name);
         Project project = JsonConvert.DeserializeObject<Project>(File.ReadAllText(path), JsonSettings);
         project.Attach(this, path);
         Projects.list.Add(project);
         ActiveProject = project;
         return true;
      }

      /// <summary>
      /// Writes the active plan to its file; a new plan goes to a file named after the project in
      /// the working directory.
      /// </summary>
      public bool FileSave()
      {
         Project project = RequireProject();
         if (project.path == null)
         {
            project.path = Path.Combine(Environment.CurrentDirectory, project.Name + ".json");
         }
         File.WriteAllText(project.path, JsonConvert.SerializeObject(project, JsonSettings));
         project.saved = true;
         return true;
      }

      internal static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
      {
         Formatting = Formatting.Indented,
         ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
         DateTimeZoneHandling = DateTimeZoneHandling.Unspecified,
         NullValueHandling = NullValueHandling.Ignore,
         ObjectCreationHandling = ObjectCreationHandling.Replace,
         Converters = { new StringEnumConverter() }
      };

      internal double HoursPerDay
      {
         get { return ActiveProject != null ? ActiveProject.HoursPerDay : 8; }
      }

      private Project RequireProject()
      {
         if (ActiveProject == null)
         {
            throw new InvalidOperationException("No plan is open.");
         }
         return ActiveProject;
      }
   }

   /// <summary>The host program's application object.</summary>
   public class Application : _MSProject
   {
      public Application()
      {
      }
   }

   public class Projects
   {
      private readonly _MSProject application;
      internal readonly List<Project> list = new List<Project>();

      internal Projects(_MSProject application)
      {
         this.application = application;
      }

      /// <summary>Adds a new empty plan and makes it the active one.</summary>
      public Project Add(bool displayProjectInfo)
      {
         Project project = new Project();
         project.name = "Project" + (list.Count + 1);
         project.Attach(application, null);
         list.Add(project);
         application.ActiveProject = project;
         return project;
      }
   }

   /// <summary>Conversions shared by the stand-in: dates, "NA", durations and working time.</summary>
   internal static class Values
   {
      internal const string NA = "NA";

      internal static bool IsGiven(object value)
      {
         return value != null && !(value is System.Reflection.Missing);
      }

      /// <summary>A date from a DateTime or a text in the current culture; null, "" and "NA" give null.</summary>
      internal static DateTime? ToDate(object value)
      {
         if (value == null || value is System.Reflection.Missing)
         {
            return null;
         }
         if (value is DateTime date)
         {
            return date;
         }
         string text = Convert.ToString(value, CultureInfo.CurrentCulture).Trim();
         if (text.Length == 0 || text.Equals(NA, StringComparison.OrdinalIgnoreCase))
         {
            return null;
         }
         return DateTime.Parse(text, CultureInfo.CurrentCulture);
      }

      internal static object DateOrNA(DateTime? date)
      {
         return date.HasValue ? (object)date.Value : NA;
      }

      internal static PjFormatUnit UnitOf(object units)
      {
         if (units is PjUnit unit)
         {
            return unit == PjUnit.pjHour ? PjFormatUnit.pjHours : PjFormatUnit.pjDays;
         }
         if (units is PjFormatUnit formatUnit)
         {
            return formatUnit;
         }
         return PjFormatUnit.pjDays;
      }

      private static double MinutesPer(PjFormatUnit unit, double hoursPerDay)
      {
         switch (unit)
         {
            case PjFormatUnit.pjMinutes:
               return 1;
            case PjFormatUnit.pjHours:
               return 60;
            case PjFormatUnit.pjWeeks:
               return 5 * hoursPerDay * 60;
            default:
               return hoursPerDay * 60;
         }
      }

      internal static string FormatDuration(double minutes, PjFormatUnit unit, double hoursPerDay)
      {
         double amount = minutes / MinutesPer(unit, hoursPerDay);
         string[] names = { "min", "hr", "day", "wk" };
         string name = names[(int)unit];
         return amount.ToString("0.#####", CultureInfo.CurrentCulture) + " " + (amount == 1 ? name : name + "s");
      }

      private static readonly Regex DurationText = new Regex(@"^\s*([-+]?)\s*([0-9]*[.,]?[0-9]+)\s*([a-zA-Z]*)\??\s*$");

      /// <summary>
      /// Minutes from a number (minutes) or a duration text such as "2 days", "-4 hrs", "30m";
      /// the unit of a text is returned too, a text without unit taking defaultUnit.
      /// </summary>
      internal static double ToMinutes(object value, double hoursPerDay, PjFormatUnit defaultUnit, out PjFormatUnit? textUnit)
      {
         textUnit = null;
         if (!(value is string text))
         {
            return Convert.ToDouble(value, CultureInfo.CurrentCulture);
         }

         Match match = DurationText.Match(text);
         if (!match.Success)
         {
            throw new FormatException("\"" + text + "\" is not a duration.");
         }

         double amount = double.Parse(match.Groups[2].Value, NumberStyles.Float, CultureInfo.CurrentCulture);
         string name = match.Groups[3].Value.ToLowerInvariant();
         PjFormatUnit unit;
         if (name.Length == 0)
         {
            unit = defaultUnit;
         }
         else if (name.StartsWith("m"))
         {
            unit = PjFormatUnit.pjMinutes;
         }
         else if (name.StartsWith("h"))
         {
            unit = PjFormatUnit.pjHours;
         }
         else if (name.StartsWith("d"))
         {
            unit = PjFormatUnit.pjDays;
         }
         else if (name.StartsWith("w"))
         {
            unit = PjFormatUnit.pjWeeks;
         }
         else
         {
            throw new FormatException("\"" + text + "\" has an unknown unit.");
         }

         textUnit = unit;
         double minutes = Math.Round(amount * MinutesPer(unit, hoursPerDay), 1);
         return match.Groups[1].Value == "-" ? -minutes : minutes;
      }

      /// <summary>
      /// Working minutes from start to finish: Monday to Friday, 08:00-12:00 and from 13:00 on
      /// until hoursPerDay hours are worked. Negative when finish is before start.
      /// </summary>
      internal static double WorkingMinutes(DateTime start, DateTime finish, double hoursPerDay)
      {
         if (finish < start)
         {
            return -WorkingMinutes(finish, start, hoursPerDay);
         }

         double minutes = 0;
         for (DateTime day = start.Date; day <= finish.Date; day = day.AddDays(1))
         {
            if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
            {
               continue;
            }
            double morning = Math.Min(4, hoursPerDay);
            minutes += Overlap(start, finish, day.AddHours(8), day.AddHours(8 + morning));
            if (hoursPerDay > 4)
            {
               minutes += Overlap(start, finish, day.AddHours(13), day.AddHours(13 + hoursPerDay - 4));
            }
         }
         return minutes;
      }

      private static double Overlap(DateTime start, DateTime finish, DateTime from, DateTime to)
      {
         DateTime begin = start > from ? start : from;
         DateTime end = finish < to ? finish : to;
         return end > begin ? (end - begin).TotalMinutes : 0;
      }
   }
}

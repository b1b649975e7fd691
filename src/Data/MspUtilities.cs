/*
 * Wraps a Microsoft Project Application for the add-in's data layer. It builds and applies a named
 * task table with titled custom-field columns, switches application and project settings off and
 * back on around work, and reads tasks, dependencies, resources, assignments and cost rate tables
 * out of the active project. CreateDefaultTable creates the table only when it is absent, then
 * applies it and renames the custom fields to the same titles the columns carry.
 * CalculationSettings(false) saves the calculation mode and AutoTrack in fields, and a later
 * CalculationSettings(true) puts them back, so the two calls work as a pair. The readers walk
 * ActiveProject at call time, drop null rows and filter on custom text fields; the dictionary
 * builders throw when two items produce the same key.
 */
using Microsoft.Office.Interop.MSProject;
using System;
using System.Collections.Generic;
using System.Linq;
using Exception = System.Exception;

namespace Weltador.Application.Prjmsp.Data
{
   /// <summary>
   /// Every instance member goes through myApplication.ActiveProject at the moment of the call, so
   /// results follow whichever project is active then, not the one that was active when the
   /// instance was built.
   /// </summary>
   public class MspUtilities
   {

      /// <summary>
      /// The Project application given to the constructor; every instance method works through it
      /// and nothing in the class replaces it.
      /// </summary>
      private Microsoft.Office.Interop.MSProject.Application myApplication;
      /// <summary>
      /// Null until the first CalculationSettings(false) stores the calculation mode here;
      /// CalculationSettings(true) restores it only when it has a value, and never clears it
      /// afterwards, so a later true call applies the same value again.
      /// </summary>
      private PjCalculation? calculationType;
      /// <summary>
      /// Holds the project's AutoTrack value saved by CalculationSettings(false), for the true call
      /// to restore.
      /// </summary>
      private bool? autoTrack;


      /// <summary>
      /// Initializes a new instance of MspUtilities by its parent
      /// </summary>
      /// <param name="application"></param>
      protected internal MspUtilities(Microsoft.Office.Interop.MSProject.Application application)
      {
         // Only stores the reference; no project is read here, and each method reads ActiveProject
         // when it runs.
         myApplication = application;
      }

      /// <summary>
      /// Creates the default MS table.
      /// </summary>
      internal void CreateDefaultTable()
      {
         // The catch below rethrows unchanged, so if a later column step throws, the table keeps
         // only the columns added before it, and the next call finds the table by name and skips
         // all column steps.
         try
         {
            bool tableExists = false;
            // Names are compared to the resource title with string.Equals, which is ordinal and
            // case-sensitive, so a table whose name differs only in letter case is not treated as
            // existing.
            foreach (string t in myApplication.ActiveProject.TaskTableList)
            {
               if (t.Equals(Properties.Resources.TableTitle))
               {
                  tableExists = true;
                  break;
               }
            }

            // When the table already exists, none of the column steps below run, so any edits a
            // user made to the existing table are kept.
            if (!tableExists)
            {
               // This is the only call that passes Create as true: it makes the task table, shows
               // it in the menu and gives it the task ID as its first field, left aligned. Every
               // later TableEdit call names the same table without Create and adds one more field
               // through the NewFieldName argument, so the order of these calls is the order in
               // which the fields are added.
               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskID),
                                       Type.Missing,
                                       Type.Missing,
                                       PjAlignment.pjLeft,
                                       true, //Show in menu
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               // Indicators and the manual scheduling mode field are added with no Title, so their
               // headers are whatever Project shows by default for those fields.
               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskIndicators),
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskManual),
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               // Text1 and Text2 are shown under resource titles. RenameCustomFields gives these
               // fields the same titles, and it also renames every other custom Text and Number
               // field that is titled in this method.
               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskText1),
                                       Properties.Resources.TableFieldSubProjectIdTitle,
                                       Type.Missing,
                                       PjAlignment.pjLeft,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskText2),
                                       Properties.Resources.TableFieldActivityIdTitle,
                                       Type.Missing,
                                       PjAlignment.pjLeft,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               // Built-in fields such as Name, Start and Finish only get a column title here;
               // their field names are not renamed anywhere in this class.
               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskName),
                                       Properties.Resources.TableFieldDescriptionTitle,
                                       Type.Missing,
                                       PjAlignment.pjLeft,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskStart),
                                       Properties.Resources.TableFieldEarlyStartTitle,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskFinish),
                                       Properties.Resources.TableFieldEarlyFinishTitle,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               // Actual start, actual finish and duration pass no Title and no alignment, so they
               // keep Project's default header and alignment.
               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskActualStart),
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskActualFinish),
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskDuration),
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               // Text6 and Text7 are left aligned like the other titled text columns, while the
               // numeric columns further down pass no alignment.
               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskText6),
                                       Properties.Resources.TableFieldResponsibleTitle,
                                       Type.Missing,
                                       PjAlignment.pjLeft,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskText7),
                                       Properties.Resources.TableFieldActivityStatusTitle,
                                       Type.Missing,
                                       PjAlignment.pjLeft,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               // Predecessors gets a custom title but no alignment, like the start and finish
               // columns.
               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskPredecessors),
                                       Properties.Resources.TableFieldPredecessorTitle,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               // The Notes column alone has its own try/catch that discards any exception, so a
               // failure here does not stop the remaining columns from being added; the table then
               // has no Notes column.
               try
               {
                  string strNotes = myApplication.FieldConstantToFieldName(PjField.pjTaskNotes);
                  // If Project returns a blank name for the notes field constant, the resource
                  // title is passed as the field name instead.
                  if (string.IsNullOrWhiteSpace(strNotes))
                  {
                     strNotes = Properties.Resources.TableFieldNotesTitle;
                  }

                  myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                          Type.Missing,
                                          Type.Missing,
                                          Type.Missing,
                                          Type.Missing,
                                          strNotes,
                                          Type.Missing,
                                          Type.Missing,
                                          PjAlignment.pjLeft,
                                          Type.Missing,
                                          Type.Missing,
                                          Type.Missing,
                                          Type.Missing,
                                          Type.Missing,
                                          Type.Missing,
                                          Type.Missing,
                                          Type.Missing);
               }
               catch (Exception)
               {
               }

               // The six Number fields are added in the order 1, 4, 5, 6, 7, 8, each with a cost
               // or hours title from the resources; Number2 and Number3 are not used in this
               // class.
               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskNumber1),
                                       Properties.Resources.TableFieldCostEstimatedTitle,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskNumber4),
                                       Properties.Resources.TableFieldHoursEstimatedTitle,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskNumber5),
                                       Properties.Resources.TableFieldHoursPlannedTitle,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskNumber6),
                                       Properties.Resources.TableFieldCostPlannedTitle,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskNumber7),
                                       Properties.Resources.TableFieldHoursActualTitle,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskNumber8),
                                       Properties.Resources.TableFieldCostActualTitle,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskPercentComplete),
                                       Properties.Resources.TableFieldProgressTitle,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing);

               // Text4 is the last field added. It is the only field call that also sets the
               // twelfth and seventeenth TableEdit arguments to true; its other arguments match
               // the other titled, left-aligned text columns.
               myApplication.TableEdit(Properties.Resources.TableTitle, true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       myApplication.FieldConstantToFieldName(PjField.pjTaskText4),
                                       Properties.Resources.TableFieldImportCommentsTitle,
                                       Type.Missing,
                                       PjAlignment.pjLeft,
                                       Type.Missing,
                                       true,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       Type.Missing,
                                       true,
                                       Type.Missing);

               // After all fields are added, the table is copied through the Organizer from the
               // active project to the file named by Globals.Const.TO_FILE_NAME. This runs only on
               // the creation path, so a table that already existed is not copied again.
               myApplication.OrganizerMoveItem(PjOrganizer.pjTables, myApplication.ActiveProject.Name, Globals.Const.TO_FILE_NAME, Properties.Resources.TableTitle, Type.Missing);
            }

            // Runs whether or not the table was just created; TableApply is skipped when the
            // active project already shows the table, using the same case-sensitive comparison as
            // the lookup above.
            if (!myApplication.ActiveProject.CurrentTable.Equals(Properties.Resources.TableTitle))
            {
               myApplication.TableApply(Properties.Resources.TableTitle);
            }

            // Renaming runs on every call, including when the table already existed, so the custom
            // fields get the resource titles again even if a user renamed them in between.
            RenameCustomFields();
         }
         catch (Exception)
         {
            throw;
         }
      }

      /// <summary>
      /// Gives the eleven custom fields used as titled columns in CreateDefaultTable the same
      /// titles there. strFieldName is set before each CustomFieldRename, so when a rename throws,
      /// the catch knows which title was being applied, shows a warning formatted with it and
      /// returns normally. The renames after the failing one are skipped, and no exception leaves
      /// the method in that case.
      /// </summary>
      private void RenameCustomFields()
      {
         // Starts empty, so if reading the first resource title throws, the catch sees length zero
         // and rethrows instead of warning.
         string strFieldName = string.Empty;

         try
         {
            strFieldName = Properties.Resources.TableFieldSubProjectIdTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskText1, strFieldName);

            strFieldName = Properties.Resources.TableFieldActivityIdTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskText2, strFieldName);

            strFieldName = Properties.Resources.TableFieldResponsibleTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskText6, strFieldName);

            strFieldName = Properties.Resources.TableFieldActivityStatusTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskText7, strFieldName);

            strFieldName = Properties.Resources.TableFieldCostEstimatedTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskNumber1, strFieldName);

            strFieldName = Properties.Resources.TableFieldHoursEstimatedTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskNumber4, strFieldName);

            strFieldName = Properties.Resources.TableFieldHoursPlannedTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskNumber5, strFieldName);

            strFieldName = Properties.Resources.TableFieldCostPlannedTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskNumber6, strFieldName);

            strFieldName = Properties.Resources.TableFieldHoursActualTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskNumber7, strFieldName);

            strFieldName = Properties.Resources.TableFieldCostActualTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskNumber8, strFieldName);

            strFieldName = Properties.Resources.TableFieldImportCommentsTitle;
            myApplication.CustomFieldRename(PjCustomField.pjCustomTaskText4, strFieldName);
         }
         catch (Exception)
         {
            // Example: if renaming Number4 to the hours estimated title throws, strFieldName holds
            // that title, the warning shows it, and Number5 through Text4 keep their current
            // names. An empty title makes the exception propagate instead.
            if (strFieldName.Length > 0)
            {
               Globals.PrjmspMessageBox.ShowWarning(Properties.Resources.Warning, string.Format(Properties.Resources.WarningDuplicateFieldName, strFieldName));
            }
            else
            {
               throw;
            }
         }
      }

      /// <summary>
      /// With state false, saves the calculation mode and AutoTrack, sets manual calculation, and
      /// turns off AutoTrack, automatic linking, the display bars, alerts, Gantt link lines,
      /// splits, drawings and phonetic filling. With state true, restores the saved mode and
      /// AutoTrack when they are present and turns the same settings back on.
      /// </summary>
      internal void CalculationSettings(bool state)
      {
         try
         {
            // The Gantt Chart view is applied first on both paths, so the Gantt calls further down
            // run with a Gantt view active.
            ApplyGanttChartView();
            myApplication.Alerts(state);
            if (state)
            {
               // When true is called with no earlier false, both saved values are null, and the
               // calculation mode and AutoTrack are left as they are.
               if (calculationType.HasValue)
               {
                  myApplication.Calculation = calculationType.Value;
               }
               if (autoTrack.HasValue)
               {
                  myApplication.ActiveProject.AutoTrack = autoTrack.Value;
               }
               myApplication.ActiveProject.AutoLinkTasks = state;
            }
            else
            {
               // If false is called twice with no true in between, the second call saves pjManual
               // and false, which the first call set, and the later true restores manual
               // calculation and AutoTrack off.
               calculationType = myApplication.Calculation;
               myApplication.Calculation = PjCalculation.pjManual;
               // AutoTrack is saved the same way and restored by the true branch.
               autoTrack = myApplication.ActiveProject.AutoTrack;
               myApplication.ActiveProject.AutoTrack = state;
               myApplication.ActiveProject.AutoLinkTasks = state;
            }
            // These display flags are set to state on both paths and are never saved, so a true
            // call always switches them on, whatever they were before the false call.
            myApplication.DisplayStatusBar = state;
            myApplication.DisplayEntryBar = state;
            myApplication.DisplayScrollBars = state;
            myApplication.DisplayAlerts = state;
            myApplication.DisplayNotesIndicator = state;
            myApplication.DisplayScheduleMessages = state;
            myApplication.DisplayOLEIndicator = state;
            myApplication.DisplayWizardErrors = state;
            myApplication.DisplayWizardScheduling = state;
            // True draws dependency links to the end of Gantt bars and false hides them; the
            // previous link style is not saved, so true always sets the to-end style.
            if (state)
            {
               myApplication.GanttBarLinks(PjGanttBarLink.pjToEndGanttBarLinks);
            }
            else
            {
               myApplication.GanttBarLinks(PjGanttBarLink.pjNoGanttBarLinks);
            }
            myApplication.GanttShowBarSplits(state);
            myApplication.GanttShowDrawings(state);
            myApplication.AutomaticallyFillPhoneticFields = state;
            myApplication.ActiveProject.AutoLinkTasks = state;
            // AutoLinkTasks and ManuallyScheduledTasksAutoRespectLinks follow state on both paths,
            // like the display flags, with no saved value.
            myApplication.ActiveProject.ManuallyScheduledTasksAutoRespectLinks = state;
         }
         catch (Exception)
         {
            throw;
         }
      }

      /// <summary>
      /// Copies the active project's tasks into a new list in collection order, skipping the null
      /// entries that Project returns for blank task rows.
      /// </summary>
      internal List<Task> GetTaskList()
      {
         try
         {
            List<Task> tasks = new List<Task>();

            foreach (Task t in myApplication.ActiveProject.Tasks)
            {
               if (t != null)
               {
                  tasks.Add(t);
               }
            }

            return tasks;
         }
         catch (Exception)
         {
            throw;
         }
      }

      internal Dictionary<String, Task> GetTaskDictionary()
      {
         try
         {
            // Keeps non-null tasks with a non-blank Text1 and keys each one by Text1, a hyphen and
            // Text2. Text2 is not checked, so a task with Text1 "A" and a blank or null Text2 gets
            // the key "A-". ToDictionary throws ArgumentException when two tasks share a key, and
            // the catch passes it on.
            return myApplication.ActiveProject.Tasks.Cast<Task>().Where(mt => mt != null && !string.IsNullOrWhiteSpace(mt.Text1)).ToDictionary(mt => mt.Text1 + "-" + mt.Text2);
         }
         catch (Exception)
         {
            throw;
         }
      }

      /// <summary>
      /// Returns tasks with a non-blank Text2. Null rows are left out, as in GetTaskList.
      /// </summary>
      internal List<Task> GetActivityTaskListFromActivityNo()
      {
         try
         {
            List<Task> tasks = new List<Task>();

            foreach (Task t in myApplication.ActiveProject.Tasks)
            {
               // Get only activities that have an Activity No
               if (t != null && !string.IsNullOrWhiteSpace(t.Text2))
               {
                  tasks.Add(t);
               }
            }

            return tasks;
         }
         catch (Exception)
         {
            throw;
         }
      }

      internal Dictionary<double, Task> GetActivityTaskDictionaryFromActivitySeq()
      {
         try
         {
            Dictionary<double, Task> tasks = new Dictionary<double, Task>();

            foreach (Task t in myApplication.ActiveProject.Tasks)
            {
               // Get only tasks that have an Activity Seq
               if (t != null && !string.IsNullOrWhiteSpace(t.Text11))
               {
                  tasks.Add(Convert.ToDouble(t.Text11), t);
               }
            }

            return tasks;
         }
         catch
         {
            throw;
         }
      }

      /// <summary>
      /// Returns non-null tasks with a non-blank Text11 whose ConstraintDate and ConstraintType are
      /// not null. The constraint properties are only checked for null, so no constraint type or
      /// date is left out because of its value.
      /// </summary>
      internal List<Task> GetActivityTaskWithConstraintList()
      {
         try
         {
            // Activities with constraint date and constraint type
            return myApplication.ActiveProject.Tasks.Cast<Task>().
                                 Where(c => c != null && !string.IsNullOrWhiteSpace(c.Text11) && //Activity Seq
                                            c.ConstraintDate != null &&
                                            c.ConstraintType != null).ToList();
         }
         catch
         {
            throw;
         }
      }

      /// <summary>
      /// For the given task, keeps the dependencies whose To end has the same UniqueID, so only
      /// links where this task is the successor are returned, and only when both ends have a
      /// non-blank Text2. Links where the task is the From end are dropped. A null msTask throws
      /// NullReferenceException, which the catch rethrows.
      /// </summary>
      internal static List<TaskDependency> GetActivityTaskDependencyList(Task msTask)
      {
         try
         {
            return msTask.TaskDependencies.Cast<TaskDependency>().
                          Where(d => !string.IsNullOrWhiteSpace(d.From.Text2) &&
                                     !string.IsNullOrWhiteSpace(d.To.Text2) &&
                                     d.To.UniqueID == msTask.UniqueID).ToList();
         }
         catch
         {
            throw;
         }
      }

      /// <summary>
      /// Method checks for null objects and being empty (maximum value) before converting the value. Minutes are converted to hours.
      /// </summary>
      /// <returns> Hours </returns>
      internal double GetMsLagInHours(TaskDependency msDependency)
      {
         double hours = 0;

         if (msDependency.Lag != null && !string.IsNullOrWhiteSpace(msDependency.Lag.ToString()))
         {
            hours = Convert.ToDouble(msDependency.Lag) / 60;
         }
         return hours;
      }

      /// <summary>
      /// Gathers the dependencies of every non-null task into one list in task order. Nothing
      /// removes repeats, so a dependency reported by more than one task's collection appears once
      /// per task. Unlike the static overload, it applies no Text2 filter and no direction filter.
      /// </summary>
      internal List<TaskDependency> GetActivityTaskDependencyList()
      {
         try
         {
            List<TaskDependency> taskDependencies = new List<TaskDependency>();

            foreach (Task t in myApplication.ActiveProject.Tasks)
            {
               if (t != null && t.TaskDependencies != null && t.TaskDependencies.Count > 0)
               {
                  taskDependencies.AddRange(t.TaskDependencies.Cast<TaskDependency>());
               }
            }

            return taskDependencies;
         }
         catch
         {
            throw;
         }
      }

      /// <summary>
      /// Keys resources from GetResourceList, so both Initials and Text1 are non-blank, by joining
      /// them with no separator: Initials "AB" and Text1 "7" give "AB7". Because there is no
      /// separator, "A" with "B7" gives the same key, and any repeated key makes ToDictionary throw
      /// ArgumentException.
      /// </summary>
      internal Dictionary<string, Resource> GetResourceDictionary()
      {
         try
         {
            return GetResourceList().ToDictionary(r => r.Initials + r.Text1);
         }
         catch
         {
            throw;
         }
      }

      /// <summary>
      /// Keeps only non-null resources whose Initials and Text1 are both non-blank, in collection
      /// order; GetResourceDictionary relies on this filter for its keys.
      /// </summary>
      internal List<Resource> GetResourceList()
      {
         try
         {
            List<Resource> resources = new List<Resource>();

            foreach (Resource r in myApplication.ActiveProject.Resources)
            {
               if (r != null && !string.IsNullOrWhiteSpace(r.Initials) && !string.IsNullOrWhiteSpace(r.Text1))
               {
                  resources.Add(r);
               }

            }

            return resources;
         }
         catch
         {
            throw;
         }
      }

      /// <summary>
      /// Looks for the first task with a non-blank Text5 and returns that value. Only if no task
      /// has one does it search the resources the same way. It returns null when neither has one,
      /// and a value found on a task always wins over a resource value.
      /// </summary>
      internal string GetMSProjectId()
      {
         try
         {
            String projectId = null;

            foreach (Task t in myApplication.ActiveProject.Tasks)
            {
               if (t != null && !string.IsNullOrWhiteSpace(t.Text5))
               {
                  projectId = t.Text5;
                  break;
               }
            }

            if (string.IsNullOrWhiteSpace(projectId))
            {
               foreach (Resource r in myApplication.ActiveProject.Resources)
               {
                  if (r != null && !string.IsNullOrWhiteSpace(r.Text5))
                  {
                     projectId = r.Text5;
                     break;
                  }
               }
            }

            return projectId;
         }
         catch (Exception)
         {
            throw;
         }
      }

      internal void SetColumnsWidth()
      {
         try
         {
            foreach (Table table in myApplication.ActiveProject.TaskTables)
            {
               // Stops at the first task table with the resource title; if there is none, nothing
               // is fitted and no error is raised.
               if (table.Name.Equals(Properties.Resources.TableTitle))
               {
                  // Iterate over the table's fields which "belong" to it
                  for (int j = 1; j <= table.TableFields.Count; j++)
                  {
                     // ColumnBestFit takes a column number in the table that is currently applied,
                     // not this Table object, with this table's field count as the loop bound. It
                     // fits this table's columns only while this table is the one shown, as
                     // CreateDefaultTable leaves it.
                     myApplication.ColumnBestFit(j);
                  }

                  // We only need to do this for the default table.
                  break;
               }
            }
         }
         catch (Exception)
         {
            throw;
         }
      }

      /// <summary>
      /// Returns the first cost rate table on the resource whose name equals
      /// Globals.Const.COST_RATE_TABLE_NAME, using a case-sensitive comparison, or null when none
      /// matches, so callers have to handle null.
      /// </summary>
      internal static CostRateTable GetCostRateTable(Resource msResource)
      {
         try
         {
            CostRateTable retVal = null;

            foreach (CostRateTable crt in msResource.CostRateTables)
            {
               if (crt.Name.Equals(Globals.Const.COST_RATE_TABLE_NAME))
               {
                  retVal = crt;
                  break;
               }
            }

            return retVal;
         }
         catch (Exception)
         {
            throw;
         }
      }

      internal void ApplyGanttChartView()
      {
         try
         {
            // Applies the Gantt Chart view type as a single pane, with divider position 0 and no
            // view name. CalculationSettings calls this at the start of every call.
            myApplication.ViewApplyEx(Type.Missing, true, Type.Missing, 0, PjViewType.pjGanttChartView);
         }
         catch (Exception)
         {
            throw;
         }
      }

      /// <summary>
      /// Copies the task's assignments into a new list in collection order. Unlike the task and
      /// resource readers, it does no null check on items, and a null msTask makes the Assignments
      /// access throw NullReferenceException, which the catch rethrows.
      /// </summary>
      internal static List<Assignment> GetActivityTaskAssignmentList(Task msTask)
      {
         try
         {
            List<Assignment> assignments = new List<Assignment>();

            foreach (Assignment a in msTask.Assignments)
            {
               assignments.Add(a);
            }

            return assignments;
         }
         catch (Exception)
         {
            throw;
         }
      }
   }
}

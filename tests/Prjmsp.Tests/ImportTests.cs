/*
 * Drives the import path. Import saves any open plan, runs ValidateBeforeImport and calls
 * MspImport.LoadProject with every part selected, and the tests then inspect the MS Project tasks,
 * assignments, dependencies and resources. Dump flattens a plan into one line per task, so two
 * imports, or an import and a re-import, compare as strings. Some tests change the server's data
 * through a TestServer callback before signing in, and one holds server.Gate to keep the project
 * request waiting while the worker is cancelled. ExportTests reuses Import and Activity for its
 * round trip.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using Newtonsoft.Json.Linq;
using Weltador.Application.Prjmsp.Data;
using WindowProgressInformation = Weltador.Application.Prjmsp.Entities.WindowProgressInformation;
using Weltador.Application.Prjmsp.Properties;
using Xunit;
using static Weltador.Application.Prjmsp.Globals.Enums;
using Application = Microsoft.Office.Interop.MSProject.Application;
using Task = Microsoft.Office.Interop.MSProject.Task;

namespace Prjmsp.Tests
{
   /// <summary>
   /// Import as frmProgress's DoWork runs it, against the server stand-in.
   /// </summary>
   public class ImportTests
   {
      /// <summary>
      /// actualHours defaults to true; the export round trip passes false.
      /// </summary>
      internal static void Import(Application application, string projectId, bool actualHours = true)
      {
         // The user saves the plan first; ValidateBeforeImport asks for that otherwise.
         if (application.ActiveProject != null)
         {
            application.FileSave();
         }
         Assert.True(ValidateImport.ValidateBeforeImport(application));
         var information = new WindowProgressInformation
         {
            WizardType = WizardType.Import, ProjectId = projectId, IsSubprojectStructureChecked = true, IsResourcesChecked = true,
            IsResourceAllocationsChecked = true, IsResourceActualHoursChecked = actualHours, IsConstraintsChecked = true, IsDependenciesChecked = true
         };
         var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
         // LoadProject runs on the calling thread, so the plan is complete when Import returns.
         new MspImport(Settings.Default.Connection, application).LoadProject(information, worker, new DoWorkEventArgs(WizardType.Import), new Utility(application));
      }

      internal static Task Activity(Application application, string activityNo)
      {
         // Single throws unless exactly one task has this activity number in Text2; summary rows
         // have an empty Text2 and never match a real number.
         return application.ActiveProject.Tasks.Cast<Task>().Single(t => t.Text2 == activityNo);
      }

      internal static string Dump(Application application)
      {
         // Null entries, which blank rows of a plan produce, are skipped, so a plan with blank
         // rows dumps the same as one without. Only links ending at the task are listed, each
         // once, by predecessor activity, type and lag; assignments give resource id, work and
         // actual work.
         return string.Join("\n", application.ActiveProject.Tasks.Cast<Task>().Where(t => t != null).Select(t =>
            string.Join("|", t.ID, t.OutlineLevel, t.Name, t.Text1, t.Text2, t.Text5, t.Text11, t.Number5, t.Number7, t.Start, t.Finish, t.ActualStart, t.ConstraintType, t.ConstraintDate, t.PercentComplete,
               string.Join(",", t.TaskDependencies.Cast<TaskDependency>().Where(d => d.To == t).Select(d => d.From.Text2 + ":" + d.Type + ":" + d.Lag)),
               string.Join(",", t.Assignments.Cast<Assignment>().Select(a => a.ResourceUniqueID + ":" + a.Work + ":" + a.ActualWork)))));
      }

      [Fact]
      public void ImportFillsThePlan()
      {
         using (var server = new TestServer())
         {
            server.SignIn();
            var application = new Application();
            Import(application, "PRJ100");

            Project project = application.ActiveProject;
            Assert.Equal("PRJ100", project.Name);
            Assert.Equal("Office building", project.Title);
            Assert.Equal(new DateTime(2024, 3, 4, 8, 0, 0), Convert.ToDateTime(project.ProjectStart));
            var rows = project.Tasks.Cast<Task>().Select(t => t.OutlineLevel + ":" + t.Text1 + ":" + t.Text2 + ":" + t.Text11).ToArray();
            // Subproject rows sit one level above their activities and have empty Text2 and
            // Text11. Text1 carries the subproject id on both kinds of row, and Text11 holds 1001
            // to 1004 for A10 to A40.
            Assert.Equal(new[] { "1:BUILD::", "2:BUILD:A10:1001", "2:BUILD:A20:1002", "2:INTERIOR::", "3:INTERIOR:A30:1003", "3:INTERIOR:A40:1004" }, rows);

            Task walls = Activity(application, "A20");
            Assert.Equal("Walls and roof", walls.Name);
            // Number5 is the 120 planned hours, while Work is in minutes: 120 × 60 = 7200, and the
            // 60 actual hours become 3600.
            Assert.Equal(120.0, walls.Number5);
            Assert.Equal(new DateTime(2024, 3, 18, 8, 0, 0), Convert.ToDateTime(walls.ActualStart));
            Assert.Equal(50, Convert.ToInt32(walls.PercentComplete));
            Assignment crew = walls.Assignments.Cast<Assignment>().Single();
            Assert.Equal(120 * 60.0, Convert.ToDouble(crew.Work));
            Assert.Equal(60 * 60.0, Convert.ToDouble(crew.ActualWork));

            Task electrical = Activity(application, "A30");
            Assert.Equal(PjConstraint.pjSNET, (PjConstraint)electrical.ConstraintType);
            Assert.Equal(new DateTime(2024, 4, 29, 8, 0, 0), Convert.ToDateTime(electrical.ConstraintDate));
            TaskDependency link = electrical.TaskDependencies.Cast<TaskDependency>().Single(d => d.To == electrical);
            Assert.Equal(walls, link.From);
            Assert.Equal(PjTaskLinkType.pjFinishToStart, link.Type);
            // The 16-hour lag arrives as 16 × 60 = 960 minutes.
            Assert.Equal(16 * 60.0, Convert.ToDouble(link.Lag));

            var resources = project.Resources.Cast<Resource>().Select(r => r.Initials + ":" + r.Text1 + ":" + r.Name + ":" + r.Group + ":" + MspUtilities.GetCostRateTable(r).PayRates.Count);
            // Text1 holds the resource type, and the last figure counts the pay rates in the
            // resource's cost rate table, 3 for CREW1.
            Assert.Equal(new[] { "CREW1:Crew:Construction crew:Construction:3", "CRANE:Equipment:Mobile crane:Machinery:2", "ELEC01:Person:Electrician:Electrical:2" }, resources);
         }
      }

      [Fact]
      public void ReimportChangesNothingTheServerKept()
      {
         using (var server = new TestServer())
         {
            server.SignIn();
            var application = new Application();
            Import(application, "PRJ100");
            string first = Dump(application);
            Import(application, "PRJ100");
            // A second import of unchanged data must leave every dumped field as it was, with no
            // duplicated tasks, links or assignments.
            Assert.Equal(first, Dump(application));
         }
      }

      [Fact]
      public void ReimportFollowsServerChanges()
      {
         // The application outlives both servers, so the second import updates the plan the first
         // one built.
         var application = new Application();
         using (var server = new TestServer())
         {
            server.SignIn();
            Import(application, "PRJ100");
         }
         // The callback edits the server's data before it starts: A40 and its allocation go, A20
         // is renamed, the link into A30 becomes start-to-start with 8 hours of lag, and one CREW1
         // cost row is dropped.
         using (var server = new TestServer(data =>
         {
            TestServer.Row(data, "SubProjectActivitySet", "ActivityNo", "A40").Remove();
            TestServer.Row(data, "ActivityResources", "ActivityNo", "A40").Remove();
            TestServer.Row(data, "SubProjectActivitySet", "ActivityNo", "A20")["Description"] = "Walls";
            JObject link = TestServer.Row(data, "ActivityDependencies", "ToActivityNo", "A30");
            link["LagInHours"] = 8;
            link["DependencyTypeDb"] = "START_TO_START";
            TestServer.Row(data, "ResourceCostGeneralSet", "ResourceId", "CREW1").Remove();
         }))
         {
            server.SignIn();
            Import(application, "PRJ100");
         }
         // Summary rows have an empty Text2 and are filtered out; A40 is gone from the plan as
         // well as from the server.
         Assert.Equal(new[] { "A10", "A20", "A30" }, application.ActiveProject.Tasks.Cast<Task>().Select(t => t.Text2).Where(n => n != "").ToArray());
         Assert.Equal("Walls", Activity(application, "A20").Name);
         Task electrical = Activity(application, "A30");
         TaskDependency link = electrical.TaskDependencies.Cast<TaskDependency>().Single(d => d.To == electrical);
         Assert.Equal(PjTaskLinkType.pjStartToStart, link.Type);
         // The 8 hours of lag read as 480 minutes.
         Assert.Equal(8 * 60.0, Convert.ToDouble(link.Lag));
         Resource crew = application.ActiveProject.Resources.Cast<Resource>().Single(r => r.Initials == "CREW1");
         // Dropping one of CREW1's three cost rows leaves two pay rates, so the rate table follows
         // the server rather than keeping the old rows.
         Assert.Equal(2, MspUtilities.GetCostRateTable(crew).PayRates.Count);
      }

      [Fact]
      public void BlankRowsOfThePlanAreLeftOut()
      {
         using (var server = new TestServer())
         using (var answer = new MessageBoxAnswer(DialogResult.Yes))
         {
            server.SignIn();
            var imported = new Application();
            Import(imported, "PRJ100");
            imported.FileSave();
            // Saving the imported plan wrote PRJ100.json into the current directory, named after
            // the project.
            string path = Path.Combine(Environment.CurrentDirectory, "PRJ100.json");
            JObject plan = JObject.Parse(File.ReadAllText(path));
            // With blankRows set to 1 and 4, the reopened plan's first Tasks entry is null.
            plan["blankRows"] = new JArray(1, 4);
            File.WriteAllText(path, plan.ToString());

            var application = new Application();
            application.FileOpen(path);
            Assert.Null(application.ActiveProject.Tasks.Cast<Task>().First());
            // Import validation accepts the plan with blank rows, and the import fills it to the
            // same dump as the clean import, since Dump skips nulls.
            Assert.Equal(DialogResult.OK, ValidateImport.Validate("PRJ100", new Utility(application)));
            Import(application, "PRJ100");
            Assert.Equal(Dump(imported), Dump(application));
            application.FileSave();
            Assert.Equal(DialogResult.OK, ExportTests.Validate(application, "PRJ100"));
            // The plan with blank rows also passes export validation and exports to PRJ100.
            ExportTests.Export(application, "PRJ100");
         }
      }

      [Fact]
      public void ConstraintsAreReadOnlyFromActivities()
      {
         using (var server = new TestServer(data =>
         {
            // The ^BUILD^ subproject row gets no ActivitySeq and an AsLateAsPossible constraint;
            // the import must still finish, and A30 keeps its own start-no-earlier-than
            // constraint.
            JObject subProject = TestServer.Row(data, "SubProjectActivitySet", "TotalKeyPath", "^BUILD^");
            subProject["ActivitySeq"] = null;
            subProject["ConstraintTypeDb"] = "AsLateAsPossible";
         }))
         {
            server.SignIn();
            var application = new Application();
            Import(application, "PRJ100");
            Assert.Equal(PjConstraint.pjSNET, (PjConstraint)Activity(application, "A30").ConstraintType);
         }
      }

      [Fact]
      public void CancelWhileTheProjectIsReadStopsTheImport()
      {
         using (var server = new TestServer())
         {
            server.SignIn();
            var application = new Application();
            Assert.True(ValidateImport.ValidateBeforeImport(application));
            var information = new WindowProgressInformation { WizardType = WizardType.Import, ProjectId = "PRJ100", IsSubprojectStructureChecked = true };
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            var e = new DoWorkEventArgs(WizardType.Import);
            System.Threading.Tasks.Task import;
            // The server answers no request while its lock is held, so the project request waits
            // there while the user cancels.
            lock (server.Gate)
            {
               import = System.Threading.Tasks.Task.Run(() => new MspImport(Settings.Default.Connection, application).LoadProject(information, worker, e, new Utility(application)));
               // The one-second pause lets the import thread reach its first server request before
               // cancellation is requested.
               Thread.Sleep(1000);
               worker.CancelAsync();
            }
            import.Wait();
            // LoadProject reports the cancellation through e.Cancel, and the application's active
            // project is not PRJ100 afterward.
            Assert.True(e.Cancel);
            Assert.NotEqual("PRJ100", application.ActiveProject.Name);
         }
      }
   }
}

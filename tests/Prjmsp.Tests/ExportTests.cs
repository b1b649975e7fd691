/*
 * Drives the export path end to end. OpenSample opens a temporary copy of the sample plan in a new
 * MS Project application. Validate runs the wizard's checks and returns the DialogResult the
 * wizard acts on, and Export runs MspExport.SaveProject with every part of the plan selected. The
 * tests then read the server's rows back through Rows, or re-import them with ImportTests, and
 * compare outline, constraints, resources, allocations and dependencies. Edits to an open plan are
 * saved before it is validated again, and MessageBoxAnswer collects each shown message so the
 * tests can check their count and order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using Weltador.Application.Prjmsp.Data;
using Weltador.Application.Prjmsp.Entities;
using Project = Weltador.Application.Prjmsp.Entities.Project;
using Resource = Microsoft.Office.Interop.MSProject.Resource;
using Weltador.Application.Prjmsp.Properties;
using Weltador.Application.Prjmsp.Services;
using Xunit;
using static Weltador.Application.Prjmsp.Globals.Enums;
using Application = Microsoft.Office.Interop.MSProject.Application;
using Task = Microsoft.Office.Interop.MSProject.Task;

namespace Prjmsp.Tests
{
   /// <summary>
   /// Export as frmProgress's DoWork runs it, after the wizard's validation, against the server
   /// stand-in.
   /// </summary>
   public class ExportTests
   {
      /// <summary>
      /// Copying to a new temporary file on each call keeps the stub plan unchanged when a test
      /// edits and saves the opened plan, and gives every caller its own application.
      /// </summary>
      internal static Application OpenSample()
      {
         string plan = Path.GetTempFileName();
         File.Copy(Path.Combine(TestServer.Root(), "stubs", "MSProject", "sample-plan.json"), plan, true);
         var application = new Application();
         application.FileOpen(plan);
         return application;
      }

      /// <summary>The wizard's checks with Start pressed; the result the wizard acts on.</summary>
      internal static DialogResult Validate(Application application, string projectId)
      {
         // ValidateBeforeExport must pass first. The tests below get OK for a valid plan, Abort
         // for a refused plan and Retry for a project id the server doesn't know.
         Assert.True(ValidateExport.ValidateBeforeExport(application));
         return ValidateExport.Validate(application, projectId, true, true, true);
      }

      internal static string Export(Application application, string projectId)
      {
         // Every part is selected, so one SaveProject call writes structure, resources,
         // allocations, constraints and dependencies.
         var information = new WindowProgressInformation
         {
            WizardType = WizardType.Export, ProjectId = projectId, IsSubprojectStructureChecked = true, IsResourcesChecked = true,
            IsResourceAllocationsChecked = true, IsConstraintsChecked = true, IsDependenciesChecked = true
         };
         var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
         // SaveProject runs on the test thread with a fresh worker and event args, shaped as
         // DoWork would receive them, so the server holds the export when this returns.
         return new MspExport(Settings.Default.Connection, application).SaveProject(information, worker, new DoWorkEventArgs(WizardType.Export), new Utility(application));
      }

      /// <summary>
      /// The filter value is always PRJ200, whatever project was exported; key names the filter
      /// field, which for dependencies is PredecessorProjectId.
      /// </summary>
      private static List<T> Rows<T>(EntityType type, string set, string key = "ProjectId") where T : class
      {
         return EntityService<T>.GetEntries(type, new Dictionary<string, string> { { key, "PRJ200" } }, set);
      }

      private static string[] Plan(Application application)
      {
         // Each task becomes one string of outline level, Text1, Text2, name, constraint type,
         // predecessor-list length and its allocations as initials=work, so whole plans compare
         // with one Assert.Equal. Single throws if an allocation's resource matches no resource or
         // several.
         return application.ActiveProject.Tasks.Cast<Task>().Select(t => t.OutlineLevel + ":" + t.Text1 + ":" + t.Text2 + ":" + t.Name + ":" + t.ConstraintType + ":" + t.UniqueIDPredecessors.Length
            + ":" + string.Join(",", t.Assignments.Cast<Assignment>().Select(x => application.ActiveProject.Resources.Cast<Resource>().Single(r => r.UniqueID == x.ResourceUniqueID).Initials + "=" + x.Work))).ToArray();
      }

      [Fact]
      public void ExportSendsThePlan()
      {
         using (var server = new TestServer())
         using (var answer = new MessageBoxAnswer(DialogResult.Yes))
         {
            server.SignIn();
            Application application = OpenSample();
            Assert.Equal(DialogResult.OK, Validate(application, "PRJ200"));
            // A valid plan passes without showing any message box.
            Assert.Empty(answer.Texts);
            Export(application, "PRJ200");

            Project project = EntityService<Project>.GetEntry(EntityType.WeltadorProject, "PRJ200");
            Assert.Equal(new DateTime(2025, 3, 3, 8, 0, 0), project.StartDate);
            Assert.Equal(new DateTime(2025, 3, 31, 17, 0, 0), project.FinishDate);
            var structure = Rows<MspTask>(EntityType.MspTask, "SubProjectActivitySet");
            // TotalKeyPath lists the ids from the top subproject down, each between carets: A30
            // sits under SP2-1, which sits under SP2, giving ^SP2^SP2-1^A30^. The rows must come
            // back in exactly this order.
            Assert.Equal(new[] { "^SP1^", "^SP1^A10^", "^SP1^A20^", "^SP2^", "^SP2^SP2-1^", "^SP2^SP2-1^A30^", "^SP2^A40^" }, structure.Select(t => t.TotalKeyPath));
            Assert.Equal("Collect the needs of every team.", structure[1].Note);
            MspTask acceptance = structure.Single(t => t.ActivityNo == "A40");
            Assert.Equal("StartNotEarlierThan", acceptance.ConstraintTypeDb);
            Assert.Equal(new DateTime(2025, 3, 24, 8, 0, 0), acceptance.ConstraintDate);
            Assert.Equal(new[] { "AB", "CD", "CR" }, Rows<Weltador.Application.Prjmsp.Entities.Resource>(EntityType.MspResource, "ProjectResourceSet").Select(r => r.ResourceId));
            // Each entry is activity, resource id and QtyPlanned; A20 is the only activity with
            // two resources.
            Assert.Equal(new[] { "A10:AB:24", "A20:AB:12", "A20:CD:24", "A30:CD:72", "A30:CR:16", "A40:AB:40" },
               Rows<ResourceAssignment>(EntityType.WeltadorResourceAssignment, "ActivityResources").Select(a => a.ActivityNo + ":" + a.ResourceId + ":" + a.QtyPlanned));
            // Only the A30-A40 link has a lag, 8 hours, which is the 480 checked after the round
            // trip.
            Assert.Equal(new[] { "A10-A20:FINISH_TO_START:0", "A30-A40:FINISH_TO_START:8" },
               Rows<ActivityDependency>(EntityType.WeltadorActivityDependency, "ActivityDependencies", "PredecessorProjectId").Select(d => d.FromActivityNo + "-" + d.ToActivityNo + ":" + d.DependencyTypeDb + ":" + d.LagInHours));
         }
      }

      [Fact]
      public void RoundTripGivesBackThePlan()
      {
         using (var server = new TestServer())
         using (var answer = new MessageBoxAnswer(DialogResult.Yes))
         {
            server.SignIn();
            Application sample = OpenSample();
            Assert.Equal(DialogResult.OK, Validate(sample, "PRJ200"));
            Export(sample, "PRJ200");

            var imported = new Application();
            // Actual hours are not requested, so only planned work comes back for the comparison.
            ImportTests.Import(imported, "PRJ200", false);
            Assert.Equal(Plan(sample), Plan(imported));
            // Lag comes back in minutes: the 8-hour lag exported for A30-A40 reads as 8 × 60 =
            // 480.
            Assert.Equal(480.0, Convert.ToDouble(ImportTests.Activity(imported, "A40").TaskDependencies.Cast<TaskDependency>().Single().Lag));

            // An activity whose allocations are removed in the plan loses them on the server.
            Task design = ImportTests.Activity(imported, "A20");
            // The loop takes the first allocation afresh each time instead of deleting while
            // enumerating, since each Delete shrinks the collection.
            while (design.Assignments.Count > 0)
            {
               design.Assignments.Cast<Assignment>().First().Delete();
            }
            imported.FileSave();
            Assert.Equal(DialogResult.OK, Validate(imported, "PRJ200"));
            // The second export goes to the same project on the same server, so the rows from the
            // first export are already there.
            Export(imported, "PRJ200");
            Assert.DoesNotContain("A20", Rows<ResourceAssignment>(EntityType.WeltadorResourceAssignment, "ActivityResources").Select(a => a.ActivityNo));
         }
      }

      [Fact]
      public void ValidationRefusesWhatCannotBeExported()
      {
         using (var server = new TestServer())
         using (var answer = new MessageBoxAnswer(DialogResult.OK))
         {
            server.SignIn();
            // A new application with no plan open has nothing to export and gives Abort with the
            // nothing-to-export message.
            Assert.Equal(DialogResult.Abort, Validate(new Application(), "PRJ200"));
            // A project id the server lacks gives Retry rather than Abort.
            Assert.Equal(DialogResult.Retry, Validate(OpenSample(), "NOPE"));

            Application duplicates = OpenSample();
            // Setting the second resource's initials to 'ab' makes them differ from the AB
            // resource only in case; validation still aborts, and its message names AB.
            duplicates.ActiveProject.Resources.Cast<Resource>().ElementAt(1).Initials = "ab";
            duplicates.FileSave();
            Assert.Equal(DialogResult.Abort, Validate(duplicates, "PRJ200"));

            Application unnamed = OpenSample();
            // The third task is A20 at outline 1.2 under SP1, as the expected message shows.
            unnamed.ActiveProject.Tasks.Cast<Task>().ElementAt(2).Name = "";
            unnamed.FileSave();
            Assert.Equal(DialogResult.Abort, Validate(unnamed, "PRJ200"));

            Application longActivity = OpenSample();
            // An 11-character activity id on the task at outline 1.1 is refused.
            longActivity.ActiveProject.Tasks.Cast<Task>().ElementAt(1).Text2 = "A1234567890";
            longActivity.FileSave();
            Assert.Equal(DialogResult.Abort, Validate(longActivity, "PRJ200"));

            string[] texts = answer.Texts.ToArray();
            // Each refusal, the Retry case included, shows exactly one message, in the order the
            // validations ran.
            Assert.Equal(5, texts.Length);
            Assert.Contains(Resources.ExportErrorNothingToExport, texts[0]);
            Assert.Contains(string.Format(Resources.ExportProjNotExistsWeltador, "NOPE"), texts[1]);
            Assert.Contains("AB", texts[2]);
            Assert.Contains(string.Format(Resources.ExportNeedTaskDescription, "1.2", "SP1", "A20"), texts[3]);
            Assert.Contains(string.Format(Resources.ExportActivityLongError, "1.1", "SP1", "A1234567890"), texts[4]);
         }
      }

      [Fact]
      public void PlanWithoutTheTableGetsItsIdsFromTheOutline()
      {
         using (var server = new TestServer())
         using (var answer = new MessageBoxAnswer(DialogResult.Yes))
         {
            server.SignIn();
            Application application = OpenSample();
            // Switching to the Entry table and blanking Text1 and Text2 leaves the plan without
            // the ids that validation reads.
            application.TableApply("Entry");
            foreach (Task task in application.ActiveProject.Tasks)
            {
               task.Text1 = "";
               task.Text2 = "";
            }
            application.FileSave();
            // The first validation aborts, but it also applies the table named by
            // Resources.TableTitle and fills in the ids from the outline numbers.
            Assert.Equal(DialogResult.Abort, Validate(application, "PRJ200"));
            Assert.Equal(Resources.TableTitle, application.ActiveProject.CurrentTable);
            // Activity ids are 'A' plus the outline number with dots as dashes (2.1.1 gives
            // A2-1-1), and subproject ids are built the same way with 'SP' (2.1 gives SP2-1); an
            // activity's Text1 is its subproject's id.
            Assert.Equal(new[] { "SP1:", "SP1:A1-1", "SP1:A1-2", "SP2:", "SP2-1:", "SP2-1:A2-1-1", "SP2:A2-2" }, application.ActiveProject.Tasks.Cast<Task>().Select(t => t.Text1 + ":" + t.Text2));
            application.FileSave();
            // After saving, the same plan passes with nothing changed.
            Assert.Equal(DialogResult.OK, Validate(application, "PRJ200"));
         }
      }

      [Fact]
      public void ActionAnswerReachesTheCaller()
      {
         using (var server = new TestServer())
         {
            server.SignIn();
            EntityService<MspTask>.CallUnboundAction(EntityType.MspProject, "ClearSession", new { Key = "PRJ200" });
            var allocation = new ResourceAssignment { ProjectId = "PRJ200", SubprojectId = "SP1", ActivityNo = "A99", ResourceId = "AB", ResourceTypeClient = "Person", Status = "INSERT" };
            EntityService<ResourceAssignment>.BatchCall(EntityType.MspActivityResource, new List<ResourceAssignment> { allocation }, "MspActivityResourceSet");
            // The batch staged an allocation for A99, an activity not in the exported sample; with
            // the warning flag TRUE, the action's answer reaches the caller as a string that names
            // it SP1/A99.
            string summary = EntityService<string>.CallUnboundAction(EntityType.MspActivityResource, "SetActivityResources", new { Key = "PRJ200", Resource_Assignment_Warning = "TRUE" }, true);
            Assert.Contains("SP1/A99", summary);
         }
      }
   }
}

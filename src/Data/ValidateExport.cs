/*
 * Checks an MS Project session before export and shows each problem in a message box.
 * ValidateBeforeExport makes sure a project is open and saved. Validate then checks that there is
 * content and confirms the project with the Weltador service through ValidateProject. Depending on
 * the export flags, it then runs ValidateResources and the table and task checks.
 * CheckProjectTableView may switch to the Gantt view, create the default table and, with the
 * user's consent, fill blank Text1 and Text2 task fields through FillInSubProjectStructure before
 * ValidateTasks inspects them. Text1 holds the sub-project id and Text2 the activity number
 * throughout.
 */
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Globals;
using Weltador.Application.Prjmsp.Properties;
using Microsoft.Office.Interop.MSProject;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Weltador.Application.Prjmsp.Data
{
    /// <summary>
    /// To validate msp file before project export.
    /// </summary>
    internal static class ValidateExport
    {
        /// <summary>
        /// Outline numbers separate levels with DOT; FillInSubProjectStructure replaces each DOT
        /// with DASH when building ids.
        /// </summary>
        private const char DASH = '-';
        private const char DOT = '.';

        /// <summary>
        /// Returns false only when the active project still has unsaved changes after the save
        /// prompt; otherwise it returns true.
        /// </summary>
        internal static bool ValidateBeforeExport(Microsoft.Office.Interop.MSProject.Application myApplication)
        {
            try
            {
                if (myApplication.ActiveProject == null)
                {
                    // With no project open, a new one is added, so the checks below and the later
                    // Validate call have an ActiveProject to read.
                    myApplication.Projects.Add(false);
                }
                
                if (myApplication.ActiveProject != null && !myApplication.ActiveProject.Saved)
                {
                    // Success is judged only by rereading Saved afterwards; if the project is
                    // still dirty, export stops with false.
                    myApplication.SaveProjectIfDirty(WELTADORValidationMessages.ErrorActiveProjectNotSaved);
                    if(!myApplication.ActiveProject.Saved)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {                
                throw;
            }
        }

        /// <summary>
        /// Returns Abort when a check fails, Retry when the project id fails ValidateProject, and
        /// OK when the requested resource or structure checks pass.
        /// </summary>
        internal static DialogResult Validate(Microsoft.Office.Interop.MSProject.Application myApplication, String projectId, bool exportSubprojectStructure, bool exportResources, bool exportResourceAssignments)
        {
            try
            {
                // This stays None when the project checks pass but neither exportResources nor
                // exportSubprojectStructure is set, so callers get None rather than OK in that
                // case.
                DialogResult resultValidation = DialogResult.None;
                Utility utility = new Utility(myApplication);

                // Only a project with neither resources nor tasks is rejected here; a project with
                // only tasks or only resources goes on.
                if ((myApplication.ActiveProject.NumberOfResources <= 0) && (myApplication.ActiveProject.NumberOfTasks <= 0))
                {
                    MessageBox.Show(WELTADORValidationMessages.ExportErrorNothingToExport, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    resultValidation = DialogResult.Abort;
                }
                else if (ValidateProject(projectId, utility))
                {
                    // Reached only after ValidateProject succeeds; a failed project check yields
                    // Retry instead of Abort.
                    if (exportResources)
                    {
                        // On this path exportResources is always true, so the duplicate and
                        // description checks inside ValidateResources run.
                        if (ValidateResources(myApplication, exportResources, exportResourceAssignments, utility))
                        {
                            resultValidation = DialogResult.OK;
                        }
                        else
                        {
                            resultValidation = DialogResult.Abort;
                        }
                    }

                    // A resource failure skips the table and task checks; otherwise their outcome
                    // replaces the OK from the resource step.
                    if ((resultValidation != DialogResult.Abort) && (exportSubprojectStructure))
                    {
                        // A false result means the user was asked to review the fields or use the
                        // expected table, so the export aborts even after fields were filled in.
                        if (CheckProjectTableView(myApplication, utility))
                        {
                            if (ValidateTasks(myApplication, utility))
                            {
                                resultValidation = DialogResult.OK;
                            }
                            else
                            {
                                resultValidation = DialogResult.Abort;
                            }
                        }
                        else
                        {
                            resultValidation = DialogResult.Abort;
                        }
                    }
                }
                else
                {
                    resultValidation = DialogResult.Retry;
                }

                return resultValidation;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true when the current table already is Resources.TableTitle, or becomes it after
        /// the Gantt chart view is applied; every other path returns false after informing the
        /// user.
        /// </summary>
        private static bool CheckProjectTableView(Microsoft.Office.Interop.MSProject.Application myApplication, Utility utility)
        {
            try
            {
                bool WELTADORTable = false;
                // A blank current table name is treated as a wrong table.
                if ((string.IsNullOrWhiteSpace(myApplication.ActiveProject.CurrentTable)) || (!myApplication.ActiveProject.CurrentTable.Equals(Resources.TableTitle)))
                {
                    // Applying the Gantt chart view may put the expected table in use; if it does,
                    // the method returns true without prompting.
                    utility.Msp.ApplyGanttChartView();
                    if (!myApplication.ActiveProject.CurrentTable.Equals(Resources.TableTitle))
                    {
                        utility.Msp.CreateDefaultTable();

                        // The default table is in place at this point; the user decides whether
                        // blank sub-project fields are filled in automatically.
                        DialogResult result = MessageBox.Show(WELTADORValidationMessages.ExportSubProjectCorrectOutline, WELTADORValidationMessages.ExportFillinSubProjectId, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            // These stay empty unless FillInSubProjectStructure produces a value
                            // longer than 10 characters; only the first value of each kind is kept
                            // and reported.
                            string tooLongSubProjectId = string.Empty;
                            string tooLongActivityNo = string.Empty;
                            FillInSubProjectStructure(myApplication, ref tooLongSubProjectId, ref tooLongActivityNo);

                            if (!string.IsNullOrWhiteSpace(tooLongSubProjectId))
                            {
                                string message = string.Format(WELTADORValidationMessages.ExportSubProjectLongError, tooLongSubProjectId);
                                MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }

                            if(!string.IsNullOrWhiteSpace(tooLongActivityNo))
                            {
                                // The task is looked up again by its activity number so that its
                                // outline number and both fields appear in the message.
                                Task tooLongActivityTask = utility.Msp.GetTaskList().First(T => T.Text2 == tooLongActivityNo);
                                string message = string.Format(WELTADORValidationMessages.ExportActivityLongError, tooLongActivityTask.OutlineNumber, tooLongActivityTask.Text1, tooLongActivityTask.Text2);
                                MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }

                            // Even after Yes the method returns false, so the user reviews the
                            // filled fields and starts the export again.
                            MessageBox.Show(WELTADORValidationMessages.ExportSubProjectReview, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show(WELTADORValidationMessages.ExportUseWeltadorTable, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }else
                    {
                        WELTADORTable = true;
                    }

                    return WELTADORTable;
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes generated ids into Text1, and into Text2 for activities, on every task whose
        /// Text1 is blank, and reports through the ref parameters the first generated value longer
        /// than 10 characters.
        /// </summary>
        private static void FillInSubProjectStructure(Microsoft.Office.Interop.MSProject.Application myApplication, ref string tooLongSubProjectId, ref string tooLongActivityNo)
        {
            try
            {
                myApplication.OutlineShowAllTasks();
                foreach (Task T in myApplication.ActiveProject.Tasks)
                {
                    // Blank rows in an MS Project task collection come back as null entries and
                    // are skipped.
                    if (T != null)
                    {
                        // Tasks that already have a Text1 value keep both fields unchanged.
                        if (string.IsNullOrWhiteSpace(T.Text1))
                        {
                            // Top-level tasks and tasks with outline children become sub-projects;
                            // only leaf tasks under a real parent become activities.
                            if ((T.OutlineParent == null) || (T.OutlineParent.OutlineLevel <= 0) || ((T.OutlineChildren != null) && (T.OutlineChildren.Count > 0)))
                            {
                                // Outline number 2.1 becomes 2-1, so Text1 is SUB_PROJECT followed
                                // by 2-1; the 10-character limit applies to the whole value,
                                // prefix included.
                                T.Text1 = Const.SubProjectStructure.SUB_PROJECT + T.OutlineNumber.Replace(DOT, DASH);
                                if ((T.Text1.Length > 10) && (string.IsNullOrWhiteSpace(tooLongSubProjectId)))
                                {
                                    tooLongSubProjectId = T.Text1;
                                }
                            }
                            else
                            {
                                // A leaf's sub-project id comes from its parent's outline number,
                                // so every leaf under 3.2 gets the id ending in 3-2. Text2 uses
                                // the leaf's own number, for example 3-2-4 for task 3.2.4.
                                T.Text1 = Const.SubProjectStructure.SUB_PROJECT + T.OutlineParent.OutlineNumber.Replace(DOT, DASH);
                                T.Text2 = Const.SubProjectStructure.ACTIVITY + T.OutlineNumber.Replace(DOT, DASH);

                                // A too-long activity number is recorded first. The sub-project id
                                // is checked only when that first condition fails, and each ref
                                // keeps the first value written to it.
                                if ((T.Text2.Length > 10) && (string.IsNullOrWhiteSpace(tooLongActivityNo)))
                                {
                                    tooLongActivityNo = T.Text2;
                                } else if ((T.Text1.Length > 10) && (string.IsNullOrWhiteSpace(tooLongSubProjectId)))
                                {
                                    tooLongSubProjectId = T.Text1;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {                
                throw;
            }
        }

        /// <summary>
        /// Returns false, after a message, when the project is unknown to Weltador, or when it has
        /// sub-projects and the open MS Project file carries a different id.
        /// </summary>
        private static bool ValidateProject(String projectId, Utility utility)
        {
            try
            {
                bool validProject = true; 
                // The service calls run on the thread pool, but Wait blocks the calling thread
                // until each answer arrives; an exception inside a call surfaces from Wait as an
                // AggregateException.
                System.Threading.Tasks.Task<bool> projectExistsTask = System.Threading.Tasks.Task.Run<bool>(() => utility.Weltador.IsProjectExsistInWELTADOR(projectId)); projectExistsTask.Wait(); bool projectExists = projectExistsTask.Result;
                if (!projectExists)
                {
                    string message = string.Format(WELTADORValidationMessages.ExportProjNotExistsWeltador, projectId);
                    MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // The outcome of this access check is not read; it changes the flow only if it
                // throws, in which case Wait rethrows.
                System.Threading.Tasks.Task accessCheckTask = System.Threading.Tasks.Task.Run(() => utility.Weltador.IsAccessExistForEntireProject(projectId)); accessCheckTask.Wait();
                System.Threading.Tasks.Task<bool> hasSubProjectsTask = System.Threading.Tasks.Task.Run<bool>(() => utility.Weltador.IsProjectExsistWithSubProjectsInWELTADOR(projectId)); hasSubProjectsTask.Wait(); bool hasSubProjects = hasSubProjectsTask.Result;
                string msProjectId = null;
                // The ids are compared only when the Weltador project has sub-projects, and Equals
                // is case-sensitive, so P1 and p1 count as different.
                if (hasSubProjects)
                {
                    msProjectId = utility.Msp.GetMSProjectId();
                    if (!projectId.Equals(msProjectId))
                    {
                        string message = string.Format(WELTADORValidationMessages.ExportValidateProject, projectId);
                        validProject = false;
                        MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

                return validProject;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the task checks in a fixed order, shows a message for the first task that fails,
        /// and returns false; it returns true only when every check passes.
        /// </summary>
        private static bool ValidateTasks(Microsoft.Office.Interop.MSProject.Application myApplication, Utility utility)
        {
            try
            {
                if (myApplication.ActiveProject.NumberOfTasks <= 0)
                {
                    MessageBox.Show(WELTADORValidationMessages.ExportNeedTask, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                System.Collections.Generic.List<Task> TaskList = utility.Msp.GetTaskList();

                // The order matters: once the blank-Text1 check has passed, the later checks can
                // call Length and ToUpper on Text1 without meeting null.
                Task taskWithoutName = TaskList.FirstOrDefault(T => string.IsNullOrWhiteSpace(T.Name));
                if (taskWithoutName != null)
                {
                    string message = string.Format(WELTADORValidationMessages.ExportNeedTaskDescription, taskWithoutName.OutlineNumber, taskWithoutName.Text1, taskWithoutName.Text2);
                    MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                Task taskWithoutSubProjectId = TaskList.FirstOrDefault(T => string.IsNullOrWhiteSpace(T.Text1));
                if (taskWithoutSubProjectId != null)
                {
                    string message = string.Format(WELTADORValidationMessages.ExportNeedSubProjectId, taskWithoutSubProjectId.OutlineNumber);
                    MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // This is the same 10-character limit that FillInSubProjectStructure warns about.
                Task taskWithLongSubProjectId = TaskList.FirstOrDefault(T => T.Text1.Length > 10);
                if (taskWithLongSubProjectId != null)
                {
                    string message = string.Format(WELTADORValidationMessages.ExportSubProjectLongError, taskWithLongSubProjectId.Text1);
                    MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                Task taskWithLongActivityNo = TaskList.FirstOrDefault(T => T.Text2.Length > 10);
                if (taskWithLongActivityNo != null)
                {
                    string message = string.Format(WELTADORValidationMessages.ExportActivityLongError, taskWithLongActivityNo.OutlineNumber, taskWithLongActivityNo.Text1, taskWithLongActivityNo.Text2);
                    MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                //subOutline validation
                Task activityWithChildren = TaskList.FirstOrDefault(T => (!string.IsNullOrWhiteSpace(T.Text2)) && ((T.OutlineChildren != null) && (T.OutlineChildren.Count > 0)));
                // An activity must be a leaf; any task with Text2 set that has outline children is
                // rejected.
                if (activityWithChildren != null)
                {
                    string message = string.Format(WELTADORValidationMessages.ExportSubProjError, activityWithChildren.OutlineNumber);
                    MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // An activity's Text1 must match its outline parent's Text1, ignoring case, which
                // is how FillInSubProjectStructure assigns it.
                Task activityWithWrongSubProject = TaskList.FirstOrDefault(T => (!string.IsNullOrWhiteSpace(T.Text2)) && (T.OutlineParent.Text1.ToUpper() != T.Text1.ToUpper()));
                if (activityWithWrongSubProject != null)
                {
                    string message = string.Format(WELTADORValidationMessages.ExportNeedCorrectSubProject, activityWithWrongSubProject.OutlineNumber);
                    MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                //Duplicate sub project check for tasks without activity number
                var duplicateSubProject = TaskList.Where(TL => string.IsNullOrWhiteSpace(TL.Text2))
                                  .GroupBy(TL => TL.Text1.ToUpper())
                                  .Where(GTL => GTL.Count() > 1)
                                  .Select(GTL => new {SubProject = GTL.Key}).FirstOrDefault();

                // Rows without an activity number are sub-project rows, and their ids must be
                // unique ignoring case; Text1 values a1 and A1 both group under A1 and are
                // reported.
                if(duplicateSubProject != null)
                {
                    string message = string.Format(WELTADORValidationMessages.ExportTwoSubError, duplicateSubProject.SubProject);
                    MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                //Duplicate ACT number check with subproject structure
                var duplicateActivity = TaskList.Where(TL => !string.IsNullOrWhiteSpace(TL.Text2))
                                  .GroupBy(TL => new {SubProject = TL.Text1.ToUpper(), ActivityNo = TL.Text2.ToUpper()})
                                  .Where(GTL => GTL.Count() > 1)
                                  .Select(GTL => new { SubProject = GTL.Key}).FirstOrDefault();

                // Activity numbers need to be unique only within one sub-project; the same
                // activity number under two different sub-project ids passes.
                if (duplicateActivity != null)
                {
                    // The group key is wrapped in a property named SubProject, hence the doubled
                    // name; the first task that matches the uppercased key supplies the outline
                    // number.
                    string message = string.Format(WELTADORValidationMessages.ExportTwoActError, TaskList.First(TL => TL.Text1.ToUpper() == duplicateActivity.SubProject.SubProject && TL.Text2.ToUpper() == duplicateActivity.SubProject.ActivityNo).OutlineNumber, duplicateActivity.SubProject.SubProject, duplicateActivity.SubProject.ActivityNo);
                    MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                return true;
            }
            catch (Exception)
            {                
                throw;
            }
        }

        /// <summary>
        /// Returns false, after a message, when there are no resources, when two resources share
        /// Initials and Text1, or when resources are exported and one has a blank Name.
        /// </summary>
        private static bool ValidateResources(Microsoft.Office.Interop.MSProject.Application myApplication, bool exportResources, bool exportResourceAssignments, Utility utility)
        {
            try
            {
                // Any project without resources fails whenever this method is called.
                if (myApplication.ActiveProject.NumberOfResources <= 0)
                {
                    MessageBox.Show(WELTADORValidationMessages.ExportNeedResources, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                if (exportResources || exportResourceAssignments)
                {
                    System.Collections.Generic.List<Microsoft.Office.Interop.MSProject.Resource> ResourceList = utility.Msp.GetResourceList();
                    // This writes back into the project: Initials of each resource that also has
                    // Text1 are uppercased, so the duplicate check below ignores case in Initials
                    // but not in Text1.
                    ResourceList.Where(r => !string.IsNullOrWhiteSpace(r.Initials) && !string.IsNullOrWhiteSpace(r.Text1)).ToList().ForEach(r => r.Initials = r.Initials.ToUpper());

                    var duplicateResource = ResourceList.Where(RL => (!string.IsNullOrWhiteSpace(RL.Initials)) && (!string.IsNullOrWhiteSpace(RL.Text1)))
                                  .GroupBy(RL => new { ResourceId = RL.Initials, Description = RL.Text1 })
                                  .Where(GRL => GRL.Count() > 1)
                                  .Select(GRL => new { Resources = GRL.Key }).FirstOrDefault();

                    if(duplicateResource != null)
                    {
                        // The message receives the anonymous key itself, whose ToString lists both
                        // ResourceId and Description.
                        string message = string.Format(WELTADORValidationMessages.ExportResourceIdDuplicated, duplicateResource.Resources);
                        MessageBox.Show(message, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }

                    // A blank Name fails only when resources themselves are exported, not when
                    // only assignments are exported.
                    if (exportResources)
                    {
                        bool emptyDescription = ResourceList.Exists(R => string.IsNullOrWhiteSpace(R.Name));
                        if (emptyDescription)
                        {
                            MessageBox.Show(WELTADORValidationMessages.ExportNeedResourceDescription, Resources.MbTitleExport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {                
                throw;
            }
        }
    } 
}

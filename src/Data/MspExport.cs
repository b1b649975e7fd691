using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Entities.Structures;
using Weltador.Application.Prjmsp.Globals;
using Weltador.Application.Prjmsp.Services;
using MSP = Microsoft.Office.Interop.MSProject;
using Resource = Weltador.Application.Prjmsp.Entities.Resource;
using ProjectClass = Weltador.Application.Prjmsp.Entities.Project;
using Task = Microsoft.Office.Interop.MSProject.Task;

namespace Weltador.Application.Prjmsp.Data
{
    /// <summary>
    /// Reads the active MS Project plan and sends it step by step to the server through
    /// WeltadorExport on a background worker.
    /// </summary>
    public class MspExport
    {
        /// <summary>
        /// Connection object.
        /// </summary>
        private object myConnection;

        /// <summary>
        /// MS Project Application Object.
        /// </summary>
        private MSP.Application myApplication;

        public MspExport(object connection, MSP.Application application)
        {
            myConnection = connection;
            myApplication = application;
        }

        /// <summary>
        /// This class send MS Project data to WELTADOR.
        /// </summary>
        /// <param name="information">WindowProgressInformation as instance.</param>
        /// <param name="worker">BackgroundWorker as instance.</param>
        /// <param name="e">DoWorkEventArgs as instance.</param>
        /// <param name="utility">Utitlity class as instance.</param>
        internal string SaveProject(WindowProgressInformation information,BackgroundWorker worker, DoWorkEventArgs e,Utility utility)
        {
            try
            {
                var errorMessageForAssignmentValidation = string.Empty;

                // Every step checks for cancellation at its start and in each loop. It then sets
                // e.Cancel and skips its work, although later steps are still called and check
                // again.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    worker.ReportProgress(0,Enums.ProgressState.ProjectInfoLoading);

                    // Screen updating is switched off while the plan is read through interop. It
                    // is switched back on only on the normal path; an exception or cancellation
                    // before the end leaves it off.
                    myApplication.ScreenUpdating = false;

                    var exportToWELTADOR = new WeltadorExport();
                    var activityTaskList = utility.Msp.GetActivityTaskListFromActivityNo();

                    // Resources are read once and shared by the resource export and the allocation
                    // export. The list stays null when neither option is checked.
                    List<MSP.Resource> msResourceList = null;
                    if (information.IsResourcesChecked || information.IsResourceAllocationsChecked)
                    {
                        msResourceList = utility.Msp.GetResourceList();
                    }

                    //Clear current session on server side.
                    exportToWELTADOR.ClearSession(information.ProjectId, worker, e);

                    //Export current Project plan information.
                    InsertProject(information.ProjectId, activityTaskList, exportToWELTADOR, worker, e);

                    if (information.IsResourcesChecked)
                    {
                        //Export Resources to WELTADOR.
                        InsertResources(information.ProjectId, msResourceList, exportToWELTADOR, worker, e);
                    }

                    // Allocations, constraints and dependencies refer to subprojects and
                    // activities. They are sent only together with the structure export, and after
                    // it.
                    if (information.IsSubprojectStructureChecked)
                    {
                        //Get Task List.
                        var taskList = utility.Msp.GetTaskList();

                        //Update Subproject & Activity Plan to WELTADOR
                        InsertSubProjectsAndActivities(information.ProjectId, taskList, exportToWELTADOR, worker, e);

                        if (information.IsResourceAllocationsChecked)
                        {
                            // Only the allocation step returns a message. It becomes the method's
                            // return value, and it stays empty when allocations are not exported.
                            errorMessageForAssignmentValidation = ConnectResourceToActivities(information.ProjectId, activityTaskList, msResourceList, exportToWELTADOR, information.IsResourcesChecked, worker, e);
                        }

                        if (information.IsConstraintsChecked)
                        {
                            ConnectConstraintsToActivities(information.ProjectId, activityTaskList, exportToWELTADOR, worker, e);
                        }

                        if (information.IsDependenciesChecked)
                        {
                            ConnectDependenciesToActivities(information.ProjectId, activityTaskList, exportToWELTADOR, utility, worker, e);
                        }
                    }

                    worker.ReportProgress(100);

                    myApplication.ScreenUpdating = true;
                }

                return errorMessageForAssignmentValidation;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This class send MS Project task plan data to WELTADOR.
        /// </summary>
        /// <param name="projectID">Project Id as a string.</param>
        /// <param name="activityTaskList"> activityTaskList as List of MSP.Task.</param>
        /// <param name="exportToWELTADOR">WeltadorExport as instance.</param>
        /// <param name="worker">BackgroundWorker as instance.</param>
        /// <param name="e">DoWorkEventArgs as instance.</param>
        private void InsertProject(string projectID, List<Task> activityTaskList, WeltadorExport exportToWELTADOR, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    // The start begins at MaxValue and the finish at MinValue, so any real task
                    // date wins the min/max comparison below. The flags record whether either
                    // value was actually found.
                    var projectStartEarlyStart = DateTime.MaxValue;
                    var projectFinishLateFinish = DateTime.MinValue;

                    var isProjectStartTaken = false;
                    var isProjectFinishTaken = false;

                    if (myApplication.ActiveProject.ProjectStart != null)
                    {
                        projectStartEarlyStart = Convert.ToDateTime(myApplication.ActiveProject.ProjectStart);
                        isProjectStartTaken = true;
                    }

                    if (myApplication.ActiveProject.ProjectFinish != null)
                    {
                        projectFinishLateFinish = Convert.ToDateTime(myApplication.ActiveProject.ProjectFinish);
                        isProjectFinishTaken = true;
                    }

                    // The task extremes only widen the range given by the project header. An
                    // earlier task start or a later task finish overrides the header date, but
                    // never narrows it.
                    if (activityTaskList.Count > 0)
                    {
                        var minimumTaskStartValue = activityTaskList.Select(L => Convert.ToDateTime(L.Start)).Min();
                        var maximumTaskFinishValue = activityTaskList.Select(L => Convert.ToDateTime(L.Finish)).Max();

                        if (minimumTaskStartValue < projectStartEarlyStart)
                        {
                            projectStartEarlyStart = minimumTaskStartValue;
                            isProjectStartTaken = true;
                        }

                        if (maximumTaskFinishValue > projectFinishLateFinish)
                        {
                            projectFinishLateFinish = maximumTaskFinishValue;
                            isProjectFinishTaken = true;
                        }
                    }

                    var activeProject = new ProjectClass();
                    if (myApplication.ActiveProject.Comments != null)
                    {
                        activeProject.Description = myApplication.ActiveProject.Comments.ToString();
                    }

                    activeProject.ProjectId = projectID;

                    if(myApplication.ActiveProject.Title != null)
                    {
                        // The title is sent without the ".mpp" file extension wherever it occurs
                        // in the text.
                        activeProject.Name = myApplication.ActiveProject.Title.ToString().Replace(Const.MSPROJECT_FILE_EXTENSION, string.Empty);
                    }

                    var utility = new WeltadorUtilities();
                    var isProjectItemExsist = utility.IsProjectExsistInWELTADOR(projectID);
                    // A confirmation dialog is shown only for a project that already exists on the
                    // server. A new project simply takes the computed dates.
                    if (isProjectItemExsist && (isProjectStartTaken || isProjectFinishTaken))
                    {
                        var earlyStartEarlyFinishData = GetWeltadorProjectPlanDates(projectID);
                        var isDateChangeAccepted = true;
                        // The user is asked to confirm when a taken start or finish date differs
                        // by calendar day from the server's early dates. The user is also asked
                        // when the server returns no dates at all. Only the date part is compared,
                        // so time-of-day changes pass silently.
                        if ((isProjectStartTaken && earlyStartEarlyFinishData != null && earlyStartEarlyFinishData.StartDate.Date != projectStartEarlyStart.Date) || (isProjectFinishTaken && earlyStartEarlyFinishData != null && earlyStartEarlyFinishData.FinishDate.Date != projectFinishLateFinish.Date) || (earlyStartEarlyFinishData == null))
                        {
                            DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(WELTADORValidationMessages.ExportWarningProjectDateChange, Properties.Resources.MbTitleExport, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            isDateChangeAccepted = dialogResult == DialogResult.Yes;
                        }

                        if (isDateChangeAccepted)
                        {
                            if (isProjectStartTaken)
                            {
                                activeProject.StartDate = projectStartEarlyStart;
                            }

                            if (isProjectFinishTaken)
                            {
                                activeProject.FinishDate = projectFinishLateFinish;
                            }
                        }
                        else
                        {
                            if (earlyStartEarlyFinishData != null)
                            {
                                activeProject.StartDate = earlyStartEarlyFinishData.StartDate;
                                activeProject.FinishDate = earlyStartEarlyFinishData.FinishDate;
                            }
                        }
                    }
                    else if (isProjectStartTaken || isProjectFinishTaken)
                    {
                        if (isProjectStartTaken)
                        {
                            activeProject.StartDate = projectStartEarlyStart;
                        }

                        if (isProjectFinishTaken)
                        {
                            activeProject.FinishDate = projectFinishLateFinish;
                        }
                    }
                    
                    worker.ReportProgress(100,Enums.ProgressState.WaitingForServerResponse);
                    exportToWELTADOR.SetProjectToWELTADOR(activeProject, worker, e);
                    worker.ReportProgress(0,Enums.ProgressState.ProjectInfoLoaded);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Asks the server for the project's current early start and finish. The result may be null
        /// when none exist.
        /// </summary>
        private static EarlyDatesStructure GetWeltadorProjectPlanDates(string projectID)
        {
            dynamic projectIDArg = new { projectId = projectID };
            return EntityService<EarlyDatesStructure>.CallUnboundFunction(Enums.EntityType.MspProject, "GetEarlyDates", projectIDArg);
        }

        /// <summary>
        /// This class send MS Project subproject and activity plan data to WELTADOR.
        /// </summary>
        /// <param name="projectID">Project Id as a string.</param>
        /// <param name="taskList">Map Task List as a List of Task.</param>
        /// <param name="exportToWELTADOR">WeltadorExport as instance.</param>
        /// <param name="worker">BackgroundWorker as instance.</param>
        /// <param name="e">DoWorkEventArgs as instance.</param>
        private static void InsertSubProjectsAndActivities(string projectID, List<Task> taskList, WeltadorExport exportToWELTADOR, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    //Inform the user that MS Project Data with subproject and activity structure insertion started.
                    worker.ReportProgress(0,Enums.ProgressState.SubProjectsAndActivitiesLoading);

                    var processPercentage = 0.0;
                    var percentagePerActivity = 0.0;
                    if (taskList != null && taskList.Count > 0)
                    {
                        percentagePerActivity = 100.0 / taskList.Count;
                    }

                    var utility = new WeltadorUtilities();
                    MspTask mspTaskItem;
                    var mspTaskList = new List<MspTask>();
                    var i = 0;
                    
                    foreach (var task in taskList)
                    {
                        //Checks if cancel request is made.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }
                        // The share per item is 100 divided by the item count, so the percentage
                        // reaches about 100 after the last item. An empty list keeps it at 0 and
                        // avoids dividing by zero.
                        processPercentage = processPercentage + percentagePerActivity;
                        i++;

                        //Inform the user that an activity/subproject inserting process is on going.
                        worker.ReportProgress(Convert.ToInt32(processPercentage), i + "/" + taskList.Count);

                        mspTaskItem = new MspTask();
                        mspTaskItem.Description = task.Name;
                        // Top-level tasks have no outline parent and are sent without a parent
                        // subproject id.
                        if (task.OutlineParent != null)
                        {
                            mspTaskItem.ParentSubprojectId = task.OutlineParent.Text1.ToUpper();
                        }
                        mspTaskItem.ProjectId = projectID;
                        // Identifiers are upper-cased everywhere they are sent, so parent,
                        // subproject and activity keys compare consistently across all export
                        // steps.
                        mspTaskItem.SubprojectId = task.Text1.ToUpper();
                        mspTaskItem.TaskId = task.UniqueID;

                        // Only tasks with a non-empty Text2 (activity number) carry dates and
                        // notes. The others are sent as subproject rows with structure fields
                        // only.
                        if (!string.IsNullOrWhiteSpace(task.Text2))
                        {
                            mspTaskItem.ActivityNo = task.Text2.ToUpper();
                            mspTaskItem.Note = task.Notes;
                            
                            // Actual and late dates may hold non-date values for unstarted tasks,
                            // and the conversion then throws. The field is then left unset rather
                            // than failing the whole export.
                            try
                            {
                                mspTaskItem.ActualFinish = Convert.ToDateTime(task.ActualFinish);
                            }
                            catch (Exception)
                            { }

                            try
                            {
                                mspTaskItem.ActualStart = Convert.ToDateTime(task.ActualStart);
                            }
                            catch (Exception)
                            { }

                            mspTaskItem.EarlyFinish = utility.GetDateTimeWithOffset(Convert.ToDateTime(task.Finish));
                            mspTaskItem.EarlyStart = utility.GetDateTimeWithOffset(Convert.ToDateTime(task.Start));

                            try
                            {
                                mspTaskItem.LateFinish = utility.GetDateTimeWithOffset(Convert.ToDateTime(task.LateFinish));
                            }
                            catch (Exception)
                            { }

                            try
                            {
                                mspTaskItem.LateStart = utility.GetDateTimeWithOffset(Convert.ToDateTime(task.LateStart));
                            }
                            catch (Exception)
                            { }
                        }
                      
                        // Each row gets a fresh GUID on every export, so this value never matches
                        // between two runs.
                        mspTaskItem.TotalKeyPath = Guid.NewGuid().ToString();
                        mspTaskList.Add(mspTaskItem);
                    }

                    //Inform the user that MS Project Subproject and Activity information will be inserted to WELTADOR.
                    worker.ReportProgress(100,Enums.ProgressState.WaitingForServerResponse);
                    //Post Insertion process of Subproject and Activity.
                    exportToWELTADOR.ExportTaskToWELTADOR(projectID, mspTaskList, worker, e);
                    //Inform the user that Subproject and Activity Insertion process finished.
                    worker.ReportProgress(0, Enums.ProgressState.SubProjectsAndActivitiesLoaded);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This class send MS Project resource data to WELTADOR.
        /// </summary>
        /// <param name="projectID">Project Id as a string.</param>
        /// <param name="msResourceList">Resource List as list of Resource.</param>
        /// <param name="exportToWELTADOR">WeltadorExport as instance.</param>
        /// <param name="worker">BackgroundWorker as instance.</param>
        /// <param name="e">DoWorkEventArgs as instance.</param>
        private static void InsertResources(string projectID, List<MSP.Resource> msResourceList, WeltadorExport exportToWELTADOR, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    //Inform the user that MS Project Data with Resource insertion started.
                    worker.ReportProgress(0,Enums.ProgressState.ResourcesLoading);

                    var processPercentage = 0.0;
                    var percentagePerActivity = 0.0;
                    if (msResourceList != null && msResourceList.Count > 0)
                    {
                        percentagePerActivity = 100.0 / msResourceList.Count;
                    }

                    Resource resourceItem;
                    var resourceList = new List<Resource>();
                    var i = 0;
                   
                    // This loop throws if the resource list is null. SaveProject always loads the
                    // list when this step runs.
                    foreach (var msResource in msResourceList)
                    {
                        //Checks if cancel request is made.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }

                        processPercentage = processPercentage + percentagePerActivity;
                        i++;

                        //Inform the user that an Resource inserting process is on going.
                        worker.ReportProgress(Convert.ToInt32(processPercentage), i + "/" + msResourceList.Count);

                        resourceItem = new Resource();
                        // Initials become the resource id after trimming, as in the allocation
                        // rows.
                        resourceItem.ResourceId = msResource.Initials.Trim();
                        // A resource with a blank name gets the default description from the
                        // resources file.
                        if (string.IsNullOrWhiteSpace(msResource.Name))
                        {
                            resourceItem.Description = Properties.Resources.ResourceDefaultDescription;
                        }
                        else
                        {
                            resourceItem.Description = msResource.Name;
                        }
                        resourceItem.ResourceTypeClient = msResource.Text1;
                        resourceList.Add(resourceItem);
                    }

                    //Inform the user that MS Project Resource information will be inserted to WELTADOR.
                    worker.ReportProgress(100,Enums.ProgressState.WaitingForServerResponse);
                    //Post Insertion process of Resource.
                    exportToWELTADOR.ExportResourcesToWELTADOR(projectID, resourceList, worker, e);
                    //Inform the user that Resource Insertion process finished.
                    worker.ReportProgress(0,Enums.ProgressState.ResourcesLoaded);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This class send MS Project assignment data to WELTADOR.
        /// </summary>
        /// <param name="projectID">Project Id as a string.</param>
        /// <param name="activityTaskList">Activity Task List as List of Task.</param>
        /// <param name="msResourceList">Resource List as list of Resource.</param>
        /// <param name="exportToWELTADOR">WeltadorExport as instance.</param>
        /// <param name="resourceAreExported">Boolean that tells if resources are exported.</param>
        /// <param name="worker">BackgroundWorker as instance.</param>
        /// <param name="e">DoWorkEventArgs as instance.</param>
        private static string ConnectResourceToActivities(string projectID, List<Task> activityTaskList, List<MSP.Resource> msResourceList, WeltadorExport exportToWELTADOR, bool resourceAreExported, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                string errorMessageForAssignmentValidation = string.Empty;
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    //Inform the user that MS Project Data with Activity Resource Assignmnet insertion started.
                    worker.ReportProgress(0, Enums.ProgressState.ResourceAllocationsLoading);

                    MSP.Resource assignedResource = null;
                    var processPercentage = 0.0;
                    var percentagePerActivity = 0.0;
                    if (activityTaskList != null && activityTaskList.Count() > 0)
                    {
                        percentagePerActivity = 100.0 / activityTaskList.Count();
                    }

                    var resourceAssignmentList = new List<ResourceAssignment>();
                    var i = 0;
                    
                    var weltadorUtilities = new WeltadorUtilities();
                    var partedActivityList = new List<Task>();
                    var taskCount = activityTaskList.Count();
                    // The number of passes and each upper bound come from WeltadorUtilities. The
                    // inner loop starts at j * 1000, so the upper bound for pass j must not exceed
                    // taskCount or activityTaskList[k] throws.
                    var iterations = weltadorUtilities.GetIterations(taskCount);
                    for (var j = 0; j < iterations; j++)
                    {
                        var upperBound = weltadorUtilities.GetUpperbound(j, taskCount);
                        // Each pass adds at most 1000 tasks starting at index j * 1000, so 2500
                        // tasks give passes over 0–999, 1000–1999 and 2000–2499. The partition
                        // list is cleared after each pass, so it holds one batch at a time.
                        for (var k = j * 1000; k < upperBound; k++)
                        {
                            partedActivityList.Add(activityTaskList[k]);
                        }

                        foreach (var currentTask in partedActivityList)
                        {
                            //Checks if cancel request is made.
                            if (worker.CancellationPending)
                            {
                                e.Cancel = true;
                                break;
                            }

                            processPercentage = processPercentage + percentagePerActivity;
                            i++;

                            //Inform the user that an activity resource assignment inserting process is on going.
                            worker.ReportProgress(Convert.ToInt32(processPercentage), i + "/" + taskCount);

                            var assignmentList = MspUtilities.GetActivityTaskAssignmentList(currentTask);

                            // A task with no assignments gets one DELETE row whose resource id and
                            // type are "#". This stands for the whole activity instead of one row
                            // per resource.
                            if (assignmentList.Count <= 0)
                            {
                                var newResourceAssignment = new ResourceAssignment();
                                newResourceAssignment.ProjectId = projectID;
                                newResourceAssignment.SubprojectId = currentTask.Text1.ToUpper();
                                newResourceAssignment.ActivityNo = currentTask.Text2.ToUpper();

                                newResourceAssignment.ResourceId = "#";
                                newResourceAssignment.ResourceTypeClient = "#";
                                newResourceAssignment.Status = "DELETE";

                                resourceAssignmentList.Add(newResourceAssignment);
                            }
                            else
                            {
                                // Every project resource that is not assigned to this task is sent
                                // with status DELETE. The server can then remove allocations that
                                // no longer exist in the plan. A task with 3 assignments in a
                                // project with 10 resources yields 7 DELETE rows here.
                                var unAssignedResourceList = msResourceList.Where(R => assignmentList.Where(A => R.UniqueID == A.ResourceUniqueID).FirstOrDefault() == null).ToList();
                                //Unassigned
                                foreach (var unResAssigned in unAssignedResourceList)
                                {
                                    if (worker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        break;
                                    }

                                    var unAssignedResourceAssignment = new ResourceAssignment();
                                    unAssignedResourceAssignment.ProjectId = projectID;
                                    unAssignedResourceAssignment.SubprojectId = currentTask.Text1.ToUpper();
                                    unAssignedResourceAssignment.ActivityNo = currentTask.Text2.ToUpper();

                                    unAssignedResourceAssignment.Status = "DELETE";
                                    unAssignedResourceAssignment.ResourceId = unResAssigned.Initials.Trim();
                                    unAssignedResourceAssignment.ResourceTypeClient = unResAssigned.Text1;

                                    resourceAssignmentList.Add(unAssignedResourceAssignment);
                                }
                            }

                            //Assigned
                            if (msResourceList != null)
                            {
                                foreach (var msAssignment in assignmentList)
                                {
                                    if (worker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        break;
                                    }

                                    // SingleOrDefault throws if two resources share a UniqueID. An
                                    // assignment whose resource is not in the list is skipped and
                                    // produces no INSERT row.
                                    assignedResource = msResourceList.SingleOrDefault(R => R.UniqueID == msAssignment.ResourceUniqueID);

                                    if (assignedResource != null)
                                    {
                                        var resourceAssignment = new ResourceAssignment();
                                        resourceAssignment.ProjectId = projectID;
                                        resourceAssignment.SubprojectId = currentTask.Text1.ToUpper();
                                        resourceAssignment.ActivityNo = currentTask.Text2.ToUpper();
                                        resourceAssignment.Status = "INSERT";
                                        if (msAssignment.Work != null)
                                        {
                                            // Work is taken as minutes and divided by 60 to give
                                            // hours. For example, 480 minutes of work become a
                                            // planned quantity of 8.
                                            resourceAssignment.QtyPlanned = Convert.ToDouble(msAssignment.Work) / 60;
                                        }
                                        resourceAssignment.ResourceId = assignedResource.Initials.Trim();
                                        resourceAssignment.ResourceTypeClient = assignedResource.Text1;

                                        resourceAssignmentList.Add(resourceAssignment);
                                    }
                                }
                            }
                        }
                        partedActivityList.Clear();
                    }
                    
                    //Inform the user that MS Project Activity Resource Assignment information will be inserted to WELTADOR.
                    worker.ReportProgress(100,Enums.ProgressState.WaitingForServerResponse);
                    //Post Insertion process of Activity Resource Assignment.
                    errorMessageForAssignmentValidation = exportToWELTADOR.ExportActivityResourcesToWELTADOR(projectID, resourceAreExported, resourceAssignmentList, worker, e);
                    //Inform the user that Activity Resource Assignmnet Insertion process finished.
                    worker.ReportProgress(0,Enums.ProgressState.ResourceAllocationsLoaded);
                }

                return errorMessageForAssignmentValidation;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This class send MS Project Constraint data to WELTADOR.
        /// </summary>
        /// <param name="projectID">Project Id as a string.</param>
        /// <param name="activityTaskList">Activity Task List as List of Task.</param>
        /// <param name="exportToWELTADOR">WeltadorExport as instance.</param>
        /// <param name="worker">BackgroundWorker as instance.</param>
        /// <param name="e">DoWorkEventArgs as instance.</param>
        private void ConnectConstraintsToActivities(string projectID, List<Task> activityTaskList, WeltadorExport exportToWELTADOR, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    //Inform the user that MS Project Data with Activity Constraint insertion started.
                    worker.ReportProgress(0,Enums.ProgressState.ConstraintsLoading);

                    var processPercentage = 0.0;
                    var percentagePerActivity = 0.0;
                    if (activityTaskList != null && activityTaskList.Count > 0)
                    {
                        percentagePerActivity = 100.0 / activityTaskList.Count;
                    }
                    var utility = new WeltadorUtilities();
                    ActivityConstraint activityConstraint;
                    var ConstraintList = new List<ActivityConstraint>();
                    var i = 0;
                    
                    foreach (var currentTask in activityTaskList)
                    {
                        //Checks if cancel request is made.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }

                        processPercentage = processPercentage + percentagePerActivity;
                        i++;

                        //Inform the user that an activity constraint inserting process is on going.
                        worker.ReportProgress(Convert.ToInt32(processPercentage), i + "/" + activityTaskList.Count);

                        activityConstraint = new ActivityConstraint();

                        // A conversion error on the constraint date falls back to sending the
                        // constraint type with no date. The type itself is still converted outside
                        // the try, so a bad type throws.
                        try
                        {
                            activityConstraint.SetConstraintType((MSP.PjConstraint)Convert.ToInt32(currentTask.ConstraintType), utility.GetDateTimeWithOffset(Convert.ToDateTime(currentTask.ConstraintDate)));
                        }
                        catch (Exception)
                        {
                            activityConstraint.SetConstraintType((MSP.PjConstraint)Convert.ToInt32(currentTask.ConstraintType), null);
                        }

                        activityConstraint.ProjectID = projectID;
                        activityConstraint.SubProjectID = currentTask.Text1.ToUpper();
                        activityConstraint.ActivityNo = currentTask.Text2.ToUpper();
                        // Slack is taken as minutes and divided into working days using the
                        // project's hours per day. With 8 hours per day, 960 minutes of free slack
                        // become 2 days.
                        activityConstraint.FreeSlack = Convert.ToDouble(currentTask.FreeSlack) / (60.0 * myApplication.ActiveProject.HoursPerDay);

                        activityConstraint.TotalSlack = Convert.ToDouble(currentTask.TotalSlack) / (60.0 * myApplication.ActiveProject.HoursPerDay);

                        ConstraintList.Add(activityConstraint);
                    }

                    //Inform the user that MS Project Activity Constraint information will be inserted to WELTADOR.
                    worker.ReportProgress(100,Enums.ProgressState.WaitingForServerResponse);
                    //Post Insertion process of Activity Constraint.
                    exportToWELTADOR.ExportActivityConstraintToWELTADOR(projectID, ConstraintList, worker, e);
                    //Inform the user that Activity Constraint Insertion process finished.
                    worker.ReportProgress(0,Enums.ProgressState.ConstraintsLoaded);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This class send MS Project Dependency data to WELTADOR.
        /// </summary>
        /// <param name="projectID">Project Id as a string.</param>
        /// <param name="activityTaskList">Activity Task List as List of Task.</param>
        /// <param name="exportToWELTADOR">WeltadorExport as instance.</param>
        /// <param name="utility">Utility as instance.</param>
        /// <param name="worker">BackgroundWorker as instance.</param>
        /// <param name="e">DoWorkEventArgs as instance.</param>
        private void ConnectDependenciesToActivities(string projectID, List<Task> activityTaskList, WeltadorExport exportToWELTADOR,
            Utility utility, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    //Inform the user that MS Project Data with Activity Dependency insertion started.
                    worker.ReportProgress(0,Enums.ProgressState.DependenciesLoading);

                    var processPercentage = 0.0;
                    var percentagePerActivity = 0.0;
                    if (activityTaskList != null && activityTaskList.Count > 0)
                    {
                        percentagePerActivity = 100.0 / activityTaskList.Count;
                    }

                    var dependencyList = new List<ActivityDependency>();
                    List<MSP.TaskDependency> taskDependencyList;
                    var i = 0;

                    foreach (var currentTask in activityTaskList)
                    {
                        //Checks if cancel request is made.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }

                        processPercentage = processPercentage + percentagePerActivity;
                        i++;

                        //Inform the user that an activity dependency inserting process is on going.
                        worker.ReportProgress(Convert.ToInt32(processPercentage), i + "/" + activityTaskList.Count);

                        taskDependencyList = MspUtilities.GetActivityTaskDependencyList(currentTask);
                        if (taskDependencyList != null && taskDependencyList.Count > 0)
                        {
                            foreach (var taskDependency in taskDependencyList)
                            {
                                var activityDependency = new ActivityDependency();
                                activityDependency.ProjectId = projectID;
                                activityDependency.FromProjectId = projectID;
                                activityDependency.ToProjectId = projectID;
                                activityDependency.ToSubProjectId = currentTask.Text1.ToUpper();
                                activityDependency.ToActivityNo = currentTask.Text2.ToUpper();

                                // Each predecessor link is stored on the successor task. Both ends
                                // are always given this same project id.
                                activityDependency.FromSubProjectId = taskDependency.From.Text1.ToUpper();
                                activityDependency.FromActivityNo = taskDependency.From.Text2.ToUpper();

                                activityDependency.SetDependencyTypeDB(taskDependency.Type);
                                activityDependency.LagInHours = utility.Msp.GetMsLagInHours(taskDependency);

                                dependencyList.Add(activityDependency);
                            }
                        }
                    }

                    //Inform the user that MS Project Activity Dependency information will be inserted to WELTADOR.
                    worker.ReportProgress(100,Enums.ProgressState.WaitingForServerResponse);
                    //Post Insertion process of Activity Dependency.
                    exportToWELTADOR.ExportActivityDependenciesToWELTADOR(projectID, dependencyList, worker, e);
                    //Inform the user that Activity Dependency Insertion process finished.
                    worker.ReportProgress(0,Enums.ProgressState.DependenciesLoaded);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

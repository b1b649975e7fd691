/*
 * Imports a project from Weltador into the active Microsoft Project plan on a BackgroundWorker
 * thread, updating existing rows, resources and links in place and removing those with no Weltador
 * counterpart. LoadProject is the only entry point. It writes the project summary, then, depending
 * on the flags in WindowProgressInformation, resources with cost rates, the task outline, resource
 * assignments, constraints, dependencies and percent complete, in that order. Tasks must exist
 * before the later steps, which find activities by the ActivitySeq text that InsertTasks keeps in
 * Text11; resources are found by ResourceId plus ResourceTypeClient. Every step checks
 * worker.CancellationPending, sets e.Cancel, and reports either a ProgressState or an "n/total"
 * string with a 0–100 percentage.
 */
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Globals;
using Microsoft.Office.Interop.MSProject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Weltador.Application.Prjmsp.Data
{
    /// <summary>
    /// Holds the Microsoft Project application that every step writes through; the steps share the
    /// WeltadorImport created in LoadProject and pass the same worker and event args along.
    /// </summary>
    public class MspImport
    {
        /// <summary>
        /// Stores the connection and the application; every method reads and writes the
        /// application's ActiveProject.
        /// </summary>
        public MspImport(object connection, Microsoft.Office.Interop.MSProject.Application application)
        {
            myConnection = connection;
            myApplication = application;
        }

        #region Methods

        /// <summary>
        /// Runs the whole import in a fixed order. Resources come before assignments, and
        /// InsertTasks must have written Text11 on every activity before assignments, constraints,
        /// dependencies and progress look tasks up by it. A cancelled step only sets e.Cancel and
        /// returns, and LoadProject itself carries on. The later steps then each see
        /// CancellationPending at their own first check and return without writing.
        /// </summary>
        internal void LoadProject(WindowProgressInformation information, BackgroundWorker worker, DoWorkEventArgs e, Utility utility)
        {
            try
            {
                // Checked before anything is touched, so a cancel at this point leaves the plan
                // and ScreenUpdating unchanged.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                worker.ReportProgress(0, Globals.Enums.ProgressState.ProjectInfoLoading);

                // Screen updates stay off for the many COM writes below and are switched back on
                // at the end of this method.
                myApplication.ScreenUpdating = false;

                // A single WeltadorImport serves every step, so all data comes from the project
                // chosen by information.ProjectId.
                WeltadorImport importFromWELTADOR = new WeltadorImport(information.ProjectId);
                utility.Msp.ApplyGanttChartView();
                InsertProject(importFromWELTADOR, worker, e);
                worker.ReportProgress(0, Globals.Enums.ProgressState.ProjectInfoLoaded);

                // Set after the summary data, so durations written in this plan without a unit are
                // taken as hours.
                myApplication.ActiveProject.DefaultDurationUnits = PjUnit.pjHour;

                // Resources are loaded even when only allocations are wanted, because
                // ConnectResourcesToTask can only assign resources already in the plan. In that
                // case IsResourcesChecked is false and is passed on as importAllResources.
                if (information.IsResourcesChecked || information.IsResourceAllocationsChecked)
                {
                    InsertResources(information.IsResourcesChecked, importFromWELTADOR, utility, worker, e);
                }

                if (information.IsSubprojectStructureChecked)
                {
                    utility.Msp.CreateDefaultTable();
                    // Fixed-units as the default task type is switched to fixed-duration before
                    // InsertTasks adds rows and writes their durations and dates; any other
                    // default type is kept.
                    if (myApplication.ActiveProject.DefaultTaskType == PjTaskFixedType.pjFixedUnits)
                    {
                        myApplication.ActiveProject.DefaultTaskType = PjTaskFixedType.pjFixedDuration;
                    }

                    worker.ReportProgress(100, Globals.Enums.ProgressState.WaitingForServerResponse);
                    // The task list is fetched once and shared by InsertTasks,
                    // SetConstraintsToTask and InsertProgress, so all three work from the same
                    // data.
                    List<MspTask> weltadorTasklist = importFromWELTADOR.GetTasksFromWELTADOR(worker, e);
                    InsertTasks(weltadorTasklist, utility, worker, e);
                    if (information.IsResourceAllocationsChecked)
                    {
                        ConnectResourcesToTask(utility, importFromWELTADOR, information.IsResourceActualHoursChecked, worker, e);
                    }

                    if (information.IsConstraintsChecked)
                    {
                        SetConstraintsToTask(weltadorTasklist, utility, importFromWELTADOR, worker, e);
                    }

                    if (information.IsDependenciesChecked)
                    {
                        ConnectPredecessorsTaskToTask(utility, importFromWELTADOR, worker, e);
                    }

                    // Runs after ConnectResourcesToTask, which can set PercentComplete while
                    // copying actual hours, so the Weltador ProgressCost is the value written last
                    // wherever it exists.
                    InsertProgress(weltadorTasklist, utility, worker, e);

                    // Expands every outline level so the imported structure is fully shown.
                    myApplication.OutlineShowAllTasks();
                }

                // Column widths are adjusted only when at least one row carries the new-row mark
                // that InsertTasks sets on rows it adds; the loop stops at the first such row.
                List<Task> mspTaskList = utility.Msp.GetTaskList();

                foreach (Task t in mspTaskList)
                {
                    if (t.Text4 == Weltador.Application.Prjmsp.Properties.Resources.RowStateNew)
                    {
                        utility.Msp.SetColumnsWidth();
                        break;
                    }
                }

                worker.ReportProgress(100);
                myApplication.ScreenUpdating = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies the Weltador project header into the plan: the project Name becomes the Weltador
        /// ProjectId, and the summary info receives the Weltador name, company, manager,
        /// description, start and finish. When GetProjectFromWELTADOR returns null, nothing is
        /// written.
        /// </summary>
        private void InsertProject(WeltadorImport importFromWELTADOR, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                Entities.Project weltadorProject = importFromWELTADOR.GetProjectFromWELTADOR(worker, e);
                if (weltadorProject != null)
                {
                    myApplication.ActiveProject.Name = weltadorProject.ProjectId;
                    // Type.Missing fills the positional COM arguments that are omitted from the
                    // call.
                    object missingValue = System.Type.Missing;
                    // Start and finish pass through DateFormat, which turns each date into
                    // Project's date text before it is handed to ProjectSummaryInfo.
                    myApplication.ProjectSummaryInfo(missingValue, weltadorProject.Name, missingValue, missingValue, weltadorProject.Company, weltadorProject.Manager, 
                                                     missingValue, weltadorProject.Description, myApplication.DateFormat(weltadorProject.StartDate), myApplication.DateFormat(weltadorProject.FinishDate), 
                                                     missingValue, missingValue, missingValue, missingValue, 
                                                     missingValue, missingValue);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Aligns the plan's rows with the Weltador list. DeleteTasks first removes rows that have
        /// no match or sit at the wrong ID. Each Weltador task is then either found by its
        /// SubprojectId-ActivityNo key and updated, or added at row OutlineNumber and marked new in
        /// Text4. The list must not be null; an empty list leaves a progress step of 0 and adds no
        /// rows.
        /// </summary>
        private void InsertTasks(List<MspTask> weltadorTasklist, Utility utility, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                worker.ReportProgress(0, Globals.Enums.ProgressState.SubProjectsAndActivitiesLoading);

                // Deletion runs before the lookup dictionary is built, so rows removed there are
                // recreated below at their correct position.
                DeleteTasks(weltadorTasklist, utility, worker, e);

                worker.ReportProgress(0, Globals.Enums.ProgressState.SubProjectsAndActivitiesAdding);

                // Each row adds 100/Count to the running percentage, which is rounded for
                // ReportProgress. With 3 tasks the reports are 33, 67 and 100, paired with the
                // texts 1/3, 2/3 and 3/3.
                int incrementCount = 0;
                double progressPercentage = 0;
                double singleInsertPercentage = 0;
                if (weltadorTasklist != null && weltadorTasklist.Count > 0)
                {
                    singleInsertPercentage = (100.0 / weltadorTasklist.Count);
                }

                // Existing rows are indexed by the same SubprojectId-ActivityNo key built below.
                // The index is read after DeleteTasks, so deleted rows are no longer in it.
                Dictionary<string, Task> mspTaskDictionary = utility.Msp.GetTaskDictionary();
                Task newTask = null;

                foreach (var weltadorTask in weltadorTasklist)
                {
                    progressPercentage = progressPercentage + singleInsertPercentage;
                    incrementCount++;
                    worker.ReportProgress(Convert.ToInt32(progressPercentage), incrementCount.ToString() + "/" + weltadorTasklist.Count.ToString());

                    // Cancellation is checked after the progress report, so the cancelled row is
                    // counted in the progress text but not written.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    #region Setting Task Attributes 
                    // Key example: SubprojectId "S1" with ActivityNo "20" gives "S1-20". A blank
                    // ActivityNo gives "S1-", which matches a row whose activity number is empty.
                    if (mspTaskDictionary.ContainsKey(weltadorTask.SubprojectId + "-" + weltadorTask.ActivityNo))
                    {
                        newTask = mspTaskDictionary[weltadorTask.SubprojectId + "-" + weltadorTask.ActivityNo];
                    }
                    else
                    {
                        newTask = null;
                    }

                    if (newTask == null)
                    {
                        // Tasks.Add inserts the row at position OutlineNumber, the same value
                        // DeleteTasks compares with a row's ID, so the new row lands where the
                        // Weltador order puts it.
                        newTask = myApplication.ActiveProject.Tasks.Add(weltadorTask.Description, weltadorTask.OutlineNumber);
                        newTask.Text4 = Weltador.Application.Prjmsp.Properties.Resources.RowStateNew;
                    }
                    else
                    {
                        #region Name
                        // On a matched row only the name is refreshed here, and the Text4 mark
                        // records the row as modified in this run.
                        if (newTask.Name != weltadorTask.Description)
                        {
                            newTask.Name = weltadorTask.Description;
                        }
                        #endregion
                        newTask.Text4 = Weltador.Application.Prjmsp.Properties.Resources.RowStateModified;
                    }

                    #region Project No
                    // Project and subproject IDs are written for every row, with or without an
                    // ActivityNo. Text1 together with Text2 forms the key that DeleteTasks
                    // rebuilds from plan rows.
                    if (newTask.Text5 != weltadorTask.ProjectId)
                    {
                        newTask.Text5 = weltadorTask.ProjectId;
                    }
                    #endregion

                    #region Subproject Id
                    if (newTask.Text1 != weltadorTask.SubprojectId)
                    {
                        newTask.Text1 = weltadorTask.SubprojectId;
                    }
                    #endregion

                    // Rows with a blank ActivityNo keep only name, IDs, row mark and outline
                    // level; every field below applies to activities only.
                    if (!string.IsNullOrWhiteSpace(weltadorTask.ActivityNo))
                    {
                        #region Activity No
                        if (newTask.Text2 != weltadorTask.ActivityNo)
                        {
                            newTask.Text2 = weltadorTask.ActivityNo;
                        }
                        #endregion
                        
                        #region Note
                        if (newTask.Notes != weltadorTask.Note)
                        {
                            newTask.Notes = weltadorTask.Note;
                        }
                        #endregion

                        #region ActivitySeq
                        // ActivitySeq must have a value on every row with an ActivityNo, or .Value
                        // throws. Its text in Text11 is how constraints, assignments, dependencies
                        // and progress find the task, so the same ToString formatting must be used
                        // wherever it is compared.
                        if (newTask.Text11 != weltadorTask.ActivitySeq.Value.ToString())
                        {
                            newTask.Text11 = weltadorTask.ActivitySeq.Value.ToString();
                        }
                        #endregion

                        #region EstimatedCost
                        // Each numeric field follows one rule: a value is copied only when it
                        // differs, and a missing value resets the field to 0, so a value cleared
                        // in Weltador is also cleared in the plan.
                        if (weltadorTask.EstimatedCost.HasValue)
                        {
                            if (newTask.Number1 != Convert.ToDouble(weltadorTask.EstimatedCost))
                            {
                                newTask.Number1 = Convert.ToDouble(weltadorTask.EstimatedCost);
                            }
                        }
                        else
                        {
                            newTask.Number1 = 0;
                        }
                        #endregion

                        #region EstimatedHours
                        if (weltadorTask.EstimatedHours.HasValue)
                        {
                            if (newTask.Number4 != Convert.ToDouble(weltadorTask.EstimatedHours))
                            {
                                newTask.Number4 = Convert.ToDouble(weltadorTask.EstimatedHours);
                            }
                        }
                        else
                        {
                            newTask.Number4 = 0;
                        }
                        #endregion

                        #region ResponsiblePersonName
                        // Blank or whitespace text from Weltador resets the field to an empty
                        // string rather than leaving an older value in place.
                        if (!string.IsNullOrWhiteSpace(weltadorTask.ResponsiblePersonName))
                        {
                            if (newTask.Text6 != weltadorTask.ResponsiblePersonName)
                            {
                                newTask.Text6 = weltadorTask.ResponsiblePersonName;
                            }
                        }
                        else
                        {
                            newTask.Text6 = string.Empty;
                        }
                        #endregion

                        #region State
                        if (!string.IsNullOrWhiteSpace(weltadorTask.State))
                        {
                            if (newTask.Text7 != weltadorTask.State)
                            {
                                newTask.Text7 = weltadorTask.State;
                            }
                        }
                        else
                        {
                            newTask.Text7 = string.Empty;
                        }
                        #endregion

                        #region PlannedHours
                        if (weltadorTask.PlannedHours.HasValue)
                        {
                            if (newTask.Number5 != Convert.ToDouble(weltadorTask.PlannedHours))
                            {
                                newTask.Number5 = Convert.ToDouble(weltadorTask.PlannedHours);
                            }
                        }
                        else
                        {
                            newTask.Number5 = 0;
                        }
                        #endregion

                        #region PlannedCost
                        if (weltadorTask.PlannedCost.HasValue)
                        {
                            if (newTask.Number6 != Convert.ToDouble(weltadorTask.PlannedCost))
                            {
                                newTask.Number6 = Convert.ToDouble(weltadorTask.PlannedCost);
                            }
                        }
                        else
                        {
                            newTask.Number6 = 0;
                        }
                        #endregion

                        #region UsedHours
                        if (weltadorTask.UsedHours.HasValue)
                        {
                            if (newTask.Number7 != Convert.ToDouble(weltadorTask.UsedHours))
                            {
                                newTask.Number7 = Convert.ToDouble(weltadorTask.UsedHours);
                            }
                        }
                        else
                        {
                            newTask.Number7 = 0;
                        }
                        #endregion

                        #region UsedCost
                        if (weltadorTask.UsedCost.HasValue)
                        {
                            if (newTask.Number8 != Convert.ToDouble(weltadorTask.UsedCost))
                            {
                                newTask.Number8 = Convert.ToDouble(weltadorTask.UsedCost);
                            }
                        }
                        else
                        {
                            newTask.Number8 = 0;
                        }
                        #endregion

                        #region Duration, Start and Finish
                        // Effort-driven scheduling is turned off for every task type except fixed
                        // work before durations and dates are written. Both a null and a true
                        // value lead to the write.
                        if (newTask.Type != PjTaskFixedType.pjFixedWork)
                        {
                            if (newTask.EffortDriven == null || Convert.ToBoolean(newTask.EffortDriven) != false)
                            {
                                newTask.EffortDriven = false;
                            }
                        }

                        #region Baseline
                        // A baseline finish is copied only together with a baseline start; without
                        // a start, both baseline fields keep their previous values.
                        if (weltadorTask.BaseLineEarlyStart.HasValue)
                        {
                            newTask.BaselineStart = weltadorTask.BaseLineEarlyStart;
                            if (weltadorTask.BaseLineEarlyFinish.HasValue)
                            {
                                newTask.BaselineFinish = weltadorTask.BaseLineEarlyFinish;
                            }
                        }
                        #endregion

                        // Duration is derived from the early dates: DateDifference returns the
                        // working minutes between them on the project calendar. It is computed
                        // only when both dates are present.
                        if (weltadorTask.EarlyStart.HasValue && weltadorTask.EarlyFinish.HasValue)
                        {
                            newTask.Duration = myApplication.DateDifference(weltadorTask.EarlyStart, weltadorTask.EarlyFinish, myApplication.ActiveProject.Calendar);
                        }

                        // For non-summary tasks the duration is re-expressed in days, for example
                        // 960 minutes on a calendar with 8-hour days become 2 days. This also runs
                        // when no early dates exist, in which case the task's current duration is
                        // reformatted.
                        if (Convert.ToBoolean(newTask.Summary) != true)
                        {
                            newTask.Duration = myApplication.DurationFormat(newTask.Duration, PjUnit.pjDay);
                        }

                        // Start and Finish are written after Duration, so the Weltador dates are
                        // the last values set. A missing date leaves the scheduled value as it is.
                        if (weltadorTask.EarlyStart.HasValue)
                        {
                            newTask.Start = weltadorTask.EarlyStart;
                        }

                        if (weltadorTask.EarlyFinish.HasValue)
                        {
                            newTask.Finish = weltadorTask.EarlyFinish;
                        }

                        #region ActualStart
                        // Actual dates are always written: a missing value writes an empty string
                        // instead of keeping the previous actual date.
                        if (weltadorTask.ActualStart.HasValue)
                        {
                            newTask.ActualStart = weltadorTask.ActualStart;
                        }
                        else
                        {
                            newTask.ActualStart = string.Empty;
                        }
                        #endregion
                        #region ActualFinish
                        if (weltadorTask.ActualFinish.HasValue)
                        {
                            newTask.ActualFinish = weltadorTask.ActualFinish;
                        }
                        else
                        {
                            newTask.ActualFinish = string.Empty;
                        }
                        #endregion
                        #endregion
                    }

                    #region Sub project level on multi project
                    // Outline levels above 1 are copied as they are; 1, 0 or any lower value all
                    // become level 1, the top of the outline.
                    if (weltadorTask.OutlineLevel > 1)
                    {
                        if (newTask.OutlineLevel != weltadorTask.OutlineLevel)
                        {
                            newTask.OutlineLevel = weltadorTask.OutlineLevel;
                        }
                    }
                    else
                    {
                        if (newTask.OutlineLevel != 1)
                        {
                            newTask.OutlineLevel = 1;
                        }
                    }
                    #endregion
                    #endregion
                }

                // Also reported after a cancel, because the loop only breaks and does not return.
                worker.ReportProgress(100, Globals.Enums.ProgressState.SubProjectsAndActivitiesLoaded);
            }
            catch (Exception ex)
            {
                // The message goes to the console, and the same exception is then rethrown to
                // LoadProject.
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        /// <summary>Deletes the tasks.</summary>
        /// <param name="weltadorTasklist">The weltador tasklist.</param>
        /// <param name="utility">The utility.</param>
        /// <param name="worker">The worker.</param>
        /// <param name="e">The e.</param>

        private void DeleteTasks(List<MspTask> weltadorTasklist, Utility utility, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // A plan row is kept only when its Text1-Text2 key is in the Weltador list and its
                // ID equals that task's OutlineNumber. Every other row is deleted, including one
                // that merely sits at the wrong position, and InsertTasks later re-adds it where
                // it belongs.
                List<Task> mspTaskList = utility.Msp.GetTaskList();

                // ToDictionary needs unique SubprojectId-ActivityNo keys; two Weltador tasks with
                // the same key throw an ArgumentException here, and a null list throws as well.
                Dictionary<string, MspTask> weltadorTaskDictionary = weltadorTasklist.ToDictionary(t => (t.SubprojectId + "-" + t.ActivityNo));

                worker.ReportProgress(0, Globals.Enums.ProgressState.SubProjectsAndActivitiesDeleteCheck);

                // This count only sizes the progress bar. Each deletion can shift IDs and change
                // which rows fail the test, so the number actually deleted can differ from it.
                // Example: Weltador S1-20 with OutlineNumber 5 and a plan row S1-20 at ID 6 means
                // that row is deleted.
                int deleteCount = mspTaskList.Where(mt => weltadorTaskDictionary.ContainsKey(mt.Text1 + "-" + mt.Text2) == false || weltadorTaskDictionary[mt.Text1 + "-" + mt.Text2].OutlineNumber != mt.ID).Count();

                int incrementCount = 0;
                double progressPercentage = 0;
                double singleDeletionPercentage = 0;
                if (deleteCount > 0)
                {
                    singleDeletionPercentage = (100.0 / deleteCount);
                }

                Task deleteTask = mspTaskList.Where(mt => weltadorTaskDictionary.ContainsKey(mt.Text1 + "-" + mt.Text2) == false || weltadorTaskDictionary[mt.Text1 + "-" + mt.Text2].OutlineNumber != mt.ID).FirstOrDefault();
                worker.ReportProgress(0, Globals.Enums.ProgressState.SubProjectsAndActivitiesDeleting);

                while (deleteTask != null)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    progressPercentage = progressPercentage + singleDeletionPercentage;
                    incrementCount++;
                    worker.ReportProgress(Convert.ToInt32(progressPercentage), incrementCount.ToString() + "/" + deleteCount.ToString());

                    // Deleting a row renumbers the IDs of the rows after it, so the task list and
                    // the ID test are rebuilt before the next row is chosen. The loop ends when no
                    // row fails the test or a cancel is seen.
                    deleteTask.Delete();
                    mspTaskList = utility.Msp.GetTaskList();
                    deleteTask = mspTaskList.Where(mt => weltadorTaskDictionary.ContainsKey(mt.Text1 + "-" + mt.Text2) == false || weltadorTaskDictionary[mt.Text1 + "-" + mt.Text2].OutlineNumber != mt.ID).FirstOrDefault();
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>Inserts the resources.</summary>
        /// <param name="importFromWELTADOR">The import form if.</param>
        /// <param name="utility">The utility.</param>
        private void InsertResources(bool importAllResources, WeltadorImport importFromWELTADOR, Utility utility, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // On cancel, ResourcesLoaded is still reported before returning, so the resource
                // step shows as finished.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    worker.ReportProgress(100, Globals.Enums.ProgressState.ResourcesLoaded);
                    return;
                }

                worker.ReportProgress(100, Globals.Enums.ProgressState.WaitingForServerResponse);
                // The resource list must not be null: the cost lookup and the loop below iterate
                // it directly, while the null check above only guards the progress step.
                List<Weltador.Application.Prjmsp.Entities.Resource> weltadorResourceList = importFromWELTADOR.GetResourcesFromWELTADOR(importAllResources, worker, e);

                worker.ReportProgress(0, Globals.Enums.ProgressState.ResourcesLoading);

                // Plan resources are keyed by ResourceId followed directly by ResourceTypeClient,
                // with no separator. The same concatenation is used for the lookup below and in
                // ConnectResourcesToTask.
                Dictionary<string, Microsoft.Office.Interop.MSProject.Resource> mspResourceDictionary = utility.Msp.GetResourceDictionary();
                List<Microsoft.Office.Interop.MSProject.Resource> mspResourceList = mspResourceDictionary.Values.ToList<Microsoft.Office.Interop.MSProject.Resource>();

                double progressPercentage = 0;
                double singleInsertPercentage = 0;
                if (weltadorResourceList != null && weltadorResourceList.Count > 0)
                {
                    singleInsertPercentage = (100.0 / weltadorResourceList.Count);
                }

                foreach (Microsoft.Office.Interop.MSProject.Resource mspResource in mspResourceList)
                {
                    // PayRates is 1-based. Entry 1 is kept and entry 2 is deleted repeatedly until
                    // one remains, so every existing resource starts with a single rate before the
                    // Weltador rates are appended.
                    Microsoft.Office.Interop.MSProject.CostRateTable costRateTable = MspUtilities.GetCostRateTable(mspResource);
                    while (costRateTable.PayRates.Count > 1)
                    {
                        costRateTable.PayRates[2].Delete();
                    }
                }

                int incrementCount = 0;
                Microsoft.Office.Interop.MSProject.Resource newMspResource = null;

                // Costs are fetched once for the whole resource list and filtered per resource
                // inside the loop.
                List<Weltador.Application.Prjmsp.Entities.ResourceCost> weltadorResourceCostList = importFromWELTADOR.GetResourcesCostsFromWELTADOR(weltadorResourceList, worker, e);
                foreach (Weltador.Application.Prjmsp.Entities.Resource weltadorResource in weltadorResourceList)
                {
                    progressPercentage = progressPercentage + singleInsertPercentage;
                    incrementCount++;
                    worker.ReportProgress(Convert.ToInt32(progressPercentage), incrementCount.ToString() + "/" + weltadorResourceList.Count.ToString());

                    // After a cancel, continue skips the work for each remaining resource while
                    // the progress count still runs to the end.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        continue;
                    }

                    // A new resource stores ResourceId in Initials, the type in Text1 and the
                    // project in Text5. A matched resource only gets its name refreshed. Group is
                    // set in both cases.
                    if (!mspResourceDictionary.ContainsKey(weltadorResource.ResourceId + weltadorResource.ResourceTypeClient))
                    {
                        newMspResource = myApplication.ActiveProject.Resources.Add(weltadorResource.Description);
                        newMspResource.Initials = weltadorResource.ResourceId;
                        newMspResource.Text1 = weltadorResource.ResourceTypeClient;
                        newMspResource.Text5 = weltadorResource.ProjectId;
                    }
                    else
                    {
                        newMspResource = mspResourceDictionary[weltadorResource.ResourceId + weltadorResource.ResourceTypeClient];
                        newMspResource.Name = weltadorResource.Description;
                    }

                    newMspResource.Group = weltadorResource.Category;

                    // Rates are filtered by the same ResourceId and ResourceTypeClient pair, so
                    // the full cost list is scanned once for each resource.
                    IEnumerable<Weltador.Application.Prjmsp.Entities.ResourceCost> filteredWeltadorResourceCostList = weltadorResourceCostList.Where(c => c.ResourceId.Equals(weltadorResource.ResourceId) && c.ResourceTypeClient.Equals(weltadorResource.ResourceTypeClient));
                    Microsoft.Office.Interop.MSProject.CostRateTable newCostRateTable = MspUtilities.GetCostRateTable(newMspResource);
                    foreach (Weltador.Application.Prjmsp.Entities.ResourceCost weltadorResourceCost in filteredWeltadorResourceCostList)
                    {
                        // ValidFrom dates before Const.EARLIEST_DATE are raised to it, and the
                        // change is made on the Weltador cost object itself.
                        if (weltadorResourceCost.ValidFrom < Const.EARLIEST_DATE)
                        {
                            weltadorResourceCost.ValidFrom = Const.EARLIEST_DATE;
                        }

                        // Each cost becomes a pay rate effective from ValidFrom, added to the rate
                        // table that was reduced to one entry above.
                        newCostRateTable.PayRates.Add(weltadorResourceCost.ValidFrom, weltadorResourceCost.Cost);
                    }
                }

                worker.ReportProgress(100, Globals.Enums.ProgressState.ResourcesLoaded);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>Connects the resources to task.</summary>
        /// <param name="utility">The utility.</param>
        /// <param name="importFromWELTADOR">The import form if.</param>
        private static void ConnectResourcesToTask(Utility utility, WeltadorImport importFromWELTADOR, bool importResourceActualHours, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    // On cancel, ResourceAllocationsLoaded is still reported before returning, as
                    // in the other resource step.
                    worker.ReportProgress(100, Globals.Enums.ProgressState.ResourceAllocationsLoaded);
                    return;
                }

                worker.ReportProgress(100, Globals.Enums.ProgressState.WaitingForServerResponse);

                // Read after InsertResources has run, so resources added in this import can be
                // assigned.
                Dictionary<string, Microsoft.Office.Interop.MSProject.Resource> mspResourceDictionary = utility.Msp.GetResourceDictionary();
                worker.ReportProgress(0, Globals.Enums.ProgressState.ResourceAllocationsLoading);

                List<Microsoft.Office.Interop.MSProject.Resource> mspResourceList = mspResourceDictionary.Values.ToList<Microsoft.Office.Interop.MSProject.Resource>();

                // All existing assignments of every plan resource are removed first. Assignments
                // is 1-based, so item 1 is deleted until the collection is empty, and the plan's
                // assignments then come only from Weltador.
                foreach (Microsoft.Office.Interop.MSProject.Resource mspResource in mspResourceList)
                {
                    while (mspResource.Assignments.Count > 0)
                    {
                        mspResource.Assignments[1].Delete();
                    }
                }

                List<ResourceAssignment> weltadorResourceAssignmentList = importFromWELTADOR.GetResourcesConnectedFromWELTADOR(worker, e);

                // A null or empty list skips the loop but still reports ResourceAllocationsLoaded;
                // the assignments removed above stay removed.
                if (weltadorResourceAssignmentList != null && weltadorResourceAssignmentList.Count > 0)
                {
                    // Plan activities are indexed by their ActivitySeq, the number InsertTasks
                    // stored as text in Text11.
                    Dictionary<double, Microsoft.Office.Interop.MSProject.Task> taskDictionary = utility.Msp.GetActivityTaskDictionaryFromActivitySeq();

                    double progressPercentage = 0;
                    double singleInsertPercentage = 0;
                    if (weltadorResourceAssignmentList != null && weltadorResourceAssignmentList.Count() > 0)
                    {
                        singleInsertPercentage = (100.0 / weltadorResourceAssignmentList.Count());
                    }

                    int incrementCount = 0;
                    foreach (var weltadorResourceAssignment in weltadorResourceAssignmentList)
                    {
                        progressPercentage = progressPercentage + singleInsertPercentage;
                        incrementCount++;
                        worker.ReportProgress(Convert.ToInt32(progressPercentage), incrementCount.ToString() + "/" + weltadorResourceAssignmentList.Count.ToString());

                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            continue;
                        }

                        // Every assignment's ActivitySeq must match a plan activity, or the
                        // indexer throws; a missing ActivitySeq throws at .Value. An unknown
                        // resource key, by contrast, is only skipped.
                        Task task = taskDictionary[weltadorResourceAssignment.ActivitySeq.Value];

                        string resourceKey = weltadorResourceAssignment.ResourceId + weltadorResourceAssignment.ResourceTypeClient;

                        if (!mspResourceDictionary.ContainsKey(resourceKey))
                        {
                            continue;
                        }

                        Microsoft.Office.Interop.MSProject.Resource resource = mspResourceDictionary[resourceKey];
                        // The task's actual and scheduled dates are saved here and written back
                        // after the assignment is added, so these four dates end as they were
                        // before.
                        var taskActualStart = task.ActualStart;
                        var taskActualFinish = task.ActualFinish;
                        var taskStart = task.Start;
                        var taskFinish = task.Finish;
                        // Start and Finish are cleared before Assignments.Add, and the new
                        // assignment then takes the task's Start and Finish as read after the
                        // clear.
                        task.Start = string.Empty;
                        task.Finish = string.Empty;
                        Microsoft.Office.Interop.MSProject.Assignment assignment = task.Assignments.Add(System.Type.Missing, resource.ID);
                        assignment.Start = task.Start;
                        assignment.Finish = task.Finish;
                        // Work values are in minutes, so QtyPlanned is multiplied by 60; a
                        // QtyPlanned of 7.5 becomes 450.
                        assignment.Work = weltadorResourceAssignment.QtyPlanned * 60;
                        // Actual work is copied only when actual hours were requested and QtyUsed
                        // is positive. The task's PercentComplete is then set to 1, and
                        // InsertProgress may overwrite it later.
                        if (importResourceActualHours && weltadorResourceAssignment.QtyUsed > 0)
                        {
                            assignment.ActualWork = weltadorResourceAssignment.QtyUsed * 60;
                            task.PercentComplete = 1;
                        }
                        task.ActualStart = taskActualStart;
                        task.ActualFinish = taskActualFinish;
                        task.Start = taskStart;
                        task.Finish = taskFinish;
                    }
                }
                worker.ReportProgress(100, Globals.Enums.ProgressState.ResourceAllocationsLoaded);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>Sets the constraints to task.</summary>
        /// <param name="weltadorTasklist">The weltador tasklist.</param>
        /// <param name="utility">The utility.</param>
        /// <param name="importFromWELTADOR">The import form if.</param>
        private static void SetConstraintsToTask(List<MspTask> weltadorTasklist, Utility utility, WeltadorImport importFromWELTADOR, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    worker.ReportProgress(100, Globals.Enums.ProgressState.ConstraintsLoaded);
                    return;
                }

                worker.ReportProgress(100, Globals.Enums.ProgressState.WaitingForServerResponse);
                worker.ReportProgress(0, Globals.Enums.ProgressState.ConstraintsLoading);

                // Only activities (with an ActivitySeq) qualify; an AsLateAsPossible one needs no
                // date.
                List<MspTask> weltadorActivityWithConstraintList = weltadorTasklist.Where(t => t.ActivitySeq.HasValue && ((!string.IsNullOrWhiteSpace(t.ConstraintTypeDb) && t.ConstraintDate.HasValue) || t.ConstraintTypeDb == Const.Constraint.AS_LATE_AS_POSSIBLE)).ToList();

                double progressPercentage = 0;
                double singleInsertPercentage = 0;
                if (weltadorActivityWithConstraintList != null && weltadorActivityWithConstraintList.Count() > 0)
                {
                    singleInsertPercentage = (100.0 / weltadorActivityWithConstraintList.Count());
                }

                // Plan activities that carry a constraint but have no qualifying Weltador entry
                // are reset to as-soon-as-possible with the date cleared. They are matched by
                // ActivitySeq text against Text11.
                List<Task> activityTaskWithConstraintList = utility.Msp.GetActivityTaskWithConstraintList();
                // Nullable ActivitySeq.ToString gives the same text as Value.ToString, the form
                // InsertTasks wrote into Text11.
                HashSet<string> weltadorActivityWithConstraintSet = new HashSet<string>(weltadorActivityWithConstraintList.Select(c => c.ActivitySeq.ToString()));
                activityTaskWithConstraintList.Where(c => !weltadorActivityWithConstraintSet.Contains(c.Text11)).ToList().ForEach(
                    c =>
                    {
                        c.ConstraintType = Microsoft.Office.Interop.MSProject.PjConstraint.pjASAP;
                        c.ConstraintDate = string.Empty;
                    });

                Dictionary<double, Microsoft.Office.Interop.MSProject.Task> taskDictionary = utility.Msp.GetActivityTaskDictionaryFromActivitySeq();

                if (weltadorActivityWithConstraintList != null && weltadorActivityWithConstraintList.Count > 0)
                {
                    Task newTask;
                    int incrementCount = 0;
                    DateTime dtConstraintDate;
                    foreach (var weltadorTask in weltadorActivityWithConstraintList)
                    {
                        progressPercentage = progressPercentage + singleInsertPercentage;
                        incrementCount++;
                        worker.ReportProgress(Convert.ToInt32(progressPercentage), incrementCount.ToString() + "/" + weltadorActivityWithConstraintList.Count.ToString());

                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            continue;
                        }

                        // The task must exist in the ActivitySeq dictionary, or the indexer
                        // throws. The constraint type is always written; the date only when
                        // Weltador supplies one.
                        newTask = taskDictionary[weltadorTask.ActivitySeq.Value];
                        newTask.ConstraintType = weltadorTask.ConstraintType;
                        if (weltadorTask.ConstraintDate.HasValue)
                        {
                            // The date is rewritten when the current one is null, differs from the
                            // Weltador date, or does not parse as a date. An equal date is left
                            // untouched.
                            if (newTask.ConstraintDate == null)
                            {
                                newTask.ConstraintDate = weltadorTask.ConstraintDate.Value;
                            }
                            else
                            {
                                if (DateTime.TryParse(newTask.ConstraintDate.ToString(), out dtConstraintDate))
                                {
                                    if (dtConstraintDate != weltadorTask.ConstraintDate.Value)
                                    {
                                        newTask.ConstraintDate = weltadorTask.ConstraintDate.Value;
                                    }
                                }
                                else
                                {
                                    newTask.ConstraintDate = weltadorTask.ConstraintDate.Value;
                                }
                            }
                        }
                    }
                }
                worker.ReportProgress(100, Globals.Enums.ProgressState.ConstraintsLoaded);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>Connects the predecessors task to task.</summary>
        /// <param name="utility">The utility.</param>
        /// <param name="importFromWELTADOR">The import form if.</param>
        private void ConnectPredecessorsTaskToTask(Utility utility, WeltadorImport importFromWELTADOR, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                worker.ReportProgress(100, Globals.Enums.ProgressState.WaitingForServerResponse);

                // Activities are found by ActivitySeq throughout. The dictionary is built once,
                // before any link is removed or added, and is used for every addition below.
                Dictionary<double, Task> mspTaskDictionary = utility.Msp.GetActivityTaskDictionaryFromActivitySeq();

                worker.ReportProgress(0, Globals.Enums.ProgressState.DependenciesLoading);

                List<TaskDependency> mspDependencyList = utility.Msp.GetActivityTaskDependencyList();
                List<Weltador.Application.Prjmsp.Entities.ActivityDependency> weltadorDependencyList = importFromWELTADOR.GetDependenciesFromWELTADOR(worker, e);

                #region Compare weltadorDependencyList vs mspDependencyList
                // The key is the predecessor seq, a dash and the successor seq, so 101 and 205
                // give "101-205". A pair listed twice in Weltador makes ToDictionary throw.
                Dictionary<string, Entities.ActivityDependency> weltadorDependencyDictionary = weltadorDependencyList.ToDictionary(d => GetDependencyKey(d.PredecessorActivitySeq.ToString(), d.SuccessorActivitySeq.ToString()));

                double progressPercentage = 0;
                double singleInsertPercentage = 0;
                int dependencyCount = mspDependencyList.Count();
                if (mspDependencyList != null && dependencyCount > 0)
                {
                    singleInsertPercentage = (100.0 / dependencyCount);
                }

                worker.ReportProgress(0, Globals.Enums.ProgressState.DependenciesDeleteCheck);
                int incrementCount = 0;

                List<TaskDependency> removedMspDependencyList = new List<TaskDependency>();
                // First pass: every plan link whose pair is missing in Weltador, or whose lag in
                // hours or type differs, is marked for removal. Links are collected during the
                // scan and deleted afterwards.
                foreach (TaskDependency mspDependency in mspDependencyList)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    progressPercentage = progressPercentage + singleInsertPercentage;
                    incrementCount++;
                    worker.ReportProgress(Convert.ToInt32(progressPercentage), incrementCount.ToString() + "/" + dependencyCount.ToString());

                    string mspDependencyKey = GetDependencyKey(mspDependency.From.Text11, mspDependency.To.Text11);
                    if (weltadorDependencyDictionary.ContainsKey(mspDependencyKey))
                    {
                        Weltador.Application.Prjmsp.Entities.ActivityDependency weltadorDependency = weltadorDependencyDictionary[mspDependencyKey];
                        if (utility.Msp.GetMsLagInHours(mspDependency) != weltadorDependency.LagInHours)
                        {
                            removedMspDependencyList.Add(mspDependency);
                        }
                        else if (mspDependency.Type != weltadorDependency.MspDependencyType)
                        {
                            removedMspDependencyList.Add(mspDependency);
                        }
                    }
                    else
                    {
                        removedMspDependencyList.Add(mspDependency);
                    }
                }

                // The progress counters restart for the deletion pass, sized by the number of
                // marked links.
                worker.ReportProgress(0, Globals.Enums.ProgressState.DependenciesDeleting);
                progressPercentage = 0;
                singleInsertPercentage = 0;
                dependencyCount = removedMspDependencyList.Count();
                if (removedMspDependencyList != null && dependencyCount > 0)
                {
                    singleInsertPercentage = (100.0 / dependencyCount);
                }

                incrementCount = 0;

                foreach (TaskDependency removedMspDependency in removedMspDependencyList)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    progressPercentage = progressPercentage + singleInsertPercentage;
                    incrementCount++;
                    worker.ReportProgress(Convert.ToInt32(progressPercentage), incrementCount.ToString() + "/" + dependencyCount.ToString());
                    removedMspDependency.Delete();
                }
                #endregion

                // Runs only when Weltador has dependencies; with none, the first pass has already
                // removed every plan link it examined. Predecessors are grouped by successor and
                // written as one UniqueIDPredecessors string per successor. The string holds
                // UniqueIDs only, so lag and type are set in the third pass.
                if (weltadorDependencyList != null && weltadorDependencyList.Count > 0)
                {
                    #region Compare mspDependencyList vs weltadorDependencyList
                    worker.ReportProgress(0, Globals.Enums.ProgressState.DependenciesAdding);
                    // Sort uses ActivityDependency's own ordering, which decides the order of the
                    // UniqueIDs within each string.
                    weltadorDependencyList.Sort();
                    var weltadorDependencyGroupList = from d in weltadorDependencyList
                                                 group d by d.SuccessorActivitySeq into g
                                                 select new { ToActivitySeq = g.Key, FromDependencyList = g };

                    progressPercentage = 0;
                    singleInsertPercentage = 0;
                    dependencyCount = weltadorDependencyGroupList.Count();
                    if (weltadorDependencyGroupList != null && dependencyCount > 0)
                    {
                        singleInsertPercentage = (100.0 / dependencyCount);
                    }

                    incrementCount = 0;

                    Task toTask;
                    string predecessorUniqueIdList = string.Empty;
                    foreach (var weltadorDependencyGroup in weltadorDependencyGroupList)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }

                        progressPercentage = progressPercentage + singleInsertPercentage;
                        incrementCount++;
                        worker.ReportProgress(Convert.ToInt32(progressPercentage), incrementCount.ToString() + "/" + dependencyCount.ToString());

                        // Both the successor seq and every predecessor seq must exist in the
                        // dictionary, or the indexer throws.
                        toTask = mspTaskDictionary[weltadorDependencyGroup.ToActivitySeq];
                        predecessorUniqueIdList = string.Empty;
                        foreach (Weltador.Application.Prjmsp.Entities.ActivityDependency weltadorDependency in weltadorDependencyGroup.FromDependencyList)
                        {
                            if (string.IsNullOrWhiteSpace(predecessorUniqueIdList))
                            {
                                predecessorUniqueIdList = mspTaskDictionary[weltadorDependency.PredecessorActivitySeq].UniqueID.ToString();
                            }
                            else
                            {
                                // UniqueIDs are joined with the current culture's list separator,
                                // so with "," as separator and predecessors 12 and 15 the string
                                // is "12,15". It is written only when it differs from the task's
                                // current text.
                                predecessorUniqueIdList = predecessorUniqueIdList + System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator + mspTaskDictionary[weltadorDependency.PredecessorActivitySeq].UniqueID.ToString();
                            }

                        }

                        if (!string.IsNullOrWhiteSpace(predecessorUniqueIdList))
                        {
                            if (toTask.UniqueIDPredecessors != predecessorUniqueIdList)
                            {
                                toTask.UniqueIDPredecessors = predecessorUniqueIdList;
                            }
                        }
                    }
                    #endregion

                    #region Update Dependency
                    worker.ReportProgress(0, Globals.Enums.ProgressState.DependenciesUpdating);
                    // The link list is reloaded so links created in the second pass are included
                    // in the update.
                    mspDependencyList = utility.Msp.GetActivityTaskDependencyList();
                    progressPercentage = 0;
                    singleInsertPercentage = 0;
                    dependencyCount = mspDependencyList.Count;
                    incrementCount = 0;

                    if (mspDependencyList != null && dependencyCount > 0)
                    {
                        singleInsertPercentage = (100.0 / dependencyCount);
                    }

                    foreach (TaskDependency mspDependency in mspDependencyList)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }

                        progressPercentage = progressPercentage + singleInsertPercentage;
                        incrementCount++;
                        worker.ReportProgress(Convert.ToInt32(progressPercentage), incrementCount.ToString() + "/" + dependencyCount.ToString());

                        string depKey = GetDependencyKey(mspDependency.From.Text11, mspDependency.To.Text11);
                        if (weltadorDependencyDictionary.ContainsKey(depKey))
                        {
                            Weltador.Application.Prjmsp.Entities.ActivityDependency weltadorDependency = weltadorDependencyDictionary[depKey];
                            double currentLagInHours = utility.Msp.GetMsLagInHours(mspDependency);
                            if (currentLagInHours != weltadorDependency.LagInHours)
                            {
                                // The lag is turned into minutes and formatted without its sign in
                                // the link's own LagType unit, and the sign is then put in front.
                                // LagInHours -16 with LagType days on an 8-hour day gives 960
                                // minutes, a 2-day value written with a leading minus. Lag types
                                // not listed in the switch keep their lag.
                                double lagInMinutes = weltadorDependency.LagInHours * 60;
                                double absLagInMinutes = Math.Abs(lagInMinutes);
                                string lagSign = lagInMinutes < 0 ? "-" : string.Empty;

                                switch (mspDependency.LagType)
                                {
                                    case PjFormatUnit.pjMinutes:
                                        mspDependency.Lag = lagSign + myApplication.DurationFormat(absLagInMinutes, PjFormatUnit.pjMinutes);
                                        break;
                                    case PjFormatUnit.pjHours:
                                        mspDependency.Lag = lagSign + myApplication.DurationFormat(absLagInMinutes, PjFormatUnit.pjHours);
                                        break;
                                    case PjFormatUnit.pjDays:
                                        mspDependency.Lag = lagSign + myApplication.DurationFormat(absLagInMinutes, PjFormatUnit.pjDays);
                                        break;
                                    case PjFormatUnit.pjWeeks:
                                        mspDependency.Lag = lagSign + myApplication.DurationFormat(absLagInMinutes, PjFormatUnit.pjWeeks);
                                        break;
                                }
                            }

                            // Type is compared on its own, so a link whose lag already matches can
                            // still have its type corrected.
                            if (mspDependency.Type != weltadorDependency.MspDependencyType)
                            {
                                mspDependency.Type = weltadorDependency.MspDependencyType;
                            }
                        }
                    }
                    #endregion
                }

                worker.ReportProgress(100, Globals.Enums.ProgressState.DependenciesLoaded);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the pair key used on both the Weltador and the plan side. Both callers pass
        /// ActivitySeq text, so the same number formatting must produce both.
        /// </summary>
        private static string GetDependencyKey(string fromActivitySeq, string toActivitySeq)
        {
            return fromActivitySeq + "-" + toActivitySeq;
        }

        /// <summary>Inserts the progress.</summary>
        /// <param name="weltadorTasklist">The weltador tasklist.</param>
        /// <param name="utility">The utility.</param>
        private static void InsertProgress(List<MspTask> weltadorTasklist, Utility utility, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                worker.ReportProgress(0, Globals.Enums.ProgressState.TaskProgressLoading);

                // Only tasks with an ActivitySeq above zero are indexed.
                var weltadorTaskWithActivitySeqList = weltadorTasklist.Where(t => t.ActivitySeq > 0).ToList();
                // Dictionary.Add throws if two Weltador tasks share an ActivitySeq.
                Dictionary<double, MspTask> weltadorTaskDictionary = new Dictionary<double, MspTask>();
                foreach(MspTask weltadorTask in weltadorTaskWithActivitySeqList)
                { 
                    weltadorTaskDictionary.Add(weltadorTask.ActivitySeq.Value, weltadorTask);
                }

                // Progress is applied to every plan activity found by ActivitySeq. Each one's
                // Text11 must parse as a number present in the Weltador dictionary, or Parse or
                // the indexer throws.
                List<Task> mspTaskList = utility.Msp.GetActivityTaskDictionaryFromActivitySeq().Values.ToList<Task>();
                double progressPercentage = 0;
                double singleInsertPercentage = 0;
                int taskCount = mspTaskList.Count;
                if (mspTaskList != null && taskCount > 0)
                {
                    singleInsertPercentage = (100.0 / taskCount);
                }

                int incrementCount = 0;
                foreach (Task mspTask in mspTaskList)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        // After a cancel, continue skips every remaining task without reporting
                        // progress for it.
                        continue;
                    }

                    progressPercentage = progressPercentage + singleInsertPercentage;
                    incrementCount++;
                    worker.ReportProgress(Convert.ToInt32(progressPercentage), incrementCount.ToString() + "/" + taskCount.ToString());

                    MspTask weltadorTask = weltadorTaskDictionary[double.Parse(mspTask.Text11)];
                    // Only tasks with a ProgressCost change. ProgressCost is taken as a fraction,
                    // so 0.4 becomes 40 percent complete.
                    if (weltadorTask.ProgressCost != null)
                    {
                        // Actual work and actual dates are saved before PercentComplete is written
                        // and put back afterwards. Each write has its own try, so one failing
                        // write does not stop the others.
                        var mspActualStart = mspTask.ActualStart;
                        var mspActualFinish = mspTask.ActualFinish;
                        var mspActualWork = mspTask.ActualWork;
                        mspTask.PercentComplete = weltadorTask.ProgressCost.Value * 100.0;
                        try
                        {
                            // Actual work is put back only when it converts to a positive number;
                            // zero, or a value that fails to convert, leaves what PercentComplete
                            // produced.
                            if (Convert.ToDouble(mspActualWork) > 0)
                            {
                                mspTask.ActualWork = mspActualWork;
                            }
                        }
                        catch (Exception) { }

                        try
                        {
                            // A saved actual date that does not convert to DateTime throws, the
                            // exception is ignored, and the value PercentComplete produced stays.
                            mspTask.ActualStart = Convert.ToDateTime(mspActualStart);
                        }
                        catch (Exception) { }

                        try
                        {
                            mspTask.ActualFinish = Convert.ToDateTime(mspActualFinish);
                        }
                        catch (Exception) { }
                    }
                }
                worker.ReportProgress(100, Globals.Enums.ProgressState.TaskProgressLoaded);
            }
            catch (Exception )
            {
                throw;
            }
        }
        #endregion

        #region Fields
        private object myConnection;
        /// <summary>
        /// The Project instance that every COM call goes through; its ActiveProject is the plan
        /// being updated.
        /// </summary>
        private Microsoft.Office.Interop.MSProject.Application myApplication;
        #endregion
    }
}

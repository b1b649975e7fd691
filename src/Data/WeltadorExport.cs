/*
 * Pushes a project and its lists of tasks, resources, assignments, constraints and dependencies
 * out through EntityService calls, one entity kind per method. ClearSession and
 * SetProjectToWELTADOR each send one unbound action. Each list method copies its input page by
 * page into a reused buffer, sends the page with BatchCall under a named set, then fires an
 * unbound action keyed by the project ID. All methods check the BackgroundWorker for cancellation
 * once, before any call, and rethrow any failure to the caller. The only state they share is the
 * utilities helper that gives the page count and page bounds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Weltador.Application.Prjmsp.Entities;
using static Weltador.Application.Prjmsp.Globals.Enums;
using Weltador.Application.Prjmsp.Properties;
using Weltador.Application.Prjmsp.Services;

namespace Weltador.Application.Prjmsp.Data
{
    /// <summary>
    /// Holds no per-call state beyond the helper field, so one instance can run the methods one
    /// after another.
    /// </summary>
    internal sealed class WeltadorExport
    {
        /// <summary>
        /// Supplies GetIterations and GetUpperbound, which set how many pages each list method
        /// sends and where each page ends.
        /// </summary>
        private readonly WeltadorUtilities weltadorUtilities = new WeltadorUtilities();

        /// <summary>
        /// Previous "dummy" session should be removed.
        /// </summary>
        internal void ClearSession(string projectID, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Cancel the asynchronous operation.
                if (worker.CancellationPending)
                {
                    // Marking the DoWorkEventArgs cancelled lets the BackgroundWorker report the
                    // run as cancelled rather than completed, and the method returns before
                    // contacting the service.
                    e.Cancel = true;
                    return;
                }

                // The anonymous object is passed as dynamic so its member name Key becomes the
                // action's parameter name.
                dynamic dynProjectIDKey = new { Key = projectID };
                EntityService<MspTask>.CallUnboundAction(EntityType.MspProject, "ClearSession", dynProjectIDKey);
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace, so the
                // caller's worker sees the real failure.
                throw;
            }
        }

        /// <summary>
        /// It is the project header or summary activity that is called MSP_SUMMARY. "Gantt Chart Project_ID".
        /// </summary>
        internal void SetProjectToWELTADOR(Project project, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Cancel the asynchronous operation.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // These defaults are written back onto the caller's Project object, so the caller
                // sees the filled-in Name and Description after the call.
                if (string.IsNullOrWhiteSpace(project.Name))
                {
                    project.Name = Resources.ProjectDefaultName;
                }

                if (string.IsNullOrWhiteSpace(project.Description))
                {
                    project.Description = Resources.ProjectDefaultDescription;
                }

                dynamic dynProject;
                // If either date is set, both date members are sent, and one may be null. If
                // neither is set, the payload has no date members at all.
                if (project.StartDate != null || project.FinishDate != null)
                {
                    dynProject = new { Project_ID = project.ProjectId, Name = project.Name, Description = project.Description, StartDate = project.StartDate, FinishDate = project.FinishDate };
                }
                else
                {
                    dynProject = new { Project_ID = project.ProjectId, Name = project.Name, Description = project.Description };
                }

                // The payload carries Project_ID rather than Key, unlike the other unbound actions
                // here.
                EntityService<Project>.CallUnboundAction(EntityType.MspProject, "SetProject", dynProject);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Used to create MSP_ACTIVITY_TAB and MSP_ACTIVITY_CHILDREN_TAB
        /// </summary>
        internal void ExportTaskToWELTADOR(string projectID, List<MspTask> taskList, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Cancel the asynchronous operation.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                var pagedTasks = new List<MspTask>();
                int list_size = taskList.Count;
                int upperBound;
                // Cancellation is not checked again inside this loop, so once paging starts every
                // page is sent. If the helper returns zero, neither BatchCall nor SetStructure
                // runs.
                int iterrations = weltadorUtilities.GetIterations(list_size);

                for (int i = 0; i < iterrations; i++)
                {
                    upperBound = weltadorUtilities.GetUpperbound(i, list_size);

                    // Each page starts at index i * 1000 and ends before GetUpperbound's result.
                    // For example, page 1 starts at index 1000.
                    for (int j = i * 1000; j < upperBound; j++)
                    {
                        pagedTasks.Add(taskList[j]);
                    }
                    // The set name MspTaskSet selects where the batch is written, and EntityType
                    // selects the entity kind.
                    EntityService<MspTask>.BatchCall(EntityType.MspTask, pagedTasks, "MspTaskSet");

                    dynamic dynProjectIDKey = new { Key = projectID };
                    // SetStructure runs after every page rather than once at the end, so it is
                    // called as many times as there are pages.
                    EntityService<MspTask>.CallUnboundAction(EntityType.MspTask, "SetStructure", dynProjectIDKey);
                    // The buffer is cleared only after both calls, so the next page starts empty
                    // and does not resend earlier tasks.
                    pagedTasks.Clear();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Used to create MSP_RESOURCE_TAB
        /// </summary>
        internal void ExportResourcesToWELTADOR(string projectID, List<Resource> resourceList, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Cancel the asynchronous operation.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                var pagedResource = new List<Resource>();
                int list_size = resourceList.Count;
                int upperBound;
                int iterrations = weltadorUtilities.GetIterations(list_size);

                for (int i = 0; i < iterrations; i++)
                {
                    upperBound = weltadorUtilities.GetUpperbound(i, list_size);

                    for (int j = i * 1000; j < upperBound; j++)
                    {
                        pagedResource.Add(resourceList[j]);
                    }
                    // Same paging as the task export. SetResources follows each page's batch, and
                    // the buffer is then cleared for reuse.
                    EntityService<Resource>.BatchCall(EntityType.MspResource, pagedResource, "MspResourceSet");

                    dynamic dynProjectIDKey = new { Key = projectID };
                    EntityService<Resource>.CallUnboundAction(EntityType.MspResource, "SetResources", dynProjectIDKey);
                    pagedResource.Clear();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Used to create MSP_ACTIVITY_RESOURCE_TAB.
        /// </summary>
        internal string ExportActivityResourcesToWELTADOR(string projectID, bool resourceAreExported, List<ResourceAssignment> resourceConnectList, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // The warning flag is sent as the text TRUE or FALSE, not as a bool.
                string resourceAssignmentWarning = "TRUE";
                string importSummary = string.Empty;

                // Cancel the asynchronous operation.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    // On cancellation the caller gets an empty summary, the same value it gets
                    // when no page is sent.
                    return importSummary;
                }

                var pagedResourceConnect = new List<ResourceAssignment>();
                int list_size = resourceConnectList.Count;
                int upperBound;
                int iterrations = weltadorUtilities.GetIterations(list_size);

                for (int i = 0; i < iterrations; i++)
                {
                    upperBound = weltadorUtilities.GetUpperbound(i, list_size);

                    for (int j = i * 1000; j < upperBound; j++)
                    {
                        pagedResourceConnect.Add(resourceConnectList[j]);
                    }
                    EntityService<ResourceAssignment>.BatchCall(EntityType.MspActivityResource, pagedResourceConnect, "MspActivityResourceSet");

                    // This depends only on resourceAreExported, so every page sends the same flag.
                    // For example, false sends FALSE on every page.
                    if (!resourceAreExported)
                    {
                        resourceAssignmentWarning = "FALSE";
                    }
                    dynamic dynProjectIDKey_ResourceAssignmentWarning = new { Key = projectID, Resource_Assignment_Warning = resourceAssignmentWarning };
                    // Each page overwrites importSummary, so only the summary from the last page's
                    // SetActivityResources call is returned.
                    importSummary = EntityService<string>.CallUnboundAction(EntityType.MspActivityResource, "SetActivityResources", dynProjectIDKey_ResourceAssignmentWarning);

                    pagedResourceConnect.Clear();
                }
                return importSummary;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Used to create MSP_ACTIVITY_CONSTRAINT_TAB.
        /// </summary>
        internal void ExportActivityConstraintToWELTADOR(string projectID, List<ActivityConstraint> constraintList, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Cancel the asynchronous operation.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                var pagedActivityConstraints = new List<ActivityConstraint>();
                int list_size = constraintList.Count;
                int upperBound;
                int iterrations = weltadorUtilities.GetIterations(list_size);

                for (int i = 0; i < iterrations; i++)
                {
                    upperBound = weltadorUtilities.GetUpperbound(i, list_size);

                    for (int j = i * 1000; j < upperBound; j++)
                    {
                        pagedActivityConstraints.Add(constraintList[j]);
                    }
                    // Constraints follow the same page-then-action cycle, with
                    // SetActivityConstraints run once per page.
                    EntityService<ActivityConstraint>.BatchCall(EntityType.MspActivityConstraint, pagedActivityConstraints, "MspActivityConstraintSet");

                    dynamic dynProjectIDKey = new { Key = projectID };
                    EntityService<ActivityConstraint>.CallUnboundAction(EntityType.MspActivityConstraint, "SetActivityConstraints", dynProjectIDKey);
                    pagedActivityConstraints.Clear();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Used to create MSP_ACTIVITY_DEP_TAB.
        /// </summary>
        internal void ExportActivityDependenciesToWELTADOR(string projectID, List<ActivityDependency> dependencyList, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Cancel the asynchronous operation.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                var pagedActivityDependencies = new List<ActivityDependency>();
                int list_size = dependencyList.Count;
                int upperBound;
                int iterrations = weltadorUtilities.GetIterations(list_size);

                for (int i = 0; i < iterrations; i++)
                {
                    upperBound = weltadorUtilities.GetUpperbound(i, list_size);

                    for (int j = i * 1000; j < upperBound; j++)
                    {
                        pagedActivityDependencies.Add(dependencyList[j]);
                    }
                    // Dependencies are batched under MspActivityDependencySet, and
                    // SetActivityDependencies then runs for the same project key after each page.
                    EntityService<ActivityDependency>.BatchCall(EntityType.MspActivityDependency, pagedActivityDependencies, "MspActivityDependencySet");

                    dynamic dynProjectIDKey = new { Key = projectID };
                    EntityService<ActivityDependency>.CallUnboundAction(EntityType.MspActivityDependency, "SetActivityDependencies", dynProjectIDKey);
                    pagedActivityDependencies.Clear();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

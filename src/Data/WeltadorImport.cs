/*
 * Pulls one project's plan from the WELTADOR entity service in separate stages: the project header
 * with its dates, sub-project activity tasks, activity-resource links, the resource pool, resource
 * costs and activity dependencies. A BackgroundWorker's DoWork handler calls each stage through
 * its own internal entry point. Every entry point and its private helper first check
 * worker.CancellationPending; when it is set, they mark e.Cancel and skip the service call, so a
 * cancel can stop work between stages or between a wrapper's check and its helper's. Every query
 * is keyed by the project id given to the constructor, the only state the class holds. The cost
 * stage takes the resource list as input, so resources must be fetched before costs.
 */
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Entities.Structures;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Weltador.Application.Prjmsp.Services;
using static Weltador.Application.Prjmsp.Globals.Enums;

namespace Weltador.Application.Prjmsp.Data
{
    public class WeltadorImport
    {
        /// <summary>
        /// Key for every service query in this class; set once by the constructor and not changed
        /// afterwards.
        /// </summary>
        private String myProjectId;

        /// <summary>
        /// Internal, so only code in the same assembly can create an importer.
        /// </summary>
        internal WeltadorImport(String projectId)
        {
            this.myProjectId = projectId;
        }

        //import project
        internal Project GetProjectFromWELTADOR(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Builds the project in a fixed order: fetch the entry, then copy in the early dates,
            // then fill in defaults for what is still missing. On a cancel before the first step,
            // the new empty Project is returned with e.Cancel set.
            try
            {
                //get Project
                Project project = new Project();
                EarlyDatesStructure earlyDates = null;
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    // A cancel that arrives between the checks makes a helper skip its call and
                    // return null; the import then stops with no project.
                    project = GetProject(worker, e);

                    // The dates come from a separate service call and overwrite whatever dates the
                    // project entry carried.
                    earlyDates = GetProjectStarAndEndDate(worker, e);
                    if (e.Cancel)
                    {
                        return null;
                    }
                    project.StartDate = earlyDates.StartDate;
                    project.FinishDate = earlyDates.FinishDate;

                    // A project entry without a description gets this fixed text instead of null.
                    if (project.Description == null) { project.Description = "WELTADOR Project plan import"; }

                    // DateTime.MinValue marks a date the service left unset. Such a start or
                    // finish becomes the current local time, so a project with neither date gets a
                    // start and finish of roughly now.
                    if (project.StartDate == DateTime.MinValue) { project.StartDate = DateTime.Now; }
                    if (project.FinishDate == DateTime.MinValue) { project.FinishDate = DateTime.Now; }
                }
                return project;
            }
            catch (Exception ex)
            {
                // A bare throw rethrows with the original stack trace; the catch adds no handling
                // of its own, here or in the other methods.
                throw;
            }
        }
        private EarlyDatesStructure GetProjectStarAndEndDate(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Stays null on cancel; the caller detects that through e.Cancel rather than by
                // testing this value.
                EarlyDatesStructure earlyDates = null;
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    dynamic param = new { projectId = myProjectId };
                    // Calls the GetEarlyDates function on the MspProject entity type; its result
                    // supplies the project's start and finish.
                    earlyDates = EntityService<EarlyDatesStructure>.CallUnboundFunction(EntityType.MspProject, "GetEarlyDates", param);
                }
                return earlyDates;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        private Project GetProject(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Null on cancel; otherwise the WeltadorProject entry whose key is the stored
                // project id.
                Project project = null;
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    project = EntityService<Project>.GetEntry(EntityType.WeltadorProject, myProjectId);
                }
                return project;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        //import activities (tasks) from Sub Project
        internal List<MspTask> GetTasksFromWELTADOR(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Starts empty, so a cancel before the fetch returns an empty list rather than
                // null.
                List<MspTask> mspTasks = new List<MspTask>();

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    // The helper also returns an empty list on cancel, so the level and numbering
                    // steps then run over nothing.
                    var response = GetSubProjectActivityTaskList(worker, e);
                    response.ForEach((MspTask mspTask) =>
                    {
                        // The outline level is the count of '^' characters in TotalKeyPath minus
                        // one. For example, a path with three '^' gives level 2, and a path with
                        // one gives level 0.
                        mspTask.OutlineLevel = (Int16)(mspTask.TotalKeyPath.Count(x => x == '^') - 1);
                    });
                    mspTasks.AddRange(response);
                    // Outline numbers are 1-based positions in the order the service returned the
                    // tasks; the third task gets 3, whatever its level.
                    int outlineNumber = 1;
                    foreach (MspTask item in mspTasks)
                    {
                        item.OutlineNumber = outlineNumber;
                        outlineNumber++;
                    }
                }

                return mspTasks;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        private List<MspTask> GetSubProjectActivityTaskList(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                List<MspTask> mspTasks = new List<MspTask>();
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    IDictionary<string, string> keys = new Dictionary<string, string>();
                    keys.Add("ProjectId", myProjectId);
                    // Reads SubProjectActivitySet filtered by ProjectId. The trailing true sits
                    // where WeltadorUtilities.GetProjectsFromWELTADOR passes its matchCase flag.
                    mspTasks = EntityService<MspTask>.GetEntries(EntityType.MspTask, keys, "SubProjectActivitySet", true);
                }
                return mspTasks;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        //import activity resource connections
        internal List<ResourceAssignment> GetResourcesConnectedFromWELTADOR(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                List<ResourceAssignment> resourcesConnected = new List<ResourceAssignment>();

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    // Unlike most helpers, GetResourcesConnected starts from null. A cancel that
                    // arrives after the check above but before the helper's own check therefore
                    // makes this method return null, not an empty list.
                    resourcesConnected = GetResourcesConnected(worker, e);
                }
                return resourcesConnected;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        private List<ResourceAssignment> GetResourcesConnected(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                List<ResourceAssignment> resourcesConnected = null;
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    IDictionary<string, string> keys = new Dictionary<string, string>();
                    keys.Add("ProjectId", myProjectId);
                    // Activity-to-resource links for the project, read from ActivityResources as
                    // WeltadorResourceAssignment entries.
                    resourcesConnected = EntityService<ResourceAssignment>.GetEntries(EntityType.WeltadorResourceAssignment, keys, "ActivityResources", true);
                }
                return resourcesConnected;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        //import resources (Resource Pool)
        internal List<Resource> GetResourcesFromWELTADOR(Boolean importAll, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                List<Resource> response = new List<Resource>();

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    response = GetResources(importAll, worker, e);
                }
                return response;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        private List<Resource> GetResources(Boolean importAll, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Empty on cancel: the caller loops over the list without a null check.
                List<Resource> resources = new List<Resource>();
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    String entitySetName = null;
                    IDictionary<string, string> keys = new Dictionary<string, string>();
                    keys.Add("ProjectId", myProjectId);
                    // True reads ProjectResourceSet, false reads ActivityResourceSet. Both use the
                    // same ProjectId key and the MspResource entity type.
                    if (importAll)
                    {
                        entitySetName = "ProjectResourceSet";
                    }
                    else
                    {
                        entitySetName = "ActivityResourceSet";
                    }
                    resources = EntityService<Resource>.GetEntries(EntityType.MspResource, keys, entitySetName, true);
                }
                return resources;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        //import resource costs
        internal List<ResourceCost> GetResourcesCostsFromWELTADOR(List<Resource> resourceList, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                List<ResourceCost> resourcesCosts = new List<ResourceCost>();

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    // Both cost sets are fetched before any matching, the project set first. Each
                    // helper returns an empty list on cancel.
                    List<ResourceCost> resourceCostProjectList = GetResourcesCostProjectFromWELTADOR(worker, e);
                    List<ResourceCost> resourceCostGeneralList = GetResourceCostGeneralFromWELTADOR(worker, e);

                    // When neither set holds rows, the loop is skipped and an empty list is
                    // returned.
                    if (resourceCostGeneralList.Count > 0 || resourceCostProjectList.Count > 0)
                    {
                        foreach (Resource resource in resourceList)
                        {
                            // Cancel is checked once per resource; breaking out returns the costs
                            // gathered so far, with e.Cancel set.
                            if (worker.CancellationPending)
                            {
                                e.Cancel = true;
                                break;
                            }

                            // A cost row matches a resource on both ResourceId and
                            // ResourceTypeClient. Project rows take precedence: general rows are
                            // used only when the resource has no project row. For example, a
                            // resource with two project rows and one general row yields just the
                            // two project rows. A resource listed twice in resourceList has its
                            // costs added twice.
                            IEnumerable<ResourceCost> filteredCosts = resourceCostProjectList.Where(c => c.ResourceId.Equals(resource.ResourceId) && c.ResourceTypeClient.Equals(resource.ResourceTypeClient));
                            if (filteredCosts != null && filteredCosts.Count() > 0)
                            {
                                resourcesCosts.AddRange(filteredCosts);
                            }
                            else
                            {
                                // The fallback to general rows uses the same two-key match against
                                // the general set.
                                filteredCosts = resourceCostGeneralList.Where(c => c.ResourceId == resource.ResourceId && c.ResourceTypeClient == resource.ResourceTypeClient);

                                if (filteredCosts != null && filteredCosts.Count() > 0)
                                {
                                    resourcesCosts.AddRange(filteredCosts);
                                }
                            }
                        }
                    }
                }
                return resourcesCosts;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        private List<ResourceCost> GetResourceCostGeneralFromWELTADOR(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Returned as it is on cancel, so the caller's Count check gets an empty list.
            List<ResourceCost> resourceCosts = new List<ResourceCost>();
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    IDictionary<string, string> keys = new Dictionary<string, string>();
                    keys.Add("ProjectId", myProjectId);
                    // General rows come from ResourceCostGeneralSet. The project rows below use
                    // the same entity type and ProjectId key but read ResourceCostProjectSet.
                    resourceCosts = EntityService<ResourceCost>.GetEntries(EntityType.MspActivityResource, keys, "ResourceCostGeneralSet", true);
                }
                return resourceCosts;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        private List<ResourceCost> GetResourcesCostProjectFromWELTADOR(BackgroundWorker worker, DoWorkEventArgs e)
        {
            List<ResourceCost> resourceCosts = new List<ResourceCost>();
            try
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    IDictionary<string, string> keys = new Dictionary<string, string>();
                    keys.Add("ProjectId", myProjectId);
                    resourceCosts = EntityService<ResourceCost>.GetEntries(EntityType.MspActivityResource, keys, "ResourceCostProjectSet", true);
                }
                return resourceCosts;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        //import Activity Dependencies
        internal List<ActivityDependency> GetDependenciesFromWELTADOR(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                List<ActivityDependency> activityDependencies = new List<ActivityDependency>();

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    activityDependencies = GetDependencies(worker, e);

                    // Each dependency's MSP-side type is set from its stored DependencyTypeDb
                    // value. On cancel the helper's list is empty and nothing is converted.
                    activityDependencies.ForEach((ActivityDependency activityDependency) =>
                    {
                        activityDependency.SetMspDependencyType(activityDependency.DependencyTypeDb);
                    });
                }
                return activityDependencies;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        private List<ActivityDependency> GetDependencies(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                List<ActivityDependency> activityDependencies = new List<ActivityDependency>();
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    IDictionary<string, string> keys = new Dictionary<string, string>();
                    // The same project id goes under both PredecessorProjectId and
                    // SuccessorProjectId. How the two keys combine is decided inside
                    // EntityService.GetEntries.
                    keys.Add("PredecessorProjectId", myProjectId);
                    keys.Add("SuccessorProjectId", myProjectId);
                    activityDependencies = EntityService<ActivityDependency>.GetEntries(EntityType.WeltadorActivityDependency, keys, "ActivityDependencies", true);
                }
                return activityDependencies;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

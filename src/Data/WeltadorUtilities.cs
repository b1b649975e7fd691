/*
 * Wraps WELTADOR service calls used around an import: existence and sub-project checks for a
 * project id, an access check, a project search by id, name and description, and the help address
 * built from the connection string. Two local calculations need no service: shifting a DateTime by
 * its local UTC offset, and splitting a count into batches of 1000 with each batch's upper bound.
 * No state is kept; each method works from its arguments and static service settings.
 */
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using static Weltador.Application.Prjmsp.Globals.Enums;

namespace Weltador.Application.Prjmsp.Data
{
    public class WeltadorUtilities
    {
        /// <summary>
        /// Protected internal, so instances come from this assembly or from derived classes.
        /// </summary>
        protected internal WeltadorUtilities() { }

        ///<summary>Check if the project has any sub projects</summary>
        ///<returns>true if project has, false if not</returns>
        internal bool IsProjectExsistWithSubProjectsInWELTADOR(String projectID)
        {
            try
            {
                var param = new { projectId = projectID };
                var checkResponse = EntityService<String>.CallUnboundFunction(EntityType.MspProject, "CheckSubProjectExist", param);
                // The service reply is turned into a bool with Convert.ToBoolean, the same way as
                // in IsProjectExsistInWELTADOR below.
                return Convert.ToBoolean(checkResponse);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        ///<summary>Check if the project exists</summary>
        ///<returns>true if it exists, false if not</returns>
        internal bool IsProjectExsistInWELTADOR(String projectID)
        {
            try
            {
                var param = new { projectId = projectID };
                var checkResponse = EntityService<String>.CallUnboundFunction(EntityType.MspProject, "CheckProjectExist", param);
                return Convert.ToBoolean(checkResponse);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        ///<summary>Get help URL Path</summary>
        ///<returns>URL</returns>
        internal String GetHelpURLFromWELTADOR()
        {
            try
            {
                // The HELP_URL constant is appended directly to the connection string, so any
                // separator between them has to be part of one of the two values.
                return Services.Authentication.ODataConnectionInfo.ConnectionString + Globals.Const.HELP_URL;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        ///<summary>Get entries from filter</summary>
        ///<returns>List of Projects</returns>
        internal List<Project> GetProjectsFromWELTADOR(Project filter, Boolean matchCase = true)
        {
            try
            {
                // All three filter fields are added even when null. matchCase is passed straight
                // to the service, and no entity set name is given.
                IDictionary<string, string> filterDictionary = new Dictionary<string, string>();
                filterDictionary.Add("ProjectId", filter.ProjectId);
                filterDictionary.Add("Name", filter.Name);
                filterDictionary.Add("Description", filter.Description);
                return EntityService<Project>.GetEntries(EntityType.WeltadorProject, filterDictionary, null, matchCase);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        ///<summary>Check that there is access to the entire project</summary>
        internal void IsAccessExistForEntireProject(String projectID)
        {
            try
            {
                var param = new { projectId = projectID };
                // Returns nothing, so the caller learns the outcome only through an exception, if
                // the action raises one.
                EntityService<Project>.CallUnboundAction(EntityType.MspProject, "CheckAccessToEntireProject", param, false);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        //time difference between local to GMT
        internal DateTime GetDateTimeWithOffset(DateTime date)
        {
            try
            {
                // new DateTimeOffset takes the machine's local offset for Local or Unspecified
                // dates and zero for UTC ones. Adding that offset shifts the clock time, so 10:00
                // at UTC+2 becomes 12:00, and .DateTime returns that time without an offset.
                DateTimeOffset offset = new DateTimeOffset(date);
                offset += offset.Offset;
                return offset.DateTime;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal int GetIterations(int total)
        {
            try
            {
                int iterations;
                // Counts 1000-item batches, rounding up: 2000 gives 2, 2500 gives 3 and 999 gives
                // 1. Zero gives 0, because it divides evenly.
                if (total % 1000 == 0)
                    iterations = total / 1000;
                else if (total < 1000)
                    iterations = 1;
                else
                    iterations = (total / 1000) + 1;

                return iterations;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        internal int GetUpperbound(int round, int total)
        {
            try
            {
                int upperbound;
                int iterations = GetIterations(total);
                // Rounds are zero-based. The last round ends at total and every other round at the
                // next multiple of 1000, so a total of 2500 gives 1000, 2000 and 2500 for rounds 0
                // to 2.
                if (round == (iterations - 1))
                    upperbound = total;
                else
                    upperbound = (round + 1) * 1000;

                return upperbound;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

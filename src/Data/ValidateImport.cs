/*
 * Checks an MS Project session before import. ValidateBeforeImport makes sure a project is open
 * and, when it has content, saved. Validate confirms the chosen project id with the Weltador
 * service, compares it with the id stored in the open project, and returns OK to go on or Retry to
 * choose again.
 */
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Properties;
using Microsoft.Office.Interop.MSProject;
using System;
using System.Windows.Forms;

namespace Weltador.Application.Prjmsp.Data
{
    /// <summary>
    /// To validate msp file before project import.
    /// </summary>
    internal static class ValidateImport
    {
        internal static bool ValidateBeforeImport(_MSProject myApplication)
        {
            try
            {
                if (myApplication.ActiveProject == null)
                {
                    myApplication.Projects.Add(false);
                }

                // Unlike the export check, an unsaved project with no tasks and no resources
                // passes without a save prompt.
                if (myApplication.ActiveProject != null && (myApplication.ActiveProject.NumberOfResources > 0 || myApplication.ActiveProject.NumberOfTasks > 0) && !myApplication.ActiveProject.Saved)
                {
                    myApplication.SaveProjectIfDirty(WELTADORValidationMessages.ErrorActiveProjectNotSaved);
                    // Success is judged by rereading Saved after the prompt.
                    if (!myApplication.ActiveProject.Saved)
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
        /// Returns OK when the project exists in Weltador and the open project has no id, has the
        /// same id, or the user accepts the mismatch; otherwise it returns Retry.
        /// </summary>
        internal static DialogResult Validate(String projectId, Utility utility)
        {
            try
            {
                var validationResult = DialogResult.None;
                // The existence call is made before projectId is checked for blank, and it blocks
                // until the service answers.
                System.Threading.Tasks.Task<bool> projectExistsTask = System.Threading.Tasks.Task.Run<bool>(() => utility.Weltador.IsProjectExsistInWELTADOR(projectId)); projectExistsTask.Wait(); bool projectExists = projectExistsTask.Result;
                if (!string.IsNullOrWhiteSpace(projectId) && projectExists)
                {
                    System.Threading.Tasks.Task accessCheckTask = System.Threading.Tasks.Task.Run(() => utility.Weltador.IsAccessExistForEntireProject(projectId)); accessCheckTask.Wait();
                    var msProjectId = utility.Msp.GetMSProjectId();
                    // A blank id in the open project counts as a match, and the comparison is
                    // case-sensitive.
                    if (!string.IsNullOrWhiteSpace(msProjectId) && !projectId.Equals(msProjectId))
                    {
                        var result = MessageBox.Show(WELTADORValidationMessages.ImportMismatchProjectId, Resources.MbTitleImport, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            validationResult = DialogResult.OK;
                        }
                        else
                        {
                            validationResult = DialogResult.Retry;
                        }
                    }
                    else
                    {
                        validationResult = DialogResult.OK;
                    }
                }
                else
                {
                    validationResult = DialogResult.Retry;
                    MessageBox.Show(WELTADORValidationMessages.ImportErrorProjectId, Resources.MbTitleImport, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                return validationResult;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

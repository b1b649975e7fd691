using Weltador.Application.Prjmsp.Data;
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Globals;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace Weltador.Application.Prjmsp.Forms
{
    public partial class frmSearch : frmBase
    {
        public frmSearch()
        {
            InitializeComponent();
        }

        private void frmSearch_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = Properties.Resources.ThisSearchText;
                buttonSearchOk.Text = Properties.Resources.FrmsearchButtonSearchOk;
                checkBoxMatchCase.Text = Properties.Resources.FrmsearchCheckboxMatchCase;
                labelSearchDescription.Text = Properties.Resources.FrmsearchLabelSearchDescription;
                labelSearchName.Text = Properties.Resources.FrmsearchLabelSearchName;
                labelSearchProjectID.Text = Properties.Resources.FrmsearchLabelSearchProjectId;
            }
            catch (Exception ex)
            {
                PrjmspException.Show(ex);
            }
        }
        /* Property to access the project values search result */
        internal List<Project> ProjectList { get; private set; }
        /// <summary>
        /// Fills ProjectList from the server search. The button's DialogResult is OK, so the dialog
        /// closes after this handler unless the handler sets it to None, as it does when nothing
        /// is found or the search fails.
        /// </summary>
        private void buttonSearchOk_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Runs the Validating handlers of the direct child controls before their text is
                // read below.
                this.ValidateChildren(ValidationConstraints.ImmediateChildren);
                Project projectEntity = new Project();
                // Values are trimmed. The ID box uppercases input, and all three boxes are bound
                // to Settings.Default, so the form reopens with the last search.
                projectEntity.ProjectId = textBoxSearchProjectID.Text.Trim();
                projectEntity.Name = textBoxSearchName.Text.Trim();
                projectEntity.Description = textBoxSearchDescription.Text.Trim();
                WeltadorUtilities utility = new WeltadorUtilities();
                var weltadorProjectsTask = Task.Run(() =>
                {
                    return utility.GetProjectsFromWELTADOR(projectEntity, checkBoxMatchCase.Checked);
                });
                // Blocks the UI thread until the search ends. A failure surfaces here as an
                // AggregateException and is shown by the catch below.
                weltadorProjectsTask.Wait();
                /* If no Result, no project is returned */
                if (weltadorProjectsTask.Result.Count == 0)
                {
                    //DialogResult Specifies the dialog box return value, which is returned to the parent form of the modal (frmSearch)
                    DialogResult = DialogResult.None;
                    MessageBox.Show(WELTADORValidationMessages.SearchProjectError, Properties.Resources.MbTitleSearch,
                          MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Set only for a non-empty result. Otherwise it keeps its previous value,
                    // which is null on a new form.
                    ProjectList = weltadorProjectsTask.Result;
                }
            }
            catch (Exception ex)
            {
                DialogResult = DialogResult.None;
                PrjmspException.Show(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}

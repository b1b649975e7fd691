/*
 * Runs a Microsoft Project import or export on a BackgroundWorker and shows its progress as a bar,
 * a percentage message and, for six stages, a passed, loading or error icon. Load sets the
 * localised captions and calls Start, which clears the controls, turns off Project screen updating
 * and passes the wizard type to the worker. DoWork creates MspImport or MspExport and hands them
 * the worker and its event args, so they can report progress and check for cancellation.
 * ProgressChanged maps percentages and ProgressState values onto the bar, label and icons, and
 * RunWorkerCompleted shows the outcome and restores the cursor and screen updating. The form
 * cannot be closed while the worker is busy.
 */
#pragma warning disable SA1600 // Elements should be documented
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Weltador.Application.Prjmsp.Controls;
using Weltador.Application.Prjmsp.Data;
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Globals;
using Weltador.Application.Prjmsp.Properties;
using MsTypes = Microsoft.Office.Interop.MSProject;

namespace Weltador.Application.Prjmsp.Forms
{
    /// <summary>
    /// Each stage has its passed, loader and error icons in one flow panel. ProgressChanged swaps
    /// the passed and loader icons, and RunWorkerCompleted swaps a visible loader for its error
    /// icon.
    /// </summary>
    public class frmProgress : frmBase
    {
        /// <summary>
        /// WizardType chooses import or export in DoWork, the captions in Load and the completion
        /// text. The whole object is also passed to LoadProject or SaveProject.
        /// </summary>
        private WindowProgressInformation information;
        /// <summary>
        /// Format appended after the percentage when UserState is a string, so 40 with "Tasks"
        /// shows as "40% [Tasks]".
        /// </summary>
        private readonly string userState = " [{0}]";
        /// <summary>
        /// Passed to the importer or exporter. Start sets its ScreenUpdating to false and the
        /// finally block of RunWorkerCompleted sets it back to true.
        /// </summary>
        private MsTypes.Application myApplication;
        /// <summary>
        /// Not used by the form itself and only forwarded to LoadProject or SaveProject.
        /// </summary>
        private Utility utility;

        private ucHeader ucHeaderProgress;
        private Label labelMessage;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonStart;
        private ProgressBar progressBarMain;
        /// <summary>
        /// InitializeComponent enables progress reporting and cancellation and wires the DoWork,
        /// ProgressChanged and RunWorkerCompleted handlers.
        /// </summary>
        private BackgroundWorker backgroundWorkerWizard;
        private PictureBox pictureBoxProject;
        private Label labelSubProjectsAndActivities;
        private Label labelProject;
        private Label labelDependencies;
        private Label labelConstraints;
        private Label labelResourceAllocations;
        private Label labelResources;
        private PictureBox pictureBoxSubProjectsAndActivities;
        private PictureBox pictureBoxResources;
        private PictureBox pictureBoxResourceAllocations;
        private PictureBox pictureBoxConstraints;
        private PictureBox pictureBoxDependencies;
        private FlowLayoutPanel flowLayoutPanel2;
        private PictureBox pictureBoxProjectLoading;
        private FlowLayoutPanel flowLayoutPanel3;
        private PictureBox pictureBoxSubProjectsAndActivitiesLoading;
        private FlowLayoutPanel flowLayoutPanel4;
        private PictureBox pictureBoxResourcesLoading;
        private FlowLayoutPanel flowLayoutPanel5;
        private PictureBox pictureBoxResourceAllocationsLoading;
        private FlowLayoutPanel flowLayoutPanel6;
        private PictureBox pictureBoxConstraintsLoading;
        private FlowLayoutPanel flowLayoutPanel7;
        private PictureBox pictureBoxDependenciesLoading;
        private PictureBox pictureBoxProjectError;
        private PictureBox pictureBoxSubProjectsAndActivitiesError;
        private PictureBox pictureBoxResourcesError;
        private PictureBox pictureBoxResourceAllocationsError;
        private PictureBox pictureBoxConstraintsError;
        private PictureBox pictureBoxDependenciesError;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first so all controls exist. The worker does not start here but
        /// when the Load event calls Start.
        /// </summary>
        public frmProgress(MsTypes.Application application, WindowProgressInformation windowInformation, Utility utility)
        {
            this.InitializeComponent();
            this.information = windowInformation;
            this.myApplication = application;
            this.utility = utility;
        }

        /// <summary>
        /// Lets ProgressChanged call itself again through Control.Invoke when it is raised off the
        /// UI thread.
        /// </summary>
        private delegate void backgroundWorkerWizard_ProgressChangedDelegate(object sender, ProgressChangedEventArgs e);

        /// <summary>
        /// Lets RunWorkerCompleted call itself again on the UI thread, in the same way as the
        /// progress delegate.
        /// </summary>
        private delegate void backgroundWorkerWizard_RunWorkerCompletedDelegate(object sender, RunWorkerCompletedEventArgs e);

        /// <summary>
        /// The components container is disposed only on an explicit dispose and only when it is
        /// non-null. Child controls are released by the base call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The percentage text is always written first. UserState then appends to it, replaces it
        /// (while waiting for the server) or switches stage icons.
        /// </summary>
        private void BackgroundWorkerWizard_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks the reporting thread until this handler has run on the UI
                    // thread with the same arguments.
                    this.Invoke(new backgroundWorkerWizard_ProgressChangedDelegate(this.BackgroundWorkerWizard_ProgressChanged), new object[] { sender, e });
                }
                else
                {
                    // Set back to Continuous on every report, so a Marquee started while waiting
                    // ends at the next report.
                    this.progressBarMain.Style = ProgressBarStyle.Continuous;
                    // The percentage must lie between the bar's Minimum and Maximum, or WinForms
                    // throws ArgumentOutOfRangeException.
                    this.progressBarMain.Value = e.ProgressPercentage;
                    // For example 40 becomes "40%", using the percent symbol of Resources.Culture.
                    this.labelMessage.Text = e.ProgressPercentage.ToString() + Resources.Culture.NumberFormat.PercentSymbol;
                    if (e.UserState != null)
                    {
                        if (e.UserState is string)
                        {
                            this.labelMessage.Text += string.Format(this.userState, e.UserState.ToString());
                        }
                        else if (e.UserState is Enums.ProgressState)
                        {
                            Enums.ProgressState progressState = (Enums.ProgressState)e.UserState;
                            if (progressState == Enums.ProgressState.WaitingForServerResponse)
                            {
                                // While waiting, the bar animates without a value and the label
                                // text replaces the percentage.
                                this.progressBarMain.Style = ProgressBarStyle.Marquee;
                                this.labelMessage.Text = Resources.BackgroundWorkerWaiting;
                            }
                            else if (progressState == Enums.ProgressState.ProjectInfoLoading)
                            {
                                // A Loading state hides the passed icon and shows the loader.
                                // Refresh repaints each box at once rather than waiting for the
                                // message loop.
                                this.pictureBoxProject.Visible = false;
                                this.pictureBoxProject.Refresh();
                                this.pictureBoxProjectLoading.Visible = true;
                                this.pictureBoxProjectLoading.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.ProjectInfoLoaded)
                            {
                                // A Loaded state reverses the Loading swap: the loader is hidden
                                // and the passed icon is shown.
                                this.pictureBoxProjectLoading.Visible = false;
                                this.pictureBoxProjectLoading.Refresh();
                                this.pictureBoxProject.Visible = true;
                                this.pictureBoxProject.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.SubProjectsAndActivitiesLoading)
                            {
                                this.pictureBoxSubProjectsAndActivities.Visible = false;
                                this.pictureBoxSubProjectsAndActivities.Refresh();
                                this.pictureBoxSubProjectsAndActivitiesLoading.Visible = true;
                                this.pictureBoxSubProjectsAndActivitiesLoading.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.SubProjectsAndActivitiesDeleteCheck || progressState == Enums.ProgressState.SubProjectsAndActivitiesDeleting || progressState == Enums.ProgressState.SubProjectsAndActivitiesAdding)
                            {
                                // Do nothing
                            }
                            else if (progressState == Enums.ProgressState.SubProjectsAndActivitiesLoaded)
                            {
                                this.pictureBoxSubProjectsAndActivitiesLoading.Visible = false;
                                this.pictureBoxSubProjectsAndActivitiesLoading.Refresh();
                                this.pictureBoxSubProjectsAndActivities.Visible = true;
                                this.pictureBoxSubProjectsAndActivities.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.ResourcesLoading)
                            {
                                this.pictureBoxResources.Visible = false;
                                this.pictureBoxResources.Refresh();
                                this.pictureBoxResourcesLoading.Visible = true;
                                this.pictureBoxResourcesLoading.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.ResourcesLoaded)
                            {
                                this.pictureBoxResourcesLoading.Visible = false;
                                this.pictureBoxResourcesLoading.Refresh();
                                this.pictureBoxResources.Visible = true;
                                this.pictureBoxResources.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.ResourceAllocationsLoading)
                            {
                                this.pictureBoxResourceAllocations.Visible = false;
                                this.pictureBoxResourceAllocations.Refresh();
                                this.pictureBoxResourceAllocationsLoading.Visible = true;
                                this.pictureBoxResourceAllocationsLoading.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.ResourceAllocationsLoaded)
                            {
                                this.pictureBoxResourceAllocationsLoading.Visible = false;
                                this.pictureBoxResourceAllocationsLoading.Refresh();
                                this.pictureBoxResourceAllocations.Visible = true;
                                this.pictureBoxResourceAllocations.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.ConstraintsLoading)
                            {
                                this.pictureBoxConstraints.Visible = false;
                                this.pictureBoxConstraints.Refresh();
                                this.pictureBoxConstraintsLoading.Visible = true;
                                this.pictureBoxConstraintsLoading.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.ConstraintsLoaded)
                            {
                                this.pictureBoxConstraintsLoading.Visible = false;
                                this.pictureBoxConstraintsLoading.Refresh();
                                this.pictureBoxConstraints.Visible = true;
                                this.pictureBoxConstraints.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.DependenciesLoading)
                            {
                                this.pictureBoxDependencies.Visible = false;
                                this.pictureBoxDependencies.Refresh();
                                this.pictureBoxDependenciesLoading.Visible = true;
                                this.pictureBoxDependenciesLoading.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.DependenciesDeleteCheck || progressState == Enums.ProgressState.DependenciesDeleting || progressState == Enums.ProgressState.DependenciesAdding || progressState == Enums.ProgressState.DependenciesUpdating)
                            {
                                // Do nothing
                            }
                            else if (progressState == Enums.ProgressState.DependenciesLoaded)
                            {
                                this.pictureBoxDependenciesLoading.Visible = false;
                                this.pictureBoxDependenciesLoading.Refresh();
                                this.pictureBoxDependencies.Visible = true;
                                this.pictureBoxDependencies.Refresh();
                            }
                            else if (progressState == Enums.ProgressState.TaskProgressLoading)
                            {
                                // Appended to the percentage text rather than replacing it.
                                this.labelMessage.Text += Resources.TaskProgressLoading;
                            }
                        }
                    }

                    // Repaints the label at once, because the text may have changed in any branch
                    // above.
                    this.labelMessage.Refresh();
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, so an exception propagates exactly as if there were no try
                // block.
                throw;
            }
        }

        /// <summary>
        /// The order of checks matters. RunWorkerCompletedEventArgs.Result throws when Error is set
        /// or the run was cancelled, so Result is read only in the final success branch.
        /// </summary>
        private void BackgroundWorkerWizard_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new backgroundWorkerWizard_RunWorkerCompletedDelegate(this.BackgroundWorkerWizard_RunWorkerCompleted), new object[] { sender, e });
            }
            else
            {
                try
                {
                    if (e.Error != null)
                    {
                        // On error the bar is filled to its maximum, and Continuous replaces any
                        // Marquee.
                        this.progressBarMain.Style = ProgressBarStyle.Continuous;
                        this.progressBarMain.Value = this.progressBarMain.Maximum;

                        // Only the first visible loader in stage order gets its error icon. That
                        // marks the stage that was running when DoWork threw; if no loader is
                        // visible, no icon changes.
                        if (this.pictureBoxProjectLoading.Visible)
                        {
                            this.pictureBoxProjectLoading.Visible = false;
                            this.pictureBoxProjectError.Visible = true;
                        }
                        else if (this.pictureBoxSubProjectsAndActivitiesLoading.Visible)
                        {
                            this.pictureBoxSubProjectsAndActivitiesLoading.Visible = false;
                            this.pictureBoxSubProjectsAndActivitiesError.Visible = true;
                        }
                        else if (this.pictureBoxResourcesLoading.Visible)
                        {
                            this.pictureBoxResourcesLoading.Visible = false;
                            this.pictureBoxResourcesError.Visible = true;
                        }
                        else if (this.pictureBoxResourceAllocationsLoading.Visible)
                        {
                            this.pictureBoxResourceAllocationsLoading.Visible = false;
                            this.pictureBoxResourceAllocationsError.Visible = true;
                        }
                        else if (this.pictureBoxConstraintsLoading.Visible)
                        {
                            this.pictureBoxConstraintsLoading.Visible = false;
                            this.pictureBoxConstraintsError.Visible = true;
                        }
                        else if (this.pictureBoxDependenciesLoading.Visible)
                        {
                            this.pictureBoxDependenciesLoading.Visible = false;
                            this.pictureBoxDependenciesError.Visible = true;
                        }

                        this.labelMessage.Text = Resources.Error;
                        this.Text = Resources.Error;
                        // The exception thrown in DoWork arrives here as e.Error and is passed to
                        // PrjmspException.Show.
                        PrjmspException.Show(e.Error);
                        this.buttonOK.Enabled = true;
                        this.buttonOK.Visible = true;
                        this.buttonOK.Focus();
                    }
                    else if (e.Cancelled)
                    {
                        // After a cancel, Start is offered again and ResetControls clears the bar,
                        // icons and message for the next run.
                        this.buttonStart.Enabled = true;
                        this.buttonStart.Visible = true;
                        this.ResetControls();
                    }
                    else
                    {
                        if (this.information.WizardType == Enums.WizardType.Export)
                        {
                            // The value returned by SaveProject. The as cast yields null for
                            // anything that is not a string, and a null, empty or whitespace
                            // result shows no warning.
                            string weltadorResourceDeletedInfo = e.Result as string;
                            if (!string.IsNullOrWhiteSpace(weltadorResourceDeletedInfo))
                            {
                                // NEW_LINE_DISABLED markers in the resource text become NEW_LINE,
                                // then the returned text follows on its own line.
                                weltadorResourceDeletedInfo = Resources.ExportWarningNotWeltadorResource.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE) + Const.NEW_LINE + weltadorResourceDeletedInfo;
                                MessageBox.Show(weltadorResourceDeletedInfo, Resources.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            this.labelMessage.Text = Resources.ExportComplete;
                        }
                        else if (this.information.WizardType == Enums.WizardType.Import)
                        {
                            this.labelMessage.Text = Resources.ImportComplete;
                        }

                        this.buttonOK.Enabled = true;
                        this.buttonOK.Visible = true;
                        this.buttonOK.Focus();
                    }

                    // Reached after every branch of the try, so Cancel is hidden whether the run
                    // failed, was cancelled or succeeded.
                    this.buttonCancel.Enabled = false;
                    this.buttonCancel.Visible = false;
                }
                catch (Exception exc)
                {
                    PrjmspException.Show(exc);
                }
                finally
                {
                    // Runs even if showing a message throws, so the cursor and Project screen
                    // updating are always restored at the end of a run.
                    Cursor.Current = Cursors.Default;
                    this.myApplication.ScreenUpdating = true;
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread, with e.Argument holding the WizardType given to RunWorkerAsync.
        /// The importer and exporter receive the worker and e for progress reports and
        /// cancellation.
        /// </summary>
        private void BackgroundWorkerWizard_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;
                // A null argument, or a cancel already pending, skips the work but still reaches
                // the cancellation check below.
                if (e.Argument != null && !worker.CancellationPending)
                {
                    // This unboxing cast needs the argument to be a boxed WizardType, which is
                    // what Start passes.
                    if ((Enums.WizardType)e.Argument == Enums.WizardType.Import)
                    {
                        MspImport mspImport = new MspImport(Settings.Default.Connection, this.myApplication);
                        mspImport.LoadProject(this.information, worker, e, this.utility);
                    }
                    else if ((Enums.WizardType)e.Argument == Enums.WizardType.Export)
                    {
                        MspExport mspExport = new MspExport(Settings.Default.Connection, this.myApplication);
                        // The export result becomes e.Result, which RunWorkerCompleted reads as a
                        // warning text.
                        e.Result = mspExport.SaveProject(this.information, worker, e, this.utility);
                    }
                }

                // Checked after the work, so a cancel requested during LoadProject or SaveProject
                // marks the run Cancelled, unless an exception was thrown first.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
                // BackgroundWorker catches an exception leaving DoWork and hands it to
                // RunWorkerCompleted as e.Error.
                throw;
            }
        }

        /// <summary>
        /// Captions are set from resources before Start, so the run begins as soon as the form
        /// loads, with no click on Start.
        /// </summary>
        private void FrmProgress_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.information.WizardType == Enums.WizardType.Import)
                {
                    this.Text = Resources.ThisImportText;
                }
                else if (this.information.WizardType == Enums.WizardType.Export)
                {
                    this.Text = Resources.ThisExportText;
                }

                this.buttonCancel.Text = Resources.FrmprogressButtonCancel;
                this.buttonOK.Text = Resources.FrmprogressButtonOk;
                this.buttonStart.Text = Resources.FrmprogressButtonStart;
                this.labelConstraints.Text = Resources.FrmprogressLabelConstraints;
                this.labelDependencies.Text = Resources.FrmprogressLabelDependencies;
                this.labelMessage.Text = Resources.FrmprogressLabelMessage;
                this.labelProject.Text = Resources.FrmprogressLabelProject;
                this.labelResourceAllocations.Text = Resources.FrmprogressLabelResourceAllocations;
                this.labelResources.Text = Resources.FrmprogressLabelResources;
                this.labelSubProjectsAndActivities.Text = Resources.FrmprogressLabelSubProjectsAndActivities;
                this.ucHeaderProgress.HeaderText = Resources.FrmprogressUcHeaderProgress;
                this.Start();
            }
            catch (Exception exc)
            {
                PrjmspException.Show(exc);
            }
        }

        /// <summary>
        /// Closing from any source, including the OK button and the title bar, is cancelled while
        /// the worker is busy.
        /// </summary>
        private void FrmProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (this.backgroundWorkerWizard.IsBusy)
                {
                    e.Cancel = true;
                    System.Windows.Forms.MessageBox.Show(Resources.BackgroundWorkerIsBusy, Resources.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception exc)
            {
                PrjmspException.Show(exc);
            }
        }

        /// <summary>
        /// Clears the bar, the passed and loading icons and the message before a new run.
        /// </summary>
        private void ResetControls()
        {
            try
            {
                this.progressBarMain.Value = 0;
                this.pictureBoxProject.Visible = false;
                this.pictureBoxSubProjectsAndActivities.Visible = false;
                this.pictureBoxResources.Visible = false;
                this.pictureBoxResourceAllocations.Visible = false;
                this.pictureBoxConstraints.Visible = false;
                this.pictureBoxDependencies.Visible = false;
                this.pictureBoxProjectLoading.Visible = false;
                this.pictureBoxSubProjectsAndActivitiesLoading.Visible = false;
                this.pictureBoxResourcesLoading.Visible = false;
                this.pictureBoxResourceAllocationsLoading.Visible = false;
                this.pictureBoxConstraintsLoading.Visible = false;
                this.pictureBoxDependenciesLoading.Visible = false;
                this.labelMessage.ResetText();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The cursor and screen updating change before the busy check. The finally block of
        /// RunWorkerCompleted restores them when the run ends.
        /// </summary>
        private void Start()
        {
            try
            {
                Cursor.Current = Cursors.AppStarting;
                this.myApplication.ScreenUpdating = false;
                if (this.backgroundWorkerWizard.IsBusy)
                {
                    MessageBox.Show(Resources.BackgroundWorkerIsBusy, Resources.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    this.ResetControls();
                    this.buttonStart.Enabled = false;
                    this.buttonCancel.Enabled = true;
                    this.buttonStart.Visible = false;
                    this.buttonCancel.Visible = true;
                    this.labelMessage.Text = Resources.BackgroundWorkerIsBusy;
                    // RunWorkerAsync throws InvalidOperationException when the worker is busy,
                    // which is why IsBusy is checked first. The wizard type is boxed as the DoWork
                    // argument.
                    this.backgroundWorkerWizard.RunWorkerAsync(this.information.WizardType);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void ButtonStart_Click(object sender, EventArgs e)
        {
            try
            {
                this.Start();
            }
            catch (Exception exc)
            {
                PrjmspException.Show(exc);
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // CancelAsync only sets CancellationPending. The run stops only when the import or
                // export code, or the final check in DoWork, acts on it.
                this.backgroundWorkerWizard.CancelAsync();
            }
            catch (Exception exc)
            {
                PrjmspException.Show(exc);
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Close raises FormClosing, which refuses while the worker is still busy.
                this.Close();
            }
            catch (Exception exc)
            {
                PrjmspException.Show(exc);
            }
        }

        /// <summary>
        /// Builds the controls and takes most layout and text from the form's resource manager. It
        /// also groups each stage's three icons in their own flow panel and wires the button,
        /// worker, Load and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmProgress));
            this.ucHeaderProgress = new ucHeader();
            this.labelMessage = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.buttonStart = new Button();
            this.progressBarMain = new ProgressBar();
            this.backgroundWorkerWizard = new BackgroundWorker();
            this.pictureBoxProject = new PictureBox();
            this.labelSubProjectsAndActivities = new Label();
            this.labelProject = new Label();
            this.labelDependencies = new Label();
            this.labelConstraints = new Label();
            this.labelResourceAllocations = new Label();
            this.labelResources = new Label();
            this.pictureBoxSubProjectsAndActivities = new PictureBox();
            this.pictureBoxResources = new PictureBox();
            this.pictureBoxResourceAllocations = new PictureBox();
            this.pictureBoxConstraints = new PictureBox();
            this.pictureBoxDependencies = new PictureBox();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.pictureBoxProjectLoading = new PictureBox();
            this.pictureBoxProjectError = new PictureBox();
            this.flowLayoutPanel3 = new FlowLayoutPanel();
            this.pictureBoxResourcesLoading = new PictureBox();
            this.pictureBoxResourcesError = new PictureBox();
            this.flowLayoutPanel4 = new FlowLayoutPanel();
            this.pictureBoxSubProjectsAndActivitiesLoading = new PictureBox();
            this.pictureBoxSubProjectsAndActivitiesError = new PictureBox();
            this.flowLayoutPanel5 = new FlowLayoutPanel();
            this.pictureBoxResourceAllocationsLoading = new PictureBox();
            this.pictureBoxResourceAllocationsError = new PictureBox();
            this.flowLayoutPanel6 = new FlowLayoutPanel();
            this.pictureBoxConstraintsLoading = new PictureBox();
            this.pictureBoxConstraintsError = new PictureBox();
            this.flowLayoutPanel7 = new FlowLayoutPanel();
            this.pictureBoxDependenciesLoading = new PictureBox();
            this.pictureBoxDependenciesError = new PictureBox();
            this.flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxProject).BeginInit();
            ((ISupportInitialize)this.pictureBoxSubProjectsAndActivities).BeginInit();
            ((ISupportInitialize)this.pictureBoxResources).BeginInit();
            ((ISupportInitialize)this.pictureBoxResourceAllocations).BeginInit();
            ((ISupportInitialize)this.pictureBoxConstraints).BeginInit();
            ((ISupportInitialize)this.pictureBoxDependencies).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxProjectLoading).BeginInit();
            ((ISupportInitialize)this.pictureBoxProjectError).BeginInit();
            this.flowLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxResourcesLoading).BeginInit();
            ((ISupportInitialize)this.pictureBoxResourcesError).BeginInit();
            this.flowLayoutPanel4.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxSubProjectsAndActivitiesLoading).BeginInit();
            ((ISupportInitialize)this.pictureBoxSubProjectsAndActivitiesError).BeginInit();
            this.flowLayoutPanel5.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxResourceAllocationsLoading).BeginInit();
            ((ISupportInitialize)this.pictureBoxResourceAllocationsError).BeginInit();
            this.flowLayoutPanel6.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxConstraintsLoading).BeginInit();
            ((ISupportInitialize)this.pictureBoxConstraintsError).BeginInit();
            this.flowLayoutPanel7.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxDependenciesLoading).BeginInit();
            ((ISupportInitialize)this.pictureBoxDependenciesError).BeginInit();
            this.SuspendLayout();

            // ucHeaderProgress
            resources.ApplyResources(this.ucHeaderProgress, "ucHeaderProgress");
            this.ucHeaderProgress.BackColor = Color.FromArgb(240, 242, 245);
            this.ucHeaderProgress.Name = "ucHeaderProgress";

            // labelMessage
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.labelMessage.BackColor = Color.Transparent;
            this.labelMessage.ForeColor = Color.Maroon;
            this.labelMessage.Name = "labelMessage";

            // flowLayoutPanel1
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel1.Controls.Add(this.buttonOK);
            this.flowLayoutPanel1.Controls.Add(this.buttonStart);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";

            // buttonCancel
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancel_Click);

            // buttonOK
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.ButtonOK_Click);

            // buttonStart
            resources.ApplyResources(this.buttonStart, "buttonStart");
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new EventHandler(this.ButtonStart_Click);

            // progressBarMain
            resources.ApplyResources(this.progressBarMain, "progressBarMain");
            this.progressBarMain.MarqueeAnimationSpeed = 50;
            this.progressBarMain.Name = "progressBarMain";

            // backgroundWorkerWizard
            this.backgroundWorkerWizard.WorkerReportsProgress = true;
            this.backgroundWorkerWizard.WorkerSupportsCancellation = true;
            this.backgroundWorkerWizard.DoWork += new DoWorkEventHandler(this.BackgroundWorkerWizard_DoWork);
            this.backgroundWorkerWizard.ProgressChanged += new ProgressChangedEventHandler(this.BackgroundWorkerWizard_ProgressChanged);
            this.backgroundWorkerWizard.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundWorkerWizard_RunWorkerCompleted);

            // pictureBoxProject
            this.pictureBoxProject.Image = Resources.passed;
            resources.ApplyResources(this.pictureBoxProject, "pictureBoxProject");
            this.pictureBoxProject.Name = "pictureBoxProject";
            this.pictureBoxProject.TabStop = false;

            // labelSubProjectsAndActivities
            resources.ApplyResources(this.labelSubProjectsAndActivities, "labelSubProjectsAndActivities");
            this.labelSubProjectsAndActivities.Name = "labelSubProjectsAndActivities";

            // labelProject
            resources.ApplyResources(this.labelProject, "labelProject");
            this.labelProject.Name = "labelProject";

            // labelDependencies
            resources.ApplyResources(this.labelDependencies, "labelDependencies");
            this.labelDependencies.Name = "labelDependencies";

            // labelConstraints
            resources.ApplyResources(this.labelConstraints, "labelConstraints");
            this.labelConstraints.Name = "labelConstraints";

            // labelResourceAllocations
            resources.ApplyResources(this.labelResourceAllocations, "labelResourceAllocations");
            this.labelResourceAllocations.Name = "labelResourceAllocations";

            // labelResources
            resources.ApplyResources(this.labelResources, "labelResources");
            this.labelResources.Name = "labelResources";

            // pictureBoxSubProjectsAndActivities
            this.pictureBoxSubProjectsAndActivities.Image = Resources.passed;
            resources.ApplyResources(this.pictureBoxSubProjectsAndActivities, "pictureBoxSubProjectsAndActivities");
            this.pictureBoxSubProjectsAndActivities.Name = "pictureBoxSubProjectsAndActivities";
            this.pictureBoxSubProjectsAndActivities.TabStop = false;

            // pictureBoxResources
            this.pictureBoxResources.Image = Resources.passed;
            resources.ApplyResources(this.pictureBoxResources, "pictureBoxResources");
            this.pictureBoxResources.Name = "pictureBoxResources";
            this.pictureBoxResources.TabStop = false;

            // pictureBoxResourceAllocations
            this.pictureBoxResourceAllocations.Image = Resources.passed;
            resources.ApplyResources(this.pictureBoxResourceAllocations, "pictureBoxResourceAllocations");
            this.pictureBoxResourceAllocations.Name = "pictureBoxResourceAllocations";
            this.pictureBoxResourceAllocations.TabStop = false;

            // pictureBoxConstraints
            this.pictureBoxConstraints.Image = Resources.passed;
            resources.ApplyResources(this.pictureBoxConstraints, "pictureBoxConstraints");
            this.pictureBoxConstraints.Name = "pictureBoxConstraints";
            this.pictureBoxConstraints.TabStop = false;

            // pictureBoxDependencies
            this.pictureBoxDependencies.Image = Resources.passed;
            resources.ApplyResources(this.pictureBoxDependencies, "pictureBoxDependencies");
            this.pictureBoxDependencies.Name = "pictureBoxDependencies";
            this.pictureBoxDependencies.TabStop = false;

            // flowLayoutPanel2
            this.flowLayoutPanel2.Controls.Add(this.pictureBoxProject);
            this.flowLayoutPanel2.Controls.Add(this.pictureBoxProjectLoading);
            this.flowLayoutPanel2.Controls.Add(this.pictureBoxProjectError);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";

            // pictureBoxProjectLoading
            this.pictureBoxProjectLoading.Image = Resources.loader;
            resources.ApplyResources(this.pictureBoxProjectLoading, "pictureBoxProjectLoading");
            this.pictureBoxProjectLoading.Name = "pictureBoxProjectLoading";
            this.pictureBoxProjectLoading.TabStop = false;

            // pictureBoxProjectError
            this.pictureBoxProjectError.Image = Resources.errorImage;
            resources.ApplyResources(this.pictureBoxProjectError, "pictureBoxProjectError");
            this.pictureBoxProjectError.Name = "pictureBoxProjectError";
            this.pictureBoxProjectError.TabStop = false;

            // flowLayoutPanel3
            this.flowLayoutPanel3.Controls.Add(this.pictureBoxResources);
            this.flowLayoutPanel3.Controls.Add(this.pictureBoxResourcesLoading);
            this.flowLayoutPanel3.Controls.Add(this.pictureBoxResourcesError);
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";

            // pictureBoxResourcesLoading
            this.pictureBoxResourcesLoading.Image = Resources.loader;
            resources.ApplyResources(this.pictureBoxResourcesLoading, "pictureBoxResourcesLoading");
            this.pictureBoxResourcesLoading.Name = "pictureBoxResourcesLoading";
            this.pictureBoxResourcesLoading.TabStop = false;

            // pictureBoxResourcesError
            this.pictureBoxResourcesError.Image = Resources.errorImage;
            resources.ApplyResources(this.pictureBoxResourcesError, "pictureBoxResourcesError");
            this.pictureBoxResourcesError.Name = "pictureBoxResourcesError";
            this.pictureBoxResourcesError.TabStop = false;

            // flowLayoutPanel4
            this.flowLayoutPanel4.Controls.Add(this.pictureBoxSubProjectsAndActivities);
            this.flowLayoutPanel4.Controls.Add(this.pictureBoxSubProjectsAndActivitiesLoading);
            this.flowLayoutPanel4.Controls.Add(this.pictureBoxSubProjectsAndActivitiesError);
            resources.ApplyResources(this.flowLayoutPanel4, "flowLayoutPanel4");
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";

            // pictureBoxSubProjectsAndActivitiesLoading
            this.pictureBoxSubProjectsAndActivitiesLoading.Image = Resources.loader;
            resources.ApplyResources(this.pictureBoxSubProjectsAndActivitiesLoading, "pictureBoxSubProjectsAndActivitiesLoading");
            this.pictureBoxSubProjectsAndActivitiesLoading.Name = "pictureBoxSubProjectsAndActivitiesLoading";
            this.pictureBoxSubProjectsAndActivitiesLoading.TabStop = false;

            // pictureBoxSubProjectsAndActivitiesError
            this.pictureBoxSubProjectsAndActivitiesError.Image = Resources.errorImage;
            resources.ApplyResources(this.pictureBoxSubProjectsAndActivitiesError, "pictureBoxSubProjectsAndActivitiesError");
            this.pictureBoxSubProjectsAndActivitiesError.Name = "pictureBoxSubProjectsAndActivitiesError";
            this.pictureBoxSubProjectsAndActivitiesError.TabStop = false;

            // flowLayoutPanel5
            this.flowLayoutPanel5.Controls.Add(this.pictureBoxResourceAllocations);
            this.flowLayoutPanel5.Controls.Add(this.pictureBoxResourceAllocationsLoading);
            this.flowLayoutPanel5.Controls.Add(this.pictureBoxResourceAllocationsError);
            resources.ApplyResources(this.flowLayoutPanel5, "flowLayoutPanel5");
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";

            // pictureBoxResourceAllocationsLoading
            this.pictureBoxResourceAllocationsLoading.Image = Resources.loader;
            resources.ApplyResources(this.pictureBoxResourceAllocationsLoading, "pictureBoxResourceAllocationsLoading");
            this.pictureBoxResourceAllocationsLoading.Name = "pictureBoxResourceAllocationsLoading";
            this.pictureBoxResourceAllocationsLoading.TabStop = false;

            // pictureBoxResourceAllocationsError
            this.pictureBoxResourceAllocationsError.Image = Resources.errorImage;
            resources.ApplyResources(this.pictureBoxResourceAllocationsError, "pictureBoxResourceAllocationsError");
            this.pictureBoxResourceAllocationsError.Name = "pictureBoxResourceAllocationsError";
            this.pictureBoxResourceAllocationsError.TabStop = false;

            // flowLayoutPanel6
            this.flowLayoutPanel6.Controls.Add(this.pictureBoxConstraints);
            this.flowLayoutPanel6.Controls.Add(this.pictureBoxConstraintsLoading);
            this.flowLayoutPanel6.Controls.Add(this.pictureBoxConstraintsError);
            resources.ApplyResources(this.flowLayoutPanel6, "flowLayoutPanel6");
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";

            // pictureBoxConstraintsLoading
            this.pictureBoxConstraintsLoading.Image = Resources.loader;
            resources.ApplyResources(this.pictureBoxConstraintsLoading, "pictureBoxConstraintsLoading");
            this.pictureBoxConstraintsLoading.Name = "pictureBoxConstraintsLoading";
            this.pictureBoxConstraintsLoading.TabStop = false;

            // pictureBoxConstraintsError
            this.pictureBoxConstraintsError.Image = Resources.errorImage;
            resources.ApplyResources(this.pictureBoxConstraintsError, "pictureBoxConstraintsError");
            this.pictureBoxConstraintsError.Name = "pictureBoxConstraintsError";
            this.pictureBoxConstraintsError.TabStop = false;

            // flowLayoutPanel7
            this.flowLayoutPanel7.Controls.Add(this.pictureBoxDependencies);
            this.flowLayoutPanel7.Controls.Add(this.pictureBoxDependenciesLoading);
            this.flowLayoutPanel7.Controls.Add(this.pictureBoxDependenciesError);
            resources.ApplyResources(this.flowLayoutPanel7, "flowLayoutPanel7");
            this.flowLayoutPanel7.Name = "flowLayoutPanel7";

            // pictureBoxDependenciesLoading
            this.pictureBoxDependenciesLoading.Image = Resources.loader;
            resources.ApplyResources(this.pictureBoxDependenciesLoading, "pictureBoxDependenciesLoading");
            this.pictureBoxDependenciesLoading.Name = "pictureBoxDependenciesLoading";
            this.pictureBoxDependenciesLoading.TabStop = false;

            // pictureBoxDependenciesError
            this.pictureBoxDependenciesError.Image = Resources.errorImage;
            resources.ApplyResources(this.pictureBoxDependenciesError, "pictureBoxDependenciesError");
            this.pictureBoxDependenciesError.Name = "pictureBoxDependenciesError";
            this.pictureBoxDependenciesError.TabStop = false;

            // frmProgress
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelResources);
            this.Controls.Add(this.labelResourceAllocations);
            this.Controls.Add(this.labelConstraints);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.labelDependencies);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.labelProject);
            this.Controls.Add(this.labelSubProjectsAndActivities);
            this.Controls.Add(this.progressBarMain);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.ucHeaderProgress);
            this.Controls.Add(this.flowLayoutPanel3);
            this.Controls.Add(this.flowLayoutPanel7);
            this.Controls.Add(this.flowLayoutPanel4);
            this.Controls.Add(this.flowLayoutPanel6);
            this.Controls.Add(this.flowLayoutPanel5);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProgress";
            this.FormClosing += new FormClosingEventHandler(this.FrmProgress_FormClosing);
            this.Load += new EventHandler(this.FrmProgress_Load);
            this.Controls.SetChildIndex(this.flowLayoutPanel5, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel6, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel4, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel7, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel3, 0);
            this.Controls.SetChildIndex(this.ucHeaderProgress, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel2, 0);
            this.Controls.SetChildIndex(this.progressBarMain, 0);
            this.Controls.SetChildIndex(this.labelSubProjectsAndActivities, 0);
            this.Controls.SetChildIndex(this.labelProject, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.labelDependencies, 0);
            this.Controls.SetChildIndex(this.labelMessage, 0);
            this.Controls.SetChildIndex(this.labelConstraints, 0);
            this.Controls.SetChildIndex(this.labelResourceAllocations, 0);
            this.Controls.SetChildIndex(this.labelResources, 0);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.pictureBoxProject).EndInit();
            ((ISupportInitialize)this.pictureBoxSubProjectsAndActivities).EndInit();
            ((ISupportInitialize)this.pictureBoxResources).EndInit();
            ((ISupportInitialize)this.pictureBoxResourceAllocations).EndInit();
            ((ISupportInitialize)this.pictureBoxConstraints).EndInit();
            ((ISupportInitialize)this.pictureBoxDependencies).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((ISupportInitialize)this.pictureBoxProjectLoading).EndInit();
            ((ISupportInitialize)this.pictureBoxProjectError).EndInit();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            ((ISupportInitialize)this.pictureBoxResourcesLoading).EndInit();
            ((ISupportInitialize)this.pictureBoxResourcesError).EndInit();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            ((ISupportInitialize)this.pictureBoxSubProjectsAndActivitiesLoading).EndInit();
            ((ISupportInitialize)this.pictureBoxSubProjectsAndActivitiesError).EndInit();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            ((ISupportInitialize)this.pictureBoxResourceAllocationsLoading).EndInit();
            ((ISupportInitialize)this.pictureBoxResourceAllocationsError).EndInit();
            this.flowLayoutPanel6.ResumeLayout(false);
            this.flowLayoutPanel6.PerformLayout();
            ((ISupportInitialize)this.pictureBoxConstraintsLoading).EndInit();
            ((ISupportInitialize)this.pictureBoxConstraintsError).EndInit();
            this.flowLayoutPanel7.ResumeLayout(false);
            this.flowLayoutPanel7.PerformLayout();
            ((ISupportInitialize)this.pictureBoxDependenciesLoading).EndInit();
            ((ISupportInitialize)this.pictureBoxDependenciesError).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

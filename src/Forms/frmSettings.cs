/*
 * Shows the current connection and language read-only and lets the user toggle error logging and,
 * in admin mode only, the localization check, both bound to Settings.Default. Changing a checkbox
 * enables Apply and OK. Apply saves and disables Apply, and OK saves and closes. Cancel first
 * writes the check states captured at construction back into the checkboxes and saves, so changes
 * that already reached Settings.Default through the bindings are undone.
 */
using Weltador.Application.Prjmsp.Controls;
using Weltador.Application.Prjmsp.Data;
using Weltador.Application.Prjmsp.Globals;
using Weltador.Application.Prjmsp.Properties;
using Weltador.Application.Prjmsp.Services.Authentication;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Weltador.Application.Prjmsp.Forms
{

    public partial class frmSettings : frmBase
    {
        private bool isAdminMode = false;
        /// <summary>
        /// Check states captured right after InitializeComponent, when the bindings have loaded
        /// them from Settings.Default. Only Cancel reads them.
        /// </summary>
        private CheckState logErrorsChkState;
        private CheckState checkLocalizationChkState;

        public frmSettings(bool isAdminMode)
        {
            InitializeComponent();

            this.isAdminMode = isAdminMode;
            // This must follow InitializeComponent, because before it the checkboxes do not yet
            // hold the stored settings.
            logErrorsChkState = checkBoxLogErrors.CheckState;
            checkLocalizationChkState = checkBoxCheckLocalization.CheckState;
        }

        private void frmSettings_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = Properties.Resources.ThisSettingsText;
                buttonApply.Text = Properties.Resources.FrmsettingsButtonApply;
                buttonCancel.Text = Properties.Resources.FrmsettingsButtonCancel;
                buttonOK.Text = Properties.Resources.FrmsettingsButtonOk;
                buttonReset.Text = Properties.Resources.FrmsettingsButtonReset;
                checkBoxCheckLocalization.Text = Properties.Resources.FrmsettingsCheckboxCheckLocalization;
                checkBoxLogErrors.Text = Properties.Resources.FrmsettingsCheckboxLogErrors;
                labelConnectedLanguage.Text = Properties.Resources.FrmsettingsLabelConnectedLanguage;
                labelConnectedTo.Text = Properties.Resources.FrmsettingsLabelConnectedTo;
                ucHeaderConnection.HeaderText=Properties.Resources.FrmsettingsUcHeaderConnection;
                ucHeaderMiscellaneous.HeaderText=Properties.Resources.FrmsettingsUcHeaderMiscellaneous;

                // Only admin mode shows the localization checkbox, but its binding stays active,
                // so a hidden box still keeps its stored value.
                if (isAdminMode)
                {
                    checkBoxCheckLocalization.Visible = true;
                }
                else
                {
                    checkBoxCheckLocalization.Visible = false;
                }

                textBoxConnectedTo.Text = ODataConnectionInfo.ConnectionString;
                // The language box is filled only when a connection string is present. With no
                // connection, both boxes stay empty.
                if (!string.IsNullOrWhiteSpace(textBoxConnectedTo.Text))
                {
                    textBoxConnectedLanguage.Text = Properties.Resources.Culture.Name;
                }

                SetToolTip();

            }
            catch (Exception ex)
            {
                PrjmspException.Show(ex);
            }
        }

        private void SetToolTip()
        {
            try
            {
                toolTipManager.SetToolTip(textBoxConnectedLanguage, Properties.Resources.TooltipFrmsettingsTextboxconnectedlanguage);
                toolTipManager.SetToolTip(textBoxConnectedTo, Properties.Resources.TooltipFrmsettingsTextboxconnectedto);
                toolTipManager.SetToolTip(checkBoxLogErrors, Properties.Resources.TooltipFrmsettingsCheckboxlogerrors);
            }
            catch (Exception)
            {

                // Rethrowing lets a tooltip failure skip the rest of frmSettings_Load and reach
                // its catch, which reports it.
                throw;
            }
            
        }

        /// <summary>
        /// Persists whatever the bindings have already written into Settings.Default. Apply is
        /// disabled until a checkbox changes again, but OK stays enabled.
        /// </summary>
        private void Save()
        {
            Settings.Default.Save();

            buttonApply.Enabled = false;
        }

        private void EnableSave()
        {
            try
            {
                buttonApply.Enabled = true;
                buttonOK.Enabled = true;
            }
            catch (Exception ex)
            {
                PrjmspException.Show(ex);
            }
        }

        #region Control Events
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
                Close();
            }
            catch (Exception ex)
            {
                PrjmspException.Show(ex);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting CheckState here goes through the OnPropertyChanged bindings, so
                // Settings.Default gets the old values back before Save writes them. Without this,
                // unsaved changes would stay in memory after the dialog closed.
                checkBoxLogErrors.CheckState = logErrorsChkState;
                checkBoxCheckLocalization.CheckState = checkLocalizationChkState;
                Settings.Default.Save();

                Close();
            }
            catch (Exception ex)
            {
                PrjmspException.Show(ex);
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
            }
            catch (Exception ex)
            {
                PrjmspException.Show(ex);
            }
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Only Settings.Default.Reset is called here. This handler does not enable Apply
                // or OK, and it does not update the captured states Cancel uses.
                Settings.Default.Reset();
            }
            catch (Exception ex)
            {
                PrjmspException.Show(ex);
            }
        }
        private void frmSettings_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // The wait cursor is set and then restored in the same handler. Since e.Cancel is
                // left false, the standard help handling still runs afterwards.
                Cursor.Current = Cursors.WaitCursor;
            }
            catch (Exception ex)
            {
                PrjmspException.Show(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion Control Events
        #region Enable Save
        private void numericUpDownConnectionTimeout_ValueChanged(object sender, EventArgs e)
        {
            EnableSave();
        }

        private void checkBoxShowDialogAlways_CheckedChanged(object sender, EventArgs e)
        {
            EnableSave();
        }

        /// <summary>
        /// The wired checkbox handlers both lead here, so any change to either checkbox re-enables
        /// saving.
        /// </summary>
        private void checkBoxCheckLocalization_CheckedChanged(object sender, EventArgs e)
        {
            EnableSave();
        }

        private void checkBoxLogErrors_CheckedChanged(object sender, EventArgs e)
        {
            EnableSave();
        }
        #endregion Enable Save
    }
}

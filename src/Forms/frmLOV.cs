/*
 * Lets the user pick one project in a modal list and hands its id back through ProjectId. The
 * search button opens frmSearch, and on its OK replaces the list's rows with one row per returned
 * project: id, name and description. OK reads the id from the first column of the selected row and
 * closes the dialog. Cancel closes it through the button's own DialogResult and leaves ProjectId
 * null.
 */
using System;
using System.Windows.Forms;
using Weltador.Application.Prjmsp.Entities;
using Weltador.Application.Prjmsp.Globals;

namespace Weltador.Application.Prjmsp.Forms
{
   /// <summary>
   /// Project lookup behind the "..." button of the project id box: Query searches through
   /// frmSearch, OK returns the selected project's id in ProjectId.
   /// </summary>
   public class frmLOV : frmBase
   {
      #region variables
      private System.Windows.Forms.ListView listViewProjects;
      private System.Windows.Forms.ColumnHeader columnHeaderId;
      private System.Windows.Forms.ColumnHeader columnHeaderName;
      private System.Windows.Forms.ColumnHeader columnHeaderDescription;
      private System.Windows.Forms.Button buttonSearch;
      private System.Windows.Forms.Button buttonOk;
      private System.Windows.Forms.Button buttonCancel;
      #endregion

      #region constructor
      public frmLOV()
      {
         InitializeComponent();
      }
      #endregion

      #region properties
      /// <summary>
      /// Stays null unless OK is pressed with a row selected, so callers should read it only after
      /// an OK result.
      /// </summary>
      internal string ProjectId { get; private set; }
      #endregion

      #region Eventhandlers
      private void frmLOV_Load(object sender, EventArgs e)
      {
         try
         {
            this.Text = Properties.Resources.ThisLovText;
            columnHeaderId.Text = Properties.Resources.FrmlovColumnId;
            columnHeaderName.Text = Properties.Resources.FrmlovColumnName;
            columnHeaderDescription.Text = Properties.Resources.FrmlovColumnDescription;
            buttonSearch.Text = Properties.Resources.FrmlovButtonSearch;
            buttonOk.Text = Properties.Resources.FrmlovButtonOk;
            buttonCancel.Text = Properties.Resources.FrmlovButtonCancel;
            toolTipManager.SetToolTip(buttonSearch, Properties.Resources.FrmlovButtonPopulate);
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      private void buttonSearch_Click(object sender, EventArgs e)
      {
         try
         {
            frmSearch search = new frmSearch();
            // A cancelled search, or one whose ProjectList is null, leaves the rows already shown
            // untouched.
            if (search.ShowDialog(this) == DialogResult.OK && search.ProjectList != null)
            {
               // Clearing first makes each successful search replace the earlier results instead
               // of appending to them.
               listViewProjects.Items.Clear();
               foreach (Project project in search.ProjectList)
               {
                  // The first array element becomes the item's Text, which buttonOk_Click reads
                  // back as the project id.
                  listViewProjects.Items.Add(new ListViewItem(new[] { project.ProjectId, project.Name, project.Description }));
               }
            }
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }

      private void buttonOk_Click(object sender, EventArgs e)
      {
         try
         {
            // Without a selection OK does nothing, so the dialog stays open and ProjectId keeps
            // its value.
            if (listViewProjects.SelectedItems.Count > 0)
            {
               // The designer sets MultiSelect to false, so at most one row can be selected and
               // index 0 is that row.
               ProjectId = listViewProjects.SelectedItems[0].Text;
               DialogResult = DialogResult.OK;
            }
         }
         catch (Exception ex)
         {
            PrjmspException.Show(ex);
         }
      }
      #endregion

      #region designer
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLOV));
         this.listViewProjects = new System.Windows.Forms.ListView();
         this.columnHeaderId = new System.Windows.Forms.ColumnHeader();
         this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
         this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
         this.buttonSearch = new System.Windows.Forms.Button();
         this.buttonOk = new System.Windows.Forms.Button();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.SuspendLayout();
         this.listViewProjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderId, this.columnHeaderName, this.columnHeaderDescription });
         this.listViewProjects.FullRowSelect = true;
         this.listViewProjects.HideSelection = false;
         this.listViewProjects.MultiSelect = false;
         this.listViewProjects.View = System.Windows.Forms.View.Details;
         resources.ApplyResources(this.listViewProjects, "listViewProjects");
         this.listViewProjects.Name = "listViewProjects";
         resources.ApplyResources(this.columnHeaderId, "columnHeaderId");
         resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
         resources.ApplyResources(this.columnHeaderDescription, "columnHeaderDescription");
         resources.ApplyResources(this.buttonSearch, "buttonSearch");
         this.buttonSearch.Name = "buttonSearch";
         this.buttonSearch.UseVisualStyleBackColor = true;
         this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
         resources.ApplyResources(this.buttonOk, "buttonOk");
         this.buttonOk.Name = "buttonOk";
         this.buttonOk.UseVisualStyleBackColor = true;
         this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
         resources.ApplyResources(this.buttonCancel, "buttonCancel");
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.UseVisualStyleBackColor = true;
         this.AcceptButton = this.buttonOk;
         this.CancelButton = this.buttonCancel;
         resources.ApplyResources(this, "$this");
         this.Controls.Add(this.listViewProjects);
         this.Controls.Add(this.buttonSearch);
         this.Controls.Add(this.buttonOk);
         this.Controls.Add(this.buttonCancel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "frmLOV";
         this.Load += new System.EventHandler(this.frmLOV_Load);
         this.ResumeLayout(false);
      }
      #endregion
   }
}

// Stand-in for the host program (Microsoft Project), for running and trying the add-in here. It
// creates the stand-in interop Application, opens the plan file given as its argument, creates the
// add-in's Ribbon and shows one window: the ribbon tab as a tool strip (tab and group label, one
// button per ribbon command, Save) above a grid of the active plan's tasks, refreshed after each
// command and whenever the window is activated again (e.g. when the add-in's progress window closes).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Weltador.Application.Prjmsp;
using MSProject = Microsoft.Office.Interop.MSProject;

namespace ProjectHost
{
   public static class Program
   {
      [STAThread]
      public static int Main(string[] args)
      {
         System.Windows.Forms.Application.EnableVisualStyles();
         System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

         MSProject.Application application = new MSProject.Application();
         if (args.Length > 0)
         {
            application.FileOpen(args[0]);
         }

         Ribbon ribbon = new Ribbon(application);
         System.Windows.Forms.Application.Run(new HostWindow(application, ribbon));
         return 0;
      }
   }

   internal class HostWindow : Form
   {
      private readonly MSProject.Application application;
      private readonly DataGridView grid = new DataGridView();

      internal HostWindow(MSProject.Application application, Ribbon ribbon)
      {
         this.application = application;
         Size = new Size(1200, 600);
         StartPosition = FormStartPosition.CenterScreen;

         ToolStrip ribbonTab = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
         ribbonTab.Items.Add(new ToolStripLabel(ribbon.GetLabel("TabLabel")) { Font = new Font(ribbonTab.Font, FontStyle.Bold) });
         ribbonTab.Items.Add(new ToolStripSeparator());
         ribbonTab.Items.Add(new ToolStripLabel(ribbon.GetLabel("TabGroupNameLabel")));
         AddButton(ribbonTab, ribbon.GetLabel("ButtonConnectLabel"), ribbon.Connect);
         AddButton(ribbonTab, ribbon.GetLabel("ButtonDisconnectLabel"), ribbon.Disconnect);
         AddButton(ribbonTab, ribbon.GetLabel("ButtonImportFromWeltadorLabel"), ribbon.Import);
         AddButton(ribbonTab, ribbon.GetLabel("ButtonExportToWeltadorLabel"), ribbon.Export);
         AddButton(ribbonTab, ribbon.GetLabel("ButtonSettingsLabel"), ribbon.Settings);
         AddButton(ribbonTab, ribbon.GetLabel("ButtonAboutLabel"), ribbon.About);
         ribbonTab.Items.Add(new ToolStripSeparator());
         AddButton(ribbonTab, "Save", Save);

         grid.Dock = DockStyle.Fill;
         grid.ReadOnly = true;
         grid.AllowUserToAddRows = false;
         grid.AllowUserToDeleteRows = false;
         grid.RowHeadersVisible = false;
         grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
         foreach (string column in new[] { "ID", "Name", "OutlineLevel", "Text1", "Text2", "Start", "Finish", "UniqueIDPredecessors", "Resources" })
         {
            grid.Columns.Add(column, column);
         }

         Controls.Add(grid);
         Controls.Add(ribbonTab);
         Activated += (sender, e) => RefreshTasks();
         RefreshTasks();
      }

      private void AddButton(ToolStrip toolStrip, string text, Action command)
      {
         toolStrip.Items.Add(new ToolStripButton(text, null, (sender, e) =>
         {
            command();
            RefreshTasks();
         }));
      }

      private void Save()
      {
         try
         {
            if (application.ActiveProject != null)
            {
               application.FileSave();
            }
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, "Save", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>Shows the active plan's tasks; skipped while the add-in is still changing the plan.</summary>
      private void RefreshTasks()
      {
         MSProject.Project project = application.ActiveProject;
         Text = "Microsoft Project (stand-in)" + (project != null ? " - " + project.Name + (project.Saved ? "" : " *") : "");
         try
         {
            grid.Rows.Clear();
            if (project == null)
            {
               return;
            }

            foreach (MSProject.Task task in project.Tasks)
            {
               if (task == null)
               {
                  grid.Rows.Add();
                  continue;
               }
               string resources = string.Join(", ", task.Assignments
                  .Select(a => project.Resources.FirstOrDefault(r => r.UniqueID == a.ResourceUniqueID))
                  .Where(r => r != null)
                  .Select(r => r.Name));
               grid.Rows.Add(task.ID, new string(' ', 3 * (task.OutlineLevel - 1)) + task.Name, task.OutlineLevel, task.Text1, task.Text2,
                             task.Start, task.Finish, task.UniqueIDPredecessors, resources);
            }
         }
         catch (Exception)
         {
            // The add-in's progress window works on the plan in the background; the next
            // activation shows the finished plan.
         }
      }
   }
}

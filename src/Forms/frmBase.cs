/*
 * Base form with a logo sideband on the left. Each window message first goes through the shared
 * opacity handler and then to default processing.
 */
using System;
using System.Windows.Forms;
using Weltador.Application.Prjmsp.Globals;

namespace Weltador.Application.Prjmsp.Forms
{
    public partial class frmBase : Form
    {
        public frmBase()
        {
            InitializeComponent();
        }

        protected override void DefWndProc(ref Message m)
        {
            try
            {
                this.DefaultWindowProcedureCommon(m);
                base.DefWndProc(ref m);
            }
            catch (Exception) { }
        }
    }
}

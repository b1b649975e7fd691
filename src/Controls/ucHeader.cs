/*
 * User control that shows one header label on a light grey background. HeaderText reads and writes
 * that label's text and is marked localizable.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Weltador.Application.Prjmsp.Controls
{
    public partial class ucHeader : UserControl
    {
        public ucHeader()
        {
            InitializeComponent();
        }

        [Localizable(true)]
        public string HeaderText
        {
            get
            {
                return this.labelHeader.Text;
            }
            set
            {
                this.labelHeader.Text = value;
            }
        }
    }
}

/*
 * About dialog that fills its labels when the form loads: localized texts from the resources, the
 * file version of this assembly and a build time read from the assembly file's PE header. A
 * failure while loading is passed to PrjmspException.Show. Each window message passes through the
 * shared opacity handler before default processing.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using Weltador.Application.Prjmsp.Globals;

namespace Weltador.Application.Prjmsp.Forms
{
    public partial class dlgAboutBox : Form
    {
        /// <summary>
        /// Placed between the component label text and the version.
        /// </summary>
        private readonly string component = "PRJMSP";

        public dlgAboutBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to the form's Load event in InitializeComponent. Each version label is its
        /// resource text plus a space and the computed value.
        /// </summary>
        private void dlgAboutBox_Load(object sender, EventArgs e)
        {
            try
            {
                // Initialize string resources
                this.Text = Properties.Resources.ThisAboutText;
                // Uses the invariant culture, so the header is upper-cased the same way whatever
                // the user's locale.
                labelHeader.Text = Properties.Resources.ThisAboutHeaderText.ToUpperInvariant();
                labelProductVersion.Text = Properties.Resources.DlgaboutboxLabelProductVersion;
                labelProductVersion.Text += " " + MyProductVersion;
                labelComponentVersion.Text = Properties.Resources.DlgaboutboxLabelComponentVersion;
                labelComponentVersion.Text += " " + this.component + " " + MyProductVersion;
                labelBuildDate.Text = Properties.Resources.DlgaboutboxLabelBuildDate;
                labelBuildDate.Text += " " + BuildDate;
                labelCopyright.Text = Properties.Resources.DlgaboutboxLabelCopyright;
                pbOk.Text = Properties.Resources.DlgaboutboxPbOk;
                labelDescription.Text = Properties.Resources.AboutDescription;

            }
            catch (Exception exception)
            {
                PrjmspException.Show(exception);
            }
        }

        /// <summary>
        /// Reads the first 2048 bytes of the calling assembly's file. The DOS header field at
        /// offset 60 gives the offset of the PE signature, and the COFF timestamp sits 8 bytes
        /// after it, past the 4-byte signature, 2-byte machine and 2-byte section count. For
        /// example, a PE header at 128 puts the timestamp at 136, which is read as seconds added to
        /// 1970-01-01.
        /// </summary>
        private static string BuildDate
        {
            get
            {
                string filePath = System.Reflection.Assembly.GetCallingAssembly().Location;

                const int peHeaderOffset = 60;
                const int linkerTimestampOffset = 8;
                byte[] b = new byte[2048];
                Stream s = null;

                try
                {
                    s = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    s.Read(b, 0, 2048);
                }
                finally
                {
                    if (s != null)
                    {
                        s.Close();
                    }
                }

                int i = System.BitConverter.ToInt32(b, peHeaderOffset);
                int secondsSince1970 = System.BitConverter.ToInt32(b, i + linkerTimestampOffset);
                DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
                dt = dt.AddSeconds(secondsSince1970);

                return dt.ToString() + " UTC ";
            }
        }

        /// <summary>
        /// Comes from the file version resource of this assembly's file.
        /// </summary>
        private static string MyProductVersion
        {
            get
            {
                Assembly _assemblyInfo = Assembly.GetExecutingAssembly();
                FileVersionInfo _fileVersionInfo = System.Diagnostics.FileVersionInfo
                    .GetVersionInfo(_assemblyInfo.Location);

                return _fileVersionInfo.FileVersion;
            }
        }

        /// <summary>
        /// The opacity handler runs before default processing. An exception from either is caught
        /// and dropped, so message handling continues.
        /// </summary>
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

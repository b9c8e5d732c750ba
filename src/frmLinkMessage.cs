/*
 * Dialog that names the Live Update version to install first and shows its path as a link;
 * clicking the link passes that text to Process.Start.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace UpdateDownloader
{
	public partial class frmLinkMessage : System.Windows.Forms.Form
	{
		public frmLinkMessage(string path, string version)
		{
			InitializeComponent();
			lblMessage.Text = string.Format("Version {0} of Live Update is available. Install it first:", version);
			lnkPath.Text = path;
		}

		private void lnkPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(lnkPath.Text);
		}
	}
}

/*
 * Each test points USB_DRIVES at temporary folders through PlugIn, opens the main window with
 * MainWindow.Run, clicks its buttons and checks button texts, recorded dialog messages and the
 * files left on the drive. The folders made by Drive are collected in a list that Dispose deletes,
 * and Dispose also clears the variable, so no test sees another test's drives. Dialogs are
 * answered by MainWindow, whose Answer decides OK or Cancel for confirmations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace UpdateDownloader.Tests
{
	// The jobs of the main window, against the stand-ins in stubs/: USB_DRIVES names the drives,
	// stubs/update-server.sh serves the version lists (started by the README's test command).
	public class JobTests : IDisposable
	{
		/// <summary>
		/// Base URL the server serves downloads from; the download test fetches each file from it
		/// again to compare bytes.
		/// </summary>
		private const string Files = "http://download.updates.example/files/";
		/// <summary>
		/// Every folder a test made or named, deleted in Dispose.
		/// </summary>
		private readonly List<string> folders = new List<string>();

		//A stand-in drive; with files, its software folder holds them
		private string Drive(params string[] software)
		{
			// A unique name from "usb-" and the first 8 hex digits of a GUID keeps tests apart;
			// the folder's name is what DriveInfo reports as the volume label.
			string folder = Path.Combine(Path.GetTempPath(), "usb-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			folders.Add(folder);
			Directory.CreateDirectory(folder);
			// Drive(null) makes no software folder, while Drive() with no arguments gets an empty
			// array and makes an empty one.
			if (software != null)
			{
				Directory.CreateDirectory(Path.Combine(folder, "software"));
				foreach (string file in software)
					File.WriteAllText(Path.Combine(folder, "software", file), "old");
			}
			return folder;
		}

		private static void PlugIn(params string[] drives)
		{
			// With no arguments the variable becomes an empty string, which means no drives at
			// all.
			Environment.SetEnvironmentVariable("USB_DRIVES", string.Join(Path.PathSeparator.ToString(), drives));
		}

		public void Dispose()
		{
			// Where(Directory.Exists) skips names that were never created, such as a missing drive
			// when a test failed early.
			foreach (string folder in folders.Where(Directory.Exists))
				Directory.Delete(folder, true);
			Environment.SetEnvironmentVariable("USB_DRIVES", null);
		}

		[Fact]
		public void StartShowsTheVersionAndFindsTheServer()
		{
			MainWindow.Run(window =>
			{
				Version version = typeof(frmMain).Assembly.GetName().Version;
				// The title uses only Major.Minor.Build, so the revision number is left out.
				Assert.Equal(string.Format("ObroRix Live Update {0}.{1}.{2}", version.Major, version.Minor, version.Build), window.Form.Text);
				Assert.Equal("Check for new versions", window.Control("btnDownload").Text);
				Assert.True(window.Control("btnDownload").Enabled);
			});
		}

		[Fact]
		public void RefreshListsReadyDrivesAndKeepsTheSelection()
		{
			// The third drive is named but not created, so it is not ready and must not be listed;
			// it is still added to folders for cleanup.
			string first = Drive(null), second = Drive(null), missing = first + "-later";
			folders.Add(missing);
			PlugIn(first, second, missing);
			MainWindow.Run(window =>
			{
				ComboBox list = (ComboBox)window.Control("cmbUSBDrive");
				Func<string[]> labels = () => list.Items.Cast<object>().Select(list.GetItemText).ToArray();
				// Expected item text: volume label, then the full path with a trailing separator,
				// e.g. "usb-1a2b3c4d (/tmp/usb-1a2b3c4d/)".
				Func<string, string> label = folder => string.Format("{0} ({1}/)", Path.GetFileName(folder), folder);
				Assert.Equal(new[] { label(first), label(second) }, labels());

				list.SelectedIndex = 1;
				// Creating the folder makes the drive ready, so Refresh adds it third while the
				// selected index 1 is kept.
				Directory.CreateDirectory(missing);
				window.Click("btnRefresh");
				Assert.Equal(new[] { label(first), label(second), label(missing) }, labels());
				Assert.Equal(1, list.SelectedIndex);
			});
		}

		[Fact]
		public void CheckListsWhatIsMissingOrOlderOnTheDrive()
		{
			// Three files on the drive lead to two downloads, and the check shows no dialog.
			PlugIn(Drive("install-updatemanager-4.0.19.exe", "install-obrorix-4.1.9.exe", "install-obrorix-beta.exe"));
			MainWindow.Run(window =>
			{
				window.Click("btnDownload");
				Assert.Equal("Download 2 file(s)", window.Control("btnDownload").Text);
				Assert.Empty(window.Dialogs);
			});
		}

		[Fact]
		public void CheckWithoutADriveWarnsAndDownloadsNothing()
		{
			// No drives plugged in: the check warns and the button keeps its first text.
			PlugIn();
			MainWindow.Run(window =>
			{
				window.Click("btnDownload");
				Assert.Equal(new[] { "Please insert a USB drive into a free USB port." }, window.Dialogs);
				Assert.Equal("Check for new versions", window.Control("btnDownload").Text);
			});
		}

		[Fact]
		public void NewerLiveUpdateInTheObroRix3ListIsShownFirst()
		{
			PlugIn(Drive("install-machinemanager-3.5.1.exe"));
			MainWindow.Run(window =>
			{
				((RadioButton)window.Control("rdbMIVATIX3")).Checked = true;
				// With the ObroRix 3 list chosen, the link dialog is recorded as its label text, a
				// space, then the link text, and downloading is blocked.
				window.Click("btnDownload");
				Assert.Equal(new[] { "Version 4.3.0 of Live Update is available. Install it first: " + Files + "liveupdate-4.3.0.exe" }, window.Dialogs);
				Assert.Equal("First install the update!", window.Control("btnDownload").Text);
			});
		}

		[Fact]
		public void DownloadWritesEveryListedFileToTheDrive()
		{
			string drive = Drive(null);
			PlugIn(drive);
			MainWindow.Run(window =>
			{
				window.Click("btnDownload");
				// An empty drive needs all three listed files.
				Assert.Equal("Download 3 file(s)", window.Control("btnDownload").Text);

				//no network: the first file fails once, and the next click starts again
				IWebProxy network = WebRequest.DefaultWebProxy;
				// Port 0 lets the system pick a free port and stopping the listener frees it
				// again, so the proxy set on that port refuses connections and the first download
				// fails; finally restores the proxy even if the wait times out.
				TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
				closed.Start();
				closed.Stop();
				WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
				try
				{
					window.Click("btnDownload");
					// The download runs in the background; the button being enabled again shows
					// the failed attempt has ended.
					window.WaitFor(() => window.Control("btnDownload").Enabled);
				}
				finally { WebRequest.DefaultWebProxy = network; }
				// One error dialog; its text is not checked here but reused in the assertion
				// below.
				Assert.Single(window.Dialogs);

				window.Click("btnDownload");
				// The second click starts again from the beginning and must end with the
				// up-to-date text.
				window.WaitFor(() => window.Control("btnDownload").Text == "Your USB drive is up-to-date");
				Assert.Equal(new[] { window.Dialogs[0], "Finished!" }, window.Dialogs);
				StatusStrip status = (StatusStrip)window.Control("statusStrip1");
				// The status strip keeps the last file with its size, shown as 0 KB, and the bar
				// at 100.
				Assert.Equal("install-obrorix-4.2.0.exe (0 KB)", status.Items["toolStripStatusLabel1"].Text);
				Assert.Equal(100, ((ToolStripProgressBar)status.Items["toolStripProgressBar1"]).Value);
			});
			// Maps the name written on the drive to the name on the server.
			var served = new Dictionary<string, string>
			{
				{ "install-updatemanager-4.0.19.exe", "updatemanager-4.0.19.exe" },
				{ "install-updatemanager-4.0.19.tar.gz", "updatemanager-4.0.19.tar.gz" },
				{ "install-obrorix-4.2.0.exe", "obrorix-4.2.0.exe" }, //by FTP
			};
			string software = Path.Combine(drive, "software");
			// The software folder must hold exactly these three names, compared in sorted order.
			Assert.Equal(served.Keys.OrderBy(f => f), Directory.GetFiles(software).Select(Path.GetFileName).OrderBy(f => f));
			foreach (var file in served)
				Assert.Equal(new WebClient().DownloadData(Files + file.Value), File.ReadAllBytes(Path.Combine(software, file.Key)));

			// A fresh window must find nothing more to download on the same drive.
			MainWindow.Run(window =>
			{
				window.Click("btnDownload");
				Assert.Equal("Your USB drive is up-to-date", window.Control("btnDownload").Text);
			});
		}

		[Fact]
		public void CleanDiskDeletesTheSoftwareFolderFilesAfterOkOnly()
		{
			// The drive starts without a software folder.
			string drive = Drive(null), software = Path.Combine(drive, "software");
			PlugIn(drive);
			MainWindow.Run(window =>
			{
				window.Click("btnCleanDisk");
				// Without the folder only a notice appears and no confirmation is asked.
				Assert.Equal(new[] { "There's nothing to delete." }, window.Dialogs);

				Directory.CreateDirectory(software);
				File.WriteAllText(Path.Combine(software, "install-obrorix-4.2.0.exe"), "old");
				// CloseDialogs gives Cancel to the confirmation, so the file must stay.
				window.Answer = DialogResult.Cancel;
				window.Click("btnCleanDisk");
				Assert.Single(Directory.GetFiles(software));

				window.Answer = DialogResult.OK;
				window.Click("btnCleanDisk");
				// Both confirmations are recorded, but only the one answered OK deletes the file.
				Assert.Equal(new[] { "There's nothing to delete.", "All files will be deleted.", "All files will be deleted." }, window.Dialogs);
				Assert.Empty(Directory.GetFiles(software));
			});
		}
	}
}

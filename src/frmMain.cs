/*
 * Lists the removable drives, checks on a background thread whether the update host can be
 * reached, then downloads a version XML and queues each product whose installer on the drive's
 * software folder is missing or older. The Download button has two modes: the first click builds
 * downloadList through getVersionInfoFile and checkLocalVersions, and a later click starts
 * downloadWorker. Each worker run handles only the head of downloadList, and RunWorkerCompleted
 * starts it again until the list is empty or a download fails. usbDrive, downloadList,
 * installationFile and downloadSize are shared between the UI thread and the worker thread.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

namespace UpdateDownloader
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// AppVersion appends this suffix to major.minor. When it is null or empty, the assembly's
		/// build number is used instead if it is above zero.
		/// </summary>
		private const string BUILD = "";
		/// <summary>
		/// The values run from 0 to 8 in declared order. The same integer ID is compared against
		/// both enums, and apart from Unknown the two ranges do not overlap with ProductIdv4's
		/// 400-and-up values.
		/// </summary>
		private enum ProductId {Unknown, PerceelManager, ProductManager, BaseManager, MachineManager, FieldManager, Loader, LiveUpdate, UpdateManager };
		private enum ProductIdv4 { Unknown = 0, Loader = 400, UpdateManager = 401, PerceelManager = 402, ObroRixForCCPilot = 403, MachineManager = 404, BaseManager = 405, SlingshotManager = 406, WifiManager = 407, ObroRix = 408 };
		/// <summary>
		/// Used with Invoke so that the connection-check thread can change controls on the UI
		/// thread.
		/// </summary>
		private delegate void SetEnableCallback(Control control, bool enabled);
		private delegate void SetTextCallback(Control control, string text);
		/// <summary>
		/// One software entry from the version XML. Because it is a struct, List.Add stores a copy,
		/// and checkLocalVersions relies on this when it queues a second, Unix-only copy of the
		/// same entry.
		/// </summary>
		private struct Toepassing
		{
			public int ID;
			public string Name;
			public string Path;
			public string Version;
			public string UnixPath;
			public string UnixVersion;
			/// <summary>
			/// Set by checkLocalVersions when the local version is missing or older.
			/// downloadWorker_DoWork gives WindowsUpdate priority when choosing which path to
			/// fetch.
			/// </summary>
			public bool WindowsUpdate;
			public bool UnixUpdate;
		}

		private bool hasInternetAccess;
        /// <summary>
        /// Set when a newer LiveUpdate version exists. It only changes the button text shown when
        /// nothing needs downloading.
        /// </summary>
        private bool sluUpdateAvailable;
		/// <summary>
		/// It is false until the first successful check, and nothing resets it, so every later
		/// Download click starts a download.
		/// </summary>
		private bool versionInfoReceived;
		/// <summary>
		/// Written by the worker thread and read by downloadWorker_ProgressChanged on the UI thread
		/// to label the status bar.
		/// </summary>
		private string installationFile;
		private int downloadSize;
		private Thread thread;
		/// <summary>
		/// A drive root as given by DriveInfo.Name, such as "E:\", so appending "software" yields
		/// "E:\software".
		/// </summary>
		private string usbDrive;

        private XmlDocument docVersions;
		/// <summary>
		/// Used as a queue: the worker removes index 0 only after that entry is saved or skipped.
		/// </summary>
		private List<Toepassing> downloadList;
		private BackgroundWorker downloadWorker;

		public frmMain()
		{
			InitializeComponent();
		}
		
		//user controls and forms
        #region user controls and forms

        private void frmMain_Paint(object sender, PaintEventArgs e)
        {
            // Paints a vertical gradient over the whole form, including the area behind the
            // transparent labels and radio buttons.
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(new RectangleF(0, 0, Width, Height), Color.MidnightBlue, Color.DodgerBlue, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, new RectangleF(0, 0, Width, Height));
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            Text = string.Format("ObroRix Live Update {0}", AppVersion);
            toolStripStatusLabel1.Text = "";

			getUSBDrives(cmbUSBDrive);

			//download worker
			downloadWorker = new BackgroundWorker();
			downloadWorker.WorkerReportsProgress = true;
			downloadWorker.DoWork += new DoWorkEventHandler(downloadWorker_DoWork);
			downloadWorker.ProgressChanged += new ProgressChangedEventHandler(downloadWorker_ProgressChanged);
			downloadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(downloadWorker_RunWorkerCompleted);
		
			//internet check thread
			thread = new Thread(new ThreadStart(checkInternetConnection));
            // The button starts disabled with placeholder text. This thread enables it and
            // relabels it once the connection test finishes.
            thread.Start();
		}

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            getUSBDrives(cmbUSBDrive);
        }

        #endregion

        //internet connection
        #region internet connection

        private void checkInternetConnection()
        {
            try
            {
                // Opening a TCP connection to port 80 and closing it at once serves as the
                // reachability test. Any exception, such as a DNS or connect failure, counts as
                // offline.
                var objTcpClient = new TcpClient("www.updates.example", 80);
                objTcpClient.Close();
                hasInternetAccess = true;				
            }
            catch (Exception)
            {
                hasInternetAccess = false;
            }                       

			SetEnableCallback enableCallback = new SetEnableCallback(setEnable);
			// Invoke is needed because this method runs on the worker thread, and controls may
			// only be changed on the thread that created them.
			this.Invoke(enableCallback, new object[2] { btnDownload, hasInternetAccess });
			string buttonText = (hasInternetAccess ? "Check for new versions" : "OFF-LINE");
			SetTextCallback textCallback = new  SetTextCallback(setText);
			this.Invoke(textCallback, new object[2] { btnDownload, buttonText });	
        }

		private static void setText(Control control, string text)
		{
			control.Text = text;
		}

		private static void setEnable(Control control, bool enabled)
		{
			control.Enabled = enabled;
		}
		
		#endregion

		//user controls and forms
		#region user controls and forms
		
		private void btnDownload_Click(object sender, EventArgs e)
        {
			if (cmbUSBDrive.SelectedItem == null)
			{
				MessageBox.Show("Please insert a USB drive into a free USB port.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The combo box is bound to a list of USBDrive structs, so SelectedItem is unboxed to
			// read the drive root.
			usbDrive = ((USBDrive)cmbUSBDrive.SelectedItem).Drive;

			if (!versionInfoReceived)
			{
				getVersionInfoFile();
				checkLocalVersions();

				// This must follow checkLocalVersions, because that method's finally block
				// re-enables the button unconditionally. Here it is disabled again when the list
				// is empty.
				btnDownload.Enabled = (downloadList.Count > 0);
				switch (downloadList.Count)
				{
					case 0:
                        // For example, a newer LiveUpdate with nothing else to fetch gives zero
                        // entries and the "First install the update!" text.
                        btnDownload.Text = sluUpdateAvailable ? "First install the update!" : "Your USB drive is up-to-date";
						break;
					case 1:
						btnDownload.Text = "Download 1 file";
						break;
					default:
						btnDownload.Text = string.Format("Download {0} file(s)", downloadList.Count);
						break;
				}

				versionInfoReceived = true;
			}
			else
			{
				btnDownload.Enabled = false;
				// A single run downloads only the first queued file.
				// downloadWorker_RunWorkerCompleted restarts the worker for the rest.
				downloadWorker.RunWorkerAsync();
			}
        }

		private void btnCleanDisk_Click(object sender, EventArgs e)
		{
			// Reuses the drive chosen at the last Download click if there was one; otherwise it
			// takes the current selection.
			if(string.IsNullOrEmpty(usbDrive))
			{
				if (cmbUSBDrive.SelectedItem == null) return;
				usbDrive = ((USBDrive) cmbUSBDrive.SelectedItem).Drive;
			}
			string directory = string.Format("{0}software\\", usbDrive);
			if (!Directory.Exists(directory))
			{
				MessageBox.Show("There's nothing to delete.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			DialogResult dialog = MessageBox.Show("All files will be deleted.", "Information", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
			if (dialog == DialogResult.OK)
			{
				// Only top-level files in the software folder are deleted. Subfolders and their
				// contents are left in place.
				string[] files = Directory.GetFiles(directory);
				for (int i = 0; i < files.Length; i++)
				{
					File.Delete(files[i]);
				}
			}
		}
		
		//struct for holding filesystem informations: Drive name, label and mounting point.
		private struct USBDrive
		{
			public string Label { get; set; }
			public string Drive { get; set; }
		}

		//Populate USBDrive combobox with (new) information.
		private static void getUSBDrives(ComboBox comboBox)
		{
			// Setting DataSource replaces the items and resets the selection, so the old index is
			// saved first and restored afterwards.
			int selectedIndex = comboBox.SelectedIndex;

			List<USBDrive> list = new List<USBDrive>();
			DriveInfo[] drives = DriveInfo.GetDrives();
			for (int i = 0; i < drives.Length; i++)
			{
				DriveInfo drive = drives[i];

				// Drives that are not ready, not removable, or whose name contains "C:" are left
				// out.
				if (!drive.IsReady || drive.DriveType != DriveType.Removable || drive.Name.ToUpper().IndexOf("C:") >= 0)
					continue;

				USBDrive device = new USBDrive()
				{
					Label = string.Format("{0} ({1})", drive.VolumeLabel, drive.Name.Replace("\\", "")),
					Drive = drive.Name
				};
				list.Add(device);
			}
			comboBox.DataSource = list;
			comboBox.DisplayMember = "Label";
			comboBox.ValueMember = "Drive";
			// The old index is restored only if it still fits. For example, index 2 with only two
			// drives left leaves the default selection.
			if (selectedIndex != -1 && comboBox.Items.Count > selectedIndex)
				comboBox.SelectedIndex = selectedIndex;
		}

		#endregion

		//xml data
		#region xml data
		
		//Load xml file containing version information and filepath
		private void getVersionInfoFile()
		{
			// The selected radio button decides which version list is fetched. The whole document
			// is read synchronously on the UI thread.
			string url = (rdbMIVATIX3.Checked ? "http://download.updates.example/software_versions.xml" : "http://download.updates.example/viper_versions.xml");
            using (System.Net.WebClient webClient = new System.Net.WebClient())
            using (Stream stream = webClient.OpenRead(url))
            using (StreamReader stmReader = new StreamReader(stream))
            {
                docVersions = new XmlDocument();
                docVersions.Load(stmReader);
            }
        }

		//Compare local versions with remote versions
		private void checkLocalVersions()
		{
            // A fresh list is built on every check, so entries from an earlier check are dropped.
            downloadList = new List<Toepassing>();

			try
			{        
				btnDownload.Enabled = false;

				#region Check software versions
				XmlNodeList softwareNodes = docVersions.SelectNodes("versions/software");
				if (softwareNodes != null)
				{
					foreach (XmlNode node in softwareNodes)
					{
						Toepassing toepassing = new Toepassing();
						// The ID is read from the first attribute by position, whatever that
						// attribute's name is.
						toepassing.ID = int.Parse(node.Attributes[0].InnerText);
						toepassing.Name = node.SelectSingleNode("description").InnerText;
						toepassing.Version = node.SelectSingleNode("version").InnerText;
						toepassing.Path = node.SelectSingleNode("path").InnerText;		
						XmlNode unixNode = node.SelectSingleNode("unix/path");
						if (unixNode != null)
							toepassing.UnixPath = unixNode.InnerText;
						unixNode = node.SelectSingleNode("unix/version");
						if (unixNode != null)
							toepassing.UnixVersion = unixNode.InnerText;
						// A malformed version string throws here. The catch below then stops the
						// loop but keeps the entries already queued.
						Version remoteVersion = new Version(toepassing.Version);
						Version localVersion = getLocalVersion(toepassing.Name, "*.exe");
						// A null local version means no matching file was found, so the product is
						// queued.
						toepassing.WindowsUpdate = (localVersion == null || localVersion.CompareTo(remoteVersion) < 0);
						if (!string.IsNullOrEmpty(toepassing.UnixVersion))
						{
							Version remoteUnixVersion = new Version(toepassing.UnixVersion);
							Version localUnixVersion = getLocalVersion(toepassing.Name, "*.tar.gz");
							toepassing.UnixUpdate = (localUnixVersion == null || localUnixVersion.CompareTo(remoteUnixVersion) < 0);
						}
						if (toepassing.WindowsUpdate || toepassing.UnixUpdate)
						{
							// Only these IDs are queued. Others, such as ProductId.FieldManager or
							// ProductIdv4.ObroRixForCCPilot, are compared but never downloaded.
							if (toepassing.ID == (int)ProductId.MachineManager
                            || toepassing.ID == (int)ProductIdv4.MachineManager
                            || toepassing.ID == (int)ProductId.PerceelManager
                            || toepassing.ID == (int)ProductIdv4.PerceelManager
                            || toepassing.ID == (int)ProductId.UpdateManager
                            || toepassing.ID == (int)ProductIdv4.UpdateManager
                            || toepassing.ID == (int)ProductId.BaseManager
                            || toepassing.ID == (int)ProductIdv4.BaseManager
                            || toepassing.ID == (int)ProductId.Loader
                            || toepassing.ID == (int)ProductIdv4.Loader
                            || toepassing.ID == (int)ProductIdv4.ObroRix
                            || toepassing.ID == (int)ProductIdv4.SlingshotManager
                            || toepassing.ID == (int)ProductIdv4.WifiManager) {
								if (toepassing.WindowsUpdate) 
								{
									downloadList.Add(toepassing);
								}									
								// An entry needing both updates is queued twice. The first copy is
								// added with both flags still set, so the worker fetches its .exe.
								// The second copy has its Windows fields cleared, so the worker
								// fetches its .tar.gz.
								if (toepassing.UnixUpdate) 
								{
									toepassing.WindowsUpdate = false;
									toepassing.Path = string.Empty; 
									toepassing.Version = string.Empty; 
									downloadList.Add(toepassing);
								}
							}
						}
                        // ID 7 describes this program itself. If the running assembly is older, a
                        // link dialog is shown and sluUpdateAvailable is set.
                        if (toepassing.ID == (int) ProductId.LiveUpdate)
						{
							if (Assembly.GetExecutingAssembly().GetName().Version.CompareTo(remoteVersion) < 0)
							{
								frmLinkMessage form = new frmLinkMessage(toepassing.Path, toepassing.Version);
								form.ShowDialog();
                                sluUpdateAvailable = true;
							}
						}
					}
				}
				#endregion
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
                // Runs even after an error. btnDownload_Click then sets the final enabled state
                // from the list count.
                btnDownload.Enabled = true;
			}
		}
		
		//Searches USB device for local product versions
		private Version getLocalVersion(string productName, string searchPattern)
		{
			// Stays null when the software folder is missing or no file matches, which callers
			// treat as "not installed".
			Version resultVersion = null;
			DirectoryInfo directory = new DirectoryInfo(string.Format("{0}software", usbDrive));
			if (Directory.Exists(directory.FullName))
			{
				// "Machine Manager" becomes "machinemanager". It is then matched as a
				// case-sensitive substring of each file name.
				productName = productName.ToLower();
				productName = productName.Replace(" ", "");
				FileInfo[] files = directory.GetFiles(searchPattern);
				for (int i = 0; i < files.Length; i++)
				{
					FileInfo file = files[i];
					
					if (file.Name.Contains(productName))
					{
						// This cuts off the pattern's length minus one, which is the extension.
						// "install-machinemanager-4.1.2.exe" with "*.exe" loses 4 characters and
						// gives "install-machinemanager-4.1.2".
						string fileName = file.Name.Remove(file.Name.Length - searchPattern.Length + 1);
						int index = fileName.LastIndexOf("-");
						// The text after the last hyphen becomes the version string, "4.1.2" in
						// the example above.
						string versionString = fileName.Substring(index + 1, fileName.Length - index - 1);
						try
						{
							Version fileVersion = new Version(versionString);
							if(resultVersion == null) resultVersion = fileVersion;
							// Across several matching files, the highest version is kept.
							if(fileVersion.CompareTo(resultVersion) > 0) resultVersion = fileVersion;
						}
						catch(Exception)
						{
							// A file whose name does not end in a parsable version is ignored and
							// does not count as installed.
							Console.WriteLine("Invalid installation file: " + file.Name);
						}						
					}
				}
			}
			return resultVersion;
		}

		#endregion

		//downloader thread
		#region downloader
				
		//Perform download of the missing files to the usb drive
		private void downloadWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			if (downloadList.Count == 0) return;

			// Only the head entry is handled per run. It is removed on success or when it has no
			// path, and left in place when the download fails.
			Toepassing toepassing = downloadList[0];
			//If no download path is given remove it from the list
			if(toepassing.WindowsUpdate && string.IsNullOrEmpty(toepassing.Path))
			{
				downloadList.RemoveAt(0);
			}
			else if (toepassing.UnixUpdate && string.IsNullOrEmpty(toepassing.UnixPath))
			{
				downloadList.RemoveAt(0);
			}
			else
			{
				//Determine local filename
				string localDirectory = string.Format("{0}software\\", usbDrive);
				string fileUrl;
				string versionString;
				string extension;
				// WindowsUpdate takes priority, so the first of the two queued copies of an entry
				// fetches the .exe.
				if (toepassing.WindowsUpdate)
				{
					fileUrl = toepassing.Path;
					versionString = toepassing.Version;
					extension = ".exe";
				}
				else
				{
					fileUrl = toepassing.UnixPath;
					versionString = toepassing.UnixVersion;
					extension = ".tar.gz";
				}

				string fileName;
				// Names follow the "prefix-version.extension" shape that getLocalVersion parses by
				// taking the text after the last hyphen.
				switch (toepassing.ID)
				{
					case (int)ProductId.PerceelManager:
					case (int)ProductIdv4.PerceelManager:
						fileName = "install-perceelmanager-" + versionString + extension;
						break;
					case (int)ProductId.MachineManager:
					case (int)ProductIdv4.MachineManager:
						fileName = "install-machinemanager-" + versionString + extension;
						break;
					case (int)ProductId.BaseManager:
					case (int)ProductIdv4.BaseManager:
						fileName = "install-basemanager-" + versionString + extension;
						break;
					case (int)ProductId.UpdateManager:
					case (int)ProductIdv4.UpdateManager:
						fileName = "install-updatemanager-" + versionString + extension;
						break;
                    case (int)ProductIdv4.ObroRix:
                        fileName = "install-obrorix-" + versionString + extension;
                        break;
					case (int)ProductIdv4.SlingshotManager:
						fileName = "install-slingshotmanager-" + versionString + extension;
						break;
					case (int)ProductIdv4.WifiManager:
						fileName = "install-wifimanager-" + versionString + extension;
						break;
					case (int)ProductId.Loader:
					case (int)ProductIdv4.Loader:
						// For example, "2.15.3" is saved as "loader-2.15.3.zip", while "2.16.0" or
						// later becomes "install-loader-2.16.0" plus the extension.
						Version version = new Version(versionString);
						if(version >= new Version("2.16.0")) fileName = "install-loader-" + versionString + extension;
						else fileName = "loader-" + versionString + ".zip";
						break;
					default:
						fileName ="unsupported-app-" + toepassing.ID;
						break;
				}
				
				string fullName = string.Format("{0}{1}", localDirectory, fileName);

				//Check if software directory exists and create is when necessary
				if(!Directory.Exists(localDirectory))
					Directory.CreateDirectory(localDirectory);
				try
				{
					// Resets the bar to zero before the size request.
					downloadWorker.ReportProgress(0);

					//Retrieve file size
					WebRequest request = WebRequest.Create(fileUrl);
					// For FTP, the first request only asks for the size, and the file is fetched
					// by a second RETR request. For HTTP, the same response supplies both the
					// length and the body.
					if(fileUrl.IndexOf("ftp://") > -1) request.Method = "SIZE";
					WebResponse response = request.GetResponse();
					// ContentLength is -1 when unknown. Any size of zero or below keeps the
					// progress at 0 until the final 100.
					int size = (int)response.ContentLength;
					installationFile = fileName;
					downloadSize = size;
					// Reporting after setting these fields lets downloadWorker_ProgressChanged
					// show the file name and size.
					downloadWorker.ReportProgress(1);
					
					//Open stream
					if(fileUrl.IndexOf("ftp://") > -1)
					{
						response.Close();
						request = WebRequest.Create(fileUrl);
						request.Method = "RETR";
						response = request.GetResponse();
					}
					Stream responseStream = response.GetResponseStream();
					
					//Download data
					MemoryStream memoryStream = new MemoryStream();					
					byte[] buffer = new byte[1024];
					int received;
					int totalReceived = 0;					
					do
					{
						received = responseStream.Read(buffer, 0, buffer.Length);
						if(received > 0)									
						{
							memoryStream.Write(buffer, 0, received);
							totalReceived += received;
							// The multiplication is done in long because a 30,000,000-byte file
							// reaches 3,000,000,000 here, which is above int.MaxValue. Halfway
							// through a 2,048,000-byte file gives 50.
							downloadWorker.ReportProgress(size > 0 ? Math.Min(100, (int)(totalReceived * 100L / size)) : 0);
						}
					} while(received > 0);
					
					downloadWorker.ReportProgress(100);

					//Convert to binary & write to file
					byte[] result = memoryStream.ToArray();
					using (FileStream fileStream = new FileStream(fullName, FileMode.Create))
						fileStream.Write(result, 0, result.Length);
					responseStream.Close();
					memoryStream.Close();
					response.Close();

					// Removal happens only after the file is written, so a failed entry stays at
					// the head for the next attempt.
					downloadList.RemoveAt(0);				
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Setting Cancel makes e.Cancelled true in downloadWorker_RunWorkerCompleted,
					// which stops the chain.
					e.Cancel = true;
				}
			}
		}

		private void downloadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// On failure, the button is re-enabled so that the next click retries from the failed
			// entry.
			if (e.Cancelled || e.Error != null)
			{
				btnDownload.Enabled = true;
			}
			else if (downloadList.Count > 0)
			{
				// Restarting here works because the worker is no longer busy when this event is
				// raised.
				downloadWorker.RunWorkerAsync();
			}
			else
			{
				MessageBox.Show("Finished!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				// The button stays disabled after a full run. A refreshed check needs a restart of
				// the program.
				btnDownload.Text = "Your USB drive is up-to-date";
			}
		}

		private void downloadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (installationFile != null)
                toolStripStatusLabel1.Text = string.Format("{0} ({1:F0} KB)", installationFile, (downloadSize / 1024));

			// Percentages from 0 to 100 match the progress bar's default range.
			toolStripProgressBar1.Value = e.ProgressPercentage;
		}

		#endregion

		#region properties

		public string AppVersion
		{
			get
			{
				Version version = Assembly.GetExecutingAssembly().GetName().Version;
				String build = BUILD;
	            if (String.IsNullOrEmpty(build) && version.Build > 0)
	            {
	                build = "." + version.Build;
	            }
				return String.Format("{0}.{1}{2}", version.Major, version.Minor, build);
			}
		}

		#endregion
	}
}

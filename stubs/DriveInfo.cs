// Stand-in for the USB drives: Mono never reports a removable drive on Linux, so off Windows this class
// takes the place of System.IO.DriveInfo (UpdateDownloader.csproj builds it in there only).
// The environment variable USB_DRIVES lists the folders that stand for plugged-in USB drives, separated
// by the path separator (':' on Linux); a folder that does not exist is a drive that is not ready.
using System;
using System.IO;

namespace UpdateDownloader
{
	internal class DriveInfo
	{
		private readonly string folder;

		private DriveInfo(string folder)
		{
			this.folder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
		}

		public static DriveInfo[] GetDrives()
		{
			string setting = Environment.GetEnvironmentVariable("USB_DRIVES") ?? "";
			string[] folders = setting.Split(new char[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries);
			return Array.ConvertAll(folders, f => new DriveInfo(f));
		}

		public bool IsReady { get { return Directory.Exists(folder); } }

		public DriveType DriveType { get { return DriveType.Removable; } }

		//Ends with the directory separator, as a drive's root does on Windows
		public string Name { get { return folder + Path.DirectorySeparatorChar; } }

		public string VolumeLabel { get { return Path.GetFileName(folder); } }
	}
}

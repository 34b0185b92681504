using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// The update check: reads the published build file, which names the publish date
	/// ("PublishDate=yyyy-MM-dd HH:mm:ss") and the setup file ("SetupFile=url").
	/// </summary>
	public class garrobexWeb
	{
		public static bool NetworkAvailable = false;

		/// <summary>
		/// Returns true when the published build is newer than this program's file. Without a
		/// network it returns false and NetworkAvailable stays false.
		/// </summary>
		public bool CheckForUpdates(string revFileUrl, ref string targetInstall, ref DateTime publishDate)
		{
			NetworkAvailable = false;
			string text;
			try
			{
				WebRequest request = WebRequest.Create(revFileUrl);
				request.Timeout = 10000;
				using (WebResponse response = request.GetResponse())
				using (StreamReader sr = new StreamReader(response.GetResponseStream()))
				{
					text = sr.ReadToEnd();
				}
			}
			catch (Exception)
			{
				return false;
			}
			NetworkAvailable = true;
			foreach (string line in text.Split('\n'))
			{
				string[] pair = line.Trim().Split(new char[] { '=' }, 2);
				if (pair.Length < 2)
					continue;
				if (pair[0] == "PublishDate")
					DateTime.TryParse(pair[1], out publishDate);
				else if (pair[0] == "SetupFile")
					targetInstall = pair[1];
			}
			return targetInstall.Length > 0 && publishDate > File.GetLastWriteTime(Application.ExecutablePath);
		}
	}
}

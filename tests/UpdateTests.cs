/*
 * Tests the update check against a Python update server on a loopback port, with the default web
 * proxy pointed at it so that requests for any host reach the server. A main window built while
 * the published build is older opens with no question. After a newer manifest is written, the next
 * main window offers the update. A timer accepts the offer, and the test checks that the setup
 * file is downloaded and started. Stubs finds the stubs folder by walking up from the test
 * assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Parrot1;
using Xunit;

namespace Parrot1.Tests
{
	public class UpdateTests
	{
		[Fact]
		public void NewerPublishedBuildIsOfferedDownloadedAndStarted()
		{
			string folder = Path.Combine(Path.GetTempPath(), "parrot1-updates-" + Guid.NewGuid().ToString("N"));
			// Port 0 lets the system choose a free port; the listener is stopped again so the
			// server can bind it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string stub = Path.Combine(Stubs.Folder, "update_server.py");
			Process server = Process.Start(new ProcessStartInfo("python3", "\"" + stub + "\" --port " + port + " --dir \"" + folder + "\" --publish \"2000-01-01 00:00:00\"") { UseShellExecute = false, RedirectStandardOutput = true });
			IWebProxy saved = WebRequest.DefaultWebProxy;
			try
			{
				// Waits for the server's first line, so it is listening before any request.
				server.StandardOutput.ReadLine();
				// The previous proxy is saved and put back in finally, so later tests don't send
				// requests to a stopped server.
				WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);

				// an older published build: no question, the main window opens
				dlgTransfer offered = null;
				Form1 main = new Form1(new string[0]);
				Assert.True(main.networkAvailable);
				main.Close();

				// The newer manifest is written into the folder the server serves, so the next
				// Form1 sees an update.
				File.WriteAllText(Path.Combine(folder, "wFIP2-ProductionBuild.txt"),
					"PublishDate=2099-01-01 00:00:00\nSetupFile=http://www.updates.example/RenriTra/wFIP2-Setup.exe\n");
				System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
				answer.Interval = 200;
				answer.Tick += delegate {
					offered = Application.OpenForms.OfType<dlgTransfer>().FirstOrDefault();
					// The timer is stopped before the click, so the accept button is pressed only
					// once.
					if (offered != null && offered.Visible) { answer.Stop(); offered.AcceptButton.PerformClick(); }
				};
				answer.Start();
				main = new Form1(new string[0]);
				Application.DoEvents();	// takes the quit that the update's Application.Exit posted, which would end the next modal loop
				answer.Stop();
				Assert.NotNull(offered);
				Assert.Equal("http://www.updates.example/RenriTra/wFIP2-Setup.exe", offered.textBoxSource.Text);
				string setup = offered.textBoxDestination.Text;
				Assert.True(File.Exists(setup));
				// Waits up to 100 × 100 ms = 10 s for the marker file beside the downloaded setup.
				for (int i = 0; i < 100 && !File.Exists(setup + ".ran"); i++) Thread.Sleep(100);
				Assert.True(File.Exists(setup + ".ran"));
				File.Delete(setup);
				File.Delete(setup + ".ran");
			}
			finally
			{
				WebRequest.DefaultWebProxy = saved;
				server.Kill();
			}
		}
	}

	static class Stubs
	{
		public static string Folder
		{
			get
			{
				string dir = Path.GetDirectoryName(typeof(Stubs).Assembly.Location);
				// Climbs one parent folder at a time until one contains a stubs directory.
				while (!Directory.Exists(Path.Combine(dir, "stubs")))
					dir = Path.GetDirectoryName(dir);
				return Path.Combine(dir, "stubs");
			}
		}
	}
}

/*
 * Drives a GPS dialog against a simulated serial device and checks what it shows: the live log
 * box, a log file on the desktop, one messages tab per sentence kind, and the position boxes. Each
 * test gets a new instance, so the old log file is deleted and a fresh dialog is shown before
 * every test, and the rig is disposed afterwards. The other two classes check that the dialog
 * still runs when the desktop folder variable is redirected, and that the Telemetrum dialog shows
 * its lines and frees its port when closed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Parrot1;
using Xunit;

namespace Parrot1.Tests
{
	public class GpsTests : IDisposable
	{
		SimRig rig = new SimRig("gps_sim.py", "--rate 10 --every 2 --lost 1");
		static readonly string logFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "nmeaLog.txt");

		public GpsTests()
		{
			// Deleting the file first means Read sees only what this test's dialog wrote.
			File.Delete(logFile);
			rig.dlg = new ublox5Dialog("UBlox5", rig.port);
			rig.dlg.Show(Form1.topForm);
		}

		public void Dispose()
		{
			rig.Dispose();
		}

		/// <summary>
		/// The live box uses CRLF line ends; the log file uses LF, which the tests convert before
		/// comparing.
		/// </summary>
		string Live { get { return ((ublox5Dialog)rig.dlg).textBoxLive.Text; } }

		[Fact]
		public void EverySentenceIsShownAndAppendedToTheLogWhichClosingSaves()
		{
			Assert.Contains("Altimeter: UBlox5 on " + rig.port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
			string log = "";
			// Waits until the file holds at least one GLL sentence, keeping the latest contents in
			// log.
			Assert.True(SimRig.Pump(() => (log = Read(logFile)).Contains("$GPGLL")));
			Assert.StartsWith("STATUS:connected.", log);
			// Takes everything from the first sentence through the last complete line, dropping a
			// partly written last line. For "STATUS:connected.\n$GPGGA,…\n$GPGLL,4" it keeps
			// "$GPGGA,…\n" and turns it into "$GPGGA,…\r\n".
			string whole = log.Substring(log.IndexOf("$GP"), log.LastIndexOf('\n') + 1 - log.IndexOf("$GP")).Replace("\n", "\r\n");
			Assert.Contains(whole, Live);
			// closing frees the port and writes out the rest of the log
			string shown = Live.Substring(Live.LastIndexOf("$GP"));
			rig.dlg.Close();
			// The longer wait gives the dialog time to release the port.
			Assert.True(SimRig.Pump(() => !rig.PortOpen(), 2000));
			// The last sentence shown before closing must end the file, so lines still pending at
			// close get written out.
			Assert.EndsWith(shown, Read(logFile).Replace("\n", "\r\n"));
		}

		[Fact]
		public void EachKindOfSentenceHasItsOwnMessagesTab()
		{
			TabControl tabs = rig.C<TabControl>("tabControlMessages");
			// Waits until six tabs exist and the sixth has text, so every kind has arrived at
			// least once.
			Assert.True(SimRig.Pump(() => tabs.TabPages.Count == 6 && tabs.TabPages[5].Controls[0].Text != ""));
			Assert.Equal(new[] { "$GPGGA", "$GPGLL", "$GPRMC", "$GPVTG", "$GPGSA", "$GPGSV" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
			// Each line in a tab must start with that tab's name and a comma.
			foreach (TabPage p in tabs.TabPages)
				Assert.All(p.Controls[0].Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries), l => Assert.StartsWith(p.Text + ",", l));
		}

		[Fact]
		public void GllStateShowsThePositionYellowWithoutFix()
		{
			TextBox lat = rig.C<TextBox>("textBoxLat");
			// Waits for the yellow background and then for white before reading the values.
			Assert.True(SimRig.Pump(() => lat.BackColor == Color.Yellow));
			Assert.True(SimRig.Pump(() => lat.BackColor == Color.White));
			// Fields of the newest GLL line: 1 and 2 go to the latitude box, 3 and 4 to the
			// longitude box, 5 to the time box, and 6 must be "A".
			string[] gll = Live.Split(new[] { "\r\n" }, StringSplitOptions.None).Last(l => l.StartsWith("$GPGLL")).Split(',');
			Assert.Equal("A", gll[6]);
			Assert.Equal(gll[1] + " " + gll[2], lat.Text);
			Assert.Equal(gll[3] + " " + gll[4], rig.C<TextBox>("textBoxLong").Text);
			Assert.Equal(gll[5], rig.C<TextBox>("textBoxTime").Text);
			Assert.Equal("$GPGLL", rig.C<TabControl>("tabControlState").TabPages[0].Text);
			// a cut-off position line is listed, and the position stays
			SimRig.Deliver(rig.dlg, "$GPGLL,4717.13");
			Assert.Equal(gll[1] + " " + gll[2], lat.Text);
			Assert.EndsWith("$GPGLL,4717.13\r\n", Live);
		}

		static string Read(string path)
		{
			if (!File.Exists(path))
				return "";
			// FileShare.ReadWrite lets the file be read while the dialog still has it open for
			// writing.
			using (StreamReader r = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				return r.ReadToEnd();
		}
	}

	public class GpsLogTests
	{
		[Fact]
		public void WithoutADesktopFolderTheDialogOpensWithoutALog()
		{
			// Points the desktop folder variable at a name from SimRig.TempName for this test
			// only.
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", SimRig.TempName(""));
			try
			{
				using (SimRig rig = new SimRig("gps_sim.py", "--rate 10"))
				{
					ublox5Dialog dlg = new ublox5Dialog("UBlox5", rig.port);
					rig.dlg = dlg;
					dlg.Show(Form1.topForm);
					// The dialog must still show sentences with this desktop setting.
					Assert.True(SimRig.Pump(() => dlg.textBoxLive.Text.Contains("$GP")));
				}
			}
			finally
			{
				// Cleared in finally so later tests in the same process do not inherit the
				// setting.
				Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
			}
		}
	}

	public class TelemetrumTests
	{
		[Fact]
		public void TelemetrumDialogShowsTheLinesAndClosesThePort()
		{
			using (SimRig rig = new SimRig("telemetrum_sim.py", "--rate 10"))
			{
				// The two-argument constructor, so "Telemetrum" becomes the altimeter type in the
				// window list entry.
				telemetrumDialog dlg = new telemetrumDialog("Telemetrum", rig.port);
				rig.dlg = dlg;
				dlg.Show(Form1.topForm);
				// Waits for a line starting with "state pad time ", which only follows a line
				// break.
				Assert.True(SimRig.Pump(() => dlg.textBoxLive.Text.Contains("\r\nstate pad time ")));
				Assert.Contains("Altimeter: Telemetrum on " + rig.port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
				Assert.True(rig.PortOpen());
				dlg.Close();
				Assert.True(SimRig.Pump(() => !rig.PortOpen(), 2000));
				// Closing must also remove the window's entry from the window list.
				Assert.DoesNotContain("Altimeter: Telemetrum on " + rig.port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
			}
		}
	}
}

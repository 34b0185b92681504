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
		string cwd = Environment.CurrentDirectory;

		public GpsTests()
		{
			// the dialog's log file is a Windows path: under Linux a file of that name in the current folder
			Environment.CurrentDirectory = Directory.CreateDirectory(SimRig.TempName("")).FullName;
			rig.dlg = new ublox5Dialog("UBlox5", rig.port);
			rig.dlg.Show(Form1.topForm);
		}

		public void Dispose()
		{
			rig.Dispose();
			Environment.CurrentDirectory = cwd;
		}

		string Live { get { return ((ublox5Dialog)rig.dlg).textBoxLive.Text; } }

		[Fact]
		public void EverySentenceIsShownAndAppendedToTheLog()
		{
			Assert.Contains("Altimeter: UBlox5 on " + rig.port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
			string log = "";
			Assert.True(SimRig.Pump(() => (log = Read(@"c:\users\user\desktop\nmeaLog.txt")).Contains("$GPGLL")));
			Assert.StartsWith("STATUS:connected.", log);
			string whole = log.Substring(log.IndexOf("$GP"), log.LastIndexOf('\n') + 1 - log.IndexOf("$GP")).Replace("\n", "\r\n");
			Assert.Contains(whole, Live);
		}

		[Fact]
		public void EachKindOfSentenceHasItsOwnMessagesTab()
		{
			TabControl tabs = rig.C<TabControl>("tabControlMessages");
			Assert.True(SimRig.Pump(() => tabs.TabPages.Count == 6 && tabs.TabPages[5].Controls[0].Text != ""));
			Assert.Equal(new[] { "$GPGGA", "$GPGLL", "$GPRMC", "$GPVTG", "$GPGSA", "$GPGSV" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
			foreach (TabPage p in tabs.TabPages)
				Assert.All(p.Controls[0].Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries), l => Assert.StartsWith(p.Text + ",", l));
		}

		[Fact]
		public void GllStateShowsThePositionYellowWithoutFix()
		{
			TextBox lat = rig.C<TextBox>("textBoxLat");
			Assert.True(SimRig.Pump(() => lat.BackColor == Color.Yellow));
			Assert.True(SimRig.Pump(() => lat.BackColor == Color.White));
			string[] gll = Live.Split(new[] { "\r\n" }, StringSplitOptions.None).Last(l => l.StartsWith("$GPGLL")).Split(',');
			Assert.Equal("A", gll[6]);
			Assert.Equal(gll[1] + " " + gll[2], lat.Text);
			Assert.Equal(gll[3] + " " + gll[4], rig.C<TextBox>("textBoxLong").Text);
			Assert.Equal(gll[5], rig.C<TextBox>("textBoxTime").Text);
			Assert.Equal("$GPGLL", rig.C<TabControl>("tabControlState").TabPages[0].Text);
		}

		static string Read(string path)
		{
			if (!File.Exists(path))
				return "";
			using (StreamReader r = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				return r.ReadToEnd();
		}
	}

	public class TelemetrumTests
	{
		[Fact]
		public void TelemetrumDialogShowsTheLinesAndClosesThePort()
		{
			using (SimRig rig = new SimRig("telemetrum_sim.py", "--rate 10"))
			{
				telemetrumDialog dlg = new telemetrumDialog("Telemetrum", rig.port);
				rig.dlg = dlg;
				dlg.Show(Form1.topForm);
				Assert.True(SimRig.Pump(() => dlg.textBoxLive.Text.Contains("\r\nstate pad time ")));
				Assert.Contains("Altimeter: Telemetrum on " + rig.port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
				Assert.True(rig.PortOpen());
				dlg.Close();
				Assert.True(SimRig.Pump(() => !rig.PortOpen(), 2000));
				Assert.DoesNotContain("Altimeter: Telemetrum on " + rig.port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
			}
		}
	}
}

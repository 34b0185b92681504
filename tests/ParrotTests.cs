/*
 * Drives the Parrot dialog end to end: most tests start the Python simulator, which prints the
 * serial port on its first output line, open parrotDialog on it, and then click buttons and check
 * the live log, bank labels, configuration boxes and files written. Message boxes and file dialogs
 * opened by the handlers are answered by a timer from a queue that Click fills just before each
 * click, while Pump runs the message loop until a condition holds. A few tests feed lines straight
 * to the dialog or call its private driver methods through reflection against a pseudo-terminal.
 * Dispose closes the windows a test may leave and deletes the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Parrot1;
using Xunit;
using static Parrot1.Tests.SimRig;

namespace Parrot1.Tests
{
	// The Parrot dialog as Altimeter > Connect... opens it, worked against stubs/parrot_sim.py.
	public class ParrotTests : IDisposable
	{
		/// <summary>
		/// Each test gets its own instance, so a fresh main window is created per test and closed
		/// in Dispose.
		/// </summary>
		readonly Form1 main = new Form1(new string[0]);
		Process sim;
		string port;
		parrotDialog dlg;
		// Answers for the message boxes ("Yes"/"No") and file dialogs (a path) the handlers open.
		readonly Queue<string> answers = new Queue<string>();
		readonly System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();
		readonly string dir = Path.Combine(Path.GetTempPath(), "parrot-tests-" + Guid.NewGuid().ToString("N"));

		public ParrotTests()
		{
			Directory.CreateDirectory(dir);
			main.Show();
			answerer.Interval = 100;
			// Skips non-modal and hidden forms and the progress window; a button whose text
			// matches the head of the queue is clicked, otherwise the form is taken to be a file
			// dialog and the head is typed as the path before Save or Open is clicked.
			answerer.Tick += delegate {
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (answers.Count == 0 || !f.Modal || !f.Visible || f is dlgProgress)
						continue;
					Button b = All(f).OfType<Button>().FirstOrDefault(x => x.Text == answers.Peek());
					if (b == null)
					{
						All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = answers.Peek();
						b = All(f).OfType<Button>().First(x => x.Text == "Save" || x.Text == "Open");
					}
					// Dequeued before the click so that a tick running while the clicked handler
					// is still busy sees the next answer, not this one.
					answers.Dequeue();
					b.PerformClick();
				}
			};
			answerer.Start();
		}

		public void Dispose()
		{
			answerer.Stop();
			if (dlg != null && !dlg.IsDisposed)
				dlg.Close();
			foreach (parrotGraph g in Application.OpenForms.OfType<parrotGraph>().ToArray())
				g.Close();
			main.Close();
			if (sim != null)
				sim.Kill();
			Directory.Delete(dir, true);
		}

		T C<T>(string name) where T : Control
		{
			// Searches the dialog's whole control tree; a missing name throws from the [0] index
			// rather than returning null.
			return (T)dlg.Controls.Find(name, true)[0];
		}

		static bool Pump(Func<bool> done, int seconds = 30)
		{
			// Returns done() once more at the end so the caller can assert on it; with a condition
			// that is never true it serves as a wait that keeps the message loop running, as in
			// Pump(() => false, 1).
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			return done();
		}

		static string[] Lines(string file)
		{
			// Opened with FileShare.ReadWrite so the file can be read while the dialog still holds
			// it for writing; empty entries, including the one after a trailing newline, are
			// dropped.
			using (StreamReader r = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				return r.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}

		int Count(string text)
		{
			// Regex.Escape makes the text match literally, so dots and angle brackets in messages
			// such as "<valid>" count as plain characters.
			return Regex.Matches(C<TextBox>("textBoxLive").Text, Regex.Escape(text)).Count;
		}

		void Click(string button, params string[] replies)
		{
			// The replies are queued before the click because the handler may open its first
			// message box or file dialog at once.
			foreach (string r in replies)
				answers.Enqueue(r);
			Button b = C<Button>(button);
			// The button's tab page is selected first: PerformClick only raises Click on a button
			// that can be selected, which a button on a hidden page is not.
			C<TabControl>("tabCfg").SelectedTab = All(dlg).OfType<TabPage>().First(t => t.Contains(b));
			b.PerformClick();
		}

		// Starts the simulator and connects as Form1.connectToolStripMenuItem_Click does, up to wait mode.
		void Connect(string simArgs = "")
		{
			// The first line the simulator writes is read as the port name the dialog then opens.
			sim = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Stubs.Folder, "parrot_sim.py") + "\" --period 0.1 " + simArgs) { UseShellExecute = false, RedirectStandardOutput = true });
			port = sim.StandardOutput.ReadLine();
			dlg = new parrotDialog("Parrot", port);
			dlg.Show(main);
			// One "Entering wait mode..." line marks the end of the connection sequence; later
			// tests wait for the count to reach 2 after a job returns the dialog to wait mode.
			Assert.True(Pump(() => Count("Entering wait mode...") == 1));
		}

		[Fact]
		public void ConnectChecksBanksReadsConfigurationAndShowsLiveReadings()
		{
			// apogee output box 1 cleared: the program string holds a character above 0x7F
			Connect("--apogee 1500 --config \"\u00F6hrJvZ@T@rNT\"");
			Assert.Contains("Altimeter: Parrot on " + port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
			// With one --apogee value only bank 1 holds a flight, so only the first of the five
			// flight labels is enabled.
			Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(1, 5).Select(i => C<Label>("lblFlight" + i).Enabled));
			Assert.Equal(1, Count("<valid>"));
			Assert.Equal(4, Count("<empty>"));
			Assert.False(C<CheckBox>("ckApogee1").Checked);
			Assert.Equal("1.60", C<TextBox>("textBoxUserTime").Text);
			C<TabControl>("tabCfg").SelectedTab = C<TabPage>("tabPageProg");
			Assert.Equal("\u00F6hrJvZ@T@rNT", C<TextBox>("textBoxProgString").Text);
			Assert.Equal("2000", C<DataGridView>("dataGridCal")[1, 1].Value);
			Assert.StartsWith("0.000\t", C<TextBox>("textBoxBank0").Text);
			Assert.True(Pump(() => C<TextBox>("textBoxAvgTemperature").Text.Length > 0));
			Assert.Equal("68.4", C<TextBox>("textBoxLiveTemperature").Text);
		}

		[Fact]
		public void ProgramSendsTheChangedSettingsAndReadsThemBack()
		{
			Connect();
			C<TextBox>("textBoxUserTime").Text = "1.60";
			C<CheckBox>("ckApogee1").Checked = false;
			Click("btnProgram", "Yes");
			Assert.True(Pump(() => Count("Entering wait mode...") == 2));
			Assert.Equal(1, Count("Programming configuration string \u00F6hrJvZ@T@rNT...<complete>"));
			Assert.Equal(1, Count("Programming configuration string"));
			// the view goes back to the configuration tab
			Assert.Same(C<TabPage>("tabPageCfg"), C<TabControl>("tabCfg").SelectedTab);
			// the settings shown now are those read back from the altimeter
			Assert.Equal("1.60", C<TextBox>("textBoxUserTime").Text);
			Assert.False(C<CheckBox>("ckApogee1").Checked);
		}

		[Fact]
		public void ResetRestoresTheFactoryConfiguration()
		{
			Connect("--config VhrJvZ@T@rNT");
			Assert.Equal("1.60", C<TextBox>("textBoxUserTime").Text);
			// The two replies answer, in order, the two message boxes that reset opens.
			Click("btnReset", "No", "Yes");
			Assert.True(Pump(() => Count("Entering wait mode...") == 2));
			// After reset the dialog shows the values read back, which differ from the 1.60 the
			// simulator started with.
			Assert.Equal("0.96", C<TextBox>("textBoxUserTime").Text);
			Assert.False(C<CheckBox>("ckApogee2").Checked);
			Assert.Equal("8593", C<TextBox>("textBoxLaunchSiteAltitude").Text);
		}

		[Fact]
		public void DownloadWritesTheFlightToTheChosenFileAndOpensItsGraph()
		{
			Connect("--apogee 1500 3200");
			int[] lowest = new int[2];
			for (int n = 1; n <= 2; n++)
			{
				// Each bank goes to its own file; the path reply answers the save dialog the
				// download button opens.
				string file = Path.Combine(dir, "flight" + n + ".FIPa");
				Click("btnDownload" + n, file);
				string[] lines = Lines(file);
				Assert.StartsWith("0.000\t", lines[0]);
				// The last line is the end marker: after the time field come six -1 fields and the
				// bank number.
				Assert.Equal("-1\t-1\t-1\t-1\t-1\t-1\t" + n, string.Join("\t", lines.Last().Split('\t').Skip(1)));
				// status bits: liftoff, burnout, apogee detect, apogee, main and 3rd fired
				Assert.Equal("63", lines[lines.Length - 2].Split('\t')[4]);
				// Minimum of field 6 over the data lines, leaving out the end marker whose -1
				// would otherwise be the minimum.
				lowest[n - 1] = lines.Take(lines.Length - 1).Min(l => int.Parse(l.Split('\t')[6]));
				Assert.Contains("Flight: " + Path.GetFileName(file), Form1.dlgWind.listBoxWindows.Items.Cast<string>());
				Assert.Single(Application.OpenForms.OfType<parrotGraph>(), g => g.MdiParent == main && g.Visible);
				Application.OpenForms.OfType<parrotGraph>().Single(g => g.MdiParent == main).Close();
				// the download dialog has ended: the other windows work again; the graph hid the
				// altimeter, which the window list brings back
				Assert.True(main.Enabled && dlg.Enabled);
				// Selecting the altimeter entry in the window list shows the dialog again before
				// the next bank's button is clicked.
				Form1.dlgWind.listBoxWindows.SelectedItem = "Altimeter: Parrot on " + port;
			}
			// Bank 2 was flown with the higher --apogee value (3200 against 1500) and must reach
			// the lower minimum in field 6.
			Assert.True(lowest[1] < lowest[0]);
		}

		[Fact]
		public void EraseEmptiesTheBank()
		{
			Connect("--apogee 1500 900");
			Click("btnErase1", "Yes");
			Assert.True(Pump(() => Count("Entering wait mode...") == 2));
			Assert.Equal(1, Count("<erased>"));
			Assert.False(C<Label>("lblFlight1").Enabled);
			Assert.True(C<Label>("lblFlight2").Enabled);
		}

		[Fact]
		public void CaptureWritesLiveLinesUntilStopped()
		{
			Connect();
			string file = Path.Combine(dir, "live.FIPa");
			// The first click of button12 asks for the capture file and starts writing live lines;
			// the second, answered "Yes", stops it.
			Click("button12", file);
			Assert.True(Pump(() => File.Exists(file) && Lines(file).Length >= 3));
			Click("button12", "Yes");
			Assert.Equal("", C<TextBox>("textBoxCaptureFile").Text);
			string[] lines = Lines(file);
			// Waits one second with messages pumped, then checks that no further lines were
			// written after the stop.
			Pump(() => false, 1);
			Assert.Equal(lines.Length, Lines(file).Length);
			float[] times = lines.Select(l => float.Parse(l.Split('\t')[0], CultureInfo.InvariantCulture)).ToArray();
			Assert.All(lines, l => Assert.EndsWith("\t0", l));
			// Comparing with a sorted copy checks that the time fields never decrease.
			Assert.Equal(times.OrderBy(t => t), times);
		}

		[Fact]
		public void ConfigurationFileSavesAndLoadsAndTheLaunchAltitudeIsKept()
		{
			// The launch site altitude is kept in the program's ini file, so its current value is
			// saved here and written back in finally.
			string saved = Form1.GetMyIni("Altimeter", "LaunchSiteAltitude");
			try
			{
				Connect();
				string file = Path.Combine(dir, "test.ParrotCfg");
				C<TextBox>("textBoxLaunchSiteAltitude").Text = "1000";
				C<CheckBox>("ckApogee2").Checked = true;
				Click("btnConfigSave", file);
				Assert.Contains("Apogee=" + (0x7668 & ~0x2000), File.ReadAllLines(file));
				C<CheckBox>("ckApogee2").Checked = false;
				Click("btnConfigLoad", file);
				Assert.True(C<CheckBox>("ckApogee2").Checked);
				dlg.Close();
				// A dialog with an empty port has no device; the altitude it shows is the one kept
				// from the dialog before.
				dlg = new parrotDialog("Parrot", "");
				dlg.Show(main);
				Assert.Equal("1000", C<TextBox>("textBoxLaunchSiteAltitude").Text);
			}
			finally
			{
				// An empty saved value is not written back.
				if (saved.Length > 0)
					dlg.Controls.Find("textBoxLaunchSiteAltitude", true)[0].Text = saved;
			}
		}

		[Fact]
		public void ClosingReleasesThePortAndTheWindowEntry()
		{
			Connect();
			dlg.Close();
			// Pumps for a second so the close can finish before the window list and open files are
			// checked.
			Pump(() => false, 1);
			Assert.DoesNotContain(Form1.dlgWind.listBoxWindows.Items.Cast<string>(), s => s.Contains(port));
			// Lists this process's open file descriptors; none may name the simulator's port once
			// the dialog has closed.
			Process ls = Process.Start(new ProcessStartInfo("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd") { UseShellExecute = false, RedirectStandardOutput = true });
			Assert.DoesNotContain(port, ls.StandardOutput.ReadToEnd());
		}

		[Fact]
		public void UnopenablePortShowsTheError()
		{
			dlg = new parrotDialog("Parrot", "/dev/parrot-none");
			dlg.Show(main);
			// The error appears in the wait box without any simulator running; the configuration
			// tabs stay disabled.
			Assert.True(Pump(() => C<TextBox>("textBoxWait").Text.Length > 0));
			Assert.StartsWith("Cannot open port /dev/parrot-none", C<TextBox>("textBoxWait").Text);
			Assert.Equal(Color.Yellow, C<TextBox>("textBoxWait").BackColor);
			Assert.False(C<TabControl>("tabCfg").Enabled);
		}

		// The dialog's own rules, fed lines the way the driver delivers them (WndProc, message 0x401).
		[Fact]
		public void FlightCheckTakesTabCommaOrSpaceAndTellsValidFromEmpty()
		{
			dlg = new parrotDialog("Parrot", "");
			Deliver(dlg, "7.000\t100\t0\t850\t0\t684\t9644\t0", 0);
			Assert.Equal("", C<TextBox>("textBoxWait").Text);
			// flight 1: its only full line is the end marker; flight 2 has data past 0.1 s
			foreach (string line in new[] { "\r7.000,100 0\t850\t0\t684\t9644\t0", "0.000\t800\t0\t850\t0\t684\t9644\t1",
				"0.150\t1.5\t0\t850\t1\t684\t9640\t1", "0.200\t-1\t-1\t-1\t-1\t-1\t-1\t1", "8.000\t100\t0\t850\t0\t684\t9644\t0",
				"0.000 800,0 850 0 684 9644 2", "0.150 800 0 850 1 684 9640 2" })
				Deliver(dlg, line);
			Assert.False(C<Label>("lblFlight1").Enabled);
			Assert.True(C<Label>("lblFlight2").Enabled);
			// Only the bank statuses are matched, in bank order: flight 1 empty, flight 2 valid.
			Assert.Equal(new[] { " <empty> ", " <valid> " }, Regex.Matches(C<TextBox>("textBoxLive").Text, " <\\w+> ").Cast<Match>().Select(m => m.Value));
			// reading the configuration back, a line whose fields are not all numbers is passed over
			foreach (string line in new[] { "STATUS:PROGRAM COMPLETE", "1.000\t0\t0\t0\t0\t0\t0\t0", "0.000\t1\tx\t3\t4\t5\t6\t0" })
				Deliver(dlg, line);
			Assert.Equal("", C<TextBox>("textBoxBank0").Text);
		}

		[Fact]
		public void TabChangeWithAnEmptyTimeOrAltitudeKeepsTheDialog()
		{
			Connect();
			C<TextBox>("textBoxUserTime").Text = "";
			C<TabControl>("tabCfg").SelectedTab = C<TabPage>("tabPageProg");
			// An empty user time is put back to a value when the tab changes, so the dialog keeps
			// a usable time.
			Assert.Equal("0.96", C<TextBox>("textBoxUserTime").Text);
			C<TextBox>("textBoxLaunchSiteAltitude").Text = "";
			C<TabControl>("tabCfg").SelectedTab = C<TabPage>("tabPageCfg");
			// An empty altitude stops the tab change: the configuration tab stays selected.
			Assert.Same(C<TabPage>("tabPageCfg"), C<TabControl>("tabCfg").SelectedTab);
		}

		// The driver: each non-empty line between CR/LF goes to the window, commands go out one byte
		// per character, and nothing is delivered once the altimeter is closed.
		[DllImport("libc")] static extern int posix_openpt(int flags);
		[DllImport("libc")] static extern int grantpt(int fd);
		[DllImport("libc")] static extern int unlockpt(int fd);
		[DllImport("libc")] static extern IntPtr ptsname(int fd);
		[DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr n);
		[DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr n);
		[DllImport("libc")] static extern int close(int fd);

		class LineWindow : Form
		{
			public List<string> Lines = new List<string>();
			/// <summary>
			/// Keeps the text of each message 0x401 that carries the wParam checked here; every
			/// other message goes to normal processing.
			/// </summary>
			protected override void WndProc(ref Message m)
			{
				if (m.Msg == 0x401 && m.WParam == (IntPtr)0x414C54)
					Lines.Add(Marshal.PtrToStringAnsi(m.LParam));
				else
					base.WndProc(ref m);
			}
		}

		[Fact]
		public void DriverDeliversEachLineAndSendsCommandsByteForByte()
		{
			// Calls a private static method of parrotDialog by name, since the driver functions
			// are not public.
			Func<string, object[], object> driver = (name, args) => typeof(parrotDialog).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
			// Opens a pseudo-terminal pair: the test writes to and reads from the master side, and
			// the driver opens the slave path that ptsname returns.
			int master = posix_openpt(2 | 0x100 | 0x800);
			grantpt(master);
			unlockpt(master);
			LineWindow w = new LineWindow();
			IntPtr alt = (IntPtr)driver("OpenAltimeter", new object[] { "Parrot", Marshal.PtrToStringAnsi(ptsname(master)), IntPtr.Zero, IntPtr.Zero, w.Handle });
			// CR and LF bytes both end a line and runs of them give no empty lines, so four lines
			// are expected: the driver's own connected status, "A", "1,2" and the single 0xC4
			// byte.
			byte[] data = { 10, 13, (byte)'A', 13, 10, 13, 10, (byte)'1', (byte)',', (byte)'2', 10, 13, 0xC4, 10 };
			write(master, data, (IntPtr)data.Length);
			Assert.True(Pump(() => w.Lines.Count == 4, 10));
			Assert.Equal(new[] { "STATUS:connected.\r\n", "A", "1,2", "\u00C4" }, w.Lines);
			// Characters 0x80 and 0xFF must arrive as one byte each, not as multi-byte sequences.
			driver("WriteCommand", new object[] { alt, "P\u0080\u00FF" });
			byte[] got = new byte[16];
			int n = 0;
			// Assigns n inside the condition and keeps the first positive read; a read with
			// nothing waiting returns below 1 and the loop goes on, for up to five seconds.
			Pump(() => n > 0 || (n = (int)read(master, got, (IntPtr)16)) > 0, 5);
			Assert.Equal(new byte[] { (byte)'P', 0x80, 0xFF }, got.Take(n));
			driver("CloseAltimeter", new object[] { alt });
			// The same bytes written after CloseAltimeter must not reach the window, so the count
			// stays at 4.
			write(master, data, (IntPtr)data.Length);
			Pump(() => false, 1);
			Assert.Equal(4, w.Lines.Count);
			close(master);
			w.Dispose();
		}
	}
}

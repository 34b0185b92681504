/*
 * Drives the Sparrow altimeter dialog end to end against a Python stub. SimRig makes sure a main
 * Form1 exists, starts the stub and takes the device path from the stub's first output line. Each
 * SparrowTests instance, created once per test by xUnit, gets its own rig and dialog, waits until
 * the dialog is ready, and kills the stub afterwards. A test presses a button through Click, whose
 * timer answers any modal window the press opens. It then calls Pump to run the message loop until
 * the live log or a control shows the expected answer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Parrot1;
using Xunit;

namespace Parrot1.Tests
{
	// Starts a simulator of stubs/ on a pseudo-terminal and helps drive a dialog joined to it.
	public class SimRig : IDisposable
	{
		/// <summary>
		/// The stub process, which Dispose kills.
		/// </summary>
		public Process sim;
		/// <summary>
		/// The first line the stub prints; it is passed to the dialog and matched against this
		/// process's open file descriptors.
		/// </summary>
		public string port;
		/// <summary>
		/// Set by the test class after construction; C walks from it, so it must be set before C is
		/// used.
		/// </summary>
		public Form dlg;

		public SimRig(string stub, string args)
		{
			// The dialogs are shown with Form1.topForm as owner and the tests read Form1.dlgWind,
			// so a live main window must exist first.
			if (Form1.topForm == null || Form1.topForm.IsDisposed)
				new Form1(new string[0]).Show();
			// The stub path is quoted so a folder with spaces still works, and output is
			// redirected so the port line can be read.
			sim = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Stubs.Folder, stub) + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true });
			// Blocks until the stub prints its first line.
			port = sim.StandardOutput.ReadLine();
		}

		public void Dispose()
		{
			// Some tests close the dialog themselves, so it is closed here only if still open.
			if (dlg != null && !dlg.IsDisposed)
				dlg.Close();
			sim.Kill();
		}

		/// <summary>
		/// Pre-order and recursive: the control itself comes first, then each child's whole subtree
		/// in turn.
		/// </summary>
		public static IEnumerable<Control> All(Control c)
		{
			yield return c;
			foreach (Control child in c.Controls)
				foreach (Control d in All(child))
					yield return d;
		}

		public T C<T>(string name) where T : Control
		{
			// First throws if no control of type T has this name.
			return All(dlg).OfType<T>().First(c => c.Name == name);
		}

		public static bool Pump(Func<bool> done, int ms = 10000)
		{
			// The condition is tested before the deadline, so a condition that already holds
			// returns true at once. Between checks it handles pending messages and sleeps 10 ms;
			// the default wait is 10 s.
			for (DateTime end = DateTime.Now.AddMilliseconds(ms); !done(); Thread.Sleep(10))
			{
				if (DateTime.Now > end)
					return false;
				Application.DoEvents();
			}
			return true;
		}

		// Answers the modal windows the next click opens: a file dialog gets the file, a question
		// the button given.
		public static System.Windows.Forms.Timer Answer(string file, string button)
		{
			// A Windows Forms timer ticks on the UI thread, so it keeps firing inside the message
			// loop of a modal dialog that blocks the click.
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 20;
			t.Tick += delegate {
				// The forms are copied to an array first because clicking a button can close one
				// and change OpenForms during the loop.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
				{
					if (f.Text == "Save As" || f.Text == "Open")
					{
						// The editable combo box of a file dialog holds the file name.
						All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
						All(f).OfType<Button>().First(b => b.Text == (f.Text == "Open" ? "Open" : "Save")).PerformClick();
					}
					else if (All(f).OfType<Button>().Any(b => b.Text == button) && f.Text != "")
						All(f).OfType<Button>().First(b => b.Text == button).PerformClick();
				}
			};
			// The caller must stop the timer, or it goes on answering every later window.
			t.Start();
			return t;
		}

		public bool PortOpen()
		{
			// Lists the symbolic links under this process's /proc fd directory, where each open
			// file shows as "-> target".
			Process p = Process.Start(new ProcessStartInfo("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd") { UseShellExecute = false, RedirectStandardOutput = true });
			string s = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			// The trailing newline makes only an exact match count, not a longer path that starts
			// with the port.
			return s.Contains("-> " + port + "\n");
		}

		// Hands a line to the dialog as the driver does: WndProc, message 0x401, with the driver's mark.
		public static void Deliver(Form f, string line, int mark = 0x414C54)
		{
			// The pointer becomes the message's LParam and is freed as soon as Invoke returns, so
			// the dialog must read the text during the call.
			IntPtr p = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(line);
			// WndProc is protected, so it is reached through reflection.
			f.GetType().GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { Message.Create(f.Handle, 0x401, (IntPtr)mark, p) });
			System.Runtime.InteropServices.Marshal.FreeHGlobal(p);
		}

		public static string TempName(string ext)
		{
			// Only a unique name is built; no file is created.
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
		}
	}

	public class SparrowTests : IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor, so the stub is up and the port known when
		/// the dialog is built. The two apogees are the altitudes later expected for banks 1 and 2.
		/// </summary>
		SimRig rig = new SimRig("sparrow_sim.py", "--apogee 1500,900 --rate 10");

		public SparrowTests()
		{
			rig.dlg = new sparrowDialog("Sparrow", rig.port);
			rig.dlg.Show(Form1.topForm);
			// The dialog counts as ready once its tabCfg tab control is enabled.
			bool up = SimRig.Pump(() => rig.C<TabControl>("tabCfg").Enabled);
			// A failing assert throws out of the constructor, and Dispose is then never called, so
			// the stub is killed here.
			if (!up)
				rig.Dispose();
			Assert.True(up);
		}

		public void Dispose()
		{
			rig.Dispose();
		}

		string Live { get { return rig.C<TextBox>("textBoxLive").Text; } }

		void Click(string button, string file = null, string answer = null)
		{
			// The answering timer starts before the press because the press may open a modal
			// window and not return until it is closed.
			System.Windows.Forms.Timer t = SimRig.Answer(file, answer);
			rig.C<Button>(button).PerformClick();
			t.Stop();
		}

		[Fact]
		public void ConnectShowsTheReadingsStateAndPadAltitude()
		{
			Assert.Contains("Altimeter: Sparrow on " + rig.port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
			Assert.True(SimRig.Pump(() => Live.Contains("Entering wait mode") && rig.C<TextBox>("tbTime").Text != ""));
			Assert.Equal("$FWPRE", rig.C<TextBox>("tbCommand").Text);
			Assert.Equal("700", rig.C<TextBox>("tbPadASL").Text);
			Assert.Equal("0.975", rig.C<TextBox>("tbPressure").Text);
		}

		[Fact]
		public void CommandButtonsAndBankLabelsShowTheAnswers()
		{
			Click("button1");
			Assert.True(SimRig.Pump(() => Live.Contains("#Pad 700")));
			Assert.Equal("Flight Counter: 2", rig.C<Label>("labelFltCtr2").Text);
			Assert.Equal("900 (ft)", rig.C<Label>("labelAlt2").Text);
			Click("button4");
			Assert.True(SimRig.Pump(() => Live.Contains("#Quiet")));
			// A Label has no PerformClick, so its protected OnClick is invoked through reflection.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rig.C<Label>("lblFlight4"), new object[] { EventArgs.Empty });
			Assert.True(SimRig.Pump(() => Live.Contains("#F4 FFFFFFFF")));
			Click("button3");
			Assert.True(SimRig.Pump(() => rig.C<TextBox>("tbFlightIndex").Text == "4"));
			Click("button2");
			Assert.True(SimRig.Pump(() => rig.C<TextBox>("tbCommand").Text == "$FWTST" && rig.C<TextBox>("tbAltitude").Text != "0"));
		}

		[Fact]
		public void DownloadWritesTheWholeFlightShowsProgressAndOpensTheGraph()
		{
			foreach (int bank in new[] { 1, 2 })
			{
				// the graph of the last download hid the dialog: the window list shows it again
				Assert.True(Form1.dlgWind.IsAltimeterConnected("Sparrow on " + rig.port));
				string file = SimRig.TempName(".FIPa");
				string progress = "";
				// Runs on every Idle and adds the progress window's time text while it is visible;
				// the test only checks that something was seen.
				EventHandler watch = delegate { dlgProgress p = Application.OpenForms.OfType<dlgProgress>().FirstOrDefault(); if (p != null && p.Visible) progress += p.textBoxTime.Text; };
				Application.Idle += watch;
				Click("btnDownload" + bank, file);
				Application.Idle -= watch;
				// the graph is open and the file already holds the whole flight, to the landing
				string[] lines = File.ReadAllLines(file);
				Assert.Contains("Flight: " + Path.GetFileName(file), Form1.dlgWind.listBoxWindows.Items.Cast<string>());
				Assert.True(lines.All(l => l.StartsWith("$FWFLT,")));
				Assert.Equal(31, int.Parse(lines.Last().Split(',')[6]));
				// The peak of field 4 must lie within 20 of the bank's simulated apogee: 1480 to
				// 1520 for bank 1 and 880 to 920 for bank 2.
				Assert.InRange(lines.Max(l => int.Parse(l.Split(',')[4])), bank == 1 ? 1480 : 880, bank == 1 ? 1520 : 920);
				Assert.NotEqual("", progress);
				Assert.Contains("Download complete", Live);
				// Waits until the main window is enabled again and holds a graph child.
				Assert.True(SimRig.Pump(() => Form1.topForm.Enabled && Form1.topForm.MdiChildren.OfType<parrotGraph>().Any()));
				File.Delete(file);
			}
		}

		[Fact]
		public void EraseAsksFirstThenEmptiesTheBank()
		{
			Click("button1");
			Assert.True(SimRig.Pump(() => rig.C<Label>("labelAlt1").Text == "1500 (ft)"));
			// "No" leaves bank 1 alone; "Yes" on bank 2 has to erase it.
			Click("btnErase1", null, "No");
			Click("btnErase2", null, "Yes");
			Assert.True(SimRig.Pump(() => Live.Contains("#E2 FFFFFFFF")));
			Assert.Equal("", rig.C<Label>("labelAlt2").Text);
			Click("button1");
			Assert.True(SimRig.Pump(() => Live.Contains("#F2 FFFFFFFF")));
			// Bank 1's erase was declined, so no erase reply for it may appear.
			Assert.DoesNotContain("#E1", Live);
			Assert.Equal("1500 (ft)", rig.C<Label>("labelAlt1").Text);
		}

		[Fact]
		public void CaptureWritesTheDeviceLinesToTheChosenFile()
		{
			string file = SimRig.TempName(".FIPa");
			// The first press with a file name starts the capture; the second press, answered
			// "Yes", stops it and clears the capture box.
			Click("button12", file);
			Click("button1");
			Assert.True(SimRig.Pump(() => Live.Contains("#Pad 700")));
			string time = rig.C<TextBox>("tbTime").Text;
			// Waits for a new time value, so at least one reading arrives while capturing.
			Assert.True(SimRig.Pump(() => rig.C<TextBox>("tbTime").Text != time));
			Click("button12", null, "Yes");
			Assert.Equal("", rig.C<TextBox>("textBoxCaptureFile").Text);
			string[] lines = File.ReadAllLines(file);
			Assert.Contains("#F1 00001000 1 1500", lines);
			Assert.Contains(lines, l => l.StartsWith("$FWPRE,"));
			File.Delete(file);
		}

		[Fact]
		public void FirmwareUploadSendsTheChosenFile()
		{
			string file = SimRig.TempName(".hex");
			// The 5000 characters match the byte count in the stub's upload reply.
			File.WriteAllText(file, new string('A', 5000));
			Click("button5", file);
			Assert.True(SimRig.Pump(() => Live.Contains("#Upload 5000 bytes")));
			Assert.Contains("Firmware " + file + " sent (5000 bytes).", Live);
			File.Delete(file);
		}

		[Fact]
		public void ShortOrEmptyLinesAreShownWithoutHarm()
		{
			// A record cut short, a bare carriage return and a command with an empty field are
			// delivered straight to WndProc. The first must show in the log and the last must
			// still set the command box.
			foreach (string line in new[] { "#F1 00001000 1", "\r", "$FWPRE," })
				SimRig.Deliver(rig.dlg, line);
			Assert.Contains("#F1 00001000 1\r\n", Live);
			Assert.Equal("$FWPRE", rig.C<TextBox>("tbCommand").Text);
		}

		[Fact]
		public void ClosingTheDialogClosesThePortAndSavesARunningCapture()
		{
			string file = SimRig.TempName(".FIPa");
			Click("button12", file);
			string time = rig.C<TextBox>("tbTime").Text;
			Assert.True(SimRig.Pump(() => rig.C<TextBox>("tbTime").Text != time));
			Assert.True(rig.PortOpen());
			rig.dlg.Close();
			// A shorter 2 s limit for the port to be released after Close.
			Assert.True(SimRig.Pump(() => !rig.PortOpen(), 2000));
			Assert.DoesNotContain("Altimeter: Sparrow on " + rig.port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
			Assert.Contains(File.ReadAllLines(file), l => l.StartsWith("$FWPRE,"));
			File.Delete(file);
		}
	}
}

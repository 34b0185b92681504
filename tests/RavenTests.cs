/*
 * Tests ravenDialog against the Raven simulator: connecting, reading banks and configuration,
 * programming, reset, download, erase, capture, calibration, configuration files, the flight test
 * and manufacturing mode. One Form1 from the class fixture serves every test, while each test gets
 * its own folder, answer queue and timer. Answers are steps, functions that act on a given form
 * and return true once they have, so each timer tick offers every visible form to the first
 * waiting step and drops it only when it reports done. Until pumps the message loop and fails with
 * the dialog's log on timeout.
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
using static Parrot1.Tests.SimRig;

namespace Parrot1.Tests
{
	/// <summary>
	/// ravenDialog's jobs with the Raven simulator, the dialog created as Form1 creates it.
	/// </summary>
	public class RavenTests : IDisposable, IClassFixture<RavenTests.MainWindow>
	{
		// The main window, made once for these tests and closed after them.
		public class MainWindow : IDisposable
		{
			/// <summary>
			/// Shared by all tests in the class through IClassFixture and closed only after the
			/// last of them.
			/// </summary>
			public Form1 Form = new Form1(new string[0]);
			public void Dispose() { Form.Close(); }
		}

		Form1 main;
		Process sim;
		string port, dir = Path.Combine(Path.GetTempPath(), "raven-" + Guid.NewGuid().ToString("N"));
		ravenDialog rd;
		readonly Queue<Func<Form, bool>> answers = new Queue<Func<Form, bool>>();
		readonly System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();

		public RavenTests(MainWindow window)
		{
			Directory.CreateDirectory(dir);
			main = window.Form;
			main.Show();
			// Answers the modal windows in turn, each with the first step still waiting.
			answerer.Interval = 100;
			answerer.Tick += delegate {
				// A step returning false stays at the head of the queue and is offered again on
				// later ticks, so each step waits until its form appears.
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
					if (answers.Count > 0 && f.Visible && answers.Peek()(f))
						answers.Dequeue();
			};
			answerer.Start();
		}

		public void Dispose()
		{
			answerer.Stop();
			if (rd != null && !rd.IsDisposed)
			{
				// closes without asking about changes
				rd.GetType().GetField("offlineMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rd, true);
				rd.Close();
			}
			if (sim != null)
				sim.Kill();
		}

		static T Get<T>(object o, string name)
		{
			// Reads an instance field, public or not, by name; used for the dialogs' controls and
			// other private fields.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		T Get<T>(string name) { return Get<T>(rd, name); }

		static void Until(Func<bool> done, int seconds = 20)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(1);
			}
			// On timeout the message carries the live log and wait text of the last open
			// ravenDialog, to show where the device stopped.
			Assert.True(done(), "timed out " + (Application.OpenForms.OfType<ravenDialog>().Select(r => Get<TextBox>(r, "textBoxLive").Text + "/" + Get<TextBox>(r, "textBoxWait").Text).LastOrDefault()));
		}

		// A step that clicks the button with this text.
		static Func<Form, bool> Press(string text)
		{
			return f => {
				// Only an enabled button counts; returning false leaves the step queued until the
				// button appears or becomes enabled.
				Button b = All(f).OfType<Button>().FirstOrDefault(x => x.Text == text && x.Enabled);
				if (b != null) b.PerformClick();
				return b != null;
			};
		}

		// A step that types this path into a file dialog and accepts it.
		static Func<Form, bool> FileName(string path)
		{
			return f => {
				// A form without an editable combo box and a Save or Open button is not a file
				// dialog, and the step keeps waiting.
				ComboBox name = All(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
				Button ok = All(f).OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
				if (name == null || ok == null) return false;
				name.Text = path;
				ok.PerformClick();
				return true;
			};
		}

		void Answer(params Func<Form, bool>[] steps)
		{
			foreach (Func<Form, bool> s in steps)
				answers.Enqueue(s);
		}

		void Click(string tab, string button)
		{
			// Shows the button's tab page first, so the button is visible when it is clicked.
			Get<TabControl>("tabCfg").SelectedTab = Get<TabPage>(tab);
			Get<Button>(button).PerformClick();
		}

		// Starts the simulator and connects as Altimeter > Connect... does, until the dialog is waiting.
		void Connect(string simArgs = "")
		{
			string stub = Path.Combine(Stubs.Folder, "raven_sim.py");
			sim = Process.Start(new ProcessStartInfo("python3", "\"" + stub + "\" " + simArgs) { UseShellExecute = false, RedirectStandardOutput = true });
			port = sim.StandardOutput.ReadLine();
			rd = new ravenDialog("Raven", port);
			rd.Show(main);
			Waiting();
		}

		// Waiting on the device with the live readings and their averages.
		void Waiting()
		{
			// Cleared first so the wait needs a fresh average, not one left from before the last
			// job.
			Get<TextBox>("textBoxAvgAxialGs").Text = "";
			Until(() => Get<TextBox>("textBoxAvgAxialGs").Text != "" && Get<TabControl>("tabCfg").Enabled);
		}

		// Waits until the dialog's log shows this text after now.
		void Logged(string text)
		{
			TextBox log = Get<TextBox>("textBoxLive");
			// Clearing the log means only text written from now on can satisfy the wait.
			log.Text = "";
			Until(() => log.Text.Contains(text));
		}

		string Counter(int bank) { return Get<Label>("labelFltCtr" + bank).Text; }

		[Theory]
		[InlineData("2.3")]
		[InlineData("2.1")]
		public void ConnectShowsFirmwareBanksConfigurationAndLiveData(string firmware)
		{
			Connect("--firmware " + firmware);
			Assert.Contains("Altimeter: Raven on " + port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
			Assert.Contains("Firmware Version " + firmware, rd.Text);
			// The simulator's banks 1 and 2 hold flights with counters 11 and 12; banks 3 to 5 are
			// empty and show no counter.
			Assert.Equal(new[] { "Flight Counter: 11", "Flight Counter: 12", "Flight Counter: ", "Flight Counter: ", "Flight Counter: " },
				Enumerable.Range(1, 5).Select(Counter));
			Assert.True(Get<Label>("labelFltCtr2").Enabled && !Get<Label>("labelFltCtr3").Enabled);
			// the simulator's configuration: 3rd output at apogee (barometric), Hgt1 25 x 32 ft, delay 2 x 50 ms
			Assert.Equal("At Apogee (Barometric) [constant on]", Get<ComboBox>("cb3rdMode").Text);
			Assert.Equal("800", Get<TextBox>("Agl1").Text);
			Assert.Equal("0.1", Get<TextBox>("Delay").Text);
			Assert.Equal("76ED72ED76DFE6EF0006001900BC00BC003000000000000000020000000000000000", Get<TextBox>("textBoxOldProgramString").Text);
			// The simulator's averages sit close to 1 for the axial reading and 9 for the battery.
			Assert.InRange(float.Parse(Get<TextBox>("textBoxAvgAxialGs").Text), 0.97f, 1.03f);
			Assert.InRange(float.Parse(Get<TextBox>("textBoxAvgBattery").Text), 8.98f, 9.02f);
		}

		[Fact]
		public void ProgramIsReadBackOutOfRangeValueBlocksItAndResetRestoresFactorySettings()
		{
			Connect();
			TextBox inRaven = Get<TextBox>("textBoxOldProgramString"), hgt1 = Get<TextBox>("Agl1");
			// A height above the allowed range disables Program until a valid value is back.
			hgt1.Text = "40000";
			Assert.False(Get<Button>("btnProgram").Enabled);
			hgt1.Text = "1504";
			Get<ComboBox>("cb4thMode").Text = "At Liftoff";
			// "Yes" answers the message box Program opens.
			Answer(Press("Yes"));
			Click("tabPageProg", "btnProgram");
			Logged("Entering wait mode");
			// Hgt1 47 x 32 ft and the 4th output's preset word, as the Raven reports them back
			Assert.Equal("76ED72ED76DF7EEF0006002F00BC00BC003000000000000000020000000000000000", inRaven.Text);
			Assert.Equal("1504", hgt1.Text);
			Answer(Press("No"), Press("Yes"));
			Click("tabPageProg", "btnReset");
			Logged("Entering wait mode");
			Assert.Equal("76ED72EDE6EFE6EF0006001600BC00BC003000000000000000000000000000000000", inRaven.Text);
			// Reset brings back the factory height: 0016 in the string is 22, and 22 x 32 ft gives
			// 704.
			Assert.Equal("704", hgt1.Text);
			Assert.Equal("Output Disabled", Get<ComboBox>("cb4thMode").Text);
		}

		[Fact]
		public void DownloadWritesTwoFlightsAndOpensTheirGraphs()
		{
			Connect("--apogee 1500 900");
			foreach (int bank in new[] { 1, 2 })
			{
				string file = Path.Combine(dir, "flight" + bank + ".FIPa");
				// The file name step answers the save dialog the download button opens.
				Answer(FileName(file));
				// Selecting the dialog's window-list entry brings it back before its button is
				// clicked.
				Form1.dlgWind.listBoxWindows.SelectedItem = "Altimeter: Raven on " + port;
				Get<Button>("btnDownload" + bank).PerformClick();
				Until(() => Form1.dlgWind.listBoxWindows.Items.Contains("Flight: " + Path.GetFileName(file)));
				string[] lines = File.ReadAllLines(file);
				// Among the header lines, lines[3] gives the flight number and lines[4] the flight
				// state of that bank.
				Assert.Equal("#FlightNum=" + bank, lines[3]);
				Assert.StartsWith("#FlightState=#" + bank + "\tO\t", lines[4]);
				// the rest: the flight as 18-field live lines of that bank, from launch to landing
				string[][] data = lines.Skip(5).Select(l => l.Split('\t')).ToArray();
				Assert.All(data, d => Assert.Equal(new[] { "18", bank.ToString() }, new[] { d.Length.ToString(), d[17] }));
				Assert.Equal("0.00", data[0][0]);
				// Field 16 less 1000, at its peak, must lie within 10 of the simulator's apogee
				// for the bank: 1500 for bank 1, 900 for bank 2.
				Assert.InRange(data.Max(d => int.Parse(d[16])) - 1000, bank == 1 ? 1490 : 890, bank == 1 ? 1510 : 910);
				// Waits for wait mode with fresh readings before the next bank is downloaded.
				Waiting();
			}
		}

		[Fact]
		public void EraseEmptiesTheBank()
		{
			Connect();
			Answer(Press("Yes"));
			Get<Button>("btnErase2").PerformClick();
			Until(() => Get<TextBox>("textBoxLive").Text.Contains("<erased>"));
			Assert.Equal("Flight Counter: ", Counter(2));
			Assert.False(Get<Label>("labelFltCtr2").Enabled || Get<Label>("lblFlight2").Enabled);
			// the Raven itself reports the bank empty when read again
			Waiting();
			Get<TextBox>("textBoxLive").Text = "";
			Answer(Press("No"), Press("Yes"));
			Click("tabPageProg", "btnReset");
			// The reset reads all five banks again; once bank 5 is reported, bank 2 must also read
			// empty.
			Until(() => Get<TextBox>("textBoxLive").Text.Contains("number 5... <empty>"));
			Assert.Contains("number 2... <empty>", Get<TextBox>("textBoxLive").Text);
		}

		[Fact]
		public void CaptureWritesTheLiveLines()
		{
			Connect();
			string file = Path.Combine(dir, "capture.FIPa");
			Answer(FileName(file));
			Get<Button>("button12").PerformClick();
			Until(() => File.Exists(file) && File.ReadAllLines(file).Length >= 5);
			string[][] lines = File.ReadAllLines(file).Select(l => l.Split('\t')).ToArray();
			Assert.All(lines, l => Assert.Equal(18, l.Length));
			// Pairs each line with the next to check that the time field strictly increases.
			Assert.True(lines.Zip(lines.Skip(1), (a, b) => double.Parse(a[0]) < double.Parse(b[0])).All(x => x));
		}

		[Fact]
		public void ClosingWithUnsentChangesAsksThenProgramsOrDiscardsAndClosesThePort()
		{
			Connect();
			// 992 ft is 31 x 32 ft, stored as 001F at characters 20 to 23 of the program string,
			// where the starting Hgt1 of 25 shows as 0019.
			Get<TextBox>("Agl1").Text = "992";
			Answer(Press("Yes"));
			rd.Close();
			// Answering "Yes" to the unsent-changes question programs the Raven and keeps the
			// dialog open.
			Assert.False(rd.IsDisposed);
			Until(() => Get<TextBox>("textBoxOldProgramString").Text.Substring(20, 4) == "001F");
			Waiting();
			Get<TextBox>("Agl1").Text = "96";
			Answer(Press("No"));
			// Answering "No" discards the change and lets the dialog close.
			rd.Close();
			Assert.True(rd.IsDisposed);
			Assert.DoesNotContain("Altimeter: Raven on " + port, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
			// Counts this process's descriptor links ending in the port path; zero means the port
			// was closed.
			Process ls = Process.Start(new ProcessStartInfo("sh", "-c 'ls -l /proc/" + Process.GetCurrentProcess().Id + "/fd | grep -c \" " + port + "$\"'") { UseShellExecute = false, RedirectStandardOutput = true });
			Assert.Equal("0", ls.StandardOutput.ReadToEnd().Trim());
		}
	
		// A step for the dialog of type T, taken once ready() holds for it.
		static Func<Form, bool> On<T>(Func<T, bool> ready, Action<T> act) where T : Form
		{
			// Returns false for any other form or while ready() fails, so the step stays queued.
			return f => {
				T d = f as T;
				if (d == null || !ready(d)) return false;
				act(d);
				return true;
			};
		}

		string Cfg(string name, string lines)
		{
			string file = Path.Combine(dir, name);
			// Writes a Raven header and a full field set with Hgt1=25, which the dialog shows as
			// 800; the given lines are appended at the end.
			File.WriteAllText(file, "#Type=Raven\n#R 2.3\n#D Mar 12 2012 10:15:00\nApogee=30445\nMain=29421\n3rd=30431\n4th=59119\n"
				+ "Tval=6\nHgt1=25\nHgt2=188\nHgt3=188\nAcc1=48\nAcc2=0\nVel1=0\nVel2=0\nDelay=2\n" + lines);
			return file;
		}

		[Fact]
		public void DownloadAllNamesTheFilesInTheKeptFolderKeepsAnExistingOneAndOpensEachFlight()
		{
			// Points the kept flight data folder at the test folder through the private static
			// SetINI.
			typeof(dlgDownloadAll).GetMethod("SetINI", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "Directories", "FlightData", dir });
			// A file already named as bank 1's download will be: today's date, flight counter 11
			// and rocket Alpha.
			string day = DateTime.Now.ToString("yyyy-MM-dd"), kept = Path.Combine(dir, day + "-011-Alpha.FIPa");
			File.WriteAllText(kept, "old");
			Connect("--apogee 1500 900 600");
			// The step checks that overwrite is offered for the existing bank 1 file, clears it so
			// that file is kept, and names bank 3's rocket and motor before downloading.
			Answer(On<dlgDownloadAll>(d => true, d => {
				Get<TextBox>(d, "textBoxRocket1").Text = "Alpha";
				Assert.True(Get<CheckBox>(d, "checkBoxOverwrite1").Checked);
				Get<CheckBox>(d, "checkBoxOverwrite1").Checked = false;
				Get<TextBox>(d, "textBoxRocket3").Text = "Beta";
				Get<TextBox>(d, "textBoxMotor3").Text = "H128";
				Press("Download!")(d);
			}));
			Get<Button>("btnDownloadALL").PerformClick();
			// Bank 1 is not overwritten, so only banks 2 and 3 must open graph windows; bank 3's
			// name carries rocket and motor.
			foreach (string name in new[] { "-012.FIPa", "-013-Beta-H128.FIPa" })
				Until(() => Form1.dlgWind.listBoxWindows.Items.Contains("Flight: " + day + name));
			Assert.Equal("old", File.ReadAllText(kept));
			Assert.Equal("#FlightNum=3", File.ReadAllLines(Path.Combine(dir, day + "-013-Beta-H128.FIPa"))[3]);
		}

		[Fact]
		public void DownloadAllChecksANewFolderForExistingFiles()
		{
			// A dialog for one flight, counter 1, in bank 1 and none in the others.
			dlgDownloadAll d = new dlgDownloadAll(new[] { "1", "", "", "", "" });
			string other = Directory.CreateDirectory(Path.Combine(dir, "other")).FullName;
			Get<TextBox>(d, "textBoxDownloadDir").Text = dir;
			// With no file of the proposed name in dir, overwrite is not offered.
			Assert.False(Get<CheckBox>(d, "checkBoxOverwrite1").Enabled);
			File.WriteAllText(Path.Combine(other, Get<TextBox>(d, "textBoxFile1").Text), "old");
			Get<TextBox>(d, "textBoxDownloadDir").Text = other;
			// Changing the folder checks it again for existing files; the one just created makes
			// overwrite checked.
			Assert.True(Get<CheckBox>(d, "checkBoxOverwrite1").Checked);
			d.Dispose();
		}

		[Fact]
		public void CalibrateShowsLiveReadingsThroughItsStepsAndTheRavenStoresTheResult()
		{
			Connect();
			// Whole-number part of the calibration dialog's live axial reading.
			Func<dlgCalibrate, int> axial = c => (int)float.Parse(c.textBoxLiveAxialGs.Text);
			// Four steps: Next once the reading is near 1, Next once it passes 2500, Next once it
			// drops below 1600, and Close at step 3.
			Answer(On<dlgCalibrate>(c => c.textBoxLiveAxialGs.Text.StartsWith("1.0") || c.textBoxLiveAxialGs.Text.StartsWith("0.9"), c => Press("Next >")(c)),
				On<dlgCalibrate>(c => axial(c) > 2500, c => Press("Next >")(c)),
				On<dlgCalibrate>(c => axial(c) < 1600, c => Press("Next >")(c)),
				On<dlgCalibrate>(c => c.calibrationStep == 3, c => Press("Close")(c)));
			Get<Button>("btnCalibrate").PerformClick();
			// The queue is empty here only if every step ran before the click returned.
			Assert.Empty(answers);
			// the Raven's bank 0 now holds the measured zero (2048) and 1 g (500 counts)
			Answer(Press("Yes"));
			Click("tabPageProg", "btnReset");
			Logged("Entering wait mode");
			// The last "Cal" line of bank 0 after the reset holds the stored values, tab-separated
			// after the label.
			string cal = Get<TextBox>("textBoxBank0").Text.Split('\n').Last(l => l.StartsWith("Cal\t"));
			int[] v = cal.Split('\t').Skip(1).Select(int.Parse).ToArray();
			Assert.InRange(v[0], 2045, 2051);
			Assert.InRange(v[1], 497, 503);
		}

		[Fact]
		public void NamedCustomSettingIsOfferedInTheModeListsButAnEmptyNameIsNot()
		{
			Connect();
			string name = "Stage " + Guid.NewGuid().ToString("N").Substring(0, 6), names = Form1.GetMyIni("RavenCustomNames", "List");
			Get<CheckBox>("ck4LOD").Checked = true;
			ComboBox apogee = Get<ComboBox>("cbApogeeMode");
			int count = apogee.Items.Count;
			// An empty name is accepted by the dialog but adds nothing to the apogee mode list.
			Answer(On<dlgNameBits>(d => true, d => { d.textCustomName.Text = ""; Press("OK")(d); }));
			Click("tabPageProg", "btnNameBits");
			Assert.Equal(count, apogee.Items.Count);
			Answer(On<dlgNameBits>(d => true, d => { d.textCustomName.Text = name; Press("OK")(d); }));
			Click("tabPageProg", "btnNameBits");
			Assert.Contains(name, apogee.Items.Cast<string>());
			// the 4th output disabled (0xE6EF) with "Liftoff detected" checked, kept under that name
			Assert.Equal((0xE6EF & ~0x8000).ToString(), Form1.GetMyIni("RavenCustomConfig", name));
			// Puts back the custom-name list read at the start.
			typeof(dlgDownloadAll).GetMethod("SetINI", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "RavenCustomNames", "List", names });
		}

		[Fact]
		public void ConfigurationSavedToAFileLoadsBack()
		{
			Connect();
			string file = Path.Combine(dir, "saved.RavenCfg");
			Answer(FileName(file));
			Click("tabPageProg", "btnConfigSave");
			// The saved file holds the configuration read from the simulator, Hgt1=25 for 800 ft.
			Assert.Contains("Hgt1=25", File.ReadAllLines(file));
			Get<TextBox>("Agl1").Text = "1504";
			Answer(FileName(file));
			Click("tabPageProg", "btnConfigLoad");
			// Loading brings back 800 and a program string equal to the one the Raven holds, so no
			// change is left unsent.
			Assert.Equal("800", Get<TextBox>("Agl1").Text);
			Assert.Equal(Get<TextBox>("textBoxOldProgramString").Text, Get<TextBox>("textBoxProgString").Text);
			// a flight downloaded after the save is written to its own file
			string flight = Path.Combine(dir, "after-save.FIPa");
			Answer(FileName(flight));
			Click("tabPageStatus", "btnDownload1");
			Until(() => Form1.dlgWind.listBoxWindows.Items.Contains("Flight: " + Path.GetFileName(flight)));
			Assert.Equal("#FlightNum=1", File.ReadAllLines(flight)[3]);
		}

		[Fact]
		public void FileOpenOfAConfigurationEditsItWithoutADeviceButNotAFileOfAnotherType()
		{
			// The Open item of the main menu's first drop-down.
			ToolStripItem open = ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().First(i => i.Text.StartsWith("Open"));
			string other = Cfg("other.RavenCfg", "");
			// Same content with another type header, which the Open item must not show in a
			// ravenDialog.
			File.WriteAllText(other, File.ReadAllText(other).Replace("Type=Raven", "Type=Parrot"));
			Answer(FileName(other));
			open.PerformClick();
			Assert.Empty(Application.OpenForms.OfType<ravenDialog>());
			string file = Cfg("field.RavenCfg", "");
			Answer(FileName(file));
			open.PerformClick();
			rd = Application.OpenForms.OfType<ravenDialog>().Single();
			Assert.Contains("Raven configuration file " + file, rd.Text);
			Assert.Equal("800", Get<TextBox>("Agl1").Text);
			// Without a device Program is disabled, but the configuration can still be edited and
			// saved.
			Assert.False(Get<Button>("btnProgram").Enabled);
			Get<TextBox>("Agl1").Text = "992";
			string saved = Path.Combine(dir, "field2.RavenCfg");
			Answer(FileName(saved));
			Click("tabPageProg", "btnConfigSave");
			// 992 ft is saved as 31 units of 32 ft.
			Assert.Contains("Hgt1=31", File.ReadAllLines(saved));
		}

		// Flight Ready, motor on and off, then the states up to the download of the recorded flight.
		void TestFlight(Action burning)
		{
			TextBox steps = Get<TextBox>("textBoxSteps"), alt = Get<TextBox>("textBoxAltitude");
			// "Yes" answers the Flight Ready message box; an altitude of 0 marks the test flight
			// as ready.
			Answer(Press("Yes"));
			Click("tabPageTest", "btnFlightReady");
			Until(() => alt.Text == "0");
			Get<Button>("btnMotorControl").PerformClick();
			Until(() => steps.Text.Contains("burning"));
			// The caller's action runs while the motor burns, either cutting the motor itself or
			// waiting for the dialog to cut it.
			burning();
			Until(() => steps.Text.Contains("descending"));
			Until(() => steps.Text.Contains("landed"));
			// Flight Ready enabled again with altitude 0 marks the end of the test flight.
			Until(() => Get<Button>("btnFlightReady").Enabled && alt.Text == "0");
		}

		[Fact]
		public void FlightTestGoesThroughItsStatesAndDownloadsTheRecordedFlight()
		{
			Connect();
			string file = Path.Combine(dir, "test.FIPa");
			TestFlight(() => {
				// The motor is cut once above 50 ft; the steps box must then show coasting.
				Until(() => int.Parse(Get<TextBox>("textBoxAltitude").Text) > 50);
				Get<Button>("btnMotorControl").PerformClick();
				Assert.Contains("coasting", Get<TextBox>("textBoxSteps").Text);
			});
			// The recorded flight's download asks for a file name, answered here; it is saved as
			// bank 3 with flight counter 13.
			Answer(FileName(file));
			Until(() => Form1.dlgWind.listBoxWindows.Items.Contains("Flight: " + Path.GetFileName(file)));
			Assert.Equal("Flight Counter: 13", Counter(3));
			Assert.Equal("#FlightNum=3", File.ReadAllLines(file)[3]);
		}

		[Fact]
		public void WarningsForAConfigurationThatCannotBeShownAndForOldFirmware()
		{
			// A file with a BurnoutA line cannot be shown: the tabs stay disabled and a
			// configuration warning opens.
			rd = new ravenDialog(Cfg("burnout.RavenCfg", "BurnoutA=99\n"));
			rd.Show(main);
			Assert.False(Get<TabControl>("tabCfg").Enabled);
			dlgConfigWarning warning = Application.OpenForms.OfType<dlgConfigWarning>().Single();
			warning.Close();
			rd.Close();
			// Firmware 1.4 makes the dialog show its firmware warning with the current readings.
			Connect("--firmware 1.4");
			dlgFirmwareWarning dfw = Get<dlgFirmwareWarning>("dfw");
			Assert.True(dfw.Visible);
			Assert.Contains("firmware version (1.4)", dfw.textBoxWarning.Text);
			Assert.Contains("Current temperature: 68.4", dfw.textBoxCurrentData.Text);
			dfw.btnAcknowledge.PerformClick();
			Assert.False(dfw.Visible);
		}

		[Fact]
		public void ManufacturingModeChecksTheReadingsAndCutsTheMotorAtTheBurnoutHeight()
		{
			// Static settings that put the dialog in manufacturing mode for the Raven.
			Form1.manufacturingModeUnit = "Raven";
			Form1.manufacturingModeBurnoutAt = 100;
			Form1.manufacturingPowerSupplyAt = 9;
			Form1.manufacturingSerialNumber = 42;
			Form1.manufacturingIniFile = Path.Combine(dir, "manu.ini");
			try
			{
				Connect();
				// the factory configuration is programmed as soon as the Raven waits
				Until(() => Get<TextBox>("textBoxOldProgramString").Text == "76ED72EDE6EFE6EF0006001600BC00BC003000000000000000000000000000000000");
				Waiting();
				// With the supply set to 9, the battery box is not marked yellow, while the
				// barometric altitude is yellow and the filtered axial reading green.
				Assert.NotEqual(System.Drawing.Color.Yellow, Get<TextBox>("textBoxLiveBattery").BackColor);
				Assert.Equal(System.Drawing.Color.Yellow, Get<TextBox>("textBoxLiveBaroAlt").BackColor);
				Assert.Equal(System.Drawing.Color.LightGreen, Get<TextBox>("textBoxLiveAxialFiltered").BackColor);
				// The test never cuts the motor; the flight reaches coasting only when the dialog
				// cuts it at the burnout height.
				TestFlight(() => Until(() => Get<TextBox>("textBoxSteps").Text.Contains("coasting")));
				// downloaded without asking, under the manufacturing name, beside the manufacturing file
				string file = dir + "/Raven-Ser00042-Bnk3-Flt013.FIPa";
				Until(() => Form1.dlgWind.listBoxWindows.Items.Contains("Flight: " + Path.GetFileName(file)));
				// Peak of field 16 less 1000 must lie between 100 and 400, at or above the 100 ft
				// burnout height.
				Assert.InRange(File.ReadAllLines(file).Skip(5).Max(l => int.Parse(l.Split('\t')[16])) - 1000, 100, 400);
			}
			finally
			{
				// Static values are put back so later tests in the same process do not run in
				// manufacturing mode.
				Form1.manufacturingModeUnit = null;
				Form1.manufacturingModeBurnoutAt = 0;
				Form1.manufacturingPowerSupplyAt = 5;
				Form1.testFlightComplete = false;
			}
		}
}
}

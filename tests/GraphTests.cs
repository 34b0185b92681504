/*
 * Tests the flight graph window and the native flight engine with synthetic flight files. Samples
 * yields one made-up flight, and Write turns it into Parrot, Raven or Sparrow text in a temporary
 * folder that each test instance creates and deletes. The first group starts the program with such
 * files and works its menus and dialogs. Answer answers modal dialogs from a timer, and Mouse and
 * MenuItem reach private handlers through reflection. The second group calls the engine library
 * directly to check loading, derived values, axis scaling and discarding.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Parrot1;
using Xunit;
using static Parrot1.Tests.SimRig;

namespace Parrot1.Tests
{
	// Flight files opened as graphs: each job from the program's start, then the engine's rules they rest on.
	public class GraphTests : IDisposable
	{
		/// <summary>
		/// A unique folder per test instance, so tests never share files.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "graphtests-" + Guid.NewGuid().ToString("N"));
		Form1 main;

		public GraphTests() { Directory.CreateDirectory(dir); }

		public void Dispose()
		{
			// Only the tests that start the program set main.
			if (main != null) main.Dispose();
			Directory.Delete(dir, true);
		}

		// A flight: 1 s on the pad, 1 s of 8 g boost, apogee near 10 s at 600 ft above a 1500 ft pad.
		static IEnumerable<float[]> Samples()
		{
			// 400 samples, 0.05 s apart, so time runs from 0 to 19.95 s.
			for (int i = 0; i < 400; i++) {
				// Height is 0 until 1 s, then a sine that peaks at t = 10 with 600 ft and is back
				// to about 0 at 19 s.
				float t = i * 0.05f, h = t < 1 ? 0 : 600 * (float)Math.Sin(Math.PI * (t - 1) / 18);
				float g = t < 1 ? 1 : t < 2 ? 8 : -1;
				// Pressure in atmospheres for the pad's 1500 ft plus height. At t = 0 this gives
				// about 0.9469, the value the engine tests expect.
				float atm = (float)Math.Pow(1 - (1500 + h) * 0.00198122 / 288.15, 5.255882740020752);
				// Columns: time, accel in g, height, pressure, flags (1 from t = 1, plus 4 from t
				// = 10, which the engine reads as liftoff and apogee detect), and temperature
				// falling from 72 F by 0.0036 per foot.
				yield return new[] { t, g, h, atm, (t >= 1 ? 1 : 0) | (t >= 10 ? 4 : 0), 72 - h * 0.0036f };
			}
		}

		string Write(string name, Func<float[], string> line, string head = "", string tail = "")
		{
			string path = Path.Combine(dir, name);
			// Each sample becomes one LF-ended line between the optional head and tail.
			File.WriteAllText(path, head + string.Concat(Samples().Select(s => line(s) + "\n")) + tail);
			return path;
		}

		string Parrot(string name = "flight1.FIPa")
		{
			// The first sample becomes "0.00\t100\t3\t812\t0\t720\t9469\t1": accel ×100,
			// temperature ×10 and pressure ×10000, all truncated.
			return Write(name, s => string.Format("{0:F2}\t{1}\t3\t812\t{2}\t{3}\t{4}\t1", s[0], (int)(s[1] * 100), s[4], (int)(s[5] * 10), (int)(s[3] * 10000)),
				"", "20.00\t-1\t-1\t-1\t-1\t-1\t-1\t1\n");
		}

		string Raven(string name = "flight3.FIPa")
		{
			// Height is written as whole feet; at 5.5 s, 600·sin(π·4.5/18) = 424.26 gives 424, the
			// value the engine test reads back.
			return Write(name, s => string.Join("\t", new object[] { s[0].ToString("F3"), (int)(s[1] * 100), 2, 120, 3900, 3880, 100, 100, 0, 0,
				8100, (int)(s[3] * 25000), (int)(s[5] * 100), 0, (int)(s[1] * 100), 2, (int)s[2], 1 }), "#Component=Raven3\n#FlightNum=1\n");
		}

		parrotGraph Start(string file)
		{
			// Passing the file as a command-line argument opens it as a graph once pending events
			// are handled.
			main = new Form1(new[] { file });
			Application.DoEvents();
			parrotGraph pg = (parrotGraph)main.ActiveMdiChild;
			// Refresh paints the panel at once, before the tests read its drawing fields.
			pg.panel1.Refresh();
			return pg;
		}

		void FileMenu(string item)
		{
			main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "File").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
		}

		/// <summary>
		/// Reads a private instance field by name; an unknown name makes GetField return null, so
		/// the call throws.
		/// </summary>
		static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		static object Call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		static void Click(Form f, string text)
		{
			All(f).OfType<Button>().First(b => b.Text == text).PerformClick();
		}

		// Types into the file name box of a file dialog.
		static void FileName(Form f, string text)
		{
			All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = text;
		}

		// Answers the modal dialogs the next steps open, one step per dialog.
		static void Answer(params Action<Form>[] steps)
		{
			int k = 0;
			Form seen = null, last = null;
			// Polls every 200 ms for the topmost visible modal form.
			Timer t = new Timer { Interval = 200 };
			t.Tick += (s, e) => {
				// A dialog first seen on tick 3 is answered on tick 4, and the same form is never
				// answered twice.
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
				// A dialog is answered on the tick after it shows, once it has set itself up.
				if (f != seen) seen = f;
				else if (f != null && f != last) {
					last = f;
					try { steps[k++](f); }
					catch (Exception) { f.Close(); k = steps.Length; }
					// The timer stops after the last step.
					if (k == steps.Length) t.Stop();
				}
			};
			t.Start();
		}

		static void Near(double expected, double actual, double tolerance)
		{
			Assert.InRange(actual, expected - tolerance, expected + tolerance);
		}

		static void Mouse(parrotGraph pg, string handler, MouseButtons b, Point p)
		{
			// Calls the private handler directly with panel1 as sender, so no real mouse input is
			// needed.
			Call(pg, handler, pg.panel1, new MouseEventArgs(b, 1, p.X, p.Y, 0));
		}

		static void Drag(parrotGraph pg, Point from, Point to)
		{
			Mouse(pg, "panel1_MouseDown", MouseButtons.Left, from);
			Mouse(pg, "panel1_MouseMove", MouseButtons.Left, to);
			Mouse(pg, "panel1_MouseUp", MouseButtons.Left, to);
		}

		static void MenuItem(parrotGraph pg, string menu, string axis, string item)
		{
			// Sets the axis the menu handlers act on, as a right-click would.
			pg.GetType().GetField("selectedAxis", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pg, axis);
			Get<ContextMenu>(pg, menu).MenuItems.Cast<MenuItem>().First(m => m.Text == item).PerformClick();
		}

		[Fact]
		public void CommandLineFileOpensAsGraph()
		{
			string file = Parrot();
			parrotGraph pg = Start(file);
			Assert.Equal(file, pg.dataFileName);
			Assert.Equal(new[] { "Flight: flight1.FIPa" }, Form1.dlgWind.listBoxWindows.Items.Cast<string>());
			// Acceleration and altitude are the series selected by default.
			Assert.Equal(new[] { "Axial Accel (Gs)", "Baro Altitude (Ft)" }, Form1.dlgParm.listBoxData.SelectedItems.Cast<string>());
			// The altitude axis must reach the 600 ft apogee.
			Assert.True(pg.limits["Baro Altitude (Ft)"].MaxPlot >= 600);
			// the Parameters window shows its buttons whole
			Assert.All(All(Form1.dlgParm).OfType<Button>(), b => Assert.True(Form1.dlgParm.ClientRectangle.Contains(b.Bounds)));
		}

		[Fact]
		public void OpenOfSeveralFilesShowsGridTabsCurvesAndWindowEntry()
		{
			string a = Parrot(), b = Raven(), bad = Path.Combine(dir, "notes.dat");
			File.WriteAllText(bad, "not a flight\n");
			main = new Form1(new string[0]);
			main.Show();
			Answer(f => {
				// Three quoted names in one file box; the non-flight file must not add a tab.
				FileName(f, "\"" + a + "\" \"" + b + "\" \"" + bad + "\"");
				Click(f, "Open");
			});
			FileMenu("Open...");
			parrotGraph pg = (parrotGraph)main.ActiveMdiChild;
			Assert.Equal(new[] { "Graph", "Summary", "flight1.FIPa", "flight3.FIPa" }, pg.tabCtrl.TabPages.Cast<TabPage>().Select(p => p.Text));
			// Names from the second file keep their prefix, as in "flight3 Axial Accel (Gs)".
			Assert.StartsWith("flight3.FIPa", pg.tabCtrl.TabPages[3].Controls[0].Text);
			DataGridView grid = pg.tabCtrl.TabPages[1].Controls.OfType<DataGridView>().Single();
			Assert.Equal("Average PreLaunch Altitude (ft)", grid[0, 0].Value);
			// The summary's first row reads back the 1500 ft pad.
			Near(1500, double.Parse((string)grid[1, 0].Value), 5);
			Assert.Contains("flight3 Axial Accel (Gs)", Form1.dlgParm.listBoxData.Items.Cast<string>());
			Assert.Equal(new[] { "Axial Accel (Gs)", "Baro Altitude (Ft)" }, Form1.dlgParm.listBoxData.SelectedItems.Cast<string>());
			// The window list keeps the first flight's entry.
			Assert.Equal("Flight: flight1.FIPa", Form1.dlgWind.listBoxWindows.Items[0]);
		}

		[Fact]
		public void ParameterWindowRedrawsSetsDragModeCopiesAndSaves()
		{
			parrotGraph pg = Start(Parrot());
			Form1.dlgParm.listBoxData.SelectedItems.Add("Temperature (F)");
			Form1.dlgParm.listBoxEvents.SelectedItems.Add("Apogee");
			// The temperature axis must include the 72 F pad reading.
			Assert.True(pg.limits["Temperature (F)"].MaxPlot > 71.9f);
			Assert.True(Get<Rectangle>(pg, "graphAreaRect").Y > Get<int>(pg, "bottomOfTitle"));

			RadioButton discard = All(Form1.dlgParm).OfType<RadioButton>().First(r => r.Text == "Discard");
			// Discard mode turns zoom mode off until ResetSelectMode restores it.
			discard.Checked = true;
			Assert.False(Form1.dlgParm.ZoomMode());
			Form1.dlgParm.ResetSelectMode();
			Assert.True(Form1.dlgParm.ZoomMode());

			Click(Form1.dlgParm, "Copy");
			string[] copied = Clipboard.GetText().Split('\n');
			Assert.Equal("Time (sec)\tAxial Accel (Gs)\tTemperature (F)\tBaro Altitude (Ft)", copied[0]);
			// The first row has time 0, 1 g, 72 F and 0 ft, in selection order.
			Assert.Equal("0\t1\t72\t0", copied[1]);

			string csv = Path.Combine(dir, "saved.csv");
			Answer(f => { FileName(f, csv); Click(f, "Save"); });
			Click(Form1.dlgParm, "Save...");
			string[] saved = File.ReadAllLines(csv);
			Assert.Equal("Time (sec),Axial Accel (Gs),Temperature (F),Baro Altitude (Ft),Apogee (event)", saved[0]);
			// One header line plus 400 samples; the closing -1 row is not saved.
			Assert.Equal(401, saved.Length);
		}

		[Fact]
		public void GraphZoomsDiscardsEditsCopiesReadsOutAndRecomputes()
		{
			parrotGraph pg = Start(Parrot());
			Func<Rectangle> area = () => Get<Rectangle>(pg, "graphAreaRect");
			Func<float, int> x = t => {
				dataLimits l = pg.limits["Time (sec)"];
				// Maps a time to a pixel linearly: with MinPlot 0, MaxPlot 20, an area 400 wide
				// starting at X = 50, x(5) = 50 + 5·400/20 = 150.
				return area().X + (int)((t - l.MinPlot) * area().Width / (l.MaxPlot - l.MinPlot));
			};
			Rectangle plot = area(), time = Get<Dictionary<string, Rectangle>>(pg, "axisRect")["Time (sec)"];

			// A drag along the time axis strip zooms time; the ranges allow for rounding to axis
			// labels.
			Drag(pg, new Point(x(5), time.Y + 5), new Point(x(10), time.Y + 5));

			Assert.InRange(pg.limits["Time (sec)"].MinPlot, 4, 5);
			Assert.InRange(pg.limits["Time (sec)"].MaxPlot, 10, 14);
			MenuItem(pg, "rmcT", "Time (sec)", "Reset All Zoom");
			// -1e37 marks an unset maximum, which scaling turns back into the full range.
			Assert.Equal(-1e37f, pg.limits["Time (sec)"].MaxPlot);
			pg.panel1.Update();

			Mouse(pg, "panel1_MouseDown", MouseButtons.Left, new Point(x(10), plot.Y + 50));
			Mouse(pg, "panel1_MouseMove", MouseButtons.Left, new Point(x(10) + 1, plot.Y + 50));
			// Reads the readout text from the tooltip's private window while the button is still
			// held.
			string[] readout = Get<Control>(Get<ToolTip>(pg, "toolTip1"), "tooltip_window").Text.Split('\n');
			Mouse(pg, "panel1_MouseUp", MouseButtons.Left, new Point(x(10) + 1, plot.Y + 50));
			Near(10, double.Parse(readout[1].Substring(11)), 0.1);
			// "Baro Altitude (Ft) " is 19 characters, so Substring(19) leaves the number.
			Near(600, double.Parse(readout.Single(l => l.StartsWith("Baro Altitude (Ft) ")).Substring(19)), 6);

			// Dragging up from mid-height left of the time axis start zooms the altitude axis to
			// its upper half.
			Drag(pg, new Point(time.X - 5, plot.Y + plot.Height / 2), new Point(time.X - 5, plot.Y));
			Assert.True(pg.limits["Baro Altitude (Ft)"].MinPlot > 100);
			MenuItem(pg, "rmc", "Baro Altitude (Ft)", "Zoom Out");
			Assert.Equal(1e37f, pg.limits["Baro Altitude (Ft)"].MinPlot);

			// Text boxes 5 and 6 of the edit dialog take the axis minimum and maximum.
			Answer(f => { All(f).OfType<TextBox>().ElementAt(5).Text = "100"; All(f).OfType<TextBox>().ElementAt(6).Text = "300"; Click(f, "OK"); });
			MenuItem(pg, "rmc", "Baro Altitude (Ft)", "Edit");
			Assert.Equal(new[] { 100f, 300f }, new[] { pg.limits["Baro Altitude (Ft)"].MinPlot, pg.limits["Baro Altitude (Ft)"].MaxPlot });

			All(Form1.dlgParm).OfType<RadioButton>().First(r => r.Text == "Discard").Checked = true;
			// In discard mode, dragging from 15 s to the plot's right edge removes the later rows,
			// and the mode then goes back to zoom.
			Drag(pg, new Point(x(15), time.Y + 5), new Point(plot.Right, time.Y + 5));
			Assert.True(pg.limits["Time (sec)"].MaxValue < 15.1f);
			Assert.True(Form1.dlgParm.ZoomMode());

			Answer(f => { All(f).OfType<TextBox>().First().Text = "Club launch"; Click(f, "OK"); });
			MenuItem(pg, "rmcTitle", "", "Edit Title");
			Assert.Equal("Club launch", Get<string>(pg, "titleString"));
			Assert.Equal("Club launch", Form1.dlgWind.listBoxWindows.Items[0]);

			MenuItem(pg, "rmcGraph", "", "Copy Graph");
			Assert.True(Clipboard.ContainsImage());

			DataGridView grid = pg.tabCtrl.TabPages[1].Controls.OfType<DataGridView>().Single();
			int comp = Enumerable.Range(0, 30).First(r => (string)grid[0, r].Value == "Temp Compensated Altitude (Ft)");
			string before = (string)grid[2, comp].Value;
			// Editing the pad temperature in column 2 recomputes the summary, lowering the
			// compensated altitude by more than 30 ft.
			grid[2, 1].Value = "20";
			Assert.Equal("Ambient PreLaunch Temp (degF)", grid[0, 1].Value);
			Assert.True(double.Parse((string)grid[2, comp].Value) < double.Parse(before) - 30);
			Assert.True(pg.doRedraw);
			// a value typed in a row below the summary changes nothing
			grid[2, 40].Value = "5";
			// analysed again, a MAX value keeps the row of its MIN
			int axial = Enumerable.Range(0, 30).First(r => (string)grid[0, r].Value == "Axial Accel (Gs)");
			pg.ReAnalyzeFlight();
			Assert.Equal(new[] { "Axial Accel (Gs)", "Lateral Accel (Gs)" }, new[] { grid[0, axial].Value, grid[0, axial + 1].Value });
		}

		[Fact]
		public void PrintPrintsTheActiveGraph()
		{
			parrotGraph pg = Start(Parrot());
			string ps = Path.Combine(dir, "graph.ps");
			// Two dialogs in order: the print dialog set to print to a file, then the file name
			// dialog.
			Answer(f => { All(f).OfType<CheckBox>().First(c => c.Text == "Print to fil&e").Checked = true; Click(f, "OK"); },
				f => { FileName(f, ps); Click(f, "Save"); });
			FileMenu("Print...");
			// The PostScript output must contain an image.
			Assert.Contains("/ImageType", File.ReadAllText(ps));
		}

		[Fact]
		public void WindowListBringsForwardRenamesAndCopies()
		{
			parrotGraph first = Start(Parrot());
			parrotGraph second = new parrotGraph(Raven());
			second.MdiParent = main;
			second.Show();
			second.WindowState = FormWindowState.Maximized;
			// The second graph is added to the list and form list by hand, as the program does
			// when opening one.
			Form1.dlgWind.listBoxWindows.Items.Add("Flight: flight3.FIPa");
			Form1.dlgWind.formList.Add(second);
			Form1.dlgWind.SelectLast();
			Form1.dlgWind.listBoxWindows.SelectedIndex = 0;
			Application.DoEvents();
			Assert.Same(first, main.ActiveMdiChild);

			ContextMenu menu = Get<ContextMenu>(Form1.dlgWind, "rmc");
			Answer(f => { All(f).OfType<TextBox>().Last().Text = "renamed.FIPa"; Click(f, "OK"); });
			menu.MenuItems[0].PerformClick();
			// The rename dialog renames the file on disk and the list entry.
			Assert.True(File.Exists(Path.Combine(dir, "renamed.FIPa")));
			Assert.Equal("Flight: renamed.FIPa", Form1.dlgWind.listBoxWindows.Items[0]);

			string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal), copy = Path.Combine(home, "renamed.FIPa");
			Answer(f => {
				TreeView tree = All(f).OfType<TreeView>().Single();
				// Picks the Personal folder under the tree's first node as the copy target.
				tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Personal");
				Click(f, "OK");
			});
			menu.MenuItems[1].PerformClick();
			Assert.True(File.Exists(copy));
			// Removed so the home folder is left as it was.
			File.Delete(copy);

			// the active graph is renamed in its own entry, whichever entry is selected
			second.Activate();
			Application.DoEvents();
			Assert.Equal(0, Form1.dlgWind.listBoxWindows.SelectedIndex);
			Answer(f => { All(f).OfType<TextBox>().Last().Text = "second.FIPa"; Click(f, "OK"); });
			menu.MenuItems[0].PerformClick();
			Assert.Equal(new[] { "Flight: renamed.FIPa", "Flight: second.FIPa" }, Form1.dlgWind.listBoxWindows.Items.Cast<string>());

			// with no graph open, the menu has nothing to act on
			first.Close();
			second.Close();
			// With both graphs closed, these clicks must not throw.
			menu.MenuItems[0].PerformClick();
			menu.MenuItems[1].PerformClick();
		}

		// ---------------------------------------------------------------- the engine's rules

		const string RF = "libRocketFlight.so";
		/// <summary>
		/// One engine instance holds every loaded flight; functions take it as their first
		/// argument.
		/// </summary>
		[DllImport(RF)] static extern IntPtr NewRocketFlight();
		[DllImport(RF)] static extern int LoadDatafile(IntPtr rf, string file, IntPtr hWnd);
		[DllImport(RF)] static extern IntPtr GetFlightDataNamePtr(IntPtr rf, int i);
		[DllImport(RF)] static extern IntPtr GetFlightEventNamePtr(IntPtr rf, int i);
		[DllImport(RF)] static extern double GetLaunchData(IntPtr rf, string name);
		[DllImport(RF)] static extern void SetLaunchData(IntPtr rf, string name, float value);
		[DllImport(RF)] static extern IntPtr GetFlightData(IntPtr rf, string name);
		[DllImport(RF)] static extern IntPtr GetFlightEventData(IntPtr rf, string name);
		[DllImport(RF)] static extern int GetFlightDataAt(IntPtr rf, IntPtr v, float t, ref float value);
		[DllImport(RF)] static extern int GetFlightIndexRange(IntPtr rf, ref int start, ref int stop);
		[DllImport(RF)] static extern void GetFlightDataRange(IntPtr rf, string name, ref float min, ref float max);
		[DllImport(RF)] static extern void ScaleAxis(IntPtr rf, ref float v1, ref float v2, int ticks, int majors);
		[DllImport(RF)] static extern void DiscardData(IntPtr rf, string name, float lo, float hi);
		[DllImport(RF)] static extern int SaveData(IntPtr rf, string data, string events, string file, int style);

		static IntPtr Load(params string[] files)
		{
			IntPtr rf = NewRocketFlight();
			// Zero means the file loaded.
			foreach (string f in files) Assert.Equal(0, LoadDatafile(rf, f, IntPtr.Zero));
			return rf;
		}

		static float At(IntPtr rf, string name, float t)
		{
			float v = 0;
			// Falls back to the event series when no data series has the name.
			IntPtr vec = GetFlightData(rf, name) == IntPtr.Zero ? GetFlightEventData(rf, name) : GetFlightData(rf, name);
			// A zero result means no value at that time, which becomes NaN.
			return GetFlightDataAt(rf, vec, t, ref v) != 0 ? v : float.NaN;
		}

		static List<string> Names(Func<int, IntPtr> name)
		{
			List<string> list = new List<string>();
			// Asks for name after name until the engine returns an empty one.
			for (string s; (s = Marshal.PtrToStringAnsi(name(list.Count))).Length > 0;) list.Add(s);
			return list;
		}

		[Fact]
		public void FileFormatsGiveScaledSeriesEventsAndUniqueNames()
		{
			// Sparrow lines end with CR; height is written whole, pressure ×25000.
			string sparrow = Write("flight2.txt", s => string.Format("$FWFLT,{0:F2},0,0,{1},3900,{2},{3},{4},4100,4050\r", s[0], (int)s[2], s[4], (int)(s[5] * 10), (int)(s[3] * 25000)), "#F1\n");
			IntPtr rf = Load(Parrot(), Raven(), sparrow);
			List<string> data = Names(i => GetFlightDataNamePtr(rf, i)), events = Names(i => GetFlightEventNamePtr(rf, i));
			Assert.DoesNotContain("Time (sec)", data);
			// All data and event names together have no duplicates across the three files.
			Assert.Equal(data.Count + events.Count, data.Concat(events).Distinct().Count());
			Assert.Contains("Apogee Detect", events);
			Near(0.9469, At(rf, "Pressure (Atm)", 0), 1e-5);
			Near(72, At(rf, "Temperature (F)", 0), 1e-5);
			Near(8, At(rf, "Axial Accel (Gs)", 1.5f), 1e-5);
			Assert.Equal(1f, At(rf, "Apogee Detect", 10.5f));
			Assert.Equal(0f, At(rf, "Apogee Detect", 9.5f));
			// Looser tolerance for the ×25000 pressure: 0.94697·25000 truncates to 23674, read
			// back as 0.94696.
			Near(0.9469, At(rf, "flight3 Pressure (Atm)", 0), 1e-4);
			Near(424, At(rf, "flight3 Device Baro Altitude (Ft)", 5.5f), 1e-3);
			Near(72, At(rf, "flight2 Temperature (F)", 0), 1e-5);
			float min = 0, max = 0;
			GetFlightDataRange(rf, "Axial Accel (Gs)", ref min, ref max);
			// The minimum is the -1 g coast after boost.
			Assert.Equal(-1f, min);

			string csv = Path.Combine(dir, "saved.csv");
			// SaveData returns 1 here, and the file reloads with just the two chosen series and
			// the Liftoff event.
			Assert.Equal(1, SaveData(rf, "Baro Altitude (Ft),flight3 Axial Accel (Gs)", "Liftoff", csv, 0));
			IntPtr back = Load(csv);
			Assert.Equal(new[] { "Baro Altitude (Ft)", "flight3 Axial Accel (Gs)" }, Names(i => GetFlightDataNamePtr(back, i)));
			Near(At(rf, "Baro Altitude (Ft)", 8), At(back, "Baro Altitude (Ft)", 8), 1e-3);
			Assert.Equal(1f, At(back, "Liftoff", 3));

			File.WriteAllText(csv, "no numbers here\n");
			Assert.NotEqual(0, LoadDatafile(back, csv, IntPtr.Zero));
			Assert.NotEqual(0, LoadDatafile(back, Path.Combine(dir, "missing.FIPa"), IntPtr.Zero));
			// Failed loads leave the two loaded series in place.
			Assert.Equal(2, Names(i => GetFlightDataNamePtr(back, i)).Count);
		}

		[Fact]
		public void DerivedValuesFollowPadPressureTemperatureAndOverrides()
		{
			IntPtr rf = Load(Parrot());
			Near(1500, GetLaunchData(rf, "Average PreLaunch Altitude (ft)"), 5);
			Near(72, GetLaunchData(rf, "Ambient PreLaunch Temp (degF)"), 1e-5);
			Near(1, GetLaunchData(rf, "Liftoff Time (sec)"), 1e-5);
			// An unknown name gives NaN.
			Assert.True(double.IsNaN(GetLaunchData(rf, "No such value")));
			Assert.Equal(0f, At(rf, "Baro Altitude (Ft)", 0.5f));
			Near(600, At(rf, "Baro Altitude (Ft)", 10), 6);
			Near(600, GetLaunchData(rf, "Baro Altitude (Ft) - MAX"), 6);
			Assert.Equal(0f, At(rf, "Accel Velocity (Ft/s)", 0.5f));
			// 0.95 s of 8 g boost, from 1.0 to 1.95 s, is 19 steps of 0.05 s: 19·0.05·8·32.15 ≈
			// 244.3 ft/s.
			Near(19 * 0.05 * 8 * 32.15, At(rf, "Accel Velocity (Ft/s)", 1.95f), 0.1);
			float warm = At(rf, "Temp Compensated Altitude (Ft)", 10);
			// The override is read back and feeds the derived altitude.
			SetLaunchData(rf, "Ambient PreLaunch Temp (degF)", 20);
			Assert.Equal(20, GetLaunchData(rf, "Ambient PreLaunch Temp (degF)"));
			Assert.True(At(rf, "Temp Compensated Altitude (Ft)", 10) < warm - 40);
			Near(At(rf, "Temp Compensated Altitude (Ft)", 10), GetLaunchData(rf, "Temp Compensated Altitude (Ft) - MAX"), 6);
		}

		[Theory]
		[InlineData(0f, 10f, 0f, 10f)]
		[InlineData(0f, 977.1f, 0f, 1000f)]
		[InlineData(4.4f, 13.6f, 4f, 14f)]
		[InlineData(-1.67f, 8f, -2f, 8f)]
		[InlineData(5f, 5f, 4.6f, 5.6f)]
		[InlineData(1e37f, -1e37f, 0f, 1f)]
		public void ScaleAxisGivesRoundLabelsAroundTheRangeAndKeepsAScaledOne(float lo, float hi, float v1, float v2)
		{
			// The null instance shows scaling needs no loaded flight. It widens the range to round
			// labels: 977.1 goes to 1000, a single value 5 to 4.6–5.6, and the unset pair
			// 1e37/-1e37 to 0–1.
			ScaleAxis(IntPtr.Zero, ref lo, ref hi, 50, 5);
			Assert.Equal(new[] { v1, v2 }, new[] { lo, hi });
			// Scaling a range that is already scaled leaves it unchanged.
			ScaleAxis(IntPtr.Zero, ref lo, ref hi, 50, 5);
			Assert.Equal(new[] { v1, v2 }, new[] { lo, hi });
		}

		[Fact]
		public void DiscardRemovesRowsByTimeOrSamplesByValueAndKeepsRowNumbers()
		{
			IntPtr rf = Load(Parrot());
			int start = 0, stop = 0;
			GetFlightIndexRange(rf, ref start, ref stop);
			// Discarding by time removes whole rows, leaving 14.95 s as the last time.
			DiscardData(rf, "Time (sec)", 15, 30);
			float min = 0, max = 0;
			GetFlightDataRange(rf, "Time (sec)", ref min, ref max);
			Near(14.95, max, 1e-5);
			Assert.True(float.IsNaN(At(rf, "Pressure (Atm)", 16)));
			// Discarding by value removes only the -1 g samples, so the range becomes 1 to 8 and
			// the MIN becomes 1.
			DiscardData(rf, "Axial Accel (Gs)", -1.5f, -0.5f);
			GetFlightDataRange(rf, "Axial Accel (Gs)", ref min, ref max);
			Assert.Equal(new[] { 1f, 8f }, new[] { min, max });
			Assert.Equal(1, GetLaunchData(rf, "Axial Accel (Gs) - MIN"));
			GetFlightDataRange(rf, "Baro Altitude (Ft)", ref min, ref max);
			// Altitude in the same rows is kept, so its 600 ft peak survives.
			Near(600, max, 6);
			int start2 = 0, stop2 = 0;
			GetFlightIndexRange(rf, ref start2, ref stop2);
			// The index range is unchanged, so row numbers stay the same after both discards.
			Assert.Equal(new[] { start, stop }, new[] { start2, stop2 });
		}
	}
}

/*
 * Loads one or more flight data files into a native flight store and shows them in a tabbed
 * window: a graph of chosen data curves with event sparklines, a summary text and grid of launch
 * values, and the raw file text. The handle `rf`, created in `InitializeThis`, goes into every
 * native call. The names of launch values, data series and events are read from it by index until
 * an empty name comes back, and they seed `selectedData`, `limits`, `axisRect` and the shared list
 * boxes on `Form1.dlgParm`. `panel1_Paint` rebuilds an off-screen bitmap only when `doRedraw` is
 * set or the panel size changes: `graphAreaRect` shrinks step by step as the title, time axis,
 * sparkline rows and curve axes claim space, then curves are drawn clipped to what is left. Mouse
 * drags on an axis pick a value range, which `panel1_MouseUp` turns into new plot limits or into
 * discarded native data depending on the parameter dialog's mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Parrot1
{


	/// <summary>
	/// Each window owns its own native handle, limits and selection state, while the parameter
	/// dialog and the window list are static members of `Form1` shared by every graph window;
	/// activating a window reloads the shared lists with that window's names.
	/// </summary>
	public class parrotGraph : Form
	{

		/// <summary>
		/// Every import binds a native export by its exact decorated name, so a change to a native
		/// signature also needs a matching `EntryPoint` here; no `CallingConvention` is given, so
		/// the platform default applies.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?NewRocketFlight@@YGPAHXZ")]
		static extern IntPtr NewRocketFlight();

		/// <summary>
		/// `InitializeThis` treats a return of 0 as a loaded file and only then adds a tab for it;
		/// the raw text box handle is passed in so the native side can write into it.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?LoadDatafile@@YGHPAHPADPAUHWND__@@@Z")]
		static extern int LoadDataFile(IntPtr rf, string fileName, IntPtr hWndText);

		/// <summary>
		/// Fills `start` and `stop` by reference with the first and last line indexes of the loaded
		/// flight; it is called twice in a row to seed both the working span and the full span.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightIndexRange@@YGHPAHAAH1@Z")]
		static extern int GetFlightIndexRange(IntPtr rf, ref int start, ref int stop);

		/// <summary>
		/// The pointer-returning name getters are read with `Marshal.PtrToStringAnsi`, and each
		/// name loop stops at the first empty string.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?GetLaunchDataNamePtr@@YGPBDPAHH@Z")]
		static extern IntPtr GetLaunchDataNamePtr(IntPtr rf, int index);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetLaunchDataName@@YGPA_WPAHH@Z")]
		static extern string GetLaunchDataName(IntPtr rf, int index);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightEventNamePtr@@YGPBDPAHH@Z")]
		static extern IntPtr GetFlightEventNamePtr(IntPtr rf, int index);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightEventName@@YGPA_WPAHH@Z")]
		static extern string GetFlightEventName(IntPtr rf, int index);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightDataNamePtr@@YGPBDPAHH@Z")]
		static extern IntPtr GetFlightDataNamePtr(IntPtr rf, int index);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightDataName@@YGPA_WPAHH@Z")]
		static extern string GetFlightDataName(IntPtr rf, int index);

		/// <summary>
		/// Looks up a launch summary value by its display name; `updateGridInfo` and the
		/// constructors format the result by the unit text in that name.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?GetLaunchData@@YGNPAHPAD@Z")]
		static extern double GetLaunchData(IntPtr rf, string dataName);

		/// <summary>
		/// Writes an override for a launch value; `updateGridInfo` calls it before re-reading every
		/// row.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?SetLaunchData@@YGXPAHPADM@Z")]
		static extern void SetLaunchData(IntPtr rf, string dataName, float value);

		/// <summary>
		/// A zero result keeps the event out of `eventMask`, and both sparkline methods return
		/// early for events not in that map.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightEventBit@@YG_KPAHPAD@Z")]
		static extern ulong GetFlightEventBit(IntPtr rf, string eventName);

		/// <summary>
		/// Returns a handle to one named series, which the getters below take as `vectPtr`; the
		/// store handle itself is passed in their `fltPtr` slot.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightData@@YGPAHPAHPAD@Z")]
		static extern IntPtr GetFlightData(IntPtr rf, string dataName);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightDataValue@@YGMPAH0H@Z")]
		static extern float GetFlightDataValue(IntPtr fltPtr, IntPtr vectPtr, int dataIndex);

		/// <summary>
		/// Used by the hover tooltip; a false result leaves that curve out of the tooltip text.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightDataAt@@YG_NPAH0MAAM@Z")]
		static extern bool GetFlightDataAt(IntPtr fltPtr, IntPtr vectPtr, float atTime, ref float atData);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightEventAt@@YG_NPAH0MAAM@Z")]
		static extern bool GetFlightEventAt(IntPtr fltPtr, IntPtr vectPtr, float atTime, ref float atData);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightEventDataAt@@YG_NPAHPADMAAM@Z")]
		static extern bool GetFlightEventDataAt(IntPtr fltPtr, string dataName, float atTime, ref float atData);

		/// <summary>
		/// `panel1_SizeXAxis` walks indexes upward with this until it returns false, so false marks
		/// the end of the series.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightDataPair@@YG_NPAH0HAAM1@Z")]
		static extern bool GetFlightDataValuePair(IntPtr fltPtr, IntPtr vectPtr, int dIndex, ref float dTime, ref float dValue);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightEventData@@YGPAHPAHPAD@Z")]
		static extern IntPtr GetFlightEventData(IntPtr rf, string dataName);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightEventDataValue@@YGMPAH0H@Z")]
		static extern float GetFlightEventDataValue(IntPtr fltPtr, IntPtr vectPtr, int dataIndex);

		/// <summary>
		/// The first overload covers the whole series; the second covers only lines `start` through
		/// `stop` and drives the auto-scaling of every axis.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightDataRange@@YGXPAHPADAAM2@Z")]
		static extern void GetFlightDataRange(IntPtr fltPtr, string dataName, ref float min, ref float max);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetFlightDataRange@@YGXPAHPADAAM2HH@Z")]
		static extern void GetFlightDataRange(IntPtr fltPtr, string dataName, ref float min, ref float max, int start, int stop);

		/// <summary>
		/// Takes the range pair by reference and may change both ends; callers store the adjusted
		/// pair as the plotted limits.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?ScaleAxis@@YGXPAHAAM1HH@Z")]
		static extern void ScaleAxis(IntPtr fltPtr, ref float v1, ref float v2, int _minorTics, int _majorFreq);

		[DllImport("RocketFlight.dll", EntryPoint = "?SetPlotDataRange@@YGXPAHPADMM@Z")]
		static extern void SetPlotDataRange(IntPtr fltPtr, string dataName, float min, float max);

		/// <summary>
		/// `TC` uses this overload, passing a Win32 colour value built by
		/// `ColorTranslator.ToWin32`.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?TellColor@@YGXPADH@Z")]
		static extern void TellColor(string colorName, int colorValue);

		[DllImport("RocketFlight.dll", EntryPoint = "?TellColor@@YGXPADDDD@Z")]
		static extern void TellColor(string colorName, byte r, byte g, byte b);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetPlotColor@@YGXPAHPADAAH@Z")]
		static extern void GetPlotColor(IntPtr fltPtr, string dataName, ref int colorRef);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetPlotColorPtr@@YGPBDPAHPAD@Z")]
		static extern IntPtr GetPlotColorPtr(IntPtr fltPtr, string dataName);

		[DllImport("RocketFlight.dll", EntryPoint = "?GetPlotColor@@YGPA_WPAHPAD@Z")]
		static extern string GetPlotColor(IntPtr fltPtr, string dataName);

		/// <summary>
		/// Draws straight onto a raw device context; `panel1_MouseMove` calls it at a line's
		/// previous position before drawing at the new one, so a drag shows only the latest line.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?DrawXLine@@YGXPAUHDC__@@HHHHH@Z")]
		static extern void DrawXLine(IntPtr hdc, int colorRef,
											  int xf, int yf, int xt, int yt);

		/// <summary>
		/// Maps a time to an input line index; a negative result stops the hover tooltip from
		/// showing.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?GetTimeIndex@@YGHPAHM@Z")]
		static extern int GetTimeIndex(IntPtr fltPtr, float atTime);

		/// <summary>
		/// Maps lines `startLine`..`stopLine` of one series into the pixel box `x, y, width,
		/// height`, with time spanning `minTime`..`maxTime` across and data spanning
		/// `minData`..`maxData` up.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?DrawCurve@@YGHPAHPADHHMMMMHHHHPAUHDC__@@H@Z")]
		static extern int DrawCurve(IntPtr fltPtr, string dataName, int startLine, int stopLine,
 				   float minTime, float maxTime, float minData, float maxData, 
				   int x, int y, int width, int height, 
				   IntPtr hdc, int colorRef);

		/// <summary>
		/// The running sparkline count goes in as `sparkCount`, the same counter that picks the
		/// label colour.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?DrawEvent@@YGHPAHPADHHMMHHHHPAUHDC__@@H@Z")]
		static extern int DrawEvent(IntPtr fltPtr, string dataName, int startLine, int stopLine,
				  float minTime, float maxTime, 
				   int x, int y, int width, int height, 
				   IntPtr hdc, int sparkCount);

		/// <summary>
		/// Drops the samples whose value on the named series falls in `min`..`max`; both discard
		/// paths then refresh the limits or the grid from the store.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?DiscardData@@YGXPAHPADMM@Z")]
		static extern void DiscardData(IntPtr fltPtr, string dataName, float min, float max);

		[DllImport("RocketFlight.dll", EntryPoint = "?KeepData@@YGXPAHPADMM@Z")]
		static extern void KeepData(IntPtr fltPtr, string dataName, float min, float max);

		/// <summary>
		/// `dataNames` is one comma-joined string of selected curve names, as built by
		/// `ParamsCopy`.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?CopyClip@@YG_NPAHPAD@Z")]
		static extern bool CopyClip(IntPtr fltPtr, string dataNames);

		/// <summary>
		/// Data and event names arrive as two separate comma-joined strings; `saveStyle` is passed
		/// through unchanged from `ParamsSave`.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?SaveData@@YG_NPAHPAD11H@Z")]
		static extern bool SaveData(IntPtr fltPtr, string dataNames, string eventNames, string fileName, int saveStyle);


		/// <summary>
		/// Native flight store handle, created once in `InitializeThis`; it is passed as the first
		/// argument of every native call, including those whose parameter is named `fltPtr`.
		/// </summary>
		IntPtr rf;

		rocketFlight flight;
		/// <summary>
		/// Screen y just below the title, set on each bitmap rebuild; right clicks above it open
		/// the title menu, and vertical time lines start from it.
		/// </summary>
		int bottomOfTitle;
		/// <summary>
		/// Cleared while code writes grid cells, so `dataGridInfo_CellValueChanged` ignores edits
		/// it did not get from the user.
		/// </summary>
		bool watchGridForChange;
		dlgParams dlgP;
		/// <summary>
		/// Set while `PopulateParams` refills the shared list boxes; `ParamsChanged`, `ParamsCopy`
		/// and `ParamsSave` return at once while it is true.
		/// </summary>
		bool layingOut;

		/// <summary>
		/// Off-screen copy of the full rendered graph; paint copies it to the panel, and
		/// copy-to-clipboard and printing use it as it stands.
		/// </summary>
		Bitmap bm;
		/// <summary>
		/// Reset to the whole panel on each rebuild and narrowed by every layout step; its final
		/// value is the plot box that the mouse handlers use to map pixels to values.
		/// </summary>
		Rectangle graphAreaRect;
		int yTop;
		int yBot; 
		int xLft; 
		int xRgt;

		/// <summary>
		/// True once a drag line has been drawn at `mouseTo`, so the next move first redraws that
		/// spot and skips redrawing the start line.
		/// </summary>
		bool toLine;

		/// <summary>
		/// X of the hover cursor line inside the plot; 0 means no line is on screen.
		/// </summary>
		int vertLineX;

		/// <summary>
		/// `"Time (sec)"` followed by each flight data name; the mouse handlers test `axisRect`
		/// entries in this order.
		/// </summary>
		string[] dataLabels;
		/// <summary>
		/// Right-click menu for a data axis; `rmcT` below is the time-axis variant, and both
		/// dispatch to `MenuRightClick` by item text.
		/// </summary>
		ContextMenu rmc;
		ContextMenu rmcT;
		ContextMenu lmc;

		ContextMenu lmcTime; 

		/// <summary>
		/// Shown on a right click that hits neither the title nor an axis; its "Copy Graph" item
		/// goes to `MenuLeftClick`.
		/// </summary>
		ContextMenu rmcGraph;
		ContextMenu rmcTitle;

		List<string> launchSummaryNames;
		List<string> flightDataNames;
		List<string> flightEventNames;

		string titleString = "";
		/// <summary>
		/// Holds both data names and event names; true marks a name that is shown, which
		/// `PopulateParams` reapplies to the shared list boxes.
		/// </summary>
		Dictionary<string, bool> selectedData;
		/// <summary>
		/// Per-name limits. `MinPlot` equal to `1e+37f` and `MaxPlot` equal to `-1e+37f` mean
		/// unset, and most checks treat anything beyond ±1e+36 as unset, which lets the axis
		/// auto-scale.
		/// </summary>
		public Dictionary<string, dataLimits> limits;
		/// <summary>
		/// Only events whose native bit is non-zero are in this map.
		/// </summary>
		Dictionary<string, ulong> eventMask;
		/// <summary>
		/// Screen box of each drawn axis, used for hit-testing mouse presses; each rebuild first
		/// empties every entry so hidden axes cannot be hit.
		/// </summary>
		Dictionary<string, Rectangle> axisRect;

		/// <summary>
		/// Axis under the last mouse press, or empty when none; `selectedAxisLow` and
		/// `selectedAxisHigh` hold the value range of the last completed drag.
		/// </summary>
		string selectedAxis;
		float selectedAxisLow;
		float selectedAxisHigh;

		/// <summary>
		/// Width of the widest event label; the plot's left edge is pushed at least this far so the
		/// labels drawn to its left fit.
		/// </summary>
		int sparkLineMax;

		/// <summary>
		/// Forces the next paint to rebuild `bm` even when the panel size is unchanged.
		/// </summary>
		public bool doRedraw;
		/// <summary>
		/// `mousePt` is where a left press started, `mouseTo` is where the drag is now, and
		/// `mouseLine` records that a drag line has been drawn since the press.
		/// </summary>
		Point mousePt;
		Point mouseTo;
		bool mouseLine;
		int mouseMoveCnts;
		bool mouseDown;

		public string dataFileName;

		/// <summary>
		/// Counts sparklines in the current layout or drawing pass; its parity alternates the label
		/// colour between black and red.
		/// </summary>
		int sparkLineCount;

		/// <summary>
		/// `sparkLineStartY` is the top of the first sparkline row, taken after the title is
		/// placed, and `sparkLineAtY` advances one text line per event drawn.
		/// </summary>
		int sparkLineStartX;
		int sparkLineAtY;
		int sparkLineStartY;

		int startTimePctRange;
		int startTimeSliderDrawn;
		bool startTimeSliding;

		int xPctRange;
		int xSliderDrawn;
		bool xSliding;

		/// <summary>
		/// Time window handed to the native draw calls, copied from the time limits just before
		/// drawing.
		/// </summary>
		float viewMinTime;
		float viewMaxTime;

		/// <summary>
		/// Whole line span of the loaded data; `startLine`/`stopLine` are narrowed from it when the
		/// time axis has set limits.
		/// </summary>
		int fullRangeStartLine;
		int fullRangeStopLine;

		int numLines;
		int liftOffLine;
		int startLine;
		int stopLine;

		/// <summary>
		/// Time range of the current span; `panel1_AddCurveData` scales it in place while the time
		/// limits are unset.
		/// </summary>
		float minTime;
		float maxTime;

		float[] mAxial;
		float minAxial;
		float maxAxial;

		float[] mLateral;
		float minLateral;
		float maxLateral;

		float[] mVolts;
		float minVolts;
		float maxVolts;

		int[] mBits;

		float[] mTemperature;
		float minTemperature;
		float maxTemperature;

		float[] mPressure;
		float minPressure;
		float maxPressure;

		float[] mAccelVelocity;
		float minAccelVelocity;
		float maxAccelVelocity;

		float[] mAccelAltitude;
		float minAccelAltitude;
		float maxAccelAltitude;

		int[] mIndex;

        float[] mBaroAlt;
        float minBaroAlt;
        float maxBaroAlt;

        float[] mBaroAltTempCorrected;
        float minBaroAltTempCorrected;
        float maxBaroAltTempCorrected;

		/// <summary>
		/// Becomes true after the first bitmap build; mouse presses before that are ignored.
		/// </summary>
		private bool graphLoaded;

        public TabControl tabCtrl;
        private TabPage tabPageGraph;
        private TabPage tabPageSummary;
        public TabPage tabPageRaw;
        public TextBox textBoxRaw;
        private ToolTip toolTip1;
        private DataGridView dataGridInfo;
        private DataGridViewTextBoxColumn Parameter;
        private DataGridViewTextBoxColumn Value;
        private DataGridViewTextBoxColumn OverRide;
        private TextBox textBoxFileName;
        private Label label1;
        private TextBox textBoxWebURL;
        private Label label2;
        public TextBox textBoxSummary;
        public Panel panel1;

		string destUrl;
        System.ComponentModel.IContainer components;

        /// <summary>
        /// With an empty name, `InitializeThis` loads no file and skips reading the line range.
        /// </summary>
        public parrotGraph()
		{
			InitializeComponent();
			InitializeThis("");
		}

		/// <summary>
		/// The summary header is written before `InitializeThis`, so the launch values it appends
		/// follow it; `inputFileName` may join several paths with '|' and is shown in the file name
		/// box as given.
		/// </summary>
		public parrotGraph(string inputFileName)
		{
			InitializeComponent();
			textBoxSummary.AppendText("FILE: " + inputFileName + "\r\n");
			if (destUrl != null && destUrl.Length > 0) {
				textBoxSummary.AppendText("URL: " + destUrl + "\r\n");
			}
			textBoxSummary.AppendText("\r\n");
			InitializeThis(inputFileName);
			textBoxFileName.Text = inputFileName;
			textBoxWebURL.Text = destUrl;
		}
		/// <summary>
		/// Registers a colour with the native side under the text that `Color.ToString` gives,
		/// together with its Win32 colour value.
		/// </summary>
		public void TC(Color c)
		{
			TellColor(c.ToString(), System.Drawing.ColorTranslator.ToWin32(c));
		}
		void MenuRightClickGraph(Object obj, EventArgs ea)
		{
			if (((MenuItem)obj).Text == "Copy Graph")
			{
				Clipboard.SetImage(bm);
			}
		}
		/// <summary>
		/// Offers the file name after the last directory separator as the default title, or the
		/// current custom title when one is set.
		/// </summary>
		void MenuRightClickTitle(Object obj, EventArgs ea)
		{
			if (((MenuItem)obj).Text == "Edit Title")
			{
				dlgEditTitle dlg = new dlgEditTitle();
				dlg.txtBoxTitle.Text = dataFileName.Substring(dataFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
				if (titleString.Length > 0)
				{
					dlg.txtBoxTitle.Text = titleString;
				}
				if (dlg.ShowDialog() == DialogResult.OK)
				{
                    // This window's entry in the window list takes the new title, keeping the list
                    // in step with this window.
                    Form1.dlgWind.listBoxWindows.Items[Form1.dlgWind.formList.IndexOf(this)] = dlg.txtBoxTitle.Text;
					// Setting `doRedraw` is needed because the title is baked into the bitmap,
					// which a plain invalidate would reuse.
					titleString = dlg.txtBoxTitle.Text;
					doRedraw = true;
					panel1.Invalidate(); panel1.Update();
				}
			}
		}
		/// <summary>
		/// Dispatches on the menu item text, so the strings here must match those built in
		/// `InitializeThis` exactly.
		/// </summary>
		void MenuRightClick(Object obj, EventArgs ea)
		{
			MenuItem mnu = (MenuItem)obj;
			if (mnu.Text == "Edit Title")
			{
				titleString = "New Title from MenuRightClick";
				doRedraw = true;
				panel1.Invalidate(); panel1.Update();
				return;
			}
			if (mnu.Text == "Reset All Zoom")
			{
				// From the time-axis menu this clears the time limits and then every data curve's
				// limits, so the whole graph auto-scales again.
				resetLimits(selectedAxis);
				foreach (string key in flightDataNames)
				{
					if (key != selectedAxis) 	resetLimits(key);
				}
				doRedraw = true;
				panel1.Invalidate();
				return;
			}
			if (mnu.Text == "Zoom Out")
			{
				// Clears only the clicked axis, which falls back to its auto-scaled range on the
				// next rebuild.
				resetLimits(selectedAxis);
				doRedraw = true;
				panel1.Invalidate();
				return;
			}
			if (mnu.Text == "Edit")
			{
				updateLimits(selectedAxis);
				return;
			}
		}
		/// <summary>
		/// Acts on the value range left by the last drag in `panel1_MouseUp`.
		/// </summary>
		void MenuLeftClick(Object obj, EventArgs ea)
		{
			MenuItem mnu = (MenuItem)obj;
			if (mnu.Text == "Zoom In")
			{
				limits[selectedAxis].MinPlot = selectedAxisLow;
				limits[selectedAxis].MaxPlot = selectedAxisHigh;
				doRedraw = true;
				panel1.Invalidate();
				return;
			}
			if (mnu.Text == "Discard")
			{
				// Removes the samples of the selected series inside the dragged range from the
				// native store, then switches the dialog out of select mode and re-reads the
				// summary grid.
				DiscardData(rf, selectedAxis, selectedAxisLow, selectedAxisHigh);
				Form1.dlgParm.ResetSelectMode();
				updateGridInfo("", 0f);
				doRedraw = true;
				panel1.Invalidate();
				return;
			}
			if (mnu.Text == "Copy Graph")
			{
				Clipboard.SetImage(bm);
				return;
			}
		}

		/// <summary>
		/// Builds all per-window state: the native store, colours, menus, loaded files, limits,
		/// name lists and default selections. The name lists must be filled before any paint, since
		/// `panel1_Paint` walks `dataLabels` and `axisRect`.
		/// </summary>
		public void InitializeThis(string inputFileName)
		{
			graphLoaded = false;
			layingOut = false;

			// Created before any other native call; every later call in this class passes this
			// handle.
			rf = NewRocketFlight();
			TC(Color.Black);
			TC(Color.Red);
			TC(Color.BlueViolet);
			TC(Color.YellowGreen); TC(Color.Green); TC(Color.Blue);
			TC(Color.Chocolate); TC(Color.OliveDrab); TC(Color.Navy);
			TC(Color.Sienna); TC(Color.SaddleBrown);
			TC(Color.Aqua);TC(Color.Chartreuse);
			TC(Color.DarkGoldenrod); TC(Color.DarkGreen);
			TC(Color.Indigo); TC(Color.IndianRed);
			TC(Color.Maroon); TC(Color.HotPink);
			TC(Color.DodgerBlue);
			vertLineX = 0;
			flight = new rocketFlight();
			EventHandler eh = new EventHandler(MenuRightClick);

			// Menu items are matched by their text in the handlers, so renaming an item here needs
			// the same change there.
			MenuItem[] rightLimitMenu = new MenuItem[] { new MenuItem("Zoom Out", eh),
													 new MenuItem("Edit", eh) };
			rmc = new ContextMenu(rightLimitMenu);

			MenuItem[] rightTimeMenu = new MenuItem[] { new MenuItem("Reset All Zoom", eh),
													new MenuItem("Edit", eh) };
			rmcT = new ContextMenu(rightTimeMenu); 

			EventHandler ehl = new EventHandler(MenuLeftClick);
			MenuItem[] zoomInMenu = new MenuItem[] { new MenuItem("Zoom In", ehl) };
			lmc = new ContextMenu(zoomInMenu); 
			

			MenuItem[] zoomInDeleteMenu = new MenuItem[] { new MenuItem("Zoom In", ehl), new MenuItem("Discard", ehl) };
			lmcTime = new ContextMenu(zoomInDeleteMenu);

			MenuItem[] copyGraphMenu = new MenuItem[] { new MenuItem("Copy Graph", ehl) };
			rmcGraph = new ContextMenu(copyGraphMenu);

			EventHandler ehTitle = new EventHandler(MenuRightClickTitle);
			MenuItem[] titleMenu = new MenuItem[] { new MenuItem("Edit Title", ehTitle) };
			rmcTitle = new ContextMenu(titleMenu);

			Form1.dlgParm.Visible = true;
			selectedData = new Dictionary<string, bool>();
			dataFileName = inputFileName;
			selectedAxis = "";
			numLines = 0;
			startLine = stopLine = 0;
			xPctRange = 100;
			toLine = false;
			mousePt = new Point();
			mouseTo = new Point();
			mouseLine = false;
			mouseDown = false;
			xSliding = false;
			// Starts the plot area as the whole panel; the first paint shrinks it.
			graphAreaRect.X = 0;
			graphAreaRect.Width = panel1.Width;
			graphAreaRect.Y = 0;
			graphAreaRect.Height = panel1.Height;
			if (inputFileName.Length > 0) {
				// All listed files load into the same native store, and each one that loads gets
				// its own tab showing its text.
				string[] files = inputFileName.Split(new Char[] { '|' });//pipe character seperator
				foreach (string fileName in files) {
					if (LoadDataFile(rf, fileName, textBoxRaw.Handle) == 0) {
						string tabText = fileName.Substring(fileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
						tabCtrl.TabPages.Add(tabText);
						TabPage tab = tabCtrl.TabPages[tabCtrl.TabCount - 1];
						TextBox raw = new TextBox();
						raw.Font = new Font("Courier New", 9.75f, FontStyle.Regular);
						raw.Dock = DockStyle.Fill;
						raw.Multiline = true;
						raw.ScrollBars = ScrollBars.Both;
						raw.WordWrap = false;
						tab.Controls.Add(raw);
						// The file is read again here only for display; replacing CRLF with LF and
						// then LF with CRLF turns Unix and Windows line endings alike into CRLF
						// for the TextBox without doubling any CR.
						string contents = System.IO.File.ReadAllText(fileName);
						raw.Text = tabText + "\r\n\r\n" + contents.Replace("\r\n", "\n").Replace("\n", "\r\n");
					}
				}
				// If nothing was written into the built-in raw box, its "Raw" tab is removed,
				// leaving only the per-file tabs.
				if (textBoxRaw.Text.Length == 0)//When no files passed
				{
					for (int i = 0; i < tabCtrl.TabCount; i++)
					{
						if (tabCtrl.TabPages[i].Text == "Raw")
						{
							tabCtrl.TabPages.RemoveAt(i);
						}
					}
				}
				// Both spans start equal; `panel1_SizeXAxis` later narrows `startLine`/`stopLine`
				// from the full span.
				GetFlightIndexRange(rf, ref startLine, ref stopLine);
				GetFlightIndexRange(rf, ref fullRangeStartLine, ref fullRangeStopLine);
			}
			double baroAlt = GetLaunchData(rf, "Average PreLaunch Altitude (ft)");
			double baroTemp = GetLaunchData(rf, "Ambient PreLaunch Temp (degF)");

			float min = 0f;
			float max = 0f;
			// The time axis gets its limits entry first because it is not among the data names
			// added below and every axis method indexes `limits` by name.
			limits = new Dictionary<string, dataLimits>();
			limits.Add("Time (sec)", new dataLimits());
			// Read twice: once into the `minTime`/`maxTime` fields, which are later scaled in
			// place, and once into locals that become the time axis's fixed data range.
			getRange("Time (sec)", ref minTime, ref maxTime, startLine, stopLine);
			getRange("Time (sec)", ref min, ref max, startLine, stopLine);

			limits["Time (sec)"].MinValue = min;
			limits["Time (sec)"].MaxValue = max;
			axisRect = new Dictionary<string, Rectangle>();

			launchSummaryNames = new List<string>();
			// Seeded non-empty only so the loop body runs; the loop ends at the first empty name,
			// and that last read still advances `ix`.
			string name = "N/A";
			int ix = 0;
			while (name.Length > 0)
			{
				try
				{
					name = Marshal.PtrToStringAnsi(GetLaunchDataNamePtr(rf, ix));
				}
				catch (Exception ee)
				{
					MessageBox.Show("Caught exception " + ee.ToString() + " at Index " + ix.ToString() + " from GetLaunchDataName(...)", "Issue encountered", MessageBoxButtons.OK);
					break;
				}
				if (name.Length > 0)	launchSummaryNames.Add(name);
				ix++;
			}
			watchGridForChange = false;
			// The grid gets a fixed 300 rows before filling, and change watching is off so these
			// writes are not taken as user overrides.
			dataGridInfo.RowCount = 300;
			dataGridInfo.ColumnCount = 30;
			ix = 0;
			// Format rules are checked in order and a later match wins; for example an "(Atm)"
			// value of 0.005 gets "F5", while a name holding both "(sec)" and "(line" ends with
			// "F0".
			foreach (string infoKey in launchSummaryNames)
			{
				if (infoKey.Length > 0) {
					double launchData = GetLaunchData(rf, infoKey);
					string formatSpec = "F2";

					if (infoKey.Contains("(Atm)"))
					{
						formatSpec = "F4";
						if (launchData < 0.01) {
							formatSpec = "F5";
						}
					}
					if (infoKey.Contains("(sec)"))
					{
						formatSpec = "F3";
					}
					if (infoKey.Contains("(line"))
					{
						formatSpec = "F0";
					}
					if (infoKey.Contains("-Ft") || infoKey.Contains("-MPH"))
					{
						formatSpec = "F0";
					}

					double minLaunchData = Double.NaN;
					string key = infoKey;
					// For a name such as "X - MAX" the base "X" is printed once, with the value
					// read for "X - MIN" beside the max; names with " - MIN" print no line of
					// their own.
					if (key.Contains(" - MAX"))
					{
						key = infoKey.Substring(0, infoKey.IndexOf(" - MAX"));
						string sKey = key + " - MIN";
						minLaunchData = GetLaunchData(rf, sKey);
					}
					if (!infoKey.Contains(" - MIN"))
					{//print the line
						// Names are padded to 45 characters so the values line up in the
						// fixed-width summary font.
						textBoxSummary.AppendText(key.PadRight(45, ' ') + " = ");
						if (!Double.IsNaN(minLaunchData))
						{
							textBoxSummary.AppendText("Min: " + minLaunchData.ToString(formatSpec).PadRight(10, ' ') + " ");
							textBoxSummary.AppendText("Max: " + launchData.ToString(formatSpec).PadRight(10, ' ') + " ");
						}
						else
						{
							textBoxSummary.AppendText("Val: " + launchData.ToString(formatSpec).PadRight(10, ' '));
						}
						textBoxSummary.AppendText("\r\n");
					}

					// A MAX entry writes column 2 and leaves `ix` alone, so a MIN entry that comes
					// next fills column 1 of the same row and then moves on; other names take
					// column 1 and a row of their own.
					dataGridInfo[0, ix].Value = infoKey;
					if (infoKey.Contains(" - MAX"))
					{
						key = infoKey.Substring(0, infoKey.IndexOf(" - MAX"));
						dataGridInfo[0, ix].Value = key;
						dataGridInfo[2, ix].Value = launchData.ToString(formatSpec);
					}
					else if (infoKey.Contains(" - MIN"))
					{
						key = infoKey.Substring(0, infoKey.IndexOf(" - MIN"));
						dataGridInfo[0, ix].Value = key;
						dataGridInfo[1, ix].Value = launchData.ToString(formatSpec);
						ix++;
					}
					else
					{
						dataGridInfo[1, ix].Value = launchData.ToString(formatSpec);
						ix++;
					}

				}
			}

			flightDataNames = new List<string>();
			name = "N/A";
			ix = 0;
			while (name.Length > 0)
			{
				try
				{
					name = Marshal.PtrToStringAnsi(GetFlightDataNamePtr(rf, ix));
				}
				catch (Exception)
				{
					if (Form1.envDebug) {
						// The exception is reported only when `Form1.envDebug` is set; either way
						// reading stops at that index.
						MessageBox.Show("GetFlightDataNamePtr Exception with index " + ix.ToString(), "FIP_RUNTIME_DEBUG - please send this info to Morgan", MessageBoxButtons.OK);
					}
					break;
				}
				if (name.Length > 0) flightDataNames.Add(name);
				ix++;
			}
			// Data names go into the shared list box only once across windows, but each window
			// adds its own `selectedData`, `limits` and `axisRect` entries. `Dictionary.Add`
			// throws on a repeated key, so names must be unique across data and events.
			foreach (string key in flightDataNames)
			{
				if (key.Length > 0)
				{
					if (!Form1.dlgParm.listBoxData.Items.Contains(key))
					{
						Form1.dlgParm.listBoxData.Items.Add(key);					
					}
					selectedData.Add(key, false);
					GetFlightDataRange(rf, key, ref min, ref max);
					limits.Add(key, new dataLimits());
					limits[key].MinValue = min;
					limits[key].MaxValue = max;
					axisRect.Add(key, new Rectangle());
				}
			}
			watchGridForChange = true;
			// `ix` ends one past the name count because the empty read also advanced it; for three
			// names it is 4, leaving slot 0 for time and slots 1 to 3 for the names.
			dataLabels = new string[ix];
			dataLabels[0] = "Time (sec)";
			ix = 0;
			foreach (string key in flightDataNames)
			{
				if (key.Length > 0)
				{
					dataLabels[ix + 1] = key;
					ix++;
				}
			}
			eventMask = new Dictionary<string, ulong>();
			flightEventNames = new List<string>();
			name = "N/A";
			ix = 0;
			while (name.Length > 0)
			{
				name = Marshal.PtrToStringAnsi(GetFlightEventNamePtr(rf, ix));
				if (name.Length > 0) {
					flightEventNames.Add(name);
					// Events with a zero bit still appear in the list box but never get a
					// sparkline.
					ulong bit = GetFlightEventBit(rf, name);
					if (bit != 0U)		eventMask.Add(name, bit);
				}
				ix++;
			}
			foreach (string key in flightEventNames)
			{
				if (key.Length > 0)
				{
					if (!Form1.dlgParm.listBoxEvents.Items.Contains(key)) {
						Form1.dlgParm.listBoxEvents.Items.Add(key);
					}
					selectedData.Add(key, false);
				}
			}
			doRedraw = false;
			// These curves start selected when the file has them; the pyro voltage curves are
			// added only when `Form1.manufacturingModeUnit` is set.
			if (flightDataNames.Contains("Baro Altitude (Ft)"))	selectedData["Baro Altitude (Ft)"] = true;
			if (flightDataNames.Contains("Axial Accel (Gs)"))		selectedData["Axial Accel (Gs)"] = true; 
			if (flightDataNames.Contains("[Altitude (Baro-Ft-AGL)]")) selectedData["[Altitude (Baro-Ft-AGL)]"] = true;
			if (flightDataNames.Contains("Baro_Altitude_AGL_(feet)")) selectedData["Baro_Altitude_AGL_(feet)"] = true;
			if (flightDataNames.Contains("Accel_X"))		selectedData["Accel_X"] = true;
			if (Form1.manufacturingModeUnit != null) {
				if (flightDataNames.Contains("Volts Pyro Apogee (V)"))		selectedData["Volts Pyro Apogee (V)"] = true; 
				if (flightDataNames.Contains("Volts Pyro Main (V)"))			selectedData["Volts Pyro Main (V)"] = true; 
				if (flightDataNames.Contains("Volts Pyro 3rd (V)"))			selectedData["Volts Pyro 3rd (V)"] = true;
				if (flightDataNames.Contains("Volts Pyro 4th (V)"))			selectedData["Volts Pyro 4th (V)"] = true; 
			}
			this.GotFocus += new System.EventHandler(this.parrotGraph_GotFocus);
		}

		void parrotGraph_GotFocus(object sender, System.EventArgs e)
		{
			Form1.dlgWind.HideAltimeters();
		}


		/// <summary>
		/// Re-reads the line spans, time range, launch values and every data curve's range after
		/// the native data has changed. Data plot limits go back to unset, but the time axis keeps
		/// its plot limits. It leaves `doRedraw` false, so callers must request a redraw
		/// themselves.
		/// </summary>
		public void ReAnalyzeFlight()
		{
			GetFlightIndexRange(rf, ref startLine, ref stopLine);
			GetFlightIndexRange(rf, ref fullRangeStartLine, ref fullRangeStopLine);
			double baroAlt = GetLaunchData(rf, "Average PreLaunch Altitude (ft)");
			double baroTemp = GetLaunchData(rf, "Ambient PreLaunch Temp (degF)");

			float min = 0f;
			float max = 0f;

			getRange("Time (sec)", ref minTime, ref maxTime, startLine, stopLine);
			getRange("Time (sec)", ref min, ref max, startLine, stopLine);

			limits["Time (sec)"].MinValue = min;
			limits["Time (sec)"].MaxValue = max;

			watchGridForChange = false;
			int ix = 0;
			foreach (string infoKey in launchSummaryNames)
			{
				if (infoKey.Length > 0)
				{
					double launchData = GetLaunchData(rf, infoKey);
					string formatSpec = "F2";

					if (infoKey.Contains("(Atm)"))
					{
						formatSpec = "F4";
						if (launchData < 0.01)
						{
							formatSpec = "F5";
						}
					}
					if (infoKey.Contains("(sec)"))
					{
						formatSpec = "F3";
					}
					if (infoKey.Contains("(line"))
					{
						formatSpec = "F0";
					}
					if (infoKey.Contains("-Ft") || infoKey.Contains("-MPH"))
					{
						formatSpec = "F0";
					}

					// The MIN branch is tested first here, unlike in `InitializeThis`, but a " -
					// MIN" or " - MAX" name holds only one of them, so each name lands in the same
					// cells either way.
					dataGridInfo[0, ix].Value = infoKey;
					if (infoKey.Contains(" - MIN"))
					{
						string key = infoKey.Substring(0, infoKey.IndexOf(" - MIN"));
						dataGridInfo[0, ix].Value = key;
						dataGridInfo[1, ix].Value = launchData.ToString(formatSpec);
					}
					else if (infoKey.Contains(" - MAX"))
					{
						string key = infoKey.Substring(0, infoKey.IndexOf(" - MAX"));
						dataGridInfo[0, ix].Value = key;
						dataGridInfo[2, ix].Value = launchData.ToString(formatSpec);
					}
					else
					{
						dataGridInfo[1, ix].Value = launchData.ToString(formatSpec);
					}

					// These two rows keep an editable white column 2, the only cells
					// `dataGridInfo_CellValueChanged` reads overrides from.
					if (infoKey == "Ambient PreLaunch Temp (degF)")
					{
						dataGridInfo[2, ix].Value = launchData.ToString(formatSpec);
						dataGridInfo[2, ix].Style.BackColor = Color.White;
						dataGridInfo[2, ix].ReadOnly = false;
					}
					else if (infoKey == "Average PreLaunch Altitude (ft)")
					{
						dataGridInfo[2, ix].Value = launchData.ToString(formatSpec);
						dataGridInfo[2, ix].Style.BackColor = Color.White;
						dataGridInfo[2, ix].ReadOnly = false;
					}
					// As InitializeThis lays the grid out, a MAX value shares the row of its MIN.
					if (!infoKey.Contains(" - MAX"))
						ix++;
				}
			}
			foreach (string key in flightDataNames)
			{
				if (key.Length > 0)
				{
					GetFlightDataRange(rf, key, ref min, ref max);
					limits[key].MinValue = min;
					limits[key].MaxValue = max;
					limits[key].MinPlot = 1e+37f;
					limits[key].MaxPlot = -1e+37f;
				}
			}
			watchGridForChange = true;
			doRedraw = false;
		}
		/// <summary>
		/// `_ticFlag` is dropped; the rest is forwarded with this window's store handle.
		/// </summary>
		public void ScaleAxis(ref float v1, ref float v2, int _minorTics, int _majorFreq, int _ticFlag)
		{
			ScaleAxis(rf, ref v1, ref v2, _minorTics, _majorFreq);
		}
		/// <summary>
		/// Range of the named series over lines `start` through `stop` only.
		/// </summary>
		public void getRange(string curveName, ref float min, ref float max, int start, int stop)
		{
			GetFlightDataRange(rf, curveName, ref min, ref max, start, stop);
		}
		/// <summary>
		/// First layout step of a rebuild: it draws nothing, but reserves room at the bottom for
		/// the time axis title and labels by measuring them as they will later be drawn. It also
		/// picks `startLine`/`stopLine` from the time plot limits and stores the scaled time range
		/// into `limits`, which every later step reads.
		/// </summary>
		void panel1_SizeXAxis(Graphics gbm, Font regularFont, Color curveColor, string Legend)
		{
			Brush drawBrush = new SolidBrush(curveColor);
			SizeF size = gbm.MeasureString(Legend, regularFont);

			//if there is an x axis label, subtract its height
			graphAreaRect.Height -= (int)size.Height + 1;
			int arealeft = graphAreaRect.Height;

			float curveMin = 1e+37f;
			float curveMax = -1e+37f;
			// Reset to the full span on each call, so an old narrow span does not carry over once
			// the time limits are cleared.
			startLine = fullRangeStartLine;
			stopLine = fullRangeStopLine;

			IntPtr fltPtr = GetFlightData(rf, Legend);

			if (limits[Legend].MinPlot < 1e+36f || limits[Legend].MaxPlot > -1e+36f)
			{
				startLine = stopLine = -1;
				float dTime = 0f;
				float dValue = 0f;
				for (int ix = 0; GetFlightDataValuePair(rf, fltPtr, ix, ref dTime, ref dValue) && ix < fullRangeStopLine; ix++)
				{
					if (startLine < 0)
					{
						if (dValue >= limits[Legend].MinPlot) startLine = ix;
					}
					if (stopLine < 0)
					{
						if (dValue >= limits[Legend].MaxPlot) stopLine = ix;
					}
					// A start found at index 0 does not end the scan early; it then runs until a
					// stop is found or the data ends.
					if (startLine > 0 && stopLine > 0) break;
				}
				// A bound never reached falls back to the full span on that side.
				if (startLine < 0)	startLine = fullRangeStartLine;
				if (stopLine < 0)	stopLine = fullRangeStopLine;
			}

			getRange(Legend, ref curveMin, ref curveMax, startLine, stopLine);
			// Set limits are compared with the exact unset markers and replace the data range
			// before scaling.
			if (limits[Legend].MinPlot != 1e+37f)	curveMin = limits[Legend].MinPlot;
			if (limits[Legend].MaxPlot != -1e+37f)	curveMax = limits[Legend].MaxPlot;

			int tickCount = 50;
			int majorCount = 5;
			int ticOption = 0;
			// Every ScaleAxis call in this class passes tickCount, then majorCount, in this
			// order.
			this.ScaleAxis(ref curveMin, ref curveMax, tickCount, majorCount, ticOption);
			// Stored back, so on later rebuilds the time axis counts as set and keeps this range
			// until it is reset.
			limits[Legend].MinPlot = curveMin;
			limits[Legend].MaxPlot = curveMax;

			// Major ticks are half the legend's text height and minor ticks a quarter of it.
			int tickSize =  (int)size.Height / 2;
			int minorTickSize = (int)size.Height / 4;
			float firstLabel = curveMin;
			// Example: curveMin 0 and curveMax 10 give deltaTick 0.2. Every tenth step (50 / 5)
			// is a labelled major tick, so labels fall at 0, 2, 4, 6, 8 and 10 across 51 ticks.
			float deltaTick = (curveMax - curveMin) / tickCount;

			// Labels are measured under the same 90° rotation `panel1_AddXAxis` draws them with,
			// so their widths become the heights they take up; the rotation is undone before
			// returning.
			gbm.RotateTransform(90.0F);
			float pixPerUnit = graphAreaRect.Size.Height / (curveMax - curveMin);
			int maxLeft = 0;
			Pen curvePen = new Pen(curveColor);
			for (int ix=0; ix <= tickCount; ix++) {
				float curveValue = firstLabel + (float)ix * deltaTick;
				int xPtYAx = graphAreaRect.X;
				int thisTicSize = minorTickSize;
				if (ix % (tickCount / majorCount) == 0) {
					thisTicSize = tickSize;
				}
				if (thisTicSize == tickSize) {
					string sLabel = curveValue.ToString();
					size = gbm.MeasureString(sLabel, regularFont);
					if ((int)(size.Width + 1) + thisTicSize > maxLeft) {
						maxLeft = (int)(size.Width + 1) + thisTicSize;
					}
				}
			}
			// Removes the deepest label plus its tick from the plot height.
			graphAreaRect.Height -= maxLeft;
			curvePen.Dispose();
			drawBrush.Dispose();
			gbm.RotateTransform(-90.0F);
		}

		/// <summary>
		/// Draws the time axis once the curve labels have narrowed the plot, so its ticks line up
		/// with the final plot width. Its hit box is the band from the plot's bottom to the panel's
		/// bottom.
		/// </summary>
		void panel1_AddXAxis(Graphics gbm, Font regularFont, Color curveColor, string Legend)
		{
			Brush drawBrush = new SolidBrush(curveColor);

			axisRect[Legend] = new Rectangle(graphAreaRect.X, graphAreaRect.Y+graphAreaRect.Height,
                                              graphAreaRect.Width, panel1.Height - (graphAreaRect.Y + graphAreaRect.Height));

			SizeF size = gbm.MeasureString(Legend, regularFont);
			// The axis title is centred under the plot, on the panel's last text line.
			gbm.DrawString(Legend, regularFont, drawBrush, (float)(graphAreaRect.X + graphAreaRect.Width / 2) - size.Width / 2, panel1.Height - size.Height);

			int arealeft = graphAreaRect.Height;

			float curveMin = 1e+37f;
			float curveMax = -1e+37f;


			getRange(Legend, ref curveMin, ref curveMax, startLine, stopLine);

			// The scaled limits stored by `panel1_SizeXAxis` in the same rebuild normally apply
			// here, so both steps measure the same labels.
			if (limits[Legend].MinPlot != 1e+37f) curveMin = limits[Legend].MinPlot;
			if (limits[Legend].MaxPlot != -1e+37f) curveMax = limits[Legend].MaxPlot;
			
			int tickCount = 50;
			int majorCount = 5;
			int ticOption = 0;
			this.ScaleAxis(ref curveMin, ref curveMax, tickCount, majorCount, ticOption);

			int tickSize =  (int)size.Height / 2;
			int minorTickSize = (int)size.Height / 4;
			float firstLabel = curveMin;
			float deltaTick = (curveMax - curveMin) / tickCount;

			// After this rotate-then-translate, local x runs down from the plot's bottom edge and
			// local y runs leftward from its right edge, so a tick at local y = width − offset
			// lands offset pixels right of the plot's left edge.
			gbm.RotateTransform(90F);
			gbm.TranslateTransform(graphAreaRect.Y+graphAreaRect.Height, -1*(graphAreaRect.X + graphAreaRect.Width));			
			// For example, a width of 800 over 0 to 10 seconds gives 80 px per second, so the
			// 2-second tick sits 160 px right of the plot's left edge.
			float pixPerUnit = graphAreaRect.Size.Width / (curveMax - curveMin);
			int maxLeft = 0;
			string format = "F2";
			// Whole numbers are used once the truncated maximum passes 1000; a maximum of 1000
			// keeps "F2" and 1500 gets "F0".
			if ((int)curveMax / 1000f > 1f) format = "F0";
			Pen curvePen = new Pen(curveColor);
			for (int ix = 0; ix <= tickCount; ix++) {
				float curveValue = firstLabel + (float)ix * deltaTick;
				int xPtYAx = 0;
				int xPtYAx2 = graphAreaRect.Width - (int)((curveValue - curveMin) * pixPerUnit);
				int thisTicSize = minorTickSize;
				if (ix % (tickCount / majorCount) == 0) {
					thisTicSize = tickSize;
				}
				gbm.DrawLine(curvePen, xPtYAx, xPtYAx2, xPtYAx+ thisTicSize, xPtYAx2);
				if (thisTicSize == tickSize) {
					float Adjustment = 0f;						
					// The first and last labels are shifted half a text height inward so they do
					// not overhang the plot's left and right edges.
					if (ix == 0)		Adjustment =  (-1 * (size.Height/2.0f));
					if (ix==tickCount)	Adjustment = (size.Height / 2);
					string sLabel = curveValue.ToString(format);
					size = gbm.MeasureString(sLabel, regularFont);
					gbm.DrawString(sLabel, regularFont, drawBrush, tickSize + 1, xPtYAx2 - size.Height / 2 + Adjustment);
					if ((int)(size.Width + 1) + thisTicSize > maxLeft) {
						maxLeft = (int)(size.Width + 1) + thisTicSize;
					}
				}
			}
			// Clears both the rotation and the translation before later steps draw on the same
			// `Graphics`.
			gbm.ResetTransform();
			curvePen.Dispose();
			drawBrush.Dispose();
		}
		/// <summary>
		/// Layout-only step: each selected event that has a bit takes one text line off the top of
		/// the plot area, and the widest label width is tracked in `sparkLineMax`.
		/// </summary>
		void panel1_LabelSparkline(Graphics gbm, Font regularFont, Color curveColor, string Legend, int bitMask)
		{//This method sizes the event sparkline/label
			if(!eventMask.ContainsKey(Legend)) return;
			Brush drawBrush;
			Pen curvePen;

			if (sparkLineCount % 2 == 0)
			{
				curvePen = new Pen(Color.Black);
				drawBrush = new SolidBrush(Color.Black);
			}
			else
			{
				curvePen = new Pen(Color.Red);
				drawBrush = new SolidBrush(Color.Red);
			}
			sparkLineCount++;
			SizeF size = gbm.MeasureString(Legend, regularFont);

			graphAreaRect.Y += (int)size.Height;
			graphAreaRect.Height -= (int)size.Height;

			if (size.Width > sparkLineMax) sparkLineMax = (int)(size.Width + 1);

			drawBrush.Dispose();
			curvePen.Dispose();
		}
		/// <summary>
		/// Draws one event row in the lines reserved by `panel1_LabelSparkline`: the label is
		/// right-aligned to end at the plot's left edge, and the event trace spans the plot width
		/// over the current time window.
		/// </summary>
		void panel1_DrawSparkline(Graphics gbm, Font regularFont, Color curveColor, string Legend)
		{//This method draws the event sparkline and label
			if (!eventMask.ContainsKey(Legend))
				return;
			Brush drawBrush;

			if (sparkLineCount % 2 == 0)
			{
				drawBrush = new SolidBrush(Color.Black);
			}
			else
			{
				drawBrush = new SolidBrush(Color.Red);
			}

			viewMinTime = limits["Time (sec)"].MinPlot;
			viewMaxTime = limits["Time (sec)"].MaxPlot;

			SizeF size = gbm.MeasureString(Legend, regularFont);
			gbm.DrawString(Legend, regularFont, drawBrush, (float)this.graphAreaRect.X - size.Width, sparkLineAtY);

			// Rows use the same font height and the same selected events as the layout pass, so
			// each lands on the line reserved for it; the device context must be released before
			// the `Graphics` object is used again.
			DrawEvent(rf, Legend, startLine, stopLine, viewMinTime, viewMaxTime, graphAreaRect.X, sparkLineAtY, this.graphAreaRect.Width, (int)(size.Height + 0.5), gbm.GetHdc(), this.sparkLineCount);
			gbm.ReleaseHdc();

			sparkLineCount++;

			sparkLineAtY += (int)size.Height;
			drawBrush.Dispose();
		}

		/// <summary>
		/// Draws one selected curve inside the plot box, clipped by the caller. When the curve's
		/// limits are unset it auto-scales them and stores the result, so the curve keeps that
		/// scale on later rebuilds until it is reset.
		/// </summary>
		void panel1_AddCurveData(Graphics gbm, Font regularFont, Color curveColor, string Legend)
		{
			if (!selectedData.ContainsKey(Legend))
				return;
			int colorRef = 0;
			GetPlotColor(rf, Legend, ref colorRef);
			curveColor = ColorTranslator.FromWin32(colorRef);

			// A non-empty native colour name overrides the numeric colour: a leading '#' is parsed
			// as HTML hex, anything else as a known colour name, and `colorRef` is rebuilt from
			// the result.
			string colorName = Marshal.PtrToStringAnsi(GetPlotColorPtr(rf, Legend));
			if(colorName.Length > 0) {
				if (colorName.StartsWith("#"))
				{
					curveColor = ColorTranslator.FromHtml(colorName);
				}
				else {
					curveColor = Color.FromName(colorName);
				}
				colorRef = ColorTranslator.ToWin32(curveColor);
			}

			int tickCount = 50;
			int majorCount = 5;
			int ticOption = 0;
			float curveMin = 0f;
			float curveMax = 0f;

			getRange(Legend, ref curveMin, ref curveMax, startLine, stopLine);
			if (limits[Legend].MinPlot < 1e+36f) curveMin = limits[Legend].MinPlot;
			if (limits[Legend].MaxPlot > -1e+36f) curveMax = limits[Legend].MaxPlot;

			System.Console.WriteLine("Time (sec) min " + this.minTime.ToString() + " max " + this.maxTime.ToString());
			// This scales only the `minTime`/`maxTime` fields; drawing below uses the time limits
			// that `panel1_SizeXAxis` already filled in during this rebuild.
			if (limits["Time (sec)"].MinPlot == 1e+37f
						&& limits["Time (sec)"].MaxPlot == -1e+37f)
			{
				this.ScaleAxis(ref minTime, ref maxTime, tickCount, majorCount, ticOption);
			}
			System.Console.WriteLine("\tTime (sec) min " + this.minTime.ToString() + " max " +this.maxTime.ToString());

			viewMinTime = limits["Time (sec)"].MinPlot;
			viewMaxTime = limits["Time (sec)"].MaxPlot;

			System.Console.WriteLine(Legend + " min " + curveMin.ToString() + " max " + curveMax.ToString());
			if (limits[Legend].MinPlot == 1e+37f
							&& limits[Legend].MaxPlot == -1e+37f)
			{
				this.ScaleAxis(ref curveMin, ref curveMax, tickCount, majorCount, ticOption);
			}
			System.Console.WriteLine("\t"+Legend + " min " + curveMin.ToString() + " max " + curveMax.ToString());
			// Stored even when nothing was rescaled, so later rebuilds see this curve as having
			// set limits.
			limits[Legend].MinPlot = curveMin;
			limits[Legend].MaxPlot = curveMax;

		 DrawCurve(rf, Legend, startLine, stopLine,
							viewMinTime, viewMaxTime, curveMin, curveMax,
							graphAreaRect.X, graphAreaRect.Y, graphAreaRect.Width, graphAreaRect.Height,
							gbm.GetHdc(), colorRef);
		gbm.ReleaseHdc();
		}

		/// <summary>
		/// Adds a strip left of the plot for one selected curve: the rotated curve name, then its
		/// tick labels, each in the curve's colour. Every selected curve moves `graphAreaRect.X`
		/// right by its strip width, and the strip becomes that curve's hit box for dragging and
		/// menus.
		/// </summary>
		void panel1_AddCurveLabel(Graphics gbm, Font regularFont, Color curveColor, string Legend)
		{
			//Color of the label text
			if (!selectedData.ContainsKey(Legend))
				return;
			int colorRef = 0;
			GetPlotColor(rf, Legend, ref colorRef);
			curveColor = ColorTranslator.FromWin32(colorRef);
			string colorName = Marshal.PtrToStringAnsi(GetPlotColorPtr(rf, Legend));
			if (colorName.Length > 0) {
				if (colorName.StartsWith("#"))
				{
					curveColor = ColorTranslator.FromHtml(colorName);
				}
				else {
					curveColor = Color.FromName(colorName);
				}
			}

			Brush drawBrush = new SolidBrush(curveColor);

			// Records the strip's left edge and height before the plot is narrowed, so the width
			// can be filled in after the labels are measured.
			Rectangle tAxisRect = new Rectangle();
			tAxisRect.X = graphAreaRect.X;
			tAxisRect.Y = graphAreaRect.Y;
			tAxisRect.Height = graphAreaRect.Height;

			//Do the rotation
			gbm.RotateTransform(-90F);
			SizeF size = gbm.MeasureString(Legend, regularFont);
			// Under the -90° rotation this puts the text at the plot's left edge, reading bottom
			// to top and centred on the plot's height.
			gbm.DrawString(Legend, regularFont, drawBrush, -1.0F*(graphAreaRect.Y + graphAreaRect.Height / 2 + size.Width / 2), (float)graphAreaRect.X);
			graphAreaRect.X += (int)(size.Height);
			graphAreaRect.Width -= (int)(size.Height) + 1;

			// Rotating +90° cancels the earlier -90°, so ticks and labels below are drawn
			// unrotated.
			gbm.RotateTransform(90F);

			float curveMin = 1e+37f;
			float curveMax = -1e+37f;

			getRange(Legend, ref curveMin, ref curveMax, startLine, stopLine);

			if (limits[Legend].MinPlot < 1e+36f) curveMin = limits[Legend].MinPlot;
			if (limits[Legend].MaxPlot > -1e+36f) curveMax = limits[Legend].MaxPlot;

			int tickCount = 50;
			int majorCount = 5;
			int ticOption = 0;
			// Set limits are labelled as panel1_AddCurveData draws them, unscaled.
			if (limits[Legend].MinPlot == 1e+37f && limits[Legend].MaxPlot == -1e+37f)
				this.ScaleAxis(ref curveMin, ref curveMax, tickCount, majorCount, ticOption);

			int tickSize = (int)size.Height / 2;
			int minorTickSize = (int)size.Height / 4;
			float firstLabel = curveMin;
			float deltaTick = (curveMax - curveMin) / tickCount;

			float pixPerUnit = graphAreaRect.Size.Height / (curveMax - curveMin);
			string format = "F2";
			if ((int)curveMax / 1000f > 1f)	format = "F0";
			int maxLeft = 0;
			Pen curvePen = new Pen(curveColor);
			for (int ix = 0; ix <= tickCount; ix++)	{
				float curveValue = firstLabel + (float)ix * deltaTick;
				// A NaN tick value produces no tick or label.
				if (float.IsNaN(curveValue)) continue;
				// Value-to-pixel mapping upward from the plot bottom; for example, with Y 40,
				// height 600 and range 0 to 300 (2 px per unit), the value 150 sits at y 640 − 300
				// = 340.
				int xPtYAx2 = graphAreaRect.Y + graphAreaRect.Size.Height - (int)((curveValue - curveMin) * pixPerUnit);
				int thisTicSize = minorTickSize;
				if (ix % (tickCount / majorCount) == 0) {
					thisTicSize = tickSize;
				}
				gbm.DrawLine(curvePen, graphAreaRect.X, xPtYAx2, graphAreaRect.X + thisTicSize, xPtYAx2);
				if (thisTicSize == tickSize) {

					string sLabel = curveValue.ToString(format);
					size = gbm.MeasureString(sLabel, regularFont);
					// Labels are centred on their ticks, except that the bottom one sits above its
					// tick and the top one below it, keeping both within the plot's height.
					int yTextPos = xPtYAx2 - (int)size.Height / 2;
					if (ix == 0)	yTextPos = xPtYAx2 - (int)size.Height;
					if (ix == tickCount)	yTextPos = xPtYAx2;
					gbm.DrawString(sLabel, regularFont, drawBrush, graphAreaRect.X + thisTicSize, yTextPos);
					if ((int)(size.Width + 1) + thisTicSize > maxLeft) {
						maxLeft = (int)(size.Width + 1) + thisTicSize;
					}
				}
			}
			graphAreaRect.X += maxLeft;
			graphAreaRect.Width -= maxLeft;

			tAxisRect.Width = graphAreaRect.X - tAxisRect.X ;
			axisRect[Legend] = tAxisRect;

			curvePen.Dispose();
			drawBrush.Dispose();
		}

		/// <summary>
		/// Rebuilds the bitmap when it is missing, when a redraw is requested, or when the panel
		/// size has changed. Layout order matters: title, time-axis room, event rows, curve strips,
		/// sparkline margin, time axis, sparklines, frame, then curves. Every step narrows or reads
		/// the shared `graphAreaRect`.
		/// </summary>
		void panel1_Paint(object sender, PaintEventArgs e)
		{

			toLine = false;
			if (bm == null || doRedraw ||
					bm.Width != panel1.Width ||	bm.Height != panel1.Height) {
				if (bm != null) bm.Dispose();

				// Every axis box is reset to empty, which contains no point, so only axes drawn in
				// this pass can be hit.
				Rectangle axRect = new Rectangle();
				axRect.X = 0; axRect.Y = 0; axRect.Width = 0; axRect.Height = 0;
				sparkLineMax = 0;
				for (int ix = 0; ix < dataLabels.Length; ix++)
				{
					axisRect[dataLabels[ix]] = axRect;
				}
				bm = new Bitmap(panel1.Width, panel1.Height);
				graphAreaRect.X = 0;
				graphAreaRect.Width = panel1.Width;
				graphAreaRect.Y = 0;
				graphAreaRect.Height = panel1.Height;
				Graphics gbm = Graphics.FromImage(bm);
				Brush whiteBrush = new SolidBrush(Color.White);
				gbm.FillRectangle(whiteBrush, 0, 0, panel1.Width, panel1.Height);
				whiteBrush.Dispose();
				gbm.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				Font font = this.Font;
				Font regularFont = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Point);
				Brush drawBrush = new SolidBrush(Color.Black);
				Font titleFont = new Font("Arial", 15, FontStyle.Regular, GraphicsUnit.Point);
				string fn = dataFileName.Substring(dataFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
				if (titleString.Length > 0)
				{
					fn = titleString;
				}
				SizeF size = gbm.MeasureString(fn, titleFont);
				gbm.DrawString(fn, titleFont, drawBrush, (float)(graphAreaRect.Width / 2) - size.Width / 2, (float)(graphAreaRect.Top));
				// The title's height comes off the top of the plot area, and `bottomOfTitle`
				// records the boundary for the mouse handlers.
				graphAreaRect.Y += (int)size.Height + 1;
				graphAreaRect.Height -= (int)size.Height + 1;
				this.bottomOfTitle = graphAreaRect.Y;

				titleFont.Dispose();
				panel1_SizeXAxis(gbm, regularFont, Color.Black, "Time (sec)");
				sparkLineStartY = graphAreaRect.Y;
				sparkLineCount = 0;
				for (int ix = 0; ix < Form1.dlgParm.listBoxEvents.SelectedIndices.Count; ix++)
				{
					int idx = Form1.dlgParm.listBoxEvents.SelectedIndices[ix];
					string sItem = Form1.dlgParm.listBoxEvents.Items[idx].ToString();
					panel1_LabelSparkline(gbm, regularFont, Color.Black, sItem, 0x8000);
					}

				Form1.dlgParm.listBoxData.Update();
				for (int ix = 0; ix < Form1.dlgParm.listBoxData.SelectedIndices.Count; ix++)
				{
					int idx = Form1.dlgParm.listBoxData.SelectedIndices[ix];
					string sItem = Form1.dlgParm.listBoxData.Items[idx].ToString();
					panel1_AddCurveLabel(gbm, regularFont, Color.Red, sItem);
				}
				// Pushes the plot right when the curve strips left less room than the widest event
				// label needs.
				if (graphAreaRect.X < sparkLineMax) {
					int del = sparkLineMax - graphAreaRect.X;
					graphAreaRect.X += del;
					graphAreaRect.Width -=  del;
				}
				panel1_AddXAxis(gbm, regularFont, Color.Black, "Time (sec)");

				//Start sparkline label at y returned by method and advance by 1 for each event
				sparkLineAtY = sparkLineStartY;
				sparkLineCount = 0;
				for (int ix = 0; ix < Form1.dlgParm.listBoxEvents.SelectedIndices.Count; ix++)
				{
					int idx = Form1.dlgParm.listBoxEvents.SelectedIndices[ix];
					string sItem = Form1.dlgParm.listBoxEvents.Items[idx].ToString();
					panel1_DrawSparkline(gbm, regularFont, Color.Black, sItem);
				}
				regularFont.Dispose();
				drawBrush.Dispose();
				Pen rectPen = new Pen(Color.Black);
				gbm.DrawRectangle(rectPen, this.graphAreaRect.Left, this.graphAreaRect.Top,
							this.graphAreaRect.Width,
							this.graphAreaRect.Height);
				rectPen.Dispose();

				// Clipping to the plot box cuts off curve parts beyond zoomed limits.
				gbm.SetClip(this.graphAreaRect);

				for (int ix = 0; ix < Form1.dlgParm.listBoxData.SelectedIndices.Count; ix++)
				{
					int idx = Form1.dlgParm.listBoxData.SelectedIndices[ix];
					string sItem = Form1.dlgParm.listBoxData.Items[idx].ToString();
					panel1_AddCurveData(gbm, regularFont, Color.Red, sItem);
				}

				gbm.ResetClip();
				vertLineX = 0;
				gbm.Dispose();
				doRedraw = false;
				graphLoaded = true;
			}
			// Drag lines are drawn over the copied bitmap rather than into it, so they disappear
			// on the next paint once `mouseLine` is cleared.
			Graphics dispGraphics = e.Graphics;
			if (bm != null)
			{
				dispGraphics.DrawImage(bm, 0, 0);
				if (this.mouseLine)
				{
					Pen tPen = new Pen(limits[selectedAxis].PlotColor);
					if (selectedAxis == "Time (sec)")
					{
						// On the time axis the two drag bounds are full-height vertical lines; on
						// a data axis, horizontal lines cross both the axis strip and the plot.
						dispGraphics.DrawLine(tPen, mousePt.X, 0, mousePt.X, panel1.Height);
						dispGraphics.DrawLine(tPen, mouseTo.X, 0, mouseTo.X, panel1.Height);
					}
					else
					{
						Rectangle axRect = axisRect[selectedAxis];
						dispGraphics.DrawLine(tPen, axRect.X, mousePt.Y, axRect.X + axRect.Width, mousePt.Y);
						dispGraphics.DrawLine(tPen, axRect.X, mouseTo.Y, axRect.X + axRect.Width, mouseTo.Y);
						dispGraphics.DrawLine(tPen, this.graphAreaRect.X, this.mousePt.Y, this.graphAreaRect.X + this.graphAreaRect.Width, this.mousePt.Y);
						dispGraphics.DrawLine(tPen, this.graphAreaRect.X, this.mouseTo.Y, this.graphAreaRect.X + this.graphAreaRect.Width, this.mouseTo.Y);
					}
					tPen.Dispose();
				}
				dispGraphics.Dispose();
			}
		}
		/// <summary>
		/// Wired to both the panel's `Resize` and the form's `ResizeEnd`; the next paint sees the
		/// new panel size and rebuilds the bitmap.
		/// </summary>
		void parrotGraph_ResizeEnd(object sender, EventArgs e)
		{
			graphAreaRect.X = 0;
			graphAreaRect.Width = panel1.Width;
			graphAreaRect.Y = 0;
			graphAreaRect.Height = panel1.Height;
			int startX = panel1.Left;
			graphAreaRect.Width = panel1.Width;
		}

		void ySlider_ValueChanged(object sender, System.EventArgs e)
		{
		}

		void panel1_MouseClick(object sender, MouseEventArgs e)
		{
			this.viewMaxTime = this.maxTime * this.xPctRange / 100.0F;
			float winMinTime = this.minTime;
			float winMaxTime = this.viewMaxTime;
			float clickedPixel = (float)e.X / (float)panel1.Width;

			viewMaxTime = this.maxTime * this.xPctRange / 100.0F;
			winMinTime = this.minTime;
			winMaxTime = this.viewMaxTime;

			float pixPerUnit = this.panel1.Size.Width/(winMaxTime - winMinTime);

			IntPtr fltPtr = GetFlightData(rf, "Time (sec)"); 
			for (int ix = this.startLine+1; ix < this.stopLine; ix++)
			{
				float dTime1 = 0f;
				float dTime2 = 0f;
				try
				{
				 dTime1 = GetFlightDataValue(rf, fltPtr, ix-1);
				 dTime2 = GetFlightDataValue(rf, fltPtr, ix);
				}
				catch (Exception)
				{
					break;
				}
				if (dTime1 > winMaxTime) break;
				if ((int)((dTime2 - winMinTime) * pixPerUnit) > e.X) break;
			}
		}

		void panel1_MouseHover(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Restores the unset markers, so the axis auto-scales on the next rebuild.
		/// </summary>
		void resetLimits(string selectedData)
		{
			limits[selectedData].MinPlot = 1e+37f;
			limits[selectedData].MaxPlot = -1e+37f;
		}
		/// <summary>
		/// Opens the limits dialog for one name, pre-filled from `limits`; valid bounds beyond
		/// ±1e+36 are shown as the data range instead. On OK, a field that is empty or fails to
		/// parse under the current culture sets its limit back to the unset marker.
		/// </summary>
		void updateLimits(string selectedData)
		{
			dataLimits curLimits = limits[selectedData];
			dlgLimits dlg = new dlgLimits();
			dlg.textBoxLimitsParam.Text = selectedData;
			dlg.textBoxMinValue.Text = curLimits.MinValue.ToString();
			dlg.textBoxMaxValue.Text = curLimits.MaxValue.ToString();
			if (curLimits.MinValid > -1e+36f) {
				dlg.textBoxMinValid.Text = curLimits.MinValid.ToString();
			}
			else {
				dlg.textBoxMinValid.Text = curLimits.MinValue.ToString();
			}
			if (curLimits.MaxValid < 1e+36) {
				dlg.textBoxMaxValid.Text = curLimits.MaxValid.ToString();
			}
			else {
				dlg.textBoxMaxValid.Text = curLimits.MaxValue.ToString();
			}
			if (curLimits.MinPlot < 1e+36f) dlg.textBoxPlotLow.Text = curLimits.MinPlot.ToString();
			if (curLimits.MaxPlot > -1e+36) dlg.textBoxPlotHigh.Text = curLimits.MaxPlot.ToString();
			if (dlg.ShowDialog() == DialogResult.OK) {
				float v;
				if (dlg.textBoxMinValid.Text.Length > 0 && Single.TryParse(dlg.textBoxMinValid.Text, out v)) {
					limits[selectedData].MinValid = v;
				}
				else {
					limits[selectedData].MinValid = -1e+37f;
				}
				if (dlg.textBoxMaxValid.Text.Length > 0 && Single.TryParse(dlg.textBoxMaxValid.Text, out v)) {
					limits[selectedData].MaxValid = v;
				}
				else {
					limits[selectedData].MaxValid = 1e+37f;
				}
				if (dlg.textBoxPlotLow.Text.Length > 0 && Single.TryParse(dlg.textBoxPlotLow.Text, out v)) {
					limits[selectedData].MinPlot = v;
				}
				else {
					limits[selectedData].MinPlot = 1e+37f;
				}
				if (dlg.textBoxPlotHigh.Text.Length > 0 && Single.TryParse(dlg.textBoxPlotHigh.Text, out v)) {
					limits[selectedData].MaxPlot = v;
				}
				else {
					limits[selectedData].MaxPlot = -1e+37f;
				}
				doRedraw = true;
				panel1.Invalidate();
				panel1.Update();
			}
			dlg.Dispose();
		}
		/// <summary>
		/// Left presses remember the axis under the pointer and the start point for a drag; a press
		/// on no axis leaves `selectedAxis` empty, which the move handler treats as hover mode.
		/// </summary>
		void panel1_MouseDown(object sender, MouseEventArgs e)
		{
			if (!graphLoaded) return;
			if (Form1.dlgWind != null) {
				Form1.dlgWind.HideAltimeters();
			}
			selectedAxis = "";
			mouseDown = true;

			if (e.Button == MouseButtons.Left) {
				for (int ix = 0; ix < dataLabels.Length; ix++)
				{
					if (axisRect[dataLabels[ix]].Contains(e.Location))
					{
						selectedAxis = dataLabels[ix];
						break;
					}
				}
				mousePt.X = e.X;
				mousePt.Y = e.Y;
				mouseLine = false;
			}

			// Right presses open a menu: the title menu above the title, the time or data axis
			// menu over an axis, and otherwise the graph menu.
			if (e.Button == MouseButtons.Right) {
				if (e.Y < bottomOfTitle) {
					Point pt = new Point(e.X, e.Y);
					rmcTitle.Show(panel1, pt);
					return;
				}
				selectedAxis = "";
				for (int ix = 0; ix < dataLabels.Length; ix++)
				{
					if (axisRect[dataLabels[ix]].Contains(e.Location))
					{
						selectedAxis = dataLabels[ix];
						Point pt = new Point(e.X, e.Y);
						if (selectedAxis == "Time (sec)") {
							rmcT.Show(panel1, pt);
						}
						else {
							rmc.Show(panel1, pt);
						}
					}
				}
				if (selectedAxis.Length == 0)
				{//Not pointing at any axis, try graph context menu
					Point pt = new Point(e.X, e.Y);
					rmcGraph.Show(panel1, pt);
				}
			}
		}
		/// <summary>
		/// With the left button held there are two modes. When an axis was pressed, the handler
		/// drags rubber-band bound lines clamped to the plot box. Otherwise, inside the plot, it
		/// moves a vertical cursor line and shows a tooltip of the selected values at that time.
		/// </summary>
		void panel1_MouseMove(object sender, MouseEventArgs e)
		{
			if (bm != null && e.Button == MouseButtons.Left) {
				if (selectedAxis.Length > 0) {
					
						int colorRef = 0;
						Graphics gdc = panel1.CreateGraphics();
						IntPtr hDC = gdc.GetHdc();
						// The line at the old `mouseTo` is drawn again before `mouseTo` moves, so
						// the earlier drag line does not stay on screen.
						if (toLine) {
							if (selectedAxis == "Time (sec)") {
								DrawXLine(hDC, colorRef, mouseTo.X, this.bottomOfTitle, mouseTo.X, panel1.Height);
							}
							else {
								GetPlotColor(rf, selectedAxis, ref colorRef);
								string colorName = Marshal.PtrToStringAnsi(GetPlotColorPtr(rf, selectedAxis));
								if (colorName.Length > 0)
								{
									Color plotColor = Color.FromName(colorName);
									colorRef = ColorTranslator.ToWin32(plotColor);
								}
								Rectangle axRect = axisRect[selectedAxis];
								DrawXLine(hDC, colorRef, axRect.X, mouseTo.Y, axRect.X + axRect.Width,mouseTo.Y);
								DrawXLine(hDC, colorRef, this.graphAreaRect.X, this.mouseTo.Y, this.graphAreaRect.X + this.graphAreaRect.Width, this.mouseTo.Y);
							}
						}
						mouseTo.X = e.X;
						mouseTo.Y = e.Y;
						if (selectedAxis == "Time (sec)") {
							if (mouseTo.X < graphAreaRect.X) {
								mouseTo.X = graphAreaRect.X;
							}
							if (mouseTo.X > graphAreaRect.X + graphAreaRect.Width) {
								mouseTo.X = graphAreaRect.X + graphAreaRect.Width;
							}
						}
						else {
							if (mouseTo.Y < graphAreaRect.Y) {
								mouseTo.Y = graphAreaRect.Y;
							}
							if (mouseTo.Y > graphAreaRect.Y + graphAreaRect.Height) {
								mouseTo.Y = graphAreaRect.Y + graphAreaRect.Height;
							}
						}

						mouseLine = true;

						if (selectedAxis == "Time (sec)") {
							// The start line at `mousePt` is drawn only on the first move of a
							// drag.
							if (!toLine) {
								DrawXLine(hDC, colorRef, mousePt.X, this.bottomOfTitle, mousePt.X, panel1.Height);
							}
							DrawXLine(hDC, colorRef, mouseTo.X, this.bottomOfTitle, mouseTo.X, panel1.Height);
						}
						else {
							GetPlotColor(rf, selectedAxis, ref colorRef);
							string colorName = Marshal.PtrToStringAnsi(GetPlotColorPtr(rf, selectedAxis));
							if (colorName.Length > 0)
							{
								Color plotColor = Color.FromName(colorName);
								colorRef = ColorTranslator.ToWin32(plotColor);
							}
							Rectangle axRect = axisRect[selectedAxis];
							if (!toLine) {
								DrawXLine(hDC, colorRef, axRect.X, mousePt.Y, axRect.X + axRect.Width, mousePt.Y);
								DrawXLine(hDC, colorRef, this.graphAreaRect.X, this.mousePt.Y, this.graphAreaRect.X + this.graphAreaRect.Width, this.mousePt.Y);
							}
							DrawXLine(hDC, colorRef, axRect.X, mouseTo.Y, axRect.X + axRect.Width, mouseTo.Y);
							DrawXLine(hDC, colorRef, this.graphAreaRect.X, this.mouseTo.Y, this.graphAreaRect.X + this.graphAreaRect.Width, this.mouseTo.Y);
						}
						toLine = true;

						gdc.ReleaseHdc();
						gdc.Dispose();

					mouseMoveCnts++;

				}
				else {
					if (e.Button != MouseButtons.Left) return;

					if (e.X > graphAreaRect.Left && e.X < graphAreaRect.Right && e.Y > graphAreaRect.Top && e.Y < graphAreaRect.Bottom) {
						int colorRef = 0;
						if (e.X != this.vertLineX) {
							Graphics gdc = panel1.CreateGraphics();
							IntPtr hDC = gdc.GetHdc();
							if (vertLineX > 0) {
								DrawXLine(hDC, colorRef,
									vertLineX, this.bottomOfTitle, vertLineX, graphAreaRect.Bottom);
							}
							if (mouseDown) {
								DrawXLine(hDC, colorRef,
									e.X, this.bottomOfTitle, e.X, graphAreaRect.Bottom);
								IntPtr tPtr = GetFlightData(rf, "Time (sec)");
								dataLimits limTime = limits["Time (sec)"];
								// Linear pixel-to-time mapping; for example, time limits 0 to 10,
								// plot X 100 and width 800 put x 500 at 5 seconds.
								float nowTime = limTime.MinPlot +
									(limTime.MaxPlot - limTime.MinPlot) *
										(float)(e.X - graphAreaRect.X) / (float)graphAreaRect.Width;
								int tIndex = GetTimeIndex(rf, nowTime);
								float atTime = 0f;
								GetFlightDataAt(rf, tPtr, nowTime, ref atTime);
								if (e.X != this.vertLineX && tIndex >= 0) {
									string s = "InputLine " + tIndex.ToString();
									s += "\nTime (sec) " + atTime.ToString("F5");
									for (int ix = 0; ix < Form1.dlgParm.listBoxData.SelectedIndices.Count; ix++)
									{
										int idx = Form1.dlgParm.listBoxData.SelectedIndices[ix];
										string sItem = Form1.dlgParm.listBoxData.Items[idx].ToString();
										IntPtr fltPtr = GetFlightData(rf, sItem);
										float atData = 0f;
										if (GetFlightDataAt(rf, fltPtr, nowTime, ref atData)) {
											// Format rules are checked in order and a later match
											// wins, so a name holding both "(Gs)" and "MPH" shows
											// "F0".
											string fmt = "F3";
											if (sItem.Contains("(sec)")) {
												fmt = "F3";
											}
											if (sItem.Contains("(Gs)")) {
												fmt = "F2";
											}
											if (sItem.Contains("(F)")) {
												fmt = "F1";
											}
											if (sItem.Contains("(Atm)"))
											{
												fmt = "F4";
												if (atData < 0.01)
												{
													fmt = "F7";
												}
											}
											if (sItem.Contains("(line") || sItem.Contains("MPH") || sItem.Contains("-Ft"))
											{
												fmt = "F0";
											}
											s += "\n" + sItem + " " + atData.ToString(fmt);
										}
									}
									for (int ix = 0; ix < Form1.dlgParm.listBoxEvents.SelectedIndices.Count; ix++)
									{
										int idx = Form1.dlgParm.listBoxEvents.SelectedIndices[ix];
										string sItem = Form1.dlgParm.listBoxEvents.Items[idx].ToString();
										IntPtr fltPtr = GetFlightEventData(rf, sItem);
										if (fltPtr != (IntPtr)0) {
											float atData = 0f;
											if (GetFlightEventAt(rf, fltPtr, nowTime, ref atData)) {
												// An event value above 0.5 counts as true.
												if (atData > 0.5f) {
													s += "\n" + sItem + " True";
												}
												else {
													s += "\n" + sItem + " False";
												}
											}
										}
									}
									// The tooltip sits right of the cursor on the plot's left half
									// and shifts left by half the plot width on the right half,
									// keeping it over the plot.
									if (e.X < graphAreaRect.Left + (graphAreaRect.Right - graphAreaRect.Left)/2) {
										toolTip1.Show(s, panel1, e.X + 30, e.Y);
									}
									else {
										toolTip1.Show(s, panel1, e.X - (graphAreaRect.Right - graphAreaRect.Left)/2, e.Y);
									}
								}
								vertLineX = e.X;

							}
							gdc.ReleaseHdc();
							gdc.Dispose();
						}
					}
				}
			}
		}
		/// <summary>
		/// Turns a finished drag into a value range; a press with no move never set `mouseLine`, so
		/// a plain click changes nothing.
		/// </summary>
		void panel1_MouseUp(object sender, MouseEventArgs e)
		{
			bool drawMouseLine = mouseLine;
			mouseLine = false;
			mouseDown = false;
			toolTip1.Hide(panel1);
			if (drawMouseLine) {
				Point p1 = new Point();
				Point p2 = new Point();

				p1.X = mousePt.X;
				p2.X = mouseTo.X;
				// Ordering the points puts the smaller x and the larger screen y in `p1`, so
				// `axisMin` is never above `axisMax` whichever way the drag went.
				if (mousePt.X > mouseTo.X) {
					p1.X = mouseTo.X;
					p2.X = mousePt.X;
				}

				p1.Y = mousePt.Y;
				p2.Y = mouseTo.Y;
				if (mousePt.Y < mouseTo.Y) {
					p1.Y = mouseTo.Y;
					p2.Y = mousePt.Y;
				}
				dataLimits axisLimits = limits[selectedAxis];
				int idx1, idx2;
				float axisMin, axisMax;
				//Compute position along the x and y axis
				if (selectedAxis == "Time (sec)") {
					idx1 = p1.X - graphAreaRect.X;
					idx2 = p2.X - graphAreaRect.X;
					// For example, time limits 0 to 10, plot X 100 and width 800, with a drag from
					// x 300 to 500, give 2.5 to 5.0 seconds.
					selectedAxisLow = axisMin = axisLimits.MinPlot + (axisLimits.MaxPlot - axisLimits.MinPlot) * (float)idx1 / (float)(graphAreaRect.Width) ;
					selectedAxisHigh = axisMax = axisLimits.MinPlot + (axisLimits.MaxPlot - axisLimits.MinPlot) * (float)idx2 / (float)(graphAreaRect.Width) ;
				}
				else {
					// Data-axis positions are measured up from the plot's bottom edge, matching
					// how the curve labels place their ticks.
					idx1 = graphAreaRect.Y + graphAreaRect.Height - p1.Y ;
					idx2 = graphAreaRect.Y + graphAreaRect.Height - p2.Y ;
					selectedAxisLow = axisMin = axisLimits.MinPlot + (axisLimits.MaxPlot - axisLimits.MinPlot) * (float)idx1 / (float)(graphAreaRect.Height) ;
					selectedAxisHigh = axisMax = axisLimits.MinPlot + (axisLimits.MaxPlot - axisLimits.MinPlot) * (float)idx2 / (float)(graphAreaRect.Height) ;
				}
				if (Form1.dlgParm.ZoomMode()) {
					limits[selectedAxis].MinPlot = axisMin;
					limits[selectedAxis].MaxPlot = axisMax;
					// Zooming time clears every data curve's limits so each re-scales to the
					// narrower time window.
					if (selectedAxis == "Time (sec)") {
						foreach (string key in flightDataNames)
						{//Reset anything not in the selected
							if (key != selectedAxis) resetLimits(key);
						}
					}
				}
				else { //assume DiscardMode()
					DiscardData(rf, selectedAxis, selectedAxisLow, selectedAxisHigh);
					float min = 0f;
					float max = 0f;
					// `limits.Keys` includes "Time (sec)", so the discard resets the time axis
					// along with every curve.
					foreach (string key in limits.Keys)
					{
						GetFlightDataRange(rf, key, ref min, ref max);
						limits[key].MinValue = min;
						limits[key].MaxValue = max;
						limits[key].MinPlot = 1e+37f;
						limits[key].MaxPlot = -1e+37f;
					}
					Form1.dlgParm.ResetSelectMode();
					updateGridInfo("", 0f);
				}
				doRedraw = true;
				panel1.Invalidate();
				panel1.Update();
			}
		}
		void panel1_AutoSizeChanged(object sender, System.EventArgs e)
		{

		}
		void listBoxEvents_SelectedValueChanged(object sender, System.EventArgs e)
		{
			doRedraw = true;
			panel1.Invalidate();
			panel1.Update();
		}
		void listBoxData_SelectedValueChanged(object sender, System.EventArgs e)
		{
			doRedraw = true;
			panel1.Invalidate();
			panel1.Update();
		}
		void listBoxData_MouseClick(object sender, MouseEventArgs e)
		{
		}
		/// <summary>
		/// A right click on a data list item opens the limits dialog for that curve and makes it
		/// the selected axis.
		/// </summary>
		void listBoxData_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right) {
				for( int ix=0; ix < Form1.dlgParm.listBoxData.Items.Count; ix++)
				{
					Rectangle r = Form1.dlgParm.listBoxData.GetItemRectangle(ix);
					if (r.Contains(e.Location)) {
						string s = Form1.dlgParm.listBoxData.Items[ix].ToString();
						selectedAxis = s;
						updateLimits(s);
						break;
					}
				}
			}
		}

		void textBoxAmbientPadTemperature_TextChanged(object sender, System.EventArgs e)
		{

		}



		/// <summary>
		/// These three handlers set the shared parameter dialog to half opacity while the pointer
		/// is over this form.
		/// </summary>
		void parrotGraph_MouseMove(object sender, MouseEventArgs e)
		{
			Form1.dlgParm.Opacity = 0.5;
		}

		void parrotGraph_MouseEnter(object sender, EventArgs e)
		{
			Form1.dlgParm.Opacity = 0.5;
		}

		void parrotGraph_MouseHover(object sender, EventArgs e)
		{
			Form1.dlgParm.Opacity = 0.5;
		}

		/// <summary>
		/// The parameter dialog is shared by all graph windows, so each activation reloads it with
		/// this window's names and selections.
		/// </summary>
		void parrotGraph_Activated(object sender, EventArgs e)
		{
			Form1.dlgWind.HideAltimeters();
			Form1.dlgParm.Visible = false;
			PopulateParams();
			Form1.dlgParm.Visible = true;
		}

		void parrotGraph_Deactivate(object sender, EventArgs e)
		{
			Form1.dlgParm.Visible = true;
		}
		/// <summary>
		/// Refills the shared list boxes from this window's name lists and `selectedData`; with
		/// `layingOut` set, the selection changes made here are not written back.
		/// </summary>
		public void PopulateParams()
		{
			// Initialize the parameter listbox and dictionary (selectedData)
			// with the curve parameters in the flight file
			this.layingOut = true;
			Form1.dlgParm.listBoxData.Items.Clear();
			Form1.dlgParm.listBoxData.Enabled = false;
			foreach (string key in flightDataNames)
			{
				Form1.dlgParm.listBoxData.Items.Add(key);
				if (selectedData[key])
				{
					Form1.dlgParm.listBoxData.SelectedItem = key;
				}
			}
			Form1.dlgParm.listBoxData.Enabled = true;

			Form1.dlgParm.listBoxEvents.Items.Clear();
			Form1.dlgParm.listBoxEvents.Enabled = false;
			foreach (string key in flightEventNames)
			{
				Form1.dlgParm.listBoxEvents.Items.Add(key);
				if (selectedData[key])
					Form1.dlgParm.listBoxEvents.SelectedItem = key;
			}
			Form1.dlgParm.listBoxEvents.Enabled = true;
			Form1.dlgParm.Visible = true;
			this.layingOut = false;
		}




		/// <summary>
		/// Copies the loaded file under the same name into a folder chosen by the user;
		/// `FileInfo.CopyTo` without overwrite throws if that name already exists there.
		/// </summary>
		public void CopyTo() {
			string fn = dataFileName.Substring(dataFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
			string dataPath = dataFileName.Substring(0, dataFileName.LastIndexOf('\\') + 1);
			string newfn = "";


			FolderBrowserDialog fd = new FolderBrowserDialog();
			DialogResult dr;

			dr = fd.ShowDialog();
			if (dr == DialogResult.OK && fd.SelectedPath.Length > 0) {
				newfn = System.IO.Path.Combine(fd.SelectedPath, fn);
				System.IO.FileInfo fi = new System.IO.FileInfo(dataFileName);
				fi.CopyTo(newfn);
			}
			fd.Dispose();


		}
		/// <summary>
		/// Renames the loaded file within its own directory and returns the new full path, or an
		/// empty string when cancelled or given an empty name. The redraw updates the title, which
		/// defaults to the file name.
		/// </summary>
		public  string Rename()
		{
			string fn = dataFileName.Substring(dataFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
			string dataPath = dataFileName.Substring(0, dataFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
			string newfn = "";

			dlgRename dlg = new dlgRename();
			dlg.textBoxOldName.Text = fn;

			DialogResult dr;

			dr = dlg.ShowDialog();
			if (dr == DialogResult.OK) {
				string s = dlg.textBoxNewName.Text;
				if (s.Length > 0)
				{
					newfn = dataPath + s;
					System.IO.FileInfo fi = new System.IO.FileInfo(dataFileName);
					fi.MoveTo(newfn);
					dataFileName = newfn;
					doRedraw = true;
					panel1.Invalidate();
				}
			}
			dlg.Dispose();
			return newfn;
		}
		/// <summary>
		/// Only data curve names are joined here; selected events are left out of the clipboard
		/// copy.
		/// </summary>
		public void ParamsCopy()
		{
			if (layingOut) return;
			string s = "";
			foreach (object obj in Form1.dlgParm.listBoxData.SelectedItems)
			{
				string sItem = obj.ToString();
				if (s.Length > 0) s += ",";
				s += sItem;
			}
			CopyClip(rf, s);
		}
		/// <summary>
		/// Data and event selections are joined separately, and a wait cursor shows during the
		/// native save.
		/// </summary>
		public void ParamsSave(int saveStyle)
		{
			if (layingOut) return;
			SaveFileDialog newSaveFile = new SaveFileDialog();
			newSaveFile.Filter = "Comma Separated Values|*.csv";
			if (newSaveFile.ShowDialog() == DialogResult.OK) {
				string s = "";
				foreach (object obj in Form1.dlgParm.listBoxData.SelectedItems)
				{
					string sItem = obj.ToString();
					if (s.Length > 0) s += ",";
					s += sItem;
				}
				string s2 = "";
				foreach (object obj in Form1.dlgParm.listBoxEvents.SelectedItems)
				{
					string sItem = obj.ToString();
					if (s2.Length > 0) s2 += ",";
					s2 += sItem;
				}
				this.Cursor = Cursors.WaitCursor;
				SaveData(rf, s, s2, newSaveFile.FileName, saveStyle);
				this.Cursor = Cursors.Arrow;
			}
		}
		/// <summary>
		/// Clears every data and event flag, then sets only the items selected in the shared list
		/// boxes, so `selectedData` mirrors them exactly.
		/// </summary>
		public  void ParamsChanged()
		{
			if (layingOut) return;
			foreach (string key in flightDataNames)
			{
				selectedData[key] = false;
			}
			foreach (object obj in Form1.dlgParm.listBoxData.SelectedItems)
			{
				string sItem = obj.ToString();
				selectedData[sItem] = true;
			}
			foreach (string key in flightEventNames)
			{
				selectedData[key] = false;
			}
			foreach (object obj in Form1.dlgParm.listBoxEvents.SelectedItems)
			{
				string sItem = obj.ToString();
				selectedData[sItem] = true;
			}
			doRedraw = true;
			panel1.Invalidate();
			panel1.Update();
		}

		/// <summary>
		/// The parameter dialog is shown only while the Graph tab is selected.
		/// </summary>
		private void tabCtrl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabCtrl.SelectedTab.Text == "Graph") {
				Form1.dlgParm.Visible = true;
			}
			else {
				Form1.dlgParm.Visible = false;
			}
		}

		/// <summary>
		/// Optionally pushes one override into the native store, then re-reads every launch value
		/// into the grid using the same row layout as `InitializeThis`. Change watching is off
		/// during the writes, since setting cells raises `CellValueChanged`.
		/// </summary>
		void updateGridInfo(string name, float newValue)
		{
			watchGridForChange = false;
			if (name.Length > 0)
				SetLaunchData(rf, name, newValue);
			int ix = 0;
			foreach (string infoKey in launchSummaryNames)
			{
				if (infoKey.Length > 0) {
					double launchData = GetLaunchData(rf, infoKey);
					string formatSpec = "F2";

					if (infoKey.Contains("(Atm)"))
					{
						formatSpec = "F4";
						if (launchData < 0.01) {
							formatSpec = "F5";
						}
					}
					if (infoKey.Contains("(sec)"))
					{
						formatSpec = "F3";
					}
					if (infoKey.Contains("(line"))
					{
						formatSpec = "F0";
					}
					if (infoKey.Contains("-Ft") || infoKey.Contains("-MPH"))
					{
						formatSpec = "F0";
					}

					dataGridInfo[0, ix].Value = infoKey;
					// As InitializeThis lays the grid out, a MAX value shares the row of its MIN.
					if (infoKey.Contains(" - MAX")) {
						dataGridInfo[0, ix].Value = infoKey.Substring(0, infoKey.IndexOf(" - MAX"));
						dataGridInfo[2, ix].Value = launchData.ToString(formatSpec);
						continue;
					}
					if (infoKey.Contains(" - MIN")) dataGridInfo[0, ix].Value = infoKey.Substring(0, infoKey.IndexOf(" - MIN"));
					//now update the value
					if (infoKey != "Ambient PreLaunch Temp (degF)" && infoKey != "Average PreLaunch Altitude (ft)") {
						dataGridInfo[1, ix].Value = launchData.ToString(formatSpec);
					}
					if (infoKey == "Ambient PreLaunch Temp (degF)")
					{
						dataGridInfo[2, ix].Value = launchData.ToString(formatSpec);
						dataGridInfo[2, ix].Style.BackColor = Color.White;
						dataGridInfo[2, ix].ReadOnly = false;
					}
					else if (infoKey == "Average PreLaunch Altitude (ft)")
					{
						dataGridInfo[2, ix].Value = launchData.ToString(formatSpec);
						dataGridInfo[2, ix].Style.BackColor = Color.White;
						dataGridInfo[2, ix].ReadOnly = false;
					} else if (!infoKey.Contains(" - MIN")) {
						dataGridInfo[2, ix].Value = "";
						dataGridInfo[2, ix].Style.BackColor = dataGridInfo[3, ix].Style.BackColor;
						dataGridInfo[2, ix].ReadOnly = true;
					}
					ix++;
				}
			}
			watchGridForChange = true;
			doRedraw = true;
			panel1.Invalidate();

		}

		/// <summary>
		/// Only the pre-launch temperature and altitude rows act on edits, reading column 2; text
		/// that fails to parse leaves `newValue` as NaN, and then nothing changes.
		/// </summary>
		private void dataGridInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (watchGridForChange) {

				// The rows below the summary have no name.
				string key = Convert.ToString(dataGridInfo[0, e.RowIndex].Value);
				double newValue=Double.NaN;
				if (key == "Ambient PreLaunch Temp (degF)")
				{
					try { newValue = Double.Parse(dataGridInfo[2, e.RowIndex].Value.ToString()); }
					catch
					{ }
				}
				else if (key == "Average PreLaunch Altitude (ft)")
				{
					try { newValue = Double.Parse(dataGridInfo[2, e.RowIndex].Value.ToString()); }
					catch
					{ }
				}
				if (!Double.IsNaN(newValue)) {
					updateGridInfo(key, (float)newValue);
				}
			}
		}
		/// <summary>
		/// Prints a single page holding the current bitmap.
		/// </summary>
		public void PrintReport()
		{
			PrintDocument reportToPrint = new PrintDocument();

			// Show the PrintDialog and process the result.
			PrintDialog ppd = new PrintDialog();
			ppd.Document = reportToPrint;
			ppd.AllowSomePages = true;
			ppd.PrinterSettings.MinimumPage = 1;
			ppd.PrinterSettings.MaximumPage = 1;
			ppd.PrinterSettings.FromPage = 1;
			ppd.PrinterSettings.ToPage = 1;
			if (ppd.ShowDialog() == DialogResult.OK) {
				reportToPrint.PrintPage += new PrintPageEventHandler(OnPrintPage);
				// Print the document.
				reportToPrint.Print();
			}
		}
		private void OnPrintPage(object obj, PrintPageEventArgs ppea)
		{
			Graphics g = ppea.Graphics;
			Point p = new Point(0, 0);
			// The graph is stretched to the full page width and half the page height.
			g.DrawImage(bm, 0f, 0f, ppea.PageBounds.Width, ppea.PageBounds.Height/2);

			ppea.HasMorePages = false;
		}

		private void parrotGraph_Enter(object sender, System.EventArgs e)
		{
			Form1.dlgWind.HideAltimeters();
		}

		/// <summary>
		/// Focusing the form on a press here also raises `GotFocus`, which hides the altimeters
		/// again.
		/// </summary>
		private void parrotGraph_MouseDown(object sender, MouseEventArgs e)
		{
			Form1.dlgWind.HideAltimeters();
			this.Focus();
		}

		private void parrotGraph_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Lets the window list drop this window before the form closes.
			Form1.dlgWind.WindowClosing(this);
		}

		private void tabCtrl_MouseDown(object sender, MouseEventArgs e)
		{
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer cleanup: `components` holds the tooltip, and disposing it removes the
			// tooltip's window.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(parrotGraph));
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.tabPageGraph = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSummary = new System.Windows.Forms.TabPage();
            this.textBoxSummary = new System.Windows.Forms.TextBox();
            this.textBoxWebURL = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridInfo = new System.Windows.Forms.DataGridView();
            this.Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OverRide = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageRaw = new System.Windows.Forms.TabPage();
            this.textBoxRaw = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabCtrl.SuspendLayout();
            this.tabPageGraph.SuspendLayout();
            this.tabPageSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridInfo)).BeginInit();
            this.tabPageRaw.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabCtrl.Controls.Add(this.tabPageGraph);
            this.tabCtrl.Controls.Add(this.tabPageSummary);
            this.tabCtrl.Controls.Add(this.tabPageRaw);
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Multiline = true;
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(880, 778);
            this.tabCtrl.TabIndex = 0;
            this.tabCtrl.SelectedIndexChanged += new System.EventHandler(this.tabCtrl_SelectedIndexChanged);
            this.tabCtrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabCtrl_MouseDown);
            // 
            // tabPageGraph
            // 
            this.tabPageGraph.BackColor = System.Drawing.Color.Transparent;
            this.tabPageGraph.Controls.Add(this.panel1);
            this.tabPageGraph.Location = new System.Drawing.Point(4, 4);
            this.tabPageGraph.Name = "tabPageGraph";
            this.tabPageGraph.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGraph.Size = new System.Drawing.Size(872, 752);
            this.tabPageGraph.TabIndex = 0;
            this.tabPageGraph.Text = "Graph";
            this.tabPageGraph.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(866, 746);
            this.panel1.TabIndex = 9;
            this.panel1.AutoSizeChanged += new System.EventHandler(this.panel1_AutoSizeChanged);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseHover += new System.EventHandler(this.panel1_MouseHover);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            this.panel1.Resize += new System.EventHandler(this.parrotGraph_ResizeEnd);
            // 
            // tabPageSummary
            // 
            this.tabPageSummary.Controls.Add(this.textBoxSummary);
            this.tabPageSummary.Controls.Add(this.textBoxWebURL);
            this.tabPageSummary.Controls.Add(this.label2);
            this.tabPageSummary.Controls.Add(this.textBoxFileName);
            this.tabPageSummary.Controls.Add(this.label1);
            this.tabPageSummary.Controls.Add(this.dataGridInfo);
            this.tabPageSummary.Location = new System.Drawing.Point(4, 4);
            this.tabPageSummary.Name = "tabPageSummary";
            this.tabPageSummary.Size = new System.Drawing.Size(872, 752);
            this.tabPageSummary.TabIndex = 2;
            this.tabPageSummary.Text = "Summary";
            this.tabPageSummary.UseVisualStyleBackColor = true;
            // 
            // textBoxSummary
            // 
            this.textBoxSummary.AcceptsReturn = true;
            this.textBoxSummary.AcceptsTab = true;
            this.textBoxSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSummary.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSummary.Location = new System.Drawing.Point(0, 0);
            this.textBoxSummary.Multiline = true;
            this.textBoxSummary.Name = "textBoxSummary";
            this.textBoxSummary.ReadOnly = true;
            this.textBoxSummary.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxSummary.Size = new System.Drawing.Size(872, 752);
            this.textBoxSummary.TabIndex = 17;
            this.textBoxSummary.WordWrap = false;
            // 
            // textBoxWebURL
            // 
            this.textBoxWebURL.Location = new System.Drawing.Point(82, 26);
            this.textBoxWebURL.Name = "textBoxWebURL";
            this.textBoxWebURL.Size = new System.Drawing.Size(609, 20);
            this.textBoxWebURL.TabIndex = 16;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "WebURL:";
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(84, 0);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(609, 20);
            this.textBoxFileName.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "FileName:";
            // 
            // dataGridInfo
            // 
            this.dataGridInfo.AllowUserToAddRows = false;
            this.dataGridInfo.AllowUserToDeleteRows = false;
            this.dataGridInfo.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataGridInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Parameter,
            this.Value,
            this.OverRide});
            this.dataGridInfo.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dataGridInfo.Location = new System.Drawing.Point(145, 282);
            this.dataGridInfo.Name = "dataGridInfo";
            this.dataGridInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.dataGridInfo.Size = new System.Drawing.Size(478, 305);
            this.dataGridInfo.TabIndex = 12;
            this.dataGridInfo.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridInfo_CellValueChanged);
            // 
            // Parameter
            // 
            this.Parameter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Parameter.DefaultCellStyle = dataGridViewCellStyle1;
            this.Parameter.HeaderText = "Parameter";
            this.Parameter.Name = "Parameter";
            this.Parameter.ReadOnly = true;
            this.Parameter.Width = 80;
            // 
            // Value
            // 
            this.Value.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Value.DefaultCellStyle = dataGridViewCellStyle2;
            this.Value.HeaderText = "Min";
            this.Value.Name = "Value";
            this.Value.ReadOnly = true;
            this.Value.Width = 49;
            // 
            // OverRide
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.OverRide.DefaultCellStyle = dataGridViewCellStyle3;
            this.OverRide.HeaderText = "Max";
            this.OverRide.Name = "OverRide";
            // 
            // tabPageRaw
            // 
            this.tabPageRaw.Controls.Add(this.textBoxRaw);
            this.tabPageRaw.Location = new System.Drawing.Point(4, 4);
            this.tabPageRaw.Name = "tabPageRaw";
            this.tabPageRaw.Size = new System.Drawing.Size(872, 752);
            this.tabPageRaw.TabIndex = 3;
            this.tabPageRaw.Text = "Raw";
            this.tabPageRaw.UseVisualStyleBackColor = true;
            // 
            // textBoxRaw
            // 
            this.textBoxRaw.AcceptsReturn = true;
            this.textBoxRaw.AcceptsTab = true;
            this.textBoxRaw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxRaw.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxRaw.Location = new System.Drawing.Point(0, 0);
            this.textBoxRaw.Multiline = true;
            this.textBoxRaw.Name = "textBoxRaw";
            this.textBoxRaw.ReadOnly = true;
            this.textBoxRaw.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxRaw.Size = new System.Drawing.Size(872, 752);
            this.textBoxRaw.TabIndex = 0;
            this.textBoxRaw.WordWrap = false;
            // 
            // parrotGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(880, 778);
            this.Controls.Add(this.tabCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "parrotGraph";
            this.Text = "Flight Data";
            this.Activated += new System.EventHandler(this.parrotGraph_Activated);
            this.Deactivate += new System.EventHandler(this.parrotGraph_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.parrotGraph_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.parrotGraph_ResizeEnd);
            this.Enter += new System.EventHandler(this.parrotGraph_Enter);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.parrotGraph_MouseDown);
            this.tabCtrl.ResumeLayout(false);
            this.tabPageGraph.ResumeLayout(false);
            this.tabPageSummary.ResumeLayout(false);
            this.tabPageSummary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridInfo)).EndInit();
            this.tabPageRaw.ResumeLayout(false);
            this.tabPageRaw.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

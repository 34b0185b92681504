/*
 * Runs a window that talks to an altimeter through native library calls. InitializeThis opens the
 * port and gives the library this form's handle, and each line the library sends back arrives in
 * WndProc as a custom message. WndProc routes STATUS, ERROR and PROGRESS text to their boxes,
 * fills the bank labels from #F/#E lines, shows live readings from $FWPRE, $FWFLT and $FWTST
 * records, and copies lines to an optional capture file. Buttons send short commands through
 * WriteCommand. A download sets rMode to flightRead and blocks in a modal progress dialog while
 * WndProc steps the read state machine, then returns to wait mode and opens the saved file in a
 * graph window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace Parrot1
{
	/// <summary>
	/// Each instance adds itself to Form1.dlgWind's window list when it opens and removes itself
	/// through WindowClosing when the form closes.
	/// </summary>
	public class sparrowDialog : System.Windows.Forms.Form
	{
		// **************************************************************
		//
		// *******************  DLL Calls  *****************************
		//
		private enum readMode
		{
			/// <summary>
			/// Set when a port is opened; the first accepted reading switches to waitMode and sets
			/// flightNum to 1.
			/// </summary>
			initMode,
			waitMode,
			cfgRead,
			cfgWrite,
			flightCheck,
			flightRead,
			/// <summary>
			/// Set by btnErase_Click after the bank-select command is sent.
			/// </summary>
			flightErase,
		}
		/// <summary>
		/// The returned handle is passed to every later Altimeter.dll call. textBoxWait,
		/// textBoxLive and this form's handle go in with it, and lines later reach WndProc as
		/// messages.
		/// </summary>
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?OpenAltimeter@@YGPAHPAD0PAUHWND__@@11@Z")]
		static extern IntPtr OpenAltimeter(string altType, string comPort, IntPtr hWndLive, IntPtr hWndStatus, IntPtr hWndParent);
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?WriteCommand@@YG_NPAHPAD@Z")]
		static extern bool WriteCommand(IntPtr altimeter, string command);
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?WriteCommand@@YG_NPAHPAD1@Z")]
		static extern bool WriteCommand(IntPtr altimeter, string command, string modifier);
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?CloseAltimeter@@YGXPAH@Z")]
		static extern void CloseAltimeter(IntPtr altimeter);
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?SimulateDownload@@YGXPAHPAD@Z")]
		static extern void SimulateDownload(IntPtr altimeter, string filename);
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?IsConsoleAllocated@@YG_NXZ")]
		static extern bool IsConsoleAllocated();
		/// <summary>
		/// WndProc passes barometric pressure in atmospheres and shows the result, formatted with
		/// no decimals, as pad altitude.
		/// </summary>
		[DllImport("RocketFlight.dll", SetLastError = false, EntryPoint = "?BaroFt@@YGMM@Z")]
		static extern float BaroFt(float atm);
        [DllImport("RocketFlight.dll", SetLastError = false, EntryPoint = "?BaroFt@@YGMMM@Z")]
        static extern float BaroFt(float atm, float temperature);

        /// <summary>
        /// InitializeThis uses this to record the last port, the last altimeter type, and the type
        /// last used on each port.
        /// </summary>
        [DllImport("RocketFlight.dll", SetLastError = false, EntryPoint = "?SetINI@@YGXPAD00@Z")]
		static extern void SetINI(string section, string name, string value);
		[DllImport("RocketFlight.dll", SetLastError = false, EntryPoint = "?GetINI@@YGPA_WPAD0@Z", CallingConvention = CallingConvention.Cdecl)]
		static extern string GetINI(string section, string name);
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?CanDoDirectDownload@@YG_NPAH@Z")]
		static extern bool CanDoDirectDownload(IntPtr altimeter);
		/// <summary>
		/// Called by the private DownloadFlight with maxLines 0 and the command "d", naming the
		/// file the flight is written to.
		/// </summary>
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?DownloadFlight@@YG_NPAHHPADH1@Z")]
		static extern bool DownloadFlight(IntPtr altimeter, int flightNum, string fileName, int maxLines, string command);
		// **************************************************************
		//
		// *********************  Local Data *************************
		//

		private bool bulkDownload;
		private bool downloadComplete;
		private string firmwareFile;
        /// <summary>
        /// Index ii holds the target file for bank ii+1. During a bulk download, the loop in
        /// DownloadFlight picks the next index with a non-empty name.
        /// </summary>
        private string[] downloadFileNames = new string[5];
		private int erasedReads;
		/// <summary>
		/// Stays IntPtr.Zero when no port name was given, and the closing handler only calls
		/// CloseAltimeter when it is non-zero.
		/// </summary>
		private IntPtr altimeter;
		private IContainer components;
		private ToolTip toolTip1;
		/// <summary>
		/// Chooses how WndProc treats each accepted reading: initMode, waitMode or flightRead.
		/// </summary>
		private readMode rMode;
		/// <summary>
		/// Set during a download once field 2 of a reading exceeds 50. After that, a reading with
		/// field 2 at 10 or below ends the download.
		/// </summary>
		private bool above50;
		private bool below5;
		private int cfgCnt;
		private int numSamples;
		private float[] sampleTemperature = new float[10];
		private float[] sampleAxialGs = new float[10];
		private float[] sampleLateralGs = new float[10];
		private float[] sampleBarometricAtm = new float[10];
		private float[] sampleBarometricAlt = new float[10];
		private bool didClose;
		private string captureFileName;
		private System.IO.StreamWriter captureStream;
		private float lastCaptureTime;
		private DateTime downloadStart;
		private string saveFileName;
		/// <summary>
		/// A new dialog is created for each download in DownloadFlight. WndProc hides, disposes and
		/// clears it when the download ends or is cancelled.
		/// </summary>
		private dlgProgress dlgP;
		private bool stopDownload;
		/// <summary>
		/// Becomes true at the first flightRead sample with time below 1 second. While true,
		/// WndProc writes nothing to the console.
		/// </summary>
		private bool readModeActive;
		private bool comIgnore;
		/// <summary>
		/// Counts lines that reach the end of WndProc. The progress dialog is refreshed only when
		/// the count is a multiple of 10.
		/// </summary>
		private int numReads;
		private int flightNum;
		private int flightStarted;
		/// <summary>
		/// While true, the next wait-mode reading logs "Entering wait mode", restores the cursor
		/// and enables tabCfg, then clears the flag.
		/// </summary>
		private bool confirmWaitZero;
		/// <summary>
		/// Set when a download or erase starts. It makes the first flightRead reading send "d"
		/// instead of being counted as data.
		/// </summary>
		private bool confirmWaitMode;
		private string programString;
		private bool writeModeActive;
		private int writeCharPosition;
		private string[] cfgMem;
		private char[] writeCfgConfirm = new char[12];
		private string componentType;
		private double lastReadTime;
		private TabPage tabPageStatus;
		private TextBox textBoxWait;
		private TextBox textBoxLive;
		private Button btnDownload1;
		private GroupBox groupBox12;
		private TextBox textBoxCaptureFile;
		private Button button12;
		private TabControl tabCfg;
		/// <summary>
		/// Running sum of the lengths of accepted discrete readings.
		/// </summary>
		private int totalBytes;
		private Button btnDownload0;
		private CheckBox ckBinaryDownload;
		private Button btnEraseALL;
		private int[] numBytes;
		private GroupBox groupBox1;
		private Label labelFltCtr5;
		private Label labelFltCtr4;
		private Label labelFltCtr3;
		private Label labelFltCtr2;
		private Label labelFltCtr1;
		private Label lblFlight5;
		private Button btnErase5;
		private Button btnDownload5;
		private Label lblFlight4;
		private Button btnErase4;
		private Button btnDownload4;
		private Label lblFlight3;
		private Button btnErase3;
		private Button btnDownload3;
		private Label lblFlight2;
		private Button btnErase2;
		private Button btnDownload2;
		private Label lblFlight1;
		private Button btnErase1;
		private Button button1;
		private Button button3;
		private Button button2;
		private Button button4;
		private TextBox tbPressure;
		private Label label1;
		private TextBox tbTime;
		private TextBox tbFER;
		private TextBox tbBatt;
		private TextBox tbMain;
		private TextBox tbApo;
		private TextBox tbTemp;
		private TextBox tbCommand;
		private TextBox tbFlightIndex;
		private TextBox tbAltitude;
		private TextBox tbVelocity;
		private Label label5;
		private Label label4;
		private Label label3;
		private Label label2;
		private Label label10;
		private Label label9;
		private Label label8;
		private Label label7;
		private Label label6;
		private Label label11;
		private Label label12;
		private TextBox tbPadASL;
		private int timeBits;
		private int pval1Bits;
		private int pval2Bits;
		private int apogeeHigh;
		private int apogeeLow;
		private int mainHigh;
		private int mainLow;
		private int thirdHigh;
		private int thirdLow;
		private int timeDefBits;
		private int pval1DefBits;
		private int pval2DefBits;
		private int apogeeBits;
		private int mainBits;
		private int thirdBits;
		private int apogeeDefBits;
		private int mainDefBits;
		private int thirdDefBits;
		private Label labelAlt5;
		private Label labelAlt4;
		private Label labelAlt3;
		private Label labelAlt2;
		private Label labelAlt1;
		private Button button5;
		private Button button6;
		private Button button11;
		private Button button10;
		private Button button9;
		private Button button8;
		private Button button7;

		/// <summary>
		/// Passes the port description to InitializeThis as the altimeter type.
		/// </summary>
		public sparrowDialog(string comPortDesc, string comPortName)
		{
			InitializeComponent();
			
			InitializeThis(comPortDesc, comPortName);
			// This runs after InitializeThis, which sets the title to the port name when one is
			// given, so the bracketed description is appended to the port name.
			if (comPortDesc.Length > 0)
				this.Text = this.Text + " [" + comPortDesc + "]";
		}

		/// <summary>
		/// Takes the port name first, unlike the two-argument constructor, and passes altimeterType
		/// through as the type.
		/// </summary>
		public sparrowDialog(string comPortName, string comPortDesc, string altimeterType)
		{
			InitializeComponent();

			// The type and then the description are appended in brackets after the title that
			// InitializeThis set.
			InitializeThis(altimeterType, comPortName);
			if (altimeterType.Length > 0)
				this.Text = this.Text + " [" + altimeterType + "]";
			if (comPortDesc.Length > 0)
				this.Text = this.Text + " [" + comPortDesc + "]";
		}

		/// <summary>
		/// Registers the form in the shared window list, resets state flags, and opens the
		/// altimeter only when comPortName is non-empty. With an empty name, no handle is opened
		/// and tabCfg stays enabled.
		/// </summary>
		public void InitializeThis(string altType, string comPortName)
		{
			string	newListText;

			newListText = "Altimeter: " + altType + " on " + comPortName;
			if (Form1.dlgWind != null)
			{
				// The shared windows are placed only the first time they are shown; later forms
				// just add their entry to the list.
				if (!Form1.dlgWind.Visible)
				{
					Point position = new Point();
					// The window is kept a fiftieth of the main form's width inside its right
					// edge. For example, with topForm at X 100 and width 1000 and dlgWind width
					// 200, X = 100 + 1000 - 200 - 20 = 880. With Y 50 and height 800, Y = 50 + 40
					// = 90.
					position.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgWind.Width - (Form1.topForm.Width/50);
					position.Y = Form1.topForm.Location.Y + (Form1.topForm.Height/20);
					// PointToScreen treats the point as client coordinates of this form and
					// converts it to screen coordinates.
					position = this.PointToScreen( position );
					Form1.dlgWind.Location = position;
					Form1.dlgWind.Visible = true;

					// dlgParm gets the same right margin and sits below dlgWind, with a gap of a
					// twentieth of the main form's height added to the converted Y.
					position.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgParm.Width - (Form1.topForm.Width/50);
					position.Y += Form1.dlgWind.Height + (Form1.topForm.Height/20);
					Form1.dlgParm.Location = position;
				}
				Form1.dlgWind.listBoxWindows.Items.Add( newListText );
				Form1.dlgWind.formList.Add( this );
				Form1.dlgWind.SelectLast();
			}
			above50 = false;
			below5 = false;

			componentType = altType;
			bulkDownload = false;
			didClose = false;
			numSamples = 0;

			apogeeDefBits = 0;
			mainDefBits = 0;
			thirdDefBits = 0;
			timeDefBits = 0;
			pval1DefBits = 0;
			pval2DefBits = 0;

			writeModeActive = false;

			if (comPortName.Length > 0)
			{
				SetINI( "Altimeter", "LastCOMPort", comPortName);
				SetINI( "Altimeter", "LastAltimeter", altType);
				SetINI( "LastAltimeter", comPortName, altType);
				this.Text = comPortName;

				// Readings are interpreted from initMode until the first accepted one switches to
				// waitMode.
				rMode = readMode.initMode;
				flightStarted = -1;
				confirmWaitZero = true;

				textBoxLive.Text = "Checking status of altimeter on Port " + comPortName + "...\r\n";
				// After this call the library can post lines to the form, so the earlier state
				// resets must come first.
				altimeter = OpenAltimeter(altType, comPortName, textBoxWait.Handle, textBoxLive.Handle, this.Handle);
				cfgMem = new string[2807];
				comIgnore = false;
				// The tabs stay disabled until a firmware line (checked in WndProc) or the first
				// wait-mode reading turns them on.
				tabCfg.Enabled = false;
			}
		}

		/// <summary>
		/// Compares the whole value against a fixed set of codes. Any value that matches none of
		/// them, including 0, shows "Custom".
		/// </summary>
		public void SetModeText(int bits, ComboBox cbox)
		{
			if (bits == 30312)
				cbox.Text = "At Apogee (Accelerometer)";
			else if (bits == 29258)
				cbox.Text = "At Low Altitude";
			else if (bits == 30298)
				cbox.Text = "At Apogee (Barometric) [constant on]";
			else if (bits == 22126)
				cbox.Text = "2nd Stage At Burnout";
			else if (bits == 19554)
				cbox.Text = "2nd Stage With Vertical Check";
			else if (bits == 30318)
				cbox.Text = "Pure Timer";
			else if (bits == 26182)
				cbox.Text = "Output Disabled";
			else if (bits == 32366)
				cbox.Text = "At Liftoff";
			else
				cbox.Text = "Custom";
		}

		private void tabCfg_Selecting(object sender, TabControlCancelEventArgs e)
		{
		}

		private void tabPageStatus_Click(object sender, EventArgs e)
		{

		}
		
		/// <summary>
		/// Handles lines that the library posts as messages. All other messages go to the base
		/// window procedure.
		/// </summary>
		protected override void WndProc(ref Message m) 
		{
			// 0x400 is WM_USER, so this is the first message number after it.
			const int WM_STDMSG=0x401;

			// Mono's own mouse-enter message is also 0x401, with the previous message's LParam; the
			// driver marks its lines with WParam 0x414C54.
			if (m.Msg == WM_STDMSG && m.WParam == (IntPtr)0x414C54)
			{
				// The result stays 0 except while a download is still running, where it is set to
				// 1.
				IntPtr rslt = (IntPtr)(0);
				m.Result = rslt;

				// LParam points to an ANSI string, which is copied into a managed string before
				// any parsing.
				string response = Marshal.PtrToStringAnsi(m.LParam);
				if (IsConsoleAllocated())
				{
					if (!readModeActive)
						DLLCall.WriteLine( response );
				}

				// The prefixes are found with Contains, but the text is cut at a fixed offset, so
				// they are expected at the start. For example, "STATUS:ready" appends "ready".
				if (response.Contains("STATUS:"))
				{
					textBoxLive.AppendText(response.Substring(7));
					return;
				}
				else if (response.Contains("ERROR:"))
				{
					textBoxWait.BackColor = System.Drawing.Color.Yellow;
					textBoxWait.Text = response.Substring(6);
					return;
				}
				else if (response.Contains("PROGRESS:"))
				{
					dlgP.textBoxProgress.AppendText(response.Substring(9));
					return;
				}
				if (response.Length == 0)
					return;

				// The capture file receives the line before the carriage return and any $-prefix
				// are removed.
				if (captureStream != null)
					captureStream.WriteLine(response);

				textBoxWait.Text = response;
				if (response[0].Equals('\r'))
					response = response.Substring(1);
				string	statMsg = "";

				// For example, "$FWPRE,1.5,2,..." gives statMsg "$FWPRE" and leaves "1.5,2,..." to
				// be parsed. A $-line with no comma is kept whole.
				if (response.StartsWith("$"))
				{
					if (response.Contains(","))
					{
						statMsg = response.Substring(0, response.IndexOf(","));
						response = response.Substring(response.IndexOf(",")+1);
					}
				}
				if (response.StartsWith("#"))
					textBoxLive.AppendText(response + "\r\n");

				// Tabs, commas and spaces all separate fields, and runs of separators produce no
				// empty fields.
				string[] parameters = response.Split(new char[]{'\t',',',' '}, StringSplitOptions.RemoveEmptyEntries);
				int	ii = 0;
				// Bank lines look like "#F3 x 12 1500". This sets ii to 3, labelFltCtr3 to "Flight
				// Counter: 12" and labelAlt3 to "1500 (ft)". Only digits 1 through 5 are accepted.
				if (parameters.Length > 0 && parameters[0].Length > 1)
					if ((parameters[0].Substring(0, 2) == "#F" || parameters[0].Substring(0, 2) == "#E") && Int32.TryParse(parameters[0].Substring(2, 1), out ii) && ii > 0 && ii < 6)
					{
						// With four or more fields, field 2 is the flight counter and field 3 the
						// altitude in feet.
						if (parameters.Length > 3)
						{
							switch (ii)
							{
								case 1:	labelFltCtr1.Text = "Flight Counter: " + parameters[2];	labelAlt1.Text = parameters[3] + " (ft)";	break;
								case 2:	labelFltCtr2.Text = "Flight Counter: " + parameters[2];	labelAlt2.Text = parameters[3] + " (ft)";	break;
								case 3:	labelFltCtr3.Text = "Flight Counter: " + parameters[2];	labelAlt3.Text = parameters[3] + " (ft)";	break;
								case 4:	labelFltCtr4.Text = "Flight Counter: " + parameters[2];	labelAlt4.Text = parameters[3] + " (ft)";	break;
								case 5:	labelFltCtr5.Text = "Flight Counter: " + parameters[2];	labelAlt5.Text = parameters[3] + " (ft)";	break;
							}
						}
						else if (parameters.Length > 1 && parameters[1].Contains("FFFFFFFF"))
						{
							switch (ii)
							{
								case 1:	labelFltCtr1.Text = "Flight Counter: ";	labelAlt1.Text = "";	break;
								case 2:	labelFltCtr2.Text = "Flight Counter: ";	labelAlt2.Text = "";	break;
								case 3:	labelFltCtr3.Text = "Flight Counter: ";	labelAlt3.Text = "";	break;
								case 4:	labelFltCtr4.Text = "Flight Counter: ";	labelAlt4.Text = "";	break;
								case 5:	labelFltCtr5.Text = "Flight Counter: ";	labelAlt5.Text = "";	break;
							}
						}
					}

				// This value can be overwritten by the altitude computed from pressure when a
				// discrete reading arrives.
				if (response.Contains("#Pad"))
				{
					tbPadASL.Text = parameters[1];
				}

				if (statMsg.Length > 0)
					tbCommand.Text = statMsg;

				if (!tabCfg.Enabled)
				{
					// The $-prefix with a comma has already been stripped here, so "$FW" matches
					// only lines that contain no comma.
					if (response.IndexOf("®FW") == 0 || response.IndexOf("$FW") == 0)
					{
						this.Cursor = Cursors.Arrow;
						tabCfg.Enabled = true;
					}
				}

				if (IsConsoleAllocated())
				{
					if (!readModeActive)
					{
						System.Console.Write(parameters.Length);
						for (int ii1 = 0; ii1 < parameters.Length; ii1++)
							System.Console.Write("[" + parameters[ii1] + "]");
						System.Console.WriteLine("");
					}
				}

				bool discretePreFli = (statMsg == "$FWPRE");
				bool discreteFli = (statMsg == "$FWFLT");
				bool discreteTst = (statMsg == "$FWTST");
				// Discrete readings:
				int	value = 0;
				float timeF = 0;
				// A reading is accepted only with exactly 10 fields, field 0 a float and fields 1
				// to 6 integers; value is only scratch space for the checks. Fields 7 to 9 are
				// parsed separately below.
				if ((discretePreFli || discreteTst || discreteFli) && (parameters.Length == 10) && Single.TryParse(parameters[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out timeF)
					&& Int32.TryParse(parameters[1], out value) && Int32.TryParse(parameters[2], out value) && Int32.TryParse(parameters[3], out value)
					&& Int32.TryParse(parameters[4], out value)  && Int32.TryParse(parameters[5], out value) && Int32.TryParse(parameters[6], out value))
				{
					totalBytes += response.Length;
					float	val0 = 0.0f;
					int		val1 = 0;
					float	altm = 0.0f;
					float	valB = 0.0f;
					float	valS = 0.0f;
					float	valA = 0.0f;
					float	valP = 0.0f;
					float	valT = 0.0f;
					if (discretePreFli || discreteFli || discreteTst)
					{
						// Raw integers are scaled for display. For example, field 4 = 3850 shows
						// 3.85, field 6 = 725 shows 72.5, and field 7 = 25000 shows 1.000 atm.
						// Field 5 is not displayed.
						tbTime.Text = timeF.ToString("F3");
						if (Int32.TryParse(parameters[1], out val1))
							tbFlightIndex.Text = val1.ToString();
						if ( Single.TryParse(parameters[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val0))
							tbVelocity.Text = val0.ToString();
						if (Single.TryParse(parameters[3], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out altm))
							tbAltitude.Text = altm.ToString();
						if (Single.TryParse(parameters[4], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valB))
							tbBatt.Text = (valB / 1000.0f).ToString("F2");
						if (Single.TryParse(parameters[6], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valT))
							tbTemp.Text = (valT / 10.0f).ToString("F1");
						if (Single.TryParse(parameters[7], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valP))
						{
							tbPressure.Text = (valP / 25000.0f).ToString("F3");
                            float aslF = BaroFt(valP / 25000.0f);
                            tbPadASL.Text = aslF.ToString("F0");
						}
						if (Single.TryParse(parameters[8], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valS))
							tbMain.Text = (valS / 1000.0f).ToString("F2");
						if (Single.TryParse(parameters[9], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valA))
							tbApo.Text = (valA / 1000.0f).ToString("F2");
					}
					// Ends a download once field 2 (shown as velocity) has passed 50 and then
					// falls to 10 or below. For example, 0, 80, 120, 40, 8 ends at 8.
					bool downloadDone = false;
					if (readModeActive && above50 
						&& Int32.Parse(parameters[2]) <= 10)
						downloadDone = true;
					switch (rMode)
					{
						case readMode.initMode:
							if (IsConsoleAllocated() && !readModeActive)
								System.Console.WriteLine("initMode");
							flightNum = 1;
							rMode = readMode.waitMode;
							break;
						case readMode.waitMode:
							double	liveTime = Double.Parse(parameters[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
							// The tabs are re-enabled here after startup, and again after each
							// download, because the finishing step sets confirmWaitZero.
							if (confirmWaitZero)
							{
								textBoxLive.AppendText("Entering wait mode...\r\n");
								confirmWaitZero = false;
								this.Cursor = Cursors.Arrow;
								tabCfg.Enabled = true;
							}
							textBoxWait.Text = response;
							break;
						case readMode.flightRead:
							double	tt = Double.Parse(parameters[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
							// This is the first reading after DownloadFlight switched modes. It
							// starts the download timer, resets above50 and sends "d", then
							// returns without counting toward numReads.
							if (confirmWaitMode)
							{
								textBoxLive.AppendText(flightNum.ToString() + "...");
								confirmWaitMode = false;
								downloadStart = DateTime.Now;
								above50 = false;
								WriteCommand(altimeter, "d");
								textBoxLive.AppendText("download...");
								return;
							}
							else
							{
								// Samples are taken as flight data only from the first one whose
								// time is below 1.0 second.
								if (tt < 1.0 && !readModeActive)
								{
									readModeActive = true;
									textBoxLive.AppendText("starting...\r\n");
								}
								if (readModeActive)
								{
									if (Int32.Parse(parameters[2]) > 50)
									{
										above50 = true;
									}
									TimeSpan txp = DateTime.Now - downloadStart;
									if ((numReads % 10) == 0)
									{
										dlgP.textBoxDnloadTime.Text = txp.TotalSeconds.ToString("F3");
										dlgP.textBoxDnloadTime.Update();
										dlgP.progressBar1.Update();
										dlgP.textBoxTime.Text = tt.ToString("F3");
										dlgP.textBoxTime.Update();
									}
									if (downloadDone || dlgP.IsCancelled())
									{
										if (downloadDone)
										{
											textBoxLive.AppendText("Download complete at " + tt.ToString() + " seconds.");
										}
										if (dlgP.IsCancelled())
										{
											textBoxLive.AppendText("Download stopped at " + tt.ToString() + " seconds.");
										}
										// The form returns to waitMode and sends "w". Setting
										// confirmWaitZero makes the next wait-mode reading log and
										// enable the tabs again.
										confirmWaitZero = true;
										rMode = readMode.waitMode;
										WriteCommand(altimeter, "w");
										this.Cursor = Cursors.WaitCursor;
										// The graph window opens the file that the library wrote
										// during the download.
										parrotGraph graphDialog = new parrotGraph(saveFileName);
										graphDialog.MdiParent = Form1.topForm;
										graphDialog.Show();
										graphDialog.WindowState = FormWindowState.Maximized;
										this.Cursor = Cursors.Arrow;
										if (Form1.dlgWind != null)
										{
											if (!Form1.dlgWind.Visible)
											{
												Point position = new Point();
												position.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgWind.Width - (Form1.topForm.Width/50);
												position.Y = Form1.topForm.Location.Y + (Form1.topForm.Height/20);
												position = graphDialog.PointToScreen( position );
												Form1.dlgWind.Location = position;
												Form1.dlgWind.Visible = true;
												position.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgParm.Width - (Form1.topForm.Width/50);
												position.Y += Form1.dlgWind.Height + (Form1.topForm.Height/20);
												Form1.dlgParm.Location = position;
											}
											// Only the text after the last directory separator is
											// listed. For example, "C:\data\f1.FIPa" gives
											// "Flight: f1.FIPa".
											string	newListText = "Flight: " + saveFileName.Substring(saveFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
											Form1.dlgWind.listBoxWindows.Items.Add( newListText );
											Form1.dlgWind.formList.Add( graphDialog );
											Form1.dlgWind.SelectLast();
										}
										tabCfg.SelectedTab = tabPageStatus;
										// Hiding the modal progress dialog ends its ShowDialog
										// call, which lets the loop in DownloadFlight continue.
										dlgP.Hide();
										dlgP.Dispose();
										dlgP = null;
									}
									else
									{
										rslt = (IntPtr)(1);
										m.Result = rslt;
									}
								}
							}
							break;
					}
				}
				else
				{
					// Console diagnostics for rejected lines: a field count other than 8, a field
					// 0 that is not a float, or any of fields 1 to 7 that is not an integer.
					if (IsConsoleAllocated() && !readModeActive)
					{
						if (parameters.Length != 8)
						{
							System.Console.WriteLine("[==> MALFORMED @ Length w/ " + parameters.Length.ToString());
						}
						else
						{
							try
							{
								Single.Parse(parameters[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
							}
							catch (SystemException e3)
							{
								System.Console.WriteLine(e3.Message);
								System.Console.WriteLine("[==> MALFORMED @ tryparse 0" );
							}
							for (int ii3 = 1; ii3 < 8; ii3++)
							{
								try
								{
									Int32.Parse(parameters[ii3]);
								}
								catch (SystemException e3)
								{
									System.Console.WriteLine(e3.Message);
									System.Console.WriteLine("[==> MALFORMED @ tryparse " + ii3.ToString());
								}
							}
						}
					}
				}
				// Every non-empty line that passes the prefix checks is counted here, accepted or
				// not.
				numReads++;
				return;
			}
			else
				base.WndProc(ref m);
		}

        private void cfgDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            comIgnore = true;
            // comIgnore is set before the port is closed; then a running capture is saved and the
            // window is removed from the shared list.
            if (altimeter != IntPtr.Zero)
                CloseAltimeter(altimeter);
            if (captureStream != null)
                captureStream.Close();
            if (Form1.dlgWind != null)
                Form1.dlgWind.WindowClosing(this);
        }

        private void textBox4_TextChanged(object sender, EventArgs e)
        {

        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Exceptions raised while disposing the components are ignored.
            if( disposing && ( components != null ) )
			{
				try
                {
                    components.Dispose( );
                }
                catch ( Exception )
                {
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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabPageStatus = new System.Windows.Forms.TabPage();
            this.button11 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.tbPadASL = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbAltitude = new System.Windows.Forms.TextBox();
            this.tbVelocity = new System.Windows.Forms.TextBox();
            this.tbFlightIndex = new System.Windows.Forms.TextBox();
            this.tbCommand = new System.Windows.Forms.TextBox();
            this.tbFER = new System.Windows.Forms.TextBox();
            this.tbBatt = new System.Windows.Forms.TextBox();
            this.tbMain = new System.Windows.Forms.TextBox();
            this.tbApo = new System.Windows.Forms.TextBox();
            this.tbTemp = new System.Windows.Forms.TextBox();
            this.tbPressure = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbTime = new System.Windows.Forms.TextBox();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btnDownload0 = new System.Windows.Forms.Button();
            this.ckBinaryDownload = new System.Windows.Forms.CheckBox();
            this.btnEraseALL = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelAlt5 = new System.Windows.Forms.Label();
            this.labelAlt4 = new System.Windows.Forms.Label();
            this.labelAlt3 = new System.Windows.Forms.Label();
            this.labelAlt2 = new System.Windows.Forms.Label();
            this.labelAlt1 = new System.Windows.Forms.Label();
            this.labelFltCtr5 = new System.Windows.Forms.Label();
            this.btnDownload1 = new System.Windows.Forms.Button();
            this.labelFltCtr4 = new System.Windows.Forms.Label();
            this.labelFltCtr3 = new System.Windows.Forms.Label();
            this.labelFltCtr2 = new System.Windows.Forms.Label();
            this.labelFltCtr1 = new System.Windows.Forms.Label();
            this.lblFlight5 = new System.Windows.Forms.Label();
            this.btnErase5 = new System.Windows.Forms.Button();
            this.btnDownload5 = new System.Windows.Forms.Button();
            this.lblFlight4 = new System.Windows.Forms.Label();
            this.btnErase4 = new System.Windows.Forms.Button();
            this.btnDownload4 = new System.Windows.Forms.Button();
            this.lblFlight3 = new System.Windows.Forms.Label();
            this.btnErase3 = new System.Windows.Forms.Button();
            this.btnDownload3 = new System.Windows.Forms.Button();
            this.lblFlight2 = new System.Windows.Forms.Label();
            this.btnErase2 = new System.Windows.Forms.Button();
            this.btnDownload2 = new System.Windows.Forms.Button();
            this.lblFlight1 = new System.Windows.Forms.Label();
            this.btnErase1 = new System.Windows.Forms.Button();
            this.textBoxWait = new System.Windows.Forms.TextBox();
            this.textBoxLive = new System.Windows.Forms.TextBox();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.textBoxCaptureFile = new System.Windows.Forms.TextBox();
            this.button12 = new System.Windows.Forms.Button();
            this.tabCfg = new System.Windows.Forms.TabControl();
            this.tabPageStatus.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.tabCfg.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageStatus
            // 
            this.tabPageStatus.Controls.Add(this.button11);
            this.tabPageStatus.Controls.Add(this.button10);
            this.tabPageStatus.Controls.Add(this.button9);
            this.tabPageStatus.Controls.Add(this.button8);
            this.tabPageStatus.Controls.Add(this.button7);
            this.tabPageStatus.Controls.Add(this.button6);
            this.tabPageStatus.Controls.Add(this.button5);
            this.tabPageStatus.Controls.Add(this.label12);
            this.tabPageStatus.Controls.Add(this.tbPadASL);
            this.tabPageStatus.Controls.Add(this.label11);
            this.tabPageStatus.Controls.Add(this.label10);
            this.tabPageStatus.Controls.Add(this.label9);
            this.tabPageStatus.Controls.Add(this.label8);
            this.tabPageStatus.Controls.Add(this.label7);
            this.tabPageStatus.Controls.Add(this.label6);
            this.tabPageStatus.Controls.Add(this.label5);
            this.tabPageStatus.Controls.Add(this.label4);
            this.tabPageStatus.Controls.Add(this.label3);
            this.tabPageStatus.Controls.Add(this.label2);
            this.tabPageStatus.Controls.Add(this.tbAltitude);
            this.tabPageStatus.Controls.Add(this.tbVelocity);
            this.tabPageStatus.Controls.Add(this.tbFlightIndex);
            this.tabPageStatus.Controls.Add(this.tbCommand);
            this.tabPageStatus.Controls.Add(this.tbFER);
            this.tabPageStatus.Controls.Add(this.tbBatt);
            this.tabPageStatus.Controls.Add(this.tbMain);
            this.tabPageStatus.Controls.Add(this.tbApo);
            this.tabPageStatus.Controls.Add(this.tbTemp);
            this.tabPageStatus.Controls.Add(this.tbPressure);
            this.tabPageStatus.Controls.Add(this.label1);
            this.tabPageStatus.Controls.Add(this.tbTime);
            this.tabPageStatus.Controls.Add(this.button4);
            this.tabPageStatus.Controls.Add(this.button3);
            this.tabPageStatus.Controls.Add(this.button2);
            this.tabPageStatus.Controls.Add(this.button1);
            this.tabPageStatus.Controls.Add(this.btnDownload0);
            this.tabPageStatus.Controls.Add(this.ckBinaryDownload);
            this.tabPageStatus.Controls.Add(this.btnEraseALL);
            this.tabPageStatus.Controls.Add(this.groupBox1);
            this.tabPageStatus.Controls.Add(this.textBoxWait);
            this.tabPageStatus.Controls.Add(this.textBoxLive);
            this.tabPageStatus.Controls.Add(this.groupBox12);
            this.tabPageStatus.Location = new System.Drawing.Point(4, 4);
            this.tabPageStatus.Name = "tabPageStatus";
            this.tabPageStatus.Size = new System.Drawing.Size(909, 783);
            this.tabPageStatus.TabIndex = 4;
            this.tabPageStatus.Text = "Status";
            this.tabPageStatus.UseVisualStyleBackColor = true;
            this.tabPageStatus.Click += new System.EventHandler(this.tabPageStatus_Click);
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(225, 511);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(26, 23);
            this.button11.TabIndex = 64;
            this.button11.Text = "5";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.bank_Click);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(193, 511);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(26, 23);
            this.button10.TabIndex = 63;
            this.button10.Text = "4";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.bank_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(161, 511);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(26, 23);
            this.button9.TabIndex = 62;
            this.button9.Text = "3";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.bank_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(129, 511);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(26, 23);
            this.button8.TabIndex = 61;
            this.button8.Text = "2";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.bank_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(97, 511);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(26, 23);
            this.button7.TabIndex = 60;
            this.button7.Text = "1";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.bank_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(65, 511);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(26, 23);
            this.button6.TabIndex = 59;
            this.button6.Text = "0";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.bank_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(420, 467);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(75, 23);
            this.button5.TabIndex = 58;
            this.button5.Text = "U";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.firmwareUpdate_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(591, 250);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(87, 13);
            this.label12.TabIndex = 57;
            this.label12.Text = "Pad Altitude ASL";
            // 
            // tbPadASL
            // 
            this.tbPadASL.Location = new System.Drawing.Point(708, 247);
            this.tbPadASL.Name = "tbPadASL";
            this.tbPadASL.Size = new System.Drawing.Size(94, 20);
            this.tbPadASL.TabIndex = 56;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(591, 656);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(68, 13);
            this.label11.TabIndex = 55;
            this.label11.Text = "Flight Events";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(591, 630);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 13);
            this.label10.TabIndex = 54;
            this.label10.Text = "VBattery";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(591, 601);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(37, 13);
            this.label9.TabIndex = 53;
            this.label9.Text = "VMain";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(591, 570);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(51, 13);
            this.label8.TabIndex = 52;
            this.label8.Text = "VApogee";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(591, 534);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(82, 13);
            this.label7.TabIndex = 51;
            this.label7.Text = "Temperature (F)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(591, 499);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(99, 13);
            this.label6.TabIndex = 50;
            this.label6.Text = "Baro Pressure (atm)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(591, 449);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 13);
            this.label5.TabIndex = 49;
            this.label5.Text = "Altitude";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(591, 417);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 13);
            this.label4.TabIndex = 48;
            this.label4.Text = "Velocity";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(591, 373);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 47;
            this.label3.Text = "Flight Index";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(591, 312);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 46;
            this.label2.Text = "State";
            // 
            // tbAltitude
            // 
            this.tbAltitude.Location = new System.Drawing.Point(708, 446);
            this.tbAltitude.Name = "tbAltitude";
            this.tbAltitude.Size = new System.Drawing.Size(94, 20);
            this.tbAltitude.TabIndex = 45;
            // 
            // tbVelocity
            // 
            this.tbVelocity.Location = new System.Drawing.Point(708, 414);
            this.tbVelocity.Name = "tbVelocity";
            this.tbVelocity.Size = new System.Drawing.Size(94, 20);
            this.tbVelocity.TabIndex = 44;
            // 
            // tbFlightIndex
            // 
            this.tbFlightIndex.Location = new System.Drawing.Point(708, 370);
            this.tbFlightIndex.Name = "tbFlightIndex";
            this.tbFlightIndex.Size = new System.Drawing.Size(94, 20);
            this.tbFlightIndex.TabIndex = 43;
            // 
            // tbCommand
            // 
            this.tbCommand.Location = new System.Drawing.Point(708, 309);
            this.tbCommand.Name = "tbCommand";
            this.tbCommand.Size = new System.Drawing.Size(94, 20);
            this.tbCommand.TabIndex = 42;
            // 
            // tbFER
            // 
            this.tbFER.Location = new System.Drawing.Point(708, 653);
            this.tbFER.Name = "tbFER";
            this.tbFER.Size = new System.Drawing.Size(94, 20);
            this.tbFER.TabIndex = 41;
            // 
            // tbBatt
            // 
            this.tbBatt.Location = new System.Drawing.Point(708, 627);
            this.tbBatt.Name = "tbBatt";
            this.tbBatt.Size = new System.Drawing.Size(94, 20);
            this.tbBatt.TabIndex = 40;
            // 
            // tbMain
            // 
            this.tbMain.Location = new System.Drawing.Point(708, 598);
            this.tbMain.Name = "tbMain";
            this.tbMain.Size = new System.Drawing.Size(94, 20);
            this.tbMain.TabIndex = 39;
            // 
            // tbApo
            // 
            this.tbApo.Location = new System.Drawing.Point(708, 567);
            this.tbApo.Name = "tbApo";
            this.tbApo.Size = new System.Drawing.Size(94, 20);
            this.tbApo.TabIndex = 38;
            // 
            // tbTemp
            // 
            this.tbTemp.Location = new System.Drawing.Point(708, 531);
            this.tbTemp.Name = "tbTemp";
            this.tbTemp.Size = new System.Drawing.Size(94, 20);
            this.tbTemp.TabIndex = 37;
            // 
            // tbPressure
            // 
            this.tbPressure.Location = new System.Drawing.Point(708, 496);
            this.tbPressure.Name = "tbPressure";
            this.tbPressure.Size = new System.Drawing.Size(94, 20);
            this.tbPressure.TabIndex = 36;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(591, 338);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 35;
            this.label1.Text = "Time";
            // 
            // tbTime
            // 
            this.tbTime.Location = new System.Drawing.Point(708, 335);
            this.tbTime.Name = "tbTime";
            this.tbTime.Size = new System.Drawing.Size(94, 20);
            this.tbTime.TabIndex = 34;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(420, 431);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 33;
            this.button4.Text = "q";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(420, 402);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 32;
            this.button3.Text = "w";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(420, 373);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 31;
            this.button2.Text = "t";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(420, 339);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 30;
            this.button1.Text = "?";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnDownload0
            // 
            this.btnDownload0.Enabled = false;
            this.btnDownload0.Location = new System.Drawing.Point(155, 563);
            this.btnDownload0.Name = "btnDownload0";
            this.btnDownload0.Size = new System.Drawing.Size(75, 23);
            this.btnDownload0.TabIndex = 27;
            this.btnDownload0.Text = "Download 0";
            this.btnDownload0.UseVisualStyleBackColor = true;
            this.btnDownload0.Visible = false;
            // 
            // ckBinaryDownload
            // 
            this.ckBinaryDownload.AutoSize = true;
            this.ckBinaryDownload.Enabled = false;
            this.ckBinaryDownload.Location = new System.Drawing.Point(43, 567);
            this.ckBinaryDownload.Name = "ckBinaryDownload";
            this.ckBinaryDownload.Size = new System.Drawing.Size(106, 17);
            this.ckBinaryDownload.TabIndex = 29;
            this.ckBinaryDownload.Text = "Binary Download";
            this.ckBinaryDownload.UseVisualStyleBackColor = true;
            this.ckBinaryDownload.Visible = false;
            // 
            // btnEraseALL
            // 
            this.btnEraseALL.Enabled = false;
            this.btnEraseALL.Location = new System.Drawing.Point(309, 567);
            this.btnEraseALL.Name = "btnEraseALL";
            this.btnEraseALL.Size = new System.Drawing.Size(75, 23);
            this.btnEraseALL.TabIndex = 28;
            this.btnEraseALL.Text = "Erase...";
            this.btnEraseALL.UseVisualStyleBackColor = true;
            this.btnEraseALL.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelAlt5);
            this.groupBox1.Controls.Add(this.labelAlt4);
            this.groupBox1.Controls.Add(this.labelAlt3);
            this.groupBox1.Controls.Add(this.labelAlt2);
            this.groupBox1.Controls.Add(this.labelAlt1);
            this.groupBox1.Controls.Add(this.labelFltCtr5);
            this.groupBox1.Controls.Add(this.btnDownload1);
            this.groupBox1.Controls.Add(this.labelFltCtr4);
            this.groupBox1.Controls.Add(this.labelFltCtr3);
            this.groupBox1.Controls.Add(this.labelFltCtr2);
            this.groupBox1.Controls.Add(this.labelFltCtr1);
            this.groupBox1.Controls.Add(this.lblFlight5);
            this.groupBox1.Controls.Add(this.btnErase5);
            this.groupBox1.Controls.Add(this.btnDownload5);
            this.groupBox1.Controls.Add(this.lblFlight4);
            this.groupBox1.Controls.Add(this.btnErase4);
            this.groupBox1.Controls.Add(this.btnDownload4);
            this.groupBox1.Controls.Add(this.lblFlight3);
            this.groupBox1.Controls.Add(this.btnErase3);
            this.groupBox1.Controls.Add(this.btnDownload3);
            this.groupBox1.Controls.Add(this.lblFlight2);
            this.groupBox1.Controls.Add(this.btnErase2);
            this.groupBox1.Controls.Add(this.btnDownload2);
            this.groupBox1.Controls.Add(this.lblFlight1);
            this.groupBox1.Controls.Add(this.btnErase1);
            this.groupBox1.Location = new System.Drawing.Point(8, 324);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(406, 166);
            this.groupBox1.TabIndex = 26;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Flight Data";
            // 
            // labelAlt5
            // 
            this.labelAlt5.AutoSize = true;
            this.labelAlt5.Location = new System.Drawing.Point(335, 141);
            this.labelAlt5.Name = "labelAlt5";
            this.labelAlt5.Size = new System.Drawing.Size(0, 13);
            this.labelAlt5.TabIndex = 25;
            // 
            // labelAlt4
            // 
            this.labelAlt4.AutoSize = true;
            this.labelAlt4.Location = new System.Drawing.Point(335, 112);
            this.labelAlt4.Name = "labelAlt4";
            this.labelAlt4.Size = new System.Drawing.Size(0, 13);
            this.labelAlt4.TabIndex = 24;
            // 
            // labelAlt3
            // 
            this.labelAlt3.AutoSize = true;
            this.labelAlt3.Location = new System.Drawing.Point(335, 83);
            this.labelAlt3.Name = "labelAlt3";
            this.labelAlt3.Size = new System.Drawing.Size(0, 13);
            this.labelAlt3.TabIndex = 23;
            // 
            // labelAlt2
            // 
            this.labelAlt2.AutoSize = true;
            this.labelAlt2.Location = new System.Drawing.Point(335, 54);
            this.labelAlt2.Name = "labelAlt2";
            this.labelAlt2.Size = new System.Drawing.Size(0, 13);
            this.labelAlt2.TabIndex = 22;
            // 
            // labelAlt1
            // 
            this.labelAlt1.AutoSize = true;
            this.labelAlt1.Location = new System.Drawing.Point(335, 25);
            this.labelAlt1.Name = "labelAlt1";
            this.labelAlt1.Size = new System.Drawing.Size(0, 13);
            this.labelAlt1.TabIndex = 21;
            // 
            // labelFltCtr5
            // 
            this.labelFltCtr5.AutoSize = true;
            this.labelFltCtr5.Location = new System.Drawing.Point(228, 141);
            this.labelFltCtr5.Name = "labelFltCtr5";
            this.labelFltCtr5.Size = new System.Drawing.Size(75, 13);
            this.labelFltCtr5.TabIndex = 20;
            this.labelFltCtr5.Text = "Flight Counter:";
            // 
            // btnDownload1
            // 
            this.btnDownload1.Location = new System.Drawing.Point(57, 20);
            this.btnDownload1.Name = "btnDownload1";
            this.btnDownload1.Size = new System.Drawing.Size(75, 23);
            this.btnDownload1.TabIndex = 0;
            this.btnDownload1.Text = "Download...";
            this.btnDownload1.UseVisualStyleBackColor = true;
            this.btnDownload1.Click += new System.EventHandler(this.btnDownload1_Click);
            // 
            // labelFltCtr4
            // 
            this.labelFltCtr4.AutoSize = true;
            this.labelFltCtr4.Location = new System.Drawing.Point(228, 112);
            this.labelFltCtr4.Name = "labelFltCtr4";
            this.labelFltCtr4.Size = new System.Drawing.Size(75, 13);
            this.labelFltCtr4.TabIndex = 19;
            this.labelFltCtr4.Text = "Flight Counter:";
            // 
            // labelFltCtr3
            // 
            this.labelFltCtr3.AutoSize = true;
            this.labelFltCtr3.Location = new System.Drawing.Point(228, 83);
            this.labelFltCtr3.Name = "labelFltCtr3";
            this.labelFltCtr3.Size = new System.Drawing.Size(75, 13);
            this.labelFltCtr3.TabIndex = 18;
            this.labelFltCtr3.Text = "Flight Counter:";
            // 
            // labelFltCtr2
            // 
            this.labelFltCtr2.AutoSize = true;
            this.labelFltCtr2.Location = new System.Drawing.Point(228, 54);
            this.labelFltCtr2.Name = "labelFltCtr2";
            this.labelFltCtr2.Size = new System.Drawing.Size(75, 13);
            this.labelFltCtr2.TabIndex = 17;
            this.labelFltCtr2.Text = "Flight Counter:";
            // 
            // labelFltCtr1
            // 
            this.labelFltCtr1.AutoSize = true;
            this.labelFltCtr1.Location = new System.Drawing.Point(228, 25);
            this.labelFltCtr1.Name = "labelFltCtr1";
            this.labelFltCtr1.Size = new System.Drawing.Size(75, 13);
            this.labelFltCtr1.TabIndex = 16;
            this.labelFltCtr1.Text = "Flight Counter:";
            // 
            // lblFlight5
            // 
            this.lblFlight5.AutoSize = true;
            this.lblFlight5.Location = new System.Drawing.Point(8, 141);
            this.lblFlight5.Name = "lblFlight5";
            this.lblFlight5.Size = new System.Drawing.Size(44, 13);
            this.lblFlight5.TabIndex = 15;
            this.lblFlight5.Text = "Bank 5:";
            this.lblFlight5.Click += new System.EventHandler(this.lblFlight5_Click);
            // 
            // btnErase5
            // 
            this.btnErase5.Location = new System.Drawing.Point(147, 136);
            this.btnErase5.Name = "btnErase5";
            this.btnErase5.Size = new System.Drawing.Size(75, 23);
            this.btnErase5.TabIndex = 14;
            this.btnErase5.Text = "Erase...";
            this.btnErase5.UseVisualStyleBackColor = true;
            this.btnErase5.Click += new System.EventHandler(this.btnErase5_Click_1);
            // 
            // btnDownload5
            // 
            this.btnDownload5.Location = new System.Drawing.Point(57, 136);
            this.btnDownload5.Name = "btnDownload5";
            this.btnDownload5.Size = new System.Drawing.Size(75, 23);
            this.btnDownload5.TabIndex = 13;
            this.btnDownload5.Text = "Download...";
            this.btnDownload5.UseVisualStyleBackColor = true;
            this.btnDownload5.Click += new System.EventHandler(this.btnDownload5_Click);
            // 
            // lblFlight4
            // 
            this.lblFlight4.AutoSize = true;
            this.lblFlight4.Location = new System.Drawing.Point(8, 112);
            this.lblFlight4.Name = "lblFlight4";
            this.lblFlight4.Size = new System.Drawing.Size(44, 13);
            this.lblFlight4.TabIndex = 12;
            this.lblFlight4.Text = "Bank 4:";
            this.lblFlight4.Click += new System.EventHandler(this.lblFlight4_Click);
            // 
            // btnErase4
            // 
            this.btnErase4.Location = new System.Drawing.Point(147, 107);
            this.btnErase4.Name = "btnErase4";
            this.btnErase4.Size = new System.Drawing.Size(75, 23);
            this.btnErase4.TabIndex = 11;
            this.btnErase4.Text = "Erase...";
            this.btnErase4.UseVisualStyleBackColor = true;
            this.btnErase4.Click += new System.EventHandler(this.btnErase4_Click_1);
            // 
            // btnDownload4
            // 
            this.btnDownload4.Location = new System.Drawing.Point(57, 107);
            this.btnDownload4.Name = "btnDownload4";
            this.btnDownload4.Size = new System.Drawing.Size(75, 23);
            this.btnDownload4.TabIndex = 10;
            this.btnDownload4.Text = "Download...";
            this.btnDownload4.UseVisualStyleBackColor = true;
            this.btnDownload4.Click += new System.EventHandler(this.btnDownload4_Click);
            // 
            // lblFlight3
            // 
            this.lblFlight3.AutoSize = true;
            this.lblFlight3.Location = new System.Drawing.Point(8, 83);
            this.lblFlight3.Name = "lblFlight3";
            this.lblFlight3.Size = new System.Drawing.Size(44, 13);
            this.lblFlight3.TabIndex = 9;
            this.lblFlight3.Text = "Bank 3:";
            this.lblFlight3.Click += new System.EventHandler(this.lblFlight3_Click);
            // 
            // btnErase3
            // 
            this.btnErase3.Location = new System.Drawing.Point(147, 78);
            this.btnErase3.Name = "btnErase3";
            this.btnErase3.Size = new System.Drawing.Size(75, 23);
            this.btnErase3.TabIndex = 8;
            this.btnErase3.Text = "Erase...";
            this.btnErase3.UseVisualStyleBackColor = true;
            this.btnErase3.Click += new System.EventHandler(this.btnErase3_Click_1);
            // 
            // btnDownload3
            // 
            this.btnDownload3.Location = new System.Drawing.Point(57, 78);
            this.btnDownload3.Name = "btnDownload3";
            this.btnDownload3.Size = new System.Drawing.Size(75, 23);
            this.btnDownload3.TabIndex = 7;
            this.btnDownload3.Text = "Download...";
            this.btnDownload3.UseVisualStyleBackColor = true;
            this.btnDownload3.Click += new System.EventHandler(this.btnDownload3_Click);
            // 
            // lblFlight2
            // 
            this.lblFlight2.AutoSize = true;
            this.lblFlight2.Location = new System.Drawing.Point(8, 54);
            this.lblFlight2.Name = "lblFlight2";
            this.lblFlight2.Size = new System.Drawing.Size(44, 13);
            this.lblFlight2.TabIndex = 6;
            this.lblFlight2.Text = "Bank 2:";
            this.lblFlight2.Click += new System.EventHandler(this.lblFlight2_Click);
            // 
            // btnErase2
            // 
            this.btnErase2.Location = new System.Drawing.Point(147, 49);
            this.btnErase2.Name = "btnErase2";
            this.btnErase2.Size = new System.Drawing.Size(75, 23);
            this.btnErase2.TabIndex = 5;
            this.btnErase2.Text = "Erase...";
            this.btnErase2.UseVisualStyleBackColor = true;
            this.btnErase2.Click += new System.EventHandler(this.btnErase2_Click_1);
            // 
            // btnDownload2
            // 
            this.btnDownload2.Location = new System.Drawing.Point(57, 49);
            this.btnDownload2.Name = "btnDownload2";
            this.btnDownload2.Size = new System.Drawing.Size(75, 23);
            this.btnDownload2.TabIndex = 4;
            this.btnDownload2.Text = "Download...";
            this.btnDownload2.UseVisualStyleBackColor = true;
            this.btnDownload2.Click += new System.EventHandler(this.btnDownload2_Click);
            // 
            // lblFlight1
            // 
            this.lblFlight1.AutoSize = true;
            this.lblFlight1.Location = new System.Drawing.Point(8, 25);
            this.lblFlight1.Name = "lblFlight1";
            this.lblFlight1.Size = new System.Drawing.Size(44, 13);
            this.lblFlight1.TabIndex = 3;
            this.lblFlight1.Text = "Bank 1:";
            this.lblFlight1.Click += new System.EventHandler(this.lblFlight1_Click);
            // 
            // btnErase1
            // 
            this.btnErase1.Location = new System.Drawing.Point(147, 20);
            this.btnErase1.Name = "btnErase1";
            this.btnErase1.Size = new System.Drawing.Size(75, 23);
            this.btnErase1.TabIndex = 1;
            this.btnErase1.Text = "Erase...";
            this.btnErase1.UseVisualStyleBackColor = true;
            this.btnErase1.Click += new System.EventHandler(this.btnErase1_Click_1);
            // 
            // textBoxWait
            // 
            this.textBoxWait.AcceptsReturn = true;
            this.textBoxWait.AcceptsTab = true;
            this.textBoxWait.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxWait.Location = new System.Drawing.Point(19, 247);
            this.textBoxWait.Multiline = true;
            this.textBoxWait.Name = "textBoxWait";
            this.textBoxWait.ReadOnly = true;
            this.textBoxWait.Size = new System.Drawing.Size(500, 20);
            this.textBoxWait.TabIndex = 6;
            // 
            // textBoxLive
            // 
            this.textBoxLive.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxLive.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLive.Location = new System.Drawing.Point(0, 0);
            this.textBoxLive.Multiline = true;
            this.textBoxLive.Name = "textBoxLive";
            this.textBoxLive.ReadOnly = true;
            this.textBoxLive.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLive.Size = new System.Drawing.Size(909, 217);
            this.textBoxLive.TabIndex = 5;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.textBoxCaptureFile);
            this.groupBox12.Controls.Add(this.button12);
            this.groupBox12.Location = new System.Drawing.Point(8, 223);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(532, 86);
            this.groupBox12.TabIndex = 12;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Live Data";
            // 
            // textBoxCaptureFile
            // 
            this.textBoxCaptureFile.Location = new System.Drawing.Point(116, 52);
            this.textBoxCaptureFile.Name = "textBoxCaptureFile";
            this.textBoxCaptureFile.ReadOnly = true;
            this.textBoxCaptureFile.Size = new System.Drawing.Size(395, 20);
            this.textBoxCaptureFile.TabIndex = 11;
            // 
            // button12
            // 
            this.button12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.button12.Location = new System.Drawing.Point(35, 50);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(75, 23);
            this.button12.TabIndex = 10;
            this.button12.Text = "Capture...";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // tabCfg
            // 
            this.tabCfg.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabCfg.Controls.Add(this.tabPageStatus);
            this.tabCfg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCfg.Location = new System.Drawing.Point(0, 0);
            this.tabCfg.Name = "tabCfg";
            this.tabCfg.SelectedIndex = 0;
            this.tabCfg.Size = new System.Drawing.Size(917, 809);
            this.tabCfg.TabIndex = 0;
            this.tabCfg.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCfg_Selecting);
            // 
            // sparrowDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(917, 809);
            this.Controls.Add(this.tabCfg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "sparrowDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Sparrow Configuration";
            this.Load += new System.EventHandler(this.cfgDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.cfgDialog_FormClosing);
            this.tabPageStatus.ResumeLayout(false);
            this.tabPageStatus.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.tabCfg.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Downloads one bank, and during a bulk download moves on to later banks. Each pass blocks
		/// in the progress dialog while WndProc handles the readings.
		/// </summary>
		private void DownloadFlight( int flightNumber, string dlgFilename )
		{
			string serialNumber = Form1.manufacturingSerialNumber.ToString();
			saveFileName = dlgFilename;
			do
			{
				flightNum = flightNumber;
				downloadComplete = true;

				textBoxLive.AppendText("Downloading flight #" + flightNum.ToString() + "... to ..." + saveFileName + "\r\n");
				// Selects the bank; for example, bank 3 sends "w3".
				string	command = "w" + flightNumber.ToString();
				WriteCommand(altimeter, command);
				// Counters and flags are reset before rMode changes, so WndProc's flightRead case
				// starts from a clean state.
				erasedReads = 0;
				numReads = 0;
				readModeActive = false;
				confirmWaitMode = true;
				lastReadTime = -100.0;
				// From here WndProc treats readings as download data. Its first reading sends "d".
				rMode = readMode.flightRead;
				dlgP = new dlgProgress();
				dlgP.textBoxProgress.Text = "";
				dlgP.textBoxProgress.Text = "Downloading flight# " + flightNumber.ToString() + "\r\n";
				dlgP.textBoxProgress.AppendText("File: " + saveFileName + "\r\n");
				// The native call writes the flight to saveFileName, while readings keep arriving
				// in WndProc.
				DownloadFlight(altimeter, flightNumber, saveFileName, 0, "d");
				// ShowDialog returns when the operation is finished
				dlgP.ShowDialog(this);
				// The search starts at index flightNumber, which holds the next bank. For example,
				// after bank 2 it checks index 2 (bank 3) first. If no later name is set, ii
				// reaches 5 and the loop stops.
				if (bulkDownload)
				{
					int	ii;
					for (ii = flightNumber; ii < 5; ii++)
					{
						if (downloadFileNames[ii].Length > 0)
						{
							flightNumber = ii + 1;
							saveFileName = downloadFileNames[ii];
							break;
						}
					}
					if (ii == 5)
						bulkDownload = false;
				}
			} while (bulkDownload);
		}

		/// <summary>
		/// Sends the bank number before asking for a file. If the user cancels, only that command
		/// has been sent.
		/// </summary>
		private void btnDownload_Click(int flightNumber)
		{
			string	FullPath;
			DialogResult res;

			string flightCommand = flightNumber.ToString();
			WriteCommand(altimeter, flightCommand);
			SaveFileDialog saveFileDlg = new SaveFileDialog();
			saveFileDlg.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
            saveFileDlg.DefaultExt = "FIPa";
            res = saveFileDlg.ShowDialog();
			FullPath = saveFileDlg.FileName;
			saveFileDlg.Dispose();
			if (res != DialogResult.OK)
            {
                return;
            }
			saveFileName = FullPath;
			flightNum = flightNumber;
			DownloadFlight( flightNum, FullPath );
		}

		/// <summary>
		/// Each download button passes its fixed bank number, 1 to 5.
		/// </summary>
		private void btnDownload1_Click(object sender, EventArgs e)
		{
			btnDownload_Click(1);
		}

		private void btnDownload2_Click(object sender, EventArgs e)
		{
			btnDownload_Click(2);
		}

		private void btnDownload3_Click(object sender, EventArgs e)
		{
			btnDownload_Click(3);
		}

		private void btnDownload4_Click(object sender, EventArgs e)
		{
			btnDownload_Click(4);
		}

		private void btnDownload5_Click(object sender, EventArgs e)
		{
			btnDownload_Click(5);
		}

		/// <summary>
		/// After confirmation, selects the bank with "w" plus its number and switches rMode to
		/// flightErase.
		/// </summary>
		private void btnErase_Click(int flightNumber)
		{
			string	message = "Are you sure you want to erase flight bank #" + flightNumber.ToString() + "?";
			DialogResult RTvalue = System.Windows.Forms.MessageBox.Show(message, "Please Confirm", MessageBoxButtons.YesNo);
			if (RTvalue == DialogResult.Yes)
			{
				flightNum = flightNumber;
				textBoxLive.AppendText("Erasing flight #" + flightNum.ToString() + "...");
				string	strCommand = "w" + flightNumber.ToString();
				WriteCommand(altimeter, strCommand);
				confirmWaitMode = true;
				rMode = readMode.flightErase;
			}
		}

		private void btnErase1_Click(object sender, EventArgs e)
                {
			btnErase_Click(1);
		}

		private void btnErase2_Click(object sender, EventArgs e)
                {
			btnErase_Click(2);
		}

		private void btnErase3_Click(object sender, EventArgs e)
                {
			btnErase_Click(3);
		}

		private void btnErase4_Click(object sender, EventArgs e)
                {
			btnErase_Click(4);
		}

		private void btnErase5_Click(object sender, EventArgs e)
                {
			btnErase_Click(5);
		}

		/// <summary>
		/// Non-empty text in textBoxCaptureFile means a capture is running. A click either stops it
		/// after confirmation or starts a new one.
		/// </summary>
		private void button12_Click(object sender, EventArgs e)
		{
			string	FullPath;
			if (textBoxCaptureFile.Text != "")
			{
				if (System.Windows.Forms.MessageBox.Show("Do you want to stop capturing to disk?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					textBoxCaptureFile.Text = "";
					// Clearing captureStream stops WndProc from writing further lines.
					captureStream.Close();
					captureStream.Dispose();
					captureStream = null;
				}
			}
			else
			{
				SaveFileDialog saveFileDlg = new SaveFileDialog();
				saveFileDlg.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
                saveFileDlg.DefaultExt = "FIPa";
                DialogResult res = saveFileDlg.ShowDialog();
				if (res != DialogResult.OK)
					return;
				FullPath = saveFileDlg.FileName;

				lastCaptureTime = 0.0f;

				textBoxCaptureFile.Text = FullPath;
				// The file is overwritten, not appended to, and WndProc writes each later line to
				// it.
				captureStream = new System.IO.StreamWriter(FullPath, false);
			}
		}

		/// <summary>
		/// Sets stopDownload only after the user confirms.
		/// </summary>
		private void button1_Click_1(object sender, EventArgs e)
		{
			string	warnMsg1 = "Are you sure you want to stop the download at this point?";
			DialogResult dr = MessageBox.Show(this, warnMsg1, "Please Confirm!", MessageBoxButtons.YesNo);
			if (dr == DialogResult.Yes)
			{
				stopDownload = true;
	                }
		}

		private void cfgDialog_Load(object sender, EventArgs e)
		{
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			string	command = "?";
			WriteCommand(altimeter, command);
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			string	command = "t";
			WriteCommand(altimeter, command);
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			string	command = "w";
			WriteCommand(altimeter, command);
		}

		/// <summary>
		/// The bank labels send only the bank number, the same first command that btnDownload_Click
		/// sends.
		/// </summary>
		private void lblFlight1_Click(object sender, System.EventArgs e)
		{
			string	command = "1";
			WriteCommand(altimeter, command);
		}

		private void lblFlight2_Click(object sender, System.EventArgs e)
		{
			string	command = "2";
			WriteCommand(altimeter, command);
		}

		private void lblFlight3_Click(object sender, System.EventArgs e)
		{
			string	command = "3";
			WriteCommand(altimeter, command);
		}

		private void lblFlight4_Click(object sender, System.EventArgs e)
		{
			string	command = "4";
			WriteCommand(altimeter, command);
		}

		private void lblFlight5_Click(object sender, System.EventArgs e)
		{
			string	command = "5";
			WriteCommand(altimeter, command);
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			string	command = "q";
			WriteCommand(altimeter, command);
		}

		/// <summary>
		/// Only an explicit No cancels. Confirming sends the bank number followed by "E"; for
		/// example, bank 1 sends "1E".
		/// </summary>
		private void btnErase1_Click_1(object sender, System.EventArgs e)
		{
			int flight = 1;
			if (MessageBox.Show("Are you sure you want to erase memory for flight bank " + flight.ToString(), "Confirm!", MessageBoxButtons.YesNo) == DialogResult.No)
				return;
			string	command = "1E";
			WriteCommand(altimeter, command);
		}

		private void btnErase2_Click_1(object sender, System.EventArgs e)
		{
			int flight = 2;
			if (MessageBox.Show("Are you sure you want to erase memory for flight bank " + flight.ToString(), "Confirm!", MessageBoxButtons.YesNo) == DialogResult.No)
				return;
			string	command = "2E";
			WriteCommand(altimeter, command);
		}

		private void btnErase3_Click_1(object sender, System.EventArgs e)
		{
			int flight = 3;
			if (MessageBox.Show("Are you sure you want to erase memory for flight bank " + flight.ToString(), "Confirm!", MessageBoxButtons.YesNo) == DialogResult.No)
				return;
			string	command = "3E";
			WriteCommand(altimeter, command);
		}

		private void btnErase4_Click_1(object sender, System.EventArgs e)
		{
			int flight = 4;
			if (MessageBox.Show("Are you sure you want to erase memory for flight bank " + flight.ToString(), "Confirm!", MessageBoxButtons.YesNo) == DialogResult.No)
				return;
			string	command = "4E";
			WriteCommand(altimeter, command);
		}

		private void btnErase5_Click_1(object sender, System.EventArgs e)
		{
			int flight = 5;
			if (MessageBox.Show("Are you sure you want to erase memory for flight bank " + flight.ToString(), "Confirm!", MessageBoxButtons.YesNo) == DialogResult.No)
				return;
			string	command = "5E";
			WriteCommand(altimeter, command);
		}

		private void firmwareUpdate_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "Altimeter Firmware Files|*.FIPh;*.hex;";
			ofd.Multiselect = false;
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				// The full path of the chosen file follows "U" in a single command string.
				string command = "U" + ofd.FileName;
				WriteCommand(altimeter, command);
			}
		}

		/// <summary>
		/// Sends the clicked button's caption, "0" to "5" for the bank buttons. Prefixing with an
		/// empty string turns a null caption into an empty command.
		/// </summary>
		private void bank_Click(object sender, EventArgs e)
		{
			Button bt = sender as Button;
			if (bt != null)
			{
				string txt = "" + bt.Text;
				WriteCommand(altimeter, txt);
			}
		}
	}
}

/*
 * Builds and prepares the altimeter configuration window. Both constructors lay out the controls
 * and then call InitializeThis. That method registers the window, labels the calibration grid,
 * allocates buffers, saves the chosen port and type to the INI file, and opens the altimeter
 * through the native library. Helper methods turn the words read from the altimeter into the
 * output check boxes, the mode names, the timer value and the heights. The default-bit fields they
 * fill keep the bits that the check boxes do not show.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Parrot1
{
	public partial class parrotDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// These are the states of the exchange with the altimeter, held in rMode. InitializeThis
		/// starts at initMode when a port is given.
		/// </summary>
		private enum readMode
		{
			initMode,
			waitMode,
			cfgRead,
			cfgWrite,
			flightCheck,
			flightRead,
			flightErase,
			isErasing,
		}

		/// <summary>
		/// Each import binds by its exact EntryPoint export name, so the strings must match the
		/// library's exports. The two BaroFt overloads below resolve to two distinct exports by
		/// argument count.
		/// </summary>
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?OpenAltimeter@@YGPAHPAD0PAUHWND__@@11@Z")]
		static extern IntPtr OpenAltimeter(string altType, string comPort, IntPtr hWndLive, IntPtr hWndStatus, IntPtr hWndParent);
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?WriteCommand@@YG_NPAHPAD@Z")]
		static extern bool WriteCommand(IntPtr altimeter, string command);
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?CloseAltimeter@@YGXPAH@Z")]
		static extern void CloseAltimeter(IntPtr altimeter);
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?IsConsoleAllocated@@YG_NXZ")]
		static extern bool IsConsoleAllocated();
		[DllImport("RocketFlight.dll", SetLastError = false, EntryPoint = "?BaroFt@@YGMM@Z")]
		static extern float BaroFt(float atm);
		[DllImport("RocketFlight.dll", SetLastError = false, EntryPoint = "?BaroFt@@YGMMM@Z")]
		static extern float BaroFt(float atm, float temperature);
		[DllImport("RocketFlight.dll", SetLastError = false, EntryPoint = "?SetINI@@YGXPAD00@Z")]
		static extern void SetINI(string section, string name, string value);

		private IContainer components;
		/// <summary>
		/// This handle comes from OpenAltimeter. When the port name is empty, InitializeThis does
		/// not assign it.
		/// </summary>
		private IntPtr altimeter;
		private readMode rMode;
		private bool comIgnore;
		private bool confirmWaitMode;
		private bool confirmWaitZero;
		private bool readModeActive;
		private bool stopDownload;
		private int flightNum;
		private int flightStarted;
		private int numReads;
		private int totalBytes;
		private int writeCharPosition;
		private int cfgCnt;
		private int numSamples;
		private int apogeeBits;
		private int mainBits;
		private int thirdBits;
		private int timeBits;
		private int pval1Bits;
		private int pval2Bits;
		/// <summary>
		/// These six fields are filled by SetCheckFlags (masked to the fixed bits) and by
		/// SetUserValues (whole words).
		/// </summary>
		private int apogeeDefBits;
		private int mainDefBits;
		private int thirdDefBits;
		private int timeDefBits;
		private int pval1DefBits;
		private int pval2DefBits;
		private int apogeeHigh;
		private int apogeeLow;
		private int mainHigh;
		private int mainLow;
		private int thirdHigh;
		private int thirdLow;
		private float lastCaptureTime;
		private double lastReadTime;
		private string programString;
		private string saveFileName;
		private string[] cfgMem;
		private DateTime downloadStart;
		private StreamWriter sw;
		private StreamWriter captureStream;
		private dlgProgress dlgP;
		/// <summary>
		/// These five ring buffers each hold up to ten samples; numSamples starts at zero.
		/// </summary>
		private float[] sampleTemperature;
		private float[] sampleAxialGs;
		private float[] sampleLateralGs;
		private float[] sampleBarometricAtm;
		private float[] sampleBarometricAlt;

		private ToolTip toolTip1;
		private Button btnReset;
		private Button btnProgram;
		private Button btnConfigLoad;
		private Button btnConfigSave;
		private TabPage tabPageRaw;
		private TextBox textBoxBank0;
		private TabPage tabPageCal;
		private DataGridView dataGridCal;
		private DataGridViewTextBoxColumn rowLabel;
		private DataGridViewTextBoxColumn xAccel;
		private DataGridViewTextBoxColumn yAccel;
		private DataGridViewTextBoxColumn contV;
		private DataGridViewTextBoxColumn sensorRef;
		private DataGridViewTextBoxColumn tempF;
		private DataGridViewTextBoxColumn pressure;
		private GroupBox groupBox15;
		private TextBox textBox2;
		private Label label61;
		private Label label60;
		private Label label59;
		private Label label58;
		private Label label57;
		private Label label56;
		private Label label55;
		private Label label54;
		private Label label53;
		private Label label47;
		private Label label46;
		private Label label43;
		private TextBox altCalMax;
		private TextBox lateralCalMax;
		private TextBox altCalMin;
		private TextBox axialCalMin;
		private TextBox pressureCalMax;
		private TextBox axialCalMax;
		private TextBox pressureCalMin;
		private TextBox lateralCalMin;
		private TabPage tabPageProg;
		private GroupBox groupBox14;
		private TextBox textBox1;
		private TextBox textBoxProgString;
		private Label label32;
		private GroupBox groupBox9;
		private TextBox textBoxP2Cnts;
		private TextBox textBoxP1Cnts;
		private TextBox textBoxLSAtm;
		private TextBox textBoxLSAlt;
		private Label label31;
		private TextBox textBoxLSAAtm2;
		private Label label30;
		private Label label29;
		private Label label28;
		private TextBox textBoxLSAAtm1;
		private TextBox textBoxLSAFt2;
		private TextBox textBoxLSAFt1;
		private TextBox textBoxPval2Char2;
		private TextBox textBoxPval1Char2;
		private TextBox textBoxPval2Char1;
		private Label label36;
		private TextBox textBoxPval2Hex;
		private TextBox textBoxPval1Char1;
		private Label label37;
		private Label label38;
		private Label label39;
		private TextBox textBoxPval1Hex;
		private Label label40;
		private Label label41;
		private GroupBox groupBox8;
		private TextBox textBoxTimeChar2;
		private TextBox textBoxTimeChar1;
		private Label label33;
		private TextBox textBoxTimeHex;
		private Label label34;
		private Label label35;
		private GroupBox groupBox7;
		private TextBox textBoxThirdChar2;
		private TextBox textBoxMainChar2;
		private TextBox textBoxThirdChar1;
		private TextBox textBoxApogeeChar2;
		private Label label25;
		private TextBox textBoxThirdHex;
		private TextBox textBoxMainChar1;
		private Label label26;
		private Label label18;
		private Label label23;
		private TextBox textBoxMainHex;
		private TextBox textBoxApogeeChar1;
		private Label label24;
		private Label label19;
		private Label label22;
		private TextBox textBoxApogeeHex;
		private Label label20;
		private Label label21;
		private TabPage tabPageCfg;
		private GroupBox groupBox1;
		private Label label45;
		private Button btnCurrentAlt;
		private TextBox textBoxLaunchSiteAtm;
		private Label label27;
		private TextBox textBoxLaunchSiteAltitude;
		private Label label42;
		private TextBox textBoxHgt2;
		private TextBox textBoxHgt1;
		private TextBox textBoxUserTime;
		private Label label14;
		private Label label13;
		private Label label12;
		private ComboBox cb3rdMode;
		private ComboBox cbMainMode;
		private ComboBox cbApogeeMode;
		private Label label11;
		private Label label10;
		private Label label9;
		private Label label8;
		private Label label7;
		private Label label4;
		private Label label3;
		private Label label2;
		private GroupBox groupBox4;
		private CheckBox ck3rd11;
		private CheckBox ck3rd10;
		private CheckBox ck3rd9;
		private CheckBox ck3rd8;
		private CheckBox ck3rd7;
		private CheckBox ck3rd6;
		private CheckBox ck3rd5;
		private CheckBox ck3rd4;
		private CheckBox ck3rd3;
		private CheckBox ck3rd2;
		private CheckBox ck3rd1;
		private GroupBox groupBox3;
		private CheckBox ckMain11;
		private CheckBox ckMain10;
		private CheckBox ckMain9;
		private CheckBox ckMain8;
		private CheckBox ckMain7;
		private CheckBox ckMain6;
		private CheckBox ckMain5;
		private CheckBox ckMain4;
		private CheckBox ckMain3;
		private CheckBox ckMain2;
		private CheckBox ckMain1;
		private Label label1;
		private GroupBox groupBox2;
		private CheckBox ckApogee6;
		private CheckBox ckApogee5;
		private CheckBox ckApogee4;
		private CheckBox ckApogee3;
		private CheckBox ckApogee11;
		private CheckBox ckApogee10;
		private CheckBox ckApogee9;
		private CheckBox ckApogee8;
		private CheckBox ckApogee7;
		private CheckBox ckApogee2;
		private CheckBox ckApogee1;
		private GroupBox groupBox5;
		private Label label17;
		private GroupBox groupBox6;
		private Label label16;
		private Label label15;
		private Label label6;
		private Label label5;
		private TabPage tabPageStatus;
		private TextBox textBoxWait;
		private TextBox textBoxLive;
		private GroupBox groupBox11;
		private TextBox textBoxAvgBarometricAlt;
		private TextBox textBoxAvgBarometricAtm;
		private TextBox textBoxAvgLateralGs;
		private TextBox textBoxAvgAxialGs;
		private TextBox textBoxAvgTemperature;
		private TextBox textBoxLiveBaroAlt;
		private Label label52;
		private TextBox textBoxLiveBaroAtm;
		private Label label51;
		private TextBox textBoxLiveLateralGs;
		private Label label50;
		private TextBox textBoxLiveAxialGs;
		private Label label49;
		private TextBox textBoxLiveTemperature;
		private Label label48;
		private GroupBox groupBox13;
		private GroupBox groupBox10;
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
		private Button btnDownload1;
		private GroupBox groupBox12;
		private TextBox textBoxCaptureFile;
		private Button button12;
		private TabControl tabCfg;

		public parrotDialog(string altimeterType, string comPortName)
		{
			// This must run first, because InitializeThis writes to dataGridCal, the text boxes
			// and tabCfg.
			InitializeComponent();

			InitializeThis(altimeterType, comPortName);
			// InitializeThis replaces the title with the port name when one is given. The type is
			// appended after that, so the title reads, for example, "COM3 [type]".
			if (altimeterType.Length > 0)
				this.Text = this.Text + " [" + altimeterType + "]";
		}

		/// <summary>
		/// The port name comes first here, and the title shows the altimeter type and then the port
		/// description.
		/// </summary>
		public parrotDialog(string comPortName, string comPortDesc, string altimeterType)
		{
			InitializeComponent();

			InitializeThis(altimeterType, comPortName);
			if (altimeterType.Length > 0)
				this.Text = this.Text + " [" + altimeterType + "]";
			// The description is appended after the type, so it ends the title.
			if (comPortDesc.Length > 0)
				this.Text = this.Text + " [" + comPortDesc + "]";
		}

		/// <summary>
		/// Registers this window in the shared list, resets the state machine and opens the
		/// altimeter when a port name is given. The library sends its lines to this form's handle.
		/// </summary>
		private void InitializeThis(string altType, string comPortName)
		{
			// The window is added to the shared list only when that list exists.
			if (Form1.dlgWind != null)
				Form1.dlgWind.AddAltimeter(this, "Altimeter: " + altType + " on " + comPortName);

			// The cfgRead handler fills columns 1-6 of rows 0-13; rows 6 and 10 stay empty.
			string[] rowNames = { "Zero", "Scale", "Value 3", "Value 4", "Value 5", "Value 5 / Scale", "",
				"Block 2 value 1", "Block 2 value 2", "Block 2 value 3", "",
				"Block 3 value 1", "Block 3 value 2", "Block 3 value 3" };
			// This adds one row per entry in rowNames, 14 in all, and then writes each label into
			// column 0.
			dataGridCal.Rows.Add(rowNames.Length);
			for (int i = 0; i < rowNames.Length; i++)
				dataGridCal[0, i].Value = rowNames[i];

			cfgMem = new string[2807];
			sampleTemperature = new float[10];
			sampleAxialGs = new float[10];
			sampleLateralGs = new float[10];
			sampleBarometricAtm = new float[10];
			sampleBarometricAlt = new float[10];
			numSamples = 0;
			lastReadTime = -100.0;
			writeCharPosition = 0;
			readModeActive = false;
			// When the stored value is empty, the box keeps the text it was given at layout.
			string launchSiteAltitude = Form1.GetMyIni("Altimeter", "LaunchSiteAltitude");
			if (launchSiteAltitude.Length > 0)
				textBoxLaunchSiteAltitude.Text = launchSiteAltitude;

			if (comPortName.Length > 0)
			{
				// The third call keys the type by port name, so each port remembers its own
				// altimeter type.
				SetINI("Altimeter", "LastCOMPort", comPortName);
				SetINI("Altimeter", "LastAltimeter", altType);
				SetINI("LastAltimeter", comPortName, altType);
				this.Text = comPortName;

				// The flight check only starts once a line with bank 0 has been confirmed.
				rMode = readMode.initMode;
				// This starts out as -1 and is not yet a flight number.
				flightStarted = -1;
				confirmWaitZero = true;

				textBoxLive.Text = "Checking status of altimeter on Port " + comPortName + "...\r\n";
				// Reading each Handle creates that control's window if it does not exist yet, so
				// the library receives valid handles. The wait and live boxes are passed along
				// with the form.
				altimeter = OpenAltimeter(altType, comPortName, textBoxWait.Handle, textBoxLive.Handle, this.Handle);
				comIgnore = false;
				// The tabs stay disabled until wait mode is entered; see WndProc.
				tabCfg.Enabled = false;
			}
		}

		/// <summary>
		/// Bits 0x4000, 0x0100, 0x0040 and 0x0001 have no check box, so the words read from the
		/// altimeter give each output its default bits.
		/// </summary>
		private void SetCheckFlags(int apogee, int main, int third)
		{
			// Masking with 0x4141 keeps only the bits that have no check box, so that they survive
			// when the boxes are edited.
			apogeeDefBits = apogee & 0x4141;
			mainDefBits = main & 0x4141;
			thirdDefBits = third & 0x4141;
			// The full words, default bits included, go to the boxes and mode names; the mode
			// match then strips the default bits again.
			SetCheckApogeeFlags(apogee);
			SetCheckMainFlags(main);
			SetCheckThirdFlags(third);
		}

		private void SetCheckApogeeFlags(int bits)
		{
			// Exactly eleven boxes are passed, in order 1 to 11. Their positions match the mask
			// order in SetCheckBoxes.
			SetCheckBoxes(bits, ckApogee1, ckApogee2, ckApogee3, ckApogee4, ckApogee5, ckApogee6, ckApogee7, ckApogee8, ckApogee9, ckApogee10, ckApogee11);
			SetModeText(bits, cbApogeeMode);
		}

		private void SetCheckMainFlags(int bits)
		{
			SetCheckBoxes(bits, ckMain1, ckMain2, ckMain3, ckMain4, ckMain5, ckMain6, ckMain7, ckMain8, ckMain9, ckMain10, ckMain11);
			SetModeText(bits, cbMainMode);
		}

		private void SetCheckThirdFlags(int bits)
		{
			SetCheckBoxes(bits, ck3rd1, ck3rd2, ck3rd3, ck3rd4, ck3rd5, ck3rd6, ck3rd7, ck3rd8, ck3rd9, ck3rd10, ck3rd11);
			SetModeText(bits, cb3rdMode);
		}

		/// <summary>
		/// The inverse of calculateProgramString: a set bit clears boxes 1-10, and bit 0x10 checks
		/// box 11.
		/// </summary>
		private static void SetCheckBoxes(int bits, params CheckBox[] boxes)
		{
			// Entry i tests boxes[i]. For example, with bit 0x8000 set, box 1 is cleared.
			int[] mask = { 0x8000, 0x2000, 0x1000, 0x0800, 0x0400, 0x0200, 0x0020, 0x0008, 0x0004, 0x0002 };
			for (int i = 0; i < 10; i++)
				boxes[i].Checked = (bits & mask[i]) == 0;
			// Box 11 works the other way: the box is checked when its bit is set.
			boxes[10].Checked = (bits & 0x10) != 0;
		}

		/// <summary>
		/// Exact bit patterns, without the default bits, map to named output modes; any other value
		/// shows "Custom".
		/// </summary>
		private void SetModeText(int bits, ComboBox cbox)
		{
			// The default bits are stripped so they do not change the match. For example, a word
			// of 13865 loses bit 0x0001 and shows "At Apogee (Accelerometer)".
			bits = bits & ~0x4141;
			if (bits == 13864)
				cbox.Text = "At Apogee (Accelerometer)";
			else if (bits == 12810)
				cbox.Text = "At Low Altitude";
			else if (bits == 13850)
				cbox.Text = "At Apogee (Barometric) [constant on]";
			else if (bits == 5678)
				cbox.Text = "2nd Stage At Burnout";
			else if (bits == 3106)
				cbox.Text = "2nd Stage With Vertical Check";
			else if (bits == 13870)
				cbox.Text = "Pure Timer";
			else if (bits == 9734)
				cbox.Text = "Output Disabled";
			else if (bits == 15918)
				cbox.Text = "At Liftoff";
			else
				cbox.Text = "Custom";
		}

		/// <summary>
		/// Shows the timer and the two pressure words as seconds and feet above the pad. The words
		/// are kept as the default bits, whose fixed bits (0x41C1) every new word keeps.
		/// </summary>
		private void SetUserValues(int time, int pval1, int pval2)
		{
			// Unlike SetCheckFlags, these fields keep the whole words unmasked.
			timeDefBits = time;
			pval1DefBits = pval1;
			pval2DefBits = pval2;

			// The copy must come before the two height lines, because HeightAbovePad parses
			// textBoxLSAlt. Text that is not a number makes double.Parse throw.
			textBoxLSAlt.Text = textBoxLaunchSiteAltitude.Text;
			// One count is 8/50 s. For example, a count of 33 shows 5.28.
			textBoxUserTime.Text = (UnpackCount(time) * 8.0 / 50.0).ToString("F2");
			textBoxHgt1.Text = HeightAbovePad(UnpackCount(pval1)).ToString("F0");
			textBoxHgt2.Text = HeightAbovePad(UnpackCount(pval2)).ToString("F0");
		}

		// Count bits 0-4 sit in word bits 1-5 and count bits 5-9 in word bits 9-13.
		private static int UnpackCount(int word)
		{
			// For example, word 0x0202 has bits 1 and 9 set. Bit 1 gives count bit 0 and bit 9
			// gives count bit 5, so the count is 1 + 32 = 33.
			return ((word >> 4) & 0x3E0) | ((word >> 1) & 0x1F);
		}

		/// <summary>
		/// The inverse of textBoxLSAFt1_TextChanged: a drop of counts*8/10000 atm below the launch
		/// site pressure, as feet above the launch site.
		/// </summary>
		private double HeightAbovePad(int counts)
		{
			// The launch site altitude is in feet.
			double lsAlt = double.Parse(textBoxLSAlt.Text);
			// This is the standard-atmosphere pressure ratio at lsAlt feet, taking sea level as 1
			// atm.
			double lsAtm = Math.Pow(1 - lsAlt * 0.00198122 / 288.15, 5.255882646652266);
			// The formula is inverted at the reduced pressure and the site altitude is subtracted.
			// A count of 0 therefore returns 0, and larger counts return positive heights.
			return (1 - Math.Pow(lsAtm - counts * 8.0 / 10000.0, 1 / 5.255882646652266)) * 288.15 / 0.00198122 - lsAlt;
		}
	}
}

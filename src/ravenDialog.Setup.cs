using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Parrot1
{
    public partial class ravenDialog : System.Windows.Forms.Form
    {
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
            statusRead,
            flightLoad,
        }

        private enum flightMode
        {
            nada,
            safe,
            armed,
            descending,
            landed,
            done,
            recovered,
            aborted,
        }

        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?OpenAltimeter@@YGPAHPAD0PAUHWND__@@11@Z")]
        static extern IntPtr OpenAltimeter(string altType, string comPort, IntPtr hWndLive, IntPtr hWndStatus, IntPtr hWndParent);
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?WriteCommand@@YG_NPAHPAD@Z")]
        static extern bool DllWriteCommand(IntPtr altimeter, string command);
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?CloseAltimeter@@YGXPAH@Z")]
        static extern void CloseAltimeter(IntPtr altimeter);
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?IsConsoleAllocated@@YG_NXZ")]
        static extern bool IsConsoleAllocated();
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?CanDoDirectDownload@@YG_NPAH@Z")]
        static extern bool DllCanDoDirectDownload(IntPtr altimeter);
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?DownloadFlight@@YG_NPAHHPADH1@Z")]
        static extern bool DllDownloadFlight(IntPtr altimeter, int flightNum, string fileName, int maxLines, string command);
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?WriteCommandImmediate@@YG_NPAHPAD@Z")]
        static extern bool WriteCommandImmediate(IntPtr altimeter, string command);
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "WriteCommandOnWait")]
        static extern bool DllWriteCommandOnWait(IntPtr altimeter, string command);
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "InWaitMode")]
        static extern bool DllInWaitMode(IntPtr altimeter);
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "CurrentWaitBank")]
        static extern int DllCurrentWaitBank(IntPtr altimeter);
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "GetFlightParameter")]
        static extern int DllGetFlightParameter(IntPtr altimeter, int bank, int index);
        [DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "AbortDownload")]
        static extern void DllAbortDownload(IntPtr altimeter);
        [DllImport("RocketFlight.dll", SetLastError = false, EntryPoint = "?BaroFt@@YGMM@Z")]
        static extern float BaroFt(float atm);
        [DllImport("RocketFlight.dll", SetLastError = false, EntryPoint = "?SetINI@@YGXPAD00@Z")]
        static extern void SetINI(string section, string name, string value);

        private IntPtr altimeter;
        private readMode rMode;
        private flightMode testFlightMode;
        private int apogeeBits, mainBits, thirdBits, fourthBits, timeBits, hgt1Bits, hgt2Bits, hgt3Bits;
        private int acc1Bits, acc2Bits, vel1Bits, vel2Bits, delBits, burnoutABits, burnoutMBits, burnout3Bits, burnout4Bits;
        private int apogeeDefBits, mainDefBits, thirdDefBits, fourthDefBits;
        private StreamWriter sw, captureStream;
        private bool comIgnore, confirmWaitMode, confirmWaitZero, readModeActive, stopDownload, updatingConfig;
        private bool bulkDownload, downloadComplete, binaryDownload, binaryStatus, calibratingAltimeter, offlineMode;
        private bool firmwareObtained, firmwareDateObtained, gotFirmware, highAltitudeFirmware, firmwareVersionChecked;
        private bool isCoasting, isThrusting, batteryMinus1;
        private dlgProgress dlgP;
        private dlgCalibrate dlgCalibrating;
        private dlgRecovery dlgRCH;
        private dlgFirmwareWarning dfw;
        private int flightNum, numReads, totalBytes, writeCharPosition, cfgCnt, numSamples, erasedReads, ravenStyle, axisCount, bankCol;
        private int flightReadyCount, linesReceived, testFlightAGL, testFlightBank;
        private float firmwareVersion, lastCaptureTime;
        private double lastReadTime;
        private string programString, saveFileName, factoryDefault, cfgBank, componentType, statusFile, comPortActive, downloadCommand, testFlightStart;
        private string strBuildDate = "";
        private string[] cfgMem = new string[21];
        private string[] flightState = { "", "", "", "", "" };
        private string[] downloadFileNames = { "", "", "", "", "" };
        private int[] flightCounter = new int[5];
        private DateTime downloadStart;
        private Color tiBackColor;
        private float[] sampleAxialGs = new float[10], sampleLateralGs = new float[10], sampleCurrent = new float[10];
        private float[] sampleVApogee = new float[10], sampleVMain = new float[10], sampleV3rd = new float[10], sampleV4th = new float[10];
        private float[] sampleAxialFiltered = new float[10], sampleBarometricAlt = new float[10], sampleTemperature = new float[10];
        private float[] sampleBarometricAtm = new float[10], sampleBattery = new float[10];

        // Output presets offered in the mode lists. A set bit turns its condition off, except LATCH (0x10).
        private static readonly string[] modeNames = { "At Apogee (Accelerometer)", "At Low Altitude", "At Apogee (Barometric) [constant on]",
            "2nd Stage At Burnout", "2nd Stage With Vertical Check", "Pure Timer", "Output Disabled", "At Liftoff" };
        private static readonly int[] modeBits = { 0x76ED, 0x72ED, 0x76DF, 0x56EF, 0x56AF, 0x76EF, 0xE6EF, 0x7EEF };
        private static readonly int[] flagMask = { 0x8000, 0x4000, 0x2000, 0x1000, 0x0800, 0x0400, 0x0200, 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
        // The configuration words in listing order: apogee, main, 3rd, 4th, time, hgt1..3, acc1, acc2, vel1, vel2, delay, burnout A/M/3/4.
        private static readonly int[] factoryWords = { 0x76ED, 0x72ED, 0xE6EF, 0xE6EF, 6, 22, 188, 188, 48, 0, 0, 0, 0, 0, 0, 0, 0 };
        private static readonly string[] wordKeys = { "Apogee", "Main", "3rd", "4th", "Tval", "Hgt1", "Hgt2", "Hgt3", "Acc1", "Acc2",
            "Vel1", "Vel2", "Delay", "BurnoutA", "BurnoutM", "Burnout3", "Burnout4" };

        /// <summary>
        /// Opens a saved configuration file with no device; the settings can be changed and saved.
        /// </summary>
        public ravenDialog(string fileName)
        {
            InitializeComponent();
            offlineMode = true;
            InitializeThis("Raven", fileName);
            this.Text = "Raven configuration file " + fileName;
            int[] w = new int[17];
            bool fourth = false;
            foreach (string line in File.ReadAllLines(fileName))
            {
                int k = line.IndexOf('=');
                int i = k > 0 ? Array.IndexOf(wordKeys, line.Substring(0, k)) : -1;
                if (line.StartsWith("#R "))
                    float.TryParse(line.Substring(3), out firmwareVersion);
                else if (line.StartsWith("#D "))
                    strBuildDate = line.Substring(3);
                else if (i >= 0)
                {
                    int.TryParse(line.Substring(k + 1), out w[i]);
                    fourth |= i == 3;
                }
            }
            this.Text += " : Firmware Version " + firmwareVersion.ToString() + " : Build " + strBuildDate;
            SetRavenStyle(fourth ? 4 : 3);
            SetWords(w);
            try
            {
                UpdateConfig();
            }
            catch (System.Exception)
            {
                this.tabCfg.Enabled = false;
                new dlgConfigWarning(this).Show();
            }
        }

        public ravenDialog(string comPortDesc, string comPortName)
        {
            InitializeComponent();
            InitializeThis(comPortDesc, comPortName);
            if (comPortDesc.Length > 0)
                this.Text = this.Text + " [" + comPortDesc + "]";
        }

        public ravenDialog(string comPortName, string comPortDesc, string altimeterType)
        {
            InitializeComponent();
            InitializeThis(altimeterType, comPortName);
            if (altimeterType.Length > 0)
                this.Text = this.Text + " [" + altimeterType + "]";
            if (comPortDesc.Length > 0)
                this.Text = this.Text + " [" + comPortDesc + "]";
        }

        /// <summary>
        /// Registers the window, shows the factory settings until the device's own are read, and
        /// opens the altimeter unless there is no port (or a file is edited offline).
        /// </summary>
        private void InitializeThis(string altType, string comPortName)
        {
            if (Form1.dlgWind != null)
                Form1.dlgWind.AddAltimeter(this, "Altimeter: " + altType + " on " + comPortName);
            componentType = altType;
            // The port's last path part names the bank-0 status file.
            comPortActive = comPortName.Substring(comPortName.LastIndexOf('/') + 1);
            downloadCommand = "D";
            binaryDownload = false;
            binaryStatus = true;
            testFlightStart = textBoxSteps.Text;
            tiBackColor = textBoxLiveBattery.BackColor;
            dfw = new dlgFirmwareWarning();
            offlineMode |= comPortName.Length == 0;
            SetRavenStyle(4);
            FillModeLists();
            SetWords(factoryWords);
            UpdateConfig();
            if (offlineMode)
            {
                tabPageStatus.Enabled = tabPageTest.Enabled = btnReset.Enabled = false;
                tabCfg.SelectedTab = tabPageProg;
                return;
            }
            SetINI("Altimeter", "LastCOMPort", comPortName);
            SetINI("Altimeter", "LastAltimeter", altType);
            SetINI("LastAltimeter", comPortName, altType);
            this.Text = comPortName;
            rMode = readMode.initMode;
            textBoxLive.Text = "Checking status of altimeter on Port " + comPortName + "...\r\n";
            altimeter = OpenAltimeter(altType, comPortName, textBoxWait.Handle, textBoxLive.Handle, this.Handle);
            comIgnore = false;
            // Wait mode enables the tabs again once the status and configuration are read.
            this.Cursor = Cursors.WaitCursor;
            tabCfg.Enabled = false;
        }

        private bool WriteCommand(IntPtr alt, string command) { return DllWriteCommand(alt, command); }
        private bool WriteCommandOnWait(IntPtr alt, string command) { return DllWriteCommandOnWait(alt, command); }
        private bool InWaitMode(IntPtr alt) { return DllInWaitMode(alt); }
        private int CurrentWaitBank(IntPtr alt) { return DllCurrentWaitBank(alt); }
        private bool CanDoDirectDownload(IntPtr alt) { return DllCanDoDirectDownload(alt); }
        private int GetFlightParameter(IntPtr alt, int bank, int index) { return DllGetFlightParameter(alt, bank, index); }
        private void AbortDownload(IntPtr alt) { DllAbortDownload(alt); }
        private bool DownloadFlight(IntPtr alt, int flightNumber, string fileName, int maxLines, string command)
        {
            return DllDownloadFlight(alt, flightNumber, fileName, maxLines, command);
        }

        private void SetWords(int[] w)
        {
            apogeeBits = w[0]; mainBits = w[1]; thirdBits = w[2]; fourthBits = w[3]; timeBits = w[4]; hgt1Bits = w[5]; hgt2Bits = w[6];
            hgt3Bits = w[7]; acc1Bits = w[8]; acc2Bits = w[9]; vel1Bits = w[10]; vel2Bits = w[11]; delBits = w[12];
            burnoutABits = w[13]; burnoutMBits = w[14]; burnout3Bits = w[15]; burnout4Bits = w[16];
        }

        /// <summary>
        /// The program string: every configuration word as four hex digits, in listing order.
        /// </summary>
        private static string ProgramText(int[] words)
        {
            string s = "";
            foreach (int w in words)
                s += (w & 0xFFFF).ToString("X4");
            return s;
        }

        private bool HighAltitude()
        {
            return highAltitudeFirmware || firmwareVersion == 2.5f ||
                Form1.GetMyIni("Altimeter.ini", "Raven-HighAltitudeFirmware", firmwareVersion.ToString()).ToLower() == "true";
        }

        // Time and height values are 10-bit counts of their resolution; -1 marks text out of range.
        private static int Count(string text, double resolution)
        {
            double v;
            if (!double.TryParse(text, out v))
                return -1;
            int n = (int)Math.Round(v / resolution);
            return (n >= 0 && n <= 1023) ? n : -1;
        }

        private static string Value(int count, double resolution)
        {
            return (count * resolution).ToString("0.##");
        }

        /// <summary>
        /// Takes the time and heights from their boxes and builds the program string. A value out
        /// of range keeps its last word and disables the Program button.
        /// </summary>
        private void calculateProgramString()
        {
            bool high = HighAltitude();
            int t = Count(tval.Text, high ? 1.0 : 0.16), d = Count(Delay.Text, 0.05);
            int h1 = Count(Agl1.Text, 32), h2 = Count(Agl2.Text, high ? 128 : 32), h3 = Count(Agl3.Text, high ? 128 : 32);
            if (t >= 0) timeBits = t;
            if (d >= 0) delBits = d;
            if (h1 >= 0) hgt1Bits = h1;
            if (h2 >= 0) hgt2Bits = h2;
            if (h3 >= 0) hgt3Bits = h3;
            btnProgram.Enabled = !offlineMode && t >= 0 && d >= 0 && h1 >= 0 && h2 >= 0 && h3 >= 0;
            textBoxProgString.Text = ProgramText(new int[] { apogeeBits, mainBits, thirdBits, fourthBits, timeBits, hgt1Bits, hgt2Bits, hgt3Bits,
                acc1Bits, acc2Bits, vel1Bits, vel2Bits, delBits, IValToB0((int)udABurnOut.Value), IValToB0((int)udMBurnOut.Value),
                IValToB0((int)ud3BurnOut.Value), IValToB0((int)ud4BurnOut.Value) });
        }

        // The bank-0 burnout words hold the burnout number itself.
        private int IValToB0(int value)
        {
            return value;
        }

        /// <summary>
        /// Shows the configuration words in the controls and takes them as what the Raven holds.
        /// Throws when a word cannot be shown (a burnout beyond the up-down range).
        /// </summary>
        private void UpdateConfig()
        {
            updatingConfig = true;
            SetUserValues(timeBits, hgt1Bits, hgt2Bits);
            SetCheckFlags(apogeeBits, mainBits, thirdBits, fourthBits);
            foreach (CheckBox[] boxes in new CheckBox[][] { boxesA, boxesM, boxes3, boxes4 })
                boxes[7].Enabled = firmwareVersion >= 2.0;
            Agl3.Enabled = firmwareVersion >= 2.0;
            udABurnOut.Enabled = udMBurnOut.Enabled = ud3BurnOut.Enabled = ud4BurnOut.Enabled = firmwareVersion >= 1.5;
            checkBits();
            calculateProgramString();
            textBoxOldProgramString.Text = textBoxProgString.Text;
            // The factory string as this firmware reads it back (before 2.0 without the H>3 bit).
            int[] factory = (int[])factoryWords.Clone();
            for (int i = 0; i < 4; i++)
                factory[i] = Word(factory[i]);
            factoryDefault = ProgramText(factory);
            btnProgram.BackColor = Color.Transparent;
            updatingConfig = false;
        }

        /// <summary>
        /// Shows the time and heights, and Hgt3 and the delay from their words. Each box change
        /// rebuilds the words from all boxes, so the last two are taken before any box changes.
        /// </summary>
        private void SetUserValues(int time, int hgt1, int hgt2)
        {
            bool high = HighAltitude();
            int hgt3 = hgt3Bits, delay = delBits;
            tval.Text = Value(time, high ? 1.0 : 0.16);
            Agl1.Text = Value(hgt1, 32);
            Agl2.Text = Value(hgt2, high ? 128 : 32);
            Agl3.Text = Value(hgt3, high ? 128 : 32);
            Delay.Text = Value(delay, 0.05);
        }

        private void SetCheckFlags(int apogee, int main, int third, int fourth)
        {
            SetCheckApogeeFlags(apogee);
            SetCheckMainFlags(main);
            SetCheckThirdFlags(third);
            SetCheckFourthFlags(fourth);
            if (firmwareVersion >= 1.5)
            {
                udABurnOut.Value = burnoutABits;
                udMBurnOut.Value = burnoutMBits;
                ud3BurnOut.Value = burnout3Bits;
                ud4BurnOut.Value = burnout4Bits;
            }
        }

        // A box is checked when its bit is clear, LATCH when its bit is set.
        private static void SetFlags(CheckBox[] boxes, int bits)
        {
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].Checked = ((bits & flagMask[i]) != 0) == (flagMask[i] == 0x10);
        }

        // The word as checkBits builds it: before 2.0 the H>3 bit is left out.
        private int Word(int bits)
        {
            return firmwareVersion >= 2.0 ? bits : bits & ~0x80;
        }

        // The word is stored first, so the program string the box events build already holds it.
        private void SetCheckApogeeFlags(int bits) { apogeeBits = Word(bits); SetFlags(boxesA, bits); }
        private void SetCheckMainFlags(int bits) { mainBits = Word(bits); SetFlags(boxesM, bits); }
        private void SetCheckThirdFlags(int bits) { thirdBits = Word(bits); SetFlags(boxes3, bits); }
        private void SetCheckFourthFlags(int bits) { fourthBits = Word(bits); SetFlags(boxes4, bits); }

        /// <summary>
        /// Shows the name of the preset or named setting whose word (burnout included) equals bits,
        /// else "Custom". Before 2.0 the H&gt;3 bit is not part of the word.
        /// </summary>
        private void SetModeText(int bits, ComboBox cbox, Label latch)
        {
            int h3 = firmwareVersion >= 2.0 ? 0 : 0x80;
            string name = "Custom";
            foreach (object item in cbox.Items)
            {
                if ((GetConfigBits(altimeter, item.ToString()) | h3) == (bits | h3))
                {
                    name = item.ToString();
                    break;
                }
            }
            cbox.Text = name;
            latch.Text = (bits & 0x10) != 0 ? "Latched" : "";
        }

        /// <summary>
        /// The word of a preset or of a name saved with SetConfigBits (burnout in bits 16 and up);
        /// 0 for "Custom" and unknown names.
        /// </summary>
        private int GetConfigBits(IntPtr alt, string name)
        {
            int i = Array.IndexOf(modeNames, name);
            if (i >= 0)
                return modeBits[i];
            int bits;
            int.TryParse(Form1.GetMyIni("RavenCustomConfig", name), out bits);
            return bits;
        }

        /// <summary>
        /// Saves a named custom setting in Altimeter.ini and offers it in the mode lists. An empty
        /// name is not saved.
        /// </summary>
        private void SetConfigBits(IntPtr alt, string name, int bits, int burnOut)
        {
            if (name.Length == 0)
                return;
            SetINI("RavenCustomConfig", name, ((bits & 0xFFFF) | (burnOut << 16)).ToString());
            string names = Form1.GetMyIni("RavenCustomNames", "List");
            if (Array.IndexOf(names.Split('|'), name) < 0)
                SetINI("RavenCustomNames", "List", names.Length > 0 ? names + "|" + name : name);
            FillModeLists();
            checkBits();
        }

        private void FillModeLists()
        {
            string names = Form1.GetMyIni("RavenCustomNames", "List");
            foreach (ComboBox cb in new ComboBox[] { cbApogeeMode, cbMainMode, cb3rdMode, cb4thMode })
            {
                cb.Items.Clear();
                cb.Items.AddRange(modeNames);
                if (names.Length > 0)
                    cb.Items.AddRange(names.Split('|'));
                cb.Items.Add("Custom");
            }
        }

        private void SetRavenStyle(int style)
        {
            ravenStyle = style;
            groupBox4th.Enabled = style == 4;
        }

        /// <summary>
        /// No data line came within 2 s of the connection: shows the help window, which the next
        /// data line or error closes.
        /// </summary>
        private void timerConnection_Tick(object sender, EventArgs e)
        {
            timerConnection.Stop();
            timerConnection.Enabled = false;
            if (dlgRCH == null || dlgRCH.IsDisposed)
                dlgRCH = new dlgRecovery(this.Text);
            dlgRCH.Show(this);
        }

        private void btnFlightReady_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to put the Raven in flight mode for a test flight?", "Please Confirm!", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            isThrusting = isCoasting = false;
            testFlightAGL = 0;
            testFlightMode = flightMode.armed;
            btnFlightReady.Enabled = false;
            btnMotorControl.Enabled = btnAbort.Enabled = true;
            textBoxSteps.Text = "Flight ready: press 'Motor Ignition' to start the test flight.";
            // The first altitude line from the armed Raven brings the arrow cursor back.
            this.Cursor = Cursors.WaitCursor;
            WriteCommand(altimeter, "F");
        }

        /// <summary>
        /// Switches the test motor on ("I") or off ("O"). Called with nulls for the automatic cut at
        /// the manufacturing burnout height.
        /// </summary>
        private void btnMotorControl_Click(object sender, EventArgs e)
        {
            if (isThrusting)
            {
                WriteCommand(altimeter, "O");
                isThrusting = false;
                isCoasting = true;
                btnMotorControl.Text = "Motor Ignition";
                textBoxSteps.Text = "Motor burnout: the rocket is coasting to apogee.";
            }
            else
            {
                WriteCommand(altimeter, "I");
                isThrusting = true;
                isCoasting = false;
                btnMotorControl.Text = "Motor Burnout";
                textBoxSteps.Text = "The motor is burning.";
            }
        }

        /// <summary>
        /// Takes the Raven out of flight mode. After a motor start the banks are checked again
        /// (aborted), before it nothing was recorded (safe).
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            WriteCommandImmediate(altimeter, "b");
            testFlightMode = (isThrusting || isCoasting) ? flightMode.aborted : flightMode.safe;
            isThrusting = isCoasting = false;
            btnFlightReady.Enabled = true;
            btnMotorControl.Enabled = btnAbort.Enabled = false;
            btnMotorControl.Text = "Motor Ignition";
            textBoxSteps.Text = testFlightStart;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The altitude lines stopped for 500 ms after landing: the test flight is over. With binary
        /// status the banks are read again on the way back to wait mode, and the flight is then
        /// downloaded (timerDownload).
        /// </summary>
        private void timerRecovery_Tick(object sender, EventArgs e)
        {
            timerRecovery.Stop();
            timerRecovery.Enabled = false;
            if (testFlightMode != flightMode.landed)
                return;
            testFlightMode = flightMode.done;
            isThrusting = isCoasting = false;
            Form1.testFlightComplete = firmwareVersion >= 2.2f && binaryStatus;
            textBoxSteps.Text = "The test flight is over; waiting for the Raven to store it...";
        }

        private void timerDownload_Tick(object sender, EventArgs e)
        {
            timerDownload.Stop();
            timerDownload.Enabled = false;
            // In manufacturing mode the download itself clears the flag (and skips the file dialog).
            if (Form1.manufacturingModeUnit == null)
                Form1.testFlightComplete = false;
            btnDownload_Click(Form1.testFlightButton);
        }
    }
}

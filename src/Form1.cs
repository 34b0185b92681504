/*
 * Main MDI window of a desktop program that loads altimeter flight data from files or serial ports
 * and shows it in graph windows. The constructor runs start-up in a fixed order: optional
 * Shift+Ctrl manufacturing setup from an INI file, a debug flag from an environment variable, an
 * online check for a newer release, creation of the shared parameter and window-list dialogs, a
 * run counter in the registry, and opening a flight file named on the command line. A 500 ms timer
 * polls serial port names, opens an altimeter dialog when a new port appears and closes it when
 * the port goes away. Menu handlers open, save and print graph windows, while toolbar and flight
 * handlers send one-character commands over serialPort1. INI access and build information come
 * from a native DLL through P/Invoke.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;

using System.IO.Ports;
using System.IO;

using System.Xml;

using Microsoft.Win32;

namespace Parrot1 {
  /// <summary>
  /// A form for holding altimeter values and graphs
  /// </summary>
  public class Form1 : System.Windows.Forms.Form {
    /// <summary>
    /// Manufacturing settings shared as statics; they keep these defaults unless the manufacturing
    /// INI read in the constructor supplies parseable values, and the serial number is filled by
    /// the serial-number prompt in commCheckTimer_Tick.
    /// </summary>
    public static int manufacturingModeBurnoutAt = 0;
    public static int manufacturingSerialNumber = 0;
    public static float manufacturingPowerSupplyAt = 5.0f;

    public static bool testFlightComplete = false;
    public static int testFlightButton = 0;

    /// <summary>
    /// Set to false in the constructor.
    /// </summary>
    public bool sizeableDialogs;
    private string buildDateTime; //date time string for release
    public static string buildName; // name of the build info file, chosen by whether or not its the devel or released version
    public static string exeDirectory; // executable directory
    public static bool shiftKeyEnabled; // shift key start-up for manufacturing mode
    public static string manufacturingIniFile; // manufacturing info
    public static string manufacturingStartTime;
    public static string manufacturingModeUnit;
    private string targetInstall; // Path for launch of web installed version

    /// <summary>
    /// Set to this form in the constructor so static code and the dialog-placement arithmetic can
    /// reach the main window.
    /// </summary>
    public static Form1 topForm;
    /// <summary>
    /// Parameter dialog and window-list dialog, created once in the constructor, owned by this form
    /// and kept hidden until a graph is opened.
    /// </summary>
    public static dlgParams dlgParm;
    public static dlgWindows dlgWind;
    /// <summary>
    /// True when FIP_RUNTIME_DEBUG has a non-empty value at machine, process or user level.
    /// </summary>
    public static bool envDebug;

    public Form1(string[] args) {
      InitializeComponent();

      // turn off invalid thread crossing exceptions for updating windows in callbacks
      Control.CheckForIllegalCrossThreadCalls = false;

      bool update = false;
      sizeableDialogs = false; // default to sizing dialogs for runtime
      // Manufacturing mode needs both Shift and Ctrl to be held at start-up, as reported by the
      // native DLL.
      shiftKeyEnabled = ShiftKeyStartup();
      // shift and ctrl start-up for manufacturing mode
      if (shiftKeyEnabled && CtrltKeyStartup()) {
        OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
        // CheckFileExists is off so the user can name a new INI file, which is then seeded with
        // default keys before the configuration dialog edits it.
        ofd.CheckFileExists = false;
        ofd.Filter = "FIP Manu|*.ini;*.txt|All Files|*.*";
        ofd.Multiselect = false;
        if (ofd.ShowDialog() == DialogResult.OK) {
          manufacturingIniFile = ofd.FileName;
          if (!new System.IO.FileInfo(manufacturingIniFile).Exists) {
            SetINI(manufacturingIniFile, "manufacturingmode", "Unit", "Raven");
            SetINI(manufacturingIniFile, "manufacturingmode", "BurnoutAt", "250");
            SetINI(manufacturingIniFile, "manufacturingmode", "PowerSupplyAt", "5");
            SetINI(manufacturingIniFile, "manufacturingmode", "SerialNumberAt", "000");
          }
          dlgManuConfig dmc = new dlgManuConfig(manufacturingIniFile);
          dmc.ShowDialog();
          dmc.Dispose();
          try {
            // The "u" format begins with yyyy-MM-dd, so the first 10 characters keep only the date
            // part.
            manufacturingStartTime = DateTime.Now.ToString("u").Substring(0, 10);

            manufacturingModeUnit = GetMyIni(manufacturingIniFile, "ManufacturingMode", "Unit");
            String burnstr = GetMyIni(manufacturingIniFile, "ManufacturingMode", "BurnoutAt");
            // A missing or empty key leaves the default; a null return or a non-numeric value
            // throws and lands in the catch below. Values are assigned one at a time, so if
            // BurnoutAt parses and PowerSupplyAt does not, BurnoutAt keeps its new value and
            // PowerSupplyAt stays 5.0.
            if (burnstr.Length > 0) {
              manufacturingModeBurnoutAt = Int32.Parse(burnstr);
            }
            burnstr = GetMyIni(manufacturingIniFile, "ManufacturingMode", "PowerSupplyAt");
            if (burnstr.Length > 0) {
              manufacturingPowerSupplyAt = Single.Parse(burnstr);
            }
          } catch (Exception) {
            MessageBox.Show("BurnoutAt and PowerSupplyAt in " + manufacturingIniFile + " must be numbers; what could not be read keeps its default.");
          }
        }
      }

      // Any argument containing "/update" forces the update dialog later, even if the published
      // build is not newer.
      for (int i = 0; i < args.Length; i++) {
        if (args[i].Contains("/update")) {
          update = true;
        }
      }
      envDebug = false;
      String env = "";
      // this provides an easy way to do debugging of development releases
      // turn this on to turn the debug menu items on for alpha testing
      try {
        // The machine, process and user environments are tried in that order, and the first
        // non-empty value wins; exceptions from any lookup are swallowed, leaving debug off.
        if (env == null || env.Length == 0) {
          env = Environment.GetEnvironmentVariable("FIP_RUNTIME_DEBUG", EnvironmentVariableTarget.Machine);
        }
        if (env == null || env.Length == 0) {
          env = Environment.GetEnvironmentVariable("FIP_RUNTIME_DEBUG", EnvironmentVariableTarget.Process);
        }
        if (env == null || env.Length == 0) {
          env = Environment.GetEnvironmentVariable("FIP_RUNTIME_DEBUG", EnvironmentVariableTarget.User);
        }
      } catch (Exception) { }
      if (env != null && env.Length > 0) {
        envDebug = true;
      }
      // The firmware update menu item is hidden and disabled at every start.
      updateFirmwareToolStripMenuItem.Enabled = false;
      updateFirmwareToolStripMenuItem.Visible = false;
      // The build date and time come from the native DLL as ANSI strings, joined by a space and
      // parsed; an unparseable result throws out of the constructor.
      buildDateTime = Marshal.PtrToStringAnsi(BuildDatePtr()) + " " + Marshal.PtrToStringAnsi(BuildTimePtr());
      DateTime thisBuild = DateTime.Parse(buildDateTime);
      // Keeps the trailing backslash, so the executable directory can be joined directly to a file
      // name.
      exeDirectory = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf('\\') + 1);

      // check for file updates
      networkAvailable = false;
      string flightToOpen = "";
      // Exactly one argument that does not start with '/' (or that names an existing file) is a
      // flight to open and skips the update check; "/update" alone therefore goes through the
      // check.
      if (args.Length == 1 && (args[0][0] != '/' || File.Exists(args[0]))) {
        flightToOpen = args[0];
      } else {
        try {
          // try for a network query for a new release
          buildName = "wFIP2-ProductionBuild.txt";
          // Executables whose path contains "DEVEL" compare against the development build file
          // instead of the production one.
          if (Application.ExecutablePath.Contains("DEVEL")) {
            buildName = "wFIP2-DevelBuild.txt";
          }
          String revFile = "http://www.updates.example/RenriTra/" + buildName;
          garrobexWeb web = new garrobexWeb();
          bool runPerhapsOlderVersion = false;
          DateTime publishDate = DateTime.Now;
          targetInstall = ""; // URI for download/update/install if available
          // CheckForUpdates fills targetInstall and publishDate by reference; its result is OR-ed
          // into update, so a forced update stays forced.
          update |= web.CheckForUpdates(revFile, ref targetInstall, ref publishDate);
          if (garrobexWeb.NetworkAvailable) {
            // runPerhapsOlderVersion is fixed at false here, so the dialog opens only when an
            // update is forced or the published date is later than this build's date.
            if (update || publishDate > thisBuild || (runPerhapsOlderVersion && publishDate != thisBuild)) {
              dlgTransfer transfer = new dlgTransfer();
              transfer.textBoxSource.Text = targetInstall;

              // add a unique hint to get setup file out of internet cache and be able to launch (IE7 curse to users)

              // 1) get a name without *.cache*.exe ending from previous install
              string newFile = targetInstall.Substring(targetInstall.LastIndexOf('/') + 1);
              // Cuts the name at the last ".exe", e.g. "setup.exe" becomes "setup"; a name without
              // ".exe" makes Substring throw, which the catch turns into networkAvailable = false.
              newFile = newFile.Substring(0, newFile.LastIndexOf(".exe"));

              // 2) get a unique associated internet cache name
              string cacheDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
              string fName = System.IO.Path.Combine(cacheDirectory, newFile + ".exe");
              int id = 1;
              // Probes "setup.exe", then "setup[1].exe", "setup[2].exe" and so on in the cache
              // folder until a name is free, so an earlier download is never reused.
              while (System.IO.File.Exists(fName)) {
                fName = System.IO.Path.Combine(cacheDirectory, newFile + "[" + id.ToString() + "].exe");
                id++;
              }
              transfer.textBoxDestination.Text = fName;
              transfer.textBoxDescription.Text = "There is a more recent version of this software." +
                "\r\nWould you like FIP to download and launch the updated setup file?";
              transfer.textBoxRevFile.Text = revFile;
              // Accepting the download exits the application and returns at once, so nothing after
              // this point runs and networkAvailable stays false.
              if (transfer.ShowDialog() == DialogResult.Yes) {
                // close down this instance of FIP
                Application.Exit();
                return;
              }
            }
          }
          networkAvailable = garrobexWeb.NetworkAvailable;
        } catch (Exception) {
          // do nothing, just continue on with execution
          networkAvailable = false;
        }
      }

      // Try and spot new serial ports for auto connections
      commPorts = new Dictionary<string, string>(); // associate com ports with an altimeter
      // The first timer tick records every existing port silently; only ports that appear later
      // prompt for an altimeter type.
      commInitialCheck = true;
      commAltimeters = new Dictionary<string, System.Windows.Forms.Form>(); // associate com ports with an altimeter dialog
      mapWindows = new Dictionary<string, System.Windows.Forms.Form>(); //associate map windows for altimeters

      sw = null;
      topForm = this;

      // Fixed 100-entry arrays for byte counts and their times.
      numBytes = new int[100];
      timeAt = new DateTime[100];

      failedInitialization = false;
      // A zero return from the native initialisation sets failedInitialization, but start-up
      // continues.
      if (InitializeRocketFlightDLL(this.Handle) == 0) {
        failedInitialization = true;
      }

      dlgParm = new dlgParams();
      dlgParm.Owner = this;
      // Show followed by hiding creates each dialog's window while keeping it out of view until a
      // graph needs it.
      dlgParm.Show();
      dlgParm.Visible = false;

      dlgWind = new dlgWindows();
      dlgWind.Owner = this;
      dlgWind.Show(this);
      dlgWind.Visible = false;

      // The port polling timer starts only after the dictionaries it uses have been created above.
      commCheckTimer.Enabled = true;
      RegistryKey rKey;
      int executionCount = 1;
      string sub = "";
      // sub is always empty at this point, so the DEVEL key path under the current user is always
      // used.
      if (sub.Length == 0) {
        sub = "Software\\Featherweight Altimeters\\Featherweight Interface Program\\DEVEL";
      }
      // Opened writable so the counter can be stored; if the key does not exist nothing is read or
      // written and the revision history is not shown.
      rKey = Registry.CurrentUser.OpenSubKey(sub, true);
      if (rKey != null) {
        // A stored count of 0 shows the revision history; the count is then increased and written
        // back as a DWORD, so the history appears only while the stored value is 0.
        executionCount = (int)rKey.GetValue("NumberOfExecutions");
        if (executionCount == 0) { //show revision history on first execution
          frmHistory f = new frmHistory();
          f.MdiParent = this;
          f.Show();
        }
        executionCount++;
        rKey.SetValue("NumberOfExecutions", executionCount, RegistryValueKind.DWord);
        rKey.Close();
      }

      if (flightToOpen.Length > 0) {
        // The main window is shown and painted before the flight file is loaded into a graph
        // window.
        this.Show();
        this.Update();
        // check to see if the flight really exists
        FileInfo fiFlight = new FileInfo(flightToOpen);
        if (fiFlight.Exists) {
          this.Cursor = Cursors.WaitCursor;
          parrotGraph pg = new parrotGraph(flightToOpen);
          pg.MdiParent = this;
          pg.Show();
          pg.WindowState = FormWindowState.Maximized;
          this.Cursor = Cursors.Arrow;

          if (dlgWind != null) {
            if (!dlgWind.Visible) {
              Point location = new Point();
              // Places the window list near the top-right corner: with the form at (0,0), width
              // 1101 and a 200-wide list, X = 1101 - 200 - 22 = 879 (1101/50 is 22 in integer
              // division) and Y = 806/20 = 40, then converted to screen coordinates through the
              // graph window.
              location.X = topForm.Location.X + topForm.Width - dlgWind.Width - topForm.Width / 50;
              location.Y = topForm.Location.Y + topForm.Height / 20;
              location = pg.PointToScreen(location);
              dlgWind.Location = location;
              dlgWind.Visible = true;


              // The parameter dialog is right-aligned the same way and placed below the window
              // list, its Y being the converted list Y plus the list height plus another 5% of the
              // form height; this X is not converted to screen coordinates.
              location.X = topForm.Location.X + topForm.Width - dlgParm.Width - topForm.Width / 50;
              location.Y += dlgWind.Height + topForm.Height / 20;
              dlgParm.Location = location;
            }
            // Only the file name after the last directory separator is shown in the window list,
            // and the graph is added to formList at the same time so list entries and forms stay
            // paired.
            string wind = "Flight: " + flightToOpen.Substring(flightToOpen.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            dlgWind.listBoxWindows.Items.Add(wind);
            dlgWind.formList.Add(pg);
            dlgWind.SelectLast();
          }
        }
      }
    }

    /// <summary>
    /// P/Invoke entry points into the native DLL; the two GetINI overloads use the Cdecl convention
    /// and the others use the platform default.
    /// </summary>
    [DllImport("RocketFlight.dll", EntryPoint = "?InitializeRocketFlightDLL@@YGHPAUHWND__@@@Z")]
    private extern static int InitializeRocketFlightDLL(IntPtr hWnd);
    [DllImport("RocketFlight.dll", EntryPoint = "?BuildDatePtr@@YGPBDXZ")]
    private extern static IntPtr BuildDatePtr();
    [DllImport("RocketFlight.dll", EntryPoint = "?BuildDate@@YGPA_WXZ")]
    private extern static String BuildDate();
    [DllImport("RocketFlight.dll", EntryPoint = "?BuildTimePtr@@YGPBDXZ")]
    private extern static IntPtr BuildTimePtr();
    [DllImport("RocketFlight.dll", EntryPoint = "?BuildTime@@YGPA_WXZ")]
    private extern static String BuildTime();
    [DllImport("RocketFlight.dll", EntryPoint = "?ConsoleAllocated@@YG_NXZ")]
    private static extern bool ConsoleAllocated();
    [DllImport("RocketFlight.dll", EntryPoint = "?ShiftKeyStartup@@YG_NXZ")]
    private static extern bool ShiftKeyStartup();
    [DllImport("RocketFlight.dll", EntryPoint = "?CtrltKeyStartup@@YG_NXZ")]
    private static extern bool CtrltKeyStartup();
    [DllImport("RocketFlight.dll", EntryPoint = "?GetINI@@YAPADPAD0@Z", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr GetINI(String section, String name);
    [DllImport("RocketFlight.dll", EntryPoint = "?GetINI@@YAPADPAD00@Z", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr GetINI(String file, String section, String name);
    [DllImport("RocketFlight.dll", EntryPoint = "FreeMessage", CallingConvention = CallingConvention.Cdecl)]
    private extern static void FreeMessage(IntPtr ptr);
    [DllImport("RocketFlight.dll", EntryPoint = "?SetINI@@YGXPAD00@Z")]
    private extern static void SetINI(String section, String name, String value);
    [DllImport("RocketFlight.dll", EntryPoint = "?SetINI@@YGXPAD000@Z")]
    private extern static void SetINI(String file, String section, String name, String value);
    /// <summary>
    /// Reads an INI value from the given file by copying the native ANSI string into a managed
    /// string before handing the pointer back to FreeMessage; the copy must happen before the free.
    /// </summary>
    public static String GetMyIni(String file, String section, String name) {
      IntPtr ptr = GetINI(file, section, name);
      String ret = Marshal.PtrToStringAnsi(ptr);
      FreeMessage(ptr);
      return ret;
    }

    /// <summary>
    /// Same as the file overload but uses the INI file the native DLL chooses when no file is
    /// named.
    /// </summary>
    public static String GetMyIni(String section, String name) {
      IntPtr ptr = GetINI(section, name);
      String ret = Marshal.PtrToStringAnsi(ptr);
      FreeMessage(ptr);
      return ret;
    }

    /// <summary>
    /// Opens configuration files in an altimeter dialog, or one or more data files in a single
    /// graph window.
    /// </summary>
    private void openToolStripMenuItem_Click(object sender, EventArgs e) {
      OpenFileDialog ofd = new OpenFileDialog();
      ofd.Filter = "FIP Files|*.FIPa;*.RavenCfg;*.txt;*.csv;*.tsv;*.dat;*.par|FIP Config Files|*.RavenCfg;*.FIPcfg|All Files|*.*";
      ofd.Multiselect = true;
      if (ofd.ShowDialog() == DialogResult.OK) {
        // Only the first selected file is tested; a .RavenCfg or .FIPcfg file is handled alone and
        // the other selections are ignored.
        if (ofd.FileName.ToLower().Contains(".ravencfg") || ofd.FileName.ToLower().Contains(".fipcfg")) {
          StreamReader sr = new StreamReader(ofd.FileName);
          string unit = "Raven"; // default to a Raven Lift configuration dialog
          int lines = 0;
          while (!sr.EndOfStream) {
            lines++;
            string line = sr.ReadLine();
            // Takes everything after the sixth character, which is the type when the line begins
            // with "#Type=", e.g. "#Type=Raven" gives "Raven"; without such a line the unit stays
            // "Raven".
            if (line.Contains("#Type=")) {
              unit = line.Substring(6);
              break;
            }
          }
          sr.Close();
          sr.Dispose();
          // Types other than "Raven" open nothing.
          if (unit == "Raven") {
            ravenDialog raven = new ravenDialog(ofd.FileName);
            raven.Show(this);
          }
          return;
        }
        string s = "";
        // Selected files are joined with '|', e.g. "a.FIPa|b.csv", and passed to one parrotGraph
        // as a single string.
        foreach (string x in ofd.FileNames) {
          if (s.Length > 0) {
            s += "|";
          }
          s += x;
        }
        this.Cursor = Cursors.WaitCursor;
        parrotGraph pg = new parrotGraph(s);
        pg.MdiParent = this;
        pg.Show();
        pg.WindowState = FormWindowState.Maximized;
        this.Cursor = Cursors.Arrow;

        if (dlgWind != null) {
          if (!dlgWind.Visible) {
            Point location = new Point();
            location.X = topForm.Location.X + topForm.Width - dlgWind.Width - topForm.Width / 50;
            location.Y = topForm.Location.Y + topForm.Height / 20;
            location = pg.PointToScreen(location);
            dlgWind.Location = location;
            dlgWind.Visible = true;



            location.X = topForm.Location.X + topForm.Width - dlgParm.Width - topForm.Width / 50;
            location.Y += dlgWind.Height + topForm.Height / 20;
            dlgParm.Location = location;
          }
          // The window-list label uses the first selected file's name even when several files were
          // joined.
          string wind = "Flight: " + ofd.FileName.Substring(ofd.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
          dlgWind.listBoxWindows.Items.Add(wind);
          dlgWind.formList.Add(pg);
          dlgWind.SelectLast();
        }

      }
    }

    /// <summary>
    /// Opens one data file in a maximised graph window and registers it in the window list, using
    /// the same placement as the command-line path in the constructor.
    /// </summary>
    private void OpenDataFile(string saveFileName) {
      this.Cursor = Cursors.WaitCursor;
      parrotGraph pg = new parrotGraph(saveFileName);
      pg.MdiParent = this;
      pg.Show();
      pg.WindowState = FormWindowState.Maximized;
      this.Cursor = Cursors.Arrow;

      if (dlgWind != null) {
        if (!dlgWind.Visible) {
          Point location = new Point();
          location.X = topForm.Location.X + topForm.Width - dlgWind.Width - topForm.Width / 50;
          location.Y = topForm.Location.Y + topForm.Height / 20;
          location = pg.PointToScreen(location);
          dlgWind.Location = location;
          dlgWind.Visible = true;



          location.X = topForm.Location.X + topForm.Width - dlgParm.Width - topForm.Width / 50;
          location.Y += dlgWind.Height + topForm.Height / 20;
          dlgParm.Location = location;
        }
        string wind = "Flight: " + saveFileName.Substring(saveFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
        dlgWind.listBoxWindows.Items.Add(wind);
        dlgWind.formList.Add(pg);
        dlgWind.SelectLast();
      }
    }

    /// <summary>
    /// Opens an empty graph window with no data file.
    /// </summary>
    private void downloadToolStripMenuItem_Click(object sender, EventArgs e) {
      this.Cursor = Cursors.WaitCursor;
      parrotGraph pg = new parrotGraph();
      pg.MdiParent = this;
      pg.Show();
      pg.WindowState = FormWindowState.Maximized;
      this.Cursor = Cursors.Arrow;
    }

    /// <summary>
    /// Maps a spreadsheet-style cell to a linear index with 7 columns per row, column C and row 10
    /// giving 0: "C10" gives 0, "D11" gives (11-10)*7 + 1 = 8.
    /// </summary>
    private int GetCalExcelEquivalent(string excelCell) {
      return ((Int32.Parse(excelCell.Substring(1)) - 10) * 7 + (excelCell[0] - 'C'));
    }

    /// <summary>
    /// States for reading flight and configuration data from the serial port.
    /// </summary>
    private enum readMode : int { waitMode, cfgRead, flt1Read, flt2Read, flt3Read, flt4Read, flt5Read };

    private DateTime downloadStart;

    // Dictionary to hold com port names and connected state
    private Dictionary<string, string> commPorts;

    // Dictionary for comm port altimeter dialogs
    private Dictionary<string, System.Windows.Forms.Form> commAltimeters;

    // Dictionary to hold map windows for port connected altimeters
    private Dictionary<string, System.Windows.Forms.Form> mapWindows;

    // boolean to determine when to initialize comm port dictionary
    private bool commInitialCheck;

    private serialForm sf;

    private parrotGraph flt1;
    private parrotGraph flt2;
    private parrotGraph flt3;
    private parrotGraph flt4;
    private parrotGraph flt5;

    private cfgForm cfg;
    private parrotDialog cfgDlg;

    private dlgProgress dlgP;
    private StreamWriter sw;
    private string saveFileName;

    /// <summary>
    /// Bit counts reset to zero by VerifySerialOpen and connectToolStripMenuItem_Click when a new
    /// connection is made.
    /// </summary>
    private int apogeeBits;
    private int mainBits;
    private int thirdBits;
    private int timeBits;
    private int pval1Bits;
    private int pval2Bits;

    private int apogeeHigh;
    private int apogeeLow;
    private int mainHigh;
    private int mainLow;
    private int thirdHigh;
    private int thirdLow;

    /// <summary>
    /// Configuration lines and their count.
    /// </summary>
    private string[] cfgMem;
    private int cfgCnt;

    private int totalBytes;
    private int[] numBytes;
    private DateTime[] timeAt;
    private readMode rMode;
    private bool readModeActive;
    private int numReads;
    private bool failedInitialization;
    public bool networkAvailable;

    /// <summary>
    /// Each toolbar handler writes one command character to serialPort1 and then discards any input
    /// already buffered; the "w" and "E" handlers also return rMode to waitMode.
    /// </summary>
    public void toolStripButtonWait_Click(Object sender, System.EventArgs e) {
      serialPort1.Write("w");
      serialPort1.DiscardInBuffer();
      rMode = readMode.waitMode;
    }

    public void toolStripButton0_Click(Object sender, System.EventArgs e) {
      serialPort1.Write("0");
      serialPort1.DiscardInBuffer();
    }

    public void toolStripButton1_Click(Object sender, System.EventArgs e) {
      serialPort1.Write("1");
      serialPort1.DiscardInBuffer();
    }

    public void toolStripButton2_Click(Object sender, System.EventArgs e) {
      serialPort1.Write("2");
      serialPort1.DiscardInBuffer();
    }

    public void toolStripButton3_Click(Object sender, System.EventArgs e) {
      serialPort1.Write("3");
      serialPort1.DiscardInBuffer();
    }

    public void toolStripButton4_Click(Object sender, System.EventArgs e) {
      serialPort1.Write("4");
      serialPort1.DiscardInBuffer();
    }

    public void toolStripButton5_Click(Object sender, System.EventArgs e) {
      serialPort1.Write("5");
      serialPort1.DiscardInBuffer();
    }

    public void toolStripButtonDownload_Click(Object sender, System.EventArgs e) {
      serialPort1.Write("d");
      serialPort1.DiscardInBuffer();
    }

    public void toolStripButtonErase_Click(Object sender, System.EventArgs e) {
      serialPort1.Write("E");
      serialPort1.DiscardInBuffer();
      rMode = readMode.waitMode;
    }

    /// <summary>
    /// When serialPort1 is closed, asks the user for a port and opens a serialForm on it; an empty
    /// choice returns false. It returns true once a serialForm exists for the chosen port, without
    /// opening serialPort1 itself.
    /// </summary>
    bool VerifySerialOpen() {
      if (!serialPort1.IsOpen) {
        apogeeBits = mainBits = thirdBits = 0;

        dlgConnect dlg = new dlgConnect();
        dlg.ShowDialog();
        string serial = dlg.comboBoxPort.Text;
        if (serial.Length == 0) {
          dlg.Dispose();
          return false;
        }
        dlg.Dispose();
        sf = new serialForm(serial);
        sf.Show();
      }
      return true;
    }

    /// <summary>
    /// Starts reading flight 1: only when no flight-1 graph exists, a port is chosen and a save
    /// file is picked. The file is overwritten, the graph window is shown, "1" is sent, the read
    /// counters are reset and rMode is set to flt1Read, then a progress dialog opens.
    /// </summary>
    public void flight1ToolStripMenuItem_Click(Object sender, System.EventArgs e) {
      if (flt1 == null) {
        if (!VerifySerialOpen()) {
          return;
        }
        SaveFileDialog sfd = new SaveFileDialog();
        sfd.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
        sfd.DefaultExt = "FIPa";
        if (sfd.ShowDialog() != DialogResult.OK) {
          return;
        }
        saveFileName = sfd.FileName;
        sw = new StreamWriter(sfd.FileName, false);
        flt1 = new parrotGraph();
        flt1.MdiParent = this;
        flt1.Text = "Parrot Flight 1";
        flt1.Show();

        serialPort1.Write("1"); // start flight 1 read back
        serialPort1.DiscardInBuffer();
        numReads = 0;
        readModeActive = false;
        rMode = readMode.flt1Read;
        dlgP = new dlgProgress();
        dlgP.progressBar1.Value = 0;
        dlgP.Text = "Flight #1 to: " + saveFileName;
        dlgP.labelCnt.Text = "Flight Time";
        dlgP.Show();

      }
    }

    /// <summary>
    /// Same sequence as flight 1, sending "2", setting rMode to flt2Read and tracking the window in
    /// flt2.
    /// </summary>
    public void flight2ToolStripMenuItem_Click(Object sender, System.EventArgs e) {
      if (flt2 == null) {
        if (!VerifySerialOpen()) {
          return;
        }
        SaveFileDialog sfd = new SaveFileDialog();
        sfd.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
        sfd.DefaultExt = "FIPa";
        if (sfd.ShowDialog() != DialogResult.OK) {
          return;
        }
        saveFileName = sfd.FileName;
        sw = new StreamWriter(sfd.FileName, false);
        flt2 = new parrotGraph();
        flt2.MdiParent = this;
        flt2.Text = "Parrot Flight 2";
        flt2.Show();

        serialPort1.Write("2"); // start flight 2 read back
        serialPort1.DiscardInBuffer();
        numReads = 0;
        readModeActive = false;
        rMode = readMode.flt2Read;
        dlgP = new dlgProgress();
        dlgP.progressBar1.Value = 0;
        dlgP.Text = "Flight #1 to: " + saveFileName;
        dlgP.labelCnt.Text = "Flight Time";
        dlgP.Show();

      }
    }

    /// <summary>
    /// Same sequence as flight 1, sending "3", setting rMode to flt3Read and tracking the window in
    /// flt3.
    /// </summary>
    public void flight3ToolStripMenuItem_Click(Object sender, System.EventArgs e) {
      if (flt3 == null) {
        if (!VerifySerialOpen()) {
          return;
        }
        SaveFileDialog sfd = new SaveFileDialog();
        sfd.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
        sfd.DefaultExt = "FIPa";
        if (sfd.ShowDialog() != DialogResult.OK) {
          return;
        }
        saveFileName = sfd.FileName;
        sw = new StreamWriter(sfd.FileName, false);
        flt3 = new parrotGraph();
        flt3.MdiParent = this;
        flt3.Text = "Parrot Flight 3";
        flt3.Show();

        serialPort1.Write("3"); // start flight 3 read back
        serialPort1.DiscardInBuffer();
        numReads = 0;
        readModeActive = false;
        rMode = readMode.flt3Read;
        dlgP = new dlgProgress();
        dlgP.progressBar1.Value = 0;
        dlgP.Text = "Flight #1 to: " + saveFileName;
        dlgP.labelCnt.Text = "Flight Time";
        dlgP.Show();

      }
    }

    /// <summary>
    /// Same sequence as flight 1, sending "4", setting rMode to flt4Read and tracking the window in
    /// flt4.
    /// </summary>
    public void flight4ToolStripMenuItem_Click(Object sender, System.EventArgs e) {
      if (flt4 == null) {
        if (!VerifySerialOpen()) {
          return;
        }
        SaveFileDialog sfd = new SaveFileDialog();
        sfd.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
        sfd.DefaultExt = "FIPa";
        if (sfd.ShowDialog() != DialogResult.OK) {
          return;
        }
        saveFileName = sfd.FileName;
        sw = new StreamWriter(sfd.FileName, false);
        flt4 = new parrotGraph();
        flt4.MdiParent = this;
        flt4.Text = "Parrot Flight 4";
        flt4.Show();

        serialPort1.Write("4"); // start flight 4 read back
        serialPort1.DiscardInBuffer();
        numReads = 0;
        readModeActive = false;
        rMode = readMode.flt4Read;
        dlgP = new dlgProgress();
        dlgP.progressBar1.Value = 0;
        dlgP.Text = "Flight #1 to: " + saveFileName;
        dlgP.labelCnt.Text = "Flight Time";
        dlgP.Show();

      }
    }

    /// <summary>
    /// Same sequence as flight 1, sending "5", setting rMode to flt5Read and tracking the window in
    /// flt5.
    /// </summary>
    public void flight5ToolStripMenuItem_Click(Object sender, System.EventArgs e) {
      if (flt5 == null) {
        if (!VerifySerialOpen()) {
          return;
        }
        SaveFileDialog sfd = new SaveFileDialog();
        sfd.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
        sfd.DefaultExt = "FIPa";
        if (sfd.ShowDialog() != DialogResult.OK) {
          return;
        }
        saveFileName = sfd.FileName;
        sw = new StreamWriter(sfd.FileName, false);
        flt5 = new parrotGraph();
        flt5.MdiParent = this;
        flt5.Text = "Parrot Flight 5";
        flt5.Show();

        serialPort1.Write("5"); // start flight 5 read back
        serialPort1.DiscardInBuffer();
        numReads = 0;
        readModeActive = false;
        rMode = readMode.flt5Read;
        dlgP = new dlgProgress();
        dlgP.progressBar1.Value = 0;
        dlgP.Text = "Flight #1 to: " + saveFileName;
        dlgP.labelCnt.Text = "Flight Time";
        dlgP.Show();

      }
    }

    /// <summary>
    /// Brings the serial form created by VerifySerialOpen to the front.
    /// </summary>
    private void MenuSelectAltimeter(Object obj, System.EventArgs ea) {
      sf.Focus();
    }

    private void connectToolStripMenuItem_Click(object sender, EventArgs e) {
      apogeeBits = mainBits = thirdBits = 0;


      dlgConnect dlg = new dlgConnect();
      dlg.ShowDialog();
      string serial = dlg.comboBoxPort.Text;
      string type = dlg.listBoxType.Text;
      // An empty port is accepted only for Raven types; any other type with no port does nothing.
      if (serial.Length == 0 && type.Contains("Raven") == false) {
        dlg.Dispose();
        return;
      }
      // A dialog for the same "type on port" label already in the window list is not opened twice.
      if (dlgWind.IsAltimeterConnected(type + " on " + serial)) {
        dlg.Dispose();
        return;
      }
      if (serialPort1.IsOpen) {
        serialPort1.Close();
      }
      dlg.Dispose();

      // The first matching substring decides the dialog, checked in order Parrot, Raven, Sparrow,
      // Telemetrum, UBlox5; a type matching none of them opens nothing.
      if (type.Contains("Parrot")) {
        parrotDialog p = new parrotDialog(type, serial);
        p.Show(this);
      } else if (type.Contains("Raven")) {
        ravenDialog rd = new ravenDialog(type, serial);
        rd.Show(this);
      } else if (type.Contains("Sparrow")) {
        sparrowDialog sd = new sparrowDialog(type, serial);
        sd.Show(this);
      } else if (type.Contains("Telemetrum")) {
        telemetrumDialog td = new telemetrumDialog(type, serial);
        td.Show(this);
      } else if (type.Contains("UBlox5")) {
        ublox5Dialog ud5 = new ublox5Dialog(type, serial);
        ud5.Show(this);
      }
    }

    private void aboutPIPToolStripMenuItem_Click(object sender, EventArgs e) {
      dlgAbout dlgB = new dlgAbout();
      dlgB.ShowDialog();
      dlgB.Dispose();

    }

    /// <summary>
    /// Closes the form's serial port on exit, discarding unread input first.
    /// </summary>
    private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
      if (serialPort1.IsOpen) {
        serialPort1.DiscardInBuffer();
        serialPort1.Close();
      }
    }

    private void Form1_MdiChildActivate(object sender, EventArgs e) {
      // A graph becoming active refills the parameter lists from that graph and hides the
      // altimeter entries in the window list; when no child is active the parameter lists are
      // cleared.
      if (this.ActiveMdiChild is parrotGraph) {
        parrotGraph pg = (parrotGraph)this.ActiveMdiChild;
        pg.PopulateParams();
        // hide the altimeter dlgWind
        dlgWind.HideAltimeters();
      }

      if (ActiveMdiChild == null) {
        dlgParm.listBoxData.Items.Clear();
        dlgParm.listBoxEvents.Items.Clear();
      }
    }

    private void commCheckTimer_Tick(object sender, EventArgs e) {
      // Sorting is required because the disconnect check below finds names with
      // Array.BinarySearch.
      string[] ports = SerialPort.GetPortNames();
      Array.Sort(ports);
      int countPorts = 0;
      for (int i = 0; i < ports.Length; i++) {
        try {
          string name = ports[i]; // e.g. "COM5"
          // Only names of the form "COM" followed by one or more digits are counted, e.g. "COM5"
          // passes while "COM" or "COMx1" is skipped; the catch skips any name that throws.
          if (name.IndexOf("COM") != 0) {
            continue;
          }
          string num = name.Substring(3);
          if (num.Length == 0) {
            continue;
          }
          int numAt = 0;
          for (numAt = 0; numAt < num.Length; numAt++) {
            if (!Char.IsDigit(num, numAt)) {
              break;
            }
          }
          if (numAt != num.Length) {
            continue;
          }
        } catch (Exception) {
          continue;
        }
        countPorts++;
        // The first tick only records ports; later ticks treat any unrecorded port as newly
        // plugged in.
        if (commInitialCheck) {
          commPorts[ports[i]] = "";
        } else if (!commPorts.ContainsKey(ports[i])) {
          // The timer is stopped while dialogs are shown, so no further tick runs until the end of
          // this handler turns it back on.
          commCheckTimer.Enabled = false;
          commPorts[ports[i]] = "";
          // In Raven manufacturing mode the type prompt is skipped: the serial number is asked for
          // until it parses as an integer, the handler then waits 6 seconds with a wait cursor,
          // and a Raven dialog opens on the port.
          if (Form1.manufacturingModeUnit != null && Form1.manufacturingModeUnit.Contains("Raven")) {
            // prompt for serial number
            dlgSerialNumber dialog = new dlgSerialNumber();
            // asked again until the box holds a number
            do {
              dialog.ShowDialog(this);
            } while (!Int32.TryParse(dialog.textBoxSerialNumber.Text, out manufacturingSerialNumber));
            this.Cursor = Cursors.WaitCursor;
            Thread.Sleep(6000);
            this.Cursor = Cursors.Default;
            commAltimeters[ports[i]] = new ravenDialog(ports[i], manufacturingModeUnit, manufacturingModeUnit);
            commAltimeters[ports[i]].Show(this);
            // The break leaves the remaining ports for the next tick, where any not yet recorded
            // are treated as new.
            break;
          }
          // Outside manufacturing mode the user picks the altimeter type; Cancel leaves the port
          // recorded with an empty value and no dialog.
          dlgCommFound dlg = new dlgCommFound(ports[i], "");
          if (dlg.ShowDialog(this) == DialogResult.OK) {
            string type = dlg.listBoxType.Text;
            // The dictionary value is the second combo-box text; the type picks the dialog class
            // using the same substring order as the Connect menu.
            commPorts[ports[i]] = dlg.comboBox1.Text;
            // instantiate the altimeter dialog
            if (type.Contains("Parrot")) {
              commAltimeters[ports[i]] = new parrotDialog(ports[i], type, type);
              commAltimeters[ports[i]].Show(this);
            } else if (type.Contains("Raven")) {
              commAltimeters[ports[i]] = new ravenDialog(ports[i], type, type);
              commAltimeters[ports[i]].Show(this);
            } else if (type.Contains("Sparrow")) {
              commAltimeters[ports[i]] = new sparrowDialog(ports[i], type, type);
              commAltimeters[ports[i]].Show(this);
            } else if (type.Contains("Telemetrum")) {
              commAltimeters[ports[i]] = new telemetrumDialog(ports[i], type, type);
              commAltimeters[ports[i]].Show(this);
            } else if (type.Contains("UBlox5")) {
              commAltimeters[ports[i]] = new ublox5Dialog(ports[i], type, type);
              commAltimeters[ports[i]].Show(this);
            }
          }
          dlg.Dispose();
        }
      }

      string disconnected = "";
      // Runs only when fewer valid ports are present than are recorded; each recorded name missing
      // from the sorted list is handled as a disconnect.
      if (!commInitialCheck && countPorts < commPorts.Count) {
        foreach (string name in commPorts.Keys) {
          if (Array.BinarySearch(ports, name) < 0) {
            commCheckTimer.Enabled = false;
            // The disconnect message is shown only outside manufacturing mode.
            if (Form1.manufacturingModeUnit == null || manufacturingModeUnit.Length == 0) {
              MessageBox.Show(name + " disconnected");
            }
            disconnected = name;
            // terminate associated altimeter dialog
            if (commAltimeters.ContainsKey(name)) {
              commAltimeters[name].Close();
              commAltimeters[name].Dispose();
              // In manufacturing mode every MDI child window is closed as well, one active child
              // at a time until none remain.
              if (manufacturingModeUnit != null) {
                // removed any automated Maps for production units
                while (topForm.ActiveMdiChild != null) {
                  topForm.ActiveMdiChild.Close();
                }
              }
            }
          }
        }
      }
      // Only the last missing name is removed per tick; any others stay recorded and are met again
      // on following ticks.
      if (disconnected.Length > 0) {
        commPorts.Remove(disconnected);
      }
      commInitialCheck = false;
      commCheckTimer.Enabled = true;
    }

    /// <summary>
    /// Writes the selected events and parameters of the active graph to an XML file named after its
    /// data file with ".xml" added, e.g. "flight.FIPa" becomes "flight.FIPa.xml"; a null encoding
    /// makes the writer use UTF-8.
    /// </summary>
    private void saveToolStripMenuItem_Click(object sender, EventArgs e) {
      if (this.ActiveMdiChild is parrotGraph) {
        parrotGraph pg = (parrotGraph)this.ActiveMdiChild;

        XmlTextWriter writer = new XmlTextWriter(pg.dataFileName + ".xml", null);
        writer.WriteStartDocument();
        writer.WriteComment("Generated by Featherweight Interface Program");
        writer.WriteComment("Copyright 2008-2009 Sample Works Co.");
        writer.WriteComment("All Rights Reserved");
        writer.WriteStartElement("Flight");
        writer.WriteStartElement("DataFileName");
        writer.WriteString(pg.dataFileName);
        writer.WriteEndElement();
        writer.WriteStartElement("Events");
        // Only items selected in the parameter dialog's lists are written, in selection-index
        // order.
        for (int i = 0; i < dlgParm.listBoxEvents.SelectedIndices.Count; i++) {
          int index = dlgParm.listBoxEvents.SelectedIndices[i];
          string show = dlgParm.listBoxEvents.Items[index].ToString();
          writer.WriteStartElement("Event");
          writer.WriteString(show);
          writer.WriteEndElement();
        }
        writer.WriteEndElement();
        writer.WriteStartElement("Parameters");
        for (int i = 0; i < dlgParm.listBoxData.SelectedIndices.Count; i++) {
          int index = dlgParm.listBoxData.SelectedIndices[i];
          string show = dlgParm.listBoxData.Items[index].ToString();
          writer.WriteStartElement("Parameter");
          writer.WriteString(show);
          writer.WriteEndElement();
        }
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndDocument();
        writer.Close();
      }
    }

    /// <summary>
    /// Prints only when the active child is a graph window.
    /// </summary>
    private void printToolStripMenuItem_Click(object sender, EventArgs e) {
      if (this.ActiveMdiChild is parrotGraph) {
        parrotGraph pg = (parrotGraph)this.ActiveMdiChild;
        pg.PrintReport();
      }
    }

    /// <summary>
    /// Opens the revision history as a new MDI child each time it is chosen.
    /// </summary>
    private void revisionNotesToolStripMenuItem_Click(object sender, EventArgs e) {
      frmHistory f = new frmHistory();
      f.MdiParent = this;
      f.Show();
    }

    private void Form1_Enter(object sender, EventArgs e) {
      dlgWind.HideAltimeters();
    }

    private void adjustmentsToolStripMenuItem_Click(object sender, EventArgs e) {
      dlgOptions dlg = new dlgOptions();
      dlg.ShowDialog();
    }

    /// <summary>
    /// Re-enables and shows its own menu item, which the constructor disabled and hid.
    /// </summary>
    private void updateFirmwareToolStripMenuItem_Click(object sender, EventArgs e) {
      updateFirmwareToolStripMenuItem.Enabled = true;
      updateFirmwareToolStripMenuItem.Visible = true;
      return;
    }

    /// <summary>
    /// Sets the plot minimum of the time and altitude axes to 0, marks the graph for redraw, then
    /// invalidates and updates the panel so it repaints at once.
    /// </summary>
    private void sanitizeScalesToolStripMenuItem_Click(object sender, EventArgs e) {
      if (this.ActiveMdiChild != null) {
        parrotGraph parrotg = (parrotGraph)this.ActiveMdiChild;
        parrotg.limits["Time (sec)"].MinPlot = 0;
        parrotg.limits["Baro_Altitude_AGL_(feet)"].MinPlot = 0;
        parrotg.doRedraw = true;
        parrotg.panel1.Invalidate();
        parrotg.panel1.Update();
      }
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem parrotToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem aboutPIPToolStripMenuItem;
    public System.IO.Ports.SerialPort serialPort1;
    private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
    private System.Windows.Forms.Timer commCheckTimer;
    private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem revisionNotesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem updateFirmwareToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem sanitizeScalesToolStripMenuItem;

    /// <summary>
    /// Releases the designer components container, which holds serialPort1 and commCheckTimer,
    /// before the base form's disposal.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the File, Altimeter and Help menus, with Save disabled and hidden and Sanitize Scales
    /// hidden; sets serialPort1 to 115200 baud with a 409600-byte read buffer; sets the
    /// port-polling timer to 500 ms; and makes this form a maximised MDI container.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.parrotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.updateFirmwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.sanitizeScalesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.revisionNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.aboutPIPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
      this.commCheckTimer = new System.Windows.Forms.Timer(this.components);
      this.menuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.parrotToolStripMenuItem,
            this.helpToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(1101, 24);
      this.menuStrip1.TabIndex = 1;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.printToolStripMenuItem});
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
      this.fileToolStripMenuItem.Text = "File";
      // 
      // openToolStripMenuItem
      // 
      this.openToolStripMenuItem.Name = "openToolStripMenuItem";
      this.openToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl-&O";
      this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
      this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.openToolStripMenuItem.Text = "Open...";
      this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
      // 
      // saveToolStripMenuItem
      // 
      this.saveToolStripMenuItem.Enabled = false;
      this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
      this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
      this.saveToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.saveToolStripMenuItem.Text = "Save...";
      this.saveToolStripMenuItem.Visible = false;
      this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
      // 
      // printToolStripMenuItem
      // 
      this.printToolStripMenuItem.Name = "printToolStripMenuItem";
      this.printToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.printToolStripMenuItem.Text = "Print...";
      this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
      // 
      // parrotToolStripMenuItem
      // 
      this.parrotToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.updateFirmwareToolStripMenuItem,
            this.sanitizeScalesToolStripMenuItem});
      this.parrotToolStripMenuItem.Name = "parrotToolStripMenuItem";
      this.parrotToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
      this.parrotToolStripMenuItem.Text = "Altimeter";
      // 
      // connectToolStripMenuItem
      // 
      this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
      this.connectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Alt)));
      this.connectToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.connectToolStripMenuItem.Text = "Connect...";
      this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
      // 
      // updateFirmwareToolStripMenuItem
      // 
      this.updateFirmwareToolStripMenuItem.Name = "updateFirmwareToolStripMenuItem";
      this.updateFirmwareToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.updateFirmwareToolStripMenuItem.Text = "Update Firmware...";
      this.updateFirmwareToolStripMenuItem.Click += new System.EventHandler(this.updateFirmwareToolStripMenuItem_Click);
      // 
      // sanitizeScalesToolStripMenuItem
      // 
      this.sanitizeScalesToolStripMenuItem.Name = "sanitizeScalesToolStripMenuItem";
      this.sanitizeScalesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.sanitizeScalesToolStripMenuItem.Text = "Sanitize Scales";
      this.sanitizeScalesToolStripMenuItem.Visible = false;
      this.sanitizeScalesToolStripMenuItem.Click += new System.EventHandler(this.sanitizeScalesToolStripMenuItem_Click);
      // 
      // helpToolStripMenuItem
      // 
      this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.revisionNotesToolStripMenuItem,
            this.aboutPIPToolStripMenuItem});
      this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
      this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
      this.helpToolStripMenuItem.Text = "Help";
      // 
      // revisionNotesToolStripMenuItem
      // 
      this.revisionNotesToolStripMenuItem.Name = "revisionNotesToolStripMenuItem";
      this.revisionNotesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.revisionNotesToolStripMenuItem.Text = "Revision Notes";
      this.revisionNotesToolStripMenuItem.Click += new System.EventHandler(this.revisionNotesToolStripMenuItem_Click);
      // 
      // aboutPIPToolStripMenuItem
      // 
      this.aboutPIPToolStripMenuItem.Name = "aboutPIPToolStripMenuItem";
      this.aboutPIPToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.aboutPIPToolStripMenuItem.Text = "About FIP...";
      this.aboutPIPToolStripMenuItem.Click += new System.EventHandler(this.aboutPIPToolStripMenuItem_Click);
      // 
      // serialPort1
      // 
      this.serialPort1.BaudRate = 115200;
      this.serialPort1.PortName = "COM5";
      this.serialPort1.ReadBufferSize = 409600;
      // 
      // commCheckTimer
      // 
      this.commCheckTimer.Interval = 500;
      this.commCheckTimer.Tick += new System.EventHandler(this.commCheckTimer_Tick);
      // 
      // Form1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1101, 806);
      this.Controls.Add(this.menuStrip1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.IsMdiContainer = true;
      this.MainMenuStrip = this.menuStrip1;
      this.Name = "Form1";
      this.Text = "Featherweight Interface Program";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
      this.MdiChildActivate += new System.EventHandler(this.Form1_MdiChildActivate);
      this.Enter += new System.EventHandler(this.Form1_Enter);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}

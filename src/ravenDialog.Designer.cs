using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
    public partial class ravenDialog : System.Windows.Forms.Form
    {
        private IContainer components;
        private ToolTip toolTip1;
        private System.Windows.Forms.Timer timerConnection, timerRecovery, timerDownload;
        private TabControl tabCfg;
        private TabPage tabPageStatus, tabPageProg, tabPageCfg, tabPageTest, tabPageBank0;
        private GroupBox groupBoxLive, groupBoxFlights, groupBoxCapture, groupBoxApogee, groupBoxMain, groupBox3rd, groupBox4th, groupBoxUser;
        private TextBox textBoxLive, textBoxBank0, textBoxWait, textBoxWaitMore, textBoxAltitude, textBoxSteps, textBoxHigh;
        private TextBox textBoxCalculatedAlt, textBoxCaptureFile, textBoxProgString, textBoxOldProgramString;
        private TextBox textBoxLiveAxialGs, textBoxLiveLateralGs, textBoxLiveCurrent, textBoxLiveVApogee, textBoxLiveVMain, textBoxLiveV3rd, textBoxLiveV4th;
        private TextBox textBoxLiveBaroAtm, textBoxLiveAxialFiltered, textBoxLiveLateralFiltered, textBoxLiveBaroAlt, textBoxLiveTemperature, textBoxLiveBattery;
        private TextBox textBoxAvgAxialGs, textBoxAvgLateralGs, textBoxAvgCurrent, textBoxAvgVApogee, textBoxAvgVMain, textBoxAvgV3rd, textBoxAvgV4th;
        private TextBox textBoxAvgBarometricAlt, textBoxAvgBaroAtm, textBoxAvgBaroAlt, textBoxAvgTemperature, textBoxAvgBattery;
        private TextBox tval, Delay, Agl1, Agl2, Agl3;
        private Label lblFlight1, lblFlight2, lblFlight3, lblFlight4, lblFlight5;
        private Label labelFltCtr1, labelFltCtr2, labelFltCtr3, labelFltCtr4, labelFltCtr5;
        private Label labALatch, labMLatch, lab3Latch, lab4Latch;
        private CheckBox ckBinaryDownload;
        private Button btnDownload1, btnDownload2, btnDownload3, btnDownload4, btnDownload5, btnDownloadALL;
        private Button btnErase1, btnErase2, btnErase3, btnErase4, btnErase5;
        private Button button12, btnCalibrate, btnFlightReady, btnMotorControl, btnAbort;
        private Button btnProgram, btnReset, btnConfigSave, btnConfigLoad, btnNameBits;
        private ComboBox cbApogeeMode, cbMainMode, cb3rdMode, cb4thMode;
        private NumericUpDown udABurnOut, udMBurnOut, ud3BurnOut, ud4BurnOut;
        // The 15 condition boxes of each output, in the bit order of checkBits (0x8000 down to 0x01).
        private CheckBox[] boxesA, boxesM, boxes3, boxes4;
        private CheckBox ckALOD, ckAAGT1, ckAALT2, ckATLT, ckATGT, ckAHLT1, ckAHGT2, ckAHGT3, ckAVGT2, ckAPUP, ckALATCH, ckAPDN, ckAVLT1, ckAVLT0, ckATD;
        private CheckBox ckMLOD, ckMAGT1, ckMALT2, ckMTLT, ckMTGT, ckMHLT1, ckMGT2, ckMHGT3, ckMVGT2, ckMPUP, ckMLATCH, ckMPDN, ckMVLT1, ckMVLT0, ckMTD;
        private CheckBox ck3LOD, ck3AGT1, ck3ALT2, ck3TLT, ck3TGT, ck3HLT1, ck3HGT2, ck3HGT3, ck3VGT2, ck3PUP, ck3LATCH, ck3PDN, ck3VLT1, ck3VLT0, ck3TD;
        private CheckBox ck4LOD, ck4AGT1, ck4ALT2, ck4TLT, ck4TGT, ck4HLT1, ck4HGT2, ck4HGT3, ck4VGT2, ck4PUP, ck4LATCH, ck4PDN, ck4VLT1, ck4VLT0, ck4TD;

        private static readonly string[] flagText = { "Liftoff detected", "Accel > Acc1", "Accel < Acc2", "Time < Tval", "Time > Tval",
            "Height < Hgt1", "Height > Hgt2", "Height > Hgt3", "Velocity > Vel2", "Pressure rising", "Latch output on",
            "Pressure falling", "Velocity < Vel1", "Velocity < 0", "Add Delay" };

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private static T Put<T>(Control parent, T c, int x, int y, int w, int h, string text) where T : Control
        {
            c.Location = new Point(x, y);
            c.Size = new Size(w, h);
            if (text != null)
                c.Text = text;
            parent.Controls.Add(c);
            return c;
        }

        private static Label Lab(Control parent, int x, int y, int w, string text)
        {
            return Put(parent, new Label(), x, y + 3, w, 16, text);
        }

        private static TextBox Box(Control parent, int x, int y, int w)
        {
            TextBox t = Put(parent, new TextBox(), x, y, w, 20, "");
            t.ReadOnly = true;
            return t;
        }

        private static TextBox Log(Control parent, int x, int y, int w, int h)
        {
            TextBox t = Box(parent, x, y, w);
            t.Multiline = true;
            t.ScrollBars = ScrollBars.Vertical;
            t.Size = new Size(w, h);
            return t;
        }

        private static CheckBox[] Channel(GroupBox g, out ComboBox mode, out Label latch, out NumericUpDown burnOut)
        {
            mode = Put(g, new ComboBox(), 8, 18, 250, 21, null);
            mode.DropDownStyle = ComboBoxStyle.DropDownList;
            latch = Lab(g, 264, 18, 96, "");
            Lab(g, 8, 45, 70, "Burnout #");
            burnOut = Put(g, new NumericUpDown(), 80, 45, 50, 20, null);
            burnOut.Maximum = 15;
            CheckBox[] boxes = new CheckBox[15];
            for (int i = 0; i < 15; i++)
                boxes[i] = Put(g, new CheckBox(), 8 + (i / 8) * 178, 72 + (i % 8) * 20, 170, 18, flagText[i]);
            return boxes;
        }

        private static void FlightRow(GroupBox g, int n, out Label flight, out Label counter, out Button download, out Button erase)
        {
            int y = 20 + (n - 1) * 26;
            flight = Lab(g, 8, y, 50, "Flight " + n.ToString());
            counter = Lab(g, 60, y, 120, "Flight Counter: ");
            flight.Enabled = counter.Enabled = false;
            download = Put(g, new Button(), 185, y, 85, 23, "Download...");
            erase = Put(g, new Button(), 275, y, 85, 23, "Erase...");
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip1 = new ToolTip(this.components);
            this.timerConnection = new System.Windows.Forms.Timer(this.components);
            this.timerRecovery = new System.Windows.Forms.Timer(this.components);
            this.timerDownload = new System.Windows.Forms.Timer(this.components);
            this.tabCfg = new TabControl();
            this.tabPageStatus = new TabPage("Status");
            this.tabPageProg = new TabPage("Program");
            this.tabPageCfg = new TabPage("Settings");
            this.tabPageTest = new TabPage("Flight Test");
            this.tabPageBank0 = new TabPage("Bank 0");
            this.SuspendLayout();
            // 
            // tabPageStatus: live readings, flights, capture
            // 
            this.groupBoxLive = Put(tabPageStatus, new GroupBox(), 6, 6, 360, 352, "Live Data");
            Lab(groupBoxLive, 165, 14, 80, "Live");
            Lab(groupBoxLive, 255, 14, 80, "Average");
            GroupBox g = groupBoxLive;
            int y = 34;
            Lab(g, 8, y, 150, "Axial (g)"); this.textBoxLiveAxialGs = Box(g, 165, y, 80); this.textBoxAvgAxialGs = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "Lateral (g)"); this.textBoxLiveLateralGs = Box(g, 165, y, 80); this.textBoxAvgLateralGs = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "Axial filtered (g)"); this.textBoxLiveAxialFiltered = Box(g, 165, y, 80); y += 22;
            Lab(g, 8, y, 150, "Lateral filtered (g)"); this.textBoxLiveLateralFiltered = Box(g, 165, y, 80); y += 22;
            Lab(g, 8, y, 150, "Current (A)"); this.textBoxLiveCurrent = Box(g, 165, y, 80); this.textBoxAvgCurrent = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "Apogee output (V)"); this.textBoxLiveVApogee = Box(g, 165, y, 80); this.textBoxAvgVApogee = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "Main output (V)"); this.textBoxLiveVMain = Box(g, 165, y, 80); this.textBoxAvgVMain = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "3rd output (V)"); this.textBoxLiveV3rd = Box(g, 165, y, 80); this.textBoxAvgV3rd = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "4th output (V)"); this.textBoxLiveV4th = Box(g, 165, y, 80); this.textBoxAvgV4th = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "Battery (V)"); this.textBoxLiveBattery = Box(g, 165, y, 80); this.textBoxAvgBattery = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "Pressure (atm)"); this.textBoxLiveBaroAtm = Box(g, 165, y, 80); this.textBoxAvgBaroAtm = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "Baro altitude (ft)"); this.textBoxLiveBaroAlt = Box(g, 165, y, 80); this.textBoxAvgBarometricAlt = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "Calculated altitude (ft)"); this.textBoxCalculatedAlt = Box(g, 165, y, 80); this.textBoxAvgBaroAlt = Box(g, 255, y, 80); y += 22;
            Lab(g, 8, y, 150, "Temperature"); this.textBoxLiveTemperature = Box(g, 165, y, 80); this.textBoxAvgTemperature = Box(g, 255, y, 80);

            this.groupBoxFlights = Put(tabPageStatus, new GroupBox(), 372, 6, 374, 184, "Flights");
            FlightRow(groupBoxFlights, 1, out lblFlight1, out labelFltCtr1, out btnDownload1, out btnErase1);
            FlightRow(groupBoxFlights, 2, out lblFlight2, out labelFltCtr2, out btnDownload2, out btnErase2);
            FlightRow(groupBoxFlights, 3, out lblFlight3, out labelFltCtr3, out btnDownload3, out btnErase3);
            FlightRow(groupBoxFlights, 4, out lblFlight4, out labelFltCtr4, out btnDownload4, out btnErase4);
            FlightRow(groupBoxFlights, 5, out lblFlight5, out labelFltCtr5, out btnDownload5, out btnErase5);
            this.ckBinaryDownload = Put(groupBoxFlights, new CheckBox(), 8, 152, 170, 20, "Binary download");
            this.ckBinaryDownload.Visible = false;
            this.btnDownloadALL = Put(groupBoxFlights, new Button(), 185, 150, 175, 23, "Download ALL...");

            this.groupBoxCapture = Put(tabPageStatus, new GroupBox(), 372, 194, 374, 52, "Capture Live Data");
            this.button12 = Put(groupBoxCapture, new Button(), 8, 18, 75, 23, "Capture...");
            this.textBoxCaptureFile = Box(groupBoxCapture, 88, 20, 278);
            this.btnCalibrate = Put(tabPageStatus, new Button(), 372, 254, 120, 23, "Calibrate...");

            this.textBoxWait = Box(tabPageStatus, 6, 364, 740);
            this.textBoxWaitMore = Box(tabPageStatus, 6, 386, 740);
            this.textBoxLive = Log(tabPageStatus, 6, 410, 740, 158);
            // 
            // tabPageProg: the four outputs, program string and file buttons
            // 
            this.groupBoxApogee = Put(tabPageProg, new GroupBox(), 6, 4, 368, 236, "Apogee");
            this.groupBoxMain = Put(tabPageProg, new GroupBox(), 378, 4, 368, 236, "Main");
            this.groupBox3rd = Put(tabPageProg, new GroupBox(), 6, 242, 368, 236, "3rd");
            this.groupBox4th = Put(tabPageProg, new GroupBox(), 378, 242, 368, 236, "4th");
            CheckBox[] b = this.boxesA = Channel(groupBoxApogee, out cbApogeeMode, out labALatch, out udABurnOut);
            ckALOD = b[0]; ckAAGT1 = b[1]; ckAALT2 = b[2]; ckATLT = b[3]; ckATGT = b[4]; ckAHLT1 = b[5]; ckAHGT2 = b[6]; ckAHGT3 = b[7];
            ckAVGT2 = b[8]; ckAPUP = b[9]; ckALATCH = b[10]; ckAPDN = b[11]; ckAVLT1 = b[12]; ckAVLT0 = b[13]; ckATD = b[14];
            b = this.boxesM = Channel(groupBoxMain, out cbMainMode, out labMLatch, out udMBurnOut);
            ckMLOD = b[0]; ckMAGT1 = b[1]; ckMALT2 = b[2]; ckMTLT = b[3]; ckMTGT = b[4]; ckMHLT1 = b[5]; ckMGT2 = b[6]; ckMHGT3 = b[7];
            ckMVGT2 = b[8]; ckMPUP = b[9]; ckMLATCH = b[10]; ckMPDN = b[11]; ckMVLT1 = b[12]; ckMVLT0 = b[13]; ckMTD = b[14];
            b = this.boxes3 = Channel(groupBox3rd, out cb3rdMode, out lab3Latch, out ud3BurnOut);
            ck3LOD = b[0]; ck3AGT1 = b[1]; ck3ALT2 = b[2]; ck3TLT = b[3]; ck3TGT = b[4]; ck3HLT1 = b[5]; ck3HGT2 = b[6]; ck3HGT3 = b[7];
            ck3VGT2 = b[8]; ck3PUP = b[9]; ck3LATCH = b[10]; ck3PDN = b[11]; ck3VLT1 = b[12]; ck3VLT0 = b[13]; ck3TD = b[14];
            b = this.boxes4 = Channel(groupBox4th, out cb4thMode, out lab4Latch, out ud4BurnOut);
            ck4LOD = b[0]; ck4AGT1 = b[1]; ck4ALT2 = b[2]; ck4TLT = b[3]; ck4TGT = b[4]; ck4HLT1 = b[5]; ck4HGT2 = b[6]; ck4HGT3 = b[7];
            ck4VGT2 = b[8]; ck4PUP = b[9]; ck4LATCH = b[10]; ck4PDN = b[11]; ck4VLT1 = b[12]; ck4VLT0 = b[13]; ck4TD = b[14];
            this.btnNameBits = Put(groupBox4th, new Button(), 264, 44, 96, 23, "Name...");

            Lab(tabPageProg, 6, 484, 92, "Program string");
            this.textBoxProgString = Box(tabPageProg, 100, 484, 424);
            Lab(tabPageProg, 6, 508, 92, "In the Raven");
            this.textBoxOldProgramString = Box(tabPageProg, 100, 508, 424);
            this.btnConfigSave = Put(tabPageProg, new Button(), 532, 482, 105, 23, "Save to File...");
            this.btnConfigLoad = Put(tabPageProg, new Button(), 641, 482, 105, 23, "Load File...");
            this.btnReset = Put(tabPageProg, new Button(), 532, 508, 105, 23, "Reset...");
            this.btnProgram = Put(tabPageProg, new Button(), 641, 508, 105, 23, "Program Raven...");
            // 
            // tabPageCfg: the values the output conditions compare against
            // 
            this.groupBoxUser = Put(tabPageCfg, new GroupBox(), 6, 6, 480, 160, "Deployment Values");
            Lab(groupBoxUser, 8, 20, 140, "Time Tval (s)"); this.tval = Put(groupBoxUser, new TextBox(), 150, 20, 80, 20, "0.96");
            Lab(groupBoxUser, 8, 46, 140, "Delay (s)"); this.Delay = Put(groupBoxUser, new TextBox(), 150, 46, 80, 20, "0");
            Lab(groupBoxUser, 8, 72, 140, "Height Hgt1 (ft)"); this.Agl1 = Put(groupBoxUser, new TextBox(), 150, 72, 80, 20, "600");
            Lab(groupBoxUser, 8, 98, 140, "Height Hgt2 (ft)"); this.Agl2 = Put(groupBoxUser, new TextBox(), 150, 98, 80, 20, "6000");
            Lab(groupBoxUser, 8, 124, 140, "Height Hgt3 (ft)"); this.Agl3 = Put(groupBoxUser, new TextBox(), 150, 124, 80, 20, "6000");
            this.textBoxHigh = Box(groupBoxUser, 250, 20, 200);
            this.textBoxHigh.Text = "HIGH ALTITUDE FIRMWARE";
            this.textBoxHigh.Visible = false;
            this.toolTip1.SetToolTip(this.tval, "0.16 sec resolution, up to 163.68 seconds");
            this.toolTip1.SetToolTip(this.Delay, "Gets added to other events.  50 msec resolution, up to 51.15 seconds");
            this.toolTip1.SetToolTip(this.Agl1, "32 ft resolution; up to 32,736 ft");
            this.toolTip1.SetToolTip(this.Agl2, "32 ft resolution; up to 32,736 ft");
            this.toolTip1.SetToolTip(this.Agl3, "32 ft resolution; up to 32,736 ft");
            // 
            // tabPageTest: the flight-ready test
            // 
            this.btnFlightReady = Put(tabPageTest, new Button(), 10, 10, 120, 23, "Flight Ready");
            this.btnMotorControl = Put(tabPageTest, new Button(), 140, 10, 120, 23, "Motor Ignition");
            this.btnAbort = Put(tabPageTest, new Button(), 270, 10, 120, 23, "Abort");
            this.btnMotorControl.Enabled = this.btnAbort.Enabled = false;
            Lab(tabPageTest, 10, 44, 115, "Altitude (ft AGL)");
            this.textBoxAltitude = Box(tabPageTest, 130, 44, 120);
            this.textBoxSteps = Log(tabPageTest, 10, 72, 560, 60);
            this.textBoxSteps.Text = "Press 'Flight Ready' to put the Raven into flight mode for a test flight.";
            // 
            // tabPageBank0: raw status and configuration text
            // 
            this.textBoxBank0 = Log(tabPageBank0, 0, 0, 10, 10);
            this.textBoxBank0.ScrollBars = ScrollBars.Both;
            this.textBoxBank0.WordWrap = false;
            this.textBoxBank0.Dock = DockStyle.Fill;
            // 
            // tabCfg
            // 
            this.tabCfg.Controls.Add(this.tabPageStatus);
            this.tabCfg.Controls.Add(this.tabPageProg);
            this.tabCfg.Controls.Add(this.tabPageCfg);
            this.tabCfg.Controls.Add(this.tabPageTest);
            this.tabCfg.Controls.Add(this.tabPageBank0);
            this.tabCfg.Dock = DockStyle.Fill;
            this.tabCfg.Name = "tabCfg";
            this.tabCfg.SelectedIndex = 0;
            // 
            // handlers
            // 
            this.timerConnection.Tick += new EventHandler(this.timerConnection_Tick);
            this.timerRecovery.Tick += new EventHandler(this.timerRecovery_Tick);
            this.timerDownload.Tick += new EventHandler(this.timerDownload_Tick);
            this.btnDownload1.Click += new EventHandler(this.btnDownload1_Click);
            this.btnDownload2.Click += new EventHandler(this.btnDownload2_Click);
            this.btnDownload3.Click += new EventHandler(this.btnDownload3_Click);
            this.btnDownload4.Click += new EventHandler(this.btnDownload4_Click);
            this.btnDownload5.Click += new EventHandler(this.btnDownload5_Click);
            this.btnErase1.Click += new EventHandler(this.btnErase1_Click);
            this.btnErase2.Click += new EventHandler(this.btnErase2_Click);
            this.btnErase3.Click += new EventHandler(this.btnErase3_Click);
            this.btnErase4.Click += new EventHandler(this.btnErase4_Click);
            this.btnErase5.Click += new EventHandler(this.btnErase5_Click);
            this.btnDownloadALL.Click += new EventHandler(this.btnDownloadALL_Click);
            this.button12.Click += new EventHandler(this.button12_Click);
            this.btnCalibrate.Click += new EventHandler(this.btnCalibrate_Click);
            this.btnProgram.Click += new EventHandler(this.btnProgram_Click);
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            this.btnConfigSave.Click += new EventHandler(this.btnConfigSave_Click);
            this.btnConfigLoad.Click += new EventHandler(this.btnConfigLoad_Click);
            this.btnNameBits.Click += new EventHandler(this.btnNameBits_Click);
            this.btnFlightReady.Click += new EventHandler(this.btnFlightReady_Click);
            this.btnMotorControl.Click += new EventHandler(this.btnMotorControl_Click);
            this.btnAbort.Click += new EventHandler(this.btnAbort_Click);
            this.cbApogeeMode.SelectedIndexChanged += new EventHandler(this.cbApogeeMode_SelectedIndexChanged);
            this.cbMainMode.SelectedIndexChanged += new EventHandler(this.cbMainMode_SelectedIndexChanged);
            this.cb3rdMode.SelectedIndexChanged += new EventHandler(this.cb3rdMode_SelectedIndexChanged);
            this.cb4thMode.SelectedIndexChanged += new EventHandler(this.cb4thMode_SelectedIndexChanged);
            foreach (CheckBox[] boxes in new CheckBox[][] { boxesA, boxesM, boxes3, boxes4 })
                foreach (CheckBox box in boxes)
                    box.CheckedChanged += new EventHandler(this.ckApogee1_CheckedChanged);
            foreach (NumericUpDown ud in new NumericUpDown[] { udABurnOut, udMBurnOut, ud3BurnOut, ud4BurnOut })
                ud.ValueChanged += new EventHandler(this.ckApogee1_CheckedChanged);
            foreach (TextBox t in new TextBox[] { tval, Delay, Agl1, Agl2, Agl3 })
                t.TextChanged += new EventHandler(this.ckApogee1_CheckedChanged);
            this.tval.Validating += new CancelEventHandler(this.textBoxUserTime_Validating);
            this.Agl1.Validating += new CancelEventHandler(this.textBoxHgt1_Validating);
            this.Agl2.Validating += new CancelEventHandler(this.textBoxHgt2_Validating);
            this.tabPageProg.Click += new EventHandler(this.tabPageProg_Click);
            // 
            // ravenDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(760, 604);
            this.Controls.Add(this.tabCfg);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ravenDialog";
            this.ShowInTaskbar = false;
            this.Text = "Raven Configuration";
            this.Load += new EventHandler(this.cfgDialog_Load);
            this.FormClosing += new FormClosingEventHandler(this.cfgDialog_FormClosing);
            this.ResumeLayout(false);
        }
    }
}

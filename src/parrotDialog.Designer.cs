using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Parrot1
{
    public partial class parrotDialog : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(parrotDialog));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnReset = new System.Windows.Forms.Button();
            this.btnProgram = new System.Windows.Forms.Button();
            this.btnConfigLoad = new System.Windows.Forms.Button();
            this.btnConfigSave = new System.Windows.Forms.Button();
            this.tabPageRaw = new System.Windows.Forms.TabPage();
            this.textBoxBank0 = new System.Windows.Forms.TextBox();
            this.tabPageCal = new System.Windows.Forms.TabPage();
            this.dataGridCal = new System.Windows.Forms.DataGridView();
            this.rowLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xAccel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yAccel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contV = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sensorRef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tempF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pressure = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label61 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.altCalMax = new System.Windows.Forms.TextBox();
            this.lateralCalMax = new System.Windows.Forms.TextBox();
            this.altCalMin = new System.Windows.Forms.TextBox();
            this.axialCalMin = new System.Windows.Forms.TextBox();
            this.pressureCalMax = new System.Windows.Forms.TextBox();
            this.axialCalMax = new System.Windows.Forms.TextBox();
            this.pressureCalMin = new System.Windows.Forms.TextBox();
            this.lateralCalMin = new System.Windows.Forms.TextBox();
            this.tabPageProg = new System.Windows.Forms.TabPage();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBoxProgString = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.textBoxP2Cnts = new System.Windows.Forms.TextBox();
            this.textBoxP1Cnts = new System.Windows.Forms.TextBox();
            this.textBoxLSAtm = new System.Windows.Forms.TextBox();
            this.textBoxLSAlt = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.textBoxLSAAtm2 = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.textBoxLSAAtm1 = new System.Windows.Forms.TextBox();
            this.textBoxLSAFt2 = new System.Windows.Forms.TextBox();
            this.textBoxLSAFt1 = new System.Windows.Forms.TextBox();
            this.textBoxPval2Char2 = new System.Windows.Forms.TextBox();
            this.textBoxPval1Char2 = new System.Windows.Forms.TextBox();
            this.textBoxPval2Char1 = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.textBoxPval2Hex = new System.Windows.Forms.TextBox();
            this.textBoxPval1Char1 = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.textBoxPval1Hex = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.textBoxTimeChar2 = new System.Windows.Forms.TextBox();
            this.textBoxTimeChar1 = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.textBoxTimeHex = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.textBoxThirdChar2 = new System.Windows.Forms.TextBox();
            this.textBoxMainChar2 = new System.Windows.Forms.TextBox();
            this.textBoxThirdChar1 = new System.Windows.Forms.TextBox();
            this.textBoxApogeeChar2 = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.textBoxThirdHex = new System.Windows.Forms.TextBox();
            this.textBoxMainChar1 = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.textBoxMainHex = new System.Windows.Forms.TextBox();
            this.textBoxApogeeChar1 = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.textBoxApogeeHex = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.tabPageCfg = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label45 = new System.Windows.Forms.Label();
            this.btnCurrentAlt = new System.Windows.Forms.Button();
            this.textBoxLaunchSiteAtm = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.textBoxLaunchSiteAltitude = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.textBoxHgt2 = new System.Windows.Forms.TextBox();
            this.textBoxHgt1 = new System.Windows.Forms.TextBox();
            this.textBoxUserTime = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cb3rdMode = new System.Windows.Forms.ComboBox();
            this.cbMainMode = new System.Windows.Forms.ComboBox();
            this.cbApogeeMode = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ck3rd11 = new System.Windows.Forms.CheckBox();
            this.ck3rd10 = new System.Windows.Forms.CheckBox();
            this.ck3rd9 = new System.Windows.Forms.CheckBox();
            this.ck3rd8 = new System.Windows.Forms.CheckBox();
            this.ck3rd7 = new System.Windows.Forms.CheckBox();
            this.ck3rd6 = new System.Windows.Forms.CheckBox();
            this.ck3rd5 = new System.Windows.Forms.CheckBox();
            this.ck3rd4 = new System.Windows.Forms.CheckBox();
            this.ck3rd3 = new System.Windows.Forms.CheckBox();
            this.ck3rd2 = new System.Windows.Forms.CheckBox();
            this.ck3rd1 = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ckMain11 = new System.Windows.Forms.CheckBox();
            this.ckMain10 = new System.Windows.Forms.CheckBox();
            this.ckMain9 = new System.Windows.Forms.CheckBox();
            this.ckMain8 = new System.Windows.Forms.CheckBox();
            this.ckMain7 = new System.Windows.Forms.CheckBox();
            this.ckMain6 = new System.Windows.Forms.CheckBox();
            this.ckMain5 = new System.Windows.Forms.CheckBox();
            this.ckMain4 = new System.Windows.Forms.CheckBox();
            this.ckMain3 = new System.Windows.Forms.CheckBox();
            this.ckMain2 = new System.Windows.Forms.CheckBox();
            this.ckMain1 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ckApogee6 = new System.Windows.Forms.CheckBox();
            this.ckApogee5 = new System.Windows.Forms.CheckBox();
            this.ckApogee4 = new System.Windows.Forms.CheckBox();
            this.ckApogee3 = new System.Windows.Forms.CheckBox();
            this.ckApogee11 = new System.Windows.Forms.CheckBox();
            this.ckApogee10 = new System.Windows.Forms.CheckBox();
            this.ckApogee9 = new System.Windows.Forms.CheckBox();
            this.ckApogee8 = new System.Windows.Forms.CheckBox();
            this.ckApogee7 = new System.Windows.Forms.CheckBox();
            this.ckApogee2 = new System.Windows.Forms.CheckBox();
            this.ckApogee1 = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tabPageStatus = new System.Windows.Forms.TabPage();
            this.textBoxWait = new System.Windows.Forms.TextBox();
            this.textBoxLive = new System.Windows.Forms.TextBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.textBoxAvgBarometricAlt = new System.Windows.Forms.TextBox();
            this.textBoxAvgBarometricAtm = new System.Windows.Forms.TextBox();
            this.textBoxAvgLateralGs = new System.Windows.Forms.TextBox();
            this.textBoxAvgAxialGs = new System.Windows.Forms.TextBox();
            this.textBoxAvgTemperature = new System.Windows.Forms.TextBox();
            this.textBoxLiveBaroAlt = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.textBoxLiveBaroAtm = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.textBoxLiveLateralGs = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.textBoxLiveAxialGs = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.textBoxLiveTemperature = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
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
            this.btnDownload1 = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.textBoxCaptureFile = new System.Windows.Forms.TextBox();
            this.button12 = new System.Windows.Forms.Button();
            this.tabCfg = new System.Windows.Forms.TabControl();
            this.tabPageRaw.SuspendLayout();
            this.tabPageCal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridCal)).BeginInit();
            this.groupBox15.SuspendLayout();
            this.tabPageProg.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabPageCfg.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabPageStatus.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.tabCfg.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(484, 60);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(133, 23);
            this.btnReset.TabIndex = 42;
            this.btnReset.Text = "Reset changes...";
            this.toolTip1.SetToolTip(this.btnReset, "Re-Read configuration from Altimeter or Reset to factory default.");
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnProgram
            // 
            this.btnProgram.Location = new System.Drawing.Point(484, 457);
            this.btnProgram.Name = "btnProgram";
            this.btnProgram.Size = new System.Drawing.Size(133, 23);
            this.btnProgram.TabIndex = 38;
            this.btnProgram.Text = "Program Altimeter...";
            this.toolTip1.SetToolTip(this.btnProgram, "Program Altimeter with this configuration.");
            this.btnProgram.UseVisualStyleBackColor = true;
            this.btnProgram.Click += new System.EventHandler(this.btnProgram_Click);
            // 
            // btnConfigLoad
            // 
            this.btnConfigLoad.Location = new System.Drawing.Point(484, 33);
            this.btnConfigLoad.Name = "btnConfigLoad";
            this.btnConfigLoad.Size = new System.Drawing.Size(133, 23);
            this.btnConfigLoad.TabIndex = 60;
            this.btnConfigLoad.Text = "Load from file...";
            this.toolTip1.SetToolTip(this.btnConfigLoad, "Load a saved configuration from file.");
            this.btnConfigLoad.UseVisualStyleBackColor = true;
            this.btnConfigLoad.Click += new System.EventHandler(this.btnConfigLoad_Click);
            // 
            // btnConfigSave
            // 
            this.btnConfigSave.Location = new System.Drawing.Point(484, 6);
            this.btnConfigSave.Name = "btnConfigSave";
            this.btnConfigSave.Size = new System.Drawing.Size(133, 23);
            this.btnConfigSave.TabIndex = 59;
            this.btnConfigSave.Text = "Save to flie,,,";
            this.toolTip1.SetToolTip(this.btnConfigSave, "Saves the current configuration to a file for later use.");
            this.btnConfigSave.UseVisualStyleBackColor = true;
            this.btnConfigSave.Click += new System.EventHandler(this.btnConfigSave_Click);
            // 
            // tabPageRaw
            // 
            this.tabPageRaw.Controls.Add(this.textBoxBank0);
            this.tabPageRaw.Location = new System.Drawing.Point(4, 4);
            this.tabPageRaw.Name = "tabPageRaw";
            this.tabPageRaw.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRaw.Size = new System.Drawing.Size(628, 505);
            this.tabPageRaw.TabIndex = 0;
            this.tabPageRaw.Text = "Bank 0";
            this.tabPageRaw.UseVisualStyleBackColor = true;
            // 
            // textBoxBank0
            // 
            this.textBoxBank0.AcceptsReturn = true;
            this.textBoxBank0.AcceptsTab = true;
            this.textBoxBank0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxBank0.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBank0.Location = new System.Drawing.Point(3, 3);
            this.textBoxBank0.MaxLength = 327670;
            this.textBoxBank0.Multiline = true;
            this.textBoxBank0.Name = "textBoxBank0";
            this.textBoxBank0.ReadOnly = true;
            this.textBoxBank0.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxBank0.Size = new System.Drawing.Size(622, 499);
            this.textBoxBank0.TabIndex = 0;
            this.textBoxBank0.WordWrap = false;
            // 
            // tabPageCal
            // 
            this.tabPageCal.Controls.Add(this.dataGridCal);
            this.tabPageCal.Controls.Add(this.groupBox15);
            this.tabPageCal.Location = new System.Drawing.Point(4, 4);
            this.tabPageCal.Name = "tabPageCal";
            this.tabPageCal.Size = new System.Drawing.Size(628, 505);
            this.tabPageCal.TabIndex = 5;
            this.tabPageCal.Text = "Calibration";
            this.tabPageCal.UseVisualStyleBackColor = true;
            // 
            // dataGridCal
            // 
            this.dataGridCal.AllowUserToAddRows = false;
            this.dataGridCal.AllowUserToDeleteRows = false;
            this.dataGridCal.AllowUserToResizeColumns = false;
            this.dataGridCal.AllowUserToResizeRows = false;
            this.dataGridCal.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridCal.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.rowLabel,
            this.xAccel,
            this.yAccel,
            this.contV,
            this.sensorRef,
            this.tempF,
            this.pressure});
            this.dataGridCal.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridCal.Enabled = false;
            this.dataGridCal.Location = new System.Drawing.Point(0, 0);
            this.dataGridCal.Name = "dataGridCal";
            this.dataGridCal.ReadOnly = true;
            this.dataGridCal.RowHeadersVisible = false;
            this.dataGridCal.Size = new System.Drawing.Size(628, 335);
            this.dataGridCal.TabIndex = 0;
            // 
            // rowLabel
            // 
            this.rowLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.rowLabel.HeaderText = "";
            this.rowLabel.MinimumWidth = 35;
            this.rowLabel.Name = "rowLabel";
            this.rowLabel.ReadOnly = true;
            this.rowLabel.Width = 155;
            // 
            // xAccel
            // 
            this.xAccel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.xAccel.HeaderText = "X Accel";
            this.xAccel.Name = "xAccel";
            this.xAccel.ReadOnly = true;
            this.xAccel.Width = 65;
            // 
            // yAccel
            // 
            this.yAccel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.yAccel.HeaderText = "Y Accel";
            this.yAccel.Name = "yAccel";
            this.yAccel.ReadOnly = true;
            this.yAccel.Width = 65;
            // 
            // contV
            // 
            this.contV.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.contV.HeaderText = "Cont V.";
            this.contV.Name = "contV";
            this.contV.ReadOnly = true;
            this.contV.Width = 65;
            // 
            // sensorRef
            // 
            this.sensorRef.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.sensorRef.HeaderText = "SensorRef";
            this.sensorRef.Name = "sensorRef";
            this.sensorRef.ReadOnly = true;
            this.sensorRef.Width = 65;
            // 
            // tempF
            // 
            this.tempF.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.tempF.HeaderText = "Temp.";
            this.tempF.Name = "tempF";
            this.tempF.ReadOnly = true;
            this.tempF.Width = 65;
            // 
            // pressure
            // 
            this.pressure.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.pressure.HeaderText = "Pressure";
            this.pressure.Name = "pressure";
            this.pressure.ReadOnly = true;
            this.pressure.Width = 65;
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.textBox2);
            this.groupBox15.Controls.Add(this.label61);
            this.groupBox15.Controls.Add(this.label60);
            this.groupBox15.Controls.Add(this.label59);
            this.groupBox15.Controls.Add(this.label58);
            this.groupBox15.Controls.Add(this.label57);
            this.groupBox15.Controls.Add(this.label56);
            this.groupBox15.Controls.Add(this.label55);
            this.groupBox15.Controls.Add(this.label54);
            this.groupBox15.Controls.Add(this.label53);
            this.groupBox15.Controls.Add(this.label47);
            this.groupBox15.Controls.Add(this.label46);
            this.groupBox15.Controls.Add(this.label43);
            this.groupBox15.Controls.Add(this.altCalMax);
            this.groupBox15.Controls.Add(this.lateralCalMax);
            this.groupBox15.Controls.Add(this.altCalMin);
            this.groupBox15.Controls.Add(this.axialCalMin);
            this.groupBox15.Controls.Add(this.pressureCalMax);
            this.groupBox15.Controls.Add(this.axialCalMax);
            this.groupBox15.Controls.Add(this.pressureCalMin);
            this.groupBox15.Controls.Add(this.lateralCalMin);
            this.groupBox15.Location = new System.Drawing.Point(20, 341);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(488, 161);
            this.groupBox15.TabIndex = 9;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Measurement Range Limits";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(66, 122);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(375, 33);
            this.textBox2.TabIndex = 21;
            this.textBox2.Text = "Note: Maximum accelerometer measurement capability is between the rated sensor cap" +
    "ability and the microcontroller input range shown above.";
            this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(83, 97);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(95, 13);
            this.label61.TabIndex = 20;
            this.label61.Text = "Altitude Equivalent";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(73, 71);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(105, 13);
            this.label60.TabIndex = 19;
            this.label60.Text = "Pressure Transducer";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(68, 46);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(110, 13);
            this.label59.TabIndex = 18;
            this.label59.Text = "Lateral Accelerometer";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(78, 21);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(100, 13);
            this.label58.TabIndex = 17;
            this.label58.Text = "Axial Accelerometer";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(342, 97);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(29, 13);
            this.label57.TabIndex = 16;
            this.label57.Text = "High";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(342, 71);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(29, 13);
            this.label56.TabIndex = 15;
            this.label56.Text = "High";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(344, 46);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(29, 13);
            this.label55.TabIndex = 14;
            this.label55.Text = "High";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(344, 21);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(29, 13);
            this.label54.TabIndex = 13;
            this.label54.Text = "High";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(194, 97);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(27, 13);
            this.label53.TabIndex = 12;
            this.label53.Text = "Low";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(194, 71);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(27, 13);
            this.label47.TabIndex = 11;
            this.label47.Text = "Low";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(194, 46);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(27, 13);
            this.label46.TabIndex = 10;
            this.label46.Text = "Low";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(194, 21);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(27, 13);
            this.label43.TabIndex = 9;
            this.label43.Text = "Low";
            // 
            // altCalMax
            // 
            this.altCalMax.Location = new System.Drawing.Point(377, 94);
            this.altCalMax.Name = "altCalMax";
            this.altCalMax.ReadOnly = true;
            this.altCalMax.Size = new System.Drawing.Size(64, 20);
            this.altCalMax.TabIndex = 8;
            // 
            // lateralCalMax
            // 
            this.lateralCalMax.Location = new System.Drawing.Point(377, 43);
            this.lateralCalMax.Name = "lateralCalMax";
            this.lateralCalMax.ReadOnly = true;
            this.lateralCalMax.Size = new System.Drawing.Size(64, 20);
            this.lateralCalMax.TabIndex = 4;
            // 
            // altCalMin
            // 
            this.altCalMin.Location = new System.Drawing.Point(227, 94);
            this.altCalMin.Name = "altCalMin";
            this.altCalMin.ReadOnly = true;
            this.altCalMin.Size = new System.Drawing.Size(64, 20);
            this.altCalMin.TabIndex = 7;
            // 
            // axialCalMin
            // 
            this.axialCalMin.Location = new System.Drawing.Point(227, 18);
            this.axialCalMin.Name = "axialCalMin";
            this.axialCalMin.ReadOnly = true;
            this.axialCalMin.Size = new System.Drawing.Size(64, 20);
            this.axialCalMin.TabIndex = 1;
            // 
            // pressureCalMax
            // 
            this.pressureCalMax.Location = new System.Drawing.Point(377, 68);
            this.pressureCalMax.Name = "pressureCalMax";
            this.pressureCalMax.ReadOnly = true;
            this.pressureCalMax.Size = new System.Drawing.Size(64, 20);
            this.pressureCalMax.TabIndex = 6;
            // 
            // axialCalMax
            // 
            this.axialCalMax.Location = new System.Drawing.Point(377, 18);
            this.axialCalMax.Name = "axialCalMax";
            this.axialCalMax.ReadOnly = true;
            this.axialCalMax.Size = new System.Drawing.Size(64, 20);
            this.axialCalMax.TabIndex = 2;
            // 
            // pressureCalMin
            // 
            this.pressureCalMin.Location = new System.Drawing.Point(227, 68);
            this.pressureCalMin.Name = "pressureCalMin";
            this.pressureCalMin.ReadOnly = true;
            this.pressureCalMin.Size = new System.Drawing.Size(64, 20);
            this.pressureCalMin.TabIndex = 5;
            // 
            // lateralCalMin
            // 
            this.lateralCalMin.Location = new System.Drawing.Point(227, 43);
            this.lateralCalMin.Name = "lateralCalMin";
            this.lateralCalMin.ReadOnly = true;
            this.lateralCalMin.Size = new System.Drawing.Size(64, 20);
            this.lateralCalMin.TabIndex = 3;
            // 
            // tabPageProg
            // 
            this.tabPageProg.Controls.Add(this.groupBox14);
            this.tabPageProg.Controls.Add(this.textBoxProgString);
            this.tabPageProg.Controls.Add(this.label32);
            this.tabPageProg.Controls.Add(this.groupBox9);
            this.tabPageProg.Controls.Add(this.groupBox8);
            this.tabPageProg.Controls.Add(this.groupBox7);
            this.tabPageProg.Location = new System.Drawing.Point(4, 4);
            this.tabPageProg.Name = "tabPageProg";
            this.tabPageProg.Size = new System.Drawing.Size(628, 505);
            this.tabPageProg.TabIndex = 3;
            this.tabPageProg.Text = "Program";
            this.tabPageProg.UseVisualStyleBackColor = true;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.textBox1);
            this.groupBox14.Location = new System.Drawing.Point(62, 8);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(478, 93);
            this.groupBox14.TabIndex = 38;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Programming Information";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(22, 19);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(440, 59);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxProgString
            // 
            this.textBoxProgString.Location = new System.Drawing.Point(396, 472);
            this.textBoxProgString.Name = "textBoxProgString";
            this.textBoxProgString.ReadOnly = true;
            this.textBoxProgString.Size = new System.Drawing.Size(144, 20);
            this.textBoxProgString.TabIndex = 37;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(308, 475);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(82, 13);
            this.label32.TabIndex = 36;
            this.label32.Text = "Program String: ";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.textBoxP2Cnts);
            this.groupBox9.Controls.Add(this.textBoxP1Cnts);
            this.groupBox9.Controls.Add(this.textBoxLSAtm);
            this.groupBox9.Controls.Add(this.textBoxLSAlt);
            this.groupBox9.Controls.Add(this.label31);
            this.groupBox9.Controls.Add(this.textBoxLSAAtm2);
            this.groupBox9.Controls.Add(this.label30);
            this.groupBox9.Controls.Add(this.label29);
            this.groupBox9.Controls.Add(this.label28);
            this.groupBox9.Controls.Add(this.textBoxLSAAtm1);
            this.groupBox9.Controls.Add(this.textBoxLSAFt2);
            this.groupBox9.Controls.Add(this.textBoxLSAFt1);
            this.groupBox9.Controls.Add(this.textBoxPval2Char2);
            this.groupBox9.Controls.Add(this.textBoxPval1Char2);
            this.groupBox9.Controls.Add(this.textBoxPval2Char1);
            this.groupBox9.Controls.Add(this.label36);
            this.groupBox9.Controls.Add(this.textBoxPval2Hex);
            this.groupBox9.Controls.Add(this.textBoxPval1Char1);
            this.groupBox9.Controls.Add(this.label37);
            this.groupBox9.Controls.Add(this.label38);
            this.groupBox9.Controls.Add(this.label39);
            this.groupBox9.Controls.Add(this.textBoxPval1Hex);
            this.groupBox9.Controls.Add(this.label40);
            this.groupBox9.Controls.Add(this.label41);
            this.groupBox9.Location = new System.Drawing.Point(62, 299);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(478, 167);
            this.groupBox9.TabIndex = 35;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Delta Pressure Configuration";
            // 
            // textBoxP2Cnts
            // 
            this.textBoxP2Cnts.Location = new System.Drawing.Point(423, 107);
            this.textBoxP2Cnts.Name = "textBoxP2Cnts";
            this.textBoxP2Cnts.ReadOnly = true;
            this.textBoxP2Cnts.Size = new System.Drawing.Size(39, 20);
            this.textBoxP2Cnts.TabIndex = 47;
            // 
            // textBoxP1Cnts
            // 
            this.textBoxP1Cnts.Location = new System.Drawing.Point(423, 46);
            this.textBoxP1Cnts.Name = "textBoxP1Cnts";
            this.textBoxP1Cnts.ReadOnly = true;
            this.textBoxP1Cnts.Size = new System.Drawing.Size(39, 20);
            this.textBoxP1Cnts.TabIndex = 46;
            // 
            // textBoxLSAtm
            // 
            this.textBoxLSAtm.Location = new System.Drawing.Point(334, 16);
            this.textBoxLSAtm.Name = "textBoxLSAtm";
            this.textBoxLSAtm.ReadOnly = true;
            this.textBoxLSAtm.Size = new System.Drawing.Size(65, 20);
            this.textBoxLSAtm.TabIndex = 45;
            // 
            // textBoxLSAlt
            // 
            this.textBoxLSAlt.Location = new System.Drawing.Point(186, 16);
            this.textBoxLSAlt.Name = "textBoxLSAlt";
            this.textBoxLSAlt.ReadOnly = true;
            this.textBoxLSAlt.Size = new System.Drawing.Size(60, 20);
            this.textBoxLSAlt.TabIndex = 44;
            this.textBoxLSAlt.TextChanged += new System.EventHandler(this.textBoxLSAlt_TextChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(262, 110);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(53, 13);
            this.label31.TabIndex = 43;
            this.label31.Text = "Delta Atm";
            // 
            // textBoxLSAAtm2
            // 
            this.textBoxLSAAtm2.Location = new System.Drawing.Point(334, 107);
            this.textBoxLSAAtm2.Name = "textBoxLSAAtm2";
            this.textBoxLSAAtm2.ReadOnly = true;
            this.textBoxLSAAtm2.Size = new System.Drawing.Size(65, 20);
            this.textBoxLSAAtm2.TabIndex = 42;
            this.textBoxLSAAtm2.TextChanged += new System.EventHandler(this.textBoxLSAAtm2_TextChanged);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(154, 110);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(28, 13);
            this.label30.TabIndex = 41;
            this.label30.Text = "Feet";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(154, 49);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(28, 13);
            this.label29.TabIndex = 40;
            this.label29.Text = "Feet";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(262, 49);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(53, 13);
            this.label28.TabIndex = 39;
            this.label28.Text = "Delta Atm";
            // 
            // textBoxLSAAtm1
            // 
            this.textBoxLSAAtm1.Location = new System.Drawing.Point(334, 46);
            this.textBoxLSAAtm1.Name = "textBoxLSAAtm1";
            this.textBoxLSAAtm1.ReadOnly = true;
            this.textBoxLSAAtm1.Size = new System.Drawing.Size(65, 20);
            this.textBoxLSAAtm1.TabIndex = 38;
            this.textBoxLSAAtm1.TextChanged += new System.EventHandler(this.textBoxLSAAtm1_TextChanged);
            // 
            // textBoxLSAFt2
            // 
            this.textBoxLSAFt2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxLSAFt2.Location = new System.Drawing.Point(186, 107);
            this.textBoxLSAFt2.Name = "textBoxLSAFt2";
            this.textBoxLSAFt2.ReadOnly = true;
            this.textBoxLSAFt2.Size = new System.Drawing.Size(60, 20);
            this.textBoxLSAFt2.TabIndex = 36;
            this.textBoxLSAFt2.TextChanged += new System.EventHandler(this.textBoxLSAFt2_TextChanged);
            // 
            // textBoxLSAFt1
            // 
            this.textBoxLSAFt1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxLSAFt1.Location = new System.Drawing.Point(186, 46);
            this.textBoxLSAFt1.Name = "textBoxLSAFt1";
            this.textBoxLSAFt1.ReadOnly = true;
            this.textBoxLSAFt1.Size = new System.Drawing.Size(60, 20);
            this.textBoxLSAFt1.TabIndex = 35;
            this.textBoxLSAFt1.TextChanged += new System.EventHandler(this.textBoxLSAFt1_TextChanged);
            // 
            // textBoxPval2Char2
            // 
            this.textBoxPval2Char2.Location = new System.Drawing.Point(371, 140);
            this.textBoxPval2Char2.Name = "textBoxPval2Char2";
            this.textBoxPval2Char2.ReadOnly = true;
            this.textBoxPval2Char2.Size = new System.Drawing.Size(31, 20);
            this.textBoxPval2Char2.TabIndex = 11;
            // 
            // textBoxPval1Char2
            // 
            this.textBoxPval1Char2.Location = new System.Drawing.Point(371, 77);
            this.textBoxPval1Char2.Name = "textBoxPval1Char2";
            this.textBoxPval1Char2.ReadOnly = true;
            this.textBoxPval1Char2.Size = new System.Drawing.Size(31, 20);
            this.textBoxPval1Char2.TabIndex = 11;
            // 
            // textBoxPval2Char1
            // 
            this.textBoxPval2Char1.Location = new System.Drawing.Point(334, 140);
            this.textBoxPval2Char1.Name = "textBoxPval2Char1";
            this.textBoxPval2Char1.ReadOnly = true;
            this.textBoxPval2Char1.Size = new System.Drawing.Size(31, 20);
            this.textBoxPval2Char1.TabIndex = 10;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(262, 143);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(59, 13);
            this.label36.TabIndex = 9;
            this.label36.Text = "Prog Chars";
            // 
            // textBoxPval2Hex
            // 
            this.textBoxPval2Hex.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxPval2Hex.Location = new System.Drawing.Point(186, 140);
            this.textBoxPval2Hex.Name = "textBoxPval2Hex";
            this.textBoxPval2Hex.ReadOnly = true;
            this.textBoxPval2Hex.Size = new System.Drawing.Size(60, 20);
            this.textBoxPval2Hex.TabIndex = 8;
            // 
            // textBoxPval1Char1
            // 
            this.textBoxPval1Char1.Location = new System.Drawing.Point(334, 77);
            this.textBoxPval1Char1.Name = "textBoxPval1Char1";
            this.textBoxPval1Char1.ReadOnly = true;
            this.textBoxPval1Char1.Size = new System.Drawing.Size(31, 20);
            this.textBoxPval1Char1.TabIndex = 10;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(154, 143);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(26, 13);
            this.label37.TabIndex = 7;
            this.label37.Text = "Hex";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(19, 110);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(133, 13);
            this.label38.TabIndex = 33;
            this.label38.Text = "Height Above Pad Value 2";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(262, 80);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(59, 13);
            this.label39.TabIndex = 9;
            this.label39.Text = "Prog Chars";
            // 
            // textBoxPval1Hex
            // 
            this.textBoxPval1Hex.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxPval1Hex.Location = new System.Drawing.Point(186, 77);
            this.textBoxPval1Hex.Name = "textBoxPval1Hex";
            this.textBoxPval1Hex.ReadOnly = true;
            this.textBoxPval1Hex.Size = new System.Drawing.Size(60, 20);
            this.textBoxPval1Hex.TabIndex = 8;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(154, 80);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(26, 13);
            this.label40.TabIndex = 7;
            this.label40.Text = "Hex";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(19, 46);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(133, 13);
            this.label41.TabIndex = 32;
            this.label41.Text = "Height Above Pad Value 1";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.textBoxTimeChar2);
            this.groupBox8.Controls.Add(this.textBoxTimeChar1);
            this.groupBox8.Controls.Add(this.label33);
            this.groupBox8.Controls.Add(this.textBoxTimeHex);
            this.groupBox8.Controls.Add(this.label34);
            this.groupBox8.Controls.Add(this.label35);
            this.groupBox8.Location = new System.Drawing.Point(62, 231);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(478, 62);
            this.groupBox8.TabIndex = 34;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "User Timer Configuration";
            // 
            // textBoxTimeChar2
            // 
            this.textBoxTimeChar2.Location = new System.Drawing.Point(371, 25);
            this.textBoxTimeChar2.Name = "textBoxTimeChar2";
            this.textBoxTimeChar2.ReadOnly = true;
            this.textBoxTimeChar2.Size = new System.Drawing.Size(31, 20);
            this.textBoxTimeChar2.TabIndex = 6;
            // 
            // textBoxTimeChar1
            // 
            this.textBoxTimeChar1.Location = new System.Drawing.Point(334, 25);
            this.textBoxTimeChar1.Name = "textBoxTimeChar1";
            this.textBoxTimeChar1.ReadOnly = true;
            this.textBoxTimeChar1.Size = new System.Drawing.Size(31, 20);
            this.textBoxTimeChar1.TabIndex = 4;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(262, 28);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(59, 13);
            this.label33.TabIndex = 3;
            this.label33.Text = "Prog Chars";
            // 
            // textBoxTimeHex
            // 
            this.textBoxTimeHex.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxTimeHex.Location = new System.Drawing.Point(186, 25);
            this.textBoxTimeHex.Name = "textBoxTimeHex";
            this.textBoxTimeHex.ReadOnly = true;
            this.textBoxTimeHex.Size = new System.Drawing.Size(60, 20);
            this.textBoxTimeHex.TabIndex = 2;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(66, 28);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(63, 13);
            this.label34.TabIndex = 31;
            this.label34.Text = "Timer Value";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(154, 28);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(26, 13);
            this.label35.TabIndex = 1;
            this.label35.Text = "Hex";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.textBoxThirdChar2);
            this.groupBox7.Controls.Add(this.textBoxMainChar2);
            this.groupBox7.Controls.Add(this.textBoxThirdChar1);
            this.groupBox7.Controls.Add(this.textBoxApogeeChar2);
            this.groupBox7.Controls.Add(this.label25);
            this.groupBox7.Controls.Add(this.textBoxThirdHex);
            this.groupBox7.Controls.Add(this.textBoxMainChar1);
            this.groupBox7.Controls.Add(this.label26);
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Controls.Add(this.label23);
            this.groupBox7.Controls.Add(this.textBoxMainHex);
            this.groupBox7.Controls.Add(this.textBoxApogeeChar1);
            this.groupBox7.Controls.Add(this.label24);
            this.groupBox7.Controls.Add(this.label19);
            this.groupBox7.Controls.Add(this.label22);
            this.groupBox7.Controls.Add(this.textBoxApogeeHex);
            this.groupBox7.Controls.Add(this.label20);
            this.groupBox7.Controls.Add(this.label21);
            this.groupBox7.Location = new System.Drawing.Point(62, 107);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(478, 118);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Pyro Channel Configuration";
            // 
            // textBoxThirdChar2
            // 
            this.textBoxThirdChar2.Location = new System.Drawing.Point(371, 79);
            this.textBoxThirdChar2.Name = "textBoxThirdChar2";
            this.textBoxThirdChar2.ReadOnly = true;
            this.textBoxThirdChar2.Size = new System.Drawing.Size(31, 20);
            this.textBoxThirdChar2.TabIndex = 11;
            // 
            // textBoxMainChar2
            // 
            this.textBoxMainChar2.Location = new System.Drawing.Point(371, 52);
            this.textBoxMainChar2.Name = "textBoxMainChar2";
            this.textBoxMainChar2.ReadOnly = true;
            this.textBoxMainChar2.Size = new System.Drawing.Size(31, 20);
            this.textBoxMainChar2.TabIndex = 11;
            // 
            // textBoxThirdChar1
            // 
            this.textBoxThirdChar1.Location = new System.Drawing.Point(334, 79);
            this.textBoxThirdChar1.Name = "textBoxThirdChar1";
            this.textBoxThirdChar1.ReadOnly = true;
            this.textBoxThirdChar1.Size = new System.Drawing.Size(31, 20);
            this.textBoxThirdChar1.TabIndex = 10;
            // 
            // textBoxApogeeChar2
            // 
            this.textBoxApogeeChar2.Location = new System.Drawing.Point(371, 25);
            this.textBoxApogeeChar2.Name = "textBoxApogeeChar2";
            this.textBoxApogeeChar2.ReadOnly = true;
            this.textBoxApogeeChar2.Size = new System.Drawing.Size(31, 20);
            this.textBoxApogeeChar2.TabIndex = 6;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(262, 82);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(59, 13);
            this.label25.TabIndex = 9;
            this.label25.Text = "Prog Chars";
            // 
            // textBoxThirdHex
            // 
            this.textBoxThirdHex.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxThirdHex.Location = new System.Drawing.Point(186, 79);
            this.textBoxThirdHex.Name = "textBoxThirdHex";
            this.textBoxThirdHex.ReadOnly = true;
            this.textBoxThirdHex.Size = new System.Drawing.Size(60, 20);
            this.textBoxThirdHex.TabIndex = 8;
            // 
            // textBoxMainChar1
            // 
            this.textBoxMainChar1.Location = new System.Drawing.Point(334, 52);
            this.textBoxMainChar1.Name = "textBoxMainChar1";
            this.textBoxMainChar1.ReadOnly = true;
            this.textBoxMainChar1.Size = new System.Drawing.Size(31, 20);
            this.textBoxMainChar1.TabIndex = 10;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(154, 82);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(26, 13);
            this.label26.TabIndex = 7;
            this.label26.Text = "Hex";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(41, 82);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(88, 13);
            this.label18.TabIndex = 33;
            this.label18.Text = "3rd Pyro Channel";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(262, 55);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(59, 13);
            this.label23.TabIndex = 9;
            this.label23.Text = "Prog Chars";
            // 
            // textBoxMainHex
            // 
            this.textBoxMainHex.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxMainHex.Location = new System.Drawing.Point(186, 52);
            this.textBoxMainHex.Name = "textBoxMainHex";
            this.textBoxMainHex.ReadOnly = true;
            this.textBoxMainHex.Size = new System.Drawing.Size(60, 20);
            this.textBoxMainHex.TabIndex = 8;
            // 
            // textBoxApogeeChar1
            // 
            this.textBoxApogeeChar1.Location = new System.Drawing.Point(334, 25);
            this.textBoxApogeeChar1.Name = "textBoxApogeeChar1";
            this.textBoxApogeeChar1.ReadOnly = true;
            this.textBoxApogeeChar1.Size = new System.Drawing.Size(31, 20);
            this.textBoxApogeeChar1.TabIndex = 4;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(154, 55);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(26, 13);
            this.label24.TabIndex = 7;
            this.label24.Text = "Hex";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(33, 55);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(96, 13);
            this.label19.TabIndex = 32;
            this.label19.Text = "Main Pyro Channel";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(262, 28);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(59, 13);
            this.label22.TabIndex = 3;
            this.label22.Text = "Prog Chars";
            // 
            // textBoxApogeeHex
            // 
            this.textBoxApogeeHex.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxApogeeHex.Location = new System.Drawing.Point(186, 25);
            this.textBoxApogeeHex.Name = "textBoxApogeeHex";
            this.textBoxApogeeHex.ReadOnly = true;
            this.textBoxApogeeHex.Size = new System.Drawing.Size(60, 20);
            this.textBoxApogeeHex.TabIndex = 2;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(19, 28);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(110, 13);
            this.label20.TabIndex = 31;
            this.label20.Text = "Apogee Pyro Channel";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(154, 28);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(26, 13);
            this.label21.TabIndex = 1;
            this.label21.Text = "Hex";
            // 
            // tabPageCfg
            // 
            this.tabPageCfg.Controls.Add(this.groupBox1);
            this.tabPageCfg.Location = new System.Drawing.Point(4, 4);
            this.tabPageCfg.Name = "tabPageCfg";
            this.tabPageCfg.Size = new System.Drawing.Size(628, 505);
            this.tabPageCfg.TabIndex = 2;
            this.tabPageCfg.Text = "Configure";
            this.tabPageCfg.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label45);
            this.groupBox1.Controls.Add(this.btnConfigLoad);
            this.groupBox1.Controls.Add(this.btnConfigSave);
            this.groupBox1.Controls.Add(this.btnCurrentAlt);
            this.groupBox1.Controls.Add(this.btnReset);
            this.groupBox1.Controls.Add(this.textBoxLaunchSiteAtm);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.btnProgram);
            this.groupBox1.Controls.Add(this.textBoxLaunchSiteAltitude);
            this.groupBox1.Controls.Add(this.label42);
            this.groupBox1.Controls.Add(this.textBoxHgt2);
            this.groupBox1.Controls.Add(this.textBoxHgt1);
            this.groupBox1.Controls.Add(this.textBoxUserTime);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.cb3rdMode);
            this.groupBox1.Controls.Add(this.cbMainMode);
            this.groupBox1.Controls.Add(this.cbApogeeMode);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.groupBox6);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(622, 499);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label45.ForeColor = System.Drawing.Color.Red;
            this.label45.Location = new System.Drawing.Point(0, 462);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(484, 13);
            this.label45.TabIndex = 61;
            this.label45.Text = "Changes made above are not applied until you use the \'Program Altimeter\' Button >" +
    ">";
            // 
            // btnCurrentAlt
            // 
            this.btnCurrentAlt.Location = new System.Drawing.Point(292, 408);
            this.btnCurrentAlt.Name = "btnCurrentAlt";
            this.btnCurrentAlt.Size = new System.Drawing.Size(72, 25);
            this.btnCurrentAlt.TabIndex = 44;
            this.btnCurrentAlt.Text = "<< Current";
            this.btnCurrentAlt.UseVisualStyleBackColor = true;
            this.btnCurrentAlt.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBoxLaunchSiteAtm
            // 
            this.textBoxLaunchSiteAtm.Location = new System.Drawing.Point(401, 411);
            this.textBoxLaunchSiteAtm.Name = "textBoxLaunchSiteAtm";
            this.textBoxLaunchSiteAtm.ReadOnly = true;
            this.textBoxLaunchSiteAtm.Size = new System.Drawing.Size(59, 20);
            this.textBoxLaunchSiteAtm.TabIndex = 40;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(370, 414);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(25, 13);
            this.label27.TabIndex = 39;
            this.label27.Text = "Atm";
            // 
            // textBoxLaunchSiteAltitude
            // 
            this.textBoxLaunchSiteAltitude.Location = new System.Drawing.Point(248, 411);
            this.textBoxLaunchSiteAltitude.Name = "textBoxLaunchSiteAltitude";
            this.textBoxLaunchSiteAltitude.Size = new System.Drawing.Size(48, 20);
            this.textBoxLaunchSiteAltitude.TabIndex = 37;
            this.textBoxLaunchSiteAltitude.Text = "8593";
            this.textBoxLaunchSiteAltitude.TextChanged += new System.EventHandler(this.textBoxLaunchSiteAltitude_TextChanged);
            this.textBoxLaunchSiteAltitude.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxLaunchSiteAltitude_Validating);
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(125, 414);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(117, 13);
            this.label42.TabIndex = 36;
            this.label42.Text = "Launch Site Altitude (ft)";
            // 
            // textBoxHgt2
            // 
            this.textBoxHgt2.Location = new System.Drawing.Point(497, 247);
            this.textBoxHgt2.Name = "textBoxHgt2";
            this.textBoxHgt2.Size = new System.Drawing.Size(57, 20);
            this.textBoxHgt2.TabIndex = 33;
            this.textBoxHgt2.TextChanged += new System.EventHandler(this.textBoxHgt2_TextChanged);
            this.textBoxHgt2.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxHgt2_Validating);
            // 
            // textBoxHgt1
            // 
            this.textBoxHgt1.Location = new System.Drawing.Point(497, 217);
            this.textBoxHgt1.Name = "textBoxHgt1";
            this.textBoxHgt1.Size = new System.Drawing.Size(57, 20);
            this.textBoxHgt1.TabIndex = 32;
            this.textBoxHgt1.TextChanged += new System.EventHandler(this.textBoxHgt1_TextChanged);
            this.textBoxHgt1.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxHgt1_Validating);
            // 
            // textBoxUserTime
            // 
            this.textBoxUserTime.Location = new System.Drawing.Point(497, 176);
            this.textBoxUserTime.Name = "textBoxUserTime";
            this.textBoxUserTime.Size = new System.Drawing.Size(57, 20);
            this.textBoxUserTime.TabIndex = 31;
            this.textBoxUserTime.TextChanged += new System.EventHandler(this.textBoxUserTime_TextChanged);
            this.textBoxUserTime.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxUserTime_Validating);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(123, 63);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 13);
            this.label14.TabIndex = 30;
            this.label14.Text = "3rd Pyro Channel";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(115, 36);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(96, 13);
            this.label13.TabIndex = 29;
            this.label13.Text = "Main Pyro Channel";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(101, 9);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(110, 13);
            this.label12.TabIndex = 28;
            this.label12.Text = "Apogee Pyro Channel";
            // 
            // cb3rdMode
            // 
            this.cb3rdMode.AllowDrop = true;
            this.cb3rdMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb3rdMode.FormattingEnabled = true;
            this.cb3rdMode.Items.AddRange(new object[] {
            "At Apogee (Accelerometer)",
            "At Low Altitude",
            "At Apogee (Barometric) [constant on]",
            "2nd Stage At Burnout",
            "2nd Stage With Vertical Check",
            "At Liftoff",
            "Pure Timer",
            "Output Disabled",
            "Custom"});
            this.cb3rdMode.Location = new System.Drawing.Point(223, 60);
            this.cb3rdMode.Name = "cb3rdMode";
            this.cb3rdMode.Size = new System.Drawing.Size(237, 21);
            this.cb3rdMode.TabIndex = 27;
            this.cb3rdMode.SelectedIndexChanged += new System.EventHandler(this.cb3rdMode_SelectedIndexChanged);
            // 
            // cbMainMode
            // 
            this.cbMainMode.AllowDrop = true;
            this.cbMainMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMainMode.FormattingEnabled = true;
            this.cbMainMode.Items.AddRange(new object[] {
            "At Apogee (Accelerometer)",
            "At Low Altitude",
            "At Apogee (Barometric) [constant on]",
            "2nd Stage At Burnout",
            "2nd Stage With Vertical Check",
            "At Liftoff",
            "Pure Timer",
            "Output Disabled",
            "Custom"});
            this.cbMainMode.Location = new System.Drawing.Point(223, 33);
            this.cbMainMode.Name = "cbMainMode";
            this.cbMainMode.Size = new System.Drawing.Size(237, 21);
            this.cbMainMode.TabIndex = 26;
            this.cbMainMode.SelectedIndexChanged += new System.EventHandler(this.cbMainMode_SelectedIndexChanged);
            // 
            // cbApogeeMode
            // 
            this.cbApogeeMode.AllowDrop = true;
            this.cbApogeeMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbApogeeMode.FormattingEnabled = true;
            this.cbApogeeMode.Items.AddRange(new object[] {
            "At Apogee (Accelerometer)",
            "At Low Altitude",
            "At Apogee (Barometric) [constant on]",
            "2nd Stage At Burnout",
            "2nd Stage With Vertical Check",
            "At Liftoff",
            "Pure Timer",
            "Output Disabled",
            "Custom"});
            this.cbApogeeMode.Location = new System.Drawing.Point(223, 6);
            this.cbApogeeMode.Name = "cbApogeeMode";
            this.cbApogeeMode.Size = new System.Drawing.Size(237, 21);
            this.cbApogeeMode.TabIndex = 15;
            this.cbApogeeMode.SelectedIndexChanged += new System.EventHandler(this.cbApogeeMode_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(66, 381);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(176, 13);
            this.label11.TabIndex = 25;
            this.label11.Text = "Hold the switch closed continuously";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(160, 354);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(82, 13);
            this.label10.TabIndex = 24;
            this.label10.Text = "Velocity < 0mph";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(148, 327);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(94, 13);
            this.label9.TabIndex = 23;
            this.label9.Text = "Velocity < 200mph";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(143, 300);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(103, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Pressure decreasing";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(143, 273);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(99, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Pressure increasing";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(126, 192);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(116, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Time > user timer value";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(126, 165);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(116, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Time < user timer value";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(113, 138);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(129, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Acceleration < 0 (burnout)";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.ck3rd11);
            this.groupBox4.Controls.Add(this.ck3rd10);
            this.groupBox4.Controls.Add(this.ck3rd9);
            this.groupBox4.Controls.Add(this.ck3rd8);
            this.groupBox4.Controls.Add(this.ck3rd7);
            this.groupBox4.Controls.Add(this.ck3rd6);
            this.groupBox4.Controls.Add(this.ck3rd5);
            this.groupBox4.Controls.Add(this.ck3rd4);
            this.groupBox4.Controls.Add(this.ck3rd3);
            this.groupBox4.Controls.Add(this.ck3rd2);
            this.groupBox4.Controls.Add(this.ck3rd1);
            this.groupBox4.Location = new System.Drawing.Point(391, 89);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(69, 316);
            this.groupBox4.TabIndex = 15;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "3rd";
            // 
            // ck3rd11
            // 
            this.ck3rd11.AutoSize = true;
            this.ck3rd11.Location = new System.Drawing.Point(25, 296);
            this.ck3rd11.Name = "ck3rd11";
            this.ck3rd11.Size = new System.Drawing.Size(15, 14);
            this.ck3rd11.TabIndex = 10;
            this.ck3rd11.UseVisualStyleBackColor = true;
            this.ck3rd11.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ck3rd10
            // 
            this.ck3rd10.AutoSize = true;
            this.ck3rd10.Location = new System.Drawing.Point(25, 269);
            this.ck3rd10.Name = "ck3rd10";
            this.ck3rd10.Size = new System.Drawing.Size(15, 14);
            this.ck3rd10.TabIndex = 9;
            this.ck3rd10.UseVisualStyleBackColor = true;
            this.ck3rd10.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ck3rd9
            // 
            this.ck3rd9.AutoSize = true;
            this.ck3rd9.Location = new System.Drawing.Point(25, 242);
            this.ck3rd9.Name = "ck3rd9";
            this.ck3rd9.Size = new System.Drawing.Size(15, 14);
            this.ck3rd9.TabIndex = 8;
            this.ck3rd9.UseVisualStyleBackColor = true;
            this.ck3rd9.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ck3rd8
            // 
            this.ck3rd8.AutoSize = true;
            this.ck3rd8.Location = new System.Drawing.Point(25, 215);
            this.ck3rd8.Name = "ck3rd8";
            this.ck3rd8.Size = new System.Drawing.Size(15, 14);
            this.ck3rd8.TabIndex = 7;
            this.ck3rd8.UseVisualStyleBackColor = true;
            this.ck3rd8.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ck3rd7
            // 
            this.ck3rd7.AutoSize = true;
            this.ck3rd7.Location = new System.Drawing.Point(25, 188);
            this.ck3rd7.Name = "ck3rd7";
            this.ck3rd7.Size = new System.Drawing.Size(15, 14);
            this.ck3rd7.TabIndex = 6;
            this.ck3rd7.UseVisualStyleBackColor = true;
            this.ck3rd7.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ck3rd6
            // 
            this.ck3rd6.AutoSize = true;
            this.ck3rd6.Location = new System.Drawing.Point(25, 161);
            this.ck3rd6.Name = "ck3rd6";
            this.ck3rd6.Size = new System.Drawing.Size(15, 14);
            this.ck3rd6.TabIndex = 5;
            this.ck3rd6.UseVisualStyleBackColor = true;
            this.ck3rd6.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ck3rd5
            // 
            this.ck3rd5.AutoSize = true;
            this.ck3rd5.Location = new System.Drawing.Point(25, 134);
            this.ck3rd5.Name = "ck3rd5";
            this.ck3rd5.Size = new System.Drawing.Size(15, 14);
            this.ck3rd5.TabIndex = 4;
            this.ck3rd5.UseVisualStyleBackColor = true;
            this.ck3rd5.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ck3rd4
            // 
            this.ck3rd4.AutoSize = true;
            this.ck3rd4.Location = new System.Drawing.Point(25, 107);
            this.ck3rd4.Name = "ck3rd4";
            this.ck3rd4.Size = new System.Drawing.Size(15, 14);
            this.ck3rd4.TabIndex = 3;
            this.ck3rd4.UseVisualStyleBackColor = true;
            this.ck3rd4.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ck3rd3
            // 
            this.ck3rd3.AutoSize = true;
            this.ck3rd3.Location = new System.Drawing.Point(25, 80);
            this.ck3rd3.Name = "ck3rd3";
            this.ck3rd3.Size = new System.Drawing.Size(15, 14);
            this.ck3rd3.TabIndex = 2;
            this.ck3rd3.UseVisualStyleBackColor = true;
            this.ck3rd3.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ck3rd2
            // 
            this.ck3rd2.AutoSize = true;
            this.ck3rd2.Location = new System.Drawing.Point(25, 53);
            this.ck3rd2.Name = "ck3rd2";
            this.ck3rd2.Size = new System.Drawing.Size(15, 14);
            this.ck3rd2.TabIndex = 1;
            this.ck3rd2.UseVisualStyleBackColor = true;
            this.ck3rd2.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ck3rd1
            // 
            this.ck3rd1.AutoSize = true;
            this.ck3rd1.Enabled = false;
            this.ck3rd1.Location = new System.Drawing.Point(25, 25);
            this.ck3rd1.Name = "ck3rd1";
            this.ck3rd1.Size = new System.Drawing.Size(15, 14);
            this.ck3rd1.TabIndex = 0;
            this.ck3rd1.UseVisualStyleBackColor = true;
            this.ck3rd1.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ckMain11);
            this.groupBox3.Controls.Add(this.ckMain10);
            this.groupBox3.Controls.Add(this.ckMain9);
            this.groupBox3.Controls.Add(this.ckMain8);
            this.groupBox3.Controls.Add(this.ckMain7);
            this.groupBox3.Controls.Add(this.ckMain6);
            this.groupBox3.Controls.Add(this.ckMain5);
            this.groupBox3.Controls.Add(this.ckMain4);
            this.groupBox3.Controls.Add(this.ckMain3);
            this.groupBox3.Controls.Add(this.ckMain2);
            this.groupBox3.Controls.Add(this.ckMain1);
            this.groupBox3.Location = new System.Drawing.Point(316, 89);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(69, 316);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Main";
            // 
            // ckMain11
            // 
            this.ckMain11.AutoSize = true;
            this.ckMain11.Location = new System.Drawing.Point(26, 296);
            this.ckMain11.Name = "ckMain11";
            this.ckMain11.Size = new System.Drawing.Size(15, 14);
            this.ckMain11.TabIndex = 10;
            this.ckMain11.UseVisualStyleBackColor = true;
            this.ckMain11.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckMain10
            // 
            this.ckMain10.AutoSize = true;
            this.ckMain10.Location = new System.Drawing.Point(26, 269);
            this.ckMain10.Name = "ckMain10";
            this.ckMain10.Size = new System.Drawing.Size(15, 14);
            this.ckMain10.TabIndex = 9;
            this.ckMain10.UseVisualStyleBackColor = true;
            this.ckMain10.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckMain9
            // 
            this.ckMain9.AutoSize = true;
            this.ckMain9.Location = new System.Drawing.Point(26, 242);
            this.ckMain9.Name = "ckMain9";
            this.ckMain9.Size = new System.Drawing.Size(15, 14);
            this.ckMain9.TabIndex = 8;
            this.ckMain9.UseVisualStyleBackColor = true;
            this.ckMain9.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckMain8
            // 
            this.ckMain8.AutoSize = true;
            this.ckMain8.Location = new System.Drawing.Point(26, 215);
            this.ckMain8.Name = "ckMain8";
            this.ckMain8.Size = new System.Drawing.Size(15, 14);
            this.ckMain8.TabIndex = 7;
            this.ckMain8.UseVisualStyleBackColor = true;
            this.ckMain8.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckMain7
            // 
            this.ckMain7.AutoSize = true;
            this.ckMain7.Location = new System.Drawing.Point(26, 188);
            this.ckMain7.Name = "ckMain7";
            this.ckMain7.Size = new System.Drawing.Size(15, 14);
            this.ckMain7.TabIndex = 6;
            this.ckMain7.UseVisualStyleBackColor = true;
            this.ckMain7.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckMain6
            // 
            this.ckMain6.AutoSize = true;
            this.ckMain6.Location = new System.Drawing.Point(26, 161);
            this.ckMain6.Name = "ckMain6";
            this.ckMain6.Size = new System.Drawing.Size(15, 14);
            this.ckMain6.TabIndex = 5;
            this.ckMain6.UseVisualStyleBackColor = true;
            this.ckMain6.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckMain5
            // 
            this.ckMain5.AutoSize = true;
            this.ckMain5.Location = new System.Drawing.Point(26, 134);
            this.ckMain5.Name = "ckMain5";
            this.ckMain5.Size = new System.Drawing.Size(15, 14);
            this.ckMain5.TabIndex = 4;
            this.ckMain5.UseVisualStyleBackColor = true;
            this.ckMain5.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckMain4
            // 
            this.ckMain4.AutoSize = true;
            this.ckMain4.Location = new System.Drawing.Point(26, 107);
            this.ckMain4.Name = "ckMain4";
            this.ckMain4.Size = new System.Drawing.Size(15, 14);
            this.ckMain4.TabIndex = 3;
            this.ckMain4.UseVisualStyleBackColor = true;
            this.ckMain4.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckMain3
            // 
            this.ckMain3.AutoSize = true;
            this.ckMain3.Location = new System.Drawing.Point(26, 80);
            this.ckMain3.Name = "ckMain3";
            this.ckMain3.Size = new System.Drawing.Size(15, 14);
            this.ckMain3.TabIndex = 2;
            this.ckMain3.UseVisualStyleBackColor = true;
            this.ckMain3.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckMain2
            // 
            this.ckMain2.AutoSize = true;
            this.ckMain2.Location = new System.Drawing.Point(26, 53);
            this.ckMain2.Name = "ckMain2";
            this.ckMain2.Size = new System.Drawing.Size(15, 14);
            this.ckMain2.TabIndex = 1;
            this.ckMain2.UseVisualStyleBackColor = true;
            this.ckMain2.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckMain1
            // 
            this.ckMain1.AutoSize = true;
            this.ckMain1.Enabled = false;
            this.ckMain1.Location = new System.Drawing.Point(26, 25);
            this.ckMain1.Name = "ckMain1";
            this.ckMain1.Size = new System.Drawing.Size(15, 14);
            this.ckMain1.TabIndex = 0;
            this.ckMain1.UseVisualStyleBackColor = true;
            this.ckMain1.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(114, 111);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Lift off detected (required)";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ckApogee6);
            this.groupBox2.Controls.Add(this.ckApogee5);
            this.groupBox2.Controls.Add(this.ckApogee4);
            this.groupBox2.Controls.Add(this.ckApogee3);
            this.groupBox2.Controls.Add(this.ckApogee11);
            this.groupBox2.Controls.Add(this.ckApogee10);
            this.groupBox2.Controls.Add(this.ckApogee9);
            this.groupBox2.Controls.Add(this.ckApogee8);
            this.groupBox2.Controls.Add(this.ckApogee7);
            this.groupBox2.Controls.Add(this.ckApogee2);
            this.groupBox2.Controls.Add(this.ckApogee1);
            this.groupBox2.Location = new System.Drawing.Point(248, 89);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(62, 316);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Apogee";
            // 
            // ckApogee6
            // 
            this.ckApogee6.AutoSize = true;
            this.ckApogee6.Location = new System.Drawing.Point(23, 161);
            this.ckApogee6.Name = "ckApogee6";
            this.ckApogee6.Size = new System.Drawing.Size(15, 14);
            this.ckApogee6.TabIndex = 20;
            this.ckApogee6.UseVisualStyleBackColor = true;
            this.ckApogee6.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckApogee5
            // 
            this.ckApogee5.AutoSize = true;
            this.ckApogee5.Location = new System.Drawing.Point(23, 134);
            this.ckApogee5.Name = "ckApogee5";
            this.ckApogee5.Size = new System.Drawing.Size(15, 14);
            this.ckApogee5.TabIndex = 19;
            this.ckApogee5.UseVisualStyleBackColor = true;
            this.ckApogee5.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckApogee4
            // 
            this.ckApogee4.AutoSize = true;
            this.ckApogee4.Location = new System.Drawing.Point(23, 107);
            this.ckApogee4.Name = "ckApogee4";
            this.ckApogee4.Size = new System.Drawing.Size(15, 14);
            this.ckApogee4.TabIndex = 18;
            this.ckApogee4.UseVisualStyleBackColor = true;
            this.ckApogee4.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckApogee3
            // 
            this.ckApogee3.AutoSize = true;
            this.ckApogee3.Location = new System.Drawing.Point(23, 80);
            this.ckApogee3.Name = "ckApogee3";
            this.ckApogee3.Size = new System.Drawing.Size(15, 14);
            this.ckApogee3.TabIndex = 17;
            this.ckApogee3.UseVisualStyleBackColor = true;
            this.ckApogee3.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckApogee11
            // 
            this.ckApogee11.AutoSize = true;
            this.ckApogee11.Location = new System.Drawing.Point(23, 296);
            this.ckApogee11.Name = "ckApogee11";
            this.ckApogee11.Size = new System.Drawing.Size(15, 14);
            this.ckApogee11.TabIndex = 25;
            this.ckApogee11.UseVisualStyleBackColor = true;
            this.ckApogee11.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckApogee10
            // 
            this.ckApogee10.AutoSize = true;
            this.ckApogee10.Location = new System.Drawing.Point(23, 269);
            this.ckApogee10.Name = "ckApogee10";
            this.ckApogee10.Size = new System.Drawing.Size(15, 14);
            this.ckApogee10.TabIndex = 24;
            this.ckApogee10.UseVisualStyleBackColor = true;
            this.ckApogee10.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckApogee9
            // 
            this.ckApogee9.AutoSize = true;
            this.ckApogee9.Location = new System.Drawing.Point(23, 242);
            this.ckApogee9.Name = "ckApogee9";
            this.ckApogee9.Size = new System.Drawing.Size(15, 14);
            this.ckApogee9.TabIndex = 23;
            this.ckApogee9.UseVisualStyleBackColor = true;
            this.ckApogee9.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckApogee8
            // 
            this.ckApogee8.AutoSize = true;
            this.ckApogee8.Location = new System.Drawing.Point(23, 215);
            this.ckApogee8.Name = "ckApogee8";
            this.ckApogee8.Size = new System.Drawing.Size(15, 14);
            this.ckApogee8.TabIndex = 22;
            this.ckApogee8.UseVisualStyleBackColor = true;
            this.ckApogee8.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckApogee7
            // 
            this.ckApogee7.AutoSize = true;
            this.ckApogee7.Location = new System.Drawing.Point(23, 188);
            this.ckApogee7.Name = "ckApogee7";
            this.ckApogee7.Size = new System.Drawing.Size(15, 14);
            this.ckApogee7.TabIndex = 21;
            this.ckApogee7.UseVisualStyleBackColor = true;
            this.ckApogee7.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckApogee2
            // 
            this.ckApogee2.AutoSize = true;
            this.ckApogee2.Location = new System.Drawing.Point(23, 53);
            this.ckApogee2.Name = "ckApogee2";
            this.ckApogee2.Size = new System.Drawing.Size(15, 14);
            this.ckApogee2.TabIndex = 16;
            this.ckApogee2.UseVisualStyleBackColor = true;
            this.ckApogee2.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // ckApogee1
            // 
            this.ckApogee1.AutoSize = true;
            this.ckApogee1.Enabled = false;
            this.ckApogee1.Location = new System.Drawing.Point(23, 25);
            this.ckApogee1.Name = "ckApogee1";
            this.ckApogee1.Size = new System.Drawing.Size(15, 14);
            this.ckApogee1.TabIndex = 15;
            this.ckApogee1.UseVisualStyleBackColor = true;
            this.ckApogee1.CheckedChanged += new System.EventHandler(this.ckApogee1_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label17);
            this.groupBox5.Location = new System.Drawing.Point(40, 154);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(526, 57);
            this.groupBox5.TabIndex = 34;
            this.groupBox5.TabStop = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(423, 25);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(30, 13);
            this.label17.TabIndex = 0;
            this.label17.Text = "Time";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Controls.Add(this.label6);
            this.groupBox6.Controls.Add(this.label5);
            this.groupBox6.Location = new System.Drawing.Point(40, 208);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(526, 63);
            this.groupBox6.TabIndex = 35;
            this.groupBox6.TabStop = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(425, 16);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(30, 13);
            this.label16.TabIndex = 1;
            this.label16.Text = "Hgt1";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(425, 43);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(30, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Hgt2";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(75, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(127, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "Height Above Pad > hgt2";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(73, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(129, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Height Above Pad < Hgt1";
            // 
            // tabPageStatus
            // 
            this.tabPageStatus.Controls.Add(this.textBoxWait);
            this.tabPageStatus.Controls.Add(this.textBoxLive);
            this.tabPageStatus.Controls.Add(this.groupBox11);
            this.tabPageStatus.Controls.Add(this.groupBox10);
            this.tabPageStatus.Controls.Add(this.groupBox12);
            this.tabPageStatus.Location = new System.Drawing.Point(4, 4);
            this.tabPageStatus.Name = "tabPageStatus";
            this.tabPageStatus.Size = new System.Drawing.Size(628, 505);
            this.tabPageStatus.TabIndex = 4;
            this.tabPageStatus.Text = "Status";
            this.tabPageStatus.UseVisualStyleBackColor = true;
            this.tabPageStatus.Click += new System.EventHandler(this.tabPageStatus_Click);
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
            this.textBoxWait.Size = new System.Drawing.Size(595, 20);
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
            this.textBoxLive.Size = new System.Drawing.Size(628, 217);
            this.textBoxLive.TabIndex = 5;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.textBoxAvgBarometricAlt);
            this.groupBox11.Controls.Add(this.textBoxAvgBarometricAtm);
            this.groupBox11.Controls.Add(this.textBoxAvgLateralGs);
            this.groupBox11.Controls.Add(this.textBoxAvgAxialGs);
            this.groupBox11.Controls.Add(this.textBoxAvgTemperature);
            this.groupBox11.Controls.Add(this.textBoxLiveBaroAlt);
            this.groupBox11.Controls.Add(this.label52);
            this.groupBox11.Controls.Add(this.textBoxLiveBaroAtm);
            this.groupBox11.Controls.Add(this.label51);
            this.groupBox11.Controls.Add(this.textBoxLiveLateralGs);
            this.groupBox11.Controls.Add(this.label50);
            this.groupBox11.Controls.Add(this.textBoxLiveAxialGs);
            this.groupBox11.Controls.Add(this.label49);
            this.groupBox11.Controls.Add(this.textBoxLiveTemperature);
            this.groupBox11.Controls.Add(this.label48);
            this.groupBox11.Controls.Add(this.groupBox13);
            this.groupBox11.Location = new System.Drawing.Point(386, 315);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(228, 187);
            this.groupBox11.TabIndex = 3;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Live Data";
            // 
            // textBoxAvgBarometricAlt
            // 
            this.textBoxAvgBarometricAlt.Location = new System.Drawing.Point(162, 152);
            this.textBoxAvgBarometricAlt.Name = "textBoxAvgBarometricAlt";
            this.textBoxAvgBarometricAlt.ReadOnly = true;
            this.textBoxAvgBarometricAlt.Size = new System.Drawing.Size(45, 20);
            this.textBoxAvgBarometricAlt.TabIndex = 14;
            // 
            // textBoxAvgBarometricAtm
            // 
            this.textBoxAvgBarometricAtm.Location = new System.Drawing.Point(162, 123);
            this.textBoxAvgBarometricAtm.Name = "textBoxAvgBarometricAtm";
            this.textBoxAvgBarometricAtm.ReadOnly = true;
            this.textBoxAvgBarometricAtm.Size = new System.Drawing.Size(45, 20);
            this.textBoxAvgBarometricAtm.TabIndex = 13;
            // 
            // textBoxAvgLateralGs
            // 
            this.textBoxAvgLateralGs.Location = new System.Drawing.Point(162, 94);
            this.textBoxAvgLateralGs.Name = "textBoxAvgLateralGs";
            this.textBoxAvgLateralGs.ReadOnly = true;
            this.textBoxAvgLateralGs.Size = new System.Drawing.Size(45, 20);
            this.textBoxAvgLateralGs.TabIndex = 12;
            // 
            // textBoxAvgAxialGs
            // 
            this.textBoxAvgAxialGs.Location = new System.Drawing.Point(162, 65);
            this.textBoxAvgAxialGs.Name = "textBoxAvgAxialGs";
            this.textBoxAvgAxialGs.ReadOnly = true;
            this.textBoxAvgAxialGs.Size = new System.Drawing.Size(45, 20);
            this.textBoxAvgAxialGs.TabIndex = 11;
            // 
            // textBoxAvgTemperature
            // 
            this.textBoxAvgTemperature.Location = new System.Drawing.Point(162, 36);
            this.textBoxAvgTemperature.Name = "textBoxAvgTemperature";
            this.textBoxAvgTemperature.ReadOnly = true;
            this.textBoxAvgTemperature.Size = new System.Drawing.Size(45, 20);
            this.textBoxAvgTemperature.TabIndex = 10;
            // 
            // textBoxLiveBaroAlt
            // 
            this.textBoxLiveBaroAlt.Location = new System.Drawing.Point(91, 152);
            this.textBoxLiveBaroAlt.Name = "textBoxLiveBaroAlt";
            this.textBoxLiveBaroAlt.ReadOnly = true;
            this.textBoxLiveBaroAlt.Size = new System.Drawing.Size(45, 20);
            this.textBoxLiveBaroAlt.TabIndex = 9;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(7, 155);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(72, 13);
            this.label52.TabIndex = 8;
            this.label52.Text = "Barometric Alt";
            // 
            // textBoxLiveBaroAtm
            // 
            this.textBoxLiveBaroAtm.Location = new System.Drawing.Point(91, 123);
            this.textBoxLiveBaroAtm.Name = "textBoxLiveBaroAtm";
            this.textBoxLiveBaroAtm.ReadOnly = true;
            this.textBoxLiveBaroAtm.Size = new System.Drawing.Size(45, 20);
            this.textBoxLiveBaroAtm.TabIndex = 7;
            this.textBoxLiveBaroAtm.TextChanged += new System.EventHandler(this.textBox4_TextChanged);
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(7, 126);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(78, 13);
            this.label51.TabIndex = 6;
            this.label51.Text = "Barometric Atm";
            // 
            // textBoxLiveLateralGs
            // 
            this.textBoxLiveLateralGs.Location = new System.Drawing.Point(91, 94);
            this.textBoxLiveLateralGs.Name = "textBoxLiveLateralGs";
            this.textBoxLiveLateralGs.ReadOnly = true;
            this.textBoxLiveLateralGs.Size = new System.Drawing.Size(45, 20);
            this.textBoxLiveLateralGs.TabIndex = 5;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(30, 97);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(55, 13);
            this.label50.TabIndex = 4;
            this.label50.Text = "Lateral Gs";
            // 
            // textBoxLiveAxialGs
            // 
            this.textBoxLiveAxialGs.Location = new System.Drawing.Point(91, 65);
            this.textBoxLiveAxialGs.Name = "textBoxLiveAxialGs";
            this.textBoxLiveAxialGs.ReadOnly = true;
            this.textBoxLiveAxialGs.Size = new System.Drawing.Size(45, 20);
            this.textBoxLiveAxialGs.TabIndex = 3;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(40, 68);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(45, 13);
            this.label49.TabIndex = 2;
            this.label49.Text = "Axial Gs";
            // 
            // textBoxLiveTemperature
            // 
            this.textBoxLiveTemperature.Location = new System.Drawing.Point(91, 36);
            this.textBoxLiveTemperature.Name = "textBoxLiveTemperature";
            this.textBoxLiveTemperature.ReadOnly = true;
            this.textBoxLiveTemperature.Size = new System.Drawing.Size(45, 20);
            this.textBoxLiveTemperature.TabIndex = 1;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(18, 39);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(67, 13);
            this.label48.TabIndex = 0;
            this.label48.Text = "Temperature";
            // 
            // groupBox13
            // 
            this.groupBox13.Location = new System.Drawing.Point(150, 19);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(72, 162);
            this.groupBox13.TabIndex = 15;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Filtered";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.lblFlight5);
            this.groupBox10.Controls.Add(this.btnErase5);
            this.groupBox10.Controls.Add(this.btnDownload5);
            this.groupBox10.Controls.Add(this.lblFlight4);
            this.groupBox10.Controls.Add(this.btnErase4);
            this.groupBox10.Controls.Add(this.btnDownload4);
            this.groupBox10.Controls.Add(this.lblFlight3);
            this.groupBox10.Controls.Add(this.btnErase3);
            this.groupBox10.Controls.Add(this.btnDownload3);
            this.groupBox10.Controls.Add(this.lblFlight2);
            this.groupBox10.Controls.Add(this.btnErase2);
            this.groupBox10.Controls.Add(this.btnDownload2);
            this.groupBox10.Controls.Add(this.lblFlight1);
            this.groupBox10.Controls.Add(this.btnErase1);
            this.groupBox10.Controls.Add(this.btnDownload1);
            this.groupBox10.Location = new System.Drawing.Point(8, 315);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(285, 187);
            this.groupBox10.TabIndex = 2;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Flight Data";
            // 
            // lblFlight5
            // 
            this.lblFlight5.AutoSize = true;
            this.lblFlight5.Location = new System.Drawing.Point(19, 140);
            this.lblFlight5.Name = "lblFlight5";
            this.lblFlight5.Size = new System.Drawing.Size(74, 13);
            this.lblFlight5.TabIndex = 15;
            this.lblFlight5.Text = "Flight #5 Data";
            // 
            // btnErase5
            // 
            this.btnErase5.Location = new System.Drawing.Point(189, 135);
            this.btnErase5.Name = "btnErase5";
            this.btnErase5.Size = new System.Drawing.Size(75, 23);
            this.btnErase5.TabIndex = 14;
            this.btnErase5.Text = "Erase...";
            this.btnErase5.UseVisualStyleBackColor = true;
            this.btnErase5.Click += new System.EventHandler(this.btnErase5_Click);
            // 
            // btnDownload5
            // 
            this.btnDownload5.Location = new System.Drawing.Point(99, 135);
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
            this.lblFlight4.Location = new System.Drawing.Point(19, 111);
            this.lblFlight4.Name = "lblFlight4";
            this.lblFlight4.Size = new System.Drawing.Size(74, 13);
            this.lblFlight4.TabIndex = 12;
            this.lblFlight4.Text = "Flight #4 Data";
            // 
            // btnErase4
            // 
            this.btnErase4.Location = new System.Drawing.Point(189, 106);
            this.btnErase4.Name = "btnErase4";
            this.btnErase4.Size = new System.Drawing.Size(75, 23);
            this.btnErase4.TabIndex = 11;
            this.btnErase4.Text = "Erase...";
            this.btnErase4.UseVisualStyleBackColor = true;
            this.btnErase4.Click += new System.EventHandler(this.btnErase4_Click);
            // 
            // btnDownload4
            // 
            this.btnDownload4.Location = new System.Drawing.Point(99, 106);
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
            this.lblFlight3.Location = new System.Drawing.Point(19, 82);
            this.lblFlight3.Name = "lblFlight3";
            this.lblFlight3.Size = new System.Drawing.Size(74, 13);
            this.lblFlight3.TabIndex = 9;
            this.lblFlight3.Text = "Flight #3 Data";
            // 
            // btnErase3
            // 
            this.btnErase3.Location = new System.Drawing.Point(189, 77);
            this.btnErase3.Name = "btnErase3";
            this.btnErase3.Size = new System.Drawing.Size(75, 23);
            this.btnErase3.TabIndex = 8;
            this.btnErase3.Text = "Erase...";
            this.btnErase3.UseVisualStyleBackColor = true;
            this.btnErase3.Click += new System.EventHandler(this.btnErase3_Click);
            // 
            // btnDownload3
            // 
            this.btnDownload3.Location = new System.Drawing.Point(99, 77);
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
            this.lblFlight2.Location = new System.Drawing.Point(19, 53);
            this.lblFlight2.Name = "lblFlight2";
            this.lblFlight2.Size = new System.Drawing.Size(74, 13);
            this.lblFlight2.TabIndex = 6;
            this.lblFlight2.Text = "Flight #2 Data";
            // 
            // btnErase2
            // 
            this.btnErase2.Location = new System.Drawing.Point(189, 48);
            this.btnErase2.Name = "btnErase2";
            this.btnErase2.Size = new System.Drawing.Size(75, 23);
            this.btnErase2.TabIndex = 5;
            this.btnErase2.Text = "Erase...";
            this.btnErase2.UseVisualStyleBackColor = true;
            this.btnErase2.Click += new System.EventHandler(this.btnErase2_Click);
            // 
            // btnDownload2
            // 
            this.btnDownload2.Location = new System.Drawing.Point(99, 48);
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
            this.lblFlight1.Location = new System.Drawing.Point(19, 24);
            this.lblFlight1.Name = "lblFlight1";
            this.lblFlight1.Size = new System.Drawing.Size(74, 13);
            this.lblFlight1.TabIndex = 3;
            this.lblFlight1.Text = "Flight #1 Data";
            // 
            // btnErase1
            // 
            this.btnErase1.Location = new System.Drawing.Point(189, 19);
            this.btnErase1.Name = "btnErase1";
            this.btnErase1.Size = new System.Drawing.Size(75, 23);
            this.btnErase1.TabIndex = 1;
            this.btnErase1.Text = "Erase...";
            this.btnErase1.UseVisualStyleBackColor = true;
            this.btnErase1.Click += new System.EventHandler(this.btnErase1_Click);
            // 
            // btnDownload1
            // 
            this.btnDownload1.Location = new System.Drawing.Point(99, 19);
            this.btnDownload1.Name = "btnDownload1";
            this.btnDownload1.Size = new System.Drawing.Size(75, 23);
            this.btnDownload1.TabIndex = 0;
            this.btnDownload1.Text = "Download...";
            this.btnDownload1.UseVisualStyleBackColor = true;
            this.btnDownload1.Click += new System.EventHandler(this.btnDownload1_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.textBoxCaptureFile);
            this.groupBox12.Controls.Add(this.button12);
            this.groupBox12.Location = new System.Drawing.Point(8, 223);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(612, 86);
            this.groupBox12.TabIndex = 12;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Live Data";
            // 
            // textBoxCaptureFile
            // 
            this.textBoxCaptureFile.Location = new System.Drawing.Point(116, 52);
            this.textBoxCaptureFile.Name = "textBoxCaptureFile";
            this.textBoxCaptureFile.ReadOnly = true;
            this.textBoxCaptureFile.Size = new System.Drawing.Size(490, 20);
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
            this.tabCfg.Controls.Add(this.tabPageCfg);
            this.tabCfg.Controls.Add(this.tabPageProg);
            this.tabCfg.Controls.Add(this.tabPageCal);
            this.tabCfg.Controls.Add(this.tabPageRaw);
            this.tabCfg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCfg.Location = new System.Drawing.Point(0, 0);
            this.tabCfg.Name = "tabCfg";
            this.tabCfg.SelectedIndex = 0;
            this.tabCfg.Size = new System.Drawing.Size(636, 531);
            this.tabCfg.TabIndex = 0;
            this.tabCfg.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCfg_Selecting);
            // 
            // parrotDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 531);
            this.Controls.Add(this.tabCfg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "parrotDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Parrot Configuration";
            this.Load += new System.EventHandler(this.cfgDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.cfgDialog_FormClosing);
            this.tabPageRaw.ResumeLayout(false);
            this.tabPageRaw.PerformLayout();
            this.tabPageCal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridCal)).EndInit();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.tabPageProg.ResumeLayout(false);
            this.tabPageProg.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tabPageCfg.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.tabPageStatus.ResumeLayout(false);
            this.tabPageStatus.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.tabCfg.ResumeLayout(false);
            this.ResumeLayout(false);

        }


    }
}

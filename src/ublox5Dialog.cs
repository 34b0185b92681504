/*
 * Shows and logs the text lines that a native altimeter library reads from a serial port, and
 * sorts the GPS NMEA sentences among them into tabs. Each constructor runs InitializeComponent and
 * then InitializeThis. InitializeThis creates the two maps, opens the desktop log, registers the
 * form with the shared window list, saves the port choice to the INI settings and opens the
 * altimeter with the handles of this form's text boxes. The library then posts each line back as a
 * window message, which WndProc writes to the log and the live box. WndProc also gives each new
 * "$GP" sentence code its own Messages tab and fills the latitude, longitude and time boxes from
 * GLL sentences. On closing, the form closes the altimeter handle and the log, and tells the
 * window list.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Linq;
namespace Parrot1
{
	public class ublox5Dialog : System.Windows.Forms.Form

	{
		/// <summary>
		/// The entry points are C++ decorated export names and must match the exports of
		/// Altimeter.dll and RocketFlight.dll exactly. Only the GetINI overloads and FreeMessage
		/// declare Cdecl; the rest use the default calling convention.
		/// </summary>
		[DllImport("Altimeter.dll", EntryPoint = "?OpenAltimeter@@YGPAHPAD0PAUHWND__@@11@Z")]
		static extern IntPtr OpenAltimeter(string altType, string comPort, IntPtr hWndLive, IntPtr hWndStatus, IntPtr hWndParent) ; 
		[DllImport("Altimeter.dll", EntryPoint = "?WriteCommand@@YG_NPAHPAD@Z")]
		static extern bool WriteCommand(IntPtr altimeter, string command) ; 
		[DllImport("Altimeter.dll", EntryPoint = "?CloseAltimeter@@YGXPAH@Z")]
		static extern void CloseAltimeter(IntPtr altimeter) ; 
		[DllImport("Altimeter.dll", EntryPoint = "?SimulateDownload@@YGXPAHPAD@Z")]
		static extern void SimulateDownload(IntPtr altimeter, string filename) ; 
		[DllImport("Altimeter.dll", EntryPoint = "?IsConsoleAllocated@@YG_NXZ")]
		static extern bool IsConsoleAllocated() ;
		[DllImport("RocketFlight.dll", EntryPoint = "?BaroFt@@YGMM@Z")]
		static extern float BaroFt(float atm) ;
		[DllImport("RocketFlight.dll", EntryPoint = "?BaroFt@@YGMMM@Z")]
		static extern float BaroFt(float atm, float temperature) ;
		[DllImport("RocketFlight.dll", EntryPoint = "?SetINI@@YGXPAD00@Z")]
		static extern void SetINI(string section, string name, string value) ;
		[DllImport("RocketFlight.dll", EntryPoint = "?GetINI@@YAPADPAD0@Z", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr GetINI(string section, string name) ;
		[DllImport("RocketFlight.dll", EntryPoint = "?GetINI@@YAPADPAD00@Z", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr GetINI(string file, string section, string name) ;

		[DllImport("RocketFlight.dll", EntryPoint = "FreeMessage", CallingConvention = CallingConvention.Cdecl)]
		static extern void FreeMessage(IntPtr ptr) ;

		[DllImport("Altimeter.dll", EntryPoint = "?WriteCommandImmediate@@YG_NPAHPAD@Z")]
		static extern bool WriteCommandImmediate(IntPtr altimeter, string command) ;
	
		/// <summary>
		/// Keyed by the six-character sentence code, such as "$GPGLL". It gets one entry per
		/// Messages tab, added the first time that code arrives.
		/// </summary>
		private Dictionary<String, nmeaMessage> nmeaMessageMap ;
		/// <summary>
		/// Uses the same key as nmeaMessageMap, but holds only codes that were given a State tab
		/// with a grid, which in this code means GLL only.
		/// </summary>
		private Dictionary<String, nmeaMessage> nmeaStateMap ;
		/// <summary>
		/// Set by OpenAltimeter and passed to CloseAltimeter when the form closes. It stays zero
		/// when InitializeThis gets an empty port name.
		/// </summary>
		private IntPtr altimeter ;

		StreamWriter sw;

		bool stopDownload ;
		bool comIgnore ;
		int flightNum ;
		int flightStarted ;
		bool confirmWaitZero ;
		bool confirmWaitMode ;
		double lastReadTime ;
		/// <summary>
		/// Of these modes, this code only ever assigns initMode, as the default, and waitMode, once
		/// a port is opened.
		/// </summary>
		enum readMode {
			initMode,
			waitMode,
			cfgRead,
			cfgWrite,
			flightCheck,
			flightRead,
			flightErase
		}

		readMode rMode = readMode.initMode ; 
		private bool readModeActive = false ;
		private int numReads ;
		private bool didClose = false ;
		private string componentType ;

		private string captureFileName ;
		private StreamWriter captureStream ;
		private float lastCaptureTime ;


		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.TextBox textBoxLive;
		private System.Windows.Forms.TabControl tabCfg;
		private System.Windows.Forms.TabPage tabPageStatus;
		private System.Windows.Forms.TabPage tabPageMessages;
		private System.Windows.Forms.TabControl tabControlMessages;
		private System.Windows.Forms.TabPage tabPageState;
		private System.Windows.Forms.TabControl tabControlState;
		private System.Windows.Forms.TextBox textBoxLong;
		private System.Windows.Forms.TextBox textBoxLat;
		private System.Windows.Forms.TextBox textBoxWait;
		private System.Windows.Forms.TextBox textBoxTime;



		public ublox5Dialog()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();

		}
		/// <summary>
		/// The description is appended after InitializeThis has run, because that method may
		/// replace the title with the port name. For example, port "COM3" with description "GPS"
		/// gives the title "COM3 [GPS]".
		/// </summary>
		public ublox5Dialog(string comPortDesc, string comPortName)
		{
		
			InitializeComponent();

			InitializeThis(comPortDesc, comPortName) ;

			if (comPortDesc.Length > 0)
			{
				this.Text = this.Text + " [" + comPortDesc + "]";
			}

		}
		/// <summary>
		/// For example, type "ublox5", port "COM3" and description "USB" give the title "COM3
		/// [ublox5] [USB]".
		/// </summary>
		public ublox5Dialog(string comPortName, string comPortDesc, string altimeterType)
		{
		
			InitializeComponent();

			InitializeThis(altimeterType, comPortName) ;
			
			if (altimeterType.Length > 0)
			{
				this.Text = this.Text + " [" + altimeterType + "]";
			}
			if (comPortDesc.Length > 0)
			{
				this.Text = this.Text + " [" + comPortDesc + "]";
			}

		}
		/// <summary>
		/// Must run after InitializeComponent, because it reads textBoxLive, textBoxWait and the
		/// form's Handle.
		/// </summary>
		public void InitializeThis(string altType, string comPortName)
		{
			nmeaMessageMap = new Dictionary<String, nmeaMessage>() ;
			nmeaStateMap = new Dictionary<String, nmeaMessage>() ;

			string wTitle = "Altimeter: " + altType + " on " + comPortName ;

			// The log, in the user's desktop folder, is opened in append mode and stays open for the
			// life of the form. Every line received in WndProc is written to it. Where it cannot be
			// written, the lines go nowhere.
			try
			{
				sw = new StreamWriter(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "nmeaLog.txt"), true) ;
			}
			catch (Exception)
			{
				sw = new StreamWriter(Stream.Null) ;
			}

			// When the shared window list is hidden, it is placed near the right edge of the top
			// form, and dlgParm is placed below it. This form is then added to the list and
			// selected.
			if (Form1.dlgWind != null)
			{
				if (!Form1.dlgWind.Visible)
				{
					Point pt = new Point();
					pt.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgWind.Width - Form1.topForm.Width/50;
					pt.Y = Form1.topForm.Location.Y + Form1.topForm.Height/20;
					pt = this.PointToScreen(pt);
					Form1.dlgWind.Location = pt ;
					Form1.dlgWind.Visible = true ;
					pt.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgParm.Width - Form1.topForm.Width/50;
					pt.Y += Form1.dlgWind.Height + Form1.topForm.Height/20;
					Form1.dlgParm.Location = pt ;
				}
				Form1.dlgWind.listBoxWindows.Items.Add(wTitle);
				Form1.dlgWind.formList.Add(this);
				Form1.dlgWind.SelectLast();
			}

			this.componentType = altType;

			didClose = false ;

			// With an empty port name nothing is opened. The altimeter handle stays zero, and
			// rMode stays initMode.
			if (comPortName.Length > 0)
			{
				// The third call records the altimeter type under the port name, so that each port
				// keeps the type last used on it.
				SetINI("Altimeter", "LastCOMPort", comPortName) ;
				SetINI("Altimeter", "LastAltimeter", altType) ;
				SetINI("LastAltimeter", comPortName, altType) ;

				this.Text = comPortName ;

				rMode = readMode.waitMode ;

				textBoxLive.Text = "Checking status of altimeter on Port " + comPortName + "...\r\n" ;
				// The library gets the handles of textBoxWait and textBoxLive and of this form.
				// Its lines come back to this form as the messages handled in WndProc.
				altimeter = OpenAltimeter(altType, comPortName, textBoxWait.Handle, textBoxLive.Handle, Handle ) ;

				comIgnore = false ;
			}

		}

		protected override void WndProc(ref Message m)
		{
			// Message 0x401 (WM_USER + 1) carries one ANSI text line from the native altimeter
			// library in LParam. It is handled here and never passed to the base WndProc, so the
			// default handling never sees it.
			// Mono's own mouse-enter message is also 0x401, with the previous message's LParam; the
			// driver marks its lines with WParam 0x414C54.
			if (m.Msg == 0x401 && m.WParam == (IntPtr)0x414C54)
			{
				m.Result = IntPtr.Zero ;
				String s = Marshal.PtrToStringAnsi(m.LParam);
				sw.WriteLine(s) ;
				textBoxLive.AppendText(s + "\r\n");
				// A line is sorted only if it starts with "$GP" and has at least six characters.
				// Those first six characters become the code; for example, "$GPGLL,4916.45,N,..."
				// gives "$GPGLL".
				if (s.Length >= 6 && s.Substring(0,3) == "$GP")
				{
					string[] delimiters = new string[] {",", " "} ;
					// Empty entries are kept, so every field stays at a fixed index even when it
					// is blank. For example, ",," yields an empty string in between.
					string[] split = s.Split(delimiters, StringSplitOptions.None);
					string messageCode = s.Substring(0, 6) ;
					TextBox tb ;
					DataGrid g ;
					nmeaMessage nm ;

					// A new tab is always added at the end of the collection, so index Count - 1
					// below refers to the page just created.
					if (!(nmeaMessageMap.ContainsKey(messageCode)))
					{
						tabControlMessages.TabPages.Add(messageCode) ;
						tb = new TextBox() ;
						tb.ScrollBars = ScrollBars.Both ;
						tb.Multiline = true ;
						tb.Dock = DockStyle.Fill ;
						tabControlMessages.TabPages[tabControlMessages.TabPages.Count - 1].Controls.Add(tb) ;
						tabControlMessages.TabPages[tabControlMessages.TabPages.Count - 1].Text = messageCode ;
						nmeaMessage messagePage = new nmeaMessage() ;
						messagePage.messageCode = messageCode ;
						messagePage.messagePage = tabControlMessages.TabPages[tabControlMessages.TabPages.Count - 1] ;
						messagePage.receivedAt = DateTime.Now ;
						messagePage.messageBox = tb ;
						nmeaMessageMap[messageCode] = messagePage ;

						g = null ;
						// Only GLL sentences get a State page. For every other code g stays null,
						// and no entry is made in nmeaStateMap.
						if (s.Substring(3, 3) == "GLL")
						{
							tabControlState.TabPages.Add(messageCode) ;
							g = new DataGrid() ;
							g.Dock = DockStyle.Fill ;
						}
						if (g != null)
						{
							tabControlState.TabPages[tabControlState.TabPages.Count - 1].Controls.Add(g) ;
							tabControlState.TabPages[tabControlState.TabPages.Count - 1].Text = messageCode ;
							nmeaMessage statePage = new nmeaMessage() ;
							statePage.messageCode = messageCode ;
							statePage.messagePage = tabControlState.TabPages[tabControlState.TabPages.Count - 1] ;
							statePage.receivedAt = DateTime.Now ;
							statePage.messageBox = null ;
							statePage.messageGrid = g ;
							nmeaStateMap[messageCode] = statePage ;
						}
					}
					// Every code has an entry by this point, because one is created above when
					// missing. So each "$GP" line is appended to its own tab.
					if (nmeaMessageMap.TryGetValue(messageCode, out nm))
					{
						nm.messageBox.AppendText(s + "\r\n");
					}
					// GLL fields after the split: [1] latitude, [2] N/S, [3] longitude, [4] E/W,
					// [5] time, [6] status. A line with fewer than 7 fields is only listed.
					if (s.Substring(3, 3) == "GLL" && split.Length > 6)
					{
						textBoxLat.Text = split[1] + " " + split[2] ;
						textBoxLong.Text = split[3] + " " + split[4] ;
						textBoxTime.Text = split[5] ;
						// A status of "V" turns the three boxes yellow, and any other status turns
						// them white. The values are shown in both cases.
						if (split[6] == "V")
						{
							textBoxLat.BackColor = Color.Yellow ;
							textBoxLong.BackColor = Color.Yellow ;
							textBoxTime.BackColor = Color.Yellow ;
						}
						else
						{
							textBoxTime.Text = split[5] ;
							textBoxLat.BackColor = Color.White ;
							textBoxLong.BackColor = Color.White ;
							textBoxTime.BackColor = Color.White ;
						}
					}
				}
				// Handled lines return here without reaching base.WndProc.
				return ;
			}
			base.WndProc (ref m);
		}
		/// <summary>
		/// Closes the native handle first, then the log, then asks the shared window list to drop
		/// this form.
		/// </summary>
		private void cfgDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			CloseAltimeter(altimeter) ;
			sw.Close() ;
			if (Form1.dlgWind != null)
				Form1.dlgWind.WindowClosing(this) ;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer's components are released only on an explicit dispose, not when called
			// from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxLive = new System.Windows.Forms.TextBox();
			this.tabCfg = new System.Windows.Forms.TabControl();
			this.tabPageStatus = new System.Windows.Forms.TabPage();
			this.tabPageMessages = new System.Windows.Forms.TabPage();
			this.tabControlMessages = new System.Windows.Forms.TabControl();
			this.tabPageState = new System.Windows.Forms.TabPage();
			this.tabControlState = new System.Windows.Forms.TabControl();
			this.textBoxLat = new System.Windows.Forms.TextBox();
			this.textBoxLong = new System.Windows.Forms.TextBox();
			this.textBoxWait = new System.Windows.Forms.TextBox();
			this.textBoxTime = new System.Windows.Forms.TextBox();
			this.tabCfg.SuspendLayout();
			this.tabPageStatus.SuspendLayout();
			this.tabPageMessages.SuspendLayout();
			this.tabPageState.SuspendLayout();
			this.SuspendLayout();
			//
			// textBoxLive
			//
			this.textBoxLive.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxLive.Location = new System.Drawing.Point(3, 3);
			this.textBoxLive.Multiline = true;
			this.textBoxLive.Name = "textBoxLive";
			this.textBoxLive.ReadOnly = true;
			this.textBoxLive.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxLive.Size = new System.Drawing.Size(747, 250);
			this.textBoxLive.TabIndex = 0;
			this.textBoxLive.WordWrap = false;
			//
			// tabCfg
			//
			this.tabCfg.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tabCfg.Controls.Add(this.tabPageStatus);
			this.tabCfg.Controls.Add(this.tabPageMessages);
			this.tabCfg.Controls.Add(this.tabPageState);
			this.tabCfg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCfg.Location = new System.Drawing.Point(0, 0);
			this.tabCfg.Name = "tabCfg";
			this.tabCfg.SelectedIndex = 0;
			this.tabCfg.Size = new System.Drawing.Size(761, 526);
			this.tabCfg.TabIndex = 1;
			//
			// tabPageStatus
			//
			this.tabPageStatus.Controls.Add(this.textBoxTime);
			this.tabPageStatus.Controls.Add(this.textBoxWait);
			this.tabPageStatus.Controls.Add(this.textBoxLong);
			this.tabPageStatus.Controls.Add(this.textBoxLat);
			this.tabPageStatus.Controls.Add(this.textBoxLive);
			this.tabPageStatus.Location = new System.Drawing.Point(4, 4);
			this.tabPageStatus.Name = "tabPageStatus";
			this.tabPageStatus.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageStatus.Size = new System.Drawing.Size(753, 500);
			this.tabPageStatus.TabIndex = 0;
			this.tabPageStatus.Text = "Status";
			this.tabPageStatus.UseVisualStyleBackColor = true;
			//
			// tabPageMessages
			//
			this.tabPageMessages.Controls.Add(this.tabControlMessages);
			this.tabPageMessages.Location = new System.Drawing.Point(4, 4);
			this.tabPageMessages.Name = "tabPageMessages";
			this.tabPageMessages.Size = new System.Drawing.Size(753, 500);
			this.tabPageMessages.TabIndex = 1;
			this.tabPageMessages.Text = "Messages";
			this.tabPageMessages.UseVisualStyleBackColor = true;
			//
			// tabControlMessages
			//
			this.tabControlMessages.Alignment = System.Windows.Forms.TabAlignment.Right;
			this.tabControlMessages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlMessages.Location = new System.Drawing.Point(0, 0);
			this.tabControlMessages.Multiline = true;
			this.tabControlMessages.Name = "tabControlMessages";
			this.tabControlMessages.SelectedIndex = 0;
			this.tabControlMessages.Size = new System.Drawing.Size(753, 500);
			this.tabControlMessages.TabIndex = 0;
			//
			// tabPageState
			//
			this.tabPageState.Controls.Add(this.tabControlState);
			this.tabPageState.Location = new System.Drawing.Point(4, 4);
			this.tabPageState.Name = "tabPageState";
			this.tabPageState.Size = new System.Drawing.Size(753, 500);
			this.tabPageState.TabIndex = 2;
			this.tabPageState.Text = "State";
			this.tabPageState.UseVisualStyleBackColor = true;
			//
			// tabControlState
			//
			this.tabControlState.Alignment = System.Windows.Forms.TabAlignment.Right;
			this.tabControlState.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlState.Location = new System.Drawing.Point(0, 0);
			this.tabControlState.Multiline = true;
			this.tabControlState.Name = "tabControlState";
			this.tabControlState.SelectedIndex = 0;
			this.tabControlState.Size = new System.Drawing.Size(753, 500);
			this.tabControlState.TabIndex = 0;
			//
			// textBoxLat
			//
			this.textBoxLat.Location = new System.Drawing.Point(83, 285);
			this.textBoxLat.Name = "textBoxLat";
			this.textBoxLat.Size = new System.Drawing.Size(100, 20);
			this.textBoxLat.TabIndex = 1;
			//
			// textBoxLong
			//
			this.textBoxLong.Location = new System.Drawing.Point(83, 320);
			this.textBoxLong.Name = "textBoxLong";
			this.textBoxLong.Size = new System.Drawing.Size(100, 20);
			this.textBoxLong.TabIndex = 2;
			//
			// textBoxWait
			//
			this.textBoxWait.Location = new System.Drawing.Point(603, 259);
			this.textBoxWait.Multiline = true;
			this.textBoxWait.Name = "textBoxWait";
			this.textBoxWait.ReadOnly = true;
			this.textBoxWait.Size = new System.Drawing.Size(100, 20);
			this.textBoxWait.TabIndex = 3;
			this.textBoxWait.Visible = false;
			//
			// textBoxTime
			//
			this.textBoxTime.Location = new System.Drawing.Point(83, 357);
			this.textBoxTime.Name = "textBoxTime";
			this.textBoxTime.Size = new System.Drawing.Size(100, 20);
			this.textBoxTime.TabIndex = 4;
			//
			// ublox5Dialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(761, 526);
			this.Controls.Add(this.tabCfg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "ublox5Dialog";
			this.ShowInTaskbar = false;
			this.Text = "UBlox-5";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.cfgDialog_FormClosing);
			this.tabCfg.ResumeLayout(false);
			this.tabPageStatus.ResumeLayout(false);
			this.tabPageStatus.PerformLayout();
			this.tabPageMessages.ResumeLayout(false);
			this.tabPageState.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

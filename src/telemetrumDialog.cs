/*
 * Opens an altimeter on a serial port through a native library and shows each text line it sends
 * in a read-only box. Construction builds the controls, lists the window, saves the port and type
 * to the settings and opens the device. Lines arrive as window messages that WndProc appends, and
 * closing releases the device and removes the window from the list.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Telemetrum altimeter: shows the lines the device sends in a live log.
	/// </summary>
	public class telemetrumDialog : System.Windows.Forms.Form
	{
		[DllImport("Altimeter.dll", EntryPoint = "?OpenAltimeter@@YGPAHPAD0PAUHWND__@@11@Z")]
		static extern IntPtr OpenAltimeter(string altType, string comPort, IntPtr hWndLive, IntPtr hWndStatus, IntPtr hWndParent);
		[DllImport("Altimeter.dll", EntryPoint = "?CloseAltimeter@@YGXPAH@Z")]
		static extern void CloseAltimeter(IntPtr altimeter);
		[DllImport("RocketFlight.dll", EntryPoint = "?SetINI@@YGXPAD00@Z")]
		static extern void SetINI(string section, string name, string value);

		private IntPtr altimeter;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.TextBox textBoxLive;

		/// <summary>
		/// The first argument is passed on as the altimeter type. With ("Telemetrum", "COM3") the
		/// title ends as "COM3 [Telemetrum]", because InitializeThis first sets the title to the
		/// port name.
		/// </summary>
		public telemetrumDialog(string comPortDesc, string comPortName)
		{
			// Must run before InitializeThis, which uses textBoxLive and its window handle.
			InitializeComponent();
			InitializeThis(comPortDesc, comPortName);
			if (comPortDesc.Length > 0)
				this.Text = this.Text + " [" + comPortDesc + "]";
		}

		public telemetrumDialog(string comPortName, string comPortDesc, string altimeterType)
		{
			InitializeComponent();
			InitializeThis(altimeterType, comPortName);
			if (altimeterType.Length > 0)
				this.Text = this.Text + " [" + altimeterType + "]";
			if (comPortDesc.Length > 0)
				this.Text = this.Text + " [" + comPortDesc + "]";
		}

		/// <summary>
		/// The window list entry is added even when no port is given.
		/// </summary>
		public void InitializeThis(string altType, string comPortName)
		{
			if (Form1.dlgWind != null)
				Form1.dlgWind.AddAltimeter(this, "Altimeter: " + altType + " on " + comPortName);
			// With an empty port name nothing is saved or opened and altimeter stays zero, so
			// closing then skips CloseAltimeter.
			if (comPortName.Length > 0)
			{
				SetINI("Altimeter", "LastCOMPort", comPortName);
				SetINI("Altimeter", "LastAltimeter", altType);
				// Also records the type per port, keyed by the port name.
				SetINI("LastAltimeter", comPortName, altType);
				this.Text = comPortName;
				textBoxLive.Text = "Checking status of altimeter on Port " + comPortName + "...\r\n";
				// The text box handle is passed as both the live and the status window, and the
				// form's handle as the parent.
				altimeter = OpenAltimeter(altType, comPortName, textBoxLive.Handle, textBoxLive.Handle, this.Handle);
			}
		}

		protected override void WndProc(ref Message m)
		{
			// Message 0x401 carries one text line from the altimeter library in LParam;
			// Mono's own mouse-enter message is also 0x401, with the previous message's LParam; the
			// driver marks its lines with WParam 0x414C54.
			if (m.Msg == 0x401 && m.WParam == (IntPtr)0x414C54)
			{
				// Handled here without calling the base procedure, so the line is appended once.
				m.Result = IntPtr.Zero;
				textBoxLive.AppendText(Marshal.PtrToStringAnsi(m.LParam) + "\r\n");
				return;
			}
			base.WndProc(ref m);
		}

		private void cfgDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (altimeter != IntPtr.Zero)
				CloseAltimeter(altimeter);
			// Zeroed after release so a second close cannot pass the same handle again.
			altimeter = IntPtr.Zero;
			Form1.dlgWind.WindowClosing(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.textBoxLive = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			//
			// textBoxLive
			//
			this.textBoxLive.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxLive.Multiline = true;
			this.textBoxLive.Name = "textBoxLive";
			this.textBoxLive.ReadOnly = true;
			this.textBoxLive.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxLive.WordWrap = false;
			//
			// telemetrumDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.textBoxLive);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "telemetrumDialog";
			this.ShowInTaskbar = false;
			this.Text = "Telemetrum";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.cfgDialog_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

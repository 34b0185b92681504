/*
 * Shows a fixed description of the program with a build stamp and one OK button. The dialog holds
 * no state and returns only OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Parrot1
{
	public class dlgAbout : Form
	{
		public dlgAbout()
		{
			Label label1 = new Label();
			Button buttonOK = new Button();

			// The build stamp is the last-write time of the running executable file as the file
			// system reports it, formatted as year-month-day hour:minute. It is not a value stored
			// in the code.
			label1.Text = "Parrot1\r\n\r\nReads flight computers (altimeters) of hobby rockets over a serial port: "
				+ "live readings, configuration and flight downloads. Shows and edits flight data files as graphs.\r\n\r\n"
				+ "Built " + File.GetLastWriteTime(Application.ExecutablePath).ToString("yyyy-MM-dd HH:mm");
			label1.Location = new Point(12, 12);
			label1.Size = new Size(296, 130);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(233, 148);
			buttonOK.Size = new Size(75, 24);

			// OK is both the accept and the cancel button, so Enter and Escape both close the
			// dialog with OK.
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonOK;
			this.ClientSize = new Size(320, 182);
			this.Controls.AddRange(new Control[] { label1, buttonOK });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgAbout";
			this.Text = "About Parrot1";
		}
	}
}

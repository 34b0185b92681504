using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Shown by ravenDialog (its field dlgRCH) when the port opened but no data arrives; the
	/// dialog closes it at the next data line or error.
	/// </summary>
	public class dlgRecovery : Form
	{
		public dlgRecovery(string altimeterName)
		{
			Label label1 = new Label();
			Button buttonClose = new Button();

			label1.Text = "No data is arriving from the altimeter on " + altimeterName + ". "
				+ "Check that it is switched on, that its cable is plugged in and that the right port was chosen. "
				+ "This window closes by itself as soon as data arrives.";
			label1.Location = new Point(10, 10);
			label1.Size = new Size(360, 64);
			buttonClose.Text = "Close";
			buttonClose.Location = new Point(295, 80);
			buttonClose.Size = new Size(75, 24);
			buttonClose.Click += new EventHandler(this.buttonClose_Click);

			this.ClientSize = new Size(380, 114);
			this.Controls.AddRange(new Control[] { label1, buttonClose });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgRecovery";
			this.Text = "Altimeter Not Answering";
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}

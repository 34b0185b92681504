/*
 * Shows a fixed message naming the Raven dialog by its caption and closes on OK. raven must not be
 * null, since its Text is read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Told when a Raven's configuration cannot be shown; its dialog has been disabled so that
	/// nothing wrong is programmed back.
	/// </summary>
	public class dlgConfigWarning : Form
	{
		public dlgConfigWarning(ravenDialog raven)
		{
			Label label1 = new Label();
			Button buttonOK = new Button();

			label1.Text = "The configuration read from " + raven.Text + " cannot be shown by this program. "
				+ "The configuration dialog has been disabled so that no wrong settings are programmed back. "
				+ "The altimeter itself has not been changed.";
			label1.Location = new Point(10, 10);
			label1.Size = new Size(360, 64);
			buttonOK.Text = "OK";
			buttonOK.Location = new Point(295, 80);
			buttonOK.Size = new Size(75, 24);
			// OK has no DialogResult. Close on a modal dialog leaves the result as Cancel, so the
			// caller learns nothing from which way the dialog was closed.
			buttonOK.Click += new EventHandler(this.buttonOK_Click);

			// No CancelButton is set, so Escape does nothing; the close box still closes the
			// dialog.
			this.AcceptButton = buttonOK;
			this.ClientSize = new Size(380, 114);
			this.Controls.AddRange(new Control[] { label1, buttonOK });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgConfigWarning";
			this.Text = "Configuration Warning";
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}

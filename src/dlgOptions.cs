/*
 * Shows a fixed message that there is nothing to adjust.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	public class dlgOptions : Form
	{
		public dlgOptions()
		{
			Label label1 = new Label();
			Button buttonOK = new Button();
			Button buttonCancel = new Button();

			label1.Text = "There are no options to adjust.";
			label1.Location = new Point(12, 12);
			label1.Size = new Size(220, 20);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(76, 44);
			buttonOK.Size = new Size(75, 24);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(157, 44);
			buttonCancel.Size = new Size(75, 24);

			// Enter returns OK and Escape returns Cancel. Nothing in this class reads or stores a
			// setting, so both results leave everything as it was.
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(244, 78);
			this.Controls.AddRange(new Control[] { label1, buttonOK, buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgOptions";
			this.Text = "Options";
		}
	}
}

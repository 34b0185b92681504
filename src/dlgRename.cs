/*
 * A fixed-size modal dialog for renaming a flight file, with no logic of its own beyond layout.
 * The caller puts the current name into the read-only textBoxOldName, shows the dialog, and reads
 * textBoxNewName when the result is OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	public class dlgRename : Form
	{
		/// <summary>
		/// Public so that the caller can set and read both boxes directly.
		/// </summary>
		public TextBox textBoxOldName;
		public TextBox textBoxNewName;

		public dlgRename()
		{
			Label label1 = new Label();
			Label label2 = new Label();
			Button buttonOK = new Button();
			Button buttonCancel = new Button();
			this.textBoxOldName = new TextBox();
			this.textBoxNewName = new TextBox();

			label1.Text = "File name";
			label1.Location = new Point(10, 13);
			label1.Size = new Size(70, 16);
			this.textBoxOldName.ReadOnly = true;
			this.textBoxOldName.Location = new Point(86, 10);
			this.textBoxOldName.Size = new Size(270, 20);
			label2.Text = "New name";
			label2.Location = new Point(10, 39);
			label2.Size = new Size(70, 16);
			this.textBoxNewName.Location = new Point(86, 36);
			this.textBoxNewName.Size = new Size(270, 20);
			buttonOK.Text = "OK";
			// A button with a DialogResult closes a modal form with that result without needing a
			// click handler.
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(200, 68);
			buttonOK.Size = new Size(75, 24);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(281, 68);
			buttonCancel.Size = new Size(75, 24);

			// These make Enter act as OK and Esc act as Cancel.
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(366, 102);
			this.Controls.AddRange(new Control[] { label1, this.textBoxOldName, label2, this.textBoxNewName, buttonOK, buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgRename";
			this.Text = "Rename Flight File";
		}
	}
}

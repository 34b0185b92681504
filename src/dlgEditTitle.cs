/*
 * A one-field dialog for editing a title. ShowDialog returns OK or Cancel from its two buttons,
 * and Enter and Escape map to them through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	public class dlgEditTitle : Form
	{
		/// <summary>
		/// Public so the caller can put in the current title before showing the dialog and read it
		/// after OK. The dialog itself neither fills nor checks it, so an empty title comes back as
		/// it is.
		/// </summary>
		public TextBox txtBoxTitle;

		public dlgEditTitle()
		{
			Label label1 = new Label();
			Button buttonOK = new Button();
			Button buttonCancel = new Button();
			this.txtBoxTitle = new TextBox();

			label1.Text = "Title";
			label1.Location = new Point(10, 13);
			label1.Size = new Size(40, 16);
			this.txtBoxTitle.Location = new Point(56, 10);
			this.txtBoxTitle.Size = new Size(300, 20);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(200, 42);
			buttonOK.Size = new Size(75, 24);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(281, 42);
			buttonCancel.Size = new Size(75, 24);

			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(366, 76);
			this.Controls.AddRange(new Control[] { label1, this.txtBoxTitle, buttonOK, buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgEditTitle";
			this.Text = "Edit Title";
		}
	}
}

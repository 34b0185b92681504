using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Asks for the serial number of the unit just connected in manufacturing mode. It offers the
	/// number after the last one.
	/// </summary>
	public class dlgSerialNumber : Form
	{
		public TextBox textBoxSerialNumber;

		public dlgSerialNumber()
		{
			InitializeComponent();
			textBoxSerialNumber.Text = (Form1.manufacturingSerialNumber + 1).ToString();
		}

		private void InitializeComponent()
		{
			Label label1 = new Label();
			Button buttonOK = new Button();
			this.textBoxSerialNumber = new TextBox();

			label1.Text = "Serial number";
			label1.Location = new Point(10, 13);
			label1.Size = new Size(80, 16);
			this.textBoxSerialNumber.Location = new Point(96, 10);
			this.textBoxSerialNumber.Size = new Size(100, 20);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(121, 42);
			buttonOK.Size = new Size(75, 24);

			this.AcceptButton = buttonOK;
			this.Controls.AddRange(new Control[] { label1, this.textBoxSerialNumber, buttonOK });
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgSerialNumber";
			this.Text = "Serial Number";
			// sized after the border style and caption are set: Mono counts their height only then
			this.ClientSize = new Size(206, 76);
		}
	}
}

/*
 * The three read-only boxes are filled by the owning dialog. With the control box removed, the
 * user leaves through Acknowledge, which hides the dialog so the same instance can be shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// The firmware warning of ravenDialog (its field dfw). Acknowledge only hides it; the dialog
	/// closes it when it closes itself.
	/// </summary>
	public class dlgFirmwareWarning : Form
	{
		public TextBox textBoxWarning;
		public TextBox textBoxAddress;
		public TextBox textBoxCurrentData;
		public Button btnAcknowledge;

		public dlgFirmwareWarning()
		{
			InitializeComponent();
		}

		private void btnAcknowledge_Click(object sender, EventArgs e)
		{
			Hide();
		}

		/// <summary>
		/// Every box shares the left edge and width; only the top and height differ.
		/// </summary>
		private static TextBox ReadOnlyBox(int y, int h)
		{
			TextBox t = new TextBox();
			t.Multiline = true;
			t.ReadOnly = true;
			t.Location = new Point(10, y);
			t.Size = new Size(420, h);
			return t;
		}

		private void InitializeComponent()
		{
			Label labelAddress = new Label();
			Label labelData = new Label();
			this.textBoxWarning = ReadOnlyBox(10, 110);
			this.textBoxAddress = ReadOnlyBox(144, 50);
			this.textBoxCurrentData = ReadOnlyBox(218, 36);
			this.btnAcknowledge = new Button();

			labelAddress.Text = "Return address";
			labelAddress.Location = new Point(10, 126);
			labelAddress.Size = new Size(200, 16);
			labelData.Text = "Current readings";
			labelData.Location = new Point(10, 200);
			labelData.Size = new Size(200, 16);
			this.btnAcknowledge.Text = "Acknowledge";
			this.btnAcknowledge.Location = new Point(330, 264);
			this.btnAcknowledge.Size = new Size(100, 24);
			this.btnAcknowledge.Click += new EventHandler(this.btnAcknowledge_Click);

			this.AcceptButton = this.btnAcknowledge;
			this.Controls.AddRange(new Control[] { this.textBoxWarning, labelAddress, this.textBoxAddress, labelData, this.textBoxCurrentData, this.btnAcknowledge });
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgFirmwareWarning";
			this.Text = "Firmware Warning";
			// sized after the border style and caption are set: Mono counts their height only then
			this.ClientSize = new Size(440, 298);
		}
	}
}

/*
 * The port list is filled from the serial ports the system reports. The last port and type are
 * preselected from the program's INI settings.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Picks the port and the altimeter type. A typed port path is taken as it is. Anything but OK
	/// leaves the port and the type empty, which the callers read as cancelled.
	/// </summary>
	public class dlgConnect : Form
	{
		public ComboBox comboBoxPort;
		public ListBox listBoxType;

		public dlgConnect()
		{
			InitializeComponent();
			comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
			// The altimeter dialogs save the last port and type when they open one.
			comboBoxPort.Text = Form1.GetMyIni("Altimeter", "LastCOMPort");
			int k = listBoxType.FindStringExact(Form1.GetMyIni("Altimeter", "LastAltimeter"));
			// FindStringExact gives -1 when the saved type is empty or not in the list. In that
			// case the first type, Parrot, is selected.
			listBoxType.SelectedIndex = k >= 0 ? k : 0;
		}

		private void dlgConnect_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs for Cancel, Escape and the close box alike.
			if (this.DialogResult != DialogResult.OK)
			{
				comboBoxPort.Text = "";
				listBoxType.ClearSelected();
			}
		}

		private void InitializeComponent()
		{
			Label labelPort = new Label();
			Label labelType = new Label();
			Button buttonOK = new Button();
			Button buttonCancel = new Button();
			this.comboBoxPort = new ComboBox();
			this.listBoxType = new ListBox();

			labelPort.Text = "Port";
			labelPort.Location = new Point(10, 13);
			labelPort.Size = new Size(60, 16);
			this.comboBoxPort.DropDownStyle = ComboBoxStyle.DropDown;
			this.comboBoxPort.Location = new Point(76, 10);
			this.comboBoxPort.Size = new Size(180, 21);
			labelType.Text = "Altimeter";
			labelType.Location = new Point(10, 42);
			labelType.Size = new Size(60, 16);
			this.listBoxType.Items.AddRange(new object[] { "Parrot", "Raven", "Sparrow", "Telemetrum", "UBlox5" });
			this.listBoxType.Location = new Point(76, 40);
			this.listBoxType.Size = new Size(180, 72);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(100, 122);
			buttonOK.Size = new Size(75, 24);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(181, 122);
			buttonCancel.Size = new Size(75, 24);

			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(266, 156);
			this.Controls.AddRange(new Control[] { labelPort, this.comboBoxPort, labelType, this.listBoxType, buttonOK, buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgConnect";
			this.Text = "Connect to Altimeter";
			this.FormClosing += new FormClosingEventHandler(this.dlgConnect_FormClosing);
		}
	}
}

/*
 * Built with the new port's name and description. The port goes into comboBox1 and the first
 * altimeter type is preselected. Both fields are public so they can be read after the dialog
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Asks which altimeter is on a port that has just appeared.
	/// </summary>
	public class dlgCommFound : Form
	{
		public ListBox listBoxType;
		public ComboBox comboBox1;
		private Label labelFound;

		public dlgCommFound(string portName, string desc)
		{
			InitializeComponent();
			// An empty description leaves out the parentheses.
			labelFound.Text = "A new port was found: " + portName + (desc.Length > 0 ? " (" + desc + ")" : "") + ". Which altimeter is connected to it?";
			comboBox1.Items.Add(portName);
			comboBox1.Text = portName;
			listBoxType.SelectedIndex = 0;
		}

		private void InitializeComponent()
		{
			Label labelPort = new Label();
			Label labelType = new Label();
			Button buttonOK = new Button();
			Button buttonCancel = new Button();
			this.labelFound = new Label();
			this.comboBox1 = new ComboBox();
			this.listBoxType = new ListBox();

			this.labelFound.Location = new Point(10, 8);
			this.labelFound.Size = new Size(246, 30);
			labelPort.Text = "Port";
			labelPort.Location = new Point(10, 47);
			labelPort.Size = new Size(60, 16);
			this.comboBox1.Location = new Point(76, 44);
			this.comboBox1.Size = new Size(180, 21);
			labelType.Text = "Altimeter";
			labelType.Location = new Point(10, 76);
			labelType.Size = new Size(60, 16);
			this.listBoxType.Items.AddRange(new object[] { "Parrot", "Raven", "Sparrow", "Telemetrum", "UBlox5" });
			this.listBoxType.Location = new Point(76, 74);
			this.listBoxType.Size = new Size(180, 72);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(100, 156);
			buttonOK.Size = new Size(75, 24);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(181, 156);
			buttonCancel.Size = new Size(75, 24);

			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(266, 190);
			this.Controls.AddRange(new Control[] { this.labelFound, labelPort, this.comboBox1, labelType, this.listBoxType, buttonOK, buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgCommFound";
			this.Text = "Altimeter Found";
		}
	}
}

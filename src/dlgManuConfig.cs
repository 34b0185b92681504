/*
 * Loads the four ManufacturingMode keys of the given INI file into text boxes when it opens. OK
 * writes all four back.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Edits the manufacturing settings (section "ManufacturingMode") of the given INI file; OK
	/// writes them back to that file.
	/// </summary>
	public class dlgManuConfig : Form
	{
		/// <summary>
		/// Writes one key of a section in the named INI file.
		/// </summary>
		[DllImport("RocketFlight.dll", EntryPoint = "?SetINI@@YGXPAD000@Z")]
		static extern void SetINI(string file, string section, string name, string value);

		private static readonly string[] keys = { "Unit", "BurnoutAt", "PowerSupplyAt", "SerialNumberAt" };
		private string iniFile;
		/// <summary>
		/// Parallel to keys: box i holds keys[i].
		/// </summary>
		private TextBox[] boxes = new TextBox[4];

		public dlgManuConfig(string iniFilePath)
		{
			iniFile = iniFilePath;
			// iniFile must be set first, because InitializeComponent shows it in the file label.
			InitializeComponent();
			for (int i = 0; i < keys.Length; i++)
				boxes[i].Text = Form1.GetMyIni(iniFile, "ManufacturingMode", keys[i]);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Every key is written, changed or not. The dialog closes only after the writes,
			// because OK has no DialogResult of its own and sets it here.
			for (int i = 0; i < keys.Length; i++)
				SetINI(iniFile, "ManufacturingMode", keys[i], boxes[i].Text);
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			string[] names = { "Unit", "Burnout at", "Power supply at", "Serial number at" };
			Label labelFile = new Label();
			Button buttonOK = new Button();
			Button buttonCancel = new Button();

			labelFile.Text = iniFile;
			labelFile.Location = new Point(10, 8);
			labelFile.Size = new Size(260, 16);
			this.Controls.Add(labelFile);
			for (int i = 0; i < keys.Length; i++)
			{
				Label label = new Label();
				label.Text = names[i];
				label.Location = new Point(10, 35 + i * 26);
				label.Size = new Size(100, 16);
				boxes[i] = new TextBox();
				boxes[i].Location = new Point(116, 32 + i * 26);
				boxes[i].Size = new Size(154, 20);
				this.Controls.Add(label);
				this.Controls.Add(boxes[i]);
			}
			buttonOK.Text = "OK";
			buttonOK.Location = new Point(114, 140);
			buttonOK.Size = new Size(75, 24);
			buttonOK.Click += new EventHandler(this.buttonOK_Click);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(195, 140);
			buttonCancel.Size = new Size(75, 24);

			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(280, 174);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Name = "dlgManuConfig";
			this.Text = "Manufacturing Mode";
		}
	}
}

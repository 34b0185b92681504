/*
 * The calibration steps run one Next press at a time, and calibrationStep is the only state
 * between them. ShowStep redraws the prompt, the units label and the buttons from it.
 * buttonNext_Click sends the command for the step being left over the altimeter handle and then
 * advances the step. The closing handler checks the step to decide whether the abort command must
 * be sent.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Calibrates a Raven's accelerometer. ravenDialog writes every line into the live boxes while
	/// this is shown: in g at step 0, as the device sends them after that. Next sends "C" (start
	/// calibrating), "U" (arrow up held) and "N" (arrow down held; the Raven stores the result).
	/// Leaving before the end sends "w", which drops the unfinished calibration.
	/// </summary>
	public class dlgCalibrate : Form
	{
		[DllImport("Altimeter.dll", SetLastError = false, EntryPoint = "?WriteCommand@@YG_NPAHPAD@Z")]
		static extern bool WriteCommand(IntPtr altimeter, string command);

		/// <summary>
		/// Runs from 0 to 3. stepText has one entry per value, and stepCommand has one entry per
		/// step that sends something.
		/// </summary>
		public int calibrationStep;
		public TextBox textBoxLiveAxialGs;
		public TextBox textBoxLiveLateralGs;
		public TextBox textBoxLiveAxialFiltered;
		public TextBox textBoxLiveLateralFiltered;
		public TextBox textBoxLive;
		private Label labelStep;
		private Label labelUnits;
		private Button buttonNext;
		private Button buttonCancel;
		private IntPtr altimeter;

		private static readonly string[] stepText = {
			"The live readings are shown in g. Press Next to start calibrating the accelerometer.",
			"Point the Raven's axial arrow straight up and hold it still, then press Next.",
			"Now point the axial arrow straight down and hold it still, then press Next.",
			"The calibration is stored in the Raven." };
		/// <summary>
		/// Indexed by the step being left. For example, Next at step 0 sends "C" and moves to step
		/// 1, and Next at step 2 sends "N" and moves to step 3.
		/// </summary>
		private static readonly string[] stepCommand = { "C", "U", "N" };

		public dlgCalibrate(IntPtr altimeter)
		{
			this.altimeter = altimeter;
			InitializeComponent();
			// Runs after InitializeComponent because ShowStep writes into labels and buttons that
			// it creates.
			ShowStep();
		}

		private void ShowStep()
		{
			labelStep.Text = stepText[calibrationStep];
			labelUnits.Text = calibrationStep == 0 ? "(g)" : "(raw)";
			buttonNext.Text = calibrationStep == 3 ? "Close" : "Next >";
			buttonCancel.Enabled = calibrationStep < 3;
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			// Step 3 is handled before stepCommand is indexed, because stepCommand has only three
			// entries and index 3 would be out of range.
			if (calibrationStep == 3)
			{
				DialogResult = DialogResult.OK;
				return;
			}
			WriteCommand(altimeter, stepCommand[calibrationStep]);
			calibrationStep++;
			ShowStep();
		}

		private void dlgCalibrate_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only steps 1 and 2 are mid-calibration. At step 0 nothing has started, and at step 3
			// the result is stored. Cancel, Escape and the close box all end up here.
			if (calibrationStep == 1 || calibrationStep == 2)
				WriteCommand(altimeter, "w");
		}

		/// <summary>
		/// Adds a caption and a read-only box to the form and returns the box. The caption sits 3
		/// px lower so its text lines up with the box.
		/// </summary>
		private TextBox LiveBox(string label, int x, int y)
		{
			Label l = new Label();
			l.Text = label;
			l.Location = new Point(x, y + 3);
			l.Size = new Size(110, 16);
			TextBox t = new TextBox();
			t.ReadOnly = true;
			t.Location = new Point(x + 112, y);
			t.Size = new Size(70, 20);
			this.Controls.Add(l);
			this.Controls.Add(t);
			return t;
		}

		private void InitializeComponent()
		{
			this.labelStep = new Label();
			this.labelUnits = new Label();
			this.buttonNext = new Button();
			this.buttonCancel = new Button();

			this.labelStep.Location = new Point(10, 10);
			this.labelStep.Size = new Size(400, 32);
			this.labelUnits.Location = new Point(10, 48);
			this.labelUnits.Size = new Size(100, 16);
			this.textBoxLiveAxialGs = LiveBox("Axial", 10, 68);
			this.textBoxLiveLateralGs = LiveBox("Lateral", 214, 68);
			this.textBoxLiveAxialFiltered = LiveBox("Axial filtered", 10, 94);
			this.textBoxLiveLateralFiltered = LiveBox("Lateral filtered", 214, 94);
			this.textBoxLive = new TextBox();
			this.textBoxLive.ReadOnly = true;
			this.textBoxLive.Location = new Point(10, 124);
			this.textBoxLive.Size = new Size(400, 20);
			this.buttonNext.Location = new Point(254, 156);
			this.buttonNext.Size = new Size(75, 24);
			this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(335, 156);
			this.buttonCancel.Size = new Size(75, 24);

			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(420, 190);
			this.Controls.AddRange(new Control[] { this.labelStep, this.labelUnits, this.textBoxLive, this.buttonNext, this.buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgCalibrate";
			this.Text = "Calibrate";
			this.FormClosing += new FormClosingEventHandler(this.dlgCalibrate_FormClosing);
		}
	}
}

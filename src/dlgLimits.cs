/*
 * Lays out a read-only parameter name above three rows of low/high boxes for the data, valid and
 * plot ranges. The boxes only hold text: the dialog neither parses nor checks them, so everything
 * typed in is read back as text after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Shows a curve's data range and edits its valid range and its plot range. An empty plot
	/// field means the range is chosen from the data.
	/// </summary>
	public class dlgLimits : Form
	{
		/// <summary>
		/// Holds the curve's name and is read-only.
		/// </summary>
		public TextBox textBoxLimitsParam;
		public TextBox textBoxMinValue;
		public TextBox textBoxMaxValue;
		public TextBox textBoxMinValid;
		public TextBox textBoxMaxValid;
		public TextBox textBoxPlotLow;
		public TextBox textBoxPlotHigh;

		public dlgLimits()
		{
			Button buttonOK = new Button();
			Button buttonCancel = new Button();
			this.textBoxLimitsParam = new TextBox();
			this.textBoxMinValue = new TextBox();
			this.textBoxMaxValue = new TextBox();
			this.textBoxMinValid = new TextBox();
			this.textBoxMaxValid = new TextBox();
			this.textBoxPlotLow = new TextBox();
			this.textBoxPlotHigh = new TextBox();

			this.textBoxLimitsParam.ReadOnly = true;
			this.textBoxLimitsParam.Location = new Point(10, 10);
			this.textBoxLimitsParam.Size = new Size(300, 20);
			this.Controls.Add(this.textBoxLimitsParam);
			// The rows sit 26 px apart, at y 40, 66 and 92. The last row ends at 112, above the
			// buttons at 124.
			AddRow("Data", 40, this.textBoxMinValue, this.textBoxMaxValue);
			AddRow("Valid", 66, this.textBoxMinValid, this.textBoxMaxValid);
			AddRow("Plot", 92, this.textBoxPlotLow, this.textBoxPlotHigh);
			// AddRow only places the boxes, so the data row is made read-only here afterwards. Its
			// range is shown, not edited.
			this.textBoxMinValue.ReadOnly = true;
			this.textBoxMaxValue.ReadOnly = true;
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(154, 124);
			buttonOK.Size = new Size(75, 24);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(235, 124);
			buttonCancel.Size = new Size(75, 24);

			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(320, 158);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgLimits";
			this.Text = "Limits";
		}

		// One row: a caption, then the low and the high value.
		private void AddRow(string caption, int y, TextBox low, TextBox high)
		{
			Label label = new Label();
			label.Text = caption + " from";
			label.Location = new Point(10, y + 3);
			label.Size = new Size(70, 16);
			// The low box starts at x 86, "to" at 186 and the high box at 220. The high box ends
			// at 310, inside the 320 px client width.
			low.Location = new Point(86, y);
			low.Size = new Size(90, 20);
			Label to = new Label();
			to.Text = "to";
			to.Location = new Point(186, y + 3);
			to.Size = new Size(24, 16);
			high.Location = new Point(220, y);
			high.Size = new Size(90, 20);
			this.Controls.AddRange(new Control[] { label, low, to, high });
		}
	}
}

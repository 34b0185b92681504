using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// The parameter window shared by all graph windows: the curves and events to draw, whether a
	/// drag on an axis zooms or discards, and copy/save of the selected curves. It works on the
	/// active graph window.
	/// </summary>
	public class dlgParams : Form
	{
		public ListBox listBoxData;
		public ListBox listBoxEvents;
		private RadioButton radioZoom;
		private RadioButton radioDiscard;

		public dlgParams()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Discarding is a one-shot choice: after a discard the mode goes back to zoom.
		/// </summary>
		public void ResetSelectMode()
		{
			radioZoom.Checked = true;
		}

		public bool ZoomMode()
		{
			return radioZoom.Checked;
		}

		private parrotGraph ActiveGraph()
		{
			return Form1.topForm == null ? null : Form1.topForm.ActiveMdiChild as parrotGraph;
		}

		private void listBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			parrotGraph g = ActiveGraph();
			if (g != null) g.ParamsChanged();
		}

		private void buttonCopy_Click(object sender, EventArgs e)
		{
			parrotGraph g = ActiveGraph();
			if (g != null) g.ParamsCopy();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			parrotGraph g = ActiveGraph();
			if (g != null) g.ParamsSave(0);
		}

		private void dlgParams_MouseEnter(object sender, EventArgs e)
		{
			this.Opacity = 1.0;
		}

		private void InitializeComponent()
		{
			Label labelData = new Label();
			Label labelEvents = new Label();
			GroupBox groupMode = new GroupBox();
			Button buttonCopy = new Button();
			Button buttonSave = new Button();
			this.listBoxData = new ListBox();
			this.listBoxEvents = new ListBox();
			this.radioZoom = new RadioButton();
			this.radioDiscard = new RadioButton();

			labelData.Text = "Curves";
			labelData.Location = new Point(6, 4);
			labelData.AutoSize = true;
			this.listBoxData.Location = new Point(6, 20);
			this.listBoxData.Size = new Size(188, 212);
			this.listBoxData.SelectionMode = SelectionMode.MultiSimple;
			this.listBoxData.SelectedIndexChanged += new EventHandler(this.listBox_SelectedIndexChanged);
			labelEvents.Text = "Events";
			labelEvents.Location = new Point(6, 238);
			labelEvents.AutoSize = true;
			this.listBoxEvents.Location = new Point(6, 254);
			this.listBoxEvents.Size = new Size(188, 121);
			this.listBoxEvents.SelectionMode = SelectionMode.MultiSimple;
			this.listBoxEvents.SelectedIndexChanged += new EventHandler(this.listBox_SelectedIndexChanged);

			groupMode.Text = "Drag on an axis";
			groupMode.Location = new Point(6, 380);
			groupMode.Size = new Size(188, 44);
			this.radioZoom.Text = "Zoom";
			this.radioZoom.Checked = true;
			this.radioZoom.Location = new Point(10, 18);
			this.radioZoom.Size = new Size(70, 20);
			this.radioDiscard.Text = "Discard";
			this.radioDiscard.Location = new Point(96, 18);
			this.radioDiscard.Size = new Size(80, 20);
			groupMode.Controls.Add(this.radioZoom);
			groupMode.Controls.Add(this.radioDiscard);

			buttonCopy.Text = "Copy";
			buttonCopy.Location = new Point(6, 430);
			buttonCopy.Size = new Size(90, 24);
			buttonCopy.Click += new EventHandler(this.buttonCopy_Click);
			buttonSave.Text = "Save...";
			buttonSave.Location = new Point(104, 430);
			buttonSave.Size = new Size(90, 24);
			buttonSave.Click += new EventHandler(this.buttonSave_Click);

			this.Controls.AddRange(new Control[] { labelData, this.listBoxData, labelEvents, this.listBoxEvents, groupMode, buttonCopy, buttonSave });
			// The graph windows make this window half transparent; the mouse coming back makes it solid.
			foreach (Control c in this.Controls)
				c.MouseEnter += new EventHandler(this.dlgParams_MouseEnter);
			this.MouseEnter += new EventHandler(this.dlgParams_MouseEnter);
			this.Activated += new EventHandler(this.dlgParams_MouseEnter);
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			this.Name = "dlgParams";
			this.Text = "Parameters";
			// sized after the border style and caption are set: Mono counts their height only then
			this.ClientSize = new Size(200, 460);
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Progress of a flight download. The dialog that owns it hides and disposes it when the
	/// download ends, which also ends a modal ShowDialog.
	/// </summary>
	public class dlgProgress : Form
	{
		public ProgressBar progressBar1;
		public Label labelCnt;
		public TextBox textBoxProgress;
		public TextBox textBoxDnloadTime;
		public TextBox textBoxTime;
		public bool HasLanded;
		private Button buttonCancel;
		private bool cancelled;

		public dlgProgress()
		{
			InitializeComponent();
		}

		/// <summary>
		/// True once the user asked to stop; the download stops at its next line.
		/// </summary>
		public bool IsCancelled()
		{
			return cancelled;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			cancelled = true;
			buttonCancel.Enabled = false;
			textBoxProgress.AppendText("Stopping...\r\n");
		}

		/// <summary>
		/// The first close by the user only asks to stop, like Cancel; a second one closes.
		/// </summary>
		private void dlgProgress_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing && !cancelled && Visible)
			{
				buttonCancel_Click(sender, e);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Mono enables the forms a modal ShowDialog disabled only on FormClosed, which Dispose
		/// does not raise. Its modal loop ends when it sees the form hidden, but only while the
		/// form still has its window, so a modal one is left to ShowDialog, which destroys it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && Modal)
			{
				OnFormClosed(new FormClosedEventArgs(CloseReason.None));
				return;
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Label labelDnload = new Label();
			this.textBoxProgress = new TextBox();
			this.progressBar1 = new ProgressBar();
			this.labelCnt = new Label();
			this.textBoxTime = new TextBox();
			this.textBoxDnloadTime = new TextBox();
			this.buttonCancel = new Button();

			this.textBoxProgress.Multiline = true;
			this.textBoxProgress.ReadOnly = true;
			this.textBoxProgress.ScrollBars = ScrollBars.Vertical;
			this.textBoxProgress.Location = new Point(10, 10);
			this.textBoxProgress.Size = new Size(380, 96);
			this.progressBar1.Location = new Point(10, 114);
			this.progressBar1.Size = new Size(380, 18);
			labelDnload.Text = "Download time (s)";
			labelDnload.Location = new Point(10, 143);
			labelDnload.Size = new Size(110, 16);
			this.textBoxDnloadTime.ReadOnly = true;
			this.textBoxDnloadTime.Location = new Point(122, 140);
			this.textBoxDnloadTime.Size = new Size(70, 20);
			this.labelCnt.Text = "Flight time (s)";
			this.labelCnt.Location = new Point(206, 143);
			this.labelCnt.Size = new Size(100, 16);
			this.textBoxTime.ReadOnly = true;
			this.textBoxTime.Location = new Point(310, 140);
			this.textBoxTime.Size = new Size(80, 20);
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Location = new Point(315, 170);
			this.buttonCancel.Size = new Size(75, 24);
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

			this.ClientSize = new Size(400, 204);
			this.Controls.AddRange(new Control[] { this.textBoxProgress, this.progressBar1, labelDnload, this.textBoxDnloadTime, this.labelCnt, this.textBoxTime, this.buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgProgress";
			this.Text = "Download Progress";
			this.FormClosing += new FormClosingEventHandler(this.dlgProgress_FormClosing);
		}
	}
}

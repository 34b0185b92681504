/*
 * Offers a newer build. Clicking Yes starts an asynchronous download that moves the progress bar.
 * When the download finishes, the setup file is launched, and the outcome sets DialogResult, which
 * closes the form. The caller fills the public text boxes before showing the dialog.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Offers a newer build. Yes downloads the setup file from textBoxSource to textBoxDestination,
	/// starts it and returns Yes; No returns No. A failed download or start also returns No.
	/// </summary>
	public class dlgTransfer : Form
	{
		public TextBox textBoxSource;
		public TextBox textBoxDestination;
		public TextBox textBoxDescription;
		public TextBox textBoxRevFile;
		private ProgressBar progressBar1;
		private Button buttonYes;
		private Button buttonNo;
		private WebClient client;

		public dlgTransfer()
		{
			InitializeComponent();
		}

		private void buttonYes_Click(object sender, EventArgs e)
		{
			// Both buttons stay disabled for the rest of the download, and ControlBox is false, so
			// the dialog cannot be closed until the completion handler sets a result.
			buttonYes.Enabled = false;
			buttonNo.Enabled = false;
			// GetDirectoryName gives an empty string for a bare file name, so no directory is
			// created in that case.
			string dir = Path.GetDirectoryName(textBoxDestination.Text);
			if (dir.Length > 0)
				Directory.CreateDirectory(dir);
			client = new WebClient();
			client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.client_DownloadProgressChanged);
			client.DownloadFileCompleted += new AsyncCompletedEventHandler(this.client_DownloadFileCompleted);
			// This returns at once; the two handlers above report progress and the result.
			client.DownloadFileAsync(new Uri(textBoxSource.Text), textBoxDestination.Text);
		}

		private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			progressBar1.Value = e.ProgressPercentage;
		}

		private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			client.Dispose();
			try
			{
				// The download error is rethrown so that it and a failure from Process.Start share
				// one message and one No result.
				if (e.Error != null)
					throw e.Error;
				progressBar1.Value = 100;
				Process.Start(textBoxDestination.Text);
				// Setting DialogResult on a modal form closes it.
				this.DialogResult = DialogResult.Yes;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "The update could not be installed: " + ex.Message, "Update");
				this.DialogResult = DialogResult.No;
			}
		}

		private void InitializeComponent()
		{
			Label labelSource = new Label();
			Label labelDestination = new Label();
			Label labelRevFile = new Label();
			this.textBoxDescription = new TextBox();
			this.textBoxSource = new TextBox();
			this.textBoxDestination = new TextBox();
			this.textBoxRevFile = new TextBox();
			this.progressBar1 = new ProgressBar();
			this.buttonYes = new Button();
			this.buttonNo = new Button();

			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.ReadOnly = true;
			this.textBoxDescription.Location = new Point(10, 10);
			this.textBoxDescription.Size = new Size(420, 50);
			labelSource.Text = "Setup file";
			labelSource.Location = new Point(10, 73);
			labelSource.Size = new Size(80, 16);
			this.textBoxSource.ReadOnly = true;
			this.textBoxSource.Location = new Point(96, 70);
			this.textBoxSource.Size = new Size(334, 20);
			labelDestination.Text = "Save as";
			labelDestination.Location = new Point(10, 99);
			labelDestination.Size = new Size(80, 16);
			this.textBoxDestination.ReadOnly = true;
			this.textBoxDestination.Location = new Point(96, 96);
			this.textBoxDestination.Size = new Size(334, 20);
			labelRevFile.Text = "Build file";
			labelRevFile.Location = new Point(10, 125);
			labelRevFile.Size = new Size(80, 16);
			this.textBoxRevFile.ReadOnly = true;
			this.textBoxRevFile.Location = new Point(96, 122);
			this.textBoxRevFile.Size = new Size(334, 20);
			this.progressBar1.Location = new Point(10, 152);
			this.progressBar1.Size = new Size(420, 16);
			this.buttonYes.Text = "Yes";
			this.buttonYes.Location = new Point(274, 178);
			this.buttonYes.Size = new Size(75, 24);
			this.buttonYes.Click += new EventHandler(this.buttonYes_Click);
			this.buttonNo.Text = "No";
			this.buttonNo.DialogResult = DialogResult.No;
			this.buttonNo.Location = new Point(355, 178);
			this.buttonNo.Size = new Size(75, 24);

			this.AcceptButton = this.buttonYes;
			this.CancelButton = this.buttonNo;
			this.Controls.AddRange(new Control[] { this.textBoxDescription, labelSource, this.textBoxSource, labelDestination, this.textBoxDestination, labelRevFile, this.textBoxRevFile, this.progressBar1, this.buttonYes, this.buttonNo });
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Name = "dlgTransfer";
			this.Text = "Update Available";
			// sized after the border style and caption are set: Mono counts their height only then
			this.ClientSize = new Size(440, 232);
		}
	}
}

/*
 * A fixed prompt and one text box. Both are public, so the prompt can be replaced and the name
 * read back after Yes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Asks for a name for a custom output setting. OK returns Yes, Cancel (or the close box)
	/// returns Cancel.
	/// </summary>
	public class dlgNameBits : Form
	{
		public Label labelCfgName;
		public TextBox textCustomName;

		public dlgNameBits()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Button buttonOK = new Button();
			Button buttonCancel = new Button();
			this.labelCfgName = new Label();
			this.textCustomName = new TextBox();

			this.labelCfgName.Text = "Name for the custom setting of the 4th output:";
			this.labelCfgName.Location = new Point(10, 10);
			this.labelCfgName.Size = new Size(320, 32);
			this.textCustomName.Location = new Point(10, 46);
			this.textCustomName.Size = new Size(320, 20);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.Yes;
			buttonOK.Location = new Point(174, 78);
			buttonOK.Size = new Size(75, 24);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(255, 78);
			buttonCancel.Size = new Size(75, 24);

			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(340, 112);
			this.Controls.AddRange(new Control[] { this.labelCfgName, this.textCustomName, buttonOK, buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "dlgNameBits";
			this.Text = "Custom Output Name";
		}
	}
}

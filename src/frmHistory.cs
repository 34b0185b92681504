/*
 * Shows the revision notes, read from RevHistory.rtf in the program's directory, in a rich text
 * box that fills the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
    public class frmHistory : Form
    {
        private System.ComponentModel.IContainer components;
        private RichTextBox richTextBoxHistory;

        public frmHistory()
        {
            InitializeComponent();
            // The path is built by plain concatenation, so exeDirectory is expected to end with a
            // separator; any load failure is swallowed and the window opens empty.
            try
            {
                richTextBoxHistory.LoadFile(Form1.exeDirectory + "RevHistory.rtf");
            }
            catch (Exception) { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.richTextBoxHistory = new RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBoxHistory
            // 
            this.richTextBoxHistory.Dock = DockStyle.Fill;
            this.richTextBoxHistory.Location = new Point(0, 0);
            this.richTextBoxHistory.Name = "richTextBoxHistory";
            this.richTextBoxHistory.Size = new Size(659, 403);
            this.richTextBoxHistory.TabIndex = 0;
            this.richTextBoxHistory.Text = "";
            // 
            // frmHistory
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(659, 403);
            this.Controls.Add(this.richTextBoxHistory);
            this.Name = "frmHistory";
            this.Text = "Revision Notes";
            this.ResumeLayout(false);
        }
    }
}

namespace Parrot1
{
    partial class serialForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(serialForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnConfigure = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnCapture = new System.Windows.Forms.ToolStripButton();
            this.textBoxLive = new System.Windows.Forms.TextBox();
            this.comPort = new System.IO.Ports.SerialPort(this.components);
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripButton5,
            this.toolStripButton6,
            this.toolStripButton9,
            this.toolStripBtnConfigure,
            this.toolStripBtnCapture});
            this.toolStrip1.Location = new System.Drawing.Point(0, 455);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(557, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Enabled = false;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "0";
            this.toolStripButton1.Visible = false;
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton0_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(48, 22);
            this.toolStripButton2.Text = "Flight_1";
            this.toolStripButton2.ToolTipText = "Download Flight 1 Data";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(48, 22);
            this.toolStripButton3.Text = "Flight_2";
            this.toolStripButton3.ToolTipText = "Download Flight 2 Data";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(48, 22);
            this.toolStripButton4.Text = "Flight_3";
            this.toolStripButton4.ToolTipText = "Download Flight 3 Data";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(48, 22);
            this.toolStripButton5.Text = "Flight_4";
            this.toolStripButton5.ToolTipText = "Download Flight 4 Data";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(48, 22);
            this.toolStripButton6.Text = "Flight_5";
            this.toolStripButton6.ToolTipText = "Download Flight 5 Data";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton9.Enabled = false;
            this.toolStripButton9.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton9.Image")));
            this.toolStripButton9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Size = new System.Drawing.Size(38, 22);
            this.toolStripButton9.Text = "Erase";
            this.toolStripButton9.ToolTipText = "Erase Flight Data";
            this.toolStripButton9.Click += new System.EventHandler(this.toolStripButtonErase_Click);
            // 
            // toolStripBtnConfigure
            // 
            this.toolStripBtnConfigure.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtnConfigure.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnConfigure.Image")));
            this.toolStripBtnConfigure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnConfigure.Name = "toolStripBtnConfigure";
            this.toolStripBtnConfigure.Size = new System.Drawing.Size(56, 22);
            this.toolStripBtnConfigure.Text = "Configure";
            this.toolStripBtnConfigure.ToolTipText = "Configure Parrot";
            this.toolStripBtnConfigure.Click += new System.EventHandler(this.toolStripBtnConfigure_Click);
            // 
            // toolStripBtnCapture
            // 
            this.toolStripBtnCapture.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtnCapture.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnCapture.Image")));
            this.toolStripBtnCapture.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnCapture.Name = "toolStripBtnCapture";
            this.toolStripBtnCapture.Size = new System.Drawing.Size(48, 22);
            this.toolStripBtnCapture.Text = "Capture";
            this.toolStripBtnCapture.ToolTipText = "Capture live data to file";
            // 
            // textBoxLive
            // 
            this.textBoxLive.AcceptsReturn = true;
            this.textBoxLive.AcceptsTab = true;
            this.textBoxLive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxLive.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLive.Location = new System.Drawing.Point(0, 0);
            this.textBoxLive.Multiline = true;
            this.textBoxLive.Name = "textBoxLive";
            this.textBoxLive.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLive.Size = new System.Drawing.Size(557, 455);
            this.textBoxLive.TabIndex = 2;
            this.textBoxLive.WordWrap = false;
            // 
            // comPort
            // 
            this.comPort.BaudRate = 115200;
            this.comPort.ReadBufferSize = 409600;
            this.comPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.comPort_DataReceived);
            // 
            // serialForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 480);
            this.Controls.Add(this.textBoxLive);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "serialForm";
            this.Text = "Parrot Raw";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.serialForm_FormClosing);
            this.Load += new System.EventHandler(this.serialForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        public System.Windows.Forms.TextBox textBoxLive;
        private System.Windows.Forms.ToolStripButton toolStripBtnConfigure;
        private System.IO.Ports.SerialPort comPort;
        private System.Windows.Forms.ToolStripButton toolStripBtnCapture;
    }
}

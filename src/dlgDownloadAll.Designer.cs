namespace Parrot1
{
    partial class dlgDownloadAll
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxDownloadDir = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxFile1 = new System.Windows.Forms.TextBox();
            this.textBoxDate1 = new System.Windows.Forms.TextBox();
            this.textBoxDate2 = new System.Windows.Forms.TextBox();
            this.textBoxDate3 = new System.Windows.Forms.TextBox();
            this.textBoxDate4 = new System.Windows.Forms.TextBox();
            this.textBoxDate5 = new System.Windows.Forms.TextBox();
            this.textBoxFlight1 = new System.Windows.Forms.TextBox();
            this.textBoxFlight2 = new System.Windows.Forms.TextBox();
            this.textBoxFlight3 = new System.Windows.Forms.TextBox();
            this.textBoxFlight4 = new System.Windows.Forms.TextBox();
            this.textBoxFlight5 = new System.Windows.Forms.TextBox();
            this.textBoxMotor1 = new System.Windows.Forms.TextBox();
            this.textBoxMotor2 = new System.Windows.Forms.TextBox();
            this.textBoxMotor3 = new System.Windows.Forms.TextBox();
            this.textBoxMotor4 = new System.Windows.Forms.TextBox();
            this.textBoxMotor5 = new System.Windows.Forms.TextBox();
            this.textBoxRocket1 = new System.Windows.Forms.TextBox();
            this.textBoxRocket2 = new System.Windows.Forms.TextBox();
            this.textBoxRocket3 = new System.Windows.Forms.TextBox();
            this.textBoxRocket4 = new System.Windows.Forms.TextBox();
            this.textBoxRocket5 = new System.Windows.Forms.TextBox();
            this.textBoxDesc1 = new System.Windows.Forms.TextBox();
            this.textBoxFile2 = new System.Windows.Forms.TextBox();
            this.textBoxFile3 = new System.Windows.Forms.TextBox();
            this.textBoxFile4 = new System.Windows.Forms.TextBox();
            this.textBoxFile5 = new System.Windows.Forms.TextBox();
            this.textBoxDesc2 = new System.Windows.Forms.TextBox();
            this.textBoxDesc3 = new System.Windows.Forms.TextBox();
            this.textBoxDesc4 = new System.Windows.Forms.TextBox();
            this.textBoxDesc5 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.checkBoxOverwrite1 = new System.Windows.Forms.CheckBox();
            this.checkBoxOverwrite2 = new System.Windows.Forms.CheckBox();
            this.checkBoxOverwrite3 = new System.Windows.Forms.CheckBox();
            this.checkBoxOverwrite4 = new System.Windows.Forms.CheckBox();
            this.checkBoxOverwrite5 = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxDownloadDir
            // 
            this.textBoxDownloadDir.Location = new System.Drawing.Point(121, 8);
            this.textBoxDownloadDir.Name = "textBoxDownloadDir";
            this.textBoxDownloadDir.Size = new System.Drawing.Size(428, 20);
            this.textBoxDownloadDir.TabIndex = 1;
            this.textBoxDownloadDir.TextChanged += new System.EventHandler(this.downloadDirChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(566, 6);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Flight Data Directory";
            // 
            // textBoxFile1
            // 
            this.textBoxFile1.Location = new System.Drawing.Point(612, 82);
            this.textBoxFile1.Name = "textBoxFile1";
            this.textBoxFile1.Size = new System.Drawing.Size(314, 20);
            this.textBoxFile1.TabIndex = 8;
            // 
            // textBoxDate1
            // 
            this.textBoxDate1.Location = new System.Drawing.Point(61, 82);
            this.textBoxDate1.Name = "textBoxDate1";
            this.textBoxDate1.Size = new System.Drawing.Size(100, 20);
            this.textBoxDate1.TabIndex = 3;
            this.textBoxDate1.TextChanged += new System.EventHandler(this.flight1NameChanged);
            // 
            // textBoxDate2
            // 
            this.textBoxDate2.Location = new System.Drawing.Point(61, 120);
            this.textBoxDate2.Name = "textBoxDate2";
            this.textBoxDate2.Size = new System.Drawing.Size(100, 20);
            this.textBoxDate2.TabIndex = 9;
            this.textBoxDate2.TextChanged += new System.EventHandler(this.flight2NameChanged);
            // 
            // textBoxDate3
            // 
            this.textBoxDate3.Location = new System.Drawing.Point(61, 158);
            this.textBoxDate3.Name = "textBoxDate3";
            this.textBoxDate3.Size = new System.Drawing.Size(100, 20);
            this.textBoxDate3.TabIndex = 15;
            this.textBoxDate3.TextChanged += new System.EventHandler(this.flight3NameChanged);
            // 
            // textBoxDate4
            // 
            this.textBoxDate4.Location = new System.Drawing.Point(61, 196);
            this.textBoxDate4.Name = "textBoxDate4";
            this.textBoxDate4.Size = new System.Drawing.Size(100, 20);
            this.textBoxDate4.TabIndex = 21;
            this.textBoxDate4.TextChanged += new System.EventHandler(this.flight4NameChanged);
            // 
            // textBoxDate5
            // 
            this.textBoxDate5.Location = new System.Drawing.Point(61, 234);
            this.textBoxDate5.Name = "textBoxDate5";
            this.textBoxDate5.Size = new System.Drawing.Size(100, 20);
            this.textBoxDate5.TabIndex = 27;
            this.textBoxDate5.TextChanged += new System.EventHandler(this.flight5NameChanged);
            // 
            // textBoxFlight1
            // 
            this.textBoxFlight1.Location = new System.Drawing.Point(176, 82);
            this.textBoxFlight1.Name = "textBoxFlight1";
            this.textBoxFlight1.Size = new System.Drawing.Size(26, 20);
            this.textBoxFlight1.TabIndex = 4;
            this.textBoxFlight1.TextChanged += new System.EventHandler(this.flight1NameChanged);
            // 
            // textBoxFlight2
            // 
            this.textBoxFlight2.Location = new System.Drawing.Point(176, 120);
            this.textBoxFlight2.Name = "textBoxFlight2";
            this.textBoxFlight2.Size = new System.Drawing.Size(26, 20);
            this.textBoxFlight2.TabIndex = 10;
            this.textBoxFlight2.TextChanged += new System.EventHandler(this.flight2NameChanged);
            // 
            // textBoxFlight3
            // 
            this.textBoxFlight3.Location = new System.Drawing.Point(176, 158);
            this.textBoxFlight3.Name = "textBoxFlight3";
            this.textBoxFlight3.Size = new System.Drawing.Size(26, 20);
            this.textBoxFlight3.TabIndex = 16;
            this.textBoxFlight3.TextChanged += new System.EventHandler(this.flight3NameChanged);
            // 
            // textBoxFlight4
            // 
            this.textBoxFlight4.Location = new System.Drawing.Point(176, 196);
            this.textBoxFlight4.Name = "textBoxFlight4";
            this.textBoxFlight4.Size = new System.Drawing.Size(26, 20);
            this.textBoxFlight4.TabIndex = 22;
            this.textBoxFlight4.TextChanged += new System.EventHandler(this.flight4NameChanged);
            // 
            // textBoxFlight5
            // 
            this.textBoxFlight5.Location = new System.Drawing.Point(176, 234);
            this.textBoxFlight5.Name = "textBoxFlight5";
            this.textBoxFlight5.Size = new System.Drawing.Size(26, 20);
            this.textBoxFlight5.TabIndex = 28;
            this.textBoxFlight5.TextChanged += new System.EventHandler(this.flight5NameChanged);
            // 
            // textBoxMotor1
            // 
            this.textBoxMotor1.Location = new System.Drawing.Point(389, 82);
            this.textBoxMotor1.Name = "textBoxMotor1";
            this.textBoxMotor1.Size = new System.Drawing.Size(53, 20);
            this.textBoxMotor1.TabIndex = 6;
            this.textBoxMotor1.TextChanged += new System.EventHandler(this.flight1NameChanged);
            // 
            // textBoxMotor2
            // 
            this.textBoxMotor2.Location = new System.Drawing.Point(389, 120);
            this.textBoxMotor2.Name = "textBoxMotor2";
            this.textBoxMotor2.Size = new System.Drawing.Size(53, 20);
            this.textBoxMotor2.TabIndex = 12;
            this.textBoxMotor2.TextChanged += new System.EventHandler(this.flight2NameChanged);
            // 
            // textBoxMotor3
            // 
            this.textBoxMotor3.Location = new System.Drawing.Point(389, 158);
            this.textBoxMotor3.Name = "textBoxMotor3";
            this.textBoxMotor3.Size = new System.Drawing.Size(53, 20);
            this.textBoxMotor3.TabIndex = 18;
            this.textBoxMotor3.TextChanged += new System.EventHandler(this.flight3NameChanged);
            // 
            // textBoxMotor4
            // 
            this.textBoxMotor4.Location = new System.Drawing.Point(389, 196);
            this.textBoxMotor4.Name = "textBoxMotor4";
            this.textBoxMotor4.Size = new System.Drawing.Size(53, 20);
            this.textBoxMotor4.TabIndex = 24;
            this.textBoxMotor4.TextChanged += new System.EventHandler(this.flight4NameChanged);
            // 
            // textBoxMotor5
            // 
            this.textBoxMotor5.Location = new System.Drawing.Point(389, 234);
            this.textBoxMotor5.Name = "textBoxMotor5";
            this.textBoxMotor5.Size = new System.Drawing.Size(53, 20);
            this.textBoxMotor5.TabIndex = 30;
            this.textBoxMotor5.TextChanged += new System.EventHandler(this.flight5NameChanged);
            // 
            // textBoxRocket1
            // 
            this.textBoxRocket1.Location = new System.Drawing.Point(217, 82);
            this.textBoxRocket1.Name = "textBoxRocket1";
            this.textBoxRocket1.Size = new System.Drawing.Size(157, 20);
            this.textBoxRocket1.TabIndex = 5;
            this.textBoxRocket1.TextChanged += new System.EventHandler(this.flight1NameChanged);
            // 
            // textBoxRocket2
            // 
            this.textBoxRocket2.Location = new System.Drawing.Point(217, 120);
            this.textBoxRocket2.Name = "textBoxRocket2";
            this.textBoxRocket2.Size = new System.Drawing.Size(157, 20);
            this.textBoxRocket2.TabIndex = 11;
            this.textBoxRocket2.TextChanged += new System.EventHandler(this.flight2NameChanged);
            // 
            // textBoxRocket3
            // 
            this.textBoxRocket3.Location = new System.Drawing.Point(217, 158);
            this.textBoxRocket3.Name = "textBoxRocket3";
            this.textBoxRocket3.Size = new System.Drawing.Size(157, 20);
            this.textBoxRocket3.TabIndex = 17;
            this.textBoxRocket3.TextChanged += new System.EventHandler(this.flight3NameChanged);
            // 
            // textBoxRocket4
            // 
            this.textBoxRocket4.Location = new System.Drawing.Point(217, 196);
            this.textBoxRocket4.Name = "textBoxRocket4";
            this.textBoxRocket4.Size = new System.Drawing.Size(157, 20);
            this.textBoxRocket4.TabIndex = 23;
            this.textBoxRocket4.TextChanged += new System.EventHandler(this.flight4NameChanged);
            // 
            // textBoxRocket5
            // 
            this.textBoxRocket5.Location = new System.Drawing.Point(217, 234);
            this.textBoxRocket5.Name = "textBoxRocket5";
            this.textBoxRocket5.Size = new System.Drawing.Size(157, 20);
            this.textBoxRocket5.TabIndex = 29;
            this.textBoxRocket5.TextChanged += new System.EventHandler(this.flight5NameChanged);
            // 
            // textBoxDesc1
            // 
            this.textBoxDesc1.Location = new System.Drawing.Point(457, 82);
            this.textBoxDesc1.Name = "textBoxDesc1";
            this.textBoxDesc1.Size = new System.Drawing.Size(140, 20);
            this.textBoxDesc1.TabIndex = 7;
            this.textBoxDesc1.TextChanged += new System.EventHandler(this.flight1NameChanged);
            // 
            // textBoxFile2
            // 
            this.textBoxFile2.Location = new System.Drawing.Point(614, 120);
            this.textBoxFile2.Name = "textBoxFile2";
            this.textBoxFile2.Size = new System.Drawing.Size(314, 20);
            this.textBoxFile2.TabIndex = 14;
            // 
            // textBoxFile3
            // 
            this.textBoxFile3.Location = new System.Drawing.Point(614, 158);
            this.textBoxFile3.Name = "textBoxFile3";
            this.textBoxFile3.Size = new System.Drawing.Size(314, 20);
            this.textBoxFile3.TabIndex = 20;
            // 
            // textBoxFile4
            // 
            this.textBoxFile4.Location = new System.Drawing.Point(614, 196);
            this.textBoxFile4.Name = "textBoxFile4";
            this.textBoxFile4.Size = new System.Drawing.Size(314, 20);
            this.textBoxFile4.TabIndex = 26;
            // 
            // textBoxFile5
            // 
            this.textBoxFile5.Location = new System.Drawing.Point(614, 234);
            this.textBoxFile5.Name = "textBoxFile5";
            this.textBoxFile5.Size = new System.Drawing.Size(314, 20);
            this.textBoxFile5.TabIndex = 32;
            // 
            // textBoxDesc2
            // 
            this.textBoxDesc2.Location = new System.Drawing.Point(457, 120);
            this.textBoxDesc2.Name = "textBoxDesc2";
            this.textBoxDesc2.Size = new System.Drawing.Size(140, 20);
            this.textBoxDesc2.TabIndex = 13;
            this.textBoxDesc2.TextChanged += new System.EventHandler(this.flight2NameChanged);
            // 
            // textBoxDesc3
            // 
            this.textBoxDesc3.Location = new System.Drawing.Point(457, 158);
            this.textBoxDesc3.Name = "textBoxDesc3";
            this.textBoxDesc3.Size = new System.Drawing.Size(140, 20);
            this.textBoxDesc3.TabIndex = 19;
            this.textBoxDesc3.TextChanged += new System.EventHandler(this.flight3NameChanged);
            // 
            // textBoxDesc4
            // 
            this.textBoxDesc4.Location = new System.Drawing.Point(457, 196);
            this.textBoxDesc4.Name = "textBoxDesc4";
            this.textBoxDesc4.Size = new System.Drawing.Size(140, 20);
            this.textBoxDesc4.TabIndex = 25;
            this.textBoxDesc4.TextChanged += new System.EventHandler(this.flight4NameChanged);
            // 
            // textBoxDesc5
            // 
            this.textBoxDesc5.Location = new System.Drawing.Point(457, 234);
            this.textBoxDesc5.Name = "textBoxDesc5";
            this.textBoxDesc5.Size = new System.Drawing.Size(140, 20);
            this.textBoxDesc5.TabIndex = 31;
            this.textBoxDesc5.TextChanged += new System.EventHandler(this.flight5NameChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(58, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 33;
            this.label2.Text = "Date";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(173, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 34;
            this.label3.Text = "Flight";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(214, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 35;
            this.label4.Text = "Rocket";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(386, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 36;
            this.label5.Text = "Motor";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(454, 55);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 13);
            this.label6.TabIndex = 37;
            this.label6.Text = "Short Description";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(611, 55);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(97, 13);
            this.label7.TabIndex = 38;
            this.label7.Text = "File Name for Flight";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(853, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 39;
            this.button1.Text = "Download!";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.Download_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(851, 45);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 40;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // checkBoxOverwrite1
            // 
            this.checkBoxOverwrite1.AutoSize = true;
            this.checkBoxOverwrite1.Location = new System.Drawing.Point(936, 84);
            this.checkBoxOverwrite1.Name = "checkBoxOverwrite1";
            this.checkBoxOverwrite1.Size = new System.Drawing.Size(71, 17);
            this.checkBoxOverwrite1.TabIndex = 41;
            this.checkBoxOverwrite1.Text = "Overwrite";
            this.checkBoxOverwrite1.UseVisualStyleBackColor = true;
            // 
            // checkBoxOverwrite2
            // 
            this.checkBoxOverwrite2.AutoSize = true;
            this.checkBoxOverwrite2.Location = new System.Drawing.Point(936, 122);
            this.checkBoxOverwrite2.Name = "checkBoxOverwrite2";
            this.checkBoxOverwrite2.Size = new System.Drawing.Size(71, 17);
            this.checkBoxOverwrite2.TabIndex = 42;
            this.checkBoxOverwrite2.Text = "Overwrite";
            this.checkBoxOverwrite2.UseVisualStyleBackColor = true;
            // 
            // checkBoxOverwrite3
            // 
            this.checkBoxOverwrite3.AutoSize = true;
            this.checkBoxOverwrite3.Location = new System.Drawing.Point(936, 160);
            this.checkBoxOverwrite3.Name = "checkBoxOverwrite3";
            this.checkBoxOverwrite3.Size = new System.Drawing.Size(71, 17);
            this.checkBoxOverwrite3.TabIndex = 43;
            this.checkBoxOverwrite3.Text = "Overwrite";
            this.checkBoxOverwrite3.UseVisualStyleBackColor = true;
            // 
            // checkBoxOverwrite4
            // 
            this.checkBoxOverwrite4.AutoSize = true;
            this.checkBoxOverwrite4.Location = new System.Drawing.Point(936, 198);
            this.checkBoxOverwrite4.Name = "checkBoxOverwrite4";
            this.checkBoxOverwrite4.Size = new System.Drawing.Size(71, 17);
            this.checkBoxOverwrite4.TabIndex = 44;
            this.checkBoxOverwrite4.Text = "Overwrite";
            this.checkBoxOverwrite4.UseVisualStyleBackColor = true;
            // 
            // checkBoxOverwrite5
            // 
            this.checkBoxOverwrite5.AutoSize = true;
            this.checkBoxOverwrite5.Location = new System.Drawing.Point(936, 237);
            this.checkBoxOverwrite5.Name = "checkBoxOverwrite5";
            this.checkBoxOverwrite5.Size = new System.Drawing.Size(71, 17);
            this.checkBoxOverwrite5.TabIndex = 45;
            this.checkBoxOverwrite5.Text = "Overwrite";
            this.checkBoxOverwrite5.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 84);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 13);
            this.label8.TabIndex = 46;
            this.label8.Text = "Bank 1:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 122);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(44, 13);
            this.label9.TabIndex = 47;
            this.label9.Text = "Bank 2:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 160);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(44, 13);
            this.label10.TabIndex = 48;
            this.label10.Text = "Bank 3:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 198);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(44, 13);
            this.label11.TabIndex = 49;
            this.label11.Text = "Bank 4:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 237);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(44, 13);
            this.label12.TabIndex = 50;
            this.label12.Text = "Bank 5:";
            // 
            // dlgDownloadAll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1017, 269);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.checkBoxOverwrite5);
            this.Controls.Add(this.checkBoxOverwrite4);
            this.Controls.Add(this.checkBoxOverwrite3);
            this.Controls.Add(this.checkBoxOverwrite2);
            this.Controls.Add(this.checkBoxOverwrite1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxDesc5);
            this.Controls.Add(this.textBoxDesc4);
            this.Controls.Add(this.textBoxDesc3);
            this.Controls.Add(this.textBoxDesc2);
            this.Controls.Add(this.textBoxFile5);
            this.Controls.Add(this.textBoxFile4);
            this.Controls.Add(this.textBoxFile3);
            this.Controls.Add(this.textBoxFile2);
            this.Controls.Add(this.textBoxDesc1);
            this.Controls.Add(this.textBoxRocket5);
            this.Controls.Add(this.textBoxRocket4);
            this.Controls.Add(this.textBoxRocket3);
            this.Controls.Add(this.textBoxRocket2);
            this.Controls.Add(this.textBoxRocket1);
            this.Controls.Add(this.textBoxMotor5);
            this.Controls.Add(this.textBoxMotor4);
            this.Controls.Add(this.textBoxMotor3);
            this.Controls.Add(this.textBoxMotor2);
            this.Controls.Add(this.textBoxMotor1);
            this.Controls.Add(this.textBoxFlight5);
            this.Controls.Add(this.textBoxFlight4);
            this.Controls.Add(this.textBoxFlight3);
            this.Controls.Add(this.textBoxFlight2);
            this.Controls.Add(this.textBoxFlight1);
            this.Controls.Add(this.textBoxDate5);
            this.Controls.Add(this.textBoxDate4);
            this.Controls.Add(this.textBoxDate3);
            this.Controls.Add(this.textBoxDate2);
            this.Controls.Add(this.textBoxDate1);
            this.Controls.Add(this.textBoxFile1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.textBoxDownloadDir);
            this.Name = "dlgDownloadAll";
            this.Text = "Download all flights";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxDownloadDir;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxFile1;
        private System.Windows.Forms.TextBox textBoxDate1;
        private System.Windows.Forms.TextBox textBoxDate2;
        private System.Windows.Forms.TextBox textBoxDate3;
        private System.Windows.Forms.TextBox textBoxDate4;
        private System.Windows.Forms.TextBox textBoxDate5;
        private System.Windows.Forms.TextBox textBoxFlight1;
        private System.Windows.Forms.TextBox textBoxFlight2;
        private System.Windows.Forms.TextBox textBoxFlight3;
        private System.Windows.Forms.TextBox textBoxFlight4;
        private System.Windows.Forms.TextBox textBoxFlight5;
        private System.Windows.Forms.TextBox textBoxMotor1;
        private System.Windows.Forms.TextBox textBoxMotor2;
        private System.Windows.Forms.TextBox textBoxMotor3;
        private System.Windows.Forms.TextBox textBoxMotor4;
        private System.Windows.Forms.TextBox textBoxMotor5;
        private System.Windows.Forms.TextBox textBoxRocket1;
        private System.Windows.Forms.TextBox textBoxRocket2;
        private System.Windows.Forms.TextBox textBoxRocket3;
        private System.Windows.Forms.TextBox textBoxRocket4;
        private System.Windows.Forms.TextBox textBoxRocket5;
        private System.Windows.Forms.TextBox textBoxDesc1;
        private System.Windows.Forms.TextBox textBoxFile2;
        private System.Windows.Forms.TextBox textBoxFile3;
        private System.Windows.Forms.TextBox textBoxFile4;
        private System.Windows.Forms.TextBox textBoxFile5;
        private System.Windows.Forms.TextBox textBoxDesc2;
        private System.Windows.Forms.TextBox textBoxDesc3;
        private System.Windows.Forms.TextBox textBoxDesc4;
        private System.Windows.Forms.TextBox textBoxDesc5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox checkBoxOverwrite1;
        private System.Windows.Forms.CheckBox checkBoxOverwrite2;
        private System.Windows.Forms.CheckBox checkBoxOverwrite3;
        private System.Windows.Forms.CheckBox checkBoxOverwrite4;
        private System.Windows.Forms.CheckBox checkBoxOverwrite5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
    }
}

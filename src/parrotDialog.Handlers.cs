/*
 * Handles the dialog's user actions for an altimeter: downloading or erasing a flight bank,
 * capturing live data to a file, and building, saving, loading and resetting a configuration.
 * Download, erase, program and re-read handlers send a command with WriteCommand or set shared
 * fields (rMode, confirmWaitMode, writeCharPosition, programString, sw, stopDownload) for other
 * code in the class to act on. Each of the three outputs (apogee, main, third) is a 16-bit word
 * with one checkbox per bit. checkBits and btnProgram_Click build these words from the checkboxes
 * and OR in the matching *DefBits value. Several text boxes chain through TextChanged events:
 * launch-site altitude becomes an atmosphere ratio, then pressure differences for two heights,
 * then counts.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


namespace Parrot1
{
    public partial class parrotDialog : System.Windows.Forms.Form
    {
        #region IDisposable implementation

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components.Dispose runs only on an explicit dispose. Any exception it throws is
            // swallowed, so base.Dispose still runs.
            if (disposing && (components != null))
            {
                try
                {
                    components.Dispose();
                }
                catch
                { }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Method to communicate with underlying C code

        /// <summary>
        /// comIgnore is set before the altimeter is closed, so code that checks it sees the flag
        /// before the connection goes away. An open capture file is closed, and the owning window
        /// is told this dialog is closing.
        /// </summary>
        private void cfgDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            comIgnore = true;
            CloseAltimeter(altimeter);
            if (captureStream != null)
                captureStream.Close();
            Form1.dlgWind.WindowClosing(this);
        }
        #endregion

        private void textBox4_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Shared by the five download buttons. The user picks a file, then the flight-read state
        /// is set and a modal progress dialog opens. sw stays open after this method returns, for
        /// the code that handles the flight data.
        /// </summary>
        private void btnDownload_Click(int flightNumber)
        {
            SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
            dlg.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
            dlg.DefaultExt = "FIPa";
            // The chosen name is read before the dialog is disposed. Cancelling returns before any
            // file is created or any command is sent.
            DialogResult rslt = dlg.ShowDialog();
            string filename = dlg.FileName;
            dlg.Dispose();

            // OK pressed
            if (rslt != DialogResult.OK)
            {
                return;
            }

            this.saveFileName = filename;

            // false overwrites any existing file of that name instead of appending to it.
            this.sw = new StreamWriter(saveFileName, false);	// Open the new file again and write
            this.flightNum = flightNumber;
            textBoxLive.AppendText("Downloading flight #" + flightNum.ToString() + "...");
            // For flight 3 the command is "w3". Erase sends this same text, so rMode is what tells
            // the two replies apart.
            string s = "w" + flightNumber.ToString();
            parrotDialog.WriteCommand(altimeter, s);
            this.numReads = 0;
            this.readModeActive = false;
            this.confirmWaitMode = true;
            // numReads is reset and lastReadTime is set well below zero, so the read loop begins
            // from a clean count. confirmWaitMode starts the flight-read sequence waiting for the
            // altimeter to confirm.
            this.lastReadTime = -100.0;
            this.rMode = readMode.flightRead;
            this.dlgP = new dlgProgress();
            this.dlgP.textBoxProgress.Text = "";
            this.dlgP.textBoxProgress.Text = "Downloading flight# " + flightNumber.ToString() + "\r\n";
            this.dlgP.textBoxProgress.AppendText("File: " + saveFileName + "\r\n");
            // ShowDialog is modal, so this handler does not return until the progress dialog
            // closes.
            this.dlgP.ShowDialog(this);
        }
        /// <summary>
        /// Each numbered download button passes its bank number, 1 to 5, to the shared handler.
        /// </summary>
        private void btnDownload1_Click(object sender, EventArgs e)
        {
            btnDownload_Click(1);
        }

        private void btnDownload2_Click(object sender, EventArgs e)
        {
            btnDownload_Click(2);
        }

        private void btnDownload3_Click(object sender, EventArgs e)
        {
            btnDownload_Click(3);
        }

        private void btnDownload4_Click(object sender, EventArgs e)
        {
            btnDownload_Click(4);
        }

        private void btnDownload5_Click(object sender, EventArgs e)
        {
            btnDownload_Click(5);
        }

        /// <summary>
        /// Erase sends the command only after the user answers Yes. It sets confirmWaitMode and
        /// rMode.flightErase in the same way a download sets up a flight read.
        /// </summary>
        private void btnErase_Click(int flightNumber)
        {
            if (MessageBox.Show("Are you sure you want to erase flight bank #" + flightNumber.ToString() + "?", "Please Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.flightNum = flightNumber;
                textBoxLive.AppendText("Erasing flight #" + flightNum.ToString() + "...");
                string s = "w" + flightNumber.ToString();
                WriteCommand(altimeter, s);
                this.confirmWaitMode = true;
                this.rMode = readMode.flightErase;
            }
        }

        /// <summary>
        /// Each numbered erase button passes its bank number, 1 to 5, to the shared handler.
        /// </summary>
        private void btnErase1_Click(object sender, EventArgs e)
        {
            btnErase_Click(1);
        }

        private void btnErase2_Click(object sender, EventArgs e)
        {
            btnErase_Click(2);
        }

        private void btnErase3_Click(object sender, EventArgs e)
        {
            btnErase_Click(3);
        }

        private void btnErase4_Click(object sender, EventArgs e)
        {
            btnErase_Click(4);
        }

        private void btnErase5_Click(object sender, EventArgs e)
        {
            btnErase_Click(5);
        }
        /// <summary>
        /// Chooses a preset bit pattern for the third output from the selected mode name. It ORs in
        /// thirdDefBits and pushes the result to the checkboxes. "Custom" returns without changing
        /// any checkbox.
        /// </summary>
        private void cb3rdMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(thirdDefBits == 0)
            {
                // No initial data loaded.
                return;
            }

            string selectedMode = cb3rdMode.Text;
            int newBits = 0;

            // The texts must match the combo box items exactly. With any other text, newBits stays
            // 0 and is still passed on.
            if(selectedMode == "At Apogee (Accelerometer)")
                 newBits = 13864 | thirdDefBits;
            else if(selectedMode == "At Low Altitude")
                newBits = 12810 | thirdDefBits;
            else if (selectedMode == "At Apogee (Barometric) [constant on]")
                newBits = 13850 | thirdDefBits;
            else if(selectedMode == "2nd Stage At Burnout")
                newBits = 5678 | thirdDefBits;
            else if(selectedMode == "2nd Stage With Vertical Check")
                newBits = 3106 | thirdDefBits;
            else if(selectedMode == "Pure Timer")
                newBits = 13870 | thirdDefBits;
            else if(selectedMode == "Output Disabled")
                newBits = 9734 | thirdDefBits;
            else if(selectedMode == "At Liftoff")
                newBits = 15918 | thirdDefBits;
            else if(selectedMode == "Custom")
                return;

            // SetCheckThirdFlags gets the combined word, which holds the preset bits plus every
            // thirdDefBits bit.
            SetCheckThirdFlags(newBits);
        }

        /// <summary>
        /// Works the same way as the third-output handler, but uses mainDefBits and the main
        /// checkboxes.
        /// </summary>
        private void cbMainMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(mainDefBits == 0)
            {
                // No initial data loaded.
                return;
            }

            string selectedMode = cbMainMode.Text;
            int newBits = 0;

            if(selectedMode == "At Apogee (Accelerometer)")
                newBits = 13864 | mainDefBits;
            else if(selectedMode == "At Low Altitude")
                newBits = 12810 | mainDefBits;
            else if(selectedMode == "At Apogee (Barometric) [constant on]")
                newBits = 13850 | mainDefBits;
            else if(selectedMode == "2nd Stage At Burnout")
                newBits = 5678 | mainDefBits;
            else if(selectedMode == "2nd Stage With Vertical Check")
                newBits = 3106 | mainDefBits;
            else if(selectedMode == "Pure Timer")
                newBits = 13870 | mainDefBits;
            else if(selectedMode == "Output Disabled")
                newBits = 9734 | mainDefBits;
            else if(selectedMode == "At Liftoff")
                newBits = 15918 | mainDefBits;
            else if(selectedMode == "Custom")
                return;

            SetCheckMainFlags(newBits);
        }

        /// <summary>
        /// Works the same way as the third-output handler, but uses apogeeDefBits and the apogee
        /// checkboxes.
        /// </summary>
        private void cbApogeeMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(apogeeDefBits == 0)
            {
                // No initial data loaded.
                return;
            }

            string selectedMode = cbApogeeMode.Text;
            int newBits = 0;

            if(selectedMode == "At Apogee (Accelerometer)")
                newBits = 13864 | apogeeDefBits;
            else if(selectedMode == "At Low Altitude")
                newBits = 12810 | apogeeDefBits;
            else if(selectedMode == "At Apogee (Barometric) [constant on]")
                newBits = 13850 | apogeeDefBits;
            else if(selectedMode == "2nd Stage At Burnout")
                newBits = 5678 | apogeeDefBits;
            else if(selectedMode == "2nd Stage With Vertical Check")
                newBits = 3106 | apogeeDefBits;
            else if(selectedMode == "Pure Timer")
                newBits = 13870 | apogeeDefBits;
            else if(selectedMode == "Output Disabled")
                newBits = 9734 | apogeeDefBits;
            else if(selectedMode == "At Liftoff")
                newBits = 15918 | apogeeDefBits;
            else if(selectedMode == "Custom")
                return;

            SetCheckApogeeFlags(newBits);
        }

		/// <summary>
		/// Rebuilds all three output words from the checkboxes, then lets SetModeText update each
		/// mode combo box to match. The ckApogee1_CheckedChanged handler calls it, and that handler
		/// is named for the first apogee checkbox.
		/// </summary>
		private void checkBits()
		{
            // 0=1, calc apogee, out 3, calc low, alt read, main out, vert, high alt, gnd level, liftoff, burnout, gnd startup (set to zero)
            int c, d;

            c = 0;
            d = 0;

            // An unchecked box sets its bit, so the logic is inverted. c gathers the high byte:
            // boxes 1 to 6 give 128, 32, 16, 8, 4 and 2, which end up as bits 15 and 13 to 9.
            if(ckApogee1.Checked == false)
                c += 128;
            if(ckApogee2.Checked == false)
                c += 32;
            if(ckApogee3.Checked == false)
                c += 16;
            if(ckApogee4.Checked == false)
                c += 8;
            if(ckApogee5.Checked == false)
                c += 4;
            if(ckApogee6.Checked == false)
                c += 2;
            // d is the low byte: boxes 7 to 10 set bits 5, 3, 2 and 1 when unchecked.
            if(ckApogee7.Checked == false)
                d += 32;
            if(ckApogee8.Checked == false)
                d += 8;
            if(ckApogee9.Checked == false)
                d += 4;
            if(ckApogee10.Checked == false)
                d += 2;
            // Box 11 is the only one that sets its bit (16, bit 4) when checked.
            if(ckApogee11.Checked == true)
                d += 16;

            // Example: with every box checked, c = 0 and d = 16, so the word is 16. With every box
            // unchecked, c = 190 and d = 46, so the word is 190 << 8 + 46 = 48686.
            apogeeBits = (c << 8) + d ;
            // The OR keeps every bit set in apogeeDefBits, whatever the checkboxes say.
            apogeeBits = apogeeBits | apogeeDefBits;            
           // 0=1, calc apogee, out 2, calc low, alt read, main out, vert, high alt, gnd level, liftoff, burnout, gnd startup (set to zero)
            c = 0;
            d = 0;

            if(ckMain1.Checked == false)
                c += 128;
            if(ckMain2.Checked == false)
                c += 32;
            if(ckMain3.Checked == false)
                c += 16;
            if(ckMain4.Checked == false)
                c += 8;
            if(ckMain5.Checked == false)
                c += 4;
            if(ckMain6.Checked == false)
                c += 2;
            if(ckMain7.Checked == false)
                d += 32;
            if(ckMain8.Checked == false)
                d += 8;
            if(ckMain9.Checked == false)
                d += 4;
            if(ckMain10.Checked == false)
                d += 2;
            if(ckMain11.Checked == true)
                d += 16;

            mainBits = (c << 8) + d ;
            mainBits = mainBits | mainDefBits;
            
           // 0=1, calc apogee, out 1, calc low, alt read, main out, vert, high alt, gnd level, liftoff, burnout, gnd startup (set to zero)
            c = 0;
            d = 0;

            if(ck3rd1.Checked == false)
                c += 128;
            if(ck3rd2.Checked == false)
                c += 32;
            if(ck3rd3.Checked == false)
                c += 16;
            if(ck3rd4.Checked == false)
                c += 8;
            if(ck3rd5.Checked == false)
                c += 4;
            if(ck3rd6.Checked == false)
                c += 2;
            if(ck3rd7.Checked == false)
                d += 32;
            if(ck3rd8.Checked == false)
                d += 8;
            if(ck3rd9.Checked == false)
                d += 4;
            if(ck3rd10.Checked == false)
                d += 2;
            if(ck3rd11.Checked == true)
                d += 16;

            thirdBits = (c << 8) + d ;
            thirdBits = thirdBits | thirdDefBits;

            // The combo boxes change only after all three words are rebuilt.
            SetModeText(apogeeBits, cbApogeeMode);
            SetModeText(mainBits, cbMainMode);
            SetModeText(thirdBits, cb3rdMode);
        }

		/// <summary>
		/// All it does is recompute every word, so any checkbox can share it.
		/// </summary>
		private void ckApogee1_CheckedChanged(object sender, System.EventArgs e)
		{
            checkBits();
		}

		/// <summary>
		/// Toggles capture to disk. A non-empty capture file name stands for an active capture, and
		/// the user is asked whether to stop it. An empty name opens a file picker to start one.
		/// </summary>
		private void button12_Click(object sender, System.EventArgs e)
		{
			if(this.textBoxCaptureFile.Text != "")
			{
				if(MessageBox.Show("Do you want to stop capturing to disk?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					this.textBoxCaptureFile.Text = "";
					captureStream.Close();
					captureStream.Dispose();
                    // captureStream is set to null so the FormClosing handler skips closing it.
                    captureStream = null;
				}
			}
			else
			{
				SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
				dlg.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
				dlg.DefaultExt = "FIPa";

				if(dlg.ShowDialog() == DialogResult.OK)
				{
					// A chosen file is created or overwritten. lastCaptureTime is reset for the
					// new capture.
					this.lastCaptureTime = 0.0F;
					this.textBoxCaptureFile.Text = dlg.FileName;
					this.captureStream = new StreamWriter(dlg.FileName, false);
				}
			}
		}

        #region Configuration Programming
        /// <summary>
        /// Builds six 16-bit words and shows each as hex and as two characters, the high byte
        /// first. The twelve characters, in the order apogee, main, third, time, pressure 1,
        /// pressure 2, make the programming string. This handler sends nothing itself. On Yes it
        /// stores the string and sets writeCharPosition to 0 and rMode to cfgWrite.
        /// </summary>
        private void btnProgram_Click(object sender, EventArgs e)
        {
            // Calculate the program string
            // 0=1, calc apogee, out 3, calc low, alt read, main out, vert, high alt, gnd level, liftoff, burnout, gnd startup (set to zero)
            int c, d;
            char ch1, ch2;

            c = 0;
            d = 0;

            if (ckApogee1.Checked == false)
                c += 128;
            if (ckApogee2.Checked == false)
                c += 32;
            if (ckApogee3.Checked == false)
                c += 16;
            if (ckApogee4.Checked == false)
                c += 8;
            if (ckApogee5.Checked == false)
                c += 4;
            if (ckApogee6.Checked == false)
                c += 2;
            if (ckApogee7.Checked == false)
                d += 32;
            if (ckApogee8.Checked == false)
                d += 8;
            if (ckApogee9.Checked == false)
                d += 4;
            if (ckApogee10.Checked == false)
                d += 2;
            if (ckApogee11.Checked == true)
                d += 16;

            // The same bit layout as checkBits, so both produce identical words from the same
            // checkboxes.
            apogeeBits = (c << 8) + d;
            apogeeBits = apogeeBits | apogeeDefBits;
            textBoxApogeeHex.Text = apogeeBits.ToString("X");
            // Each byte becomes one char in the range 0 to 255. Example: word 0x4A76 gives 'J'
            // then 'v'.
            ch1 = (char)((apogeeBits & 0xFF00) >> 8);
            textBoxApogeeChar1.Text = ch1.ToString();
            ch2 = (char)(apogeeBits & 0xFF);
            textBoxApogeeChar2.Text = ch2.ToString();


            // 0=1, calc apogee, out 2, calc low, alt read, main out, vert, high alt, gnd level, liftoff, burnout, gnd startup (set to zero)
            c = 0;
            d = 0;

            if (ckMain1.Checked == false)
                c += 128;
            if (ckMain2.Checked == false)
                c += 32;
            if (ckMain3.Checked == false)
                c += 16;
            if (ckMain4.Checked == false)
                c += 8;
            if (ckMain5.Checked == false)
                c += 4;
            if (ckMain6.Checked == false)
                c += 2;
            if (ckMain7.Checked == false)
                d += 32;
            if (ckMain8.Checked == false)
                d += 8;
            if (ckMain9.Checked == false)
                d += 4;
            if (ckMain10.Checked == false)
                d += 2;
            if (ckMain11.Checked == true)
                d += 16;

            mainBits = (c << 8) + d;
            mainBits = mainBits | mainDefBits;
            textBoxMainHex.Text = mainBits.ToString("X");
            ch1 = (char)((mainBits & 0xFF00) >> 8);
            textBoxMainChar1.Text = ch1.ToString();
            ch2 = (char)(mainBits & 0xFF);
            textBoxMainChar2.Text = ch2.ToString();

            // 0=1, calc apogee, out 1, calc low, alt read, main out, vert, high alt, gnd level, liftoff, burnout, gnd startup (set to zero)
            c = 0;
            d = 0;

            // Here |= is used where the other blocks use +=. The result is the same, because each
            // value is a distinct bit and c and d start at 0.
            if (ck3rd1.Checked == false)
                c |= 128;
            if (ck3rd2.Checked == false)
                c |= 32;
            if (ck3rd3.Checked == false)
                c |= 16;
            if (ck3rd4.Checked == false)
                c |= 8;
            if (ck3rd5.Checked == false)
                c |= 4;
            if (ck3rd6.Checked == false)
                c |= 2;
            if (ck3rd7.Checked == false)
                d |= 32;
            if (ck3rd8.Checked == false)
                d |= 8;
            if (ck3rd9.Checked == false)
                d |= 4;
            if (ck3rd10.Checked == false)
                d |= 2;
            if (ck3rd11.Checked == true)
                d |= 16;

            thirdBits = (c << 8) + d;
            thirdBits = thirdBits | thirdDefBits;
            textBoxThirdHex.Text = thirdBits.ToString("X"); 
            ch1 = (char)((thirdBits & 0xFF00) >> 8);
            textBoxThirdChar1.Text = ch1.ToString();
            ch2 = (char)(thirdBits & 0xFF);
            textBoxThirdChar2.Text = ch2.ToString();

            // Time (0.96) multiplied by 50.0 divided by 8.0
            int st = (int)(((double.Parse(textBoxUserTime.Text)) * 50.0) / 8.0);
            // Bits 5 to 9 of st move to bits 9 to 13, and bits 0 to 4 move to bits 1 to 5. The
            // parts of timeDefBits that the mask 16833 keeps are then added. Example: st = 6 gives
            // 0 + 12 + (timeDefBits & 16833).
            int tb = ((st & 992) << 4) + ((st & 0x1F) << 1) + (timeDefBits & 16833);

            textBoxTimeHex.Text = tb.ToString("X");
            ch1 = (char)((tb & 0xFF00) >> 8);
            textBoxTimeChar1.Text = ch1.ToString();
            ch2 = (char)(tb & 0xFF);
            textBoxTimeChar2.Text = ch2.ToString();

            // Pressure1 (Atm 1)  multiplied by 10000.0 divided by 8.0
            int p1 = (int.Parse(string.Format("{0:F0}", (float.Parse(textBoxLSAAtm1.Text) * 10000.0) / 8.0)));
            // Uses the same split as the time word. Example: p1 = 27 gives (27 & 992) = 0 and (27
            // & 31) << 1 = 54, so pb1 = 54 + (pval1DefBits & 16833).
            int pb1 = ((p1 & 992) << 4) + ((p1 & 0x1F) << 1) + (pval1DefBits & 16833);

            textBoxPval1Hex.Text = pb1.ToString("X");
            ch1 = (char)((pb1 & 0xFF00) >> 8);
            textBoxPval1Char1.Text = ch1.ToString();
            ch2 = (char)(pb1 & 0xFF);
            textBoxPval1Char2.Text = ch2.ToString();

            // Pressure2 (Atm 2) multiplied by 10000.0 divided by 8.0 
            int p2 = (int.Parse(string.Format("{0:F0}", (float.Parse(textBoxLSAAtm2.Text) * 10000.0) / 8.0)));
            int pb2 = ((p2 & 992) << 4) + ((p2 & 0x1F) << 1) + (pval2DefBits & 16833);

            textBoxPval2Hex.Text = pb2.ToString("X");
            ch1 = (char)((pb2 & 0xFF00) >> 8);
            textBoxPval2Char1.Text = ch1.ToString();
            ch2 = (char)(pb2 & 0xFF);
            textBoxPval2Char2.Text = ch2.ToString();

            // Compose the final programming string
            textBoxProgString.Text = textBoxApogeeChar1.Text +
                                              textBoxApogeeChar2.Text +
                                              textBoxMainChar1.Text +
                                              textBoxMainChar2.Text +
                                              textBoxThirdChar1.Text +
                                              textBoxThirdChar2.Text +
                                              textBoxTimeChar1.Text +
                                              textBoxTimeChar2.Text +
                                              textBoxPval1Char1.Text +
                                              textBoxPval1Char2.Text +
                                              textBoxPval2Char1.Text +
                                              textBoxPval2Char2.Text;
            // Confirm the new configuration
            if (MessageBox.Show("Do you want to program the Parrot with this configuration '" + textBoxProgString.Text + "'?", "Please Confirm!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // writeCharPosition 0 marks the start of the 12-character string, for code that
                // acts on rMode.cfgWrite.
                programString = textBoxProgString.Text;
                writeCharPosition = 0;
                this.rMode = readMode.cfgWrite;
            }
        }

        /// <summary>
        /// Re-reads the current configuration or resets it to the factory default.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // Reset settings
            if (MessageBox.Show("Do you wish to lose any changes above and re-read the current configuration from the Parrot?", "Please Confirm!", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                // Reset settings
                if (MessageBox.Show("Do you wish to lose any changes above and reset the Parrot to the original factory configuration 'vhrJvZ@L@rNT'?", "Please Confirm!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Answering No to the re-read question leads here. The factory values are sent
                    // at once as "P" followed by the 12-character string, and the launch-site
                    // altitude box is set to 8593.
                    this.textBoxLaunchSiteAltitude.Text = "8593";
                    this.tabCfg.SelectTab(this.tabPageStatus);
                    // The config tabs stay disabled and the wait cursor stays on. This handler
                    // does not turn them back off.
                    this.Cursor = Cursors.WaitCursor;
                    this.tabCfg.Enabled = false;
                    programString = "vhrJvZ@L@rNT";

                    textBoxLive.AppendText("Programming configuration string " + programString + "...");
                    string s = "P" + programString;

                    WriteCommand(altimeter, s);
                }
            }
            else
            {
                this.tabCfg.SelectTab(this.tabPageStatus);
                this.Cursor = Cursors.WaitCursor;
                this.tabCfg.Enabled = false;
                // A re-read sends "0w" and waits for a zero confirmation. writeCharPosition 12
                // equals the length of a full configuration string.
                parrotDialog.WriteCommand(altimeter, "0w");
                confirmWaitZero = true;
                writeCharPosition = 12;
                readModeActive = false;
                this.rMode = readMode.cfgRead;
            }

        }
        #endregion

        /// <summary>
        /// Only checks that the text parses as a float; the value itself is not used. Text that
        /// does not parse is replaced with "0".
        /// </summary>
        private void textBoxLaunchSiteAltitude_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                float flval = float.Parse(textBoxLaunchSiteAltitude.Text);
            }
            catch
            {
                textBoxLaunchSiteAltitude.Text = "0";
            }
        }

        private void cfgDialog_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Copies the averaged barometric altitude into the launch-site altitude box, after the
        /// user confirms.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Do you want to set launch site altitude to current measured value?", "Please Confirm!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                textBoxLaunchSiteAltitude.Text = textBoxAvgBarometricAlt.Text;
            }

        }

        private void textBoxUserTime_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Text that does not parse is replaced with the default user time of 0.96.
        /// </summary>
        private void textBoxUserTime_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                float flval = float.Parse(textBoxUserTime.Text);
            }
            catch
            {
                textBoxUserTime.Text = "0.96";
            }
        }

        /// <summary>
        /// Mirrors height 1 into textBoxLSAFt1, whose TextChanged handler recomputes pressure
        /// difference 1.
        /// </summary>
        private void textBoxHgt1_TextChanged(object sender, System.EventArgs e)
        {
            textBoxLSAFt1.Text = textBoxHgt1.Text;
        }

        /// <summary>
        /// Text that does not parse is replaced with the default height 600.
        /// </summary>
        private void textBoxHgt1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                float flval = float.Parse(textBoxHgt1.Text);
            }
            catch
            {
                textBoxHgt1.Text = "600";
            }
        }

        /// <summary>
        /// Mirrors height 2 into textBoxLSAFt2, whose TextChanged handler recomputes pressure
        /// difference 2.
        /// </summary>
        private void textBoxHgt2_TextChanged(object sender, System.EventArgs e)
        {
            textBoxLSAFt2.Text = textBoxHgt2.Text;
        }

        /// <summary>
        /// Text that does not parse is replaced with the default height 6000.
        /// </summary>
        private void textBoxHgt2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                float flval = float.Parse(textBoxHgt2.Text);
            }
            catch
            {
                textBoxHgt2.Text = "6000";
            }
        }

		private void textBoxLSAlt_TextChanged(object sender, System.EventArgs e)
		{
			float lsAlt;
			// Text that is not a number, such as a launch site altitude cleared while it is being
			// edited, leaves the pressure as it was.
			if (!float.TryParse(textBoxLSAlt.Text, out lsAlt))
				return;
			// Standard-atmosphere pressure ratio, (1 - 0.00198122*h/288.15)^5.2559, where the
			// lapse rate is in K per foot, so h is in feet. For example, h = 0 gives 1.0 and h =
			// 8593 gives about 0.73.
			float atm1 = (float)Math.Pow(1 - lsAlt * 0.00198122f / 288.15f, 5.255882740020752);
			
			textBoxLSAtm.Text = atm1.ToString();
		}

		/// <summary>
		/// Pressure difference 1 is the launch-site ratio minus the ratio at launch-site altitude
		/// plus height 1. Both lengths must be non-empty.
		/// </summary>
		private void textBoxLSAFt1_TextChanged(object sender, EventArgs e)
		{
			if(textBoxLSAlt.Text.Length > 0 && textBoxLSAFt1.Text.Length > 0)
			{
				// Example: launch site 0 ft and height 600 ft give 1.0 − (1 − 600 × 0.00198122 /
				// 288.15)^5.2559 ≈ 1.0 − 0.9785 = 0.0215.
				float a = float.Parse(textBoxLSAtm.Text) - (float)Math.Pow(1 - (float.Parse(textBoxLSAFt1.Text) + float.Parse(textBoxLSAlt.Text)) * 0.00198122 / 288.15, 5.255882646652266);

				textBoxLSAAtm1.Text = a.ToString("F4");
			}
		}

		/// <summary>
		/// Uses the same formula as height 1, but with height 2 and textBoxLSAAtm2.
		/// </summary>
		private void textBoxLSAFt2_TextChanged(object sender, EventArgs e)
		{
			if(textBoxLSAlt.Text.Length > 0 && textBoxLSAFt2.Text.Length > 0)
			{
				float a = float.Parse(textBoxLSAtm.Text) - (float)Math.Pow(1 - (float.Parse(textBoxLSAFt2.Text) + float.Parse(textBoxLSAlt.Text)) * 0.00198122 / 288.15, 5.255882646652266);

				textBoxLSAAtm2.Text = a.ToString("F4");
			}
		}

		private void textBoxLSAAtm1_TextChanged(object sender, System.EventArgs e)
		{
			// Converts pressure difference 1 to counts with the same × 10000 / 8 scaling
			// btnProgram_Click uses. Example: "0.0215" gives 26.875, shown as "27".
			textBoxP1Cnts.Text = (float.Parse(textBoxLSAAtm1.Text) * 10000.0f/8.0f).ToString("F0");
		}

		private void textBoxLSAAtm2_TextChanged(object sender, System.EventArgs e)
		{
			// Works the same way for pressure difference 2.
			textBoxP2Cnts.Text = (float.Parse(textBoxLSAAtm2.Text) * 10000.0f/8.0f).ToString("F0");
		}



		/// <summary>
		/// After the user confirms, this only raises stopDownload for the download code to act on.
		/// </summary>
		private void button1_Click_1(object sender, System.EventArgs e)
		{
			if(MessageBox.Show(this, "Are you sure you want to stop the download at this point?", "Please Confirm!", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				this.stopDownload = true;
			}
		}

		/// <summary>
		/// Saves the six words as decimal "Name=value" lines that btnConfigLoad_Click reads back.
		/// </summary>
		private void btnConfigSave_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
			dlg.Filter = "Parrot Config Files|*.ParrotCfg";
			dlg.DefaultExt = "ParrotCfg";
			dlg.ShowDialog();
			string filename = dlg.FileName;
			dlg.Dispose();
			// A cancelled dialog leaves FileName empty, so this length test is what skips saving.
			if(filename.Length > 0)
			{
                // calculateProgramString runs before the six words are written out.
                calculateProgramString();
                sw = new StreamWriter(filename, false);
				sw.WriteLine("Apogee=" + apogeeBits.ToString());
				sw.WriteLine("Main=" + mainBits.ToString());
				sw.WriteLine("3rd=" + thirdBits.ToString());
				sw.WriteLine("Tval=" + timeBits.ToString());
				sw.WriteLine("Hgt1=" + pval1Bits.ToString());
				sw.WriteLine("Hgt2=" + pval2Bits.ToString());
				sw.Close();
			}
		}

		/// <summary>
		/// Reads "Name=value" lines in any order and restores any words it finds. Lines with no
		/// known name are skipped, and names that are absent keep their current values.
		/// </summary>
		private void btnConfigLoad_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
			dlg.Filter = "Parrot Config Files|*.ParrotCfg";
			dlg.DefaultExt = "ParrotCfg";
			dlg.ShowDialog();
			string filename = dlg.FileName;
			dlg.Dispose();
			if(filename.Length > 0)
			{
				StreamReader sr = new StreamReader(filename);
				int cnt = 0;
				while(!(sr.EndOfStream))
				{
					++cnt;
					string name = sr.ReadLine();
					// The tests are separate ifs using Contains, so a single line could match more
					// than one name.
					if(name.Contains("Apogee"))
					{
						// Substring skips the name and its "=". Example: "Apogee=12345" yields
						// "12345". The three output words get their *DefBits ORed back in.
						apogeeBits = int.Parse(name.Substring("Apogee".Length + 1));
						apogeeBits = apogeeBits | apogeeDefBits;
						SetCheckApogeeFlags(apogeeBits);
					}
					if(name.Contains("Main"))
					{
						mainBits = int.Parse(name.Substring("Main".Length + 1));
						mainBits = mainBits | mainDefBits;
						SetCheckMainFlags(mainBits);
					}
					if(name.Contains("3rd"))
					{
						thirdBits = int.Parse(name.Substring("3rd".Length + 1));
						thirdBits = thirdBits | thirdDefBits;
						SetCheckThirdFlags(thirdBits);
					}
					if(name.Contains("Tval"))
					{
						timeBits = int.Parse(name.Substring("Tval".Length + 1));
					}
					if(name.Contains("Hgt1"))
					{
						pval1Bits = int.Parse(name.Substring("Hgt1".Length + 1));
					}
					if(name.Contains("Hgt2"))
					{
						pval2Bits = int.Parse(name.Substring("Hgt2".Length + 1));
					}
				}
				// The time and pressure words are applied together after the whole file is read.
				SetUserValues(timeBits, pval1Bits, pval2Bits);

				sr.Close();
			}
		}
    }
}

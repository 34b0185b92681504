/*
 * Event handlers for a device configuration and download dialog that talks to an altimeter handle.
 * Checkbox and combo box states become per-channel bit words, and those words are folded into a
 * program string. Most handlers start an exchange by sending a command or setting rMode,
 * writeCharPosition, programString and confirmWaitMode, which the serial path outside these
 * handlers reads. A download then blocks in a modal progress dialog until that dialog closes. The
 * updatingConfig flag lets one control change others without their handlers rebuilding the bit
 * words. Configurations are saved to and loaded from text files as name=value lines, and
 * firmwareVersion decides which lines apply.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// this is the form class for the configuration dialog interface to the Raven
	/// </summary>

	using System.ComponentModel;
    using System.Resources;

    using RenriTra;

    public partial class ravenDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// Before closing, compares the freshly built program string with the one last read from
        /// the device. A difference leads to the Program tab (index 1) and either asks to discard
        /// or starts a write. Only when nothing is pending, or the user accepts the loss, are the
        /// COM port, the data-file window, a running capture and the window registration released.
        /// </summary>
        private void cfgDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The string is rebuilt first, so the comparison on the next line reflects the current
            // controls rather than the last computed text.
            calculateProgramString();
            if (textBoxProgString.Text != textBoxOldProgramString.Text)
            {
                // Index 1 is selected before any prompt, so the user sees the pending settings
                // while deciding.
                tabCfg.SelectedIndex = 1;
                // A disabled Program button outside offline mode is treated as an invalid
                // configuration. The user can only keep the dialog open or close without writing
                // anything.
                if (!btnProgram.Enabled && !offlineMode)
                {
                    btnProgram.BackColor = Color.Yellow;
                    if (MessageBox.Show("You have an invalid configuration that is not written to the altimeter.  Do you want to close anyway without saving?", "Warning", MessageBoxButtons.YesNo)  == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    // Answering Yes keeps the form open (e.Cancel) and queues a write exactly as
                    // btnProgram_Click does. Answering No, or being in offline mode, falls through
                    // to the release steps below.
                    if (!offlineMode && MessageBox.Show("Changes to the deployment settings have not been sent to the altimeter.  Do you want to program the altimeter with the new settings?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        calculateProgramString();
                        programString = textBoxProgString.Text;
                        // Every write or read start in these handlers sets the position to 12
                        // before rMode is switched.
                        writeCharPosition = 12;
                        rMode = readMode.cfgWrite;
                        e.Cancel = true;
                        return;
                    }
                }
            }
            // Release order: comIgnore is raised before the data-file window and the port are
            // closed, and the window registration with Form1.dlgWind is removed last.
            comIgnore = true;
            dfw.Close();
            CloseAltimeter(altimeter);
            if (captureStream != null)
                captureStream.Close();
            Form1.dlgWind.WindowClosing(this);
        }
        

        private void textBox4_TextChanged(object sender, EventArgs e)
        {

        }
        

        /// <summary>
        /// Writes a header to the chosen file, sends the bank command, arms flightRead and waits in
        /// a modal progress dialog. When bulkDownload is set, it repeats for the next bank that has
        /// a name in downloadFileNames. flightNumber is 1-based throughout.
        /// </summary>
        private void DownloadFlight(int flightNumber, string dlgFilename)
        {
            saveFileName = dlgFilename;
            do
            {
                // A writer left open by an earlier call or an earlier bulk pass is flushed and
                // disposed before a new one is created. Each bank file is opened with append set
                // to false, so it is overwritten.
                if (sw != null)
                {
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }

                sw = new StreamWriter(saveFileName, false);
                sw.WriteLine("#Component=" + componentType);
                sw.WriteLine("#Style=" + ravenStyle.ToString() + "-Output");
                sw.WriteLine("#DateTime=" + DateTime.Now.ToString());
                sw.WriteLine("#FlightNum=" + flightNumber.ToString());
                // flightState is 0-based, so bank 1 reads element 0. The FlightState line is
                // written only for a positive bank with non-empty state text.
                if ((flightNumber > 0) && (flightState[flightNumber - 1].Length > 0))
                {
                    sw.WriteLine("#FlightState=" + flightState[flightNumber - 1]);
                }
                // When direct download is possible, the writer is closed right after the header
                // and sw is left null. Otherwise sw stays open after this method returns.
                if (CanDoDirectDownload(altimeter))
                {
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }

                // downloadComplete is set to true before the command is sent.
                flightNum = flightNumber;
                downloadComplete = true;
                textBoxLive.AppendText("Downloading flight #" + flightNum.ToString() + "...");
                WriteCommand(altimeter, "w" + flightNumber.ToString());
                // Read counters and the timing marker are reset for every bank, including each
                // pass of a bulk download, before rMode switches to flightRead.
                erasedReads = 0;
                numReads = 0;
                readModeActive = false;
                confirmWaitMode = true;
                lastReadTime = -100.0;
                rMode = readMode.flightRead;
                dlgP = new dlgProgress();
                dlgP.textBoxProgress.Text = "";
                dlgP.textBoxProgress.Text = "Downloading flight# " + flightNumber.ToString() + "\r\n";
                dlgP.textBoxProgress.AppendText("File: " + saveFileName + "\r\n");
                // ShowDialog blocks here until the progress dialog closes, so the bulk step below
                // runs only after this bank's dialog has ended.
                dlgP.ShowDialog(this);

                if (bulkDownload)
                {
                    // find the next file
                    int f;
                    // The scan starts at index flightNumber, which is the next bank in 0-based
                    // terms. Example: after bank 2, f starts at 2; if downloadFileNames[2] is
                    // empty and [3] is set, the next pass downloads bank 4. If no later name is
                    // set, f reaches 5 and bulkDownload is cleared, which ends the loop.
                    for (f = flightNumber; f < 5; f++)
                    {
                        if (downloadFileNames[f].Length > 0)
                        {
                            flightNumber = f + 1;
                            saveFileName = downloadFileNames[f];
                            break;
                        }
                    }
                    if (f == 5)
                    {
                        bulkDownload = false;
                    }
                }
            } while (bulkDownload);
        }
        

        /// <summary>
        /// Takes the bank's flight counter from its label, builds or asks for a file name, and
        /// hands off to DownloadFlight.
        /// </summary>
        private void btnDownload_Click(int flightNumber)
        {
            string fn;
            DialogResult rtc;
            int flightCtr = 0;
            switch (flightNumber)
            {
                case 1:
                    // Substring(16) skips a fixed 16-character prefix, so each label's text must
                    // be at least that long. If the rest is not a number, TryParse leaves
                    // flightCtr at 0.
                    int.TryParse(labelFltCtr1.Text.Substring(16), out flightCtr);
                    break;
                case 2:
                    int.TryParse(labelFltCtr2.Text.Substring(16), out flightCtr);
                    break;
                case 3:
                    int.TryParse(labelFltCtr3.Text.Substring(16), out flightCtr);
                    break;
                case 4:
                    int.TryParse(labelFltCtr4.Text.Substring(16), out flightCtr);
                    break;
                case 5:
                    int.TryParse(labelFltCtr5.Text.Substring(16), out flightCtr);
                    break;
            }
            SaveFileDialog dlgSave = new SaveFileDialog();
            // In manufacturing mode, the name starts with the folder part of manufacturingIniFile,
            // up to and including its last '/'. Without a '/', LastIndexOf gives -1 and the prefix
            // is empty. Example: unit "U", serial 42, bank 2, counter 7 gives
            // "U-Ser00042-Bnk2-Flt007.FIPa".
            if (Form1.manufacturingModeUnit != null)
            {
                dlgSave.FileName = fn = Form1.manufacturingIniFile.Substring(0,Form1.manufacturingIniFile.LastIndexOf('/') +1) +
                    Form1.manufacturingModeUnit + "-Ser" +
                    Form1.manufacturingSerialNumber.ToString("00000") +
                    "-Bnk" + flightNumber.ToString() + "-Flt" + flightCtr.ToString("000") + ".FIPa";
                // A completed test flight skips the Save dialog once. The flag is cleared, so the
                // next download prompts again.
                if (Form1.testFlightComplete)
                {
                    Form1.testFlightComplete = false;
                    dlgSave.Dispose();
                    DownloadFlight(flightNumber, fn);
                    return;
                }
            }
            dlgSave.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
            dlgSave.DefaultExt = "FIPa";
            rtc = dlgSave.ShowDialog();
            fn = dlgSave.FileName;
            dlgSave.Dispose();
            // Cancelling the dialog ends the call without touching the device.
            if (rtc != DialogResult.OK)
            {
                return;
            }
            DownloadFlight(flightNumber, fn);
        }
        

        /// <summary>
        /// Each bank button forwards its 1-based bank number; the five wrappers differ only in that
        /// number.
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
        /// After confirmation, sends the same "w"+bank command DownloadFlight sends. Only rMode
        /// (flightErase instead of flightRead) tells the later handling that this is an erase. No
        /// file or progress dialog is involved.
        /// </summary>
        private void btnErase_Click(int flightNumber)
        {
            if (MessageBox.Show("Are you sure you want to erase flight bank #" + flightNumber.ToString() + "?", "Please Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                flightNum = flightNumber;
                textBoxLive.AppendText("Erasing flight #" + flightNum.ToString() + "...");
                WriteCommand(altimeter, "w" + flightNumber.ToString());
                confirmWaitMode = true;
                rMode = readMode.flightErase;
            }
        }
        

        /// <summary>
        /// The erase wrappers pass 1 to 5, matching the download wrappers.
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
        /// Looks up the bit word for the chosen mode name; a result of 0 leaves the checkboxes
        /// alone. The low 16 bits set the flags and the bits from 16 up are the burnout value.
        /// Example: (5&lt;&lt;16)|0x80FE gives burnOut 5. updatingConfig is held during the update,
        /// so checkbox handlers such as ckApogee1_CheckedChanged skip checkBits, and the combo is
        /// not rewritten while it is being applied.
        /// </summary>
        private void cb4thMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string s = cb4thMode.Text;
            int bits = 0;
            bits = GetConfigBits(altimeter, s);
            if (bits != 0)
            {
                if (!updatingConfig)
                {
                    updatingConfig = true;
                    SetCheckFourthFlags(bits);
                    int burnOut = bits >> 16;
                    // The burnout control is only updated on firmware 1.5 or later; on older
                    // firmware the upper bits are ignored.
                    if (firmwareVersion >= 1.5)
                        ud4BurnOut.Value = burnOut;
                    updatingConfig = false;
                }
            }
        }
        
        /// <summary>
        /// Same as the 4th channel handler, applied to the 3rd channel's checkboxes and burnout
        /// control.
        /// </summary>
        private void cb3rdMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string s = cb3rdMode.Text;
            int bits = 0;
            bits = GetConfigBits(altimeter, s);
            if (bits != 0)
            {
                if (!updatingConfig)
                {
                    updatingConfig = true;
                    SetCheckThirdFlags(bits);
                    int burnOut = bits >> 16;
                    if (firmwareVersion >= 1.5)
                        ud3BurnOut.Value = burnOut;
                    updatingConfig = false;
                }
            }
        }
        

        /// <summary>
        /// Same pattern for the main channel.
        /// </summary>
        private void cbMainMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string s = cbMainMode.Text;
            int bits = 0;
            bits = GetConfigBits(altimeter, s);
            if (bits != 0)
            {
                if (!updatingConfig)
                {
                    updatingConfig = true;
                    SetCheckMainFlags(bits);
                    int burnOut = bits >> 16;
                    if (firmwareVersion >= 1.5)
                        udMBurnOut.Value = burnOut;
                    updatingConfig = false;
                }
            }
        }
        

        /// <summary>
        /// Same pattern for the apogee channel.
        /// </summary>
        private void cbApogeeMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            String s = cbApogeeMode.Text;
            int bits = 0;
            bits = GetConfigBits(altimeter, s);
            if (bits != 0)
            {
                if (!updatingConfig)
                {
                    updatingConfig = true;
                    SetCheckApogeeFlags(bits);
                    int burnOut = bits >> 16;
                    if (firmwareVersion >= 1.5)
                        udABurnOut.Value = burnOut;
                    updatingConfig = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds all four channel words from the checkboxes. Each word is a high byte (bits 8 to
        /// 15), a low byte, the channel's default bits ORed in, and a burnout value from bit 16 up
        /// on firmware 1.5 or later. Most flags are set when their box is unchecked; only the LATCH
        /// boxes set their bit when checked. Bit 0x01 of the high byte is never set here. Example
        /// on firmware 2.0 with every box checked: aBit is 0 and aLow is 0x10, so apogeeBits is
        /// 0x0010 | apogeeDefBits.
        /// </summary>
        private void checkBits()
        {
            int aBit, aLow, mBit, mLow, tBit, tLow, bBit, bLow;

            aBit = 0;
            aLow = 0;
            if (!ckALOD.Checked) aBit |= 0x80;
            if (!ckAAGT1.Checked) aBit |= 0x40;
            if (!ckAALT2.Checked) aBit |= 0x20;
            if (!ckATLT.Checked) aBit |= 0x10;
            if (!ckATGT.Checked) aBit |= 0x08;
            if (!ckAHLT1.Checked) aBit |= 0x04;
            if (!ckAHGT2.Checked) aBit |= 0x02;
            // The 0x80 low bit comes from a checkbox only on firmware 2.0 or later; below that it
            // is 0 unless the default bits supply it.
            if (firmwareVersion >= 2.0)
            {
                if (!ckAHGT3.Checked) aLow |= 0x80;
            }
            if (!ckAVGT2.Checked) aLow |= 0x40;
            if (!ckAPUP.Checked) aLow |= 0x20;
            if (ckALATCH.Checked) aLow |= 0x10;
            if (!ckAPDN.Checked) aLow |= 0x08;
            if (!ckAVLT1.Checked) aLow |= 0x04;
            if (!ckAVLT0.Checked) aLow |= 0x02;
            if (!ckATD.Checked) aLow |= 0x01;
            apogeeBits = (aBit << 8) | aLow;
            // Defaults are ORed in, so a default bit stays set whatever its checkbox says.
            apogeeBits |= apogeeDefBits;

            mBit = 0;
            mLow = 0;
            if (!ckMLOD.Checked) mBit |= 0x80;
            if (!ckMAGT1.Checked) mBit |= 0x40;
            if (!ckMALT2.Checked) mBit |= 0x20;
            if (!ckMTLT.Checked) mBit |= 0x10;
            if (!ckMTGT.Checked) mBit |= 0x08;
            if (!ckMHLT1.Checked) mBit |= 0x04;
            if (!ckMGT2.Checked) mBit |= 0x02;
            if (firmwareVersion >= 2.0)
            {
                if (!ckMHGT3.Checked) mLow |= 0x80;
            }
            if (!ckMVGT2.Checked) mLow |= 0x40;
            if (!ckMPUP.Checked) mLow |= 0x20;
            if (ckMLATCH.Checked) mLow |= 0x10;
            if (!ckMPDN.Checked) mLow |= 0x08;
            if (!ckMVLT1.Checked) mLow |= 0x04;
            if (!ckMVLT0.Checked) mLow |= 0x02;
            if (!ckMTD.Checked) mLow |= 0x01;
            mainBits = (mBit << 8) | mLow;
            mainBits |= mainDefBits;

            tBit = 0;
            tLow = 0;
            if (!ck3LOD.Checked) tBit |= 0x80;
            if (!ck3AGT1.Checked) tBit |= 0x40;
            if (!ck3ALT2.Checked) tBit |= 0x20;
            if (!ck3TLT.Checked) tBit |= 0x10;
            if (!ck3TGT.Checked) tBit |= 0x08;
            if (!ck3HLT1.Checked) tBit |= 0x04;
            if (!ck3HGT2.Checked) tBit |= 0x02;
            if (firmwareVersion >= 2.0)
            {
                if (!ck3HGT3.Checked) tLow |= 0x80;
            }
            if (!ck3VGT2.Checked) tLow |= 0x40;
            if (!ck3PUP.Checked) tLow |= 0x20;
            if (ck3LATCH.Checked) tLow |= 0x10;
            if (!ck3PDN.Checked) tLow |= 0x08;
            if (!ck3VLT1.Checked) tLow |= 0x04;
            if (!ck3VLT0.Checked) tLow |= 0x02;
            if (!ck3TD.Checked) tLow |= 0x01;
            thirdBits = (tBit << 8) | tLow;
            thirdBits |= thirdDefBits;

            bBit = 0;
            bLow = 0;
            if (!ck4LOD.Checked) bBit |= 0x80;
            if (!ck4AGT1.Checked) bBit |= 0x40;
            if (!ck4ALT2.Checked) bBit |= 0x20;
            if (!ck4TLT.Checked) bBit |= 0x10;
            if (!ck4TGT.Checked) bBit |= 0x08;
            if (!ck4HLT1.Checked) bBit |= 0x04;
            if (!ck4HGT2.Checked) bBit |= 0x02;
            if (firmwareVersion >= 2.0)
            {
                if (!ck4HGT3.Checked) bLow |= 0x80;
            }
            if (!ck4VGT2.Checked) bLow |= 0x40;
            if (!ck4PUP.Checked) bLow |= 0x20;
            if (ck4LATCH.Checked) bLow |= 0x10;
            if (!ck4PDN.Checked) bLow |= 0x08;
            if (!ck4VLT1.Checked) bLow |= 0x04;
            if (!ck4VLT0.Checked) bLow |= 0x02;
            if (!ck4TD.Checked) bLow |= 0x01;
            fourthBits = (bBit << 8) | bLow;
            fourthBits |= fourthDefBits;

            // firmware version 1.5 introduced the burn out
            // timer to the bank firmware
            if (firmwareVersion >= 1.5)
                apogeeBits |= (int)udABurnOut.Value << 16;
            // SetModeText receives the full word, burnout included, along with the combo and latch
            // label to update.
            SetModeText(apogeeBits, cbApogeeMode, labALatch);
            if (firmwareVersion >= 1.5)
                mainBits |= (int)udMBurnOut.Value << 16;
            SetModeText(mainBits, cbMainMode, labMLatch);
            if (firmwareVersion >= 1.5)
                thirdBits |= (int)ud3BurnOut.Value << 16;
            SetModeText(thirdBits, cb3rdMode, lab3Latch);
            // The fourth word is always rebuilt, but its burnout is merged and its combo updated
            // only when ravenStyle is 4.
            if (ravenStyle == 4)
            {
                if (firmwareVersion >= 1.5)
                    fourthBits |= (int)ud4BurnOut.Value << 16;
                SetModeText(fourthBits, cb4thMode, lab4Latch);
            }
        }
        
        /// <summary>
        /// The bit words are rebuilt only when the change came from the user (updatingConfig
        /// false). The program string is rebuilt in every case, and the Program button turns yellow
        /// whenever it differs from the string last read.
        /// </summary>
        private void ckApogee1_CheckedChanged(object sender, EventArgs e)
        {
            if (!updatingConfig)
                checkBits();
            calculateProgramString();
            if (textBoxOldProgramString.Text != textBoxProgString.Text)
                btnProgram.BackColor = Color.Yellow;
            else
                btnProgram.BackColor = Color.Transparent;
        }
        

        /// <summary>
        /// Toggles capture to disk. A non-empty capture-file text box means capture is on; that
        /// text, the stream and the null check in cfgDialog_FormClosing all follow this state.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            if (textBoxCaptureFile.Text != "")
            {
                if (MessageBox.Show("Do you want to stop capturing to disk?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    textBoxCaptureFile.Text = "";
                    // Stopping closes and disposes the stream and sets it to null, so
                    // cfgDialog_FormClosing will not close it again.
                    captureStream.Close();
                    captureStream.Dispose();
                    captureStream = null;
                }
                return;
            }
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = "FIP Files|*.FIPa;*.txt;*.csv;*.tsv;*.dat;*.par|All Files|*.*";
            dlgSave.DefaultExt = "FIPa";
            if (dlgSave.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // A new capture resets lastCaptureTime to 0 and opens the file with append set to
            // false, so an existing file is overwritten.
            lastCaptureTime = 0;
            textBoxCaptureFile.Text = dlgSave.FileName;
            captureStream = new StreamWriter(dlgSave.FileName, false);
        }
        
        /// <summary>
        /// Queues a write after confirmation with the same three assignments cfgDialog_FormClosing
        /// uses. The write itself is carried out by whatever acts on rMode.
        /// </summary>
        private void btnProgram_Click(object sender, System.EventArgs e)
        {
            calculateProgramString();
            if (MessageBox.Show("Do you want to program the Raven with this configuration?", "Please Confirm!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                programString = textBoxProgString.Text;
                writeCharPosition = 12;
                rMode = readMode.cfgWrite;
            }
        }
        

        /// <summary>
        /// Two questions: Yes to the first re-reads bank 0; No leads to a second question that
        /// writes factoryDefault. Both paths switch to the Status tab, disable the tabs and show
        /// the wait cursor, and neither restores them here.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            String cmd;
            if (MessageBox.Show("Do you wish to lose any changes above and re-read the current configuration from the Raven?", "Please Confirm!", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                if (MessageBox.Show("Do you wish to lose any changes above and reset the Raven to the original factory configuration '"+factoryDefault+"'?", "Please Confirm!", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
                tabCfg.SelectTab(tabPageStatus);
                this.Cursor = Cursors.WaitCursor;
                tabCfg.Enabled = false;
                // The factory path sends "P" plus the default string at once with WriteCommand and
                // leaves rMode unchanged.
                programString = factoryDefault;
                textBoxLive.AppendText("Programming configuration string " + programString + "...");
                cmd = "P" + programString;
                WriteCommand(altimeter, cmd);
				writeCharPosition = 12;
                return;
            }
            tabCfg.SelectTab(tabPageStatus);
            this.Cursor = Cursors.WaitCursor;
            tabCfg.Enabled = false;
            cmd = "0d";
            // The debug line is printed only when a console is allocated.
            if (IsConsoleAllocated())
            {
                DLLCall.ConsoleDebugPrint("WillSendOnWait: " + cmd);
            }
            // The re-read path queues "0d" with WriteCommandOnWait, then switches rMode to cfgRead
            // with cfgCnt and cfgBank cleared.
            WriteCommandOnWait(altimeter, cmd);
            readModeActive = false;
            rMode = readMode.cfgRead;
            cfgCnt = 0;
            cfgBank = "";
            textBoxLive.AppendText("Reading bank 0 configuration memory...");
            // A marker is appended to the bank 0 text so the re-read output can be told apart from
            // earlier reads.
            textBoxBank0.Text += "\r\n\r\n **** ReReading Bank 0 ****\r\n\r\n";
            writeCharPosition = 12;
        }
        

        private void textBoxLaunchSiteAltitude_Validating(object sender, CancelEventArgs e)
        {

        }

        private void cfgDialog_Load(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void textBoxUserTime_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// float.Parse uses the current culture. Unparsable text is replaced with "0.96"; e.Cancel
        /// is never set, so focus always moves on.
        /// </summary>
        private void textBoxUserTime_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                float f = float.Parse(tval.Text);
            }
            catch
            {
                tval.Text = "0.96";
            }
        }

        private void textBoxHgt1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads Agl1 and falls back to "600" when it does not parse.
        /// </summary>
        private void textBoxHgt1_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                float f = float.Parse(Agl1.Text);
            }
            catch
            {
                Agl1.Text = "600";
            }
        }

        private void textBoxHgt2_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads Agl2 and falls back to "6000" when it does not parse.
        /// </summary>
        private void textBoxHgt2_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                float f = float.Parse(Agl2.Text);
            }
            catch
            {
                Agl2.Text = "6000";
            }
        }

        private void textBoxLSAlt_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBoxLSAFt1_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBoxLSAFt2_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBoxLSAAtm1_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBoxLSAAtm2_TextChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Only raises stopDownload after confirmation; the download is stopped by whatever reads
        /// that flag.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Are you sure you want to stop the download at this point?", "Please Confirm!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                stopDownload = true;
            }
        }

        private void tabPageProg_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// calibratingAltimeter is true exactly while the modal calibration dialog is open; the
        /// dialog is disposed after it closes.
        /// </summary>
        private void btnCalibrate_Click(object sender, EventArgs e)
        {
            calibratingAltimeter = true;
            dlgCalibrating = new dlgCalibrate(altimeter);
            dlgCalibrating.ShowDialog();
            calibratingAltimeter = false;
            dlgCalibrating.Dispose();
        }

        /// <summary>
        /// Cancelling leaves FileName empty, so nothing is written. Lines are a type header, the
        /// firmware version and build date, then each word as a decimal name=value pair, the format
        /// btnConfigLoad_Click reads back.
        /// </summary>
        private void btnConfigSave_Click(object sender, EventArgs e)
        {
            string fn;

            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = "Raven Config Files|*.RavenCfg";
            dlgSave.DefaultExt = "RavenCfg";
            dlgSave.ShowDialog();
            fn = dlgSave.FileName;
            dlgSave.Dispose();
            if (fn.Length > 0)
            {
                calculateProgramString();
                sw = new StreamWriter(fn, false);
                sw.WriteLine("#Type=Raven");
                sw.WriteLine("#R " + firmwareVersion.ToString());
                sw.WriteLine("#D " + strBuildDate);
                sw.WriteLine("Apogee=" + apogeeBits.ToString());
                sw.WriteLine("Main=" + mainBits.ToString());
                sw.WriteLine("3rd=" + thirdBits.ToString());
                // The 4th= line is written only for style 4.
                if (ravenStyle == 4)
                    sw.WriteLine("4th=" + fourthBits.ToString());
                sw.WriteLine("Tval=" + timeBits.ToString());
                sw.WriteLine("Hgt1=" + hgt1Bits.ToString());
                sw.WriteLine("Hgt2=" + hgt2Bits.ToString());
                sw.WriteLine("Hgt3=" + hgt3Bits.ToString());
                sw.WriteLine("Acc1=" + acc1Bits.ToString());
                sw.WriteLine("Acc2=" + acc2Bits.ToString());
                sw.WriteLine("Vel1=" + vel1Bits.ToString());
                sw.WriteLine("Vel2=" + vel2Bits.ToString());
                sw.WriteLine("Delay=" + delBits.ToString());
                // All four burnout lines are written on firmware 1.5 or later, even when there is
                // no fourth channel.
                if (firmwareVersion >= 1.5)
                {
                    sw.WriteLine("BurnoutA=" + IValToB0((int)udABurnOut.Value));
                    sw.WriteLine("BurnoutM=" + IValToB0((int)udMBurnOut.Value));
                    sw.WriteLine("Burnout3=" + IValToB0((int)ud3BurnOut.Value));
                    sw.WriteLine("Burnout4=" + IValToB0((int)ud4BurnOut.Value));
                }
                // For each channel whose mode combo reads "Custom", the user is asked for a name
                // while the file is still open. A name line, prefixed "User:", is written only on
                // Yes with non-empty text.
                if (cbApogeeMode.Text == "Custom")
                {
                    dlgNameBits dlgNB = new dlgNameBits();
                    dlgNB.labelCfgName.Text = "Do you want to give a 'human readable' name to the custom config for channel 'Apogee'?";
                    if (dlgNB.ShowDialog() == DialogResult.Yes)
                        if (dlgNB.textCustomName.Text.Length > 0)
                            sw.WriteLine("ApogeeName=User:" + dlgNB.textCustomName.Text);
                }
                if (cbMainMode.Text == "Custom")
                {
                    dlgNameBits dlgNB = new dlgNameBits();
                    dlgNB.labelCfgName.Text = "Do you want to give a 'human readable' name to the custom config for channel 'Main'?";
                    if (dlgNB.ShowDialog() == DialogResult.Yes)
                        if (dlgNB.textCustomName.Text.Length > 0)
                            sw.WriteLine("MainName=User:" + dlgNB.textCustomName.Text);
                }
                if (cb3rdMode.Text == "Custom")
                {
                    dlgNameBits dlgNB = new dlgNameBits();
                    dlgNB.labelCfgName.Text = "Do you want to give a 'human readable' name to the custom config for channel '3rd'?";
                    if (dlgNB.ShowDialog() == DialogResult.Yes)
                        if (dlgNB.textCustomName.Text.Length > 0)
                            sw.WriteLine("3rdName=User:" + dlgNB.textCustomName.Text);
                }
                if (cb4thMode.Text == "Custom")
                {
                    dlgNameBits dlgNB = new dlgNameBits();
                    dlgNB.labelCfgName.Text = "Do you want to give a 'human readable' name to the custom config for channel '4th'?";
                    if (dlgNB.ShowDialog() == DialogResult.Yes)
                        if (dlgNB.textCustomName.Text.Length > 0)
                            sw.WriteLine("4thName=User:" + dlgNB.textCustomName.Text);
                }
                sw.Close();
                sw = null;
            }
        }
        

        /// <summary>
        /// Reads the file twice. The first pass takes the Hgt3= value as a version marker, which
        /// stays -1 when absent. The second pass fills the bit fields and then pushes them into the
        /// controls.
        /// </summary>
        private void btnConfigLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "Raven Config Files|*.RavenCfg";
            dlgOpen.DefaultExt = "RavenCfg";
            dlgOpen.ShowDialog();

            string fn = dlgOpen.FileName;
            dlgOpen.Dispose();
            if (fn.Length > 0)
            {
                // we do this twice to make sure the hgt3 is read before fully parsing file
                StreamReader sr = new StreamReader(fn);
                updatingConfig = true;
                int hardwareVersion = -1; // any valid hardware should be >= 0
                int lineNumber = 0;
                while (!sr.EndOfStream)
                {
                    lineNumber++;
                    string inLine = sr.ReadLine();
                    if (inLine.Contains("Hgt3="))
                    {
                        // A later Hgt3= line overwrites an earlier one. The value must be an
                        // integer, or int.Parse throws.
                        hardwareVersion = int.Parse(inLine.Substring("Hgt3".Length + 1));
                    }
                }
                sr.Close();
                sr.Dispose();
                // now parse file again in full
                sr = new StreamReader(fn);
                // Compatibility rules: no Hgt3 line is refused when firmware is above 1.5, Hgt3=0
                // is refused on 2.0 or later, and a positive value is refused below 2.0. Example:
                // Hgt3=0 on firmware 2.0 is refused. Each refusal closes the reader and clears
                // updatingConfig before returning.
                if (hardwareVersion < 0)
                {
                    if (firmwareVersion > 1.5)
                    {
                        MessageBox.Show("This config file appears to have been created from an altimeter with firmware prior to "
                            + "2.0 and/or an earlier version of FIP.  As such, the settings in this file are not compatible with"
                            + " this " + firmwareVersion.ToString() + " firmware version.", "Note!");
                        sr.Close();
                        updatingConfig = false;
                        return;
                    }
                }
                else if (hardwareVersion == 0)
                {
                    if (firmwareVersion >= 2.0)
                    {
                        MessageBox.Show("This config file appears to have been created from an altimeter with firmware prior to "
                            + "2.0.  As such, the settings in this file are not compatible with"
                            + " this " + firmwareVersion.ToString() + " firmware version.", "Note!");
                        sr.Close();
                        updatingConfig = false;
                        return;
                    }
                }
                else
                {
                    if (firmwareVersion < 2.0)
                    {
                        MessageBox.Show("This config file appears to have been created from an altimeter with firmware after "
                                + "2.0.  As such, the settings in this file are not compatible with"
                                + " this " + firmwareVersion.ToString() + " firmware version.", "Note!");
                        sr.Close();
                        updatingConfig = false;
                        return;
                    }
                }
                updatingConfig = true;
                lineNumber = 0;
                while (!sr.EndOfStream)
                {
                    lineNumber++;
                    string inLine = sr.ReadLine();
                    // Keys are found with Contains, and the value is taken from just past the key
                    // plus one character. Each key must therefore start its line and be followed
                    // by '=' and an integer. Channel words get their defaults ORed in, as
                    // checkBits does.
                    if (inLine.Contains("Apogee="))
                    {
                        apogeeBits = int.Parse(inLine.Substring("Apogee".Length + 1));
                        apogeeBits |= apogeeDefBits;
                    }
                    if (inLine.Contains("Main="))
                    {
                        mainBits = int.Parse(inLine.Substring("Main".Length + 1));
                        mainBits |= mainDefBits;
                    }
                    if (inLine.Contains("3rd="))
                    {
                        thirdBits = int.Parse(inLine.Substring("3rd".Length + 1));
                        thirdBits |= thirdDefBits;
                    }
                    if (inLine.Contains("4th="))
                    {
                        fourthBits = int.Parse(inLine.Substring("4th".Length + 1));
                        fourthBits |= fourthDefBits;
                    }
                    // These keys are matched without '=', so any line containing the text,
                    // anywhere in the line, is parsed.
                    if (inLine.Contains("Tval"))
                        timeBits = int.Parse(inLine.Substring("Tval".Length + 1));
                    if (inLine.Contains("Hgt1"))
                        hgt1Bits = int.Parse(inLine.Substring("Hgt1".Length + 1));
                    if (inLine.Contains("Hgt2"))
                        hgt2Bits = int.Parse(inLine.Substring("Hgt2".Length + 1));
                    if (inLine.Contains("Acc1"))
                        acc1Bits = int.Parse(inLine.Substring("Acc1".Length + 1));
                    if (inLine.Contains("Acc2"))
                        acc2Bits = int.Parse(inLine.Substring("Acc2".Length + 1));
                    if (inLine.Contains("Vel1"))
                        vel1Bits = int.Parse(inLine.Substring("Vel1".Length + 1));
                    if (inLine.Contains("Vel2"))
                        vel2Bits = int.Parse(inLine.Substring("Vel2".Length + 1));
                    if (inLine.Contains("Delay"))
                        delBits = int.Parse(inLine.Substring("Delay".Length + 1));
                    if (firmwareVersion >= 1.5)
                    {
                        if (inLine.Contains("BurnoutA"))
                            burnoutABits = int.Parse(inLine.Substring("BurnoutA".Length + 1));
                        if (inLine.Contains("BurnoutM"))
                            burnoutMBits = int.Parse(inLine.Substring("BurnoutM".Length + 1));
                        if (inLine.Contains("Burnout3"))
                            burnout3Bits = int.Parse(inLine.Substring("Burnout3".Length + 1));
                        if (inLine.Contains("Burnout4"))
                            burnout4Bits = int.Parse(inLine.Substring("Burnout4".Length + 1));
                    }
                    // hgt3Bits is taken from the file only on firmware 2.0 or later, even though
                    // the first pass reads Hgt3 on any firmware.
                    if (firmwareVersion >= 2.0)
                        if (inLine.Contains("Hgt3"))
                            hgt3Bits = int.Parse(inLine.Substring("Hgt3".Length + 1));

                    if (inLine.Contains("ApogeeName="))
                    {
                        string aName = inLine.Substring(inLine.IndexOf('=') + 1);
                    }
                    if (inLine.Contains("MainName="))
                    {
                        string aName = inLine.Substring(inLine.IndexOf('=') + 1);
                    }
                    if (inLine.Contains("3rdName="))
                    {
                        string aName = inLine.Substring(inLine.IndexOf('=') + 1);
                    }
                    if (inLine.Contains("4thName="))
                    {
                        string aName = inLine.Substring(inLine.IndexOf('=') + 1);
                    }
                }
                // The controls are set while updatingConfig is true, and checkBits then rebuilds
                // the words from the checkboxes with burnout merged. updatingConfig is cleared
                // only after that.
                SetUserValues(timeBits, hgt1Bits, hgt2Bits);
                SetCheckFlags(apogeeBits, mainBits, thirdBits, fourthBits);
                checkBits();
                updatingConfig = false;
                sr.Close();
            }
        }


        /// <summary>
        /// Builds one label per bank for the download-all dialog, leaving disabled banks as "". A
        /// negative counter is shown as its absolute value without padding; others are padded to
        /// three digits. Example: -7 gives "7" and 7 gives "007".
        /// </summary>
        private void btnDownloadALL_Click(object sender, EventArgs e)
        {
            string[] fltList = { "", "", "", "", "" };
            int ix = 0;
            if (lblFlight1.Enabled)
            {
                if (flightCounter[ix] < 0)
                    fltList[ix] = (flightCounter[ix] * -1).ToString();
                else
                    fltList[ix] = flightCounter[ix].ToString("000");
            }
            ix = 1;
            if (lblFlight2.Enabled)
            {
                if (flightCounter[ix] < 0)
                    fltList[ix] = (flightCounter[ix] * -1).ToString();
                else
                    fltList[ix] = flightCounter[ix].ToString("000");
            }
            ix = 2;
            if (lblFlight3.Enabled)
            {
                if (flightCounter[ix] < 0)
                    fltList[ix] = (flightCounter[ix] * -1).ToString();
                else
                    fltList[ix] = flightCounter[ix].ToString("000");
            }
            ix = 3;
            if (lblFlight4.Enabled)
            {
                if (flightCounter[ix] < 0)
                    fltList[ix] = (flightCounter[ix] * -1).ToString();
                else
                    fltList[ix] = flightCounter[ix].ToString("000");
            }
            ix = 4;
            if (lblFlight5.Enabled)
            {
                if (flightCounter[ix] < 0)
                    fltList[ix] = (flightCounter[ix] * -1).ToString();
                else
                    fltList[ix] = flightCounter[ix].ToString("000");
            }
            int fltStart = 0;
            // Names from an earlier bulk run are cleared, so DownloadFlight's scan cannot follow
            // stale entries.
            for (int j = 0; j < 5; j++)
                downloadFileNames[j] = "";

            dlgDownloadAll dlgDLA = new dlgDownloadAll(fltList);
            if (dlgDLA.ShowDialog() == DialogResult.OK)
            {
                // Every non-empty name returned by the dialog is copied, and the first one found
                // sets the 1-based starting bank.
                for (int j = 0; j < 5; j++)
                {
                    if (dlgDLA.fileNames[j].Length > 0)
                    {
                        if (fltStart == 0)
                            fltStart = j + 1;
                        downloadFileNames[j] = dlgDLA.fileNames[j];
                    }
                }
                // With at least one name, bulkDownload makes DownloadFlight loop on to the later
                // named banks.
                if (fltStart > 0)
                {
                    bulkDownload = true;
                    DownloadFlight(fltStart, downloadFileNames[fltStart - 1]);
                }
            }
        }

        /// <summary>
        /// The words are refreshed first. Any result other than Cancel then registers the entered
        /// name for the fourth channel's word only, with the burnout parsed from ud4BurnOut's text
        /// on firmware 1.5 or later and 0 otherwise.
        /// </summary>
        private void btnNameBits_Click(object sender, EventArgs e)
        {
            checkBits();
            dlgNameBits dlgNB = new dlgNameBits();
            if (dlgNB.ShowDialog() != DialogResult.Cancel)
            {
                int burnOut = 0;
                if (firmwareVersion >= 1.5)
                {
                    burnOut = int.Parse(ud4BurnOut.Text);
                }
                SetConfigBits(altimeter, dlgNB.textCustomName.Text, fourthBits, burnOut);
            }
        }

        /// <summary>
        /// Same steps as btnCalibrate_Click.
        /// </summary>
        private void btnCalibrate_Click_1(object sender, EventArgs e)
        {
            calibratingAltimeter = true;
            dlgCalibrating = new dlgCalibrate(altimeter);
            dlgCalibrating.ShowDialog();
            calibratingAltimeter = false;
            dlgCalibrating.Dispose();
        }
    }


}

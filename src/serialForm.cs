/*
 * Opens a serial port to a device, echoes its tab-separated lines into textBoxLive and steps the
 * device through a fixed start-up sequence. Commands are single characters written to the port.
 * Replies arrive in comPort_DataReceived, which parses each eight-field line and acts according to
 * rMode: initMode, then flightCheck for flights 1 to 5, then cfgRead, which copies configuration
 * memory into cfgMem and closes the progress dialog, then waitMode for the rest of the session.
 * confirmWaitZero splits each mode into a phase that waits for field 7 to read 0 before sending a
 * command and a phase that handles the reply. Toolbar clicks are forwarded to the MDI parent
 * Form1.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.Globalization;

namespace Parrot1
{
    public partial class serialForm : Form
    {
        /// <summary>
        /// Set on closing, so any later data event just discards input and returns.
        /// </summary>
        private bool comIgnore;
        /// <summary>
        /// The flight being checked in flightCheck, from 1 to 5.
        /// </summary>
        private int flightNum;
        /// <summary>
        /// The flight whose zero-time line has been seen, or -1 before the first one.
        /// </summary>
        private int flightStarted;
        private bool confirmWaitZero;

        private enum readMode { initMode, waitMode, cfgRead, flightCheck, flightRead };
        private readMode rMode;
        /// <summary>
        /// In cfgRead, stays false until a line with time 0 arrives, so lines before it are not
        /// stored.
        /// </summary>
        private bool readModeActive;

        public serialForm()
        {
            InitializeComponent();
            InitializeThis("");
        }
        public serialForm(string comPortName)
        {
            InitializeComponent();
            InitializeThis(comPortName);
        }
        /// <summary>
        /// With an empty name nothing is opened, and cfgMem and dlgP stay null. Otherwise the port
        /// is opened and sent the same 'w', '0' pair that initMode repeats.
        /// </summary>
        public void InitializeThis(string comPortName)
        {
            if (comPortName.Length > 0)
            {
                this.Text = "Parrot Raw on " + comPortName;

                // Set before the port opens, so the first data event sees the start state.
                rMode = readMode.initMode;
                flightStarted = -1;
                confirmWaitZero = true;

                comPort.PortName = comPortName;

                comPort.Open();
                comPort.NewLine.EndsWith("\n\r");
                // Input is discarded before and after the command pair, so lines queued earlier
                // are not parsed.
                comPort.DiscardInBuffer();
                comPort.Write("w");
                comPort.Write("0");
                comPort.DiscardInBuffer();

                textBoxLive.Text = "Checking status of Parrot on Port " + comPortName + "...\r\n";

                // The progress dialog stays open through the configuration read and is disposed
                // when cfgRead finishes or the form closes.
                dlgP = new dlgProgress();
                dlgP.Show();
                dlgP.progressBar1.Update();

                // Storing Configuration values
                cfgMem = new string[2807];
                comIgnore = false;
            }
        }
        private void toolStripButton0_Click(object sender, EventArgs e)
        {
            ((Form1)this.MdiParent).toolStripButton0_Click(sender, e);
        }
        /// <summary>
        /// The handler names are offset by one from the button fields: this one is wired to the
        /// button labelled Flight_1 and calls the parent's flight 1 handler.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            ((Form1)this.MdiParent).flight1ToolStripMenuItem_Click(sender, e);
        }
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            ((Form1)this.MdiParent).flight2ToolStripMenuItem_Click(sender, e);
        }
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            ((Form1)this.MdiParent).flight3ToolStripMenuItem_Click(sender, e);
        }
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            ((Form1)this.MdiParent).flight4ToolStripMenuItem_Click(sender, e);
        }
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            ((Form1)this.MdiParent).flight5ToolStripMenuItem_Click(sender, e);
        }
        private void toolStripBtnConfigure_Click(object sender, EventArgs e)
        {
        }
        private void toolStripButtonWait_Click(object sender, EventArgs e)
        {
            ((Form1)this.MdiParent).toolStripButtonWait_Click(sender, e);
        }
        private void toolStripButtonDownload_Click(object sender, EventArgs e)
        {
            ((Form1)this.MdiParent).toolStripButtonDownload_Click(sender, e);
        }
        private void toolStripButtonErase_Click(object sender, EventArgs e)
        {
            ((Form1)this.MdiParent).toolStripButtonErase_Click(sender, e);
        }

        private void serialForm_Load(object sender, EventArgs e)
        {
        }

        private int totalBytes;
        private int[] numBytes;
        private int numReads;

        private string[] cfgMem;
        private int cfgCnt;

        private cfgForm cfg;
        private parrotDialog cfgDlg;
        private dlgProgress dlgP;

        private int apogeeBits;
        private int mainBits;
        private int thirdBits;
        private int timeBits;

        private int pval1Bits;
        private int pval2Bits;

        private int apogeeHigh, apogeeLow, mainHigh, mainLow, thirdHigh, thirdLow;

        /// <summary>
        /// Only the first character is taken as the column, and the rest must parse as a row
        /// number. Rows below 10 or columns before C give negative indices.
        /// </summary>
        private int GetCalExcelEquivalent(string excelCell)
        {
            // Cal file Cells are organized into lines of 7 bytes
            // Returned value is byte-offset in Cal file
            int answer;
            string column;
            int row;

            column = excelCell.Substring(0, 1);
            row = int.Parse(excelCell.Substring(1));

            // Row 10, column C maps to 0, each row adds 7 and each column after C adds 1. Example:
            // D275 gives (275 - 10) × 7 + 1 = 1856, and C274 gives 1848.
            answer = (row - 10) * 7 + (column[0] - 'C');
            return answer;
        }

        /// <summary>
        /// Runs for each DataReceived event. Each pass reads one line, and the loop repeats while
        /// more than 50 bytes remain buffered, so a shorter tail waits for the next event. Lines
        /// that do not split into exactly 8 tab fields are counted but otherwise ignored.
        /// </summary>
        private void comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int readByteLength;
            string readBytes;

            do
            {
                // Checked on every pass, so closing the form during the loop stops processing.
                if (comIgnore)
                {
                    comPort.DiscardInBuffer();
                    return;
                }
                try
                {
                    readBytes = comPort.ReadLine();
                }
                catch
                {
                    return;   // Got timeout or broken pipe, port closed
                }

                readByteLength = readBytes.Length;
                if (readByteLength > 0)
                {
                    // A leading carriage return is stripped so that field 0 parses as a time.
                    if (readBytes[0].Equals('\r'))
                    {
                        readBytes = readBytes.Substring(1);
                    };
                    var readValueStr = readBytes.Split('\t');
                    if ((readValueStr.Length == 8))
                    {
                        totalBytes += readBytes.Length;
                        bool haveTerminator = false;
                        // A terminator line has fields 1 to 6 all equal to -1. Field 0 is the
                        // time, and field 7 is compared against 0 and against the flight number.
                        if (int.Parse(readValueStr[1]) == -1 && int.Parse(readValueStr[2]) == -1 && int.Parse(readValueStr[3]) == -1 &&
                            int.Parse(readValueStr[4]) == -1 && int.Parse(readValueStr[5]) == -1 && int.Parse(readValueStr[6]) == -1)
                        {
                            haveTerminator = true;
                        }
                        switch (rMode)
                        {
                            // Repeats the 'w', '0' pair on every line until field 7 reads 0, then
                            // moves to flight 1, with confirmWaitZero still true from setup.
                            case readMode.initMode:
                                // check the wait switch
                                // setModeWait
                                if (int.Parse(readValueStr[7]) != 0)
                                {
                                    comPort.Write("w");
                                    comPort.Write("0");
                                    comPort.DiscardInBuffer();
                                }
                                else
                                {
                                    flightNum = 1;
                                    rMode = readMode.flightCheck;                                    
                                }

                                break;

                            case readMode.flightCheck:
                                if (confirmWaitZero)
                                {
                                    if (int.Parse(readValueStr[7]) == 0)
                                    {
                                        // Sends the flight number and then 'd', after which this
                                        // phase waits for that flight's lines.
                                        comPort.Write(flightNum.ToString());
                                        comPort.DiscardInBuffer();
                                        comPort.Write("d");
                                        confirmWaitZero = false;
                                        textBoxLive.AppendText("Checking fight data for flight number " + flightNum.ToString() + "...");
                                    }
                                }
                                else
                                {
                                    // check if readMode active
                                    if (float.Parse(readValueStr[0], NumberStyles.Any, CultureInfo.InvariantCulture) == 0)
                                    {
                                        // A line with time 0 and field 7 equal to the flight
                                        // number marks that flight as started. flightStarted keeps
                                        // this value, so the next flight waits for its own
                                        // zero-time line.
                                        if (int.Parse(readValueStr[7]) == flightNum)
                                        {
                                            flightStarted = flightNum;
                                        }
                                    }
                                    if (flightStarted == flightNum)
                                    {                                       
                                        // Decides on the first line past 1 second, or earlier on a
                                        // terminator: a terminator reports the flight as empty,
                                        // otherwise it is reported as valid.
                                        if (double.Parse(readValueStr[0], NumberStyles.Any, CultureInfo.InvariantCulture) > 1 | haveTerminator)
                                        {
                                            // Found a flight with valid data
                                            if (haveTerminator)
                                            {
                                                textBoxLive.AppendText(" <empty> \r\n");
                                            } else
                                            {
                                                textBoxLive.AppendText(" <valid> \r\n");
                                            }
                                            // Sends '0' then 'w' and rearms confirmWaitZero, so
                                            // the next flight waits again for field 7 to return to
                                            // 0.
                                            comPort.Write("0");
                                            comPort.Write("w");
                                            comPort.DiscardInBuffer();

                                            confirmWaitZero = true;
                                            // After flight 5 the mode moves to cfgRead with
                                            // readModeActive cleared, so storing waits for a fresh
                                            // zero-time line.
                                            if (flightNum < 5)
                                            {
                                                flightNum++;
                                            } else
                                            {
                                                readModeActive = false;
                                                rMode = readMode.cfgRead;
                                            }
                                        }
                                        textBoxLive.Update();
                                    }
                                }
                                break;

                            case readMode.waitMode:
                                if (confirmWaitZero)
                                {
                                    if (int.Parse(readValueStr[7]) == 0)
                                    {
                                        comPort.Write("w");
                                        comPort.Write("0");
                                        comPort.DiscardInBuffer();
                                        confirmWaitZero = false;
                                        textBoxLive.AppendText("Entering wait mode...");
                                    }
                                }
                                else
                                {
                                    // After entering wait mode, any line with nonzero field 7
                                    // resends 'w', '0'. Lines with field 7 at 0 are echoed, and a
                                    // terminator also sends 'w'.
                                    if (int.Parse(readValueStr[7]) != 0)
                                    {
                                        comPort.Write("w");
                                        comPort.Write("0");
                                        comPort.DiscardInBuffer();
                                    }
                                    else if (haveTerminator)
                                    {
                                        // Have reached terminator
                                        textBoxLive.AppendText(readBytes);
                                        textBoxLive.AppendText("\r\n");
                                        comPort.Write("w");
                                        comPort.DiscardInBuffer();
                                    }
                                    else
                                    {
                                        textBoxLive.AppendText(readBytes);
                                        textBoxLive.AppendText("\r\n");
                                    }
                                }
                                break;

                            case readMode.cfgRead:
                                if (confirmWaitZero)
                                {
                                    if (int.Parse(readValueStr[7]) == 0)
                                    {
                                        comPort.DiscardInBuffer();
                                        comPort.Write("d");
                                        confirmWaitZero = false;
                                        textBoxLive.AppendText("Reading bank 0 configuration memory...");
                                    }
                                }
                                else
                                {
                                    // Every line from time 0 onwards supplies fields 1 to 7 in
                                    // order, so cfgMem fills seven entries per line, matching the
                                    // row layout in GetCalExcelEquivalent.
                                    var tTime = double.Parse(readValueStr[0], NumberStyles.Any, CultureInfo.InvariantCulture);
                                    if (tTime == 0) { readModeActive = true; }

                                    if (readModeActive)
                                    {
                                        // The progress bar value is half the line's time.
                                        dlgP.progressBar1.Value = (int)(tTime / 2);
                                        dlgP.progressBar1.Update();
                                        dlgP.textBoxTime.Text = tTime.ToString();
                                        dlgP.textBoxTime.Update();

                                        for (int tbuf = 1; tbuf < 8; tbuf++)
                                        {
                                            // Entries past index 2806 are dropped, but cfgCnt
                                            // keeps counting.
                                            if (cfgCnt<2807)
                                            {
                                                cfgMem[cfgCnt] = readValueStr[tbuf];
                                            }
                                            cfgCnt++;
                                        }

                                        // From time 1.33 onwards the needed rows count as
                                        // received. cfgCnt is never reset, so these lookups assume
                                        // this read filled cfgMem from index 0.
                                        if (tTime >= 1.33)
                                        {
                                            // time for first data string, rm0x274
                                            apogeeBits = int.Parse(cfgMem[GetCalExcelEquivalent("C274")]);
                                            mainBits = int.Parse(cfgMem[GetCalExcelEquivalent("D274")]);
                                            thirdBits = int.Parse(cfgMem[GetCalExcelEquivalent("E274")]);
                                            timeBits = int.Parse(cfgMem[GetCalExcelEquivalent("C275")]);

                                            pval1Bits = int.Parse(cfgMem[GetCalExcelEquivalent("D275")]);
                                            pval2Bits = int.Parse(cfgMem[GetCalExcelEquivalent("F275")]);

                                            // Splits each 16-bit value into high and low bytes;
                                            // for example, 4660 (0x1234) gives high 18 and low 52.
                                            // Bits above 16 are dropped.
                                            apogeeHigh = (apogeeBits & 0xFF00) >> 8;
                                            apogeeLow = (apogeeBits & 0x00FF);

                                            mainHigh = (mainBits & 0xFF00) >> 8;
                                            mainLow = (mainBits & 0x00FF);

                                            thirdHigh = (thirdBits & 0xFF00) >> 8;
                                            thirdLow = (thirdBits & 0x00FF);

                                            // Switches to waitMode and returns at once, leaving
                                            // any remaining buffered input for the next event.
                                            comPort.Write("w");
                                            comPort.Write("0");
                                            comPort.DiscardInBuffer();

                                            confirmWaitZero = true;
                                            rMode = readMode.waitMode;

                                            dlgP.Dispose();

                                            return;
                                        }
                                    }
                                }
                                break;

                            default:
                                break;

                        }
                    }
                    // Counts every non-empty line, including those with the wrong number of
                    // fields.
                    numReads++;
                }
                else
                {
                    // An empty line ends processing for this event.
                    return;
                }

            } while (comPort.BytesToRead > 50);
        }

        /// <summary>
        /// Closes the port before setting comIgnore and disposing it; a handler blocked in ReadLine
        /// then falls into its catch and returns.
        /// </summary>
        private void serialForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (comPort.IsOpen)
            {
                comPort.DiscardInBuffer();
                comPort.Close();
                comIgnore = true;
                comPort.Dispose();
            }
            // a configuration read still running leaves its progress dialog open
            if (dlgP != null)
                dlgP.Dispose();
            Dispose();
        }

    }
}

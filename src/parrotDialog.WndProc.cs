/*
 * Receives lines of text from an altimeter driver as window messages and runs them through a state
 * machine held in rMode. Status, error and progress lines update the form directly; other lines
 * must have eight fields, a time and seven integers, before the handler for the current mode sees
 * them. The modes scan flights 1 to 5 for data, read configuration memory into cfgMem and the
 * calibration grid, show live readings with 10-sample averages and an optional capture file,
 * program a configuration string, download a flight to a file and open a graph of it, and erase
 * flights. Each handler answers through WriteCommand on altimeter, while confirmWaitZero,
 * confirmWaitMode, readModeActive, flightNum and lastReadTime carry state from one message to the
 * next. One handler thus sets up what the next expects: the flight scan ends by moving to the
 * configuration read, and that read ends by moving to wait mode.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;

namespace Parrot1
{
    public partial class parrotDialog : Form
    {


        /// <summary>
        /// The driver case answers the sender through m.Result, and the messages it handles are
        /// never passed on to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // 0x401 is one above WM_USER (0x400), the start of the range Windows leaves for
            // application-defined messages.
            const int WM_USER_MESSAGE = 0x401;
            // Mono's own mouse-enter message is also 0x401; the driver marks its lines with WParam 0x414C54.
            switch (m.WParam == (IntPtr)0x414C54 ? m.Msg : 0)
            {
                // Each message carries one line of driver text. Status, error and progress lines
                // are shown and end the case early; everything else is split into fields and, when
                // it forms a valid data line, handed to the handler for the current rMode.
                case WM_USER_MESSAGE:

                    // Zero is the default reply; only a flight download line that does not end the
                    // download changes it to 1 further down.
                    m.Result = IntPtr.Zero;

                    // LParam is read as a pointer to a null-terminated ANSI string, and its text
                    // is copied into a managed string, so later steps work only on resp.
                    string resp = Marshal.PtrToStringAnsi(m.LParam);

                    // Echo to an attached console is suppressed while readModeActive is set, so
                    // configuration and flight dumps are not printed line by line.
                    if (IsConsoleAllocated() && (readModeActive == false)) { 
                        Console.WriteLine($"[{resp}]");
                    }

                    // The test uses Contains, but the Substring offsets count from the start of
                    // the line: 7 is the length of "STATUS:", 6 of "ERROR:" and 9 of "PROGRESS:".
                    // For "STATUS:ERASE COMPLETE" the text compared is "ERASE COMPLETE".
                    if (resp.Contains("STATUS:"))
                    {
                        if (resp.Substring(7) == "PROGRAM COMPLETE")
                        {
                            textBoxLive.AppendText("<complete>\r\n");
                            // After programming, confirmWaitZero and cfgRead make the next data
                            // lines wait for a zero in field 7 and then read the configuration
                            // back, so the grid shows what was written.
                            confirmWaitZero = true;
                            readModeActive = false;
                            rMode = readMode.cfgRead;


                        }
                        else if (resp.Substring(7) == "ERASE COMPLETE")
                        {
                            // After an erase the flight scan restarts at flight 1, so the flight
                            // labels are enabled or disabled again to match the erased memory.
                            textBoxLive.AppendText("<erased>\r\n");
                            confirmWaitZero = true;

                            flightNum = 1;
                            rMode = readMode.flightCheck;

                        }
                        else
                        {
                            // Any other status text is appended as it stands, with no line break
                            // added.
                            textBoxLive.AppendText(resp.Substring(7));
                        }

                        // Status, error and progress lines leave the case here, before numReads is
                        // incremented, so they never count as data reads.
                        break;
                    }
                   else if (resp.Contains("ERROR:"))
                    {
                        // Errors are only shown: the wait box turns yellow and shows the message,
                        // while rMode and the flags keep their values.
                        textBoxWait.BackColor = System.Drawing.Color.Yellow;
                        textBoxWait.Text = resp.Substring(6);
                        break;
                    }

                    if (resp.Contains("PROGRESS:"))
                    {
                        // Progress text goes to the progress dialog. A "Landed at" line seen while
                        // that dialog is visible also sets HasLanded, which the flightRead handler
                        // checks on the next data line to end the download.
                        dlgP.textBoxProgress.AppendText(resp.Substring(9));
                        if (dlgP.Visible)
                        {
                            if (resp.Substring(9).Contains("Landed at"))
                            {
                                textBoxLive.AppendText(resp.Substring(9));
                                dlgP.HasLanded = true;
                                break;
                            }
                        }

                        break;

                    } 
                    else if ((resp.Length == 0))
                    {
                        // Empty lines are dropped here; the later resp[0] test needs the string to
                        // have at least one character.
                        break;
                    }

                    // Outside the flight scan, the configuration read and the flight download, the
                    // raw line is mirrored in the wait box; in those three modes it is skipped, so
                    // the box keeps whatever it last showed.
                    if (rMode != (readMode.flightCheck) && rMode != (readMode.cfgRead) && rMode != (readMode.flightRead))
                    {
                        textBoxWait.Text = resp;
                             
                    } 

                   // A leading carriage return is removed from resp, which is also the text later
                   // written to the bank 0 box and to the capture and download files.
                   if (resp[0].Equals('\r'))
                    {
                        resp = resp.Substring(1);
                    }

                    // Tab, comma and space all separate fields, and RemoveEmptyEntries merges runs
                    // of them; for example "1.25, 12 -3 0 0 215 10132 0" gives eight fields.
                    var stringSeparators = new string[] { "\t", ",", " " };
                    string[] parsedResp= resp.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);

                    // While an erase runs, data lines are dropped until the erase-complete status
                    // moves rMode to flightCheck; like status lines they do not count in numReads.
                    if (rMode == readMode.isErasing)
                    {
                        break;

                    }

                        if (IsConsoleAllocated() && readModeActive == false)
                    {
                        // Prints the field count followed by each field in brackets, for example
                        // 8[1.25][12]... for an eight-field line.
                        Console.Write(parsedResp.Length);

                        for (int i = 0; i < parsedResp.Length; i++)
                        {
                            Console.Write($"[{parsedResp[i]}]");
                        }
                        Console.WriteLine();
                    }

                    int intField = 0;
                    float timeFloat = (float)(0.0);
                    bool isDataGood = false;

                    // A valid data line has 8 fields: a float time and seven integers, in every
                    // mode, since each mode parses the fields as integers. The "intField" value is
                    // discarded; the TryParse calls are only there as tests.
                    if ((parsedResp.Length == 8) &&(float.TryParse(parsedResp[0], NumberStyles.Any, CultureInfo.InvariantCulture, out timeFloat)) && ((int.TryParse(parsedResp[1], out intField)) && (int.TryParse(parsedResp[2], out intField))
                            && (int.TryParse(parsedResp[3], out intField)) && (int.TryParse(parsedResp[4], out intField))
                            && (int.TryParse(parsedResp[5], out intField)) && (int.TryParse(parsedResp[6], out intField))
                            && (int.TryParse(parsedResp[7], out intField))))
                    {
                        // totalBytes counts only the characters of accepted data lines, after any
                        // leading carriage return was removed.
                        totalBytes += resp.Length;
                        int j;
                        for (j = 0; j < 8; j++)
                        {
                            if (parsedResp[j].Length == 0)
                            {
                                break;

                            }

                        }

                        if (j != 8)
                        {
                            break;
                        }

                        if (parsedResp[0].Length == 0)
                        {
                            break;
                        }

                        // isDataGood is true only when fields 1 to 6 are all -1, whatever field 7
                        // holds; flightCheck reads that as an empty flight and flightRead as the
                        // end of the download. For "3.50 -1 -1 -1 -1 -1 -1 2" it is true.
                        if ((int.Parse(parsedResp[1]) == -1) && (int.Parse(parsedResp[2]) == -1) && (int.Parse(parsedResp[3]) == -1)
                            && (int.Parse(parsedResp[4]) == -1) && (int.Parse(parsedResp[5]) == -1) && (int.Parse(parsedResp[6]) == -1))
                        {
                            isDataGood = true;
                        }

                        else
                        {
                            isDataGood = false;
                        }

                        // Each mode handler decides which command, if any, to send next and may
                        // change rMode; most of them first wait, through confirmWaitZero or
                        // confirmWaitMode, for the device to acknowledge the previous command
                        // before acting.
                        switch (rMode)
                        {
                            case readMode.initMode:
                                

                                if (IsConsoleAllocated() && readModeActive == false) { 
                                    Console.WriteLine("initMode");
                                }

                                // initMode keeps sending "w0" until a line reports 0 in field 7,
                                // then starts the flight scan at flight 1.
                                if (int.Parse(parsedResp[7]) != 0)
                                {
                                    
                                    WriteCommand(altimeter, "w0");
                                    
                                }

                                else
                                {

                                    flightNum = 1;
                                    // confirmWaitZero is left as it is here, so whether the scan
                                    // first waits for another zero depends on its earlier value.
                                    rMode = readMode.flightCheck;
                                }

                                break;

                                case readMode.flightCheck:

                                    if (IsConsoleAllocated() && readModeActive == false) { 
                                        Console.WriteLine("flightCheck");
                                    }

                                // While confirmWaitZero is set, a line with 0 in field 7 sends the
                                // flight query, for example "3d" for flight 3; any other line
                                // repeats "w0" and keeps waiting.
                                if (confirmWaitZero)
                                {

                                    if (IsConsoleAllocated() && readModeActive == false) {
                                        Console.WriteLine("confirmWaitZero");
                                    }

                                    if (int.Parse(parsedResp[7]) == 0)
                                    {
                                        string flightDataCommand = flightNum.ToString() + "d";

                                        if (IsConsoleAllocated() && readModeActive == false) { 
                                            Console.WriteLine($"Send {flightDataCommand}");
                                        }

                                        WriteCommand(altimeter, flightDataCommand);
                                        confirmWaitZero = false;
                                        
                                        textBoxLive.AppendText("Checking flight data for flight number " + flightNum.ToString() + "...");

                                    }
                                    else
                                    {

                                        WriteCommand(altimeter, "w0");
                                    }

                                    break;
                                }

                                // A line at time 0 whose field 7 equals flightNum marks the start
                                // of that flight's data. Until it arrives, flightStarted still
                                // holds the previous flight number, so lines before it are
                                // ignored.
                                if ((float.Parse(parsedResp[0], NumberStyles.Any, CultureInfo.InvariantCulture) == 0) && (int.Parse(parsedResp[7]) == flightNum))
                                {
                                    flightStarted = flightNum;
                                }

                                if (flightStarted != flightNum)
                                {
                                    break;
                                }

                                // The verdict comes from the first line after the start that is
                                // either the all -1 marker or has a time above 0.1. For example,
                                // after a start at 0.00, a line at 0.05 waits and a line at 0.15
                                // with real readings gives "<valid>". The | operator evaluates
                                // both sides.
                                if ((double.Parse(parsedResp[0], NumberStyles.Any, CultureInfo.InvariantCulture) > 0.1) | isDataGood)
                                {

                                    if (isDataGood)
                                    {
                                        // An empty flight disables its label and a valid one
                                        // enables it; flight numbers outside 1 to 5 change no
                                        // label.
                                        textBoxLive.AppendText(" <empty> \r\n");

                                        switch (flightNum)
                                        {
                                            case 1:
                                                lblFlight1.Enabled = false;
                                                break;

                                            case 2:

                                                lblFlight2.Enabled = false;
                                                break;

                                            case 3:

                                                lblFlight3.Enabled = false;
                                                break;

                                            case 4:

                                                lblFlight4.Enabled = false;
                                                break;

                                            case 5:

                                                lblFlight5.Enabled = false;
                                                break;

                                            default:
                                                break;



                                        }

                                    }

                                    else
                                    {
                                        textBoxLive.AppendText(" <valid> \r\n");

                                        switch (flightNum)
                                        {
                                            case 1:

                                                lblFlight1.Enabled = true;
                                                break;

                                            case 2:

                                                lblFlight2.Enabled = true;
                                                break;

                                            case 3:

                                                lblFlight3.Enabled = true;
                                                break;

                                            case 4:

                                                lblFlight4.Enabled = true;
                                                break;

                                            case 5:

                                                lblFlight5.Enabled = true;
                                                break;

                                            default:
                                                break;

                                        }

                                    }

                                    // After each verdict the next flight waits for a zero
                                    // acknowledgement again. After flight 5, readModeActive is
                                    // cleared and the configuration read follows, so the scan
                                    // covers flights 1 to 5 once.
                                    WriteCommand(altimeter, "w0");
                                    confirmWaitZero = true;
                                    if (flightNum < 5)
                                    {
                                        flightNum++;
                                    }

                                    else
                                    {
                                        readModeActive = false;
                                        rMode = readMode.cfgRead;
                                    }
                                }


                                // Update repaints the live text box at once, so each flight's
                                // result shows while the form is still handling driver lines.
                                textBoxLive.Update();


                                break;

                            case readMode.waitMode:
                                {



                                    double readTime = double.Parse(parsedResp[0], NumberStyles.Any, CultureInfo.InvariantCulture);

                                    if (confirmWaitZero)
                                    {
                                        // Entering wait mode needs a line whose time is exactly
                                        // one more than the previous line's time and whose field 7
                                        // is 0; for example times 7 then 8, both with 0 in field
                                        // 7, complete the entry. Each failing line sends "w0"
                                        // again and records its time as lastReadTime.
                                        if ((readTime != (lastReadTime + 1)) || (int.Parse(parsedResp[7]) != 0))
                                        {

                                            WriteCommand(altimeter, "w0");

                                            lastReadTime = readTime;
                                            // return rather than break leaves out the numReads
                                            // increment for these lines.
                                            return;
                                        }
                                        else
                                        {
                                            textBoxLive.AppendText("Entering wait mode...\r\n");

                                            confirmWaitZero = false;
                                            // writeCharPosition above zero means a configuration
                                            // string was just programmed; the config tab is
                                            // selected again and the position reset, so the next
                                            // cfgWrite sends a new string.
                                            if (writeCharPosition > 0)
                                            {
                                                tabCfg.SelectTab(tabPageCfg);
                                                writeCharPosition = 0;
                                            }

                                            Cursor = Cursors.Arrow;
                                            tabCfg.Enabled = true;
                                           
                                        }
                                    }

                                    

                                    textBoxWait.Text = resp;

                                   
                                    // Fields are scaled for display: field 5 over 10 gives the
                                    // temperature, fields 1 and 2 over 100 the axial and lateral
                                    // g, and field 6 over 10000 the pressure in atm. For example
                                    // 215 shows as 21.5 and 10132 as 1.013.
                                    textBoxLiveTemperature.Text = (double.Parse(parsedResp[5], NumberStyles.Any, CultureInfo.InvariantCulture) / 10.0).ToString("F1");
                                    textBoxLiveAxialGs.Text = (double.Parse(parsedResp[1], NumberStyles.Any, CultureInfo.InvariantCulture) / 100.0).ToString("F2");
                                    textBoxLiveLateralGs.Text = (double.Parse(parsedResp[2], NumberStyles.Any, CultureInfo.InvariantCulture) / 100.0).ToString("F2");
                                    textBoxLiveBaroAtm.Text = (double.Parse(parsedResp[6], NumberStyles.Any, CultureInfo.InvariantCulture) / 10000.0).ToString("F3");
                                    // BaroFt takes the pressure and the temperature from the same
                                    // two fields as the boxes above.
                                    textBoxLiveBaroAlt.Text = BaroFt((float.Parse(parsedResp[6], NumberStyles.Any, CultureInfo.InvariantCulture) / 10000f), (float.Parse(parsedResp[5]) / 10f)).ToString("F0");




                                    // The five sample arrays hold the last 10 readings. Until 10
                                    // are held numSamples grows; after that every array shifts
                                    // left by one, dropping the oldest, and the new reading goes
                                    // in the last slot.
                                    if (numSamples == 10)
                                    {
                                        for (int i = 0; i<9; i++)
                                        {
                                            sampleTemperature[i] = sampleTemperature[i+1];
                                            sampleAxialGs[i] = sampleAxialGs[i+1];
                                            sampleLateralGs[i] = sampleLateralGs[i+1];
                                            sampleBarometricAtm[i] = sampleBarometricAtm[i+1];
                                            sampleBarometricAlt[i] = sampleBarometricAlt[i+1];
                                        }

                                    }

                                    else
                                    {
                                        numSamples++;

                                    }

                                    // Samples are parsed back from the text boxes, so they carry
                                    // only the shown precision; a pressure of 1.0132 is stored as
                                    // 1.013.
                                    sampleTemperature[numSamples - 1] = float.Parse(textBoxLiveTemperature.Text);
                                    sampleAxialGs[numSamples - 1] = float.Parse(textBoxLiveAxialGs.Text);
                                    sampleLateralGs[numSamples - 1] = float.Parse(textBoxLiveLateralGs.Text);
                                    sampleBarometricAtm[numSamples - 1] = float.Parse(textBoxLiveBaroAtm.Text);
                                    sampleBarometricAlt[numSamples - 1] = float.Parse(textBoxLiveBaroAlt.Text);

                                    // Averages appear only once numSamples has reached 10; before
                                    // that the average boxes are left unchanged.
                                    if (numSamples == 10)
                                    {
                                        float dAvgTemp = 0;
                                        float dAvgBaroAtm = 0;
                                        float dAvgAxialGs = 0;
                                        float dAvgLateralGs = 0;
                                        float dAvgBarometricAlt = 0;
                                        for (int i = 0; i < 10; i++)
                                        {
                                            dAvgTemp += sampleTemperature[i];
                                            dAvgBaroAtm += sampleBarometricAtm[i];
                                            dAvgAxialGs += sampleAxialGs[i];
                                            dAvgLateralGs += sampleLateralGs[i];

                                            dAvgBarometricAlt += sampleBarometricAlt[i];
                                        }

                                        textBoxAvgTemperature.Text = ((dAvgTemp / 10f)).ToString("F1");
                                        textBoxAvgAxialGs.Text = (dAvgAxialGs / 10f).ToString("F2");
                                        textBoxAvgLateralGs.Text = (dAvgLateralGs / 10f).ToString("F2");
                                        textBoxAvgBarometricAtm.Text = (dAvgBaroAtm / 10f).ToString("F3");
                                        textBoxAvgBarometricAlt.Text = (dAvgBarometricAlt / 10f).ToString("F0");


                                    }


                                    // A capture writes each line whose time is greater than the
                                    // last one written and flushes it at once. The first line
                                    // whose time is not greater, such as a repeat or a drop back,
                                    // closes the file and ends the capture.
                                    if (captureStream != null)
                                    {
                                        if (readTime > lastCaptureTime)
                                        {
                                            lastCaptureTime = (float)readTime;
                                            captureStream.WriteLine(resp);
                                            captureStream.Flush();
                                        }
                                        else
                                        {
                                            textBoxLive.AppendText("Capture stream stopped when time wrapped...\r\n");
                                            textBoxCaptureFile.Text = "";
                                            captureStream.Close();
                                            captureStream.Dispose();
                                            captureStream = null;

                                        }


                                    }

                                    break;
                                }

                            // In cfgWrite, the first accepted line triggers "P" followed by the
                            // configuration string; the write position then stands past its end,
                            // so lines that arrive before the reply send nothing more. The UI
                            // stays disabled until wait mode is entered again.
                            case readMode.cfgWrite:
                                {
                                    tabCfg.SelectTab(tabPageStatus);

                                    Cursor = Cursors.WaitCursor;
                                    tabCfg.Enabled = false;
                                    if (writeCharPosition > 0)
                                        break;

                                    textBoxLive.AppendText("Programming configuration string " + programString + "...");
                                    string programCommand = "P" + programString;


                                    WriteCommand(altimeter, programCommand);
                                    // writeCharPosition goes back to 0 only when wait mode is
                                    // entered again, which also returns the user to the config
                                    // tab.
                                    writeCharPosition = programString.Length;
                                    break;
                                }

                            case readMode.cfgRead:
                                {

                                    // Unlike the other waits, cfgRead sends no "w0" while waiting:
                                    // lines with a nonzero field 7 are just skipped. The first
                                    // zero sends "d" and resets cfgCnt so the dump fills cfgMem
                                    // from index 0.
                                    if (confirmWaitZero)
                                    {
                                        if (int.Parse(parsedResp[7]) != 0)
                                        {
                                            break;
                                        }

                                        WriteCommand(altimeter, "d");
                                        confirmWaitZero = false;

                                        cfgCnt = 0;
                                        textBoxLive.AppendText("Reading bank 0 configuration memory...");

                                        break;


                                    }

                                    double readTime = double.Parse(parsedResp[0], NumberStyles.Any, CultureInfo.InvariantCulture);

                                    // The dump is taken from the line at time 0 onward;
                                    // readModeActive then lets the rest of the dump through and
                                    // also silences the console echo.
                                    if (readTime == 0.0)
                                    {
                                        readModeActive = true;
                                    }

                                    


                                    if (!readModeActive)
                                    {
                                        break;
                                    }

                                    // Each accepted line is kept as it is in the bank 0 box, and
                                    // its seven value fields go to cfgMem in order, so the second
                                    // line fills indexes 7 to 13. Values past index 2806 are
                                    // counted in cfgCnt but not stored.
                                    textBoxBank0.Text += resp;
                                    textBoxBank0.Text += "\r\n";

                                    

                                    for (int i = 1; i < 8; i++)
                                    {
                                        if (cfgCnt < 2807) { 
                                        cfgMem[cfgCnt++] = parsedResp[i];
                                        }
                                        else
                                        {
                                            cfgCnt++;
                                        }

                                        }
                                    // The dump is complete at the first line whose time reaches
                                    // this threshold; only then is cfgMem decoded and the next
                                    // state set.
                                    if (readTime >= 1.3299999999999999)
                                    {

                                        textBoxLive.AppendText("<complete>\r\n");

                                        // Cell names are turned into cfgMem indexes by
                                        // GetCalExcelEquivalent. Row 274 holds the apogee, main
                                        // and third words and row 275 the time and two user
                                        // values, which SetCheckFlags and SetUserValues apply to
                                        // the form.
                                        apogeeBits = int.Parse(cfgMem[GetCalExcelEquivalent("C274")]);
                                        mainBits =(int.Parse(cfgMem[GetCalExcelEquivalent("D274")]));
                                        thirdBits = int.Parse(cfgMem[GetCalExcelEquivalent("E274")]);

                                        SetCheckFlags(apogeeBits, mainBits, thirdBits);

                                        timeBits = int.Parse(cfgMem[GetCalExcelEquivalent("C275")]);
                                        pval1Bits = int.Parse(cfgMem[GetCalExcelEquivalent("D275")]);
                                        pval2Bits = int.Parse(cfgMem[GetCalExcelEquivalent("F275")]);

                                        SetUserValues(timeBits, pval1Bits, pval2Bits);

                                        // Each 16-bit word is also split into bytes; for example
                                        // 0x1234 gives high 0x12 and low 0x34.
                                        apogeeHigh = (apogeeBits & 0xff00) >> 8;
                                        apogeeLow = apogeeBits & 0xff;

                                        mainHigh = (mainBits & 0xff00) >> 8;
                                        mainLow = (mainBits & 0xff);

                                        thirdHigh = (thirdBits & 0xff00) >> 8;
                                        thirdLow = (thirdBits & 0xff);

                                        // The read then hands over to wait mode, which repeats
                                        // "w0" until the device acknowledges.
                                        WriteCommand(altimeter, "w0");
                                        confirmWaitZero = true;
                                        rMode = readMode.waitMode;



                                        // DataGridView indexing is [column, row], so each of
                                        // columns 1 to 6 holds one channel. Rows 0 to 4, 7 to 9
                                        // and 11 to 13 are copied from cfgMem, and row 5 is
                                        // computed.
                                        dataGridCal[1, 0].Value = cfgMem[GetCalExcelEquivalent("D10")];
                                        dataGridCal[1, 1].Value = cfgMem[GetCalExcelEquivalent("E10")];
                                        dataGridCal[1, 2].Value = cfgMem[GetCalExcelEquivalent("C11")];
                                        dataGridCal[1, 3].Value = cfgMem[GetCalExcelEquivalent("D11")];
                                        dataGridCal[1, 4].Value = cfgMem[GetCalExcelEquivalent("F11")];
                                        // Row 5 is 100 * row 4 * 500 / 2^13 / row 1, shown with
                                        // two decimals as a percentage; with row 4 = 82 and row 1
                                        // = 500 it gives 100 * 41000 / 8192 / 500 = 1.00%. The
                                        // arithmetic is in double, so a zero in row 1 yields an
                                        // infinite or NaN text rather than an exception.
                                        dataGridCal[1, 5].Value = (100.0 * (int.Parse(dataGridCal[1, 4].Value.ToString()) * 500) / Math.Pow(2, 13) / int.Parse(dataGridCal[1, 1].Value.ToString())).ToString("F2") + "%";
                                        dataGridCal[1, 7].Value = cfgMem[GetCalExcelEquivalent("C98")];
                                        dataGridCal[1, 8].Value = cfgMem[GetCalExcelEquivalent("D98")];
                                        dataGridCal[1, 9].Value = cfgMem[GetCalExcelEquivalent("E98")];
                                        dataGridCal[1, 11].Value = cfgMem[GetCalExcelEquivalent("C186")];
                                        dataGridCal[1, 12].Value = cfgMem[GetCalExcelEquivalent("D186")];
                                        dataGridCal[1, 13].Value = cfgMem[GetCalExcelEquivalent("E186")];



                                        dataGridCal[2, 0].Value = cfgMem[GetCalExcelEquivalent("C12")];
                                        dataGridCal[2, 1].Value = cfgMem[GetCalExcelEquivalent("D12")];
                                        dataGridCal[2, 2].Value = cfgMem[GetCalExcelEquivalent("G12")];
                                        dataGridCal[2, 3].Value = cfgMem[GetCalExcelEquivalent("C13")];
                                        dataGridCal[2, 4].Value = cfgMem[GetCalExcelEquivalent("D13")];
                                        dataGridCal[2, 5].Value = (100.0 * (int.Parse(dataGridCal[2, 4].Value.ToString()) * 500) / Math.Pow(2, 13) / int.Parse(dataGridCal[2, 1].Value.ToString())).ToString("F2") + "%";
                                        dataGridCal[2, 7].Value = cfgMem[GetCalExcelEquivalent("C99")];
                                        dataGridCal[2, 8].Value = cfgMem[GetCalExcelEquivalent("D99")];
                                        dataGridCal[2, 9].Value = cfgMem[GetCalExcelEquivalent("F99")];
                                        dataGridCal[2, 11].Value = cfgMem[GetCalExcelEquivalent("C187")];
                                        dataGridCal[2, 12].Value = cfgMem[GetCalExcelEquivalent("D187")];
                                        dataGridCal[2, 13].Value = cfgMem[GetCalExcelEquivalent("F187")];


                                        dataGridCal[3, 0].Value = cfgMem[GetCalExcelEquivalent("H13")];
                                        dataGridCal[3, 1].Value = cfgMem[GetCalExcelEquivalent("C14")];
                                        dataGridCal[3, 2].Value = cfgMem[GetCalExcelEquivalent("D14")];
                                        dataGridCal[3, 3].Value = cfgMem[GetCalExcelEquivalent("E14")];
                                        dataGridCal[3, 4].Value = cfgMem[GetCalExcelEquivalent("C15")];
                                        dataGridCal[3, 5].Value = (100.0 * (int.Parse(dataGridCal[3, 4].Value.ToString()) * 500) / Math.Pow(2, 13) / int.Parse(dataGridCal[3, 1].Value.ToString())).ToString("F2") + "%";
                                        dataGridCal[3, 7].Value = cfgMem[GetCalExcelEquivalent("C100")];
                                        dataGridCal[3, 8].Value = cfgMem[GetCalExcelEquivalent("D100")];
                                        dataGridCal[3, 9].Value = cfgMem[GetCalExcelEquivalent("G100")];
                                        dataGridCal[3, 11].Value = cfgMem[GetCalExcelEquivalent("C188")];
                                        dataGridCal[3, 12].Value = cfgMem[GetCalExcelEquivalent("D188")];
                                        dataGridCal[3, 13].Value = cfgMem[GetCalExcelEquivalent("G188")];

                                        dataGridCal[4, 0].Value = cfgMem[GetCalExcelEquivalent("D15")];
                                        dataGridCal[4, 1].Value = cfgMem[GetCalExcelEquivalent("F15")];
                                        dataGridCal[4, 2].Value = cfgMem[GetCalExcelEquivalent("C16")];
                                        dataGridCal[4, 3].Value = cfgMem[GetCalExcelEquivalent("D16")];
                                        dataGridCal[4, 4].Value = cfgMem[GetCalExcelEquivalent("G16")];
                                        dataGridCal[4, 5].Value = (100.0 * (int.Parse(dataGridCal[4, 4].Value.ToString()) * 500) / Math.Pow(2, 13) / int.Parse(dataGridCal[4, 1].Value.ToString())).ToString("F2") + "%";
                                        dataGridCal[4, 7].Value = cfgMem[GetCalExcelEquivalent("C101")];
                                        dataGridCal[4, 8].Value = cfgMem[GetCalExcelEquivalent("D101")];
                                        dataGridCal[4, 9].Value = cfgMem[GetCalExcelEquivalent("H101")];
                                        dataGridCal[4, 11].Value = cfgMem[GetCalExcelEquivalent("C189")];
                                        dataGridCal[4, 12].Value = cfgMem[GetCalExcelEquivalent("D189")];
                                        dataGridCal[4, 13].Value = cfgMem[GetCalExcelEquivalent("H189")];

                                        dataGridCal[5, 0].Value = cfgMem[GetCalExcelEquivalent("C17")];
                                        dataGridCal[5, 1].Value = cfgMem[GetCalExcelEquivalent("D17")];
                                        dataGridCal[5, 2].Value = cfgMem[GetCalExcelEquivalent("H17")];
                                        dataGridCal[5, 3].Value = cfgMem[GetCalExcelEquivalent("C18")];
                                        dataGridCal[5, 4].Value = cfgMem[GetCalExcelEquivalent("D18")];
                                        dataGridCal[5, 5].Value = (100.0 * (int.Parse(dataGridCal[5, 4].Value.ToString()) * 500) / Math.Pow(2, 13) / int.Parse(dataGridCal[5, 1].Value.ToString())).ToString("F2") + "%";
                                        dataGridCal[5, 7].Value = cfgMem[GetCalExcelEquivalent("C102")];
                                        dataGridCal[5, 8].Value = cfgMem[GetCalExcelEquivalent("D102")];
                                        dataGridCal[5, 9].Value = cfgMem[GetCalExcelEquivalent("E102")];
                                        dataGridCal[5, 11].Value = cfgMem[GetCalExcelEquivalent("C190")];
                                        dataGridCal[5, 12].Value = cfgMem[GetCalExcelEquivalent("D190")];
                                        dataGridCal[5, 13].Value = cfgMem[GetCalExcelEquivalent("E190")];

                                        dataGridCal[6, 0].Value = cfgMem[GetCalExcelEquivalent("E18")];
                                        dataGridCal[6, 1].Value = cfgMem[GetCalExcelEquivalent("C19")];
                                        dataGridCal[6, 2].Value = cfgMem[GetCalExcelEquivalent("D19")];
                                        dataGridCal[6, 3].Value = cfgMem[GetCalExcelEquivalent("F19")];
                                        dataGridCal[6, 4].Value = cfgMem[GetCalExcelEquivalent("C20")];
                                        dataGridCal[6, 5].Value = (100.0 * (int.Parse(dataGridCal[6, 4].Value.ToString()) * 500) / Math.Pow(2, 13) / int.Parse(dataGridCal[6, 1].Value.ToString())).ToString("F2") + "%";
                                        dataGridCal[6, 7].Value = cfgMem[GetCalExcelEquivalent("C103")];
                                        dataGridCal[6, 8].Value = cfgMem[GetCalExcelEquivalent("D103")];
                                        dataGridCal[6, 9].Value = cfgMem[GetCalExcelEquivalent("F103")];
                                        dataGridCal[6, 11].Value = cfgMem[GetCalExcelEquivalent("C191")];
                                        dataGridCal[6, 12].Value = cfgMem[GetCalExcelEquivalent("D191")];
                                        dataGridCal[6, 13].Value = cfgMem[GetCalExcelEquivalent("F191")];

                                        float iscale, offset;
                                        float minMeasure, maxMeasure;

                                        // The axial range uses D10 and E10, the same values as
                                        // column 1 rows 0 and 1: plus or minus 2^12 less iscale,
                                        // times offset over 2^13, times 4/100. With iscale 0 and
                                        // offset -15000 it gives -300.0 and 300.0.
                                        iscale = (float.Parse(cfgMem[GetCalExcelEquivalent("D10")]));
                                        offset = (float.Parse(cfgMem[GetCalExcelEquivalent("E10")]));
                                        minMeasure = (float)(((Math.Pow(2, 12) - iscale) * offset / (Math.Pow(2, 13)) * 4 / 100.0));
                                        maxMeasure = (float)(((-1.0*Math.Pow(2, 12) - iscale) * offset / (Math.Pow(2, 13)) * 4 / 100.0));

                                        axialCalMin.Text = minMeasure.ToString("F1");
                                        axialCalMax.Text = maxMeasure.ToString("F1");
                                        bool axialAccOnly = false;
                                        // When that range reaches beyond both -250 and 250, the
                                        // lateral range is shown as N/A instead of its computed
                                        // values; the example above sets axialAccOnly.
                                        if ((minMeasure < -250) && (maxMeasure > 250))
                                        {
                                            axialAccOnly = true;
                                        }
                                         

                                        // The lateral range uses the same formula without the
                                        // factor 4, from C12 and D12 (column 2 rows 0 and 1).
                                        iscale = (float.Parse(cfgMem[GetCalExcelEquivalent("C12")]));
                                        offset = (float.Parse(cfgMem[GetCalExcelEquivalent("D12")]));
                                        minMeasure = (float)(((Math.Pow(2, 12) - iscale) * offset / (Math.Pow(2, 13))) / 100.0);
                                        maxMeasure = (float)(((-1.0 * Math.Pow(2, 12) - iscale) * offset / (Math.Pow(2, 13))) / 100.0);

                                        if (axialAccOnly)
                                        {
                                            lateralCalMin.Text = "N/A";
                                            lateralCalMax.Text = "N/A";
                                        }
                                        else
                                        {
                                            lateralCalMin.Text = minMeasure.ToString("F1");
                                            lateralCalMax.Text = maxMeasure.ToString("F1");
                                        }




                                        // The pressure range divides by 10000 to give atm, from
                                        // E18 and C19 (column 6 rows 0 and 1). Here the +2^12 term
                                        // gives the maximum, the reverse of the two ranges above.
                                        iscale = (float.Parse(cfgMem[GetCalExcelEquivalent("E18")]));
                                        offset = (float.Parse(cfgMem[GetCalExcelEquivalent("C19")]));
                                        maxMeasure = (float)(((Math.Pow(2, 12) - iscale) * offset / (Math.Pow(2, 13))) / 10000.0);
                                        minMeasure = (float)(((-1.0 * Math.Pow(2, 12) - iscale) * offset / (Math.Pow(2, 13))) / 10000.0);
                                        pressureCalMax.Text = maxMeasure.ToString("F4");
                                        pressureCalMin.Text = minMeasure.ToString("F4");

                                        altCalMin.Text = BaroFt(minMeasure).ToString("F0");

                                        // A negative upper pressure is shown as "100000+" rather
                                        // than passed to BaroFt.
                                        if(maxMeasure < 0)
                                        {

                                            altCalMax.Text = "100000+";
                                        }

                                        else
                                        {
                                            altCalMax.Text = BaroFt(maxMeasure).ToString("F0");
                                        }

                                        // return skips the numReads increment for the closing dump
                                        // line.
                                        return;

                                    }
                                    break;
                                }

                            case readMode.flightRead:
                                {
                                    double readTime = double.Parse(parsedResp[0], NumberStyles.Any, CultureInfo.InvariantCulture);
                                    // flightRead starts with the same timing check as wait mode,
                                    // but it uses confirmWaitMode and needs field 7 to equal
                                    // flightNum. No command is sent while waiting. Once the check
                                    // passes, "d" starts the download and downloadStart is taken
                                    // for the elapsed-time display.
                                    if (confirmWaitMode)
                                    {

                                        if (readTime != (lastReadTime + 1) || (int.Parse(parsedResp[7]) != flightNum))
                                        {


                                            lastReadTime = readTime;
                                            return;


                                        }
                                        

                                            textBoxLive.AppendText(flightNum.ToString() + "...");
                                            confirmWaitMode = false;

                                            downloadStart = DateTime.Now;
                                            WriteCommand(altimeter, "d");
                                            textBoxLive.AppendText("download...");
                                        

                                        return;
                                    }

                                    // Lines before the one at time 0 are ignored; from that line
                                    // on readModeActive lets every line through.
                                    if (readTime == 0.0)
                                    {
                                        readModeActive = true;
                                        textBoxLive.AppendText("starting...\r\n");
                                    }

                                    


                                    if (!readModeActive)
                                    {
                                        break;
                                    }

                                    TimeSpan elapsedTime = DateTime.Now - downloadStart;

                                    // sw receives every downloaded line as text, after any leading
                                    // carriage return was removed.
                                    if (sw != null)
                                    {
                                        sw.WriteLine(resp);
                                    }

                                    // The progress dialog is refreshed, with forced repaints, only
                                    // when numReads is a multiple of 10, that is on every tenth
                                    // counted line.
                                    if (numReads % 10 == 0)
                                    {
                                        dlgP.textBoxDnloadTime.Text = (elapsedTime.TotalSeconds).ToString("F3");
                                        dlgP.textBoxDnloadTime.Update();
                                        dlgP.progressBar1.Update();
                                        dlgP.textBoxTime.Text = readTime.ToString("F3");
                                        dlgP.textBoxTime.Update();
                                    }

                                    // The download ends on the all -1 marker line, a cancel in the
                                    // progress dialog, or a landing reported through a PROGRESS
                                    // line; more than one message prints when several hold at
                                    // once.
                                    if (isDataGood || dlgP.IsCancelled() || dlgP.HasLanded)
                                    {
                                        if (isDataGood)
                                        {
                                            textBoxLive.AppendText("Download complete at " + readTime.ToString() + " seconds.");
                                        }

                                        if (dlgP.IsCancelled())
                                        {
                                            textBoxLive.AppendText("Download stopped at " + readTime.ToString() + " seconds.");
                                        }

                                        if (dlgP.HasLanded)
                                        {
                                            
                                            textBoxLive.AppendText("Download stopped after landing.\r\n");
                                        }


                                        // After any of these the form returns to wait mode, and
                                        // the writer sw is closed and set to null before the graph
                                        // window is created with saveFileName.
                                        confirmWaitZero = true;
                                        rMode = readMode.waitMode;
                                        WriteCommand(altimeter, "w0");

                                        sw.Close();
                                        sw.Dispose();

                                        sw = null;

                                        Cursor = Cursors.WaitCursor;
                                        // The graph window opens as a maximized MDI child of
                                        // Form1.topForm.
                                        parrotGraph dlgForm = new parrotGraph(saveFileName);
                                        dlgForm.MdiParent = Form1.topForm;
                                        dlgForm.Show();
                                        dlgForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;


                                        Cursor = Cursors.Arrow;

                                        if (Form1.dlgWind != null)
                                        {

                                            if (!Form1.dlgWind.Visible)
                                            {
                                               
                                                // When the window list is hidden it is placed near
                                                // the top right of the top form. With the top form
                                                // at (100, 50), 1000 wide and 800 high, and a list
                                                // 200 wide, the point is (880, 90) before
                                                // PointToScreen adds the graph form's client origin.
                                                Point p = new Point();
                                                p.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgWind.Width - Form1.topForm.Width / 50;
                                                p.Y = Form1.topForm.Location.Y + Form1.topForm.Height / 20;


                                                p = dlgForm.PointToScreen(p);

                                                Form1.dlgWind.Location = p;


                                                Form1.dlgWind.Visible = true;

                                                
                                                
                                                // The parameter window goes below the window list:
                                                // its X uses the same right-edge rule with its own
                                                // width, and its Y lies one list height plus a
                                                // twentieth of the top form's height further down.
                                                p.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgParm.Width - Form1.topForm.Width / 50;

                                                p.Y += Form1.dlgWind.Height + Form1.topForm.Height / 20;

                                                Form1.dlgParm.Location = p;
                                                
                                            }
                                            // The list entry uses the file name after the last
                                            // directory separator, so a path ending in a folder
                                            // and then f1.csv gives "Flight: f1.csv"; a name with
                                            // no separator stays whole, since LastIndexOf then
                                            // returns -1.
                                            string flightName = "Flight: " + saveFileName.Substring(saveFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);

                                            // The name and the form are appended to the window
                                            // list side by side, and SelectLast picks the new
                                            // entry.
                                            Form1.dlgWind.listBoxWindows.Items.Add(flightName);

                                            Form1.dlgWind.formList.Add(dlgForm);

                                            Form1.dlgWind.SelectLast();

                                        }

                                        tabCfg.SelectedTab = tabPageStatus;

                                        // dlgP is disposed and set to null here, so a later
                                        // download needs a new progress dialog.
                                        dlgP.Hide();
                                        dlgP.Dispose();

                                        dlgP = null;

                                    }

                                    else
                                    {
                                        // Lines that continue a download reply with 1; every other
                                        // path leaves the zero set at the top of the case.
                                        m.Result = (IntPtr)1;
                                    }

                                }
                                break;

                            case readMode.flightErase:
                                
                                {


                                    double readTime = double.Parse(parsedResp[0], NumberStyles.Any, CultureInfo.InvariantCulture);
                                    // flightErase uses the same timing check as flightRead. When
                                    // it passes, the form gets a wait cursor, the tab control and
                                    // the flight's label are disabled, and "E" is sent. isErasing
                                    // then drops data lines until the erase-complete status starts
                                    // a new flight scan, and the tab control is enabled again only
                                    // when wait mode is entered.
                                    if (confirmWaitMode)
                                    {

                                        if (readTime != (lastReadTime + 1) || (int.Parse(parsedResp[7]) != flightNum))
                                        {


                                            lastReadTime = readTime;
                                            return;


                                        }

                                        confirmWaitMode = false;

                                        textBoxLive.AppendText(flightNum.ToString() + "...");
                                        this.Cursor = Cursors.WaitCursor;
                                        tabCfg.Enabled = false;


                                        switch (flightNum)
                                        {
                                            case 1:
                                                lblFlight1.Enabled = false;
                                                break;

                                            case 2:

                                                lblFlight2.Enabled = false;
                                                break;

                                            case 3:

                                                lblFlight3.Enabled = false;
                                                break;

                                            case 4:

                                                lblFlight4.Enabled = false;
                                                break;

                                            case 5:

                                                lblFlight5.Enabled = false;
                                                break;

                                            default:
                                                break;



                                        }
                                        textBoxLive.AppendText("erasing...\r\n");
                                        WriteCommand(altimeter, "E");
                                        rMode = readMode.isErasing;
                                        
                                    }
                                    break;

                                }

                           
                            default:
                                break;

                        }
                    }
                    else if (IsConsoleAllocated() && readModeActive == false)
                    {
                        // With the console attached, a rejected line is diagnosed: a wrong field
                        // count is reported by itself; otherwise each field is parsed again, and
                        // each one that fails prints its exception and index.
                        if (parsedResp.Length != 8)
                        {
                            Console.WriteLine("[==> MALFORMED @ Length w/ " + parsedResp.Length);
                        }
                        else
                        {
                            try
                            {

                                float.Parse(parsedResp[0], NumberStyles.Any, CultureInfo.InvariantCulture);
                            }
                            catch (Exception exeption)
                            {
                                Console.WriteLine(exeption.Message);
                                Console.WriteLine("[==> MALFORMED @ tryparse 0");
                            }
                            for (int i = 1; i < 8; i++)
                            {
                                try
                                {
                                    int.Parse(parsedResp[i]);
                                }
                                catch (Exception exeption)
                                {
                                    Console.WriteLine(exeption.Message);
                                    Console.WriteLine("[==> MALFORMED @ tryparse " + i);

                                }
                            }
                        }

                    }
                    // numReads counts every line that gets this far, accepted or malformed, and it
                    // paces the progress dialog refresh in flightRead.
                    numReads++;

                    break;

                default:
                    // Messages without the driver's marker, and all other message numbers, get the
                    // form's normal handling.
                    base.WndProc(ref m);
                    break;

            }
        }
    }
}

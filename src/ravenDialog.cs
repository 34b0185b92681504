/*
 * Handles each text line that the altimeter driver posts to this form as a custom window message,
 * and drives the dialog's read state machine from those lines. A line is first checked for the
 * axis, firmware-version and build-date headers, then for calibration data, then for the STATUS:,
 * ERROR:, PROGRESS: and DNLOAD: prefixes. Anything else is split into words and handed first to
 * the test-flight mode switch and then to the switch on rMode. The read modes chain into each
 * other: init leads to a per-bank flight check or a binary status read, then to the bank 0
 * configuration, and then to waitMode, where live sensor values are shown and averaged. Commands
 * go back to the device through WriteCommand, WriteCommandOnWait and DownloadFlight, and the state
 * fields set here decide how the following lines are read. Any exception while a line is handled
 * is swallowed, and the message still counts as handled.
 */
using System;
using System.Threading;	//For Wait Handle
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;		//For Debug
using System.ComponentModel;	//background worker
using System.Runtime.InteropServices;
/*
	This is the Raven dialog and all supporting methods
*/
namespace Parrot1
{
	public partial class ravenDialog : Form
	{
        /// <summary>
        /// Takes over only driver lines that carry the marker in WParam. Every other message,
        /// including a plain 0x401 without the marker, goes on to base.WndProc unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // 0x401 is WM_USER + 1, the first value after the start of the Win32 private message
            // range.
            const int WM_USER_MESSAGE = 0x401;
            // Mono's own mouse-enter message is also 0x401; the driver marks its lines with WParam 0x414C54.
            if (m.Msg == WM_USER_MESSAGE && m.WParam == (IntPtr)0x414C54)
            {
                // One catch covers the whole handler. A line with too few words or a number that
                // won't parse stops at the failing statement. Any state already changed for that
                // line stays changed, and the message is still reported as handled.
                try
                {
                    // The result is set before any parsing, so the sender gets zero even when
                    // handling throws further down.
                    m.Result = IntPtr.Zero;
                    // LParam is read as a null-terminated ANSI string and copied into a managed
                    // string at once. The pointer only has to stay valid for the length of this
                    // call.
                    string inputString = Marshal.PtrToStringAnsi(m.LParam);
                    // A match needs "#Axis" at index 0. Substring(6) skips the five prefix
                    // characters plus one separator, so "#Axis 2" sets axisCount to 2. The later
                    // manufacturing range checks use this value.
                    if(inputString.IndexOf("#Axis") == 0)
                    	this.axisCount = int.Parse(inputString.Substring(6));
    				// The version header is taken only once. If the number fails to parse,
    				// firmwareObtained stays false, so a later "#R" line can still supply it.
    				if(inputString.IndexOf("#R ") == 0 && !firmwareObtained){
    				    // Invariant culture makes "2.3" parse the same whatever the user's locale
    				    // is. NumberStyles.Any also accepts surrounding whitespace.
    				    if(float.TryParse(inputString.Substring(3),System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture,out firmwareVersion)){
    					    this.textBoxBank0.Text += inputString + "\r\n";
    					    this.Text += " : Firmware Version " + inputString.Substring(3);
    					    firmwareObtained = true;
    					    // The axis count is asked of the driver twice, once to test it and
    					    // once to print it. The suffix is added only when the count is above
    					    // zero.
    					    if(DLLCall.AxisCount(altimeter) > 0)
    						    this.Text += " : #Axis " + DLLCall.AxisCount(altimeter).ToString();
    					    // The binary-download checkbox is shown only from version 2.1 on, and
    					    // only when binaryDownload is already set. At 2.2 it stays enabled, so
    					    // the user can switch to text download. From 2.3 on it stays checked
    					    // and visible but disabled.
    					    if(firmwareVersion >= 2.1f){
    						    if(binaryDownload){
    							    this.ckBinaryDownload.Checked = true;
    							    this.ckBinaryDownload.Visible = true;
    							    this.ckBinaryDownload.Enabled = true;
    						    }
						        if(firmwareVersion >= 2.3f)
						            this.ckBinaryDownload.Enabled = false;
    					    }
    				    }
    				}
                    // The build-date header is handled once. strBuildDate is kept because the same
                    // comparison runs again on entering wait mode, and the string is the key for
                    // the high-altitude ini lookup.
                    if(inputString.IndexOf("#D ") == 0 && !firmwareDateObtained){
                        this.textBoxBank0.Text += inputString + "\r\n";
                        this.Text += " : Build " + inputString.Substring(3);
                        this.strBuildDate = inputString.Substring(3);
                        // The match is an exact string comparison, spacing included. Only that one
                        // build has calibration disabled and gets the yellow warning in the live
                        // box.
                        if( strBuildDate == "Nov  4 2010 19:29:31"){
					        btnCalibrate.Enabled = false;
                            textBoxLive.Text += "\r\n\r\n";
					        textBoxLive.Text += "WARNING: The firmware version in this device has a bug in the user calibration routine.\r\n";
					        textBoxLive.Text += "         It should be OK to use for flight if you have not re-calibrated it within FIP but\r\n";
					        textBoxLive.Text += "         you should also return it to Skyward Instruments to get a firmware update.\r\n";
                            textBoxLive.Text += "\r\n\r\n";
					        textBoxLive.BackColor = Color.Yellow;
				        }
				        // The ini value is compared case-insensitively with "true", in the
				        // Raven-HighAltitudeFirmware section, keyed by the build date. The flag
				        // can only be set here, never cleared.
				        if(Form1.GetMyIni("Altimeter.ini","Raven-HighAltitudeFirmware",strBuildDate.ToString()).ToLower() == "true"){
                            highAltitudeFirmware = true; 
				        }
                        firmwareDateObtained = true;
    				}
    				// While calibration runs, every line is routed to the calibration dialog and
    				// the method returns. Status, error and state-machine handling are skipped for
    				// that time. A line with fewer than 16 words throws on the index and is
    				// dropped by the outer catch.
    				if(this.calibratingAltimeter){
    					string[] word4 = inputString.Split(new char[]{'\t',',',' '}, StringSplitOptions.RemoveEmptyEntries);
						// At step 0 the raw values are in hundredths and are scaled for display,
						// so "98" shows as "0.98". At later steps the raw words are shown as they
						// are. Words 1 and 2 are axial and lateral, and words 14 and 15 are their
						// filtered values.
						if(this.dlgCalibrating.calibrationStep == 0){
							this.dlgCalibrating.textBoxLiveAxialGs.Text = (double.Parse(word4[1],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/100.0).ToString("F2");
							this.dlgCalibrating.textBoxLiveLateralGs.Text = (double.Parse(word4[2],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/100.0).ToString("F2");
							this.dlgCalibrating.textBoxLiveAxialFiltered.Text = (double.Parse(word4[14],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/100.0).ToString("F2");
							this.dlgCalibrating.textBoxLiveLateralFiltered.Text = (double.Parse(word4[15],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/100.0).ToString("F2");
						}
						else{
							this.dlgCalibrating.textBoxLiveAxialGs.Text = word4[1];
							this.dlgCalibrating.textBoxLiveLateralGs.Text = word4[2];
							this.dlgCalibrating.textBoxLiveAxialFiltered.Text = word4[14];
							this.dlgCalibrating.textBoxLiveLateralFiltered.Text = word4[15];
						}
						this.dlgCalibrating.textBoxLive.Text = inputString;
						return;
    				}
					// process the windows message
					// Windows messages are simply strings
					if(inputString.Contains("STATUS:")){
						if(inputString.Substring(7) == "PROGRAM COMPLETE"){
							// If were programming, then allow read to
							// resume.
							this.textBoxLive.AppendText("<complete>\r\n");
							// The wait cursor stays on until a later state, such as the end of
							// wait-mode entry, puts the arrow back.
							this.Cursor = Cursors.WaitCursor;
							// Returning to initMode makes the next data line re-check wait mode
							// and read the flight banks again, so the display matches the newly
							// programmed device.
							this.rMode = readMode.initMode;
						}
						else if(inputString.Substring(7) == "ERASE COMPLETE"){
							// If were erasing, indicate that it is complete
							// and resume normal operation.
							switch(this.flightNum){
								case 1: this.labelFltCtr1.Text = "Flight Counter: ";   this.labelFltCtr1.Enabled = false; break;
								case 2: this.labelFltCtr2.Text = "Flight Counter: ";   this.labelFltCtr2.Enabled = false; break;
								case 3: this.labelFltCtr3.Text = "Flight Counter: ";   this.labelFltCtr3.Enabled = false; break;	
								case 4: this.labelFltCtr4.Text = "Flight Counter: ";   this.labelFltCtr4.Enabled = false; break;
								case 5: this.labelFltCtr5.Text = "Flight Counter: ";   this.labelFltCtr5.Enabled = false; break;	
							}
							this.textBoxLive.AppendText("<erased>\r\n");
							// With confirmWaitZero set, each following data line in waitMode sends
							// "1w" until InWaitMode reports true, and only then does the one-time
							// wait-mode setup run.
							this.confirmWaitZero = true;
							this.rMode = readMode.waitMode;
						}
						else{
							// Any other status text is appended without adding a line break.
							this.textBoxLive.AppendText(inputString.Substring(7));
							//Start the comms checking only on the first line read
							if(this.linesReceived == 0 && inputString.Contains("STATUS:connected.")){
								timerConnection.Interval = 2000;
								this.timerConnection.Enabled = true;
								this.timerConnection.Start();
							}
						}
					}
	                else if(inputString.Contains("ERROR:")){
	                	// The error text after the six-character "ERROR:" prefix is shown in
	                	// yellow. Any open dlgRCH dialog is hidden and disposed.
	                	this.textBoxWait.BackColor = Color.Yellow;
	                	this.textBoxWait.Text = inputString.Substring(6);
	                    if(dlgRCH != null){
	                        dlgRCH.Hide();
	                        dlgRCH.Dispose();
	                    }
	                }
					else if(inputString.Contains("PROGRESS:")){
						// PROGRESS: text goes to the progress dialog. If dlgP is null, the call
						// throws and the line is dropped by the outer catch.
						dlgP.textBoxProgress.AppendText(inputString.Substring(9));
					}
					else if(inputString.Contains("DNLOAD:DONE")){
						// During a status read only the completion flag matters. For a flight in
						// binary mode the progress dialog is closed, and flightLoad makes the next
						// data line open the graph.
						if(this.rMode != readMode.statusRead){
							if(this.binaryDownload){
								this.rMode = readMode.flightLoad;
								dlgP.Hide();
								dlgP.Dispose();
								dlgP = null;
							}
						}
						// downloadComplete is read later by statusRead, to parse the bank 0 file,
						// and by flightRead, to allow the next download to start.
						this.downloadComplete = true;
					}
					else if(inputString.Contains("DNLOAD:")){
						// The elapsed time since downloadStart is shown in seconds with three
						// decimals. The device-supplied time is the text after the seven-character
						// "DNLOAD:" prefix. Update() repaints the boxes at once, since this
						// handler keeps the message loop busy.
						if(this.rMode != readMode.statusRead){
							TimeSpan ts = DateTime.Now - this.downloadStart;
							this.dlgP.textBoxDnloadTime.Text = ts.TotalSeconds.ToString("F3");
							this.dlgP.textBoxDnloadTime.Update();
							this.dlgP.textBoxTime.Text = inputString.Substring(7);
							this.dlgP.textBoxTime.Update();
						}
					}
					else{
	                    // Any plain data line closes an open dlgRCH dialog.
	                    if(this.dlgRCH != null){
	                        dlgRCH.Hide();
	                        dlgRCH.Dispose();
	                    }
						// Else normal read data handling
						timerConnection.Stop();
						timerConnection.Enabled = false;
						// An empty line would make the index checks below throw, so it is dropped
						// here.
						if(inputString.Length <= 0)
							return;
						//If it's commented with a # sign, return (no harm)
						if(inputString[0].Equals('#'))
							return;
						// Some of the flight data begins with an escape sequence
						if(inputString[0].Equals('\r'))
							inputString = inputString.Substring(1);

						// Splitting on tab, comma and space with empty entries removed turns
						// "12.5\t98, 3" into ["12.5","98","3"]. The word count then sorts the
						// line: one word is a lone altitude, two words a short reply such as "b
						// -1", and 18 words a line whose last word is the bank.
						string[] word = inputString.Split(new char[]{'\t',',',' '}, StringSplitOptions.RemoveEmptyEntries);
                        
                        // flightReadyCount counts single-word lines only while it is zero or more.
                        // On the eleventh such line it goes over 10, a "b" is sent at once, and
                        // the count restarts at 0. Any multi-word line sets it to -1, and nothing
                        // in this handler raises it again.
                        if(word.Length == 1 && this.flightReadyCount >=0 ){
                            flightReadyCount++;
                            if(this.flightReadyCount > 10){
	                            WriteCommandImmediate(altimeter,"b");
	                            flightReadyCount = 0;
	                        }
                        }
                        if(word.Length > 1)
                            flightReadyCount = -1;

                        // While a test flight is in any mode other than nada, each line is handled
                        // here and the method returns, so the rMode state machine below does not
                        // run.
                        if(testFlightMode != flightMode.nada){
	                        this.InWaitMode(altimeter);
	                        if(word.Length == 1){
	                            // A single-word line is a signed altitude. Values below -512 are
	                            // wrapped by adding 65535, so "-600" shows as 64935. Other values
	                            // are shown as sent.
	                            int altitude = int.Parse(word[0]);
	                            if(altitude < -512){
	                                altitude = 65535 + altitude;
	                                this.textBoxAltitude.Text = altitude.ToString();
	                            }else{
	                                this.textBoxAltitude.Text = word[0];
	                            }
	                            // While coasting with the motor button still enabled, an altitude
	                            // below the previous sample counts as past apogee. For example, a
	                            // previous value of 1500 and a current value of 1490 switch the
	                            // mode to descending and disable the button.
	                            if(this.isCoasting && this.btnMotorControl.Enabled){
	                            	if(altitude < this.testFlightAGL){
	                            		this.btnMotorControl.Enabled = false;
	                            		testFlightMode = flightMode.descending;
	                            		this.textBoxSteps.Text = "The rocket is past apogee and now descending";
	                            	}
	                            }
	                            // testFlightAGL is updated only after the apogee check, so during
	                            // that check it still holds the previous sample. It is parsed from
	                            // the raw word, not from the wrapped value.
	                            testFlightAGL = int.Parse(word[0]);
	                            // In manufacturing mode a positive burnout altitude simulates a
	                            // motor-control click once the altitude goes above it while
	                            // thrusting. Null sender and arguments are passed because the
	                            // click handler is called directly.
	                            if (isThrusting && Form1.manufacturingModeBurnoutAt > 0 && 
	                                testFlightAGL > Form1.manufacturingModeBurnoutAt)
	                            {
	                                btnMotorControl_Click(null,null);                            
	                            }
	                        }
							switch (testFlightMode){
								// In safe mode a multi-word line means the device is back on its
								// normal stream, so the test flight ends.
								case flightMode.safe:
									if(word.Length > 1){
										this.testFlightMode = flightMode.nada;
									}
									break;
								case flightMode.armed:
									if(word.Length == 1){
										this.Cursor = Cursors.Arrow;
									}
									break;
								// Only the exact altitude word "0" counts as landed. The recovery
								// timer is armed at 500 ms and Abort is disabled so the sequence
								// can't be cut short.
								case flightMode.descending:
									if(word.Length == 1 && word[0] == "0"){
										testFlightMode = flightMode.landed;
			                        	this.textBoxSteps.Text = "The rocket has landed.  Finishing up... Please wait...";
			                        	this.timerRecovery.Interval = 500;
			                        	this.timerRecovery.Enabled = true;
			                        	this.timerRecovery.Start();
			                        	this.btnAbort.Enabled = false;
									}
									break;
								// Each further altitude line restarts the recovery timer. Start()
								// enables it again after the Enabled = false, so the countdown
								// runs from the beginning each time. An 18-word line gives the
								// bank number in its last word and moves the flight to recovered.
								case flightMode.landed:
                                	DLLCall.ConsoleDebugPrint(inputString);
									if(word.Length == 1){
			                        	this.timerRecovery.Stop();
			                        	this.timerRecovery.Enabled = true;
			                        	this.timerRecovery.Interval = 500;
			                        	this.timerRecovery.Enabled = false;
			                        	this.timerRecovery.Start();
									}
									else if(word.Length == 18){
										// If we get a bank change then it is safe
										// and we're done....
				                    	this.testFlightBank = int.Parse(word[word.Length-1]);
										this.testFlightMode = flightMode.recovered;
									}
									break;
								// Done restores the ignition button text and the opening
								// instructions. As in landed, an 18-word line gives the bank and
								// moves to recovered.
								case flightMode.done:
                                	DLLCall.ConsoleDebugPrint(inputString);
                                	btnFlightReady.Enabled = true;
									btnMotorControl.Text = "Motor Ignition";
									textBoxSteps.Text = testFlightStart;
									if(word.Length == 18){
										// If we get a bank change then it is safe
										// and we're done....
			                        	this.Cursor = Cursors.WaitCursor;
				                    	this.testFlightBank = int.Parse(word[word.Length-1]);
										this.testFlightMode = flightMode.recovered;

									}
									break;
								// The next 18-word line ends the test flight. It points flightNum
								// at the bank that was just recorded and starts a flight check of
								// it. Firmware 2.2 and later with binaryStatus goes through
								// initMode, which reads status as a binary download instead.
								case flightMode.recovered:
									if(word.Length == 18){
										this.tabCfg.Update();
				                    	this.testFlightBank = int.Parse(word[word.Length-1]);
										this.testFlightMode = flightMode.nada;
										this.flightNum = this.testFlightBank;
										this.rMode = readMode.flightCheck;
										if(this.firmwareVersion >= 2.2f && this.binaryStatus)
											this.rMode = readMode.initMode;
									}
									break;
								// After an abort, the first multi-word line resets to a full check
								// that starts from flight 1. confirmWaitMode marks the next line
								// as the first after a bank change.
								case flightMode.aborted:
									if(word.Length > 1){
										this.testFlightMode = flightMode.nada;
										this.tabCfg.SelectedIndex = 0;
										this.flightNum = 1;
										this.confirmWaitMode = true;
										this.rMode = readMode.flightCheck;
										this.Cursor = Cursors.WaitCursor;
										if(this.firmwareVersion >= 2.2f && this.binaryStatus)
											this.rMode = readMode.initMode;
									}
									break;
								default:
									break;
							}
							return;
	                    }


						// If were in read-check because of the b command, look for anything that is not a battery voltage report
						if(rMode != readMode.flightCheck && rMode != readMode.cfgRead && rMode != readMode.flightRead){
							string waitText = ""; string waitMoreText = "\t";
							for(int i=0; i<word.Length; i++){
								if(i<9) waitText += word[i] + "\t";
								else waitMoreText += word[i] + "\t";
							}
							this.textBoxWait.Text = waitText;
							if(waitMoreText.Length > 0) this.textBoxWaitMore.Text = waitMoreText;
						}

						// While erasing, data lines are ignored until the ERASE COMPLETE status
						// moves the state on.
						if(rMode == readMode.isErasing){
							return;
						}

						// Check for live data message strings
						int count2 = 0;
						float timeSec = 0;
						// bankCol is the index of the last word. flightRead and flightErase
						// compare it with flightNum to confirm the device has switched to the
						// requested bank.
						bankCol = word.Length-1;
						// Make sure this flight message is not a config message that overlaps in time...
						if((rMode != readMode.cfgRead || this.confirmWaitMode) &&
							word.Length > 2 && float.TryParse(word[0],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture,out timeSec) &&
							int.TryParse(word[1],out count2) && int.TryParse(word[2],out count2)
						  ){
							// totalBytes counts the characters of accepted data lines, including
							// separators.
							this.totalBytes += inputString.Length;
							switch(rMode){
								// initMode repeats on each data line until the device is in wait
								// mode, and for binary-status firmware until it is also at wait
								// bank 0. On firmware 2.2 and later with binaryStatus it sends
								// "0w", otherwise a plain "w".
								case readMode.initMode:
									if(IsConsoleAllocated() && !this.readModeActive)
										Console.WriteLine("initMode");
									if(!this.InWaitMode(this.altimeter) || (this.firmwareVersion >= 2.2f && this.binaryStatus && this.CurrentWaitBank(this.altimeter) != 0)){
										if(this.firmwareVersion >= 2.2f && this.binaryStatus)
											this.WriteCommand(altimeter,"0w");
										else
											this.WriteCommand(altimeter,"w");
									}
									else{
										// The text path then checks flights from bank 1. The
										// binary path instead downloads bank 0 to a file named
										// after the COM port in the local app-data folder, then
										// waits in statusRead for DNLOAD:DONE.
										this.flightNum = 1;
										this.confirmWaitMode = true;
										this.rMode = readMode.flightCheck;
										if(this.firmwareVersion >= 2.2f && this.binaryStatus){
											this.rMode = readMode.statusRead;
											this.flightNum = 0;
											this.confirmWaitMode = false;
											this.downloadComplete = false;
											this.downloadStart = DateTime.Now;
											this.statusFile = Application.LocalUserAppDataPath + "\\" + this.comPortActive + "-bank0.dat";
											Console.WriteLine("Saving bank 0 to " + this.statusFile);
											this.DownloadFlight(this.altimeter,0,this.statusFile, 0, "D");
										}
									}
									break;
								// Every line is echoed to the console, but nothing else happens
								// until the DNLOAD:DONE status has set downloadComplete.
								case readMode.statusRead:
									Console.WriteLine(inputString);
									if(this.downloadComplete){
										// When the first two bank 0 parameters both come back as
										// -1, the download is treated as having produced no usable
										// data, and the same download is started again.
										if(this.GetFlightParameter(this.altimeter,0,0) == -1 && this.GetFlightParameter(this.altimeter,0,1) == -1){
											this.downloadComplete = false;
											this.downloadStart = DateTime.Now;
											this.rMode = readMode.statusRead;
											this.statusFile = Application.LocalUserAppDataPath + "\\" + this.comPortActive + "-bank0.dat";
											Console.WriteLine("Saving bank 0 to " + this.statusFile);
											this.DownloadFlight(this.altimeter,0,this.statusFile, 0, "D");
											return;
										}
										// All five counters are cleared first, so a bank found
										// empty below stays blank and disabled.
										this.labelFltCtr1.Text = this.labelFltCtr2.Text = this.labelFltCtr3.Text = this.labelFltCtr4.Text = this.labelFltCtr5.Text = "Flight Counter: ";
										this.labelFltCtr1.Enabled = this.labelFltCtr2.Enabled = this.labelFltCtr3.Enabled = this.labelFltCtr4.Enabled = this.labelFltCtr5.Enabled = false;
										this.lblFlight1.Enabled = this.lblFlight2.Enabled = this.lblFlight3.Enabled = this.lblFlight4.Enabled = this.lblFlight5.Enabled = false;
										// Banks 1 to 5 are read from the downloaded data. Each
										// flightState entry is "#n\tO" followed by 29
										// tab-separated parameters. Parameter 2 is the flight
										// counter, and any value above zero marks the bank as
										// valid.
										for(int i = 1; i<6; i++){
											this.textBoxLive.AppendText("Checking flight data for flight number " + i.ToString() + "...");
											this.flightState[i-1] = "#" + i.ToString() + "\t" + "O";
											for(int q = 0; q<29; q++)
												this.flightState[i-1] += "\t" + this.GetFlightParameter(this.altimeter,i,q).ToString();
                                        	this.textBoxBank0.AppendText(this.flightState[i-1] + "\r\n");
											if(this.GetFlightParameter(this.altimeter,i,2) > 0){
												this.textBoxLive.AppendText(" <valid>\r\n");
												this.flightCounter[i-1] = this.GetFlightParameter(this.altimeter,i,2);
												switch(i){
													case 1: this.labelFltCtr1.Text = "Flight Counter: " + this.GetFlightParameter(this.altimeter,i,2).ToString();
                                                        	this.labelFltCtr1.Enabled = this.lblFlight1.Enabled =  true; break;
													case 2: this.labelFltCtr2.Text = "Flight Counter: " + this.GetFlightParameter(this.altimeter,i,2).ToString();
                                                        	this.labelFltCtr2.Enabled = this.lblFlight2.Enabled =  true; break;
													case 3: this.labelFltCtr3.Text = "Flight Counter: " + this.GetFlightParameter(this.altimeter,i,2).ToString();
                                                        	this.labelFltCtr3.Enabled = this.lblFlight3.Enabled =  true; break;
													case 4: this.labelFltCtr4.Text = "Flight Counter: " + this.GetFlightParameter(this.altimeter,i,2).ToString();
                                                        	this.labelFltCtr4.Enabled = this.lblFlight4.Enabled =  true; break;
													case 5: this.labelFltCtr5.Text = "Flight Counter: " + this.GetFlightParameter(this.altimeter,i,2).ToString();
                                                        	this.labelFltCtr5.Enabled = this.lblFlight5.Enabled =  true; break;
													default: break;
												}
											}else this.textBoxLive.AppendText(" <empty>\r\n");
										}
										// Bank 0's 29 parameters are logged as one tab-separated
										// row, followed by a line break.
										string bank0Line = "";
										for(int q = 0; q<29; q++)
											bank0Line += GetFlightParameter(this.altimeter,0,q).ToString() + "\t";
                                    	this.textBoxBank0.AppendText(bank0Line + "\r\n");
										this.updatingConfig = true;
										this.textBoxLive.AppendText("Checking bank 0 configuration memory...\r\n");
										// Bank 0 parameters 0 to 16 map in order onto the
										// configuration fields. updatingConfig is set so
										// UpdateConfig can tell it is loading from the device.
										this.apogeeBits = GetFlightParameter(this.altimeter,0,0);
										this.mainBits   = GetFlightParameter(this.altimeter,0,1);
										this.thirdBits  = GetFlightParameter(this.altimeter,0,2);
										this.fourthBits = GetFlightParameter(this.altimeter,0,3);
										this.timeBits   = GetFlightParameter(this.altimeter,0,4);
										this.hgt1Bits   = GetFlightParameter(this.altimeter,0,5);
										this.hgt2Bits   = GetFlightParameter(this.altimeter,0,6); 
										this.hgt3Bits   = GetFlightParameter(this.altimeter,0,7); 
										this.acc1Bits   = GetFlightParameter(this.altimeter,0,8); 
										this.acc2Bits   = GetFlightParameter(this.altimeter,0,9);
										this.vel1Bits   = GetFlightParameter(this.altimeter,0,10); 
										this.vel2Bits   = GetFlightParameter(this.altimeter,0,11);
										this.delBits    = GetFlightParameter(this.altimeter,0,12);  
										this.burnoutABits    = GetFlightParameter(this.altimeter,0,13);  
										this.burnoutMBits    = GetFlightParameter(this.altimeter,0,14);  
										this.burnout3Bits    = GetFlightParameter(this.altimeter,0,15);  
										this.burnout4Bits    = GetFlightParameter(this.altimeter,0,16);

										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("apogeeBits = " + apogeeBits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("mainBits = " + mainBits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("thirdBits = " + thirdBits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("fourthBits = " + fourthBits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("timeBits = " + timeBits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("hgt1Bits = " + hgt1Bits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("hgt2Bits = " + hgt2Bits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("hgt3Bits = " + hgt3Bits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("acc1Bits = " + acc1Bits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("acc2Bits = " + acc2Bits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("vel1Bits = " + vel1Bits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("vel2Bits = " + vel2Bits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("delBits = " + delBits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("burnoutABits = " + burnoutABits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("burnoutMBits = " + burnoutMBits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("burnout3Bits = " + burnout3Bits.ToString() + ";");
										if(IsConsoleAllocated())	DLLCall.ConsoleDebugPrint("burnout4Bits = " + burnout4Bits.ToString() + ";");

										// If the device configuration can't be shown, the status
										// tab is selected and the configuration tab is locked, so
										// the user can't edit or write back values that did not
										// load.
										try{
											this.UpdateConfig();
										}
										catch(System.Exception){
											this.tabCfg.SelectTab(tabPageStatus);
											this.tabCfg.Enabled = false;
											dlgConfigWarning dlgCW = new dlgConfigWarning(this);
											dlgCW.Show(this);
										}
										// After the status read, the dialog goes to waitMode. The
										// confirmWaitZero step there sends "1w" until the device
										// is back in wait mode.
										this.confirmWaitZero = true;
										this.rMode = readMode.waitMode;
									}
									return;
								// The request "<n>d" is queued with WriteCommandOnWait, so
								// flightNum 3 sends "3d". numReads is reset so the reply lines are
								// counted from zero. The progress text is printed here only for
								// flight 1 or a test-flight bank, because later banks print it
								// when the check advances.
								case readMode.flightCheck:
									if(flightNum == 1 || this.testFlightBank != 0)
										this.textBoxLive.AppendText("Checking flight data for flight number " + this.flightNum.ToString() + "...");
                                	this.confirmWaitZero = false;
                                	this.confirmWaitMode = false;
                                	string cmdStr = this.flightNum.ToString() + "d";
                                	if (IsConsoleAllocated()) DLLCall.ConsoleDebugPrint("WillSendOnWait: " + cmdStr);
									this.WriteCommandOnWait(this.altimeter, cmdStr);
									numReads = 0;
									break;
								// waitMode shows the live readings. First, any pending wait-mode
								// confirmation is finished.
								case readMode.waitMode:
									// If we are in wait mode, see if we are in wait mode
									double time = double.Parse(word[0],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture);
									// Until InWaitMode is true, each data line sends "1w" and
									// returns, so no readings are shown before the device reports
									// that it is waiting.
									if(this.confirmWaitZero){
										if(!this.InWaitMode(this.altimeter)){
											this.WriteCommand(this.altimeter,"1w");
											this.lastReadTime = time;
											return;
										}
										else{
                                        	this.textBoxLive.AppendText("Entering wait mode...\r\n");
                                        	this.confirmWaitZero = false;
											int axisCount = 0;
											axisCount = DLLCall.AxisCount(this.altimeter);
											// The AXIS suffix is added to the title only once. On
											// a single-axis unit the lateral boxes are blacked
											// out.
											if(axisCount > 0 && !this.Text.Contains(": AXIS")){
												this.Text += " : AXIS (" + axisCount.ToString() + ")";
												if(axisCount == 1){
													this.textBoxLiveLateralGs.BackColor = Color.Black;
													this.textBoxLiveLateralFiltered.BackColor = Color.Black;
												}
											}

											// The same build-date warning as in the header
											// handling runs again here, after wait mode has been
											// confirmed.
											if (strBuildDate == "Nov  4 2010 19:29:31"){
					                        	this.btnCalibrate.Enabled = false;
                                            	this.textBoxLive.Text += "\r\n\r\n";
					                        	this.textBoxLive.Text += "WARNING: The firmware version in this device has a bug in the user calibration routine.\r\n";
					                        	this.textBoxLive.Text += "         It should be OK to use for flight if you have not re-calibrated it within FIP but\r\n";
					                        	this.textBoxLive.Text += "         you should also return it to Skyward Instruments to get a firmware update.\r\n";
					                        	this.textBoxLive.Text += "\r\n\r\n";
					                        	this.textBoxLive.BackColor = Color.Yellow;
					                        	this.textBoxLive.ScrollToCaret();
				                        	}

											// A positive writeCharPosition means a configuration
											// was just programmed. The configuration tab is
											// reopened for it, and the marker is cleared.
											if(this.writeCharPosition > 0){
												this.tabCfg.SelectTab(tabPageCfg);
												this.writeCharPosition = 0;
											}
											// In manufacturing mode, a program string that differs
											// from the factory default is replaced by writing "P"
											// plus the default. writeCharPosition is set to 12, so
											// the configuration tab opens the next time wait mode
											// is confirmed.
											if((Form1.manufacturingModeUnit != null)&&(Form1.manufacturingModeUnit.Length>0)){
												if(this.textBoxProgString.Text != factoryDefault){
													this.tabCfg.SelectTab(0);
													this.Cursor = Cursors.WaitCursor;
                                                	this.tabCfg.Enabled = false;
                                                	this.programString = factoryDefault;
                                                	this.textBoxLive.AppendText("Programming factory configuration string " + programString + "...");
                                                	this.WriteCommand(this.altimeter,"P" + programString);
								                	this.writeCharPosition = 12;
							                    	this.tabCfg.Enabled = true;
												}
											}
											this.Cursor = Cursors.Arrow;
                                        	this.tabCfg.Enabled = true;
											// After a test flight, the bank with the highest
											// counter is picked for download. Substring(15) starts
											// at the space after the colon, and integer parsing
											// allows leading spaces, so "Flight Counter: 42"
											// yields 42. Because the comparison is strictly
											// greater, a tie goes to the lower bank. A label with
											// no number is skipped.
											if(Form1.testFlightComplete){
												Form1.testFlightButton = 0;
												int max = 0, val;
												if(int.TryParse(labelFltCtr1.Text.Substring(15),out val) && val > max){ Form1.testFlightButton = 1; max = val; }
												if(int.TryParse(labelFltCtr2.Text.Substring(15),out val) && val > max){ Form1.testFlightButton = 2; max = val; }
												if(int.TryParse(labelFltCtr3.Text.Substring(15),out val) && val > max){ Form1.testFlightButton = 3; max = val; }
												if(int.TryParse(labelFltCtr4.Text.Substring(15),out val) && val > max){ Form1.testFlightButton = 4; max = val; }
												if(int.TryParse(labelFltCtr5.Text.Substring(15),out val) && val > max){ Form1.testFlightButton = 5; max = val; }
												if(Form1.testFlightButton > 0){
													this.timerDownload.Interval = 2000;
													this.timerDownload.Enabled = true;
													this.timerDownload.Start();
												}
											}
										}
									}
                                	// Scaling from raw words: words 1, 2, 14 and 15 are divided by
                                	// 100. Words 3 to 7 and word 10 are divided by 1000. Word 12
                                	// is divided by 100 to one decimal. Word 11 is divided by
                                	// 25000 and shown as atm, for example 25000 gives 1.0000, and
                                	// the same ratio feeds BaroFt. Word 16 is shown whole. A line
                                	// needs at least 17 words, or an index throws.
                                	this.textBoxLiveAxialGs.Text = (double.Parse(word[1],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/100.0).ToString("F2");
                                	this.textBoxLiveLateralGs.Text =  (double.Parse(word[2],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/100.0).ToString("F2");
                                	this.textBoxLiveCurrent.Text = (double.Parse(word[3],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/1000.0).ToString("F2");
                                	this.textBoxLiveVApogee.Text = (double.Parse(word[4],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/1000.0).ToString("F2");
                                	this.textBoxLiveVMain.Text = (double.Parse(word[5],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/1000.0).ToString("F2");
                                	this.textBoxLiveV3rd.Text = (double.Parse(word[6],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/1000.0).ToString("F2");
                                	this.textBoxLiveV4th.Text = (double.Parse(word[7],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/1000.0).ToString("F2");
                                	this.textBoxLiveBaroAtm.Text = (((double.Parse(word[11],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture) + 0.0))/25000.0).ToString("F4"); 
                                	this.textBoxCalculatedAlt.Text = BaroFt((((float.Parse(word[11],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture) + 0.0F))/25000.0F)).ToString("F0");
                                	this.textBoxLiveAxialFiltered.Text = (double.Parse(word[14],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/100.0).ToString("F2");
                                	this.textBoxLiveLateralFiltered.Text = (double.Parse(word[15],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/100.0).ToString("F2");
                                	this.textBoxLiveBaroAlt.Text =  double.Parse(word[16],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture).ToString("F0");
                                	this.textBoxLiveTemperature.Text =  (double.Parse(word[12],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/100.0).ToString("F1");
                                	this.textBoxLiveBattery.Text =  (double.Parse(word[10],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture)/1000.0).ToString("F2");

                                	// In manufacturing mode every checked box is first set back to
                                	// the default color, and each out-of-range value then turns
                                	// yellow. The text is parsed back with the current culture,
                                	// which matches how it was just formatted.
                                	if ((Form1.manufacturingModeUnit != null) && (Form1.manufacturingModeUnit.Length > 0))
                                	{
                                    	this.textBoxLiveBattery.BackColor = tiBackColor;
                                    	this.textBoxLiveVApogee.BackColor = tiBackColor;
                                    	this.textBoxLiveVMain.BackColor = tiBackColor;
                                    	this.textBoxLiveV3rd.BackColor = tiBackColor;
                                    	this.textBoxLiveV4th.BackColor = tiBackColor;
                                    	this.textBoxLiveBaroAlt.BackColor = tiBackColor;
                                    	this.textBoxCalculatedAlt.BackColor = tiBackColor;

                                    	// The battery must be within ten percent of the configured
                                    	// supply. With a supply of 9.0 that is 8.1 to 9.9. If the
                                    	// battery is outside this range, the pyro and altitude
                                    	// checks are skipped and those boxes keep the default
                                    	// color.
                                    	float voltage = float.Parse(this.textBoxLiveBattery.Text);
                                    	if (voltage < 0.9 * Form1.manufacturingPowerSupplyAt ||
                                        	voltage > 1.1 * Form1.manufacturingPowerSupplyAt)
                                    	{
                                        	this.textBoxLiveBattery.BackColor = Color.Yellow;
                                    	}
                                    	else
                                    	{
                                        	// Each pyro channel voltage must be within ten percent
                                        	// of the measured battery. With a battery of 9.00, the
                                        	// range is 8.10 to 9.90.
                                        	if (float.Parse(this.textBoxLiveVApogee.Text) < 0.9f * voltage ||
                                            	float.Parse(this.textBoxLiveVApogee.Text) > 1.1f * voltage)
                                        	{
                                            	this.textBoxLiveVApogee.BackColor = Color.Yellow;
                                        	}
                                        	if (float.Parse(this.textBoxLiveVMain.Text) < 0.9f * voltage ||
                                            	float.Parse(this.textBoxLiveVMain.Text) > 1.1f * voltage)
                                        	{
                                            	this.textBoxLiveVMain.BackColor = Color.Yellow;
                                        	}
                                        	if (float.Parse(this.textBoxLiveV3rd.Text) < 0.9f * voltage ||
                                            	float.Parse(this.textBoxLiveV3rd.Text) > 1.1f * voltage)
                                        	{
                                            	this.textBoxLiveV3rd.BackColor = Color.Yellow;
                                        	}
                                        	if (float.Parse(this.textBoxLiveV4th.Text) < 0.9f * voltage ||
                                            	float.Parse(this.textBoxLiveV4th.Text) > 1.1f * voltage)
                                        	{
                                            	this.textBoxLiveV4th.BackColor = Color.Yellow;
                                        	}
                                        	// Both altitude readings must parse and lie between
                                        	// 4000 and 6000. Text that doesn't parse, or reads
                                        	// "NaN", is marked yellow.
                                        	double alt = 0;
                                        	if (!double.TryParse(this.textBoxLiveBaroAlt.Text, out alt) ||
                                            	alt < 4000f || alt > 6000 || this.textBoxLiveBaroAlt.Text == "NaN")
                                        	{
                                            	this.textBoxLiveBaroAlt.BackColor = Color.Yellow;
                                        	}
                                        	if (!double.TryParse(this.textBoxCalculatedAlt.Text, out alt) ||
                                            	alt < 4000f || alt > 6000 || this.textBoxCalculatedAlt.Text == "NaN")
                                        	{
                                            	this.textBoxCalculatedAlt.BackColor = Color.Yellow;
                                        	}
                                    	}
                                    	// The filtered axial reading must be near 1 g: 0.93 to
                                    	// 1.07 for an axis count of 0 or 2, and 0.85 to 1.15 for a
                                    	// single axis. Otherwise it shows green.
                                    	if ((this.axisCount == 0 || this.axisCount == 2) &&
                                        	(float.Parse(this.textBoxLiveAxialFiltered.Text) < 0.93f ||
                                        	 float.Parse(this.textBoxLiveAxialFiltered.Text) > 1.07f))
                                    	{
                                        	this.textBoxLiveAxialFiltered.BackColor = Color.Yellow;
                                    	}
                                    	else if (this.axisCount == 1 &&
                                        	(float.Parse(this.textBoxLiveAxialFiltered.Text) < 0.85f ||
                                        	 float.Parse(this.textBoxLiveAxialFiltered.Text) > 1.15f))
                                    	{
                                        	this.textBoxLiveAxialFiltered.BackColor = Color.Yellow;
                                    	}
                                    	else
                                    	{
                                        	this.textBoxLiveAxialFiltered.BackColor = Color.LightGreen;
                                    	}
                                	}

									// The ten-sample window fills with the first ten lines. After
									// that, each line shifts all twelve arrays one place left,
									// dropping the oldest sample, and the new sample goes in the
									// last slot.
									if(this.numSamples == 10){
										for(int i=0; i<9; i++){
											this.sampleAxialGs[i] = this.sampleAxialGs[i+1];
											this.sampleLateralGs[i] = this.sampleLateralGs[i+1];
											this.sampleCurrent[i] = this.sampleCurrent[i+1];
											this.sampleVApogee[i] = this.sampleVApogee[i+1];
											this.sampleVMain[i] = this.sampleVMain[i+1];
											this.sampleV3rd[i] = this.sampleV3rd[i+1];
											this.sampleV4th[i] = this.sampleV4th[i+1];
											this.sampleAxialFiltered[i] = this.sampleAxialFiltered[i+1];
											this.sampleBarometricAlt[i] = this.sampleBarometricAlt[i+1];
											this.sampleTemperature[i] = this.sampleTemperature[i+1];
											this.sampleBarometricAtm[i] = this.sampleBarometricAtm[i+1];
											this.sampleBattery[i] = this.sampleBattery[i+1];
										}
									}
									else{
										this.numSamples++;
									}
									// Samples are read back from the formatted text boxes, so they
									// are already rounded to the decimals shown, such as two
									// decimals for voltages.
									this.sampleAxialGs[this.numSamples-1] = float.Parse(this.textBoxLiveAxialGs.Text);
									this.sampleLateralGs[this.numSamples-1] = float.Parse(this.textBoxLiveLateralGs.Text);
									this.sampleCurrent[this.numSamples-1] = float.Parse(this.textBoxLiveCurrent.Text);
									this.sampleVApogee[this.numSamples-1] = float.Parse(this.textBoxLiveVApogee.Text);
									this.sampleVMain[this.numSamples-1] = float.Parse(this.textBoxLiveVMain.Text);
									this.sampleV3rd[this.numSamples-1] = float.Parse(this.textBoxLiveV3rd.Text);
									this.sampleV4th[this.numSamples-1] = float.Parse(this.textBoxLiveV4th.Text);
									this.sampleAxialFiltered[this.numSamples-1] = float.Parse(this.textBoxLiveAxialFiltered.Text);
									this.sampleBarometricAlt[this.numSamples-1] = float.Parse(this.textBoxLiveBaroAlt.Text);
									this.sampleTemperature[this.numSamples-1] = float.Parse(this.textBoxLiveTemperature.Text);
									this.sampleBarometricAtm[this.numSamples-1] = float.Parse(this.textBoxLiveBaroAtm.Text);
									this.sampleBattery[this.numSamples-1] = float.Parse(this.textBoxLiveBattery.Text);
									// Averages are shown only once the window holds ten samples,
									// and then on every line. Each is the plain sum divided by 10,
									// and the average pressure also feeds BaroFt.
									if(this.numSamples == 10){
										float avgAxialGs = 0, avgLateralGs = 0, avgCurrent = 0;
										float avgVApogee = 0, avgVMain = 0, avgV3rd = 0, avgV4th = 0;
										float avgAxialFiltered = 0;
										float avgAltitude = 0, avgTemperature = 0, avgAtmosphere = 0, avgBattery = 0;
										for(int i=0; i<10; i++){
											avgAxialGs         += this.sampleAxialGs[i];
											avgLateralGs       += this.sampleLateralGs[i];
											avgCurrent         += this.sampleCurrent[i];
											avgVApogee         += this.sampleVApogee[i];
											avgVMain           += this.sampleVMain[i];
											avgV3rd            += this.sampleV3rd[i];
											avgV4th            += this.sampleV4th[i];
											avgAxialFiltered   += this.sampleAxialFiltered[i];
											avgAltitude        += this.sampleBarometricAlt[i];
											avgAtmosphere      += this.sampleBarometricAtm[i];
											avgTemperature     += this.sampleTemperature[i];
											avgBattery         += this.sampleBattery[i];
										}
										this.textBoxAvgAxialGs.Text         = (avgAxialGs/10.0F).ToString("F2");
										this.textBoxAvgLateralGs.Text       = (avgLateralGs/10.0F).ToString("F2");
										this.textBoxAvgCurrent.Text         = (avgCurrent/10.0F).ToString("F2");
										this.textBoxAvgVApogee.Text         = (avgVApogee/10.0F).ToString("F2");
										this.textBoxAvgVMain.Text           = (avgVMain/10.0F).ToString("F2");
										this.textBoxAvgV3rd.Text            = (avgV3rd/10.0F).ToString("F2");
										this.textBoxAvgV4th.Text            = (avgV4th/10.0F).ToString("F2");
										this.textBoxAvgBarometricAlt.Text   = (avgAltitude/10.0F).ToString("F0");
										this.textBoxAvgBaroAtm.Text         = (avgAtmosphere/10.0F).ToString("F4");
										this.textBoxAvgBaroAlt.Text         = BaroFt((avgAtmosphere/10.0F)).ToString("F0");
										this.textBoxAvgTemperature.Text     = (avgTemperature/10.0F).ToString("F2");
										this.textBoxAvgBattery.Text         = (avgBattery/10.0F).ToString("F2");

										// For firmware below 1.5, the current averaged temperature
										// and pressure are also written to the firmware warning
										// dialog.
										if(firmwareVersion < 1.5){
											dfw.textBoxCurrentData.Text = "Current temperature: " + this.textBoxAvgTemperature.Text + "\r\n";
											dfw.textBoxCurrentData.Text += "Current atmospheric pressure: " + this.textBoxAvgBaroAtm.Text;
										}
										
										// If we have read the time and we know the firmware version is less than 1.1, then warn about baro sensor
										if(!this.firmwareVersionChecked){
											if(firmwareVersion < 1.1){
												this.dfw.textBoxWarning.Text = "The firmware version (" + firmwareVersion.ToString() + ") in your Raven has a known issue whereby it can cause erroneous barometric data and baro-based deployments if the temperature of the baro sensor is less than 68 degrees F or greater than 113 degrees F.";
												this.dfw.textBoxWarning.Text += "  Please return your Raven to the address below for a free firmware upgrade that fixes this problem and provides a new burnout counter that can be used for additional deployment and staging flexibility.";
												this.dfw.textBoxAddress.Text = "Skyward Instruments\r\n100 Example Road\r\nSpringfield, ST 00000";
												this.dfw.btnAcknowledge.Focus();
												this.dfw.Show(this);
											}
											else if(firmwareVersion < 1.5){
												this.dfw.textBoxWarning.Text = "The firmware version (" + firmwareVersion.ToString() + ") in your Raven has a known issue whereby it can miscalculate altitude above the pad if launched with a pad atmospheric pressure greater than 1 atm at liftoff.  A pad pressure of greater than 1 atm can occur, for example, by launching from below sea level, or from from a low-altitude (relative to sea level) launch site during a high pressure weather system.";
												this.dfw.textBoxWarning.Text += "  Please return your Raven to the address below for a free firmware upgrade that fixes this problem and provides a new burnout counter that can be used for additional deployment and staging flexibility.";
												this.dfw.textBoxAddress.Text = "Skyward Instruments\r\n100 Example Road\r\nSpringfield, ST 00000";
												this.dfw.btnAcknowledge.Focus();
												this.dfw.Show(this);
											}
											// High-altitude firmware is looked up in the ini under
											// the version number and then under the build date,
											// and either one can set the flag. Version 2.5 is
											// treated as high-altitude whatever the ini says. The
											// tooltips then describe the resolution and range for
											// the firmware type found.
											if(!this.firmwareVersionChecked){
												string result = Form1.GetMyIni("Altimeter.ini","Raven-HighAltitudeFirmware",firmwareVersion.ToString());
												if(result.ToLower() == "true"){
													this.highAltitudeFirmware = true;
												}
												string result2 = Form1.GetMyIni("Altimeter.ini","Raven-HighAltitudeFirmware",strBuildDate.ToString());
												if(result2.ToLower() == "true"){
													this.highAltitudeFirmware = true;
												}
												// Firmware version 2.5 is treated as high altitude firmware
												if(highAltitudeFirmware || (this.firmwareVersion == 2.5f)){
													this.Text             += " HIGH ALTITUDE FIRMWARE";
													this.textBoxHigh.Visible = true;
													this.textBoxHigh.BackColor = System.Drawing.Color.Salmon;
													this.toolTip1.SetToolTip(this.tval,  "1 sec resolution, up to 1023 seconds");
													this.toolTip1.SetToolTip(this.Delay, "Gets added to other events.  50 msec resolution, up to 51.15 seconds");
													this.toolTip1.SetToolTip(this.Agl1,  "32 ft resolution; up to 32,736 ft");
													this.toolTip1.SetToolTip(this.Agl2,  "128 ft resolution; up to 130,944 ft");
													this.toolTip1.SetToolTip(this.Agl3,  "128 ft resolution; up to 130,944 ft");
												}
												else{
													this.toolTip1.SetToolTip(this.Delay, "Gets added to other events.  50 msec resolution, up to 51.15 seconds");
													this.toolTip1.SetToolTip(this.Agl1,  "32 ft resolution; up to 32,736 ft");
													this.toolTip1.SetToolTip(this.Agl2,  "32 ft resolution; up to 32,736 ft");
													this.toolTip1.SetToolTip(this.Agl3,  "32 ft resolution; up to 32,736 ft");
												}
											}
											this.firmwareVersionChecked = true;
										}
									}
									// A capture file records only lines whose time is strictly
									// greater than the last one written. Each line is flushed at
									// once. A time that goes back or repeats, such as 100.5
									// followed by 0.1, closes the capture and clears its file name
									// box.
									if(this.captureStream != null){
										if(time > this.lastCaptureTime){
											this.lastCaptureTime = (float)time;
											this.captureStream.WriteLine(inputString);
											this.captureStream.Flush();
										}
										else{
											this.textBoxLive.AppendText("Capture stream stopped when time wrapped...\r\n");
											this.textBoxCaptureFile.Text = "";
											this.captureStream.Close();
											this.captureStream.Dispose();
											this.captureStream = null;
										}
									}
									break;
								// The configuration tab is locked while "P" plus programString is
								// written. rMode is left as is here; the PROGRAM COMPLETE status
								// is what moves it to initMode.
								case readMode.cfgWrite:
									this.tabCfg.SelectTab(tabPageStatus);

									this.Cursor = Cursors.WaitCursor;
									this.tabCfg.Enabled = false;
                                	this.textBoxLive.AppendText("Programming configuration string " + programString + "...");
                                	string cmd = "P" + programString;
									this.WriteCommand(this.altimeter,cmd);
									break;
								// Clearing both confirm flags means later lines no longer pass the
								// data-line test in cfgRead. They fall through to the bank 0
								// config branch near the end instead.
								case readMode.cfgRead:
                                	this.confirmWaitZero = false;
                                	this.confirmWaitMode = false;
                                	string cmdStr2 = "0d";
                                	if (IsConsoleAllocated()) DLLCall.ConsoleDebugPrint("WillSendOnWait: " + cmdStr2);
									this.WriteCommandOnWait(this.altimeter, cmdStr2 );
									break;
								// flightLoad is set by DNLOAD:DONE in binary mode. The first data
								// line after it opens the saved file as a maximized MDI graph and
								// returns the dialog to waitMode.
								case readMode.flightLoad:
									this.rMode = readMode.waitMode;
									this.Cursor = Cursors.WaitCursor;
									// This is a new mdi child window
									parrotGraph theAltimeterGraph = new parrotGraph(this.saveFileName);
									theAltimeterGraph.MdiParent = Form1.topForm;
									theAltimeterGraph.Show();
									theAltimeterGraph.WindowState = FormWindowState.Maximized;
									this.Cursor = Cursors.Arrow;
                                	if(Form1.dlgWind != null)
                                	{
                                    	if (!Form1.dlgWind.Visible)
                                    	{
                                        	Point p = new Point();
                                        	// The window list goes at the top right of the main
                                        	// form, inset by a fiftieth of its width. For a form
                                        	// at X 0 that is 1000 wide, with a 200-wide list, X is
                                        	// 0 + 1000 - 200 - 20 = 780. Y is a twentieth of the
                                        	// height below the top, and the parameter dialog goes
                                        	// below the list with the same gap.
                                        	p.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgWind.Width - Form1.topForm.Width / 50;
                                        	p.Y = Form1.topForm.Location.Y + Form1.topForm.Height / 20;
                                        	p = theAltimeterGraph.PointToScreen(p);
                                        	Form1.dlgWind.Location = p;
                                        	Form1.dlgWind.Visible = true;
                                        	p.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgParm.Width - Form1.topForm.Width / 50;
                                        	p.Y += Form1.dlgWind.Height + Form1.topForm.Height / 20;
                                        	Form1.dlgParm.Location = p;
                                    	}
                                    	// The list entry shows only the file name, the part after
                                    	// the last directory separator.
                                    	string tString = "Flight: " + this.saveFileName.Substring(this.saveFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
                                    	Form1.dlgWind.listBoxWindows.Items.Add(tString);
                                    	Form1.dlgWind.formList.Add(theAltimeterGraph);
                                    	Form1.dlgWind.SelectLast();
                                	}

									break;
								// The first line after a bank change is accepted only if its
								// whole-second time is exactly one more than the last line's and
								// its bank column equals flightNum. For example, a last time of
								// 41.7 and a new time of 42.3 gives 42 = 41 + 1. On a bank
								// mismatch, the bank number is sent again, and the line's time is
								// kept for the next comparison.
								case readMode.flightRead:
									double time1 = double.Parse(word[0],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture);
                                	if (this.confirmWaitMode)
                                	{
                                    	// First reading after bank config, see if it's valid
                                    	if ((int)time1 != (int)lastReadTime + 1 ||
                                        	int.Parse(word[bankCol]) != flightNum)
                                    	{
                                        	// if time is off, then iterate until we get data
                                        	if (int.Parse(word[bankCol]) != flightNum)
                                        	{
                                            	this.WriteCommand(this.altimeter, this.flightNum.ToString());
                                        	}
                                        	lastReadTime = time1;
                                        	return;
                                    	}
                                    	this.textBoxLive.AppendText(this.flightNum.ToString() + "...");
                                    	this.downloadStart = DateTime.Now;

										// With direct download, a new transfer starts only if the
										// last one has finished. It uses "D" for binary or
										// downloadCommand for text. If the last one is still
										// running, the request is treated as a user cancellation
										// and the progress dialog is closed.
										if(this.CanDoDirectDownload(this.altimeter)){
								   			if(this.downloadComplete){
								   				if(this.ckBinaryDownload.Checked){
													this.DownloadFlight(this.altimeter,this.flightNum,this.saveFileName, 0, "D");
										   		}
												else{
										   			this.DownloadFlight(this.altimeter,this.flightNum,this.saveFileName, 0, this.downloadCommand);
										   		}
												this.downloadComplete = false;
											}
											else{
												// User cancelled download in process...
									       		this.readModeActive = false;
										   		this.rMode = readMode.waitMode;
					                    		dlgP.Hide();
					                    		dlgP.Dispose();
					                    		dlgP = null;
											}
											return;
								    	}
								    
										// This is now the monitor thread at work
                                    	this.confirmWaitMode = false;
                                    	this.WriteCommand(this.altimeter, "d");
                                    	this.textBoxLive.AppendText("download...");
                                	}
									return;
								// Erasing uses the same first-line check as flightRead. A time
								// that is off sends "w" again. A wrong bank re-sends the bank
								// number. Once both match, "E" is sent, the bank's flight label is
								// disabled, and the mode waits in isErasing for ERASE COMPLETE.
								case readMode.flightErase:
			                    	double time2 = double.Parse(word[0],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture);
									if(this.confirmWaitMode){
                                    	// First reading after bank config, see if it's valid
                                    	if((int)time2 != (int)lastReadTime + 1 ||
                                       		int.Parse(word[bankCol]) != flightNum)
                                    	{
                                        	// if time is off, then iterate until we get data
                                        	if ((int)time2 != (int)lastReadTime + 1)
                                        	{
                                            	this.WriteCommand(this.altimeter, "w");
                                        	}
                                        	else if (int.Parse(word[bankCol]) != flightNum)
                                        	{
                                            	this.WriteCommand(this.altimeter, flightNum.ToString());
                                        	}
                                        	lastReadTime = time2;
                                        	return;
                                    	}
                                    	this.confirmWaitMode = false;
                                    	this.textBoxLive.AppendText(this.flightNum.ToString() + "...");
										this.Cursor = Cursors.WaitCursor;
										this.tabCfg.Enabled = false;
										switch(this.flightNum){
											case 1:	 this.lblFlight1.Enabled = false; break;
											case 2:	 this.lblFlight2.Enabled = false; break;
											case 3:	 this.lblFlight3.Enabled = false; break;
											case 4:	 this.lblFlight4.Enabled = false; break;
											case 5:	 this.lblFlight5.Enabled = false; break;
										}
                                    	textBoxLive.AppendText("erasing...");
                                    	this.WriteCommand(this.altimeter, "E");
                                    	rMode = readMode.isErasing;
									}
									break;
								default:
									break;
							}//End of Switch for rMode
						}
						//Check the $O line, make sure this is from current instruction
						else if((rMode == readMode.flightCheck && word.Length > 2 && word[0] == "O") || 
							(word.Length == 2 && word[0].Length == 1 && int.TryParse(word[1],out count2)  
							 && rMode != readMode.cfgRead)){
							switch(this.rMode){
                            	// In waitMode a short reply means the device left wait, so "w" is
                            	// sent again.
                            	case readMode.waitMode:
                                	this.WriteCommand(this.altimeter,"w");
                                	break;
                            	case readMode.flightCheck:
								{
									bool foundValid = false;
									// batteryMinus1 is reset at the first reply for each bank. A
									// "b -1" reply then marks the bank as empty for the older
									// style.
									if(this.numReads == 0){
										this.batteryMinus1 = false;
									}
									if(word[0] == "b" && int.Parse(word[1]) == -1){
										this.batteryMinus1 = true;											
									}
									// A bank's reply counts as complete in two cases. Below
									// firmware 2.0 that is exactly at reply 705. From 2.0 on it is
									// as soon as an "O" line with more than two words arrives.
									bool flight_is_new = (DLLCall.FirmwareVersion(this.altimeter) < 2.0f && this.numReads == 705) || (DLLCall.FirmwareVersion(this.altimeter) >= 2.0f && word[0] =="O" && word.Length > 2);

									if(word[0] == "O" || word[0] == "#O"){
										// This is the first status line
										if(word.Length > 2)	
										{
											if(DLLCall.FirmwareVersion(this.altimeter) < 2.0f)
											{
												if(this.numReads == 705)
													this.SetRavenStyle(4);
											}
											else if(DLLCall.FirmwareVersion(this.altimeter) >= 2.0f)
											{
												this.SetRavenStyle(4);
											}
										}
									}
	                                if(flight_is_new) 
	                                {
										this.SetRavenStyle(4);
	                                }
                                    if(flight_is_new){
										foundValid = true;
										
										// In style 3 the counter is stored as the negated bank
										// number, so bank 2 gets -2. Validity comes only from
										// whether a "b -1" reply was seen.
										switch(this.ravenStyle){
											case 3:
												this.flightCounter[this.flightNum-1] = -1 * this.flightNum;
												if(this.batteryMinus1){
													this.textBoxLive.AppendText(" <empty> \r\n");
													switch(flightNum){
														case 1: 
                                                            this.lblFlight1.Enabled =  false; 
                                                            break;
														case 2: this.lblFlight2.Enabled =  false; break;
														case 3: this.lblFlight3.Enabled =  false; break;
														case 4: this.lblFlight4.Enabled =  false; break;
														case 5: this.lblFlight5.Enabled =  false; break;
													}
												}
												else{
													this.textBoxLive.AppendText(" <valid> \r\n");
													switch(flightNum){
														case 1: this.lblFlight1.Enabled =  true; break;
														case 2: this.lblFlight2.Enabled =  true; break;
														case 3: this.lblFlight3.Enabled =  true; break;
														case 4: this.lblFlight4.Enabled =  true; break;
														case 5: this.lblFlight5.Enabled =  true; break;
													}
												}
												break;
											// In style 4 the "O" line itself is stored as the
											// bank's state and logged. A second word of zero or
											// more marks the flight as valid, and the fourth word
											// is its counter.
											case 4:
												if(flight_is_new){
													//...write data to the flightStates for (flight# - 1)th bank
													this.textBoxBank0.Text += "#" + flightNum.ToString() + "\t" + inputString + "\r\n";
                                    				this.flightState[this.flightNum-1] =  inputString;
													switch(this.flightNum){
														case 1:
															this.lblFlight1.Enabled =  false;
															this.labelFltCtr1.Enabled =  false;
															if(int.Parse(word[1]) >=0){
																this.lblFlight1.Enabled =  true;
																this.labelFltCtr1.Enabled =  true;
																this.labelFltCtr1.Text = "Flight Counter: " + word[3];
																this.flightCounter[this.flightNum-1] = int.Parse(word[3]);
																this.textBoxLive.AppendText(" <valid> \r\n");
															}
															else this.textBoxLive.AppendText(" <empty> \r\n");
															break;
														case 2:

															this.lblFlight2.Enabled =  false;
															this.labelFltCtr2.Enabled =  false;
															if(int.Parse(word[1]) >=0){
																this.lblFlight2.Enabled = true;
																this.labelFltCtr2.Enabled = true;
																this.labelFltCtr2.Text = "Flight Counter: " + word[3];
																this.flightCounter[this.flightNum-1] = int.Parse(word[3]);
																this.textBoxLive.AppendText(" <valid> \r\n");
															}
															else this.textBoxLive.AppendText(" <empty> \r\n");
															break;
														case 3:

															this.lblFlight3.Enabled =  false;
															this.labelFltCtr3.Enabled =  false;
															if(int.Parse(word[1]) >=0){
																this.lblFlight3.Enabled = true;
																this.labelFltCtr3.Enabled = true;
																this.labelFltCtr3.Text = "Flight Counter: " + word[3];
																this.flightCounter[this.flightNum-1] = int.Parse(word[3]);
																this.textBoxLive.AppendText(" <valid> \r\n");
															}
															else this.textBoxLive.AppendText(" <empty> \r\n");
															break;
														case 4:
															this.lblFlight4.Enabled =  false;
															this.labelFltCtr4.Enabled =  false;
															if(int.Parse(word[1]) >=0){
																this.lblFlight4.Enabled =  true;
																this.labelFltCtr4.Enabled =  true;
																this.labelFltCtr4.Text = "Flight Counter: " + word[3];
																this.flightCounter[this.flightNum-1] = int.Parse(word[3]);
																this.textBoxLive.AppendText(" <valid> \r\n");
															}
															else this.textBoxLive.AppendText(" <empty> \r\n");
															break;
														case 5:
															this.lblFlight5.Enabled =  false;
															this.labelFltCtr5.Enabled =  false;
															if(int.Parse(word[1]) >=0){
																this.lblFlight5.Enabled =  true;
																this.labelFltCtr5.Enabled =  true;
																this.labelFltCtr5.Text = "Flight Counter: " + word[3];
																this.flightCounter[this.flightNum-1] = int.Parse(word[3]);
																this.textBoxLive.AppendText(" <valid> \r\n");
															}
															else this.textBoxLive.AppendText(" <empty> \r\n");
															break;
										 				
													}
												}
												break;
											
										}
									}
									// Once a bank is settled: if it was the test-flight bank,
									// checking stops and the dialog returns to wait. Otherwise the
									// next bank up to 5 is requested with "<n>d" and the reply
									// count is reset. After bank 5, "0d" switches to reading the
									// bank 0 configuration, starting from empty counters.
									if(foundValid){
										this.Cursor = Cursors.Arrow;
										if(this.flightNum == this.testFlightBank){
											this.testFlightBank = 0;
											WriteCommandOnWait(this.altimeter,"w");
											this.readModeActive = false;
											this.rMode = readMode.waitMode;
										}else if(this.flightNum < 5){
											this.confirmWaitMode = true;
											this.flightNum++;
											this.textBoxLive.AppendText("Checking flight data for flight number " + this.flightNum.ToString() + "...");
	                                        string cmdStr = this.flightNum.ToString() + "d";
	                                        if (IsConsoleAllocated()) DLLCall.ConsoleDebugPrint("WillSendOnWait: " + cmdStr);
											this.WriteCommandOnWait(this.altimeter, cmdStr);
											numReads=0;
										}
										else{
											// Now read bank0 data
	                                        string cmdStr = "0d";
	                                        if (IsConsoleAllocated()) DLLCall.ConsoleDebugPrint("WillSendOnWait: " + cmdStr);
											this.WriteCommandOnWait(this.altimeter, cmdStr );
											this.readModeActive = false;
											this.rMode = readMode.cfgRead;
											this.textBoxLive.AppendText("Reading bank 0 configuration memory...");
											this.cfgCnt = 0;
											this.cfgBank = "";
										}
									}
								}
								break;
								case readMode.cfgRead:
									if(IsConsoleAllocated())	System.Console.WriteLine("case readMode.cfgRead 1");
                                    if (word[0].Contains(".") || cfgCnt > 20)
                                    {
                                        // Found the end of the configuration
                                        this.textBoxLive.Text += "<done>\r\n";
                                        WriteCommand(this.altimeter, "1w");
                                        this.confirmWaitZero = true;
                                        this.readModeActive = false;
                                        this.rMode = readMode.waitMode;
                                        this.textBoxBank0.Text += this.cfgBank;
                                        this.textBoxBank0.Update();
                                        this.apogeeBits = 30313;
										this.mainBits   = 29259;
										this.thirdBits  = 29274;
										this.SetCheckFlags(this.apogeeBits,this.mainBits,this.thirdBits,0);
										this.timeBits   = 16976;
										this.hgt1Bits   = 16464;
										this.hgt2Bits   = 32336;
										this.acc1Bits   = 24646;
										this.acc2Bits   = 22624;
										this.vel1Bits   = 17004;
										this.vel2Bits   = 16492;
										this.delBits    = 16508;
										this.SetUserValues(this.timeBits,this.hgt1Bits,this.hgt2Bits);
                                    }
                                    else
                                    {
                                        this.cfgBank += inputString + "\r\n";
                                        this.cfgMem[this.cfgCnt] = word[1];
                                        cfgCnt++;
                                    }
                                    break;

								// Short replies during flightRead finish, cancel or continue a
								// download, in that order of checks.
								case readMode.flightRead:
									// With direct download this reply ends the transfer. Elapsed
									// time is reported, the device is sent "1" on wait, the
									// progress dialog is closed, and the file is opened as a
									// graph.
									if(this.CanDoDirectDownload(this.altimeter)){
										this.textBoxLive.Text += "<Completed>\r\n";
                        				TimeSpan theTime = DateTime.Now - this.downloadStart;
                        				this.textBoxLive.AppendText("Downloaded in : " + theTime.TotalSeconds.ToString("F1") + " seconds\r\n");
	                    				this.WriteCommandOnWait(this.altimeter,"1");
	                    				this.confirmWaitZero = true;
	                    				this.readModeActive = false;
	                    				this.rMode = readMode.waitMode;
	                    				dlgP.Hide();
	                    				dlgP.Dispose();
	                    				dlgP = null;
										this.Cursor = Cursors.WaitCursor;
										// Generate graph and load file
										// This is a new mdi child window
										parrotGraph theAltimeterGraph = new parrotGraph(this.saveFileName);
										theAltimeterGraph.MdiParent = Form1.topForm;
										theAltimeterGraph.Show();
										theAltimeterGraph.WindowState = FormWindowState.Maximized;
										this.Cursor = Cursors.Arrow;
			                            if(Form1.dlgWind != null){
				                            if(!Form1.dlgWind.Visible){
					                            Point p = new Point();
				                                p.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgWind.Width - Form1.topForm.Width / 50;
				                                p.Y = Form1.topForm.Location.Y + Form1.topForm.Height / 20;
				                                p = theAltimeterGraph.PointToScreen(p);
				                                Form1.dlgWind.Location = p;
				                                Form1.dlgWind.Visible= true;
				                                p.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgParm.Width - Form1.topForm.Width / 50;
				                                p.Y += Form1.dlgWind.Height + Form1.topForm.Height / 20;
				                                Form1.dlgParm.Location = p;
				                            }
                                            string tString = "Flight: " + this.saveFileName.Substring(this.saveFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
                                            Form1.dlgWind.listBoxWindows.Items.Add(tString);
                                            Form1.dlgWind.formList.Add(theAltimeterGraph);
                                            Form1.dlgWind.SelectLast();
                                        }
									}
									else if(this.dlgP.IsCancelled()){
										// On cancel, the device download is aborted and the dialog
										// returns to waitMode through the same "1" command. The
										// partial file is then graphed.
										this.AbortDownload(this.altimeter);
                                    	this.textBoxLive.Text += "<Stopped by user>\r\n";
                                    	this.WriteCommandOnWait(this.altimeter,"1");
									    this.confirmWaitZero = true;
									    this.readModeActive = false;
									    this.rMode = readMode.waitMode;
                                    	// What came so far is saved before the graph opens it.
                                    	sw.Flush();
                                    	sw.Close();
                                    	sw.Dispose();
                                    	sw = null;
										this.dlgP.Hide();
										this.dlgP.Dispose();
										this.dlgP = null;
										this.Cursor = Cursors.WaitCursor;
										// Generate graph and load file
										// This is a new mdi child window
										parrotGraph theAltimeterGraph = new parrotGraph(this.saveFileName);
										theAltimeterGraph.MdiParent = Form1.topForm;
										theAltimeterGraph.Show();
										theAltimeterGraph.WindowState = FormWindowState.Maximized;
										this.Cursor = Cursors.Arrow;
									}
									else{
										// In text download, every fourth reply (numReads % 4 == 3)
										// is checked for -1 in its second word. Consecutive -1
										// replies are counted, and any other value resets the
										// count.
										if(this.numReads == 0){
											this.downloadStart = DateTime.Now;
											this.erasedReads = 0;
										}
										if((this.numReads % 4) == 3){
											if(int.Parse(word[1]) == -1)
												this.erasedReads++;
											else
												this.erasedReads = 0;
										}
										// Every reply line of a text download is written to the
										// open save file.
										if(this.sw != null)
											this.sw.WriteLine(inputString);
                                    	// More than 88 consecutive erased checks, about 356 lines,
                                    	// mark the end of recorded data. The file is closed, the
                                    	// graph opened, and the device returned to wait.
                                    	if(this.erasedReads > 44*2){
	           	                        	// We have hit the blank data... the end of the telemetry
	                            	    	// for the last flight
                                	    	// Done... reset the device
                                    		this.textBoxLive.Text += "<done>\r\n";
										    this.confirmWaitZero = true;
										    this.rMode = readMode.waitMode;
                                        	this.WriteCommandOnWait(this.altimeter,"1");
                                        	sw.Flush();
                                        	sw.Close();
                                        	sw.Dispose();
                                        	sw = null;
											this.Cursor = Cursors.WaitCursor;
											// The file has been saved, so start a graph now
											parrotGraph theAltimeterGraph = new parrotGraph(saveFileName);
											theAltimeterGraph.MdiParent = Form1.topForm;
											theAltimeterGraph.Show();
											theAltimeterGraph.WindowState = FormWindowState.Maximized;
											this.Cursor = Cursors.Arrow;
											this.tabCfg.SelectedTab = tabPageStatus;
											this.dlgP.Hide();
											this.dlgP.Dispose();
											this.dlgP = null;
									    	this.readModeActive = false;
                                    	}
	                                    // Progress is redrawn every tenth reply. The shown sample
	                                    // time is (numReads + 1) × 0.001, so numReads 500 shows
	                                    // 0.501.
	                                    if(this.numReads % 10 == 0){
	                                    	// Update the progress display every 10 reads
											TimeSpan theTime = DateTime.Now - this.downloadStart;
											float sampleTime = (this.numReads + 1) * 0.001f;
											this.dlgP.textBoxDnloadTime.Text = theTime.TotalSeconds.ToString("F3");
											this.dlgP.textBoxDnloadTime.Update();
											this.dlgP.progressBar1.Update();
											this.dlgP.textBoxTime.Text = sampleTime.ToString("F3");
											this.dlgP.textBoxTime.Update();
	                                    }
									}
								break;
                                default:
                                	break;
                            }
						}
						else if(rMode == readMode.cfgRead){
							if(IsConsoleAllocated())	System.Console.WriteLine("readMode.cfgRead 2");
							if((word[0].Contains(".") && cfgCnt != 0) || cfgCnt > 20){
								// We have read all entries of the bank 0 config
								this.textBoxLive.Text += "<done>\r\n";
								// The firmware version is printed only once, when the first
								// configuration read finishes.
								if(!this.gotFirmware){
								    this.textBoxLive.AppendText("==> Firmware Version: " + firmwareVersion.ToString("F1") + "\r\n");
								    this.gotFirmware = true;
								}
                            	// After the config read, the dialog sends "1" and moves to
                            	// waitMode. The confirmWaitZero step there confirms that the
                            	// device is waiting, and the collected config text is shown.
                            	this.WriteCommandOnWait(this.altimeter, "1");
                            	this.confirmWaitZero = true;
                            	this.readModeActive = false;
                            	this.rMode = readMode.waitMode;
								this.textBoxBank0.Text += this.cfgBank;
								this.textBoxBank0.Update();
							}
							else{
								this.confirmWaitMode = false;
                            	// Two-word lines are only appended, not counted. For other lines,
                            	// cfgCnt advances on each line that doesn't start with '#' and
                            	// whose first word has no decimal point.
                            	if(word.Length != 2){
									switch(this.cfgCnt){
										case 0:
											if(inputString[0] == '#' || word[0].Contains(".")){
												// do nothing
											}
											else{
												this.cfgCnt++;
											}
											break;
										case 1:
											if(inputString[0] == '#' || word[0].Contains(".")){
												// do nothing
											}
											else{
												this.cfgCnt++;
											}
											break;
										case 2:
											if(inputString[0] == '#' || word[0].Contains(".")){
												// do nothing
											}
											else{
												this.cfgCnt++;
											}
											break;
										// The fourth counted line holds the configuration values
										// in fixed order. There are twelve fields, plus hgt3 from
										// firmware 2.0 and four burnout fields from 1.5. So
										// firmware 1.5 reads 16 words and 2.0 or later reads 17.
										case 3:
											if(inputString[0] != '#' && !word[0].Contains(".")){
												this.cfgCnt++;
											}
											int position = 0;
											this.updatingConfig = true;
											// Need to update both GUI and global variables for config
											this.apogeeBits = int.Parse(word[position++]);
											this.mainBits   = int.Parse(word[position++]);
											this.thirdBits  = int.Parse(word[position++]);
											this.fourthBits = int.Parse(word[position++]);
											this.timeBits   = int.Parse(word[position++]);
											this.hgt1Bits   = int.Parse(word[position++]);
											this.hgt2Bits   = int.Parse(word[position++]);
											if(firmwareVersion >= 2.0){
											    this.hgt3Bits   = int.Parse(word[position++]);
											}
											this.acc1Bits   = int.Parse(word[position++]);
											this.acc2Bits   = int.Parse(word[position++]);
											this.vel1Bits   = int.Parse(word[position++]);
											this.vel2Bits   = int.Parse(word[position++]);
											this.delBits    = int.Parse(word[position++]);
											if(firmwareVersion >= 1.5){
												this.burnoutABits   = int.Parse(word[position++]);
												this.burnoutMBits   = int.Parse(word[position++]);
												this.burnout3Bits   = int.Parse(word[position++]);
												this.burnout4Bits   = int.Parse(word[position++]);
											}
											// A failed UpdateConfig locks the configuration tab
											// and shows the warning dialog, as in the binary
											// status read.
											try{
												this.UpdateConfig();
											}
											catch(System.Exception){
												this.tabCfg.SelectTab(tabPageStatus);
												this.tabCfg.Enabled = false;
												dlgConfigWarning dlgCW = new dlgConfigWarning(this);
												dlgCW.Show(this);
											}
										break;
										case 4:
											if(inputString[0] != '#' && !word[0].Contains(".")){
												this.cfgCnt++;
											}
											break;
										default:
											break;
									}
								}
								// Every configuration line that doesn't end the read is kept in
								// cfgBank, and all of them are shown together when the read
								// finishes.
								this.cfgBank += inputString + "\r\n";
							}
						}
						else{
							// The remaining lines are only checked for format, when a console is
							// attached and no read is active. A line is expected to have 9 or 2
							// words, with a numeric first word and integers in words 1 to 7.
							if(IsConsoleAllocated() && !this.readModeActive){
								if((word.Length != 9) && (word.Length != 2))
									System.Console.WriteLine("[==> MALFORMED @ Length w/ " + word.Length);
								else{
									try{
										float.Parse(word[0],System.Globalization.NumberStyles.Any,System.Globalization.CultureInfo.InvariantCulture);
									}
									catch(System.Exception e1){
										System.Console.WriteLine(e1.Message);
										System.Console.WriteLine("[==> MALFORMED @ tryparse 0");
									}
									for(int i=1; i<8; i++){
										try{
											int.Parse(word[i]);
										}
										catch(System.Exception e2){
											System.Console.WriteLine(e2.Message);
											System.Console.WriteLine("[==> MALFORMED @ tryparse " + i.ToString());
										}
									}
								}
							}
						}
						// A line can still start with '#' after a leading carriage return is
						// stripped. Such lines are not counted in numReads, which the flight check
						// and the text download both rely on.
						if(inputString[0] != '#') numReads++;
					}
				}
				catch(System.Exception){
	        	}
	        	// Driver lines never reach base.WndProc, so the default handling of 0x401 doesn't
	        	// also run for them.
	        	return;
            }
            // call the parent
            base.WndProc(ref m);
        }
    }
}

/*
 * Collects, for up to five banks, the parts of a flight file name and turns them into full paths
 * in the public fileNames array, which the caller reads after the dialog closes. The constructor
 * fills today's date and the given flight number for each bank whose flightNums entry is
 * non-empty, and disables every field of a bank whose entry is empty. Any edit to a bank's date,
 * flight, rocket, motor or description reruns that bank's name builder, which writes the file-name
 * box and sets the overwrite box from whether that file already exists in the chosen folder.
 * Download_Click then fills fileNames only for banks whose file is new or marked for overwrite.
 * The folder comes from INI settings and a browsed folder is saved back with SetINI.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Parrot1
{
    public partial class dlgDownloadAll : Form
    {
	    /// <summary>
	    /// The entry points are C++ decorated export names, so they must match the DLL's exports
	    /// exactly or the first call throws EntryPointNotFoundException. No CallingConvention is
	    /// given here, so the platform default applies, unlike the Cdecl imports below.
	    /// </summary>
	    [DllImport("RocketFlight.dll", EntryPoint = "?SetINI@@YGXPAD00@Z")]
	    static extern void SetINI(string section, string name, string value);
	    /// <summary>
	    /// Returns an IntPtr rather than a string, so the marshaller neither copies nor frees the
	    /// native buffer; converting it and releasing it is left to the caller.
	    /// </summary>
	    [DllImport("RocketFlight.dll", EntryPoint = "?GetINI@@YAPADPAD0@Z", CallingConvention = CallingConvention.Cdecl)]
	    static extern IntPtr GetINI(string section, string name);
	    /// <summary>
	    /// Same as the two-argument overload, with an extra leading file argument; the result is
	    /// likewise a raw native pointer.
	    /// </summary>
	    [DllImport("RocketFlight.dll", EntryPoint = "?GetINI@@YAPADPAD00@Z", CallingConvention = CallingConvention.Cdecl)]
	    static extern IntPtr GetINI(string file, string section, string name);
	    /// <summary>
	    /// Takes a pointer obtained from the library so the native side can release it.
	    /// </summary>
	    [DllImport("RocketFlight.dll", CallingConvention = CallingConvention.Cdecl)]
	    static extern void FreeMessage(IntPtr ptr);

        /// <summary>
        /// The year-month-day part of the current local time, set once in the constructor and used
        /// as the default date for every active bank.
        /// </summary>
        string todayYMD;

		/// <summary>
		/// Indexed by bank minus one. Each entry starts as an empty string and stays empty unless
		/// Download_Click fills it, so an empty entry means that bank is skipped.
		/// </summary>
		public string[] fileNames = new string[5];	// build unique file names to retrieve into

		/// <summary>
		/// flightNums must hold at least five non-null strings; only indexes 0 to 4 are read, and
		/// an empty string marks a bank with no flight.
		/// </summary>
		public dlgDownloadAll(string[] flightNums)
        {
            // Must run first: it creates every control and attaches the TextChanged handlers that
            // the assignments below trigger.
            InitializeComponent();

            for(int bank=0; bank<5; bank++)
            {
                // Gives the caller empty strings rather than nulls for banks that end up skipped.
                fileNames[bank] = "";
            }

            // The folder is set before the flight fields so that the existence checks fired by
            // those fields look in the right folder. Setting it here fires downloadDirChanged,
            // which does nothing yet because every file-name box is still empty.
            string tmp = Form1.GetMyIni("Directories", "FlightData");
            if (tmp.Length > 0)
            {
                textBoxDownloadDir.Text = tmp;
            }

            // The "u" format puts the date first as year-month-day with four, two and two digits
            // and hyphens, so the first ten characters are just the date.
            todayYMD = DateTime.Now.ToString("u").Substring(0, 10);

            if (flightNums[0].Length > 0)
            {
                // Each Text assignment fires flight1NameChanged, so the file-name box and
                // overwrite box are already filled when the dialog first shows.
                textBoxDate1.Text = todayYMD;
                textBoxFlight1.Text = flightNums[0];
            }
            else
            {
                // The chained assignment disables the whole row. Its file-name box stays empty, so
                // Download_Click and downloadDirChanged both skip this bank.
                textBoxDate1.Enabled = textBoxFlight1.Enabled = textBoxRocket1.Enabled = textBoxMotor1.Enabled = textBoxDesc1.Enabled = textBoxFile1.Enabled =  checkBoxOverwrite1.Enabled = false;
            }

            // Banks 2 to 5 repeat bank 1's setup with their own controls and flightNums index.
            if (flightNums[1].Length > 0)
            {
                textBoxDate2.Text = todayYMD;
                textBoxFlight2.Text = flightNums[1];
            }
            else
            {
                textBoxDate2.Enabled = textBoxFlight2.Enabled = textBoxRocket2.Enabled = textBoxMotor2.Enabled = textBoxDesc2.Enabled = textBoxFile2.Enabled =  checkBoxOverwrite2.Enabled = false;
            }

            if (flightNums[2].Length > 0)
            {
                textBoxDate3.Text = todayYMD;
                textBoxFlight3.Text = flightNums[2];
            }
            else
            {
                textBoxDate3.Enabled = textBoxFlight3.Enabled = textBoxRocket3.Enabled = textBoxMotor3.Enabled = textBoxDesc3.Enabled = textBoxFile3.Enabled =  checkBoxOverwrite3.Enabled = false;
            }

            if (flightNums[3].Length > 0)
            {
                textBoxDate4.Text = todayYMD;
                textBoxFlight4.Text = flightNums[3];
            }
            else
            {
                textBoxDate4.Enabled = textBoxFlight4.Enabled = textBoxRocket4.Enabled = textBoxMotor4.Enabled = textBoxDesc4.Enabled = textBoxFile4.Enabled =  checkBoxOverwrite4.Enabled = false;
            }

            if (flightNums[4].Length > 0)
            {
                textBoxDate5.Text = todayYMD;
                textBoxFlight5.Text = flightNums[4];
            }
            else
            {
                textBoxDate5.Enabled = textBoxFlight5.Enabled = textBoxRocket5.Enabled = textBoxMotor5.Enabled = textBoxDesc5.Enabled = textBoxFile5.Enabled =  checkBoxOverwrite5.Enabled = false;
            }
        }

        /// <summary>
        /// On OK the folder box is updated, which fires downloadDirChanged, and the choice is saved
        /// to the INI. On cancel nothing changes.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog FBD = new FolderBrowserDialog();

		    FBD.Description = "Flight Data Directory";
            // Starts the browser at the folder currently typed, if any.
            FBD.SelectedPath = textBoxDownloadDir.Text;

            if (FBD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxDownloadDir.Text = FBD.SelectedPath;
                SetINI("Directories", "FlightData", FBD.SelectedPath);
            }

            FBD.Dispose();
        }
		/// <summary>
		/// Joins the non-empty fields of bank 1 in date, flight, rocket, motor and description
		/// order, separated by hyphens, then adds ".FIPa". For example, with the date left empty,
		/// flight "3", rocket "Alpha", no motor and description "test", the parts give
		/// "3-Alpha-test-", and the trailing hyphen is dropped to give "3-Alpha-test.FIPa". Text
		/// goes into the name as typed, with no characters filtered. If every field is empty the
		/// result is just ".FIPa".
		/// </summary>
		private void flight1NameChanged(object sender, EventArgs e)
		{
            string fileName = "";

            if (textBoxDate1.Text.Length>0)
            {
                fileName += textBoxDate1.Text;
                fileName += "-";
            }

            if (textBoxFlight1.Text.Length > 0)
            {
                fileName += textBoxFlight1.Text;
                fileName += "-";
            }
            if (textBoxRocket1.Text.Length > 0)
            {
                fileName += textBoxRocket1.Text;
                fileName += "-";
            }
            if (textBoxMotor1.Text.Length > 0)
            {
                fileName += textBoxMotor1.Text;
                fileName += "-";
            }
            if (textBoxDesc1.Text.Length > 0)
            {
                fileName += textBoxDesc1.Text;
                fileName += "-";
            }
            // Every part adds exactly one trailing hyphen, so removing one character is enough;
            // the length check covers the case where every field is empty.
            if (fileName.Length > 0 && fileName[fileName.Length-1] == '-')
            {
                fileName = fileName.Substring(0, fileName.Length - 1);
            }

            fileName += ".FIPa";
            textBoxFile1.Text = fileName;
            // The check uses the folder text as it stands now; downloadDirChanged reruns it when
            // the folder changes.
            if (File.Exists(textBoxDownloadDir.Text + "/" + fileName) == true)
            {
                // An existing file gets a ticked, enabled box, so the default is to overwrite. A
                // missing file gets a cleared, disabled box, and Download_Click reads that
                // disabled state as "new file".
                checkBoxOverwrite1.Checked = true;
                checkBoxOverwrite1.Enabled = true;
            }
            else
            {
                checkBoxOverwrite1.Checked = false;
                checkBoxOverwrite1.Enabled = false;
            }

        }
        /// <summary>
        /// Same steps as flight1NameChanged, using bank 2's controls.
        /// </summary>
        private void flight2NameChanged(object sender, EventArgs e)
        {
            string fileName = "";

            if (textBoxDate2.Text.Length > 0)
            {
                fileName += textBoxDate2.Text;
                fileName += "-";
            }

            if (textBoxFlight2.Text.Length > 0)
            {
                fileName += textBoxFlight2.Text;
                fileName += "-";
            }
            if (textBoxRocket2.Text.Length > 0)
            {
                fileName += textBoxRocket2.Text;
                fileName += "-";
            }
            if (textBoxMotor2.Text.Length > 0)
            {
                fileName += textBoxMotor2.Text;
                fileName += "-";
            }
            if (textBoxDesc2.Text.Length > 0)
            {
                fileName += textBoxDesc2.Text;
                fileName += "-";
            }
            if (fileName.Length > 0 && fileName[fileName.Length - 1] == '-')
            {
                fileName = fileName.Substring(0, fileName.Length - 1);
            }

            fileName += ".FIPa";
            textBoxFile2.Text = fileName;
            if (File.Exists(textBoxDownloadDir.Text + "/" + fileName) == true)
            {
                checkBoxOverwrite2.Checked = true;
                checkBoxOverwrite2.Enabled = true;
            }
            else
            {
                checkBoxOverwrite2.Checked = false;
                checkBoxOverwrite2.Enabled = false;
            }
        }
        /// <summary>
        /// Same steps as flight1NameChanged, using bank 3's controls.
        /// </summary>
        private void flight3NameChanged(object sender, EventArgs e)
        {
            string fileName = "";

            if (textBoxDate3.Text.Length > 0)
            {
                fileName += textBoxDate3.Text;
                fileName += "-";
            }

            if (textBoxFlight3.Text.Length > 0)
            {
                fileName += textBoxFlight3.Text;
                fileName += "-";
            }
            if (textBoxRocket3.Text.Length > 0)
            {
                fileName += textBoxRocket3.Text;
                fileName += "-";
            }
            if (textBoxMotor3.Text.Length > 0)
            {
                fileName += textBoxMotor3.Text;
                fileName += "-";
            }
            if (textBoxDesc3.Text.Length > 0)
            {
                fileName += textBoxDesc3.Text;
                fileName += "-";
            }
            if (fileName.Length > 0 && fileName[fileName.Length - 1] == '-')
            {
                fileName = fileName.Substring(0, fileName.Length - 1);
            }

            fileName += ".FIPa";
            textBoxFile3.Text = fileName;
            if (File.Exists(textBoxDownloadDir.Text + "/" + fileName) == true)
            {
                checkBoxOverwrite3.Checked = true;
                checkBoxOverwrite3.Enabled = true;
            }
            else
            {
                checkBoxOverwrite3.Checked = false;
                checkBoxOverwrite3.Enabled = false;
            }
        }
        /// <summary>
        /// Same steps as flight1NameChanged, using bank 4's controls.
        /// </summary>
        private void flight4NameChanged(object sender, EventArgs e)
        {
            string fileName = "";

            if (textBoxDate4.Text.Length > 0)
            {
                fileName += textBoxDate4.Text;
                fileName += "-";
            }

            if (textBoxFlight4.Text.Length > 0)
            {
                fileName += textBoxFlight4.Text;
                fileName += "-";
            }
            if (textBoxRocket4.Text.Length > 0)
            {
                fileName += textBoxRocket4.Text;
                fileName += "-";
            }
            if (textBoxMotor4.Text.Length > 0)
            {
                fileName += textBoxMotor4.Text;
                fileName += "-";
            }
            if (textBoxDesc4.Text.Length > 0)
            {
                fileName += textBoxDesc4.Text;
                fileName += "-";
            }
            if (fileName.Length > 0 && fileName[fileName.Length - 1] == '-')
            {
                fileName = fileName.Substring(0, fileName.Length - 1);
            }

            fileName += ".FIPa";
            textBoxFile4.Text = fileName;
            if (File.Exists(textBoxDownloadDir.Text + "/" + fileName) == true)
            {
                checkBoxOverwrite4.Checked = true;
                checkBoxOverwrite4.Enabled = true;
            }
            else
            {
                checkBoxOverwrite4.Checked = false;
                checkBoxOverwrite4.Enabled = false;
            }
        }
        /// <summary>
        /// Same steps as flight1NameChanged, using bank 5's controls.
        /// </summary>
        private void flight5NameChanged(object sender, EventArgs e)
        {
            string fileName = "";

            if (textBoxDate5.Text.Length > 0)
            {
                fileName += textBoxDate5.Text;
                fileName += "-";
            }

            if (textBoxFlight5.Text.Length > 0)
            {
                fileName += textBoxFlight5.Text;
                fileName += "-";
            }
            if (textBoxRocket5.Text.Length > 0)
            {
                fileName += textBoxRocket5.Text;
                fileName += "-";
            }
            if (textBoxMotor5.Text.Length > 0)
            {
                fileName += textBoxMotor5.Text;
                fileName += "-";
            }
            if (textBoxDesc5.Text.Length > 0)
            {
                fileName += textBoxDesc5.Text;
                fileName += "-";
            }
            if (fileName.Length > 0 && fileName[fileName.Length - 1] == '-')
            {
                fileName = fileName.Substring(0, fileName.Length - 1);
            }

            fileName += ".FIPa";
            textBoxFile5.Text = fileName;
            if (File.Exists(textBoxDownloadDir.Text + "/" + fileName) == true)
            {
                checkBoxOverwrite5.Checked = true;
                checkBoxOverwrite5.Enabled = true;
            }
            else
            {
                checkBoxOverwrite5.Checked = false;
                checkBoxOverwrite5.Enabled = false;
            }
        }

        /// <summary>
        /// Checks each named row's overwrite box again against the new folder.
        /// </summary>
        private void downloadDirChanged(object sender, EventArgs e)
        {
            // Parallel arrays: index i in both refers to bank i plus one.
            TextBox[] files = { textBoxFile1, textBoxFile2, textBoxFile3, textBoxFile4, textBoxFile5 };
            CheckBox[] boxes = { checkBoxOverwrite1, checkBoxOverwrite2, checkBoxOverwrite3, checkBoxOverwrite4, checkBoxOverwrite5 };
            for (int bank = 0; bank < 5; bank++)
            {
                // Rows with an empty name are disabled banks and are left alone. The chained
                // assignment gives Enabled and Checked the same existence result, which matches
                // the name builders' rule.
                if (files[bank].Text.Length > 0)
                    boxes[bank].Checked = boxes[bank].Enabled = File.Exists(textBoxDownloadDir.Text + "/" + files[bank].Text);
            }
        }

        /// <summary>
        /// button1 has DialogResult.OK, so the form closes with OK after this handler returns,
        /// unless the user declines to overwrite: the form then stays open to untick the boxes.
        /// </summary>
        private void Download_Click(object sender, EventArgs e)
        {
            // Asks for confirmation only when at least one existing file would be replaced.
            if (checkBoxOverwrite1.Checked || checkBoxOverwrite2.Checked || checkBoxOverwrite3.Checked || checkBoxOverwrite4.Checked || checkBoxOverwrite5.Checked)
            {
                if (MessageBox.Show("Please confirm that you really want to overwrite files as indicated. Do you want to overwrite the existing files where indicated?", "Confirm overwrite", MessageBoxButtons.YesNo) == DialogResult.No )
                {
                    // Clearing DialogResult cancels the close that button1's OK result would
                    // otherwise cause, and returning here leaves fileNames unchanged.
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            if( textBoxFile1.Text.Length > 0 )
            {
                // A disabled box means the file did not exist at the last check, so it is written.
                // An enabled, ticked box means overwrite. An enabled, unticked box leaves the
                // entry empty, so this bank is skipped. Existence is not checked again at this
                // point.
                if (checkBoxOverwrite1.Enabled == false || checkBoxOverwrite1.Checked == true)
                {
                    // The path is built by plain concatenation with '/'. A folder text already
                    // ending in '/' therefore gives a doubled separator.
                    fileNames[0] = textBoxDownloadDir.Text + "/" + textBoxFile1.Text;
                }
            }
            // Banks 2 to 5 follow the same rule, each writing its own fileNames index.
            if (textBoxFile2.Text.Length > 0)
            {
                if (checkBoxOverwrite2.Enabled == false || checkBoxOverwrite2.Checked == true )
                {
                    fileNames[1] = textBoxDownloadDir.Text + "/" + textBoxFile2.Text;
                }
            }
            if (textBoxFile3.Text.Length > 0)
            {
                if (checkBoxOverwrite3.Enabled == false || checkBoxOverwrite3.Checked == true)
                {
                    fileNames[2] = textBoxDownloadDir.Text + "/" + textBoxFile3.Text;
                }
            }
            if (textBoxFile4.Text.Length > 0)
            {
                if (checkBoxOverwrite4.Enabled == false || checkBoxOverwrite4.Checked == true)
                {
                    fileNames[3] = textBoxDownloadDir.Text + "/" + textBoxFile4.Text;
                }
            }
            if (textBoxFile5.Text.Length > 0)
            {
                if (checkBoxOverwrite5.Enabled == false || checkBoxOverwrite5.Checked == true)
                {
                    fileNames[4] = textBoxDownloadDir.Text + "/" + textBoxFile5.Text;
                }
            }
        }
    }
}

/*
 * Starts the main window while Shift and Ctrl are held down and checks that it creates the
 * manufacturing settings file under a chosen path, shows its defaults, and takes the edited
 * values. The dialogs appear while the Form1 constructor is still running, so a timer started
 * beforehand answers them: the file dialog gets the temporary path, and the settings dialog gets a
 * new burnout height and supply voltage. The asserts then compare the defaults, Form1's static
 * manufacturing fields and the rewritten file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Parrot1;
using Xunit;
using static Parrot1.Tests.SimRig;

namespace Parrot1.Tests
{
	public class ManufacturingTests
	{
		[DllImport("libRocketFlight.so")]
		static extern bool ShiftKeyStartup();
		[DllImport("libRocketFlight.so")]
		static extern bool CtrltKeyStartup();

		[Fact]
		public void ShiftCtrlAtStartCreatesEditsAndReadsTheManufacturingFile()
		{
			string ini = Path.Combine(Path.GetTempPath(), "manu-" + Guid.NewGuid().ToString("N") + ".ini");
			string defaults = null;
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
			answer.Interval = 200;
			// Each tick answers whichever dialog is open; the settings dialog is answered once,
			// with the timer stopped first and the file read before any edit, so defaults holds
			// only what was written before the new values.
			answer.Tick += delegate {
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (f is dlgManuConfig)
					{
						answer.Stop();
						defaults = File.ReadAllText(ini);
						TextBox[] boxes = f.Controls.OfType<TextBox>().ToArray();
						boxes[1].Text = "300";
						boxes[2].Text = "4.5";
						f.AcceptButton.PerformClick();
					}
					else if (f.Visible && f.Text == "Open")
					{
						All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = ini;
						All(f).OfType<Button>().First(b => b.Text == "Open").PerformClick();
					}
				}
			};
			// The keys stay down for the 30 s the xdotool command sleeps; the loop below then
			// waits up to 50 x 100 ms until both library calls report the keys held.
			Process keys = Process.Start(new ProcessStartInfo("xdotool", "keydown Shift_L Control_L sleep 30") { UseShellExecute = false });
			for (int i = 0; i < 50 && !(ShiftKeyStartup() && CtrltKeyStartup()); i++) Thread.Sleep(100);
			answer.Start();
			Form1 main = new Form1(new string[0]);
			answer.Stop();
			keys.Kill();
			// Killing the process leaves the keys down, so a separate keyup is sent and awaited.
			Process.Start(new ProcessStartInfo("xdotool", "keyup Shift_L Control_L") { UseShellExecute = false }).WaitForExit();
			main.Close();
			try
			{
				Assert.Contains("Unit=Raven", defaults);
				Assert.Contains("BurnoutAt=250", defaults);
				Assert.Equal("Raven", Form1.manufacturingModeUnit);
				Assert.Equal(300, Form1.manufacturingModeBurnoutAt);
				Assert.Equal(4.5f, Form1.manufacturingPowerSupplyAt);
				Assert.Contains("BurnoutAt=300", File.ReadAllText(ini));
			}
			finally
			{
				// Clears the static unit so the manufacturing unit set here does not carry over to
				// other tests in the same process.
				Form1.manufacturingModeUnit = null;
				File.Delete(ini);
			}
		}
	}
}

/*
 * Builds the programming string for the altimeter from the configuration tab and shows its parts
 * along the way. calculateProgramString turns three banks of eleven checkboxes, a user time and
 * two pressure values into six 16-bit words. Each word is shown in hex and as two characters, and
 * the twelve characters are joined into textBoxProgString. The apogee, main and third words OR in
 * the matching *DefBits fields, and the other three words keep only the 0x41C1 bits of theirs. Tab
 * selection and altitude edits feed this path.
 */
#pragma warning disable CS0169, CS0414

namespace Parrot1 {
	using System;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using IoLibrary;

	public partial class parrotDialog : System.Windows.Forms.Form {

		private void calculateProgramString() {

			char c1, c2;
			int ibits1, ibits2;

			ibits1 = 0;
			ibits2 = 0;

			textBoxLSAlt.Text = textBoxLaunchSiteAltitude.Text;

			// Boxes 1-6 clear set high-byte bits 7,5,4,3,2,1 and boxes 7-10 clear set low-byte
			// bits 5,3,2,1, while box 11 sets bit 4 only when checked; bits 6 and 0 of each byte
			// come only from the defaults.
			if (ckApogee1.Checked == false) ibits1 = ibits1 |(0x80);
			if (ckApogee2.Checked == false) ibits1 = ibits1 |(0x20);
			if (ckApogee3.Checked == false) ibits1 = ibits1 |(0x10);
			if (ckApogee4.Checked == false) ibits1 = ibits1 |(0x08);
			if (ckApogee5.Checked == false) ibits1 = ibits1 |(0x04);
			if (ckApogee6.Checked == false) ibits1 = ibits1 |(0x02);
			if (ckApogee7.Checked == false) ibits2 = ibits2 |(0x20);
			if (ckApogee8.Checked == false) ibits2 = ibits2 |(0x08);
			if (ckApogee9.Checked == false) ibits2 = ibits2 |(0x04);
			if (ckApogee10.Checked == false) ibits2 = ibits2 |(0x02);
			if (ckApogee11.Checked == true) ibits2 = ibits2 |(0x10);

			apogeeBits = (ibits1 << 8) | ibits2;
			
			// OR can only add bits, so a bit set in apogeeDefBits stays set whatever the checkbox
			// says.
			apogeeBits = apogeeBits | apogeeDefBits;
			textBoxApogeeHex.Text = apogeeBits.ToString("X");
			
			// Each byte becomes one character with code 0-255, high byte first.
			c1 = (Char) ((apogeeBits & 0xFF00) >> 8);
			c2 = (Char) (apogeeBits & 0xFF);

			textBoxApogeeChar1.Text = c1.ToString();
			textBoxApogeeChar2.Text = c2.ToString();

			ibits1 = 0;
			ibits2 = 0;

			if (ckMain1.Checked == false) ibits1 = ibits1 |(0x80);
			if (ckMain2.Checked == false) ibits1 = ibits1 |(0x20);
			if (ckMain3.Checked == false) ibits1 = ibits1 |(0x10);
			if (ckMain4.Checked == false) ibits1 = ibits1 |(0x08);
			if (ckMain5.Checked == false) ibits1 = ibits1 |(0x04);
			if (ckMain6.Checked == false) ibits1 = ibits1 |(0x02);
			if (ckMain7.Checked == false) ibits2 = ibits2 |(0x20);
			if (ckMain8.Checked == false) ibits2 = ibits2 |(0x08);
			if (ckMain9.Checked == false) ibits2 = ibits2 |(0x04);
			if (ckMain10.Checked == false) ibits2 = ibits2 |(0x02);
			if (ckMain11.Checked == true) ibits2 = ibits2 |(0x10);

			mainBits = (ibits1 << 8) | ibits2;
			
			mainBits = mainBits | mainDefBits;
			textBoxMainHex.Text = mainBits.ToString("X");
			
			c1 = (Char) ((mainBits & 0xFF00) >> 8);
			c2 = (Char) (mainBits & 0xFF);

			textBoxMainChar1.Text = c1.ToString();
			textBoxMainChar2.Text = c2.ToString();

			ibits1 = 0;
			ibits2 = 0;

			if (ck3rd1.Checked == false) ibits1 = ibits1 |(0x80);
			if (ck3rd2.Checked == false) ibits1 = ibits1 |(0x20);
			if (ck3rd3.Checked == false) ibits1 = ibits1 |(0x10);
			if (ck3rd4.Checked == false) ibits1 = ibits1 |(0x08);
			if (ck3rd5.Checked == false) ibits1 = ibits1 |(0x04);
			if (ck3rd6.Checked == false) ibits1 = ibits1 |(0x02);
			if (ck3rd7.Checked == false) ibits2 = ibits2 |(0x20);
			if (ck3rd8.Checked == false) ibits2 = ibits2 |(0x08);
			if (ck3rd9.Checked == false) ibits2 = ibits2 |(0x04);
			if (ck3rd10.Checked == false) ibits2 = ibits2 |(0x02);
			if (ck3rd11.Checked == true) ibits2 = ibits2 |(0x10);

			thirdBits = (ibits1 << 8) | ibits2;
			
			thirdBits = thirdBits | thirdDefBits;
			textBoxThirdHex.Text = thirdBits.ToString("X");
			
			c1 = (Char) ((thirdBits & 0xFF00) >> 8);
			c2 = (Char) (thirdBits & 0xFF);

			textBoxThirdChar1.Text = c1.ToString();
			textBoxThirdChar2.Text = c2.ToString();

			// User time is scaled by 50/8 and truncated. For example, 2.0 gives 12.5, which
			// becomes 12 (0x0C). This throws if the text is not a number in the current culture,
			// which textBoxUserTime_Validating prevents.
			int timeCount = ((int)(double.Parse(this.textBoxUserTime.Text)*50/8));
			// The 10-bit count is split into bits 1-5 and 9-13, and the masked defaults fill bits
			// 0, 6-8 and 14. For the count of 12, 12 & 0x1F shifted left once gives 0x18, and the
			// high part is 0, so the word is 0x18 plus the default bits.
			int timeWord = ((timeCount & 0x03e0) << 4) | ((timeCount & 0x001f) << 1) | (timeDefBits & 0x41C1);
			textBoxTimeHex.Text = timeWord.ToString("X");
			c1 = (Char)((timeWord & 0xFF00) >> 8);
			c2 = (Char)(timeWord & 0xFF);
			textBoxTimeChar1.Text = c1.ToString();
			textBoxTimeChar2.Text = c2.ToString();

			// Unlike the time, this count is rounded by the "F0" format, not truncated. For 0.5,
			// 625 (0x271) splits into 0x2600 and 0x22, giving 0x2622 before the defaults.
			int pressureCount = int.Parse((float.Parse(this.textBoxLSAAtm1.Text)*10000d/8d).ToString("F0"));
			int pressureWord = ((pressureCount & 0x03e0) << 4) | ((pressureCount & 0x001f) << 1) | (pval1DefBits & 0x41C1);
			textBoxPval1Hex.Text = pressureWord.ToString("X");
			c1 = (Char)((pressureWord & 0xFF00) >> 8);
			c2 = (Char)(pressureWord & 0xFF);
			textBoxPval1Char1.Text = c1.ToString();
			textBoxPval1Char2.Text = c2.ToString();

			pressureCount = int.Parse((float.Parse(this.textBoxLSAAtm2.Text)*10000d/8d).ToString("F0"));
			pressureWord = ((pressureCount & 0x03e0) << 4) | ((pressureCount & 0x001f) << 1) | (pval2DefBits & 0x41C1);
			textBoxPval2Hex.Text = pressureWord.ToString("X");
			c1 = (Char)((pressureWord & 0xFF00) >> 8);
			c2 = (Char)(pressureWord & 0xFF);
			textBoxPval2Char1.Text = c1.ToString();
			textBoxPval2Char2.Text = c2.ToString();

			// Order is apogee, main, third, time, then the two pressures, two characters each,
			// twelve in all.
			this.textBoxProgString.Text = textBoxApogeeChar1.Text+textBoxApogeeChar2.Text+textBoxMainChar1.Text+
				textBoxMainChar2.Text+textBoxThirdChar1.Text+textBoxThirdChar2.Text+textBoxTimeChar1.Text+
				textBoxTimeChar2.Text+textBoxPval1Char1.Text+textBoxPval1Char2.Text+textBoxPval2Char1.Text+
				textBoxPval2Char2.Text;

		}

		private void tabCfg_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e) {
			// A time that is not a number falls back to the default, as when its box is left.
			textBoxUserTime_Validating(sender, null);
			// Runs on every tab change, so the shown string always matches the current controls.
			calculateProgramString();
		}

		private void textBoxLaunchSiteAltitude_TextChanged(object sender, System.EventArgs e) {
		    string altitude = this.textBoxLaunchSiteAltitude.Text.Trim();
		    // An altitude that is empty or not yet a number is neither copied nor saved.
		    double feet;
		    if(!double.TryParse(altitude, out feet))
		        return;

			// The trimmed text is copied here, while calculateProgramString copies the untrimmed
			// box text.
			textBoxLSAlt.Text = altitude;
			SetINI("Altimeter", "LaunchSiteAltitude", altitude);
			// Passes the current default bits unchanged so stored values follow the new altitude.
			SetUserValues(timeDefBits, pval1DefBits, pval2DefBits);
		}

		private void tabPageStatus_Click(object sender, System.EventArgs e) {
			
		}


		private int GetCalExcelEquivalent(string excelCell) {
			string subStr = excelCell.Substring(0, 1);
			int tempInt = int.Parse(excelCell.Substring(1));
			// The first character is the column letter and the rest is the row, with seven columns
			// per row and C10 as zero. For example, D12 gives (12-10)*7 + 68 - 67 = 15. An empty
			// string or a non-numeric row throws.
			int returnValue = ((tempInt - 10) * 7) + char.Parse(subStr) - 67;
			return returnValue;
		}
	}
}

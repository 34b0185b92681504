/*
 * Checks the main window, the revision notes and the About box without any stub. The assembly
 * attribute turns off parallel runs for every test class here, since they share Form1's static
 * fields (topForm, dlgParm, dlgWind) and one UI thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Parrot1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Parrot1.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartOpensMainWindowWithMenusAndToolWindows()
		{
			Form1 main = new Form1(new string[0]);
			main.Show();
			string[] menus = main.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
			Assert.Equal(new[] { "File", "Altimeter", "Help" }, menus);
			Assert.Same(main, Form1.topForm);
			Assert.NotNull(Form1.dlgParm);
			Assert.NotNull(Form1.dlgWind);
			// no update server is reachable: the check fails quietly
			Assert.False(main.networkAvailable);
			main.Close();
		}

		[Fact]
		public void RevisionNotesShowTheShippedNotes()
		{
			// frmHistory reads its notes from exeDirectory, so it is pointed at the built
			// assembly's folder with a trailing slash.
			Form1.exeDirectory = Path.GetDirectoryName(typeof(Form1).Assembly.Location) + "/";
			frmHistory notes = new frmHistory();
			RichTextBox box = notes.Controls.OfType<RichTextBox>().Single();
			Assert.Contains("Revision Notes", box.Text);
			Assert.Contains("Linux build", box.Text);
			notes.Dispose();
		}

		[Fact]
		public void AboutShowsItsWholeTextWithTheBuildDateAndTheOKButton()
		{
			dlgAbout about = new dlgAbout();
			about.Show();
			Label text = about.Controls.OfType<Label>().Single();
			// The build stamp must end the label text.
			Assert.Matches(@"Built \d{4}-\d\d-\d\d \d\d:\d\d$", text.Text);
			// The preferred height at the label's width must fit its height, so no line is cut
			// off.
			Assert.True(text.GetPreferredSize(new System.Drawing.Size(text.Width, 0)).Height <= text.Height);
			Assert.True(about.ClientRectangle.Contains(about.Controls.OfType<Button>().Single().Bounds));
			about.Close();
		}
	}
}

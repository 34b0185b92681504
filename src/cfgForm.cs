using System;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// Configuration form type that Form1 and serialForm keep a field of.
	/// </summary>
	public class cfgForm : Form
	{
	}
}

namespace IoLibrary
{
}

namespace RenriTra
{
}

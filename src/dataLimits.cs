using System;
using System.Drawing;

namespace Parrot1
{
	/// <summary>
	/// Range of one curve: the data's own range, the valid range the user allows and the range
	/// plotted. MinPlot 1e+37 / MaxPlot -1e+37 mean "not set"; the valid range is open by default.
	/// </summary>
	public class dataLimits
	{
		public float MinValue;
		public float MaxValue;
		public float MinPlot = 1e+37f;
		public float MaxPlot = -1e+37f;
		public float MinValid = -1e+37f;
		public float MaxValid = 1e+37f;
		public Color PlotColor = Color.Black;
	}
}

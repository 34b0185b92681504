using System;
using System.Windows.Forms;

namespace Parrot1
{
	/// <summary>
	/// One NMEA message code shown by ublox5Dialog: its tab and the box or grid on it.
	/// </summary>
	public class nmeaMessage
	{
		public string messageCode;
		public TabPage messagePage;
		public DateTime receivedAt;
		public TextBox messageBox;
		public DataGrid messageGrid;
	}
}

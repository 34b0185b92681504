using System;
using System.Runtime.InteropServices;

namespace Parrot1
{
	/// <summary>
	/// Calls into the altimeter driver that are made through the type name.
	/// </summary>
	public class DLLCall
	{
		[DllImport("Altimeter.dll", EntryPoint = "AxisCount")]
		public static extern int AxisCount(IntPtr altimeter);
		[DllImport("Altimeter.dll", EntryPoint = "FirmwareVersion")]
		public static extern float FirmwareVersion(IntPtr altimeter);
		[DllImport("Altimeter.dll", EntryPoint = "ConsoleDebugPrint")]
		public static extern void ConsoleDebugPrint(string text);
		[DllImport("Altimeter.dll", EntryPoint = "WriteLine")]
		public static extern void WriteLine(string text);
	}
}

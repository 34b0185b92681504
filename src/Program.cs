using System;
using System.Windows.Forms;

namespace Parrot1
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Command-line arguments go to Form1 unchanged; Form1 runs the message loop.
            Application.Run(new Form1(args));
        }
    }
}

using System;
using System.Windows.Forms;

namespace TorreMex
{
    /// <summary>
    /// Application entry point. Runs on a single-threaded apartment, as Windows Forms and the print
    /// dialog require.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Starts the message loop with the Diagnostics form as the main window.
            Application.Run(new Diagnostics());
        }
    }
}

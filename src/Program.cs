using System;
using System.Windows.Forms;

namespace USB_Image_Tool_Custom
{
    /// <summary>
    /// Main Code.
    /// Runs a individual windows with buttons.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any control is created.
            Application.EnableVisualStyles();

            // Turn off weird wordwrap text rendering bug.
            Application.SetCompatibleTextRenderingDefault(false);

            // Application.SetCompatibleTextRenderingDefault above must run before the first window
            // is created, or it throws InvalidOperationException.
            Application.Run(new FormRestore());
        }
    }
}

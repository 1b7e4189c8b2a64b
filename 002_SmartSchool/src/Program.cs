/*
 * Starts the installer's dialog.
 */
using System;
using System.Windows.Forms;
namespace SmartSchool {
    internal static class Program {
        /// <summary>
        /// Windows Forms requires a single-threaded apartment on its UI thread.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            // Blocks until the installer form closes.
            Application.Run(new InstallerForm());
        }
    }
}

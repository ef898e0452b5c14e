/*
 * Starts the application: it enables visual styles, sets the save directory for calculation files,
 * then runs MainForm on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // the main program's save directory for calc files
            geosuite.Program.SetDirSettings();
            Application.Run(new MainForm(true));
        }
    }
}

using System;
using System.Windows.Forms;

namespace SyveNor
{
    static class Program
    {
        /// <summary>
        /// Opens the main window; the optional argument is the file to show.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
        }
    }
}

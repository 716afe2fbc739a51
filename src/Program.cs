using System;
using System.Windows.Forms;

namespace VideoConVerterApp
{
    internal static class Program
    {
        /// <summary>
        /// Loads the release information and the user settings, runs the main window and writes
        /// the settings back at exit.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ProjectInfoManager.Load(Application.StartupPath);
            Application.Run(new MainForm());
            ProjectInfoManager.SysSetInfo.Save();
        }
    }
}

using System;
using System.Windows.Forms;

namespace ADAccountTracker
{
internal static class Program
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        // Text rendering must be set before the first window is created, or it throws.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new FormStartup());
    }
}
}

using System;
using System.Windows.Forms;

namespace ADAccountTracker
{
internal static class Program
{
    /// <summary>The main window, once it is open.</summary>
    internal static FormStartup defaultForm;

    /// <summary>Keeps the configuration page last shown (the main window).</summary>
    internal static FormStartup configTemp;

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
        // mono-service runs this entry point with "--service": the monitoring service, no window.
        if (Array.IndexOf(args, "--service") >= 0)
        {
            AccountTrackingMonitor.Run();
            return;
        }
        // Text rendering must be set before the first window is created, or it throws.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new FormStartup());
    }
}
}

/*
 * Gives the service window a fixed text and background colour for each state of the monitoring
 * service, and holds that service's name.
 */
namespace ADAccountTracker.Core
{
    public static class Config
    {
        /// <summary>The monitoring service's states as the service window shows them.</summary>
        public const string SERVICE_STOPPED = "Stopped";
        public const string SERVICE_RUNNING = "Running";
        public const string SERVICE_STARTING = "Starting...";
        public const string SERVICE_STOPPING = "Stopping...";
        /// <summary>
        /// The colours follow the state texts above; starting and stopping share Khaki, and the
        /// not-installed colour has no matching text here.
        /// </summary>
        public static readonly System.Drawing.Color SERVICE_STOPPED_COLOR = System.Drawing.Color.LightCoral;
        public static readonly System.Drawing.Color SERVICE_RUNNING_COLOR = System.Drawing.Color.LightGreen;
        public static readonly System.Drawing.Color SERVICE_STARTING_COLOR = System.Drawing.Color.Khaki;
        public static readonly System.Drawing.Color SERVICE_STOPPING_COLOR = System.Drawing.Color.Khaki;
        public static readonly System.Drawing.Color SERVICE_NOTINSTALLED_COLOR = System.Drawing.Color.LightGray;

        /// <summary>The program's monitoring service, which runs the schedules.</summary>
        public static class AccountTrackingMonitor
        {
            public const string ServiceName = "AccountTrackingMonitor";
        }
    }
}

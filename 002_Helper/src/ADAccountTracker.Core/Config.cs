namespace ADAccountTracker.Core
{
    public static class Config
    {
        /// <summary>The program's monitoring service, which runs the schedules.</summary>
        public static class AccountTrackingMonitor
        {
            public const string ServiceName = "AccountTrackingMonitor";
        }
    }
}

namespace GeneralLib.Install
{
    /// <summary>The state of the program's monitoring service.</summary>
    public enum ServiceState
    {
        Running,
        Stopped,
        Paused,
        StartPending,
        StopPending,
        ContinuePending,
        PausePending,
        Uninstalled,
        Error,
        Started,
        Journal
    }
}

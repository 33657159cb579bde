namespace GeneralLib.Install
{
    /// <summary>The state of the program's monitoring service; a running service has also started.</summary>
    public enum ServiceState
    {
        Running,
        Started = Running,
        Stopped,
        Paused,
        StartPending,
        StopPending,
        ContinuePending,
        PausePending,
        Uninstalled,
        Error,
        Journal
    }
}

namespace ActiveDirectoryCore.ActiveDirectoryCore
{
    /// <summary>The days a schedule runs on, as flags; larger values decode first.</summary>
    public enum eWeek
    {
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Sunday = 32,
        Saturday = 64,
        EveryDayExcludeWeekEnd = 128,
        EveryDay = 256
    }

    /// <summary>The modules a schedule window runs.</summary>
    public enum EPolicy
    {
        Recipients
    }
}

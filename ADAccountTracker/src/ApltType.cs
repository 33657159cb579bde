namespace ADAccountTracker
{
    /// <summary>The forest's functional level, as the directory gives it; Undefined when it cannot be read.</summary>
    public enum ApltType
    {
        Undefined = -1,
        Windows2000 = 0,
        Windows2003Interim = 1,
        Windows2003 = 2,
        Windows2008 = 3,
        Windows2008R2 = 4,
        Windows2012 = 5,
        Windows2012R2 = 6,
        Windows2016 = 7
    }
}

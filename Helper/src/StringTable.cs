using System;

namespace Helper
{
    /// <summary>
    /// The encrypted string table behind ADReportUtilNew's strings. The table is not part of the
    /// source, so every lookup fails.
    /// </summary>
    internal static class StringTable
    {
        public static string Get(int id)
        {
            throw new NotSupportedException("String " + id + " of ADReportUtilNew: the string table is not part of the source.");
        }
    }
}

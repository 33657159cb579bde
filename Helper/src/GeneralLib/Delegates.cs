using System.Collections.Generic;

namespace GeneralLib
{
    /// <summary>Reports a line of progress text.</summary>
    public delegate void ProgressDelegate(string message);

    /// <summary>Hands on one report row with the total row count (-1 when not known yet).</summary>
    public delegate void AddRecordDelegate(List<string> row, int count);
}

using System;

namespace IADAccountTracker
{
    /// <summary>General functions and flags shared by the screens.</summary>
    public static class GF
    {
        /// <summary>Set when a setting the home screen shows has changed; the main window then builds the home screen anew.</summary>
        public static bool NeedRefresh { get; set; }

        /// <summary>1 for a true setting value (true, yes, on or a non-zero number), else 0.</summary>
        public static int IsTrue(string value)
        {
            string v = (value ?? string.Empty).Trim();
            int number;
            if (int.TryParse(v, out number)) return number != 0 ? 1 : 0;
            return v.Equals("true", StringComparison.OrdinalIgnoreCase) || v.Equals("yes", StringComparison.OrdinalIgnoreCase) || v.Equals("on", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
        }
    }
}

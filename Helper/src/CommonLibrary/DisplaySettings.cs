using IADAccountTracker;

namespace CommonLibrary
{
    /// <summary>How the report screen shows itself: whether rows offer their actions (right-click menu and action strip).</summary>
    public class DisplaySettings
    {
        public const string RightClickActionsKey = "isRightClickActions";

        public bool isRightClickActions { get; set; }

        public DisplaySettings()
        {
            string value = Settings.ReadString(RightClickActionsKey);
            isRightClickActions = value == string.Empty || GF.IsTrue(value) != 0;
        }
    }

    /// <summary>What a double-click on a report row opens: "Properties", "Account Control" or "Reset Password".</summary>
    public static class PropertiesPage
    {
        public const string DoubleClickPrefKey = "DoubleClickPref";

        public static string GetDoubleClickPref()
        {
            string value = Settings.ReadString(DoubleClickPrefKey);
            return value == string.Empty ? "Properties" : value;
        }
    }
}

using Microsoft.Win32;

namespace GeneralLib
{
    public static class GlbConstants
    {
        public const string ApplicationName = CommonLibrary.CommonVariables.ApplicationName;

        /// <summary>The administrator's alert message when none is given.</summary>
        public const string globalDefinedValue = "The accounts and passwords below expire soon. Their owners have been notified.";
    }

    /// <summary>The areas of the program, and the page shown in each.</summary>
    public enum SavePageKey
    {
        Adobjpage,
        Schdpage,
        ReportPage,
        ADObjTrackerNAD,
        ADObjTrackerNewCPA,
        ADObjLogManagementNA
    }

    public static class FormManager
    {
        public static readonly RegistryPages GblRegManage = new RegistryPages();
    }

    /// <summary>The page last shown in each area, kept in the user's registry.</summary>
    public class RegistryPages
    {
        public void SavePage(SavePageKey area, SavePageKey page)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\ADAccountTracker\Pages"))
                key.SetValue(area.ToString(), page.ToString());
        }
    }
}

using GeneralLib;

namespace CommonLibrary
{
    /// <summary>The settings of the session: the scope the screens work in (null: the machine's own domain).</summary>
    public static class CurrentSettings
    {
        public static ScopeManagement currentScopeMgmt { get; set; }

        /// <summary>The name the scope's saved settings are kept under.</summary>
        public static string _currentScope { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using GeneralLib;
using GeneralLib.DesktopControls;

namespace CommonLibrary
{
    /// <summary>The settings of the session: the scope the screens work in (null: the machine's own domain).</summary>
    public static class CurrentSettings
    {
        public static ScopeManagement currentScopeMgmt { get; set; }

        /// <summary>The name the scope's saved settings are kept under.</summary>
        public static string _currentScope { get; set; }

        /// <summary>The DNS name of the machine's own domain.</summary>
        public static string LocalDomainName { get; set; }

        /// <summary>The DNS name of the domain the screens work in.</summary>
        public static string CurrentDomainName
        {
            get { return currentScopeMgmt == null ? LocalDomainName : currentScopeMgmt.DomainName; }
        }

        /// <summary>The mail server of the current scope.</summary>
        public static MailServerConfiguration MailServerSettings
        {
            get { return MailServerConfiguration.Load(_currentScope); }
        }

        /// <summary>The reports by their display names.</summary>
        public static Dictionary<AvailableFilters, string> AvailableTabPages
        {
            get { return Enum.GetValues(typeof(AvailableFilters)).Cast<AvailableFilters>().ToDictionary(f => f, f => f.ToString().Replace('_', ' ')); }
        }

        public static Dictionary<ObjectType, string> GetObjectTypesWithDisplayNames
        {
            get { return Enum.GetValues(typeof(ObjectType)).Cast<ObjectType>().ToDictionary(t => t, t => t.ToString()); }
        }

        /// <summary>One line that says which report ran on which objects, with its argument.</summary>
        public static string GetReportDescription(AvailableFilters filter, ObjectType objType, object args)
        {
            string arg = args is object[] ? string.Join(", ", ((object[])args).Select(a => Convert.ToString(a))) : Convert.ToString(args);
            return string.Format("{0} report of {1} objects{2}", AvailableTabPages[filter], GetObjectTypesWithDisplayNames[objType], string.IsNullOrEmpty(arg) ? string.Empty : " (" + arg + ")");
        }
    }
}

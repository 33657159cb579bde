using System;
using System.Collections.Generic;
using System.Linq;

namespace GeneralLib
{
    /// <summary>The scope definitions to save and the progress they report to.</summary>
    public class SaveScopeWithProgress
    {
        public List<ScopeType> ScopeDefinition { get; set; }
        public ProgressDelegate Progress { get; set; }
    }

    public static class ADSearch
    {
        /// <summary>
        /// Makes the managed scopes the given definitions, in their order: each is checked against
        /// its domain with the credentials saved for it (or for its domain), and the reason is
        /// reported when it does not answer; a definition not yet managed is added with those
        /// credentials, and a managed scope no longer listed is removed.
        /// </summary>
        public static void SetScopeDefitinition(List<ScopeType> definitions, ProgressDelegate progress)
        {
            var settings = DomainSettings.Load();
            var scopes = new List<ScopeManagement>();
            foreach (var definition in definitions)
            {
                var known = settings.Scopes.Find(s => string.Equals(s.Scope, definition.Scope, StringComparison.OrdinalIgnoreCase));
                var sameDomain = settings.Scopes.Find(s => string.Equals(s.DomainName, definition.DomainName, StringComparison.OrdinalIgnoreCase)) ?? new ScopeManagement();
                var scope = known ?? new ScopeManagement { DomainName = definition.DomainName, Scope = definition.Scope, ConnectedDC = sameDomain.ConnectedDC, Username = sameDomain.Username, Password = sameDomain.Password };
                progress(string.Format("Checking {0}...", scope.Scope));
                string message, connectedDC;
                if (Helper.ServiceHelpUtil.CheckScopeStatus(scope, out message, out connectedDC))
                    scope.ConnectedDC = connectedDC;
                progress(string.Format("{0}: {1}", scope.Scope, message));
                scopes.Add(scope);
            }
            settings.Scopes = scopes;
            settings.Save();
            progress(string.Format("{0} scope(s) saved.", scopes.Count));
        }
    }
}

/*
 * Loads and saves the managed scope list as one XML file. Each Scope element holds a scope's
 * domain, DN, connected DC, user name and password; the password is decrypted on Load and
 * encrypted again on Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CommonLibrary;

namespace GeneralLib
{
    /// <summary>The managed domains and scopes, saved as Domains.xml in the data folder.</summary>
    public class DomainSettings
    {
        /// <summary>The scopes known to this run of the program, by their DN.</summary>
        public static IDictionary<string, ScopeManagement> ConfiguredScopes { get; } = new Dictionary<string, ScopeManagement>(StringComparer.OrdinalIgnoreCase);

        public List<ScopeManagement> Scopes { get; set; } = new List<ScopeManagement>();

        private static string FilePath { get { return Path.Combine(CommonVariables.DataFolder, "Domains.xml"); } }

        public static DomainSettings Load()
        {
            var settings = new DomainSettings();
            // With no file yet, the result has an empty scope list, not null.
            if (!File.Exists(FilePath)) return settings;
            // A missing attribute reads as null, while a missing or empty Password reads as an
            // empty string.
            settings.Scopes = XElement.Load(FilePath).Elements("Scope").Select(e => new ScopeManagement
            {
                DomainName = (string)e.Attribute("DomainName"),
                Scope = (string)e.Attribute("Scope"),
                ConnectedDC = (string)e.Attribute("ConnectedDC"),
                Username = (string)e.Attribute("Username"),
                Password = PasswordUtil.PasswordUtils.GetDecryptedPasswordString((string)e.Attribute("Password")),
            }).ToList();
            return settings;
        }

        public void Save()
        {
            // Overwrites the whole file with the current list. Null fields are written as empty
            // strings, so they load back as empty rather than null, and the password gets a new IV
            // on each save.
            new XElement("Domains", Scopes.Select(s => new XElement("Scope",
                new XAttribute("DomainName", s.DomainName ?? string.Empty), new XAttribute("Scope", s.Scope ?? string.Empty),
                new XAttribute("ConnectedDC", s.ConnectedDC ?? string.Empty), new XAttribute("Username", s.Username ?? string.Empty),
                new XAttribute("Password", PasswordUtil.PasswordUtils.GetEncryptPasswordString(s.Password ?? string.Empty))))).Save(FilePath);
        }
    }
}

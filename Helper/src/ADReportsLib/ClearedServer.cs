using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommonLibrary;

namespace ADReportsLib
{
    public static class constants
    {
        public const string ClearedServersKey = "ClearedServers";
        public static readonly string objNL = Environment.NewLine;
        public const string APP_TITLE = CommonVariables.ApplicationName;

        /// <summary>The controllers found answering at the last load, as "domain DN|server" entries (kept in the settings).</summary>
        public static object GetClearedServer()
        {
            return Settings.ReadString(ClearedServersKey).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public static class ClearedServer
    {
        /// <summary>The "domain DN|server" rows grouped by domain: domain DN to its servers, comma separated.</summary>
        public static Dictionary<string, string> GetTableAsDictionary(DataTable entries)
        {
            return entries.Rows.Cast<DataRow>().Select(r => r[0].ToString().Split('|')).Where(p => p.Length == 2)
                .GroupBy(p => p[0]).ToDictionary(g => g.Key, g => string.Join(",", g.Select(p => p[1])));
        }
    }

    /// <summary>The domains and, by the same index, their servers.</summary>
    public class Groups
    {
        private readonly List<string> domains;

        public Groups(Dictionary<string, string> serversByDomain)
        {
            domains = serversByDomain.Keys.ToList();
            Servers = domains.Select(d => serversByDomain[d].Split(',').ToList()).ToList();
        }

        public List<string> Errors { get; set; }
        public List<List<string>> Servers { get; private set; }
        public int Count { get { return domains.Count; } }

        public string GetDomainPath(int index)
        {
            return domains[index];
        }
    }

    /// <summary>Where a server's node points: the domain, the server's name in it, and the kind of tree.</summary>
    public class UnclearedServerPath
    {
        public string DistinguishedName { get; set; }
        public string RelativeName { get; set; }
        public string TreePath { get; set; }
    }
}

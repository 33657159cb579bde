using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Xml.Linq;
using GeneralLib;
using GeneralLib.DesktopControls;
using Helper;

namespace CommonLibrary
{
    public delegate void UpdateDashBoard(DashBoardData data);

    /// <summary>
    /// Dashboard counts: a titled block of named values for one object type (DashBoadUpdater), and the
    /// enabled, disabled and stale accounts of computers and users for the home screen's charts.
    /// </summary>
    public class DashBoardData
    {
        public string Title { get; set; }
        public ObjectType ObjType { get; set; }
        public IDictionary<string, int> Values { get; } = new Dictionary<string, int>();

        public int CompEnabled { get; set; }
        public int CompDisabled { get; set; }
        public int CompStale { get; set; }
        public int CompTotal { get; set; }
        public int UserEnabled { get; set; }
        public int UserDisabled { get; set; }
        public int UserStale { get; set; }
        public int UserTotal { get; set; }

        /// <summary>
        /// Counts the computer and user accounts of the current scope. Disabled accounts have the
        /// disabled flag; stale ones are enabled accounts whose last logon is older than
        /// DashBoadUpdater's inactivity threshold; the enabled slice is the rest, so the three add up
        /// to the total.
        /// </summary>
        public static DashBoardData GenerateDashBoardData(ProgressDelegate progress)
        {
            var data = new DashBoardData();
            var scope = CurrentSettings.currentScopeMgmt;
            using (var entry = scope == null ? System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry(string.Format("LDAP://{0}/{1}", scope.ConnectedDC, scope.Scope), scope.Username, scope.Password))
            {
                progress("Counting computers...");
                data.CompTotal = DashBoadUpdater.GetObjectsCount(entry, "(objectCategory=Computer)", false);
                data.CompDisabled = DashBoadUpdater.GetObjectsCount(entry, "(&(objectCategory=Computer)(userAccountControl:1.2.840.113556.1.4.803:=2))", false);
                progress("Counting stale computers...");
                data.CompStale = DashBoadUpdater.GetInactiveUserCount(ObjectType.Computer, entry);
                data.CompEnabled = data.CompTotal - data.CompDisabled - data.CompStale;
                progress("Counting users...");
                data.UserTotal = DashBoadUpdater.GetObjectsCount(entry, "(objectCategory=User)", false);
                data.UserDisabled = DashBoadUpdater.GetObjectsCount(entry, "(&(objectCategory=User)(userAccountControl:1.2.840.113556.1.4.803:=2))", false);
                progress("Counting stale users...");
                data.UserStale = DashBoadUpdater.GetInactiveUserCount(ObjectType.User, entry);
                data.UserEnabled = data.UserTotal - data.UserDisabled - data.UserStale;
            }
            progress(string.Empty);
            return data;
        }
    }

    /// <summary>The dashboard blocks of the last update, saved as DashBoard.xml in the data folder.</summary>
    public class DashBoardManager
    {
        public List<DashBoardData> dashData = new List<DashBoardData>();
        public DateTime LastUpdated { get; set; }

        public void SetDashData()
        {
            var root = new XElement("DashBoard", new XAttribute("LastUpdated", LastUpdated));
            foreach (var block in dashData)
            {
                var element = new XElement("Data", new XAttribute("Title", block.Title ?? string.Empty), new XAttribute("ObjType", block.ObjType));
                foreach (var value in block.Values) element.Add(new XElement("Value", new XAttribute("Name", value.Key), value.Value));
                root.Add(element);
            }
            root.Save(Path.Combine(CommonVariables.DataFolder, "DashBoard.xml"));
        }
    }
}

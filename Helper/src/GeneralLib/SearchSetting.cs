using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CommonLibrary;
using GeneralLib.DesktopControls;

namespace GeneralLib
{
    /// <summary>How a search condition matches an attribute; a condition may combine several.</summary>
    [Flags]
    public enum SearchMode
    {
        Equal = 1,
        StartWith = 2,
        EndWith = 4,
        Include = 8,
        Exclude = 16
    }

    /// <summary>
    /// The object picker's search for one object type: conditions on attributes (all of them, or any),
    /// and the attributes each found object shows, in order, by LDAP name with their display names.
    /// </summary>
    public class ObjTypeSearchSetting
    {
        public ObjectType objType;
        public bool isNeedAnd = true;
        public Dictionary<string, int> propertyWidSearchMode = new Dictionary<string, int>();
        public Dictionary<string, string> propColList = new Dictionary<string, string>();
    }

    /// <summary>The search settings of every object type for one scope, saved in the data folder.</summary>
    public class SearchSetting
    {
        public Dictionary<ObjectType, ObjTypeSearchSetting> searchPars = new Dictionary<ObjectType, ObjTypeSearchSetting>();

        private static string FilePath(string scope)
        {
            return Path.Combine(CommonVariables.DataFolder, "Search", CommonVariables.ScopeFileName(scope) + ".xml");
        }

        /// <summary>The saved settings of the scope; an object type never saved lists its name and DN.</summary>
        public static SearchSetting Load(string scope)
        {
            var setting = new SearchSetting();
            foreach (var type in new[] { ObjectType.User, ObjectType.Computer, ObjectType.Group, ObjectType.Contact })
            {
                setting.searchPars[type] = new ObjTypeSearchSetting { objType = type, propColList = { { "name", "Name" }, { "distinguishedName", "Distinguished Name" } } };
            }
            if (!File.Exists(FilePath(scope))) return setting;
            foreach (var e in XElement.Load(FilePath(scope)).Elements("ObjType"))
            {
                var type = (ObjectType)Enum.Parse(typeof(ObjectType), (string)e.Attribute("Type"));
                setting.searchPars[type] = new ObjTypeSearchSetting
                {
                    objType = type,
                    isNeedAnd = (bool)e.Attribute("All"),
                    propertyWidSearchMode = e.Elements("Condition").ToDictionary(c => (string)c.Attribute("Name"), c => (int)c.Attribute("Mode")),
                    propColList = e.Elements("Column").ToDictionary(c => (string)c.Attribute("Name"), c => (string)c.Attribute("Display")),
                };
            }
            return setting;
        }

        public void Save(string scope)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath(scope)));
            new XElement("Search", searchPars.Values.Select(s => new XElement("ObjType", new XAttribute("Type", s.objType), new XAttribute("All", s.isNeedAnd),
                s.propertyWidSearchMode.Select(c => new XElement("Condition", new XAttribute("Name", c.Key), new XAttribute("Mode", c.Value))),
                s.propColList.Select(c => new XElement("Column", new XAttribute("Name", c.Key), new XAttribute("Display", c.Value ?? string.Empty)))))).Save(FilePath(scope));
        }
    }
}

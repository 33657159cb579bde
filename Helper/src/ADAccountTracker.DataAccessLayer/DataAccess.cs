using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ADAccountTracker.Business.ObjectHelpers;
using CommonLibrary;

namespace ADAccountTracker.DataAccessLayer
{
    /// <summary>
    /// The schedules list's XML store in the data folder, one "Schedules" element a schedule, with a separate store for
    /// test mode, and the audit archive beside them.
    /// </summary>
    public class DataAccess
    {
        public XElement Data { get; } = Load(false);
        public XElement DataTest { get; } = Load(true);

        private static string FilePath(bool testMode)
        {
            return Path.Combine(CommonVariables.DataFolder, testMode ? "Schedules_Test.xml" : "Schedules.xml");
        }

        private static XElement Load(bool testMode)
        {
            return File.Exists(FilePath(testMode)) ? XElement.Load(FilePath(testMode)) : new XElement("Data");
        }

        /// <summary>Writes the store after the element whose key attribute has that value changed.</summary>
        public void UpdateXmlTable(string table, string keyAttribute, string keyValue)
        {
            SaveXmlTable(table);
        }

        public void UpdateXmlTable_Test(string table, string keyAttribute, string keyValue)
        {
            SaveXmlTable_Test(table);
        }

        public void SaveXmlTable(string table)
        {
            Data.Save(FilePath(false));
        }

        public void SaveXmlTable_Test(string table)
        {
            DataTest.Save(FilePath(true));
        }

        /// <summary>The schedules of the store (the test store in test mode).</summary>
        public Alerts FillXmlList_Schedules(bool testMode)
        {
            var alerts = new Alerts();
            foreach (var e in (testMode ? DataTest : Data).Elements("Schedules"))
            {
                Func<string, string> text = name => (string)e.Attribute(name) ?? string.Empty;
                Func<string, int> number = name => (int)Convert.ToDecimal(text(name) == string.Empty ? "0" : text(name));
                alerts.Add(new Alert
                {
                    Name = text("name"), Email = text("email"), DaysMin = number("daysmin"), DaysMax = e.Attribute("daysmax") == null ? (int?)null : number("daysmax"),
                    Frequency = number("frequency"), Occurs = number("occurs"), Hour = number("hour"), Minute = number("minute"), SendNow = text("sendnow") == "true",
                    Recipients = text("recipients"), EmailMessage = text("message"), Query = number("query"), OU = text("OU"), UserStatus = number("userstatus"), ExcludeUsers = text("excludeusers"),
                });
            }
            return alerts;
        }

        /// <summary>Adds the change, with its time, to the audit archive.</summary>
        public void ArchiveAudit(Audit audit)
        {
            File.AppendAllText(Path.Combine(CommonVariables.DataFolder, "Audit.log"), string.Format("{0:u}\t{1}\t{2}{3}", DateTime.Now, audit.Action, audit.Parameters, Environment.NewLine));
        }
    }
}

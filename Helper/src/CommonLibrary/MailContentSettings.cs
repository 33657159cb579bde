using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BELLARIAExportLib;

namespace CommonLibrary
{
    /// <summary>The notice an action mails to the object it changed: whether it is sent, the object's address attribute, its subject and body.</summary>
    public class MailContent
    {
        public bool Send { get; set; }
        public string MailAttribute { get; set; } = "mail";
        public string Subject { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
    }

    /// <summary>The mails of a scope: the notice of each action and the export a mailed report is written with, saved in the data folder.</summary>
    public class MailContentSettings
    {
        public ExportParameter ExportParameter { get; set; } = new ExportParameter();
        public Dictionary<ADAction, MailContent> Notices { get; } = new Dictionary<ADAction, MailContent>();

        /// <summary>Whether the administrator gets a copy of each notice, and at which addresses (separated by ";" or ",").</summary>
        public bool EnableAdminNotification { get; set; }
        public string AdminRecipientValue { get; set; } = string.Empty;

        /// <summary>The container that moved objects go to.</summary>
        public string DefContainerPath { get; set; } = string.Empty;

        private bool loadedGlobal;
        private string loadedScope;

        private static string FilePath(bool global, string scope)
        {
            return Path.Combine(CommonVariables.DataFolder, "MailContent", CommonVariables.ScopeFileName(global ? null : scope) + ".xml");
        }

        /// <summary>The saved mail settings of the scope (or of all scopes); a scope with none uses the global ones, and an action with none sends no notice.</summary>
        public static MailContentSettings Load(bool global, string scope)
        {
            var settings = new MailContentSettings { loadedGlobal = global, loadedScope = scope };
            foreach (ADAction action in Enum.GetValues(typeof(ADAction))) settings.Notices[action] = new MailContent();
            string path = FilePath(global, scope);
            if (!File.Exists(path)) path = FilePath(true, null);
            if (!File.Exists(path)) return settings;
            var root = XElement.Load(path);
            settings.ExportParameter.FileType = (FileFormat)Enum.Parse(typeof(FileFormat), (string)root.Attribute("FileType") ?? "CSV");
            settings.EnableAdminNotification = (bool?)root.Attribute("EnableAdminNotification") ?? false;
            settings.AdminRecipientValue = (string)root.Attribute("AdminRecipientValue") ?? string.Empty;
            settings.DefContainerPath = (string)root.Attribute("DefContainerPath") ?? string.Empty;
            foreach (var e in root.Elements("Notice"))
            {
                settings.Notices[(ADAction)Enum.Parse(typeof(ADAction), (string)e.Attribute("Action"))] = new MailContent
                {
                    Send = (bool)e.Attribute("Send"),
                    MailAttribute = (string)e.Attribute("MailAttribute"),
                    Subject = (string)e.Element("Subject"),
                    Body = (string)e.Element("Body"),
                };
            }
            return settings;
        }

        public void Save(bool global, string scope)
        {
            string path = FilePath(global, scope);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XElement("MailContent", new XAttribute("FileType", ExportParameter.FileType), new XAttribute("EnableAdminNotification", EnableAdminNotification),
                new XAttribute("AdminRecipientValue", AdminRecipientValue ?? string.Empty), new XAttribute("DefContainerPath", DefContainerPath ?? string.Empty),
                Notices.Select(n => new XElement("Notice", new XAttribute("Action", n.Key), new XAttribute("Send", n.Value.Send), new XAttribute("MailAttribute", n.Value.MailAttribute ?? string.Empty),
                    new XElement("Subject", n.Value.Subject ?? string.Empty), new XElement("Body", n.Value.Body ?? string.Empty)))).Save(path);
        }

        /// <summary>Saves where the settings were loaded from, with the notices saved there since (a body that the mail content editor wrote).</summary>
        public void Save()
        {
            foreach (var notice in Load(loadedGlobal, loadedScope).Notices)
                Notices[notice.Key] = notice.Value;
            Save(loadedGlobal, loadedScope);
        }

        /// <summary>The notice of an action as ADActionUtil takes it: [0] send, [1] address attribute, [3] subject, [4] body.</summary>
        public object[] GetNotifyArgs(ADAction action)
        {
            var notice = Notices[action];
            return new object[] { notice.Send, notice.MailAttribute, null, notice.Subject, notice.Body };
        }
    }
}

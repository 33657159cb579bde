using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GeneralLib.DesktopControls;

namespace CommonLibrary
{
    /// <summary>
    /// A line of a notice's body, or the body itself as a list of lines. A line's Content is its text, then its
    /// bold and quoted flags, each after "*iic*"; a line with "%" in it holds a macro.
    /// </summary>
    public class MailContentPars : IEnumerable<MailContentPars>
    {
        private const string Separator = "*iic*";
        private readonly List<MailContentPars> lines = new List<MailContentPars>();

        public string Content { get; set; }
        public bool IsBold { get; set; }
        public bool IsQuoted { get; set; }
        public bool IsMacro { get; set; }

        /// <summary>The line's text, without its flags.</summary>
        public string Text
        {
            get { return (Content ?? string.Empty).Split(new[] { Separator }, StringSplitOptions.None)[0]; }
        }

        public MailContentPars(string content)
        {
            Content = content ?? string.Empty;
            string[] parts = Content.Split(new[] { Separator }, StringSplitOptions.None);
            IsBold = parts.Length > 1 && parts[1] == bool.TrueString;
            IsQuoted = parts.Length > 2 && parts[2] == bool.TrueString;
            IsMacro = parts[0].Contains("%");
        }

        public MailContentPars(ObservableCollection<MailContentPars> lines)
        {
            this.lines.AddRange(lines);
        }

        private MailContentPars()
        {
        }

        private static string FilePath(ObjectType objType, ADAction action)
        {
            return Path.Combine(CommonVariables.DataFolder, "MailContent", "Lines", objType + "_" + action + ".xml");
        }

        /// <summary>The line as the notice body holds it: a quoted line in quotes.</summary>
        private string BodyLine
        {
            get { return IsQuoted ? "\"" + Text + "\"" : Text; }
        }

        /// <summary>
        /// The body of the action's notice: the lines of the notice body that the Notifications page keeps for the
        /// current scope, each with the flags of the line saved here whose text is unchanged.
        /// </summary>
        public static MailContentPars Load(ObjectType objType, ADAction action)
        {
            var body = new MailContentPars();
            string path = FilePath(objType, action);
            var saved = File.Exists(path) ? XElement.Load(path).Elements("Line").Select(l => new MailContentPars(l.Value)).ToList() : new List<MailContentPars>();
            foreach (string line in BodyLines(MailContentSettings.Load(false, CurrentSettings._currentScope).Notices[action].Body))
                body.lines.Add(new MailContentPars(saved.FirstOrDefault(l => l.BodyLine == line)?.Content ?? line));
            return body;
        }

        private static IEnumerable<string> BodyLines(string body)
        {
            return body == string.Empty ? new string[0] : body.Replace("\r\n", "\n").Split('\n');
        }

        /// <summary>Saves the lines, and writes them as the notice body that the helper sends: quoted lines in quotes.</summary>
        public void Save(ObjectType objType, ADAction action)
        {
            string path = FilePath(objType, action);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XElement("Lines", lines.Select(l => new XElement("Line", l.Content))).Save(path);
            var settings = MailContentSettings.Load(false, CurrentSettings._currentScope);
            settings.Notices[action].Body = string.Join(Environment.NewLine, lines.Select(l => l.BodyLine));
            settings.Save(false, CurrentSettings._currentScope);
        }

        public MailContentPars this[int index]
        {
            get { return lines[index]; }
        }

        public int FindIndex(Predicate<MailContentPars> match)
        {
            return lines.FindIndex(match);
        }

        public void Clear()
        {
            lines.Clear();
        }

        public void Add(MailContentPars line)
        {
            lines.Add(line);
        }

        /// <summary>Trims each line's text and drops the blank lines at the end, so that two bodies compare by what they say.</summary>
        public void Atomize()
        {
            foreach (var line in lines)
                line.Content = line.Content.Trim();
            while (lines.Count > 0 && lines[lines.Count - 1].Content == string.Empty)
                lines.RemoveAt(lines.Count - 1);
        }

        public override bool Equals(object obj)
        {
            var other = obj as MailContentPars;
            return other != null && other.lines.Select(l => l.Content).SequenceEqual(lines.Select(l => l.Content)) && (lines.Count > 0 || other.Content == Content);
        }

        public override int GetHashCode()
        {
            return lines.Count;
        }

        public IEnumerator<MailContentPars> GetEnumerator()
        {
            return lines.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class MailContentParsVector
    {
        /// <summary>The lines that differ between the two bodies: "- " the stored line, "+ " the current one, with their flags.</summary>
        public static string Diff(MailContentPars current, MailContentPars stored)
        {
            Func<MailContentPars, string> describe = l => l.Text + (l.IsBold ? " [bold]" : string.Empty) + (l.IsQuoted ? " [quoted]" : string.Empty);
            var now = current.Select(describe).ToList();
            var before = stored.Select(describe).ToList();
            var diff = new List<string>();
            for (int i = 0; i < Math.Max(now.Count, before.Count); i++)
            {
                string a = i < before.Count ? before[i] : null, b = i < now.Count ? now[i] : null;
                if (a == b)
                    continue;
                if (a != null)
                    diff.Add("- " + a);
                if (b != null)
                    diff.Add("+ " + b);
            }
            return string.Join(Environment.NewLine, diff);
        }
    }

    /// <summary>The design of an action's mail in one language: its lines, kept per language in the data folder.</summary>
    public class MailContentMgmt
    {
        public string CultureName { get; private set; }
        public List<string> Lines { get; private set; } = new List<string>();

        private static string FilePath(ADAction action, string language)
        {
            return Path.Combine(CommonVariables.DataFolder, "MailContent", "Design", action + "_" + language.ToLowerInvariant() + ".txt");
        }

        /// <summary>The design kept for the language of the culture at that index of the specific cultures, else the action's user notice.</summary>
        public void Load(ADAction action, int languageIndex)
        {
            var culture = CultureInfo.GetCultures(CultureTypes.SpecificCultures)[languageIndex];
            CultureName = culture.Name;
            string path = FilePath(action, culture.TwoLetterISOLanguageName);
            Lines = File.Exists(path) ? File.ReadAllLines(path).Skip(1).ToList() : MailContentPars.Load(ObjectType.User, action).Select(l => l.Content).ToList();
        }

        /// <summary>Keeps the design as the one of the language, with the culture's name on its first line.</summary>
        public void Save(ADAction action, string lang, string cultureName)
        {
            string path = FilePath(action, lang);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, new[] { cultureName }.Concat(Lines));
        }
    }

    /// <summary>Which lines of the account-expiration mail are bold, and the group whose members get it.</summary>
    public class MailCPSettings : ScheduleXml<MailCPSettings>
    {
        public bool CountIso { get; set; }
        public bool CountOther { get; set; }
        public bool CountSkjulproc { get; set; }
        public bool CountVipProc { get; set; }
        public string Cimembergroup { get; set; }

        private static string FilePath
        {
            get { return Path.Combine(CommonVariables.DataFolder, "MailContent", "AccountExpiration.xml"); }
        }

        public static MailCPSettings Load()
        {
            return LoadFile(FilePath, () => new MailCPSettings());
        }

        public void Save()
        {
            SaveFile(FilePath);
        }
    }

    /// <summary>Where disabled computers are moved to.</summary>
    public class CIMgmtExchange : ScheduleXml<CIMgmtExchange>
    {
        public string DefaultContainer { get; set; }

        public static CIMgmtExchange Load()
        {
            return LoadFile(Path.Combine(CommonVariables.DataFolder, "MailContent", "Exchange.xml"), () => new CIMgmtExchange());
        }
    }

    /// <summary>The body of the certification mail: the lines of the OpenDoc notice.</summary>
    public class CertificationMailContentPars
    {
        public MailContentPars Lines { get; private set; }

        public void Load()
        {
            Lines = MailContentPars.Load(ObjectType.Certification, ADAction.OpenDoc);
        }
    }

    /// <summary>The mail settings of certifications, the global ones.</summary>
    public class CertificationMailContentSettings
    {
        public static CertificationMailContentSettings Default { get; } = new CertificationMailContentSettings();

        public MailContentSettings Settings { get; private set; } = MailContentSettings.Load(true, null);

        public void Save()
        {
            Settings.Save(true, null);
        }

        /// <summary>Reads the settings again, with the body of the lines given.</summary>
        public void Reload(CertificationMailContentPars pars)
        {
            Settings = MailContentSettings.Load(true, null);
            Settings.Notices[ADAction.OpenDoc].Body = string.Join(Environment.NewLine, pars.Lines.Select(l => l.Text));
        }
    }

    /// <summary>The sender and headers of certification mails: those of all notification mails.</summary>
    public class CertificationMailContentHeaderSettings
    {
        public static CertificationMailContentHeaderSettings Default { get; } = new CertificationMailContentHeaderSettings();

        public ADHelper.STMP.MailContentHeaderSettings Header { get; private set; } = ADHelper.STMP.MailContentHeaderSettings.Load();

        public void Save()
        {
            Header.Save();
        }

        public void Reload()
        {
            Header = ADHelper.STMP.MailContentHeaderSettings.Load();
        }
    }

    public static class Utility
    {
        /// <summary>True for one address of the form name@domain, with nothing around it.</summary>
        public static bool ValidateEmailAddress(string address)
        {
            try
            {
                return !string.IsNullOrWhiteSpace(address) && new System.Net.Mail.MailAddress(address).Address == address && address.Contains("@");
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public static bool HasValue(string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }

        public static string ReadFile(string path)
        {
            return File.ReadAllText(path);
        }
    }
}

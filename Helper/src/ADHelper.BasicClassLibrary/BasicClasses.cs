using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ADHelper.BasicClassLibrary
{
    public static class StringHelper
    {
        /// <summary>The parts of the text between the separators; empty parts at the end are dropped.</summary>
        public static string[] SplitString(string text, string separator)
        {
            var parts = (text ?? string.Empty).Split(new[] { separator }, StringSplitOptions.None).ToList();
            while (parts.Count > 1 && parts[parts.Count - 1] == string.Empty)
                parts.RemoveAt(parts.Count - 1);
            return parts.ToArray();
        }

        /// <summary>A colour written as hex digits (RRGGBB), with or without "#"; none gives Color.Empty.</summary>
        public static Color HexToColor(string hex)
        {
            return string.IsNullOrEmpty(hex) ? Color.Empty : ColorTranslator.FromHtml("#" + hex.TrimStart('#'));
        }
    }

    public static class VisualTreeHelper
    {
        /// <summary>The control of that type kept with a list cell, at that index among them; a cell with none is given one.</summary>
        public static Control FindControl(Type type, ListViewItem.ListViewSubItem cell, int index)
        {
            var controls = cell.Tag as List<Control>;
            if (controls == null)
                cell.Tag = controls = new List<Control>();
            var found = controls.Where(type.IsInstanceOfType).ToList();
            while (found.Count <= index)
            {
                var control = (Control)Activator.CreateInstance(type);
                controls.Add(control);
                found.Add(control);
            }
            return found[index];
        }
    }

    /// <summary>The settings of a look-up file: one "name=value" a line.</summary>
    public class SettingsProvider
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public SettingsProvider(string fileContent)
        {
            foreach (string line in (fileContent ?? string.Empty).Split('\n'))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                    values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }

        public string this[string name]
        {
            get { string value; return values.TryGetValue(name, out value) ? value : string.Empty; }
        }
    }

    /// <summary>Where the out-of-office notifier's look-up file sends moved objects: the container, and whether its child OUs count.</summary>
    public class OutOfOfficeTarget
    {
        public OutOfOfficeTarget(SettingsProvider settings)
        {
            DefContainerPath = settings["DefContainerPath"];
            IncludeChildOUs = settings["IncludeChildOUs"].Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        public string DefContainerPath { get; private set; }
        public bool IncludeChildOUs { get; private set; }
    }
}

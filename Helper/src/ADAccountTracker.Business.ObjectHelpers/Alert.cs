using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonLibrary;

namespace ADAccountTracker.Business.ObjectHelpers
{
    /// <summary>An alert schedule of the schedules list: who is mailed about which accounts, how often and when.</summary>
    public class Alert
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public int DaysMin { get; set; }
        public int? DaysMax { get; set; }
        public int Frequency { get; set; } = 1;
        public int Occurs { get; set; } = 1;
        public int Hour { get; set; }
        public int Minute { get; set; }
        public bool SendNow { get; set; }
        public string Recipients { get; set; }
        public string EmailMessage { get; set; }
        public int Query { get; set; }
        public string OU { get; set; }
        public int UserStatus { get; set; }
        public string ExcludeUsers { get; set; }

        public void Copy(Alert other)
        {
            foreach (var property in typeof(Alert).GetProperties())
                property.SetValue(this, property.GetValue(other, null), null);
        }
    }

    /// <summary>The alert schedules, in the order of the store.</summary>
    public class Alerts : IEnumerable<Alert>
    {
        private readonly List<Alert> alerts = new List<Alert>();

        public Alert Item(int index)
        {
            return alerts[index];
        }

        public void Add(Alert alert)
        {
            alerts.Add(alert);
        }

        public IEnumerator<Alert> GetEnumerator()
        {
            return alerts.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A change made to the schedules, for the audit archive.</summary>
    public class Audit
    {
        public string Action { get; set; }
        public string Parameters { get; set; }
    }

    /// <summary>The values of one store element, by attribute name, with the name it is shown under and the store it goes to.</summary>
    public class ELet
    {
        public string DisplayName { get; set; }
        public bool TestMode { get; set; }
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public void SetValue(string attribute, object value)
        {
            Values[attribute] = value;
        }
    }

    public static class schedule_logic
    {
        /// <summary>Writes the schedule file of the data folder: one line an alert, with when and how often it mails whom.</summary>
        public static void create_schedule_file(Alerts alerts)
        {
            File.WriteAllLines(Path.Combine(CommonVariables.DataFolder, "Schedules.txt"), alerts.Select(a => string.Join("\t", a.Name, string.Format("{0:00}:{1:00}", a.Hour, a.Minute), a.Frequency, a.Occurs, a.Recipients, a.Email)));
        }
    }

    public static class StringExtensions
    {
        /// <summary>The text without spaces at its ends, and with each run of spaces inside made one.</summary>
        public static string FullTrim(this string text)
        {
            return string.Join(" ", (text ?? string.Empty).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}

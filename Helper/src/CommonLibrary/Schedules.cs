using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using GeneralLib.SchedulerUtil;
using BELLARIAExportLib;

namespace CommonLibrary
{
    public enum AlertType
    {
        Account,
        Password
    }

    /// <summary>Turns a schedule into its XML file text and back.</summary>
    public abstract class ScheduleXml<T> where T : ScheduleXml<T>
    {
        public string GetXmlStringFromInstance()
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, this);
                return writer.ToString();
            }
        }

        protected static T FromXml(string xml)
        {
            using (var reader = new StringReader(xml)) return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        /// <summary>The settings kept in the file, else new ones.</summary>
        protected static T LoadFile(string path, Func<T> create)
        {
            return File.Exists(path) ? FromXml(File.ReadAllText(path)) : create();
        }

        protected void SaveFile(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, GetXmlStringFromInstance());
        }
    }

    /// <summary>What one expiration alert mails: how many days ahead, its subject, body and type.</summary>
    public class AlertInfo
    {
        public int ExpiredDays { get; set; }
        public string MailSubject { get; set; }
        public string MailContent { get; set; }
        public string Type { get; set; }
    }

    /// <summary>A daily account and password expiration alert of one domain.</summary>
    public class AccPwdAlertInfo : ScheduleXml<AccPwdAlertInfo>
    {
        public string TargetDomain { get; set; }
        public string ManagedScope { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int[] SendTime { get; set; } = { 9, 0 };
        public bool IsNeedAccExpAlert { get; set; }
        public bool IsNeedPassExpAlert { get; set; }
        public bool IsNotNeedChildContUsers { get; set; }
        public List<string> AlertTypes { get; set; } = new List<string>();
        public List<string> TargetMailIds { get; set; } = new List<string>();
        public List<string> MailAttribute { get; set; } = new List<string>();
        public List<string> ExcldeParticularUsers { get; set; } = new List<string>();
        public AlertInfo AccAlertInfo { get; set; } = new AlertInfo { Type = AlertType.Account.ToString() };
        public AlertInfo PassAlertInfo { get; set; } = new AlertInfo { Type = AlertType.Password.ToString() };
        public string AdminMailSubject { get; set; }
        public string AdminMailContent { get; set; }
        public string MailResult { get; set; }
        public DateTime LastRun { get; set; }
        public DateTime NextRun { get; set; }
        public ScheduleStatus Status { get; set; }

        public static AccPwdAlertInfo ConvertStringToInstance(string xml)
        {
            return FromXml(xml);
        }
    }

    /// <summary>One report of a report schedule: the scope, the report, its export format and its inputs.</summary>
    public class ADATScheduleInfo
    {
        public string Scope { get; set; }
        public AvailableFilters FilterType { get; set; }
        public FileFormat FileFormat { get; set; }
        public string InputsDisplayStr { get; set; }
    }

    /// <summary>A recurring schedule of reports mailed to administrators.</summary>
    public class ADATSchedule : ScheduleXml<ADATSchedule>
    {
        public string TargetScope { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public DateTime StartDate { get; set; }
        public int[] RunTime { get; set; } = { 0, 0 };
        public int RecurDays { get; set; } = 1;
        public List<ADATScheduleInfo> Info { get; set; } = new List<ADATScheduleInfo>();
        public bool EnableCompress { get; set; }
        public List<string> AdminEmailIds { get; set; } = new List<string>();
        public string MailSubject { get; set; }
        public string MailContent { get; set; }
        public string MailResult { get; set; }
        public DateTime LastRun { get; set; }
        public DateTime NextRun { get; set; }
        public GeneralLib.SchedulerUtil.ScheduleStatus Status { get; set; }

        // The schedule as the report schedule window sets it: the kinds of accounts reported, the days
        // (eWeek flags), the time of day and the window of hours it may run in.
        public bool m_bInactiveAccountExReq;
        public bool m_bNewAccount;
        public bool m_bFirstTimeOT;
        public int m_PolicyID;
        public bool SchedulerFunctionality { get; set; }
        public bool ScheduleStatus { get; set; }
        public int ScheduleDay { get; set; }
        public int RepeatAfterMinutes { get; set; }
        public DateTime ScheduledTime { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        /// <summary>An enabled schedule runs on its own days and times.</summary>
        public bool UseGlobalSchedule
        {
            get { return SchedulerFunctionality; }
        }

        public static ADATSchedule GetInstanceFromXmlStr(string xml)
        {
            return FromXml(xml);
        }
    }

    /// <summary>A recurring clean-up of one domain's expired accounts.</summary>
    public class ScheduleCleanUpInfo : ScheduleXml<ScheduleCleanUpInfo>
    {
        public string TargetDomain { get; set; }
        public DateTime StartDate { get; set; }
        public int[] RunTime { get; set; } = { 0, 0 };
        public int RecurDays { get; set; } = 1;

        public static ScheduleCleanUpInfo ConvertXmlStringToInstance(string xml)
        {
            return FromXml(xml);
        }
    }
}

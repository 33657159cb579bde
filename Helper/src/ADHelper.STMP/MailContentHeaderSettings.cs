/*
 * Keeps the notification mail header settings in one XML file. Load and Save both go through the
 * ScheduleXml base with the same path, and Load hands it a factory that builds a default instance.
 */
using System.IO;
using CommonLibrary;

namespace ADHelper.STMP
{
    /// <summary>
    /// The sender and server of the notification mails, and each kind's subject header, macro definition,
    /// header image and colours (hex), saved in the data folder.
    /// </summary>
    public class MailContentHeaderSettings : ScheduleXml<MailContentHeaderSettings>
    {
        public string MailFrom { get; set; }
        public string MailNotification { get; set; }
        public string MailServer { get; set; }
        public string CredentialsToUse { get; set; }
        public bool OnOff { get; set; }
        public string CIMacroDef { get; set; }
        public string ImageLocation { get; set; }
        /// <summary>
        /// Colours are hex RRGGBB without "#"; the defaults give a white header background with
        /// black text.
        /// </summary>
        public string CISubjectHeaderBGColor { get; set; } = "FFFFFF";
        public string CISubjectHeaderForeColor { get; set; } = "000000";
        public string ForwardSubjectHeader { get; set; }
        public string ForwardSubjectHeaderDetails { get; set; }
        public string AccountExpirationHeader { get; set; }
        public string AccountExpirationHeaderDetails { get; set; }
        public string MailForwardHeader { get; set; }
        public string MailForwardHeaderDetails { get; set; }
        public string AccountDisableHeader { get; set; }
        public string AccountDisableHeaderDetails { get; set; }

        private static string FilePath
        {
            // The file sits in a MailContent subfolder of the data folder, as Header.xml.
            get { return Path.Combine(CommonVariables.DataFolder, "MailContent", "Header.xml"); }
        }

        public static MailContentHeaderSettings Load()
        {
            return LoadFile(FilePath, () => new MailContentHeaderSettings());
        }

        public void Save()
        {
            SaveFile(FilePath);
        }
    }
}

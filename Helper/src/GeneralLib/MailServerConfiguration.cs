/*
 * Holds one SMTP server setup per domain, stored as attributes of a single XML element in a Mail
 * subfolder of the data folder. The login password is kept encrypted through PasswordUtils.
 */
using System.IO;
using System.Xml.Linq;
using CommonLibrary;

namespace GeneralLib
{
    /// <summary>The SMTP server that a domain's mails go through, saved per domain in the data folder.</summary>
    public class MailServerConfiguration
    {
        public string HostName { get; set; }
        /// <summary>
        /// 25 is only the default for a new instance; Load always takes the port from the file.
        /// </summary>
        public int Port { get; set; } = 25;
        public string LoginMailId { get; set; }
        public string LoginPassword { get; set; }
        public bool EnableSSL { get; set; }
        public string SenderId { get; set; }

        private static string FilePath(string domain)
        {
            // Load and Save both build the path from the same domain string, so a configuration is
            // found only under the domain it was saved with.
            return Path.Combine(CommonVariables.DataFolder, "Mail", CommonVariables.ScopeFileName(domain) + ".xml");
        }

        /// <summary>The domain's mail server, or null when none is configured.</summary>
        public static MailServerConfiguration Load(string domain)
        {
            if (!File.Exists(FilePath(domain))) return null;
            var e = XElement.Load(FilePath(domain));
            // Port and EnableSSL are cast to non-nullable types, so a file that lacks either
            // attribute, or holds a non-numeric port, throws instead of loading.
            return new MailServerConfiguration
            {
                HostName = (string)e.Attribute("HostName"),
                Port = (int)e.Attribute("Port"),
                LoginMailId = (string)e.Attribute("LoginMailId"),
                LoginPassword = PasswordUtil.PasswordUtils.GetDecryptedPasswordString((string)e.Attribute("LoginPassword")),
                EnableSSL = (bool)e.Attribute("EnableSSL"),
                SenderId = (string)e.Attribute("SenderId"),
            };
        }

        public void Save(string domain)
        {
            // Creates the Mail folder when needed; an existing file for the domain is replaced.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath(domain)));
            new XElement("MailServer", new XAttribute("HostName", HostName ?? string.Empty), new XAttribute("Port", Port),
                new XAttribute("LoginMailId", LoginMailId ?? string.Empty), new XAttribute("LoginPassword", PasswordUtil.PasswordUtils.GetEncryptPasswordString(LoginPassword ?? string.Empty)),
                new XAttribute("EnableSSL", EnableSSL), new XAttribute("SenderId", SenderId ?? string.Empty)).Save(FilePath(domain));
        }
    }
}

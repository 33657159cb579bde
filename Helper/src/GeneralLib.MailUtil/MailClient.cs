/*
 * Wraps one SmtpClient per instance. Attachment paths are collected first, and every SendMail call
 * attaches all of them. ReleaseResources empties the list and disposes the client; a send after
 * that fails and reports it through status.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;

namespace GeneralLib.MailUtil
{
    /// <summary>Sends mail through an SMTP server, with attachments.</summary>
    public class MailClient
    {
        public const string Success = "Mail sent successfully.";

        private readonly SmtpClient client;
        /// <summary>
        /// Paths build up until ReleaseResources and are not cleared after a send, so a second mail
        /// carries the same files again.
        /// </summary>
        private readonly List<string> attachments = new List<string>();

        public MailClient(string host, int port, string login, string password, bool enableSsl)
        {
            client = new SmtpClient(host, port) { EnableSsl = enableSsl };
            // With an empty login no credentials are set, and the server is contacted without
            // these.
            if (!string.IsNullOrEmpty(login)) client.Credentials = new NetworkCredential(login, password);
        }

        public void AddAttachmentFile(string path)
        {
            attachments.Add(path);
        }

        public void AddAttachmentFiles(List<string> paths)
        {
            attachments.AddRange(paths);
        }

        /// <summary>Sends one mail; status says "Mail sent successfully." or why it failed.</summary>
        public bool SendMail(string from, string to, string subject, string body, bool isHtml, out string status)
        {
            try
            {
                // Disposing the message also disposes its attachments, which releases the opened
                // files.
                using (var message = new MailMessage(from, to, subject, body) { IsBodyHtml = isHtml })
                {
                    foreach (var path in attachments) message.Attachments.Add(new Attachment(path));
                    client.Send(message);
                }
                status = Success;
                return true;
            }
            catch (Exception ex)
            {
                // The inner exception's text is appended so that a wrapped cause also reaches the
                // caller.
                status = ex.InnerException == null ? ex.Message : ex.Message + " " + ex.InnerException.Message;
                return false;
            }
        }

        public void ReleaseResources()
        {
            attachments.Clear();
            client.Dispose();
        }
    }
}

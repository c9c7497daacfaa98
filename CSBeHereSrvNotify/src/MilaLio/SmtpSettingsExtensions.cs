/*
 * Extension methods turning a stored SMTP settings row into a configured client and an addressed
 * message, called once per recipient by the notifier.
 */
using JalnoTro;
using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace MilaLio
{
    public static class SmtpSettingsExtensions
    {
        public static SmtpClient CreateClient(this smtpsetting smtp)
        {
            // The stored password bytes are decoded as UTF-16 text before the credential is built.
            var smtpi = new SmtpClient
            {
                Host = smtp.host,
                Port = smtp.port,
                Credentials = new NetworkCredential(smtp.username, Encoding.Unicode.GetString(smtp.password)),
                EnableSsl = smtp.usessl
            };
            return smtpi;

        }

        public static MailMessage GetMessage(this smtpsetting smtp, string recipient)
        {
            MailAddress sender = new MailAddress(smtp.senderemail, smtp.sendername);
            MailAddress mailrecipient = new MailAddress(recipient);


            // Each message gets a unique Message-Id built from a fresh GUID and the host part of
            // the sender address.
            MailMessage mm = new MailMessage(sender,mailrecipient)
            {
                Headers = { { "Message-Id", $"<{Guid.NewGuid()}@{sender.Host}>" } },
            };
            return mm;
        }
    }
}

/*
 * Turns a stored smtpsetting row into a configured SmtpClient and into MailMessages sent from its
 * sender. The stored password bytes are decoded as UTF-16 text. Each message gets a Message-Id
 * header made of a new GUID and the sender's domain.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using JalnoTro;

namespace MilaLio
{
    public static class SmtpSettingsExtensions
    {
        public static SmtpClient CreateClient(this smtpsetting smtp)
        {
            var client = new SmtpClient
            {
                Host = smtp.host,
                Port = smtp.port,
                Credentials = new NetworkCredential(smtp.username, Encoding.Unicode.GetString(smtp.password)),
                EnableSsl = smtp.usessl,
            };

            return client;
        }

        public static MailMessage GetMessage(this smtpsetting smtp, String recipient)
        { 
            var from = new MailAddress(smtp.senderemail, smtp.sendername);
            var to = new MailAddress(recipient);
            var msg = new MailMessage(from, to)
            {
                Headers = { { "Message-Id", $"<{Guid.NewGuid()}@{from.Host}>" } },
            };
            return msg;
        }
    }
}

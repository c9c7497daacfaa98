/*
 * Edits the single SMTP settings row through a context supplied by the caller. The constructor
 * loads that row or, when none exists, prepares a detached default. PBChanged stores the password
 * box text as UTF-16 bytes. DoTestSettings decodes those bytes with the same encoding to build
 * credentials, then mails a test message to the sender's own address. Validate only adds or
 * removes the entity in the shared context and leaves saving to whoever owns that context.
 */
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Lantavex.UI.Generic;

namespace Csbehere.Modules.GlobalSettings
{
    public class SMTPSettingsVM
    {
        private CsbehereDbContext dbctx;

        public smtpsetting smtpsetting { get; internal set; }
        public SMTPSettingsVM(CsbehereDbContext dbctx)
        {
            this.dbctx = dbctx;
            // SingleOrDefault returns null when the table is empty and throws when it holds more
            // than one row.
            this.smtpsetting = dbctx.smtpsettings.SingleOrDefault();
            if (this.smtpsetting == null)
            {
                // With no stored row a detached default is used, so the entity state reads as
                // Detached until Validate decides whether to add it.
                this.smtpsetting = new JalnoTro.smtpsetting
                {
                    id = 1,
                    port = 25
                };
            }
        }

        private RelayCommand<PasswordBox> pbchanged;
        public RelayCommand<PasswordBox> PBChanged
        {
            get
            {
                // Encoding.Unicode is UTF-16, so a password of n characters becomes 2n bytes;
                // DoTestSettings must decode with the same encoding.
                return pbchanged ?? (pbchanged = new RelayCommand<PasswordBox>(pb => this.smtpsetting.password = System.Text.Encoding.Unicode.GetBytes(pb.Password)));
            }
        }
        private RelayCommand<object> testsettings;
        public RelayCommand<object> TestSettings
        {
            get
            {
                // The test can run only when both host and sender address are set.
                return testsettings ?? (testsettings = new RelayCommand<object>(ts => DoTestSettings(), ts => this.smtpsetting.host != null && this.smtpsetting.senderemail != null));
            }
        }

        private void DoTestSettings()
        {
            var c = new System.Net.Mail.SmtpClient
            {
                Host = this.smtpsetting.host,
                Port = this.smtpsetting.port,
                Credentials = new System.Net.NetworkCredential(this.smtpsetting.username, this.smtpsetting.password == null ? null : System.Text.Encoding.Unicode.GetString(this.smtpsetting.password)),
                EnableSsl = this.smtpsetting.usessl
            };
            try
            {
                // The message is sent from the sender address to that same address, so the test
                // needs no other recipient.
                var msg = new System.Net.Mail.MailMessage
                {
                    From = new System.Net.Mail.MailAddress(this.smtpsetting.senderemail, this.smtpsetting.sendername),
                    To = { new System.Net.Mail.MailAddress(this.smtpsetting.senderemail) },
                    Subject = "Testovací zpráva systému CS BeHere!",
                    Body = "Gratulujeme k úspěšnému nastavení SMTP serveru"
                };

                using (msg) c.Send(msg);
            }
            catch (Exception ex)
            {
                // Any failure, including an invalid address given to MailAddress or a send error,
                // is shown here and ends the method before the success message.
                MessageBox.Show("Odeslání pošty se nezdařilo:" + Environment.NewLine + ex.Message);
                return;
            }
            finally
            {
                // The client is disposed on both the success and the failure path.
                c.Dispose();
            }
            MessageBox.Show("Zpráva úspěšně odeslána.");
        }

        public bool Validate()
        {
            // An untracked entity reports Detached, which is how the default from the
            // constructor reaches this branch.
            if (this.dbctx.Entry(this.smtpsetting).State == System.Data.Entity.EntityState.Detached)
            {
                // A default for which IsSomeFieldSet is false is not added, so no blank row is
                // created.
                if (this.smtpsetting.IsSomeFieldSet())
                {
                    this.dbctx.smtpsettings.Add(smtpsetting);
                }
            }
            else if (!this.smtpsetting.IsSomeFieldSet())
            {
                // A tracked row for which IsSomeFieldSet is false is removed instead of being
                // kept.
                this.dbctx.smtpsettings.Remove(this.smtpsetting);
            }
            // Always returns true; the method only changes what the context will save.
            return true;
        }
    }
}

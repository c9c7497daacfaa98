namespace PelriDor.Models.Attendance
{
    /// <summary>
    /// Model of the Shared/MessageBox partial: a text with an OK or a confirm/cancel pair of
    /// buttons whose element ids the site script wires up.
    /// </summary>
    public class MessageBox
    {
        public enum Kind { Warning, Missing, Info, Delete }

        public Kind Type { get; private set; }
        public string Text { get; private set; }
        public string ConfirmId { get; private set; }
        public string CloseId { get; private set; }

        public static MessageBox Warning(string text) => new MessageBox { Type = Kind.Warning, Text = text };

        public static MessageBox Missing(string text) => new MessageBox { Type = Kind.Missing, Text = text };

        public static MessageBox Info(string text, string closeId) => new MessageBox { Type = Kind.Info, Text = text, CloseId = closeId };

        public static MessageBox Delete(string text, string confirmId, string closeId) => new MessageBox { Type = Kind.Delete, Text = text, ConfirmId = confirmId, CloseId = closeId };
    }
}

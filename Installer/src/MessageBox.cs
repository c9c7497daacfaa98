/*
 * Shows a message either with the standard Windows Forms box or, when UseScrollbars or Resize is
 * set, with a built form holding a read-only text box above a row of buttons. The shorter
 * constructors chain down, giving an Information icon, empty title and one OK button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Installer
{
    /// <summary>
    /// The installer's message box. A long text (UseScrollbars, Resize) is shown in a resizable window with a scrolling text box.
    /// </summary>
    class MessageBox
    {
        public enum IconType { None, Information, Question, Warning, Error }
        public enum Buttons { OK, OKCancel, YesNo }

        readonly string _msg, _title;
        readonly IconType _icon;
        readonly Buttons _buttons;

        public MessageBox(string msg) : this(msg, IconType.Information) { }

        public MessageBox(string msg, IconType icon) : this(msg, "", icon, Buttons.OK) { }

        public MessageBox(string msg, string title, IconType icon, Buttons buttons)
        {
            _msg = msg;
            _title = title;
            _icon = icon;
            _buttons = buttons;
        }

        public bool UseScrollbars { get; set; }
        public bool Resize { get; set; }

        /// <summary>
        /// YesNo and OKCancel map across; every other value, including an undefined cast, becomes
        /// OK.
        /// </summary>
        static MessageBoxButtons ToButtons(Buttons b) => b == Buttons.YesNo ? MessageBoxButtons.YesNo : b == Buttons.OKCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;

        static MessageBoxIcon ToIcon(IconType i)
        {
            switch (i)
            {
                case IconType.Information: return MessageBoxIcon.Information;
                case IconType.Question: return MessageBoxIcon.Question;
                case IconType.Warning: return MessageBoxIcon.Warning;
                case IconType.Error: return MessageBoxIcon.Error;
                default: return MessageBoxIcon.None;
            }
        }

        public DialogResult Show()
        {
            // Either flag selects the built form, which shows no icon.
            if (!UseScrollbars && !Resize)
                return System.Windows.Forms.MessageBox.Show(_msg, _title, ToButtons(_buttons), ToIcon(_icon));

            using (var form = new Form { Text = _title, Width = 700, Height = 450, StartPosition = FormStartPosition.CenterScreen })
            {
                form.FormBorderStyle = Resize ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
                // Line endings are unified: each CRLF first becomes LF, then each LF becomes CRLF,
                // so "a\nb\r\nc" ends as "a\r\nb\r\nc", which a multiline TextBox breaks
                // correctly. Wrapping is off with scrollbars so that long lines scroll sideways.
                var text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Text = _msg.Replace("\r\n", "\n").Replace("\n", "\r\n"), ScrollBars = UseScrollbars ? ScrollBars.Both : ScrollBars.None, WordWrap = !UseScrollbars };
                var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
                void add(string caption, DialogResult result) { var b = new Button { Text = caption, DialogResult = result }; panel.Controls.Add(b); }
                switch (_buttons)
                {
                    // The panel flows right to left, so the first button added sits rightmost,
                    // leaving Yes before No on screen.
                    case Buttons.YesNo: add("No", DialogResult.No); add("Yes", DialogResult.Yes); break;
                    case Buttons.OKCancel: add("Cancel", DialogResult.Cancel); add("OK", DialogResult.OK); break;
                    default: add("OK", DialogResult.OK); break;
                }
                // Docking is laid out from the last-added control back, so the panel takes its
                // bottom strip before the text box fills the rest.
                form.Controls.Add(text);
                form.Controls.Add(panel);
                // A button's DialogResult closes the form and is returned; closing from the title
                // bar gives Cancel.
                return form.ShowDialog();
            }
        }
    }
}

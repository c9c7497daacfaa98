/*
 * Collects text messages and renders them, in the order they were added, as paragraphs inside one
 * section placed between the title and the summary.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace CSBeHereReports.Reports {
    public class LogReport : BHReportBase {
        /// <summary>
        /// Each instance gets its own style based on the shared default, so changing RowStyle
        /// leaves the 12-point default of other reports untouched.
        /// </summary>
        public Style RowStyle { get; set; } = new Style(DefaultRowStyle.TargetType, DefaultRowStyle);
        static readonly Style DefaultRowStyle;
        static LogReport() {
            DefaultRowStyle = new Style(typeof(Block));
            DefaultRowStyle.Setters.Add(new Setter(TextElement.FontSizeProperty, 12.0));
            // Sealing makes the shared default immutable, so no instance can alter it through its
            // BasedOn reference.
            DefaultRowStyle.Seal();
        }

        List<MessageAndStyle> _messages = new List<MessageAndStyle>();
        public void Clear() {
            _messages.Clear();
        }
        public void AddMessage(string message, Style styleOverride = null) {
            _messages.Add(new MessageAndStyle {
                Message = message,
                Style = styleOverride,
            });
        }
        struct MessageAndStyle {
            public string Message;
            public Style Style;
        }
        protected override void RenderReportBody(FlowDocument document) {
            var section = new Section {
                Style = RowStyle
            };
            foreach (var msg in _messages) {
                var paragraph = new Paragraph(new Run(msg.Message));
                // A per-message style replaces the paragraph's own style, but properties such as
                // font size that the override leaves unset still inherit from the section's
                // RowStyle.
                if(msg.Style != null) {
                    paragraph.Style = msg.Style;
                }
                section.Blocks.Add(paragraph);
            }
            document.Blocks.Add(section);
        }

    }
}

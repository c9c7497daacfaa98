// Stand-in for the Xceed toolkit's DateTimePicker: a text box showing Value in Format; a click selects the date or
// time part under the caret, and the text is parsed back into Value when the box loses focus.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public class DateTimePicker : UserControl
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(DateTime?), typeof(DateTimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DateTimePicker)d).ShowValue()));

        /// <summary>
        /// While false, selection changes of the text box are not handled.
        /// </summary>
        protected bool _fireSelectionChangedEvent = true;

        public DateTimePicker()
        {
            TextBox = new TextBox();
            TextBox.PreviewMouseLeftButtonUp += (s, e) => PerformMouseSelection();
            TextBox.LostFocus += (s, e) => ParseValue();
            Content = TextBox;
        }

        protected TextBox TextBox { get; }

        public DateTime? Value
        {
            get => (DateTime?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public string Format { get; set; } = "g";

        private void ShowValue() => TextBox.Text = Value?.ToString(Format, CultureInfo.CurrentCulture) ?? "";

        private void ParseValue()
        {
            if (string.IsNullOrWhiteSpace(TextBox.Text)) Value = null;
            else if (DateTime.TryParse(TextBox.Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var v)) Value = v;
            else ShowValue();
        }

        /// <summary>
        /// Selects the run of digits (one date or time part) around the caret.
        /// </summary>
        protected virtual void PerformMouseSelection()
        {
            var text = TextBox.Text;
            var start = Math.Min(TextBox.CaretIndex, text.Length);
            var end = start;
            while (start > 0 && char.IsDigit(text[start - 1])) start--;
            while (end < text.Length && char.IsDigit(text[end])) end++;
            TextBox.Select(start, end - start);
        }
    }
}

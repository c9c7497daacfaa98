/*
 * Numeric keypad control that edits a digit string through digit, back, up and down commands bound
 * to its buttons. StringValue and Typing bind two-way by default. Typing decides whether a digit
 * appends or starts a new number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelveVel
{
    public partial class VstupCislaString : UserControl
    {
        public static readonly DependencyProperty StringValueProperty =
            DependencyProperty.Register("StringValue", typeof(string), typeof(VstupCislaString),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty TypingProperty =
            DependencyProperty.Register("Typing", typeof(bool), typeof(VstupCislaString),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Each button's Content must be a digit string; when not typing, the press replaces the
        /// shown value and switches into typing.
        /// </summary>
        public ICommand ButtonPress => new Lantavex.UI.Generic.RelayCommand<Button>(
                (a) =>
                {
                    if (Typing) StringValue += (string)a.Content;
                    else
                    {
                        StringValue = (string)a.Content;
                        Typing = true;
                    }
                },
                (a) =>
                {
                    // While typing, a digit is enabled only if the result fits an int: after
                    // "214748364", "7" is allowed and "8" is disabled; parsing as Int64 keeps this
                    // check from overflowing.
                    return !Typing || Int64.Parse(StringValue + (string)a.Content) <= Int32.MaxValue;
                }
                );

        public ICommand BackPress => new Lantavex.UI.Generic.RelayCommand<Button>(
                (a) =>
                {
                    // Typing is left unchanged, so emptying the value by backspace keeps append
                    // mode.
                    if (Typing) StringValue = StringValue.Substring(0, StringValue.Length - 1);
                    else
                    {
                        StringValue = "";
                    }
                },
                (a) => StringValue != ""
                );

        public ICommand UpPress => new Lantavex.UI.Generic.RelayCommand<Button>(
                (a) =>
                {
                    // Keeps the width with leading zeros, e.g. "007" becomes "008"; PadLeft never
                    // shortens, so "999" grows to "1000". Leaving typing mode makes the next digit
                    // start a new number.
                    StringValue = StringValue == "" ? "1" : (Int32.Parse(StringValue) + 1).ToString().PadLeft(StringValue.Length, '0');
                    Typing = false;
                },
                (a) =>
                {
                    // Disabled at Int32.MaxValue so the increment cannot overflow.
                    return StringValue == "" || Int32.Parse(StringValue) < Int32.MaxValue;
                }
                );

        public ICommand DownPress => new Lantavex.UI.Generic.RelayCommand<Button>(
                (a) =>
                {
                    // Keeps the width, e.g. "010" becomes "009"; disabled when empty or at zero,
                    // so no negative value appears.
                    StringValue = (Int32.Parse(StringValue) - 1).ToString().PadLeft(StringValue.Length, '0');
                    Typing = false;
                },
                (a) => StringValue != "" && Int32.Parse(StringValue) > 0
                );

        public string StringValue
        {
            get { return (string)GetValue(StringValueProperty); }
            set { SetValue(StringValueProperty, value); }
        }

        public bool Typing
        {
            get { return (bool)GetValue(TypingProperty); }
            set { SetValue(TypingProperty, value); }
        }

        public VstupCislaString()
        {
            InitializeComponent();
        }
    }
}

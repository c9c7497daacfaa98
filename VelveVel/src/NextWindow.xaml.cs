using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JalnoTro;

namespace VelveVel
{
    /// <summary>
    /// "Další možnosti": the terminal's Popup buttons; a click is handled by the owning MainWindow,
    /// which closes this window through DialogResult once the chip is processed or time runs out.
    /// </summary>
    public partial class NextWindow : Window
    {
        public readonly Dictionary<ToggleButton, RowDefinition> allbuttons = new Dictionary<ToggleButton, RowDefinition>();

        public NextWindow(terminal terminal)
        {
            InitializeComponent();
            foreach (terminal_buttons s in terminal.terminal_buttons.Where(tb => tb.place == TerminalButtonPlace.Popup))
            {
                RowDefinition row = new RowDefinition();
                ButtonsGrid.RowDefinitions.Add(row);
                ToggleButton btn = new ToggleButton
                {
                    Content = s.caption,
                    Style = (Style)FindResource("RightToggleButtonStyle"),
                    Background = Utils.BrushFromInt(s.backgroundcolor),
                    Foreground = Utils.BrushFromInt(s.fontcolor),
                    Tag = s,
                };
                btn.Click += (sender, e) => ((MainWindow)Owner).Button_Click(sender, e);
                Grid.SetRow(btn, allbuttons.Count);
                ButtonsGrid.Children.Add(btn);
                allbuttons.Add(btn, row);
            }
        }
    }
}

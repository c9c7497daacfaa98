using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CSBeHereDashboard
{
    /// <summary>
    /// The door-opening button of one controller (DataContext ControllerInfo); it flashes when a
    /// passage at its controller is reported.
    /// </summary>
    public partial class ControllerButton : UserControl
    {
        public ControllerButton()
        {
            InitializeComponent();
            // A brush of its own, so that the door-opening animation can change its colour.
            But.Background = new SolidColorBrush(Colors.LightGray);
            DataContextChanged += (s, e) =>
            {
                if (e.OldValue is ControllerInfo o) o.Entered -= Controller_Entered;
                if (e.NewValue is ControllerInfo n) n.Entered += Controller_Entered;
            };
        }

        private void Controller_Entered(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
                But.Background.BeginAnimation(SolidColorBrush.ColorProperty,
                    new ColorAnimation(Colors.LightGreen, ((SolidColorBrush)But.Background).Color, new Duration(TimeSpan.FromSeconds(1))))));
        }
    }
}

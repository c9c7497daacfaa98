/*
 * Window whose only handler, a button click, shuts down the whole WPF application rather than just
 * closing this window.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelveVel
{
    /// <summary>
    /// Interaction logic for AdminWindow.xaml
    /// </summary>
    public partial class AdminWindow : Window
    {
        public AdminWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}

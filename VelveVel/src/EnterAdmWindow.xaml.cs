/*
 * Admin PIN dialog that forwards everything to its owner, which must be set to a MainWindow before
 * showing or both handlers throw: each text change resets the owner's wait counter, and OK hands
 * the entered digits to ProcessPin.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelveVel
{
    /// <summary>
    /// Interaction logic for EnterAdmWindow.xaml
    /// </summary>
    public partial class EnterAdmWindow : Window
    {
        public EnterAdmWindow()
        {
            InitializeComponent();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ((MainWindow)this.Owner).ResetWaitCounter();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindow)this.Owner).ProcessPin(VstupCisla.StringValue);
        }
    }
}

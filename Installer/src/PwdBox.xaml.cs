/*
 * Exposes the text of the inner PasswordBox as a bindable SecureString: typing copies
 * SecurePassword into the two-way Password dependency property, and setting that property writes
 * its plain text back into the box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Net;
using System.Security;

namespace Installer
{
    /// <summary>
    /// Interakční logika pro PwdBox.xaml
    /// </summary>
    public partial class PwdBox : UserControl
    {
        // An observable property that reflects the value of the contained PasswordBox
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(SecureString), typeof(PwdBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PasswordChanged));
        public SecureString Password
        {
            get => (SecureString)GetValue(PasswordProperty);
            set => SetValue(PasswordProperty, value);
        }

        private static void PasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // NetworkCredential turns the SecureString into plain text, and the comparison skips
            // the write when the box already holds that text, so the box's own change doesn't loop
            // back through here again.
            var psswd = new NetworkCredential(string.Empty, (SecureString)e.NewValue).Password;
            if (((PwdBox)d).box.Password != psswd)
                ((PwdBox)d).box.Password = psswd;
        }

        public PwdBox()
        {
            InitializeComponent();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            Password = ((PasswordBox)sender).SecurePassword;
        }
    }
}

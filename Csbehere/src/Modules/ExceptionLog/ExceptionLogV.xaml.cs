/*
 * Code-behind for the exception log view; its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.ExceptionLog
{
    /// <summary>
    /// Interakční logika pro ExceptionLogV.xaml
    /// </summary>
    public partial class ExceptionLogV : UserControl
    {
        public ExceptionLogV()
        {
            InitializeComponent();
        }
    }
}

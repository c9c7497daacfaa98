/*
 * Code-behind for the activity detail view; the constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
using Lantavex.UI.Desktop;
using JalnoTro;
using SharpVectors.Converters;
using SharpVectors.Renderers.Wpf;
using System.Windows;
using System.Windows.Controls;
using Csbehere.Properties;

namespace Csbehere.Modules.Activities
{
    /// <summary>
    /// Interaction logic for ActivityV.xaml
    /// </summary>
    public partial class ActivityV : UserControlBase
    {
        public ActivityV()
        {
            InitializeComponent();
        }
    }
}

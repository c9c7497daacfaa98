/*
 * Code-behind for a control hosted in a dialog window. Cancel closes the window with a false
 * result, while OK saves the bound mapping view model first. If Save throws, the window stays open
 * without a result.
 */
using System.Windows;
using System.Windows.Controls;

namespace ImportExportLib {
    /// <summary>
    /// Interaction logic for CoursePersongroupMap.xaml
    /// </summary>
    public partial class CoursePersongroupMap:UserControl {
        public CoursePersongroupMap() {
            InitializeComponent();
        }
        
        private void Cancel_Click(object sender, RoutedEventArgs e) {
            var w = Window.GetWindow(this);
            w.DialogResult = false;
            w.Close();
        }

        private void OK_Click(object sender, RoutedEventArgs e) {
            var w = Window.GetWindow(this);
            (this.DataContext as CoursePersongroupMapVM)?.Save();
            w.DialogResult = true;
            w.Close();
        }
    }
}

using System.Windows;

namespace Csbehere.Modules.WorkTimeRoundings
{
    /// <summary>
    /// Dialog editing one activity transformation of a rounding rule; OK is taken only with both
    /// activities chosen.
    /// </summary>
    public partial class EditActXFormV : Window
    {
        public EditActXFormV()
        {
            InitializeComponent();
            Owner = Application.Current?.MainWindow;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            var ax = (DataContext as EditActXFormVM)?.ax;
            if (ax?.fromactivity == null || ax.toactivity == null)
            {
                MessageBox.Show("Vyberte výchozí i cílovou aktivitu.");
                return;
            }
            DialogResult = true;
        }
    }
}

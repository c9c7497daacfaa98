using System.Windows.Controls;

namespace EduPageAddin
{
    /// <summary>
    /// The EduPage settings module: the connection, the team categories and the chip format, plus
    /// a manual import of people and export of passages.
    /// </summary>
    [EduPageSettingsModuleInfo]
    public partial class EduPageSettings : UserControl
    {
        public EduPageSettings()
        {
            InitializeComponent();
            DataContext = new EduPageSettingsVM();
        }
    }
}

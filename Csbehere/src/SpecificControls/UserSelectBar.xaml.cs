namespace Csbehere.SpecificControls
{
    /// <summary>
    /// The person chooser of the reports: team and group filters and the visible persons with a duty
    /// (DataContext is a UserSelectBarVM).
    /// </summary>
    public partial class UserSelectBar
    {
        public UserSelectBar()
        {
            InitializeComponent();
        }
    }
}

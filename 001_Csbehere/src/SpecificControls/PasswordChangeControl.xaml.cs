namespace Csbehere.SpecificControls
{
    public partial class PasswordChangeControl
    {
        public PasswordChangeControl()
        {
            // Loads the XAML, creating PwdChangeGroup; the field stays null until this runs.
            InitializeComponent();
        }
    }
}

namespace VelveVel
{
    /// <summary>
    /// States of the terminal window (MainWindowState).
    /// </summary>
    public enum AppState
    {
        Initializing,
        Normal,
        Button,
        NextWindow,
        NextWindowButton,
        EnterAdmWindow,
        TemporaryText,
        AdminWindow,
    }
}

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// Whether a document may close: with nothing to save, after a save, or not while it holds unsavable changes.
    /// The other names are the ones other callers use for the same states.
    /// </summary>
    public enum CanCloseState
    {
        YesClosing,
        YesSaved,
        NoUnsaved,
        Accept = YesClosing,
        Remind = YesSaved,
        Refuse = NoUnsaved,
        Accepted = YesClosing,
        Cancelled = NoUnsaved,
        JustHide,
    }
}

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// Marks an editor view model whose data context is saved as a whole.
    /// </summary>
    public interface INotifyContextSaved
    {
    }
}

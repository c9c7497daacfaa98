namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// A document that reloads its data when it is brought to the front again.
    /// </summary>
    public interface IRefreshable
    {
        void Refresh();
    }
}

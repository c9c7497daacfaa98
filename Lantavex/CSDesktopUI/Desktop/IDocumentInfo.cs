namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// An open document of the shell: its content (the view) and its title.
    /// </summary>
    public interface IDocumentInfo
    {
        object Content { get; }
        string Title { get; }
    }
}

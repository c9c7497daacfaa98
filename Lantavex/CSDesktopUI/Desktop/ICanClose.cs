namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// A document view model that has a say when its document or the application closes.
    /// </summary>
    public interface ICanClose
    {
        CanCloseState CanClose();
        /// <summary>
        /// Asks the user; false keeps the document open.
        /// </summary>
        bool AskIfCanClose();
        void Save_MakeClosable();
        string TitleForSaveChangesDialog { get; }
    }
}

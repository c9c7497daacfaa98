namespace Installer
{
    /// <summary>
    /// Progress output of the installation; the installers write through it into the installation tab.
    /// StartAction starts a line and EndAction completes it ("Stopping X...ok").
    /// </summary>
    interface IInstallerMain
    {
        void UpdateProgress(string log);
        void StartAction(string log);
        void EndAction(string result);
    }
}

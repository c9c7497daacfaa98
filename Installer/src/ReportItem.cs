using System.IO;

namespace Installer
{
    /// <summary>
    /// A report definition (.rdl) found in the installation's reports folder; shown by its name.
    /// </summary>
    class ReportItem
    {
        public ReportItem(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public string Name => Path.GetFileNameWithoutExtension(FullName);

        public override string ToString() => Name;
    }
}

using System.Windows.Controls;

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// Base of module views that open as documents.
    /// </summary>
    public class UserModule : UserControl
    {
    }
}

using System.Windows.Controls;

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// Base of the item editor views that open as documents.
    /// </summary>
    public class UserControlBase : UserControl
    {
    }
}

// The window types VelveVel's MainWindowState holds, reduced to what it touches (Mono has no WPF).
namespace System.Windows.Controls.Primitives
{
    public class ToggleButton
    {
        public object Tag { get; set; }
    }
}

namespace VelveVel
{
    public class NextWindow { public bool? DialogResult { get; set; } }
    public class EnterAdmWindow { public bool? DialogResult { get; set; } }
    public class AdminWindow { public bool? DialogResult { get; set; } }
}

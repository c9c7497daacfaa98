// Stand-in for SharpVectors' WpfDrawingSettings: options of the SVG to WPF conversion (the defaults only).
namespace SharpVectors.Renderers.Wpf
{
    public class WpfDrawingSettings
    {
    }
}

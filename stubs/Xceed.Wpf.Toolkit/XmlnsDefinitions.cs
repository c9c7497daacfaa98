// Stand-in for the Xceed WPF toolkit: the XAML namespace its controls are known under.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

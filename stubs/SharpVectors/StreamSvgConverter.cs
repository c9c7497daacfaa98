// Stand-in for SharpVectors' StreamSvgConverter: reads an SVG document and writes it as a XAML DrawingGroup with one
// GeometryDrawing per path element (fill colour, path data); anything that is not SVG throws.
using System;
using System.IO;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using SharpVectors.Renderers.Wpf;

namespace SharpVectors.Converters
{
    public class StreamSvgConverter
    {
        private static readonly XNamespace Svg = "http://www.w3.org/2000/svg";
        private readonly WpfDrawingSettings _settings;


        public StreamSvgConverter(WpfDrawingSettings settings) { _settings = settings ?? new WpfDrawingSettings(); }

        public bool Convert(Stream svgStream, Stream xamlStream)
        {
            var doc = XDocument.Load(svgStream);
            if (doc.Root?.Name != Svg + "svg") throw new InvalidDataException("The document is not SVG.");
            var group = new DrawingGroup();
            foreach (var path in doc.Descendants(Svg + "path"))
            {
                var data = (string)path.Attribute("d") ?? throw new InvalidDataException("A path has no data.");
                var fill = (string)path.Attribute("fill");
                var brush = fill == "none" ? null : fill == null ? Brushes.Black : (Brush)new BrushConverter().ConvertFromInvariantString(fill);
                group.Children.Add(new GeometryDrawing(brush, null, Geometry.Parse(data)));
            }
            using (var writer = XmlWriter.Create(xamlStream, new XmlWriterSettings { Indent = true, CloseOutput = false }))
                XamlWriter.Save(group, writer);
            return true;
        }
    }
}

// Stand-in for WPF's PresentationCore where no WPF exists (Mono): the types the project's assemblies name, without behaviour.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]
namespace System.IO.Packaging
{
    public static partial class PackageStore { }
}
namespace System.Windows
{
    public static partial class Clipboard { }
    public partial class ContentElement : global::System.Windows.DependencyObject, global::System.Windows.IInputElement { }
    public static partial class DataFormats { }
    public partial class DataObject : global::System.Windows.IDataObject { }
    public abstract partial class DataObjectEventArgs : global::System.Windows.RoutedEventArgs { }
    public partial class DataObjectPastingEventArgs : global::System.Windows.DataObjectEventArgs { }
    public delegate void DataObjectPastingEventHandler(object sender, global::System.Windows.DataObjectPastingEventArgs e);
    public static partial class DragDrop { }
    [System.Flags] public enum DragDropEffects : int
    {
        None = 0,
        Copy = 1,
        Move = 2,
        Link = 4,
        Scroll = -2147483648,
        All = -2147483645,
    }
    public partial class DragEventArgs : global::System.Windows.RoutedEventArgs { }
    public delegate void DragEventHandler(object sender, global::System.Windows.DragEventArgs e);
    public partial struct Duration { }
    public enum FlowDirection : int
    {
        LeftToRight = 0,
        RightToLeft = 1,
    }
    public partial struct FontWeight { }
    public static partial class FontWeights { }
    public interface IDataObject { }
    public interface IInputElement { }
    public abstract partial class PresentationSource : global::System.Windows.Threading.DispatcherObject { }
    public partial class RoutedEvent { }
    public partial class RoutedEventArgs : global::System.EventArgs { }
    public delegate void RoutedEventHandler(object sender, global::System.Windows.RoutedEventArgs e);
    public enum SizeToContent : int
    {
        Manual = 0,
        Width = 1,
        Height = 2,
        WidthAndHeight = 3,
    }
    public enum TextAlignment : int
    {
        Left = 0,
        Right = 1,
        Center = 2,
        Justify = 3,
    }
    public enum TextWrapping : int
    {
        WrapWithOverflow = 0,
        NoWrap = 1,
        Wrap = 2,
    }
    public partial class UIElement : global::System.Windows.Media.Visual, global::System.Windows.IInputElement { }
    public partial class UIPropertyMetadata : global::System.Windows.PropertyMetadata { }
    public enum Visibility : byte
    {
        Visible = 0,
        Hidden = 1,
        Collapsed = 2,
    }
}
namespace System.Windows.Documents
{
    public partial class DocumentPage { }
    public abstract partial class DocumentPaginator { }
    public interface IDocumentPaginatorSource { }
}
namespace System.Windows.Input
{
    public partial class CommandManager { }
    public partial class Cursor { }
    public static partial class Cursors { }
    public partial class ExecutedRoutedEventArgs : global::System.Windows.RoutedEventArgs { }
    public delegate void ExecutedRoutedEventHandler(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e);
    public partial class InputBinding : global::System.Windows.Freezable
    {
        protected override global::System.Windows.Freezable CreateInstanceCore() => (global::System.Windows.Freezable)System.Activator.CreateInstance(GetType());
    }
    public partial class InputBindingCollection { }
    public partial class InputEventArgs : global::System.Windows.RoutedEventArgs { }
    public abstract partial class InputGesture { }
    public partial class KeyEventArgs : global::System.Windows.Input.KeyboardEventArgs { }
    public delegate void KeyEventHandler(object sender, global::System.Windows.Input.KeyEventArgs e);
    public partial class KeyGesture : global::System.Windows.Input.InputGesture { }
    public static partial class Keyboard { }
    public partial class KeyboardEventArgs : global::System.Windows.Input.InputEventArgs { }
    public static partial class Mouse { }
    public enum MouseButton : int
    {
        Left = 0,
        Middle = 1,
        Right = 2,
        XButton1 = 3,
        XButton2 = 4,
    }
    public partial class MouseButtonEventArgs : global::System.Windows.Input.MouseEventArgs { }
    public delegate void MouseButtonEventHandler(object sender, global::System.Windows.Input.MouseButtonEventArgs e);
    public enum MouseButtonState : int
    {
        Released = 0,
        Pressed = 1,
    }
    public partial class MouseEventArgs : global::System.Windows.Input.InputEventArgs { }
    public delegate void MouseEventHandler(object sender, global::System.Windows.Input.MouseEventArgs e);
    public partial class MouseWheelEventArgs : global::System.Windows.Input.MouseEventArgs { }
    public delegate void MouseWheelEventHandler(object sender, global::System.Windows.Input.MouseWheelEventArgs e);
    public partial class RoutedCommand { }
    public partial class RoutedUICommand : global::System.Windows.Input.RoutedCommand { }
    public partial class TextCompositionEventArgs : global::System.Windows.Input.InputEventArgs { }
    public delegate void TextCompositionEventHandler(object sender, global::System.Windows.Input.TextCompositionEventArgs e);
}
namespace System.Windows.Interop
{
    public partial class HwndSource : global::System.Windows.PresentationSource { }
    public delegate System.IntPtr HwndSourceHook(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool handled);
}
namespace System.Windows.Media.Animation
{
    public abstract partial class Animatable : global::System.Windows.Freezable
    {
        /// <summary>
        /// Every Animatable subtype, such as Brush or Geometry, inherits this copy factory, which
        /// builds its runtime type through a public parameterless constructor and throws
        /// MissingMethodException for a type without one; in WPF, Animatable leaves this method to
        /// each concrete class, which returns a new instance of itself.
        /// </summary>
        protected override global::System.Windows.Freezable CreateInstanceCore() => (global::System.Windows.Freezable)System.Activator.CreateInstance(GetType());
    }
    public abstract partial class AnimationTimeline : global::System.Windows.Media.Animation.Timeline { }
    public partial class DoubleAnimation : global::System.Windows.Media.Animation.DoubleAnimationBase { }
    public abstract partial class DoubleAnimationBase : global::System.Windows.Media.Animation.AnimationTimeline { }
    public abstract partial class Timeline : global::System.Windows.Media.Animation.Animatable { }
}
namespace System.Windows.Media
{
    public abstract partial class Brush : global::System.Windows.Media.Animation.Animatable { }
    public partial class BrushConverter : global::System.ComponentModel.TypeConverter { }
    public partial class Brushes { }
    public partial struct Color { }
    public partial class Colors { }
    public partial class ContainerVisual : global::System.Windows.Media.Visual { }
    public abstract partial class Drawing : global::System.Windows.Media.Animation.Animatable { }
    public partial class DrawingCollection : global::System.Windows.Media.Animation.Animatable { }
    public abstract partial class DrawingContext : global::System.Windows.Threading.DispatcherObject { }
    public partial class DrawingGroup : global::System.Windows.Media.Drawing { }
    public partial class DrawingImage : global::System.Windows.Media.ImageSource { }
    public partial class DrawingVisual : global::System.Windows.Media.ContainerVisual { }
    public enum EdgeMode : int
    {
        Unspecified = 0,
        Aliased = 1,
    }
    public partial class FormattedText { }
    public abstract partial class GeneralTransform : global::System.Windows.Media.Animation.Animatable { }
    public abstract partial class Geometry : global::System.Windows.Media.Animation.Animatable { }
    public partial class GeometryCollection : global::System.Windows.Media.Animation.Animatable { }
    public partial class GeometryDrawing : global::System.Windows.Media.Drawing { }
    public partial class GeometryGroup : global::System.Windows.Media.Geometry { }
    public enum HitTestFilterBehavior : int
    {
        ContinueSkipChildren = 2,
        ContinueSkipSelfAndChildren = 0,
        ContinueSkipSelf = 4,
        Continue = 6,
        Stop = 8,
    }
    public delegate global::System.Windows.Media.HitTestFilterBehavior HitTestFilterCallback(global::System.Windows.DependencyObject potentialHitTestTarget);
    public abstract partial class HitTestParameters { }
    public abstract partial class HitTestResult { }
    public enum HitTestResultBehavior : int
    {
        Stop = 0,
        Continue = 1,
    }
    public delegate global::System.Windows.Media.HitTestResultBehavior HitTestResultCallback(global::System.Windows.Media.HitTestResult result);
    public abstract partial class ImageSource : global::System.Windows.Media.Animation.Animatable { }
    public partial class LineGeometry : global::System.Windows.Media.Geometry { }
    public partial class LineSegment : global::System.Windows.Media.PathSegment { }
    public partial class PathFigure : global::System.Windows.Media.Animation.Animatable { }
    public partial class PathGeometry : global::System.Windows.Media.Geometry { }
    public abstract partial class PathSegment : global::System.Windows.Media.Animation.Animatable { }
    public partial class Pen : global::System.Windows.Media.Animation.Animatable { }
    public partial class PointCollection : global::System.Windows.Freezable
    {
        protected override global::System.Windows.Freezable CreateInstanceCore() => (global::System.Windows.Freezable)System.Activator.CreateInstance(GetType());
    }
    public partial class PointHitTestParameters : global::System.Windows.Media.HitTestParameters { }
    public partial class RectangleGeometry : global::System.Windows.Media.Geometry { }
    public static partial class RenderOptions { }
    public partial class SolidColorBrush : global::System.Windows.Media.Brush { }
    public abstract partial class Transform : global::System.Windows.Media.GeneralTransform { }
    public partial class TransformCollection : global::System.Windows.Media.Animation.Animatable { }
    public partial class TransformGroup : global::System.Windows.Media.Transform { }
    public partial class TranslateTransform : global::System.Windows.Media.Transform { }
    public partial class Typeface { }
    public abstract partial class Visual : global::System.Windows.DependencyObject { }
    public partial class VisualCollection {
        public partial struct Enumerator { }
    }
    public static partial class VisualTreeHelper { }
}
namespace System.Windows.Media.Imaging
{
    public abstract partial class BitmapSource : global::System.Windows.Media.ImageSource { }
}

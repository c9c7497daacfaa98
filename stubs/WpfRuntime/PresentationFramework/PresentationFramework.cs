// Stand-in for WPF's PresentationFramework where no WPF exists (Mono): the types the project's assemblies name, without behaviour.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]
namespace Microsoft.Win32
{
    public abstract partial class CommonDialog { }
    public abstract partial class FileDialog : global::Microsoft.Win32.CommonDialog { }
    public partial class OpenFileDialog : global::Microsoft.Win32.FileDialog { }
}
namespace System.ComponentModel
{
    public static partial class DesignerProperties { }
}
namespace System.Windows
{
    public partial class Application : global::System.Windows.Threading.DispatcherObject { }
    public partial class ComponentResourceKey : global::System.Windows.ResourceKey { }
    public partial class DataTemplate : global::System.Windows.FrameworkTemplate { }
    public partial class EventSetter : global::System.Windows.SetterBase { }
    public partial class ExitEventArgs : global::System.EventArgs { }
    public delegate void ExitEventHandler(object sender, global::System.Windows.ExitEventArgs e);
    public partial class FrameworkContentElement : global::System.Windows.ContentElement, global::System.Windows.IInputElement { }
    public partial class FrameworkElement : global::System.Windows.UIElement, global::System.Windows.IInputElement { }
    public partial class FrameworkElementFactory { }
    public partial class FrameworkPropertyMetadata : global::System.Windows.UIPropertyMetadata { }
    [System.Flags] public enum FrameworkPropertyMetadataOptions : int
    {
        None = 0,
        AffectsMeasure = 1,
        AffectsArrange = 2,
        AffectsParentMeasure = 4,
        AffectsParentArrange = 8,
        AffectsRender = 16,
        Inherits = 32,
        OverridesInheritanceBehavior = 64,
        NotDataBindable = 128,
        BindsTwoWayByDefault = 256,
        Journal = 1024,
        SubPropertiesDoNotAffectRender = 2048,
    }
    public abstract partial class FrameworkTemplate : global::System.Windows.Threading.DispatcherObject { }
    public partial struct GridLength { }
    public enum GridUnitType : int
    {
        Auto = 0,
        Pixel = 1,
        Star = 2,
    }
    public enum HorizontalAlignment : int
    {
        Left = 0,
        Center = 1,
        Right = 2,
        Stretch = 3,
    }
    public static partial class LogicalTreeHelper { }
    public partial class MessageBox { }
    public enum MessageBoxButton : int
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4,
    }
    public enum MessageBoxImage : int
    {
        None = 0,
        Hand = 16,
        Question = 32,
        Exclamation = 48,
        Asterisk = 64,
        Stop = 16,
        Error = 16,
        Warning = 48,
        Information = 64,
    }
    public enum MessageBoxResult : int
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
    }
    public partial class PropertyPath { }
    public enum ResizeMode : int
    {
        NoResize = 0,
        CanMinimize = 1,
        CanResize = 2,
        CanResizeWithGrip = 3,
    }
    public partial class ResourceDictionary { }
    public abstract partial class ResourceKey : global::System.Windows.Markup.MarkupExtension
    {
        public override object ProvideValue(System.IServiceProvider serviceProvider) => this;
    }
    public partial class Setter : global::System.Windows.SetterBase { }
    public abstract partial class SetterBase { }
    public partial class SetterBaseCollection : global::System.Collections.ObjectModel.Collection<global::System.Windows.SetterBase> { }
    public partial class SizeChangedEventArgs : global::System.Windows.RoutedEventArgs { }
    public delegate void SizeChangedEventHandler(object sender, global::System.Windows.SizeChangedEventArgs e);
    public partial class StartupEventArgs : global::System.EventArgs { }
    public delegate void StartupEventHandler(object sender, global::System.Windows.StartupEventArgs e);
    public partial class Style : global::System.Windows.Threading.DispatcherObject { }
    public static partial class SystemParameters { }
    public partial struct Thickness { }
    public enum VerticalAlignment : int
    {
        Top = 0,
        Center = 1,
        Bottom = 2,
        Stretch = 3,
    }
    public partial class Window : global::System.Windows.Controls.ContentControl { }
    public partial class WindowCollection { }
    public enum WindowStartupLocation : int
    {
        Manual = 0,
        CenterScreen = 1,
        CenterOwner = 2,
    }
}
namespace System.Windows.Controls
{
    public partial class Border : global::System.Windows.Controls.Decorator { }
    public partial class Button : global::System.Windows.Controls.Primitives.ButtonBase { }
    public partial class CheckBox : global::System.Windows.Controls.Primitives.ToggleButton { }
    public partial class ColumnDefinition : global::System.Windows.Controls.DefinitionBase { }
    public partial class ColumnDefinitionCollection { }
    public partial class ComboBox : global::System.Windows.Controls.Primitives.Selector { }
    public partial class ContentControl : global::System.Windows.Controls.Control { }
    public partial class ContentPresenter : global::System.Windows.FrameworkElement { }
    public partial class ContextMenu : global::System.Windows.Controls.Primitives.MenuBase { }
    public partial class Control : global::System.Windows.FrameworkElement { }
    public partial class DataGrid : global::System.Windows.Controls.Primitives.MultiSelector { }
    public partial class DataGridBeginningEditEventArgs : global::System.EventArgs { }
    public abstract partial class DataGridBoundColumn : global::System.Windows.Controls.DataGridColumn { }
    public partial class DataGridCheckBoxColumn : global::System.Windows.Controls.DataGridBoundColumn { }
    public abstract partial class DataGridColumn : global::System.Windows.DependencyObject { }
    public partial struct DataGridLength { }
    public partial class DataGridRow : global::System.Windows.Controls.Control { }
    public partial class DataGridTemplateColumn : global::System.Windows.Controls.DataGridColumn { }
    public partial class DataGridTextColumn : global::System.Windows.Controls.DataGridBoundColumn { }
    public partial class DataTemplateSelector { }
    public partial class DatePicker : global::System.Windows.Controls.Control { }
    public partial class Decorator : global::System.Windows.FrameworkElement { }
    public abstract partial class DefinitionBase : global::System.Windows.FrameworkContentElement { }
    public enum Dock : int
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3,
    }
    public partial class DockPanel : global::System.Windows.Controls.Panel { }
    public partial class DocumentViewer : global::System.Windows.Controls.Primitives.DocumentViewerBase { }
    public partial class Expander : global::System.Windows.Controls.HeaderedContentControl { }
    public partial class Grid : global::System.Windows.Controls.Panel { }
    public partial class GroupBox : global::System.Windows.Controls.HeaderedContentControl { }
    public partial class HeaderedContentControl : global::System.Windows.Controls.ContentControl { }
    public partial class HeaderedItemsControl : global::System.Windows.Controls.ItemsControl { }
    public partial class InitializingNewItemEventArgs : global::System.EventArgs { }
    public delegate void InitializingNewItemEventHandler(object sender, global::System.Windows.Controls.InitializingNewItemEventArgs e);
    public partial class ItemCollection : global::System.Windows.Data.CollectionView { }
    public partial class ItemContainerGenerator { }
    public partial class ItemsControl : global::System.Windows.Controls.Control { }
    public partial class Label : global::System.Windows.Controls.ContentControl { }
    public partial class ListBox : global::System.Windows.Controls.Primitives.Selector { }
    public partial class MenuItem : global::System.Windows.Controls.HeaderedItemsControl { }
    public enum Orientation : int
    {
        Horizontal = 0,
        Vertical = 1,
    }
    public abstract partial class Panel : global::System.Windows.FrameworkElement { }
    public partial class PasswordBox : global::System.Windows.Controls.Control { }
    public partial class PrintDialog { }
    public partial class ProgressBar : global::System.Windows.Controls.Primitives.RangeBase { }
    public partial class RadioButton : global::System.Windows.Controls.Primitives.ToggleButton { }
    public partial class RowDefinition : global::System.Windows.Controls.DefinitionBase { }
    public partial class RowDefinitionCollection { }
    public enum ScrollBarVisibility : int
    {
        Disabled = 0,
        Auto = 1,
        Hidden = 2,
        Visible = 3,
    }
    public partial class ScrollChangedEventArgs : global::System.Windows.RoutedEventArgs { }
    public delegate void ScrollChangedEventHandler(object sender, global::System.Windows.Controls.ScrollChangedEventArgs e);
    public partial class ScrollViewer : global::System.Windows.Controls.ContentControl { }
    public partial class SelectionChangedEventArgs : global::System.Windows.RoutedEventArgs { }
    public delegate void SelectionChangedEventHandler(object sender, global::System.Windows.Controls.SelectionChangedEventArgs e);
    public partial class StackPanel : global::System.Windows.Controls.Panel { }
    public partial class TabControl : global::System.Windows.Controls.Primitives.Selector { }
    public partial class TabItem : global::System.Windows.Controls.HeaderedContentControl { }
    public partial class TextBlock : global::System.Windows.FrameworkElement { }
    public partial class TextBox : global::System.Windows.Controls.Primitives.TextBoxBase { }
    public partial class TextChangedEventArgs : global::System.Windows.RoutedEventArgs { }
    public delegate void TextChangedEventHandler(object sender, global::System.Windows.Controls.TextChangedEventArgs e);
    public partial class TreeView : global::System.Windows.Controls.ItemsControl { }
    public partial class UIElementCollection { }
    public partial class UserControl : global::System.Windows.Controls.ContentControl { }
    public partial class ValidationResult { }
    public abstract partial class ValidationRule { }
    public enum VirtualizationMode : int
    {
        Standard = 0,
        Recycling = 1,
    }
}
namespace System.Windows.Controls.Primitives
{
    public abstract partial class ButtonBase : global::System.Windows.Controls.ContentControl { }
    public abstract partial class DocumentViewerBase : global::System.Windows.Controls.Control { }
    public enum GeneratorStatus : int
    {
        NotStarted = 0,
        GeneratingContainers = 1,
        ContainersGenerated = 2,
        Error = 3,
    }
    public abstract partial class MenuBase : global::System.Windows.Controls.ItemsControl { }
    public abstract partial class MultiSelector : global::System.Windows.Controls.Primitives.Selector { }
    public enum PlacementMode : int
    {
        Absolute = 0,
        Relative = 1,
        Bottom = 2,
        Center = 3,
        Right = 4,
        AbsolutePoint = 5,
        RelativePoint = 6,
        Mouse = 7,
        MousePoint = 8,
        Left = 9,
        Top = 10,
        Custom = 11,
    }
    public partial class Popup : global::System.Windows.FrameworkElement { }
    public abstract partial class RangeBase : global::System.Windows.Controls.Control { }
    public partial class ScrollBar : global::System.Windows.Controls.Primitives.RangeBase { }
    public partial class ScrollEventArgs : global::System.Windows.RoutedEventArgs { }
    public delegate void ScrollEventHandler(object sender, global::System.Windows.Controls.Primitives.ScrollEventArgs e);
    public abstract partial class Selector : global::System.Windows.Controls.ItemsControl { }
    public abstract partial class TextBoxBase : global::System.Windows.Controls.Control { }
    public partial class ToggleButton : global::System.Windows.Controls.Primitives.ButtonBase { }
    public partial class UniformGrid : global::System.Windows.Controls.Panel { }
}
namespace System.Windows.Data
{
    public partial class Binding : global::System.Windows.Data.BindingBase { }
    public abstract partial class BindingBase : global::System.Windows.Markup.MarkupExtension
    {
        /// <summary>
        /// Always returns the binding itself; WPF returns a binding expression when the target is a
        /// dependency property.
        /// </summary>
        public override object ProvideValue(System.IServiceProvider serviceProvider) => this;
    }
    public partial class BindingExpression : global::System.Windows.Data.BindingExpressionBase { }
    public abstract partial class BindingExpressionBase { }
    public enum BindingMode : int
    {
        TwoWay = 0,
        OneWay = 1,
        OneTime = 2,
        OneWayToSource = 3,
        Default = 4,
    }
    public partial class CollectionView : global::System.Windows.Threading.DispatcherObject { }
    public partial class CollectionViewSource : global::System.Windows.DependencyObject { }
    public partial class FilterEventArgs : global::System.EventArgs { }
    public delegate void FilterEventHandler(object sender, global::System.Windows.Data.FilterEventArgs e);
    /// <summary>
    /// Declares no members, unlike WPF, where the interface declares Convert and ConvertBack over
    /// arrays of values.
    /// </summary>
    public interface IMultiValueConverter { }
    /// <summary>
    /// Declares no members, unlike WPF, where the interface declares Convert and ConvertBack.
    /// </summary>
    public interface IValueConverter { }
    public partial class ListCollectionView : global::System.Windows.Data.CollectionView { }
    public partial class RelativeSource : global::System.Windows.Markup.MarkupExtension
    {
        public override object ProvideValue(System.IServiceProvider serviceProvider) => this;
    }
    public enum RelativeSourceMode : int
    {
        PreviousData = 0,
        TemplatedParent = 1,
        Self = 2,
        FindAncestor = 3,
    }
}
namespace System.Windows.Documents
{
    public abstract partial class Adorner : global::System.Windows.FrameworkElement { }
    public partial class AdornerLayer : global::System.Windows.FrameworkElement { }
    public abstract partial class Block : global::System.Windows.Documents.TextElement { }
    public partial class BlockCollection : global::System.Windows.Documents.TextElementCollection<global::System.Windows.Documents.Block> { }
    public partial class DocumentReference : global::System.Windows.FrameworkElement { }
    public partial class DocumentReferenceCollection { }
    public partial class FixedDocument : global::System.Windows.FrameworkContentElement, global::System.Windows.Documents.IDocumentPaginatorSource { }
    public partial class FixedDocumentSequence : global::System.Windows.FrameworkContentElement, global::System.Windows.Documents.IDocumentPaginatorSource { }
    public partial class FlowDocument : global::System.Windows.FrameworkContentElement, global::System.Windows.Documents.IDocumentPaginatorSource { }
    public partial class Hyperlink : global::System.Windows.Documents.Span { }
    public abstract partial class Inline : global::System.Windows.Documents.TextElement { }
    public partial class Paragraph : global::System.Windows.Documents.Block { }
    public partial class Run : global::System.Windows.Documents.Inline { }
    public partial class Section : global::System.Windows.Documents.Block { }
    public partial class Span : global::System.Windows.Documents.Inline { }
    public partial class Table : global::System.Windows.Documents.Block { }
    public partial class TableCell : global::System.Windows.Documents.TextElement { }
    public partial class TableCellCollection { }
    public partial class TableColumn : global::System.Windows.FrameworkContentElement { }
    public partial class TableColumnCollection { }
    public partial class TableRow : global::System.Windows.Documents.TextElement { }
    public partial class TableRowCollection { }
    public partial class TableRowGroup : global::System.Windows.Documents.TextElement { }
    public partial class TableRowGroupCollection { }
    public abstract partial class TextElement : global::System.Windows.FrameworkContentElement { }
    public partial class TextElementCollection<TextElementType> { }
}
namespace System.Windows.Documents.Serialization
{
    public abstract partial class SerializerWriter { }
}
namespace System.Windows.Markup
{
    /// <summary>
    /// Declares no members, unlike WPF, where compiled markup hooks up events and styles through
    /// its Connect method.
    /// </summary>
    public interface IStyleConnector { }
    public static partial class XamlWriter { }
}
namespace System.Windows.Navigation
{
    public partial class RequestNavigateEventArgs : global::System.Windows.RoutedEventArgs { }
    public delegate void RequestNavigateEventHandler(object sender, global::System.Windows.Navigation.RequestNavigateEventArgs e);
}
namespace System.Windows.Shapes
{
    public partial class Polyline : global::System.Windows.Shapes.Shape { }
    public partial class Rectangle : global::System.Windows.Shapes.Shape { }
    public abstract partial class Shape : global::System.Windows.FrameworkElement { }
}

/*
 * Declares an attached boolean flag AskIfClosing, true by default, plus an extension that clears
 * it on an AvalonDock document and then closes that document.
 */
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Main
{
    public static class LayoutDocumentProperties
    {
        public static readonly DependencyProperty AskIfClosingProperty = DependencyProperty.RegisterAttached("AskIfClosing", typeof(bool), typeof(LayoutDocumentProperties), new PropertyMetadata(true));
        public static bool GetAskIfClosing(DependencyObject obj){
            return (bool)obj.GetValue(AskIfClosingProperty);
        }
        public static void SetAskIfClosing(DependencyObject obj, bool value){
            obj.SetValue(AskIfClosingProperty, value);
        }
        public static void CloseWithoutAsking(this Xceed.Wpf.AvalonDock.Layout.LayoutDocument ld){
            // Clearing first means code reading the flag during Close sees false; it stays false
            // afterwards.
            SetAskIfClosing(ld, false);
            ld.Close();
        }
    }
}

using System.Windows;
using System.Windows.Controls;

namespace Csbehere.CommonControls
{
    /// <summary>
    /// The OK and Cancel buttons of a dialog built in code: OK closes its window with a true
    /// result and is enabled only while CanOk holds; Cancel closes it with no result.
    /// </summary>
    public class OKAndCancel : StackPanel
    {
        private readonly Button ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75 };

        public bool CanOk { get => ok.IsEnabled; set => ok.IsEnabled = value; }

        public OKAndCancel()
        {
            Orientation = Orientation.Horizontal;
            HorizontalAlignment = HorizontalAlignment.Right;
            Margin = new Thickness(0, 10, 0, 0);
            ok.Click += (s, e) => Window.GetWindow(this).DialogResult = true;
            Children.Add(ok);
            Children.Add(new Button { Content = "Storno", IsCancel = true, MinWidth = 75, Margin = new Thickness(5, 0, 0, 0) });
        }
    }
}

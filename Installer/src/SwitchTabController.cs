/*
 * Steps a TabControl one tab forward or back, keeping Back enabled only past the first tab.
 * SetPrevControl must come before SetTabControl, which disables the stored Back button.
 */
using System.Windows.Controls;

namespace Installer
{
    /// <summary>
    /// Moves the wizard through the tabs in their order; Back is disabled on the first tab.
    /// </summary>
    class SwitchTabController : MainWindow.ISwitchTabController
    {
        Button _next, _prev;
        TabControl _tabs;

        public void SetNextControl(Button next) => _next = next;

        public void SetPrevControl(Button prev) => _prev = prev;

        public void SetTabControl(TabControl control)
        {
            _tabs = control;
            _tabs.SelectedIndex = 0;
            _prev.IsEnabled = false;
        }

        public TabItem OnNextStep() => Select(_tabs.SelectedIndex + 1);

        public TabItem OnPrevStep() => Select(_tabs.SelectedIndex - 1);

        TabItem Select(int index)
        {
            // An out-of-range index leaves the selection unchanged, so Next on the last tab
            // returns that tab again.
            if (index >= 0 && index < _tabs.Items.Count)
                _tabs.SelectedIndex = index;
            _prev.IsEnabled = _tabs.SelectedIndex > 0;
            return (TabItem)_tabs.SelectedItem;
        }
    }
}

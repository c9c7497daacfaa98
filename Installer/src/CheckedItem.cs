namespace Installer
{
    /// <summary>
    /// An item of a check list (reports to deploy).
    /// </summary>
    class CheckedItem
    {
        public CheckedItem(object item, bool isChecked)
        {
            Item = item;
            IsChecked = isChecked;
        }

        public object Item { get; }
        public bool IsChecked { get; set; }
    }
}

namespace Csbehere.CommonControls
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// An item that is preceded by an item separator unless it is the first item.
	/// </summary>
	public class SeparatedItemsControlItem : ContentControl
	{
		private bool isFirstItem;

		/// <summary>
		/// Gets or sets a value indicating whether this instance should not be preceded by the item separator.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is the first item in the control and should therefore not be preceded by the item separator; otherwise, <c>false</c>.
		/// </value>
		public bool IsFirstItem
		{
			get
			{
				return isFirstItem;
			}

			set
			{
				if (isFirstItem != value)
				{
					isFirstItem = value;
					// Before the template is applied there is no separator part, so this does
					// nothing; OnApplyTemplate catches up later.
					if (GetTemplateChild("separator") is FrameworkElement separator)
					{
						separator.Visibility = isFirstItem ? Visibility.Collapsed : Visibility.Visible;
					}
				}
			}
		}

		/// <summary>
		/// Hides the item separator once the template is applied if this instance is the first item.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// Calling the base first keeps the standard template work ahead of looking up the
			// named part.
			base.OnApplyTemplate();
			// A value set to false never touches the separator here; the template's own default
			// visibility applies.
			if (IsFirstItem)
			{
				if (GetTemplateChild("separator") is FrameworkElement separator)
				{
					separator.Visibility = Visibility.Collapsed;
				}
			}
		}
	}
}

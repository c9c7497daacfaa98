/*
 * Pairs an arbitrary item with a checked flag and a list of child objects.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Csbehere.CommonControls
{
	public class CheckedTreeItem
	{
		public bool IsChecked { get; set; } = false;
		public object Item { get; set; }
		public List<object> Children { get; set; }
	}
}

/*
 * Stacks children vertically. Measuring walks them from last to first, so later children claim
 * height first and earlier ones get only what remains. Arranging then places each child at its
 * desired height, top to bottom.
 */
namespace Csbehere.CommonControls
{
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;

	public class ShrinkingStackPanel: Panel
	{
		protected override Size MeasureOverride(Size availableSize)
		{
			Size arrangedSize = new Size();
			
			foreach (var child in InternalChildren.Cast<object>().Reverse())
			{
				((UIElement)child).Measure(availableSize);

				// For example, with 100 available where the last child wants 70 and the first
				// wants 50, they are allotted 70 and 30.
				var allottedHeight = System.Math.Min(((UIElement)child).DesiredSize.Height, availableSize.Height);
				availableSize.Height -= allottedHeight;
				arrangedSize.Height += allottedHeight;
				arrangedSize.Width = System.Math.Max(arrangedSize.Width, ((UIElement)child).DesiredSize.Width);
			}

			return arrangedSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			double height = 0;
			
			foreach (UIElement child in InternalChildren)
			{
				var rect = new Rect(0, height, finalSize.Width, child.DesiredSize.Height);
				height += child.DesiredSize.Height;
				child.Arrange(rect);
			}

			return finalSize;
		}
	}
}

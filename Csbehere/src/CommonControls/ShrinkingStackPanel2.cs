using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.CommonControls
{
	public class ShrinkingStackPanel2 : Panel
	{
		public static readonly DependencyProperty PreferredMaxHeightProperty = DependencyProperty.Register("PreferredMaxHeight", typeof(double?), typeof(ShrinkingStackPanel2));

		public double? PreferredMaxHeight
		{
			get { return (double?)GetValue(PreferredMaxHeightProperty); }
			set { SetValue(PreferredMaxHeightProperty, value); }
		}

		public static readonly DependencyProperty CanShrinkToProperty = DependencyProperty.RegisterAttached("CanShrinkTo", typeof(double?), typeof(ShrinkingStackPanel2));

		public static double? GetCanShrinkTo(DependencyObject obj)
		{
			return (double?)obj.GetValue(CanShrinkToProperty);
		}
		public static void SetCanShrinkTo(DependencyObject obj, double? value)
		{
			obj.SetValue(CanShrinkToProperty, value);
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			//The maximum height we can have
			double maxHeight = 0;
			double desiredWidth = 0;

			//Add up the minimum height of all our children, measuring those without CanShrinkTo
			foreach (UIElement child in InternalChildren.Cast<object>())
			{
				var shrink = GetCanShrinkTo(child);

				// Children without CanShrinkTo are measured with unbounded height; their desired
				// height then counts as their fixed minimum.
				if (shrink == null)
				{
					child.Measure(new Size(availableSize.Width, double.MaxValue));
					shrink = child.DesiredSize.Height;
				}

				// A child with CanShrinkTo is never measured here, so its DesiredSize comes from
				// an earlier pass or stays zero.
				maxHeight += shrink.Value;
				desiredWidth = Math.Max(desiredWidth, child.DesiredSize.Width);
			}

			
			//Grow to the preferred maximum height if it exceeds the height of the children
			if (PreferredMaxHeight != null && PreferredMaxHeight.Value > maxHeight)
				maxHeight = PreferredMaxHeight.Value;

			// Width is the full available width when bounded, otherwise the widest child.
			return new Size(double.IsInfinity(availableSize.Width) ? desiredWidth : availableSize.Width, maxHeight);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			//DesiredSize.Height	The space we want
			//mH					minimum size we want to have
			//CanShrink				Whether the control can shrink bellow mH to accommodate the parent
			//Height				mH if the control can not shrink, mH == DesiredSize.Height else
			Dictionary<UIElement, (double mH, bool canShrink)> measured = new Dictionary<UIElement, (double mH, bool canShrink)>();
			foreach (UIElement child in InternalChildren)
			{
				var shrink = GetCanShrinkTo(child);
				if (shrink != null)
				{
					//mH is specified
					measured.Add(child, (shrink.Value, true));
				}
				else
				{
					measured.Add(child, (child.DesiredSize.Height, false));
				}
			}

			var sized = new Dictionary<UIElement, double>();
			
			//All we have to do is arrange the elements
			if (measured.Values.Sum(h => h.mH) >= finalSize.Height)	//Not enough space, arrange them all with their defined size
			{
				sized = measured.ToDictionary(cah => cah.Key, cah => cah.Value.mH);
			}
			else
			{
				// If no child can shrink, this is zero; remaining is then left unused and the
				// division below never runs.
				int shrinkCounter = measured.Values.Count(cah => cah.canShrink);
				double remaining = finalSize.Height - measured.Values.Sum(h => h.mH);
				
				//Divide remaining space between controls that can shrink, using the following formula
				//var provided_height = control.mH + remaining / number_of_canShrink_controls_not_jet_handled;
				foreach (var cah in measured)
				{
					double providedHeight;
					if (cah.Value.canShrink)
					{
						// Each shrinkable child takes an equal share of what is left, e.g. 90
						// remaining over 3 children gives 30, then 60 over 2 gives 30, then 30.
						providedHeight = cah.Value.mH + remaining / shrinkCounter;
						shrinkCounter--;
					}
					else
					{
						providedHeight = cah.Value.mH;
					}
					// Non-shrinkable children subtract zero, so only shrinkable children reduce
					// the remaining space.
					remaining -= providedHeight - cah.Value.mH;
					sized.Add(cah.Key, providedHeight);
				}
			}

			//Now place the controls
			double height = 0;

			// Children are stacked in the order they were added to the dictionary, which follows
			// InternalChildren.
			foreach (KeyValuePair<UIElement, double> child in sized)
			{
				var rect = new Rect(0, height, finalSize.Width, child.Value);
				height += child.Value;
				child.Key.Arrange(rect);
			}

			return finalSize;
		}
	}
}

/*
 * Generic base that lets a Behavior subclass be switched on from markup through a boolean attached
 * property. Setting IsBehaviourEnabled to true adds a new TBehavior to the element's Interaction
 * behaviors unless one of that exact type is already there. Setting it to false removes the
 * existing one.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Linq;

namespace Csbehere.Utils.Behaviours
{
    public class AttachableBehavior<TControl, TBehavior> : Behavior<TControl>
    where TControl : DependencyObject
    where TBehavior : AttachableBehavior<TControl, TBehavior>, new()
    {

        /// <summary>
        /// The field is static in a generic class, so each TControl/TBehavior pair registers its
        /// own property.
        /// </summary>
        public static readonly DependencyProperty IsBehaviourEnabledProperty =
            DependencyProperty.RegisterAttached("IsBehaviourEnabled", typeof(bool), typeof(AttachableBehavior<TControl, TBehavior>),
                new PropertyMetadata(false, OnEnabledChanged));

        public static bool GetIsBehaviourEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsBehaviourEnabledProperty);
        }

        public static void SetIsBehaviourEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsBehaviourEnabledProperty, value);
        }

        static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only UIElement targets are handled, even though TControl only has to be a
            // DependencyObject.
            if (d is UIElement target)
            {
                var behaviors = Interaction.GetBehaviors(target);
                // The match is by exact type, so an instance of a subclass of TBehavior does not
                // count as present.
                var existingBehavior = behaviors.FirstOrDefault(b => b.GetType() == typeof(TBehavior)) as TBehavior;
                if (((bool)e.NewValue) && existingBehavior == null)
                {
                    behaviors.Add(new TBehavior());
                }
                else if (!(bool)e.NewValue)
                {
                    behaviors.Remove(existingBehavior);
                }
            }
        }
    }
}

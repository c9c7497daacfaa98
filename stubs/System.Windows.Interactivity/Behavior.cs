// Stand-in for System.Windows.Interactivity's Behavior: logic attached to one element.
namespace System.Windows.Interactivity
{
    public abstract class Behavior : DependencyObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject target)
        {
            // Attaching again throws here even for the same element, which the library ignores.
            if (AssociatedObject != null) throw new InvalidOperationException("The behavior is already attached.");
            AssociatedObject = target;
            OnAttached();
        }

        internal void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }
    }
}

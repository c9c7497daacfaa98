// Stand-in for System.Windows.Interactivity's Behavior<T>: a behavior for elements of type T.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}

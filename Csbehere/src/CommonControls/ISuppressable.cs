/*
 * Lets an implementer hold back collection-change notifications of one action kind and raise them
 * later.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;


namespace Csbehere.CommonControls
{
    public interface ISuppressable
    {
        void SuppressChangedEvents(NotifyCollectionChangedAction action);
        void FireChangedEvents();
    }
}

/*
 * Lets an implementer hand out one WPF ResourceDictionary through a read-only property.
 */
using System.Windows;

namespace Csbehere.AddInInterfaces
{
    public interface IPluginResource
    {
        ResourceDictionary Resources { get; }
    }
}

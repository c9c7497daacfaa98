/*
 * Gives an item one read-write flag telling whether access is granted to it.
 */
namespace Csbehere.AttachedProperties
{
    public interface IAccessControlledItem
    {
        bool AccessGranted { get; set; }
    }
}

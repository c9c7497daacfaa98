/*
 * Holds one read-only flag that says whether deletion is allowed.
 */
namespace Csbehere.Modules
{
    public class CanDeleteResult
    {
        public readonly bool CanDelete;

        public CanDeleteResult(bool acandelete)
        {
            CanDelete = acandelete;
        }
    }
}

/*
 * Defines a single public integer constant, REQUIRED_VERSION, with value 122.
 */
namespace Csbehere.commoncs
{
    public static class VersionConstants
    {
        public const  int REQUIRED_VERSION = 122;
    }
}

/*
 * Holds compile-time name constants, which callers compile into their own assemblies.
 */
namespace Csbehere.Modules.Activities
{
    public static class ModuleInfo
    {
        public const string Name = "Activities";
        public const string DeviceGroups_Name = "DeviceGroups";
        public const string People_Name = "People";
    }
}

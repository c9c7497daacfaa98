/*
 * Two states that tell whether a module is idle or busy.
 */
namespace Lantavex.UI.Desktop
{
    public enum ModuleBusy
    {
        Idle,
        Busy,
    }
}

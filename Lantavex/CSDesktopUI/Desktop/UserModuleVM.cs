using Lantavex.Base;

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// Base of module view models; ModuleBusyState tells the view whether the module is working.
    /// </summary>
    public class UserModuleVM : VMBase
    {
        private ModuleBusy _moduleBusyState = ModuleBusy.Idle;

        public ModuleBusy ModuleBusyState
        {
            get => _moduleBusyState;
            set => SetProperty(ref _moduleBusyState, value);
        }
    }
}

using System.Collections.Generic;

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// A module view model that receives the access levels the user holds for its module.
    /// </summary>
    public interface IModuleWithAccessControl
    {
        IEnumerable<short> AccessLevels { set; }
    }
}

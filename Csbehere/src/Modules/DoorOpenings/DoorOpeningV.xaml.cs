/*
 * Declares an empty control type used as the item view type for door-opening tables.
 */
using Csbehere.CommonControls;
using JalnoTro;
using Lantavex.UI.Generic;
using System.ServiceModel;
using System.Windows.Controls;
using Lantavex.UI.Desktop;

namespace Csbehere.Modules.DoorOpenings
{
    class DoorOpeningV : UserControlBase
    {

    }
}

/*
 * Module attribute that registers the week schedules module with its key, tree position, label and
 * access level, and no extra dictionary.
 */
using Lantavex.UI.Desktop;

using System.Collections.Generic;

namespace Csbehere.Modules.WeekShedules
{
    class WeekSchedulesModuleInfo : ModuleInfoAttribute
    {
        public WeekSchedulesModuleInfo()
        : base("WeekSchedules",
                TreePositions.BazovaData.Cas,
                Properties.Labels.TydenniRozvrhy,
                AccessLevelNames.FullAndReadOnly,
                (Dictionary<string, string>)null
                )
        {
        }
    }
}

/*
 * Holds one fixed, ordered list of module view types, from activities, roles and persons through
 * devices, schedules and settings to overviews, reports and an import. Callers get the types only
 * as a sequence, so the order of the array below is the whole of what this code defines.
 */
using System;
using System.Collections.Generic;
using Csbehere.Modules;
using Csbehere.Modules.Activities;
using Csbehere.Modules.Roles;
using Csbehere.Modules.Persons;

namespace Csbehere.Main
{
    /// <summary>
    /// Internal and static, so only code in this assembly can ask for the order, and there is no
    /// state to create or share between calls.
    /// </summary>
    static class ModuleOrder
    {
        /// <summary>
        /// Each call builds a new array, so a caller that casts the result back to an array and
        /// changes it cannot affect what later callers receive.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<Type> BasicOrder() 
        {
            // The array has 43 entries with no duplicates: 27 before the blank line, ending with
            // RelocationRulesV, and 16 after it, starting with DashboardV; the blank line is the
            // only mark of that split. Position in the array is the order, so moving a line
            // changes where that module appears to any caller that follows this sequence. Every
            // entry is written as typeof with a full name, so a renamed or removed type fails at
            // compile time rather than at run time. The last entry lives in the Skola namespace,
            // outside Csbehere.Modules, and sits at the end of the second group.
            return new Type[] {
                        typeof(Csbehere.Modules.Activities.ActivitiesV),
                        typeof(Csbehere.Modules.Roles.RolesV),
                        typeof(Csbehere.Modules.Teams.TeamsV),
                        typeof(Csbehere.Modules.Persongroups.PersonGroupsV),
                        typeof(Csbehere.Modules.PersonDutyTemplates.PersonDutyTemplatesV),
                        typeof(Csbehere.Modules.Persons.PersonsV),
                        typeof(Csbehere.Modules.Zones.ZonesV),
                        typeof(Csbehere.Modules.Areas.AreasV),
                        typeof(Csbehere.Modules.Controllers.ControllersV),
                        typeof(Csbehere.Modules.DeviceGroups.DeviceGroupsV),
                        typeof(Csbehere.Modules.AuthentDevices.AuthentDevicesV),
                        typeof(Csbehere.Modules.Terminals.TerminalsV),
                        typeof(Csbehere.Modules.WiegandButtons.WiegandButtonsV),
                        typeof(Csbehere.Modules.WeekShedules.WeekSchedulesV),
                        typeof(Csbehere.Modules.AdvancedSchedules.AdvancedSchedulesV),
                        typeof(Csbehere.Modules.WorkTimeRoundings.WorkTimeRoundingsV),
                        typeof(Csbehere.Modules.Holidays.HolidaysV),
                        typeof(Csbehere.Modules.FreeDayBlockCathegories.FreeDayBlockCathegoriesV),
                        typeof(Csbehere.Modules.FreeDayBlocks.FreeDayBlocksV),
                        typeof(Csbehere.Modules.GlobalSettings.GlobalSettingsV),
                        typeof(Csbehere.Modules.ModuleAccesses.ModuleAccessesV),
                        typeof(Csbehere.Modules.Settings.SettingsV),
                        typeof(Csbehere.Modules.Maintenance.MaintenanceV),
                        typeof(Csbehere.Modules.Maintenance.DatabaseMaintenanceV),
                        typeof(Csbehere.Modules.Scheduling.SchedulerV),
                        typeof(Csbehere.Modules.ComputerSettings.ComputerSettingsV),
                        typeof(Csbehere.Modules.RelocationRules.RelocationRulesV),

                        typeof(Csbehere.Modules.Dashboard.DashboardV),
                        typeof(Csbehere.Modules.BlockPresenceAuthorizing.BlockPresenceAuthorizingV),
                        typeof(Csbehere.Modules.DayOverview.DayOverview),
                        typeof(Csbehere.Modules.MonthOverview.MonthOverviewV),
                        typeof(Csbehere.Modules.MonthTable.MonthTableV),
                        typeof(Csbehere.Modules.MonthSaldos.MonthSaldosV),
                        typeof(Csbehere.Modules.Authentications.AuthenticationsV),
                        typeof(Csbehere.Modules.WorkTimeChangesOverview.WorkTimeChangesOverviewV),
                        typeof(Csbehere.Modules.ShiftEnumerator.ShiftEnumeratorV),
                        typeof(Csbehere.Modules.DeviceAccessOverview.DeviceAccessOverviewV),
                        typeof(Csbehere.Modules.PresentPeople.PresentPeopleV),
                        typeof(Csbehere.Modules.UDPCommunicationLog.UDPCommunicationLogV),
                        typeof(Csbehere.Modules.VykazPrace.VykazPrace),
                        typeof(Csbehere.Modules.VykazPraceKum.VykazPraceKum),
                        typeof(Csbehere.Modules.PodkladyKeMzdam.PodkladyKeMzdamV),
                        typeof(Skola.DBFImportPersons),
                    };         
        }

     
    }
}

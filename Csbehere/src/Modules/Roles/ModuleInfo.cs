/*
 * Names the Roles module and each of its sub-items with string constants, and maps each sub-item
 * to a display label. RolesModuleInfoAttribute hands the module name, tree position, plural label,
 * access level and that label map to the ModuleInfoAttribute base.
 */
using Lantavex.UI.Desktop;
using Csbehere.Properties;
using System.Collections.Generic;
using System.Windows;

namespace Csbehere.Modules.Roles
{
    public static class ModuleInfo
    {
        /// <summary>
        /// Module name passed first to the attribute base; the same string heads the role
        /// module-access entries.
        /// </summary>
        public const string Name = "Roles";
        public const string Areas_Name = "Areas";
        public const string Devices_Name = "Devices";
        public const string TerminalButtons_Name = "TerminalButtons";
        public const string Modules_Name = "Modules";

        public const string ConnectedRoles_Name = "ConnectedRoles";
        public const string MasterRoles_Name = "MasterRoles";

        public const string Members_Name = "Members";
        public const string People_Name = "People";
        public const string People_Caption = "Lidé";
        public const string Teams_Name = "Teams";
        public const string PersonGroups_Name = "PersonGroups";

        public const string Activities_Name = "Activities";

        public const string Controllers_Name = "Controllers";

        public const string NonAuthVacations_Name = "NonAuthVacations";

        /// <summary>
        /// Keys are the control names stored in rolecontrolaccess.controlname; renaming a constant
        /// detaches rows stored under the old name.
        /// </summary>
        static public Dictionary<string, string> ModuleSubItems
        {
            // A new dictionary is built on every read, so the labels and resources are looked up
            // each time.
            get
            {
                // The collection initializer calls Add for each pair, so two constants sharing a
                // value would throw ArgumentException on every read. Teams and PersonGroups take
                // their captions from application resources: FindResource throws if the key is
                // missing, and the cast fails if the resource is not a string. NonAuthVacations
                // uses a literal caption instead of a Labels entry.
                return new Dictionary<string, string>()
                {
                    { Areas_Name,               Labels.Oblasti },
                    { Devices_Name,             Labels.Zarizeni },
                    { TerminalButtons_Name,     Labels.TlacitkaTerminalu },
                    { Modules_Name  ,           Labels.Moduly },
                    { ConnectedRoles_Name  ,    Labels.ProvazaneRole },
                    { MasterRoles_Name,         Labels.MasterRolePro },
                    { Members_Name  ,           Labels.PrehledClenu },
                    { People_Name,              Labels.Lide },
                    { Teams_Name,               (string)Application.Current.FindResource("Label_teams") },
                    { PersonGroups_Name,        (string)Application.Current.FindResource("Label_persongroups") },
                    { Activities_Name,          Labels.Aktivity },
                    { Controllers_Name,         Labels.VzdaleneOtvirani },
                    { NonAuthVacations_Name,    "Neaut. blokové prezence" }
                };
            }
        }
    }

    /// <summary>
    /// ModuleSubItems is read when the attribute instance is built, so that instance keeps the
    /// labels current at that moment.
    /// </summary>
    class RolesModuleInfoAttribute : ModuleInfoAttribute
    {
        /// <summary>
        /// The sub-items passed here are what the control-access dialog lists for this module.
        /// </summary>
        public RolesModuleInfoAttribute() : base(
            ModuleInfo.Name,
            TreePositions.BazovaData.Lide,
            Labels.Role_Plural, 
            AccessLevelNames.FullAndReadOnly, 
            ModuleInfo.ModuleSubItems)
        {
        }

    }

}

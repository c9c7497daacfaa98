/*
 * Attribute supplying fixed DBFImportPersons module metadata to its base constructor: Addiny tree
 * group, description from Labels, Simple access level.
 */
using Lantavex.UI.Desktop;
using Csbehere.Modules;
using Csbehere.Properties;

namespace Skola
{
    class DBFImportPersonsModuleInfo: ModuleInfoAttribute
    {
        public DBFImportPersonsModuleInfo():base(
        name:"DBFImportPersons",
        group:TreePositions.Addiny,
        description:Labels.ImportOsobZDBFCSV,
        accessLevel:AccessLevelNames.Simple)
        {

        }
    }
}

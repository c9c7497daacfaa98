using JalnoTro;
using System.Linq;

namespace Csbehere.Modules.DeviceAccessOverview
{
    /// <summary>
    /// Loading the overview: who may pass which device at DisplayDateTime, as the database computes it.
    /// </summary>
    public sealed partial class DeviceAccessOverviewVM
    {
        public DeviceAccessOverviewVM()
        {
            refresh();
        }

        private void refresh()
        {
            var rows = _dbctx.deviceaccessoverview(DisplayDateTime).ToList();
            var persons = _dbctx.persons.ToDictionary(p => p.personid);
            var keys = _dbctx.personkeys.ToDictionary(k => k.personkeyid);
            var devices = _dbctx.authentdevices.ToDictionary(d => d.authentdeviceid);
            var entries = rows.Select(r => new AccessEntry
            {
                CanAccess = r.allowed,
                Person = persons.TryGetValue(r.personid, out var p) ? p : null,
                Key = r.personkeyid != null && keys.TryGetValue(r.personkeyid.Value, out var k) ? k : null,
                Device = devices.TryGetValue(r.authentdeviceid, out var d) ? d : null
            });
            // With CanAccessOnly set, only entries that may pass are listed.
            if (CanAccessOnly == true)
                entries = entries.Where(filterAccessible);
            Access = entries.ToList();
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using JalnoTro;
using Lantavex.Base;

namespace Skola
{
    /// <summary>
    /// State of the DBF import: whether a file is loaded (the import button waits for it) and the
    /// team whose settings new teams copy.
    /// </summary>
    public class DBFImportPersonsVM : VMBase
    {
        private bool _loaded;
        private team _selectedTeam;

        public bool Loaded { get => _loaded; set => SetProperty(ref _loaded, value); }
        public team SelectedTeam { get => _selectedTeam; set => SetProperty(ref _selectedTeam, value); }
        public List<team> Teams { get; }

        public DBFImportPersonsVM()
        {
            using (var dbctx = new CsbehereDbContext())
                Teams = dbctx.teams.OrderBy(t => t.name).ToList();
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using JalnoTro;
using Lantavex.Base;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using Csbehere.Modules;
using Csbehere.Modules.DoorTesting;
using Csbehere.Utils;

namespace Csbehere.Modules.Maintenance
{
    [MaintenanceModuleInfo]
    public partial class MaintenanceV : UserControl
    {
        public MaintenanceV()
        {
            InitializeComponent();
            // The view model is created after InitializeComponent, so XAML bindings resolve
            // against it.
            DataContext = new MaintenanceVM();
        }
    }

    /// <summary>
    /// Controller maintenance: lists the controllers and opens the door test on the checked ones.
    /// </summary>
    class MaintenanceVM : VMBase
    {
        public List<ItemAndChecked<controller>> Controllers { get; }

        public MaintenanceVM()
        {
            using (CsbehereDbContext ctx = new CsbehereDbContext())
            {
                // Checking puts a controller into this shared set; without a set, checking throws.
                var chosen = new HashSet<controller>();
                Controllers = ctx.controllers.OrderBy(c => c.name).ToList()
                    .Select(c => new ItemAndChecked<controller>(c, chosen)).ToList();
            }
        }

        public RelayCommand TestDoorsCommand => new RelayCommand(() =>
        {
            var checkedcontrollers = Controllers.Where(c => c.Checked).Select(c => c.Item).ToList();
            DocumentManager.FindOrCreateDocument_DDC<DoorTestingV>(v => v.DataContext = new DoorTestingVM(checkedcontrollers));
        });
    }
}

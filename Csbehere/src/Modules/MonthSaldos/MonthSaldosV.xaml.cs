/*
 * Registers the MonthSaldos module and defines its view, which creates its view model around the
 * grid and blocks cell edits row by row. The edit check recognises a text column by its binding
 * path and reads flags from the row's personstat. The start-minutes column depends on
 * caneditstartminutes. End minutes and both saldo correction columns depend on caneditendminutes.
 * Any other column can always be edited.
 */
using Lantavex.UI.Desktop;
using MilaLio.Modules;
using MilaLio.Utils;
using Csbehere.CommonControls;
using Csbehere.Utils;
using JalnoTro;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using Lantavex.UI.Generic;
using System.Data.Entity;
using System.Windows.Controls.Primitives;
using System.Windows.Shell;
using Task = System.Threading.Tasks.Task;
using CancellationTokenSource = System.Threading.CancellationTokenSource;
using Csbehere.Properties;

namespace Csbehere.Modules.MonthSaldos
{
    class MonthSaldosModuleInfo : ModuleInfoAttribute
    {
        public MonthSaldosModuleInfo()
            : base("MonthSaldos", TreePositions.Vyhodnoceni.Prehledy, Properties.Labels.MesicniPrehledSalda, AccessLevelNames.Simple, null) { }
    }

    /// <summary>
    /// Interaction logic for MonthSaldosV.xaml
    /// </summary>
    [MonthSaldosModuleInfo()]
    public partial class MonthSaldosV : UserControl
    {
        public MonthSaldosV()
        {
            InitializeComponent();
            // InitializeComponent creates MainGrid, so it has to run first; otherwise the view
            // model would receive a null grid.
            DataContext = new MonthSaldosVM(MainGrid);
        }

        private void MainGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            DataGridTextColumn col = e.Column as DataGridTextColumn;
            if (col != null)
            {
                Binding b = col.Binding as Binding;
                if (b != null)
                {
                    // Only text columns with a plain Binding get this far, so template columns and
                    // MultiBinding columns are never blocked. Using nameof keeps the paths
                    // matching if a property is renamed.
                    if (b.Path.Path == nameof(personstat.startminutes))
                    {
                        // The cast requires every row's DataContext to be a personstat; any other
                        // item would throw InvalidCastException.
                        if (!((personstat)e.Row.DataContext).caneditstartminutes)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else if (b.Path.Path == nameof(personstat.endminutes) || b.Path.Path == nameof(personstat.saldocorrection_minutes) || b.Path.Path == nameof(personstat.saldocorrection_ts))
                    {
                        if (!((personstat)e.Row.DataContext).caneditendminutes)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
        }
    }
}

/*
 * Derived classes compute the rows in spocti, and DoZobrazit stores them in Prehled through
 * SetProperty. Refresh and the Zobrazit button take that same path, so every display recomputes
 * the whole list. The grid passed to the constructor is only kept for derived classes to use.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Lantavex.Base;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;

namespace Csbehere.Modules
{
    /// <summary>
    /// A read-only overview: spocti computes the rows, DoZobrazit shows them.
    /// </summary>
    public abstract class ListingVMBase<T> : VMBase, IHasContextButtons, IRefreshable
    {
        protected readonly DataGrid maingrid;

        protected ListingVMBase(DataGrid amaingrid)
        {
            maingrid = amaingrid;
        }

        private List<T> _prehled;
        public List<T> Prehled
        {
            get { return _prehled; }
            private set { SetProperty(ref _prehled, value); }
        }

        protected abstract List<T> spocti();

        public void DoZobrazit() => Prehled = spocti();

        public void Refresh() => DoZobrazit();

        /// <summary>
        /// Each read builds a new array and RelayCommand. F5 runs the same recomputation as
        /// clicking Zobrazit.
        /// </summary>
        public virtual IEnumerable<ButtonData> ContextButtons => new[]
        {
            new ButtonData { Label = "Zobrazit", Command = new RelayCommand(DoZobrazit), Drawing = (System.Windows.Media.Drawing)System.Windows.Application.Current.FindResource("DG_Refresh"), Key = System.Windows.Input.Key.F5 }
        };
    }
}

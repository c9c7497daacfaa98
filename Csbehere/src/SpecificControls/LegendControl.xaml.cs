/*
 * Supplies the legend with lists of activities and areas, each with a name and a color. The
 * control creates its own view model, which fills both lists with fixed sample entries in the XAML
 * designer and, at run time, reads them once from the database sorted by name; the lists do not
 * change afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using JalnoTro;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Z.EntityFramework.Plus;

namespace Csbehere.SpecificControls
{
    /// <summary>
    /// Interakční logika pro LegendControl.xaml
    /// </summary>
    public partial class LegendControl : UserControl
    {
        public LegendControl()
        {
            InitializeComponent();
            // Each control instance gets its own view model, so every legend performs its own
            // database read.
            this.DataContext = new LegendControlVM();
        }
    }

    #region LegendControlVM

    /// <summary>
    /// ViewModel pro LegendControl.xaml
    /// </summary>
    public class LegendControlVM
    {
        private List<activity> _activities;
        public List<activity> Activities => _activities;

        private List<area> _areas;
        public List<area> Areas => _areas;

        public LegendControlVM()
        {
            // A fresh DependencyObject is enough to ask whether the code is running inside the
            // designer.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                //je v design rezimu, poskladám fejkový data
                _activities = new List<activity>()
                {
                    new activity() { name = "Svátek", color = unchecked((int)0xffb0e0e6) },
                    new activity() { name = "Práce", color = unchecked((int)0xff90ee90) },
                    new activity() { name = "Čvaňhání", color = unchecked((int)0xffffa500) }
                };

                // Colors are stored as int; unchecked allows hexadecimal literals above
                // int.MaxValue to be cast.
                _areas = new List<area>()
                {
                    new area() { name = "Prostory firmy", color = unchecked((int)0xffb22222) },
                    new area() { name = "Toaleta", color = unchecked((int)0xff8b4513) },
                    new area() { name = "Mimo firmu", color = unchecked((int)0xffffe4c4) }
                };
            }
            else
            {
                using (var ctx = new CsbehereDbContext())
                {
                    // Future defers both queries, so the first ToList sends them together in one
                    // round trip and the second ToList reads the result already fetched.
                    var futActivity = ctx.activities.OrderBy(a => a.name).Future();
                    var futArea = ctx.areas.OrderBy(a => a.name).Future();
                    _activities = futActivity.ToList();
                    _areas = futArea.ToList();
                }
            }
        }
    }

    #endregion
}

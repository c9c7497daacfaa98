/*
 * Hosts the job editor control and supplies a template selector that maps a job's Type to a
 * DataTemplate. The selector builds its map once, on first access, from JobActions.Actions.
 * Actions whose ViewType is a FrameworkElement get a template that creates that view, and all the
 * others share an empty Border template. SelectTemplate only looks the given Type up in that
 * cached map.
 */
using JalnoTro;
using Csbehere.Modules.Scheduling.Quartz;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using Csbehere.Modules.Scheduling;
using MilaLio.Scheduling;
using Csbehere.Utils;
using DataGridExtensions;
using Quartz;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using System.Windows.Shapes;

namespace Csbehere.Modules.Scheduling
{
    /// <summary>
    /// Interakční logika pro JobV.xaml
    /// </summary>
    public partial class JobV : UserControlBase
    {
        public JobV()
        {
            InitializeComponent();
        }
    }

    public class ExtraPropertiesTemplateSelector : DataTemplateSelector
    {
        private static Dictionary<Type, DataTemplate> _extraTemplates;
        /// <summary>
        /// Built lazily on first read and then kept for the rest of the process; ToDictionary
        /// throws if two actions report the same JobType.
        /// </summary>
        public static Dictionary<Type, DataTemplate> ExtraTemplates
        {
            get
            {
                return _extraTemplates ?? (_extraTemplates = GetJobTemplates().ToDictionary(t=>t.jobtype, t=>t.datatemplate));
            }
        }
        private static IEnumerable<(Type jobtype, DataTemplate datatemplate)> GetJobTemplates()
        {
            foreach (var job in JobActions.Actions)
            {
                if (job.ViewType!=null && typeof(FrameworkElement).IsAssignableFrom(job.ViewType))
                {
                    var f = new FrameworkElementFactory(job.ViewType);
                    // OneWayToSource pushes the created view's own DataContext into
                    // CurrentItem.ActionDCtx of the nearest ContentControl's DataContext, so the
                    // view supplies that object rather than reading it.
                    var b = new Binding() { Path = new PropertyPath("DataContext.CurrentItem.ActionDCtx"), Mode = BindingMode.OneWayToSource, RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ContentControl), 1) };
                    f.SetBinding(FrameworkElement.DataContextProperty, b);
                    var t= new DataTemplate(job.JobType) { VisualTree = f };
                    yield return (job.JobType, t);
                }
                else yield return (job.JobType, DefaultTemplate);
            }
        }

        private static DataTemplate _defaultTemplate;
        private static DataTemplate DefaultTemplate
        {
            // One shared template whose visual tree is an empty Border, used for every action
            // without a usable FrameworkElement view.
            get => _defaultTemplate ?? (_defaultTemplate = new DataTemplate(typeof(AJobBase)) { VisualTree = new FrameworkElementFactory(typeof(Border)) });
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not a Type, and Types missing from the map, get no template from this
            // selector.
            if (!(item is Type)) return null;
            var t = item as Type;
            if (ExtraTemplates.TryGetValue(t, out DataTemplate d)) return d;
            return null;
        }
    }

}

/*
 * Shows every authentication device as a checkable leaf grouped under its device group, using the
 * generic check-box tree. CreateTree loads the devices with their groups into the bound context,
 * groups the context's local copies, and passes a single root node, the flattened leaves and the
 * tree element to Init.
 */
using JalnoTro;
using Csbehere.CommonControls;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Windows;
using System.Linq;
using System.Windows.Controls;
using System.Collections.Generic;

namespace Csbehere.SpecificControls
{
    /// <summary>
    /// Interakční logika pro AuthentDeviceTree.xaml
    /// </summary>
    public partial class AuthentDeviceTree : CheckBoxTree<authentdevice>
    {
        public CsbehereDbContext dbctx
        {
            get => (CsbehereDbContext)GetValue(dbctxProperty);
            set => SetValue(dbctxProperty, value);
        }
        /// <summary>
        /// Registered so that the context can be supplied by binding; it must be set before
        /// CreateTree runs, because CreateTree reads it without a check.
        /// </summary>
        public new static readonly DependencyProperty dbctxProperty = DependencyProperty.Register(nameof(dbctx), typeof(CsbehereDbContext), typeof(AuthentDeviceTree));
        protected override void CreateTree()
        {
            dbctx.authentdevices.Include(ad => ad.devicegroup).Load();
            // Grouping the Local cache reuses the entities just loaded instead of running a second
            // query; devices without a group end up under a group node whose key is null.
            List<IGrouping<devicegroup, LeafNode<authentdevice>>> grouping = dbctx.authentdevices.Local
                .GroupBy(p => p.devicegroup, p => new LeafNode<authentdevice>() { data = p, tree = this }).ToList();


            this.Init(new TreeNode[] { new TreeNode() { children = grouping.Select(grp => new DeviceGroupNode() { devicegroup = grp.Key, children = grp.ToList() }).ToList() } }, grouping.SelectMany(grp => grp), tree);
        }

        public AuthentDeviceTree()
        {
            InitializeComponent();
        }

        internal class DeviceGroupNode : TreeNode
        {
            public devicegroup devicegroup { get; set; }
        }
    }
}

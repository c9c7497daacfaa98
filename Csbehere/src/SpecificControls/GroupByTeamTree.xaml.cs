/*
 * Shows the people visible to the logged-in user as checkable leaves grouped by team, using the
 * generic check-box tree.
 */
using System.Collections.Generic;
using System.Linq;
using JalnoTro;
using Csbehere.CommonControls;

namespace Csbehere.SpecificControls
{
    /// <summary>
    /// Interakční logika pro GroupByTeamTree.xaml
    /// </summary>
    public partial class GroupByTeamTree : CheckBoxTree<person>
    {
        public GroupByTeamTree()
        {
            InitializeComponent();
        }
        protected override void CreateTree()
        {
            // Grouping and Init stay inside the using block, so the context is still open while
            // relatedperson and team are read from the loaded rows.
            using (var ctx = new CsbehereDbContext())
            {
                // ToList runs the viewer filter in the database; the grouping by team then happens
                // in memory.
                List<IGrouping<team, LeafNode<person>>> grouping = ctx.visiblepersons.Where(p => p.masterpersonid == App.LoggedPersonId).ToList()
                    .GroupBy(p => p.relatedperson.team, p => new LeafNode<person>() { data = p.relatedperson, tree = this }).ToList();

                this.Init(new TreeNode[] { new TreeNode() { children = grouping.Select(grp => new TeamNode() { data = grp.Key, children = grp.ToList() }).ToList() } }, grouping.SelectMany(grp => grp), tree);
            }
        }

        internal class TeamNode : TreeNode
        {
            public team data { get; set; }
        }
    }
}

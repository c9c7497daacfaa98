/*
 * Edit screen for a single area. The view model loads all zones ordered by name and the person
 * states whose target area is this area. It exposes the area's role access as a check list.
 * AreaRoles is built on first use, covering every role that has area-level access control. For
 * each role it uses the area's existing rolearea or a new one with no access, and it passes
 * CurrentItem.roleareas along as the second collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using JalnoTro;
using System.Data.Entity;
using Csbehere.Utils;

namespace Csbehere.Modules.Areas
{
    /// <summary>
    /// Interaction logic for AreaV.xaml
    /// </summary>
    public partial class AreaV
    {
        public AreaV()
        {
            InitializeComponent();
        }
    }

    public class AreaVM : ItemVMBaseNew<area, SimpleEntityFactory<area>>
    {
        public List<zone> AllZones { get; }
        public IEnumerable<personstate> PeopleInArea { get; }

        private ItemsAndChecked<rolearea> _areaRoles;
        public ItemsAndChecked<rolearea> AreaRoles
        {
            get
            {
                if(_areaRoles == null)
                {
                    // AsEnumerable runs the role query first and does the rest in memory. The
                    // lambda builds objects and searches CurrentItem.roleareas, which cannot be
                    // turned into SQL. SingleOrDefault throws if the area holds two roleareas for
                    // the same role.
                    _areaRoles = new ItemsAndChecked<rolearea>(dbctx.roles.Where(r => r.accesscontroltype == AccessControlLevel.Area).AsEnumerable().Select(r =>
                            {
                                var ra = CurrentItem.roleareas.SingleOrDefault(x => x.roleid == r.roleid);
                                if(ra == null)
                                {
                                    // A role with no access entry yet gets an unsaved rolearea set
                                    // to None, already linked to this area and role.
                                    ra = new rolearea()
                                    {
                                        accesstype = AreaAccessType.None,
                                        area = CurrentItem,
                                        areaid = CurrentItem.areaid,
                                        role = r,
                                        roleid = r.roleid
                                    };
                                }
                                return ra;
                            }), CurrentItem.roleareas);
                }
                return _areaRoles;
            }
        }

        public AreaVM(Func<CsbehereDbContext, (area, bool)> itemgetter) : base(itemgetter)
        {
            AllZones = dbctx.zones.OrderBy(z => z.name).ToList();
            
            // ToList takes a snapshot when the model is built, so later changes in person states
            // are not reflected.
            PeopleInArea = dbctx.personstates.Where(ps => ps.toareaid == CurrentItem.areaid).ToList();

            //pokud je pouze jedna zóna, pak ji automaticky nastav jako výchozí
            if (IsNew && CurrentItem.zone == null && AllZones.Count == 1)
                CurrentItem.zone = AllZones.Single();
        }

        public override string TabTitle => Properties.Labels.Oblast + ": " + CurrentItem.name;

        rolearea adf(role r)
        {
            var ra = CurrentItem.roleareas.SingleOrDefault(x => x.roleid == r.roleid);
            if (ra == null)
            {
                ra = new rolearea()
                {
                    accesstype = AreaAccessType.None,
                    area = CurrentItem,
                    areaid = CurrentItem.areaid,
                    role = r,
                    roleid = r.roleid
                };
            }
            return ra;
        }

    }
}

/*
 * Edits one relocation rule. At construction it loads teams, the activities with passpresence set,
 * and areas from the context, each sorted by name. Activities and areas are also wrapped in proxy
 * lists that begin with one proxy built with no argument. Check-box collections over the rule's
 * teams, areas and activities are built lazily from those lists. An extra context button previews
 * how many people the rule would move, asks for confirmation, then applies it through the context,
 * and is enabled only when nothing is left unsaved.
 */
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using JalnoTro;
using Csbehere.Utils;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace Csbehere.Modules.RelocationRules
{
  internal class RelocationRuleVM : ItemVMBase<relocationrule>
  {
    public RelocationRuleVM()
    {
      // ToList materializes each query once, so bindings that enumerate these lists repeatedly do
      // not query the database again.
      this.AllTeams = (IEnumerable<team>) Enumerable.ToList<team>(Queryable.OrderBy<team, string>((IQueryable<team>) this.dbctx.teams, (Expression<Func<team, string>>) (t => t.name)));
      // Only activities with passpresence set appear, both in the activity check boxes and in the
      // target picker.
      this.SelectableActivities = (IEnumerable<activity>) Enumerable.ToList<activity>(Queryable.OrderBy<activity, string>(Queryable.Where<activity>((IQueryable<activity>) this.dbctx.activities, (Expression<Func<activity, bool>>) (a => a.passpresence)), (Expression<Func<activity, string>>) (a => a.name)));
      this.AllAreas = (IEnumerable<area>) Enumerable.ToList<area>(Queryable.OrderBy<area, string>((IQueryable<area>) this.dbctx.areas, (Expression<Func<area, string>>) (a => a.name)));
      // The count is one more than the selectable activities. For example, 3 activities give 4
      // proxies, the parameterless one first.
      this.SelectableActivityProxies = (IEnumerable<ProxyForActivity>) Enumerable.ToList<ProxyForActivity>(Enumerable.Concat<ProxyForActivity>((IEnumerable<ProxyForActivity>) new ProxyForActivity[1]
      {
        new ProxyForActivity()
      }, Enumerable.Select<activity, ProxyForActivity>(this.SelectableActivities, (Func<activity, ProxyForActivity>) (a => new ProxyForActivity(a)))));
      this.AllAreaProxies = (IEnumerable<ProxyForArea>) Enumerable.ToList<ProxyForArea>(Enumerable.Concat<ProxyForArea>((IEnumerable<ProxyForArea>) new ProxyForArea[1]
      {
        new ProxyForArea()
      }, Enumerable.Select<area, ProxyForArea>(this.AllAreas, (Func<area, ProxyForArea>) (a => new ProxyForArea(a)))));
    }

    public override string TabTitle
    {
      get
      {
        return "Předpis: " + this.CurrentItem.name;
      }
    }

    protected override relocationrule CreateNewItem()
    {
      relocationrule relocationrule = base.CreateNewItem();
      // A new rule starts at priority 1, with all five mode fields set to enum value 1.
      relocationrule.priority = (short) 1;
      relocationrule.sourceactivitymode = (RelocationSourceMode) 1;
      relocationrule.sourceareamode = (RelocationSourceMode) 1;
      relocationrule.teammode = (RelocationSourceMode) 1;
      relocationrule.targetactivitymode = (RelocationChangeMode) 1;
      relocationrule.targetareamode = (RelocationChangeMode) 1;
      return relocationrule;
    }

    public IEnumerable<team> AllTeams { get; }

    public IEnumerable<activity> SelectableActivities { get; }

    public IEnumerable<area> AllAreas { get; }

    public IEnumerable<ProxyForActivity> SelectableActivityProxies { get; }

    // The check box rows over the rule's own teams, source areas and source activities; a checked
    // row is added to the rule's set and an unchecked one removed from it.
    private ItemsAndChecked<team> _teamsChecked;
    public ItemsAndChecked<team> TeamsChecked
    {
      // Created on first read and then cached, over whatever CurrentItem.teams holds at that
      // moment.
      get { return _teamsChecked ?? (_teamsChecked = new ItemsAndChecked<team>(AllTeams, CurrentItem.teams)); }
    }

    private ItemsAndChecked<area> _areasChecked;
    public ItemsAndChecked<area> AreasChecked
    {
      get { return _areasChecked ?? (_areasChecked = new ItemsAndChecked<area>(AllAreas, CurrentItem.areas)); }
    }

    private ItemsAndChecked<activity> _activitiesChecked;
    public ItemsAndChecked<activity> ActivitiesChecked
    {
      get { return _activitiesChecked ?? (_activitiesChecked = new ItemsAndChecked<activity>(SelectableActivities, CurrentItem.activities)); }
    }

    public IEnumerable<ProxyForArea> AllAreaProxies { get; }

    protected override void CreateContextButtons(List<ButtonData> list)
    {
      base.CreateContextButtons(list);
      // CanExecute checks the change tracker, so Apply is enabled only while the context has no
      // pending changes.
      list.Add(new ButtonData()
      {
        Command = (System.Windows.Input.ICommand) new RelayCommand(new System.Action(this.RunRule), (Func<bool>) (() => !((DbContext) this.dbctx).ChangeTracker.HasChanges())),
        Label = "Aplikovat",
        Drawing = (System.Windows.Media.Drawing) Application.Current.FindResource((object) "_118_user_checkDrawingGroup")
      });
    }

    private void RunRule()
    {
      // Repeats the CanExecute condition, so the rule cannot run when edits have not been saved.
      if (((DbContext) this.dbctx).ChangeTracker.HasChanges())
        throw new InvalidOperationException("zmeny nejsou ulozeny?!");
      // The preview passes null for the date and the middle argument and filters by this rule's
      // id. Any answer other than Yes returns without applying.
      if (MessageBox.Show(string.Format("Předpis přesune cca. {0} lidí, provést?", (object) Queryable.Count<relocationruleresult_Result>(this.dbctx.relocationruleresult(new DateTime?(), new short?(), new short?(this.CurrentItem.relocationruleid)))), "Předpis", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
        return;
      // Takes the same arguments as the preview. The returned integer is reported as the number of
      // people moved.
      int num = this.dbctx.applyrelocationrules(new DateTime?(), new short?(), new short?(this.CurrentItem.relocationruleid));
      MessageBox.Show(string.Format("{0} osob přesunuto.", (object) num));
    }

    public ProxyForActivity TargetActivityProxy
    {
      get
      {
        // Returns null if the current activity is not in the list, for example one without
        // passpresence; matching is by reference, so it must come from the same context.
        return Enumerable.SingleOrDefault<ProxyForActivity>(this.SelectableActivityProxies, (Func<ProxyForActivity, bool>) (sap => object.ReferenceEquals((object) sap.Item, (object) this.CurrentItem.activity)));
      }
      set
      {
        // value must not be null, since value.Item is read. The notification makes bindings read
        // the getter again.
        this.CurrentItem.activity = value.Item;
        this.RaisePropertyChanged("TargetActivityProxy");
      }
    }

    public ProxyForArea TargetAreaProxy
    {
      get
      {
        // Unlike the activity getter, Single throws unless exactly one proxy holds the rule's area
        // by reference.
        return Enumerable.Single<ProxyForArea>(this.AllAreaProxies, (Func<ProxyForArea, bool>) (sap => object.ReferenceEquals((object) sap.Item, (object) this.CurrentItem.area)));
      }
      set
      {
        this.CurrentItem.area = value.Item;
        this.RaisePropertyChanged("TargetAreaProxy");
      }
    }
  }
}

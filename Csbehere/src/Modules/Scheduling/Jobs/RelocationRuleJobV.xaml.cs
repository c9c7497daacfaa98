/*
 * Edits which relocation rules a scheduled job runs, stored in one ruleids parameter. An empty
 * string means all rules, "P" plus a priority means the rules of that priority, and "R" plus an id
 * means a single rule. Three boolean properties act as mode switches that rebuild RuleIds from the
 * last priority and rule id entered. Priority and RuleId remember their values in every mode but
 * rewrite RuleIds only while their own mode is active. The RuleIds setter parses the string back
 * into these remembered values and notifies every dependent property.
 */
using JalnoTro;
using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.Modules.Scheduling.Jobs
{
    /// <summary>
    /// Interaction logic for RelocationRuleJobV.xaml
    /// </summary>
    [JobMetadata(
        DisplayName = "Provést předpisy změn oblastí/aktivit",
        JobType = typeof(RelocationRuleJob))]
    public partial class RelocationRuleJobV
    {
        public RelocationRuleJobV()
        {
            InitializeComponent();
            Loaded += RelocationRuleJobV_Loaded;
        }

        private void RelocationRuleJobV_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DataContext = new RelocationRuleJobVM();
            this.Loaded -= RelocationRuleJobV_Loaded;
        }
    }

    class RelocationRuleJobVM : AJobVMBase
    {
        string _ruleIds = "";
        [JobParam(ParameterName = "ruleids")]
        public string RuleIds
        {
            get { return _ruleIds; }
            set
            {
                SetProperty(ref _ruleIds, value);

                // For example, "P3" stores "3" as the remembered priority. Switching modes later
                // reuses it.
                if (_ruleIds.StartsWith("P"))
                {
                    lastpriority = _ruleIds.Substring(1);
                }

                if (_ruleIds.StartsWith("R"))
                {
                    short ruleid;
                    // "R12" stores 12. "R" alone, which the OneRule setter produces when no rule
                    // id is set, or "Rx" both fail to parse and clear the remembered id to null.
                    if (short.TryParse(_ruleIds.Substring(1), out ruleid))
                        lastruleid = ruleid;
                    else
                        lastruleid = null;
                }

                // All five dependent properties are derived from _ruleIds, so each one is
                // re-raised even when SetProperty reported no change.
                RaisePropertyChanged(nameof(AllRules));
                RaisePropertyChanged(nameof(PriorityRules));
                RaisePropertyChanged(nameof(Priority));
                RaisePropertyChanged(nameof(OneRule));
                RaisePropertyChanged(nameof(RuleId));

            }
        }

        public bool AllRules
        {
            get { return string.IsNullOrEmpty(_ruleIds); ; }
            // Setting a mode to false is ignored. Only setting the chosen mode to true rewrites
            // RuleIds.
            set { if (value) RuleIds = ""; }
        }

        public bool PriorityRules
        {
            get { return _ruleIds.StartsWith("P"); }
            set { if (value) RuleIds = "P" + lastpriority; }
        }

        string lastpriority = "";

        public string Priority
        {
            get { return lastpriority; }
            set
            {
                // With priority mode active, entering 5 sets RuleIds to "P5". In the other modes,
                // the value is only remembered.
                if (SetProperty(ref lastpriority, value) && PriorityRules)
                {
                    RuleIds = "P" + lastpriority;
                }
            }
        }

        public bool OneRule
        {
            get { return _ruleIds.StartsWith("R"); }
            set { if (value) RuleIds = $"R{lastruleid}"; }
        }

        short? lastruleid;

        public short? RuleId
        {
            get
            {
                return lastruleid;
            }
            set
            {
                // With single-rule mode active, choosing id 7 sets RuleIds to "R7". Choosing null
                // gives "R".
                if (SetProperty(ref lastruleid, value) && OneRule)
                {
                    RuleIds = $"R{lastruleid}";
                }
            }
        }

        public IEnumerable<relocationrule> RelocationRules
        {
            get
            {
                // Each read opens a new context and queries the database again. ToList
                // materializes the rules before the context is disposed.
                using (CsbehereDbContext ctx = new CsbehereDbContext())
                {
                    return ctx.relocationrules.OrderBy(rr => rr.name).ToList();
                }
            }
        }
    }
}

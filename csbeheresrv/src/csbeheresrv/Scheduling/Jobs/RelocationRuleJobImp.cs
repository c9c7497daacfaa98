using JalnoTro;
using MilaLio.Scheduling.Jobs;
using System;

namespace csbeheresrv.Scheduling.Jobs
{
	class RelocationRuleJobImp : RelocationRuleJob
	{
		public override (bool success, string message) DoJob(string ruleids)
		{
			using (var ctx = new CsbehereDbContext()) {
				int count;
				// Accepted forms: empty runs all rules, "P<id>" one person rule, "R<id>" one role
				// rule; the id must fit a short and the prefix is case-sensitive.
				if(string.IsNullOrEmpty(ruleids)) {
					count = ctx.applyrelocationrules(
						null , //using default date
						null  , //run person rules
						null //run role rules
					);
				} else if(ruleids.StartsWith("P")) {
					count = ctx.applyrelocationrules(
						null , //using default date
						short.Parse(ruleids.Substring(1)), //run person rules
						null //run role rules
					);
				} else if(ruleids.StartsWith("R")) {
					count = ctx.applyrelocationrules(
						null , //using default date
						null, //run person rules
						short.Parse(ruleids.Substring(1)) //run role rules
					);
				} else {
					throw new Exception("Unexpected rule ids " + ruleids);
				}
				return (true, string.Format("Změněna prezence {0} lidí", count));
			}
		}
	}
}

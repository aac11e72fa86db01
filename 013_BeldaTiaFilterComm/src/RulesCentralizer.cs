/*
 * Collects rules from several sources into one list with fresh, consecutive priorities starting at
 * 0.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{ 
    public class RulesCentralizer
    {
        private List<Rule> rules;

        public RulesCentralizer()
        {
            this.rules = new List<Rule>();
        }

        public void Add(IEnumerable<Rule> rules)
        {
            // Example: a batch with priorities 10 and 3 becomes 0 and 1 in that order, and a later
            // batch continues at 2; OrderBy is stable, so ties keep their input order.
            foreach (var rule in rules.OrderBy(r => r.RuleInfo.Priority))
            {
                var copyRule = rule.CloneInfo();
                copyRule.RuleInfo.Priority = this.rules.Count; 
                this.rules.Add(copyRule);
            }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<Rule> RulesList
        {
            get
            {
                return this.rules;
            }
        }
    }
}

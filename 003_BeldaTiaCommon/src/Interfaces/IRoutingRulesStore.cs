/*
 * Lists routing rules, reads and sets each rule's on or off state by Guid, and switches routing as
 * a whole on or off.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IRoutingRulesStore
    {
        IEnumerable<RoutingRule> GetRules();

        void SetRuleState(Guid id, bool newState);

        bool GetRuleState(Guid id);

        void EnableRouting();

        void DisableRouting();
    }
}

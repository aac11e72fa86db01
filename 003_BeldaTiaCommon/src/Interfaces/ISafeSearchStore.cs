/*
 * Provides the safe search filter rules, and lets the store be enabled or disabled.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface ISafeSearchStore
    {
        IEnumerable<Rule> GetSafeSearchRules();

        void SetStoreEnabledState(bool isEnabled);
    }
}

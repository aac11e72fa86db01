/*
 * Turns a set of Windows identities into an applies-to condition. The contract form lists one
 * string per identity, its Sid or, when the Sid is null or empty, its Name; the request filter
 * form keeps both Sid and Name for each identity as AppliesToTypeUser entries. With no identities
 * the condition is empty and the contract form returns null.
 */
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class User : Condition
    {
        private IEnumerable<WindowsIdentityFilter> identities;

        public User(IEnumerable<WindowsIdentityFilter> identities)
        {
            this.identities = identities;
            this.IsEmpty = !identities.Any();
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }
            var result = CreateCondition();
            this.AddIncluded(result.AppliesToCondition);
            allConditions.Add(result);
            return result.Id;
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            if (parentFilter.AppliesTo == null)
            {
                // Created only when missing, so conditions added to the same filter share one
                // AppliesTo list.
                parentFilter.AppliesTo = new List<AppliesToCondition>();
            }
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            // Assumes InitializeRemoteParentFilterIfNeeded ran first; each call adds one more
            // AppliesToCondition.
            parentFilter.AppliesTo.Add(CreateRemoteCondition());
        }
        private AppliesToCondition CreateRemoteCondition()
        {
            var result = new AppliesToCondition();
            result.Include = new List<UserGroupType>();
            foreach (var identity in identities)
            {
                result.Include.Add(new AppliesToTypeUser { Sid = identity.Sid, Value = identity.Name });
            }
            return result;
        }
        private Contracts.Condition CreateCondition()
        {
            var result = CreateEmptyCondition();
            result.AppliesToCondition = new Contracts.AppliesToCondition()
            {
                Included = new List<string>()
            };
            return result;
        }
        private void AddIncluded(Contracts.AppliesToCondition appliesToCondition)
        {            
                // An identity with Sid "" and Name "n" contributes "n"; one with both set
                // contributes only its Sid.
                var included = identities.Select(i => string.IsNullOrEmpty(i.Sid) ? i.Name : i.Sid);
                appliesToCondition.Included.AddRange(included);         
        }
    }
}

/*
 * Describes a policy that applies one action to a list of applications, with value equality built
 * on fields from BasePolicyData plus its own. Equals and GetHashCode walk TargetApplications in
 * order, so the same applications in a different order make a different, unequal policy.
 * ApplicationPoliciesList only wraps a sequence of policies for transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Policy for applications
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ApplicationPolicy : BasePolicyData
    {
        #region Public methods

        public override bool Equals(object other)
        {
            var result = false;

            if (other is ApplicationPolicy)
            {
                var otherPolicy = (ApplicationPolicy)other;

                result = this.ID.Equals(otherPolicy.ID) &&
                    this.Action == otherPolicy.Action &&
                    this.Name.Equals(otherPolicy.Name) &&
                    this.IsActive == otherPolicy.IsActive;

                // Counts are compared before elements, so lists of different lengths fail here;
                // for example, targets [A, B] against [A, B, C] stop at this check.
                if (result)
                    result = this.TargetApplications.Count() == otherPolicy.TargetApplications.Count();

                if (result)
                {
                    // Pairs elements by position and stops at the first mismatch;
                    // Application.Equals decides each pair.
                    for (int i = 0; i < this.TargetApplications.Count() && result != false; ++i)
                        result = this.TargetApplications.ElementAt(i).Equals(otherPolicy.TargetApplications.ElementAt(i));
                }
            }

            return result;
        }

        public override int GetHashCode()
        {
            // Uses the same hash scheme as Application, folding the four base fields first.
            int hashCode = unchecked((int)2166136261);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.ID) ? this.ID.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.Action) ? this.Action.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.Name) ? this.Name.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.IsActive) ? this.IsActive.GetHashCode() : 0);

            // Each target is folded in turn with the same multiply-then-XOR step, which keeps the
            // hash order-dependent, like Equals.
            foreach (var target in this.TargetApplications)
            {
                hashCode = hashCode * 16777619 ^ (!ReferenceEquals(null, target) ? target.GetHashCode() : 0);
            }

            return hashCode;
        }

        #endregion

        #region Public attributes

        [DataMember]
        public ApplicationControlAction Action;

        [DataMember]
        public IEnumerable<Application> TargetApplications;

        #endregion
    }

    /// <summary>
    /// List of policies for applications
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ApplicationPoliciesList
    {
        [DataMember]
        public IEnumerable<ApplicationPolicy> List;
    }
}

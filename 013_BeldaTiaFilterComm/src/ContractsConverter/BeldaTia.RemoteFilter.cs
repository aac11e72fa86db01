/*
 * Exposes rule-to-filter conversion as a FilterFactory export with Shared creation policy, so the
 * container hands out one instance, and CreateFilter passes each RemoteRule to the single
 * RuleFilterBuilder that the constructor makes.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm.ContractsConverter
{
    [Export(typeof(FilterFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RemoteFilterFactory : FilterFactory
    {
        RuleFilterBuilder filterBuilder;
        
        public RemoteFilterFactory()
        {
            filterBuilder = new RuleFilterBuilder();
        }
        public RemoteFilter CreateFilter(RemoteRule input)
        {
            return filterBuilder.CreateFilter(input);
        }
    }
}

/*
 * Builds a URL condition from a decomposed URL filter's domains, paths, queries and schemes. The
 * constructor marks the builder empty when all four lists are null or empty, and wraps each entry
 * in a component sub-condition. On every call, AsProtectorCondition builds an AND of four OR
 * groups, one per component. It returns the id that this AND produces rather than the builder's
 * own Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    internal class DecomposedUriCondition: Condition
    {
        private List<UriComponentCondition> domains;
        private List<UriComponentCondition> queries;
        private List<UriComponentCondition> paths;
        private List<UriComponentCondition> schemes;

        public DecomposedUriCondition(DecomposedUrlFilter filter)
        {
            // A null list counts the same as an empty one, e.g. Domains with one entry and the
            // other three null still makes the builder non-empty.
            IsEmpty = (filter.Queries == null || !filter.Queries.Any()) &&
                          (filter.Paths == null || !filter.Paths.Any()) &&
                          (filter.Domains == null || !filter.Domains.Any()) &&
                          (filter.Schemes == null || !filter.Schemes.Any());

            // Each Generate method sets its list, to an empty one when the filter's list is null,
            // so CreateConditionFromSubConditions never sees null.
            GenerateDomainsSubConditions(filter);
            GeneratePathsSubConditions(filter);
            GenerateQueriesSubConditions(filter);
            GenerateSchemesSubConditions(filter);
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }
            // New AndCondition and OrCondition objects, each with a new GUID, are built on each
            // call, so two calls append separate conditions with different ids.
            var mainCondition = CreateMainCondition();
            return mainCondition.AsProtectorCondition(allConditions);
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            throw new NotImplementedException();
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            throw new NotImplementedException();
        }

        private AndCondition CreateMainCondition()
        {
            var main = new AndCondition();
            var domainConditions = CreateConditionFromSubConditions(this.domains);
            var queryConditions = CreateConditionFromSubConditions(this.queries);
            var pathConditions = CreateConditionFromSubConditions(this.paths);
            var schemeConditions = CreateConditionFromSubConditions(this.schemes);

            // main.Add drops any group whose IsEmpty is true; if only one group remains, the AND
            // returns that group's id directly instead of wrapping it.
            main.Add(domainConditions);
            main.Add(queryConditions);
            main.Add(pathConditions);
            main.Add(schemeConditions);

            return main;
        }

        private OrCondition CreateConditionFromSubConditions(List<UriComponentCondition> subConditions)
        {
            var or = new OrCondition();
            // Entries keep the filter's order within each group.
            foreach (var sub in subConditions)
            {
                or.Add(sub);
            }
            return or;
        }

        private void GenerateDomainsSubConditions(DecomposedUrlFilter filter)
        {
            domains = new List<UriComponentCondition>();
            if (filter.Domains != null)
            {
                foreach (var domain in filter.Domains)
                {
                    domains.Add(new DomainSubConditon(domain));
                }
            }
        }

        private void GenerateQueriesSubConditions(DecomposedUrlFilter filter)
        {
            queries = new List<UriComponentCondition>();
            if (filter.Queries != null)
            {
                foreach (var query in filter.Queries)
                {
                    queries.Add(new QuerySubcondition(query));
                }
            }
        }

        private void GeneratePathsSubConditions(DecomposedUrlFilter filter)
        {
            paths = new List<UriComponentCondition>();
            if (filter.Paths != null)
            {
                foreach (var path in filter.Paths)
                {
                    paths.Add(new PathSubCondition(path));
                }
            }
        }

        private void GenerateSchemesSubConditions(DecomposedUrlFilter filter)
        {
            schemes = new List<UriComponentCondition>();
            if (filter.Schemes != null)
            {
                foreach (var scheme in filter.Schemes)
                {
                    schemes.Add(new SchemeCondition(scheme));
                }
            }
        }
    }
}

/*
 * Extension methods that classify a DataFilter, its Include and Exclude BasicDataFilter sides,
 * date ranges and search filters, so callers can decide how narrow a query can be made. The
 * AppliesTo checks ask whether a side holds a non-empty id list or a set field. The AppliesOnlyTo
 * checks combine those answers with the policy action rules to see whether a single entity kind
 * constrains the query, and GetEntityTypeFilter returns the first kind that does. The clone
 * methods copy the id lists, and CompleteFilterWithAllowed changes a filter in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal
{
    // Extends Dal DataFilter with functionality for confining the query.
    internal static class DataFilterUtils
    {
        /// <summary>
        /// Builds a new list on each read, and its order decides GetEntityTypeFilter. User comes
        /// first, so a null filter, or one with none of these ids that meets the policy rule,
        /// passes all four only-checks and resolves to User. FileType, Policy and DnsBlackList
        /// never match, because AppliesOnlyToEntityType returns false for them.
        /// </summary>
        private static System.Collections.Generic.List<EntityType> EntityTypeList
        {
            get { return new List<EntityType> { EntityType.User, EntityType.Category, EntityType.Domain, EntityType.FileType, EntityType.Policy, EntityType.Site, EntityType.DnsBlackList }; }}



        #region DataFilter
        /// <summary>
        /// Passes when neither side has site, domain or user ids and the policy rule holds. It does
        /// not require category ids, and it ignores file types, viruses and bandwidth. A null
        /// filter passes.
        /// </summary>
        public static bool AppliesOnlyToCategories(this DataFilter filter)
        {
            return filter == null ||
                   (!AppliesToSites(filter.Include) && !AppliesToSites(filter.Exclude) &&
                    !AppliesToDomains(filter.Include) && !AppliesToDomains(filter.Exclude) &&
                    !AppliesToUsers(filter.Include) && !AppliesToUsers(filter.Exclude) &&
                    filter.DoesNotApplyToPoliciesExceptAllBlock());
        }

        /// <summary>
        /// Example: a filter whose Include holds only category ids fails the User check, which
        /// rejects categories, then passes the Category check, so Category is returned. Null comes
        /// back when at least two of the site, domain, category and user kinds are set, or when the
        /// policy rule fails.
        /// </summary>
        public static EntityType? GetEntityTypeFilter(this DataFilter filter)
        {
            foreach (var entityType in EntityTypeList)
            {
                if (filter.AppliesOnlyToEntityType(entityType))
                {
                    return entityType;
                }
            }
            return null;
        }

        /// <summary>
        /// Null when Include is absent or when the entity type has no case in GetIdsForEntity.
        /// </summary>
        public static IList<long> GetIncludeIdsForEntityType(this DataFilter filter, EntityType entityType)
        {
            if (filter.Include != null)
            {
                return filter.Include.GetIdsForEntity(entityType);
            }
            return null;
        }

        /// <summary>
        /// Follows the same rule as the include variant, reading from Exclude.
        /// </summary>
        public static IList<long> GetExcludeIdsForEntityType(this DataFilter filter, EntityType entityType)
        {
            if (filter.Exclude != null)
            {
                return filter.Exclude.GetIdsForEntity(entityType);
            }
            return null;
        }

        /// <summary>
        /// Only the four kinds listed have an only-check; any other type yields false.
        /// </summary>
        public static bool AppliesOnlyToEntityType(this DataFilter filter, EntityType entityType)
        {
            switch (entityType)
            {
                case EntityType.Category:                   
                    return filter.AppliesOnlyToCategories();
                case EntityType.Domain:                                       
                    return filter.AppliesOnlyToDomains();
                case EntityType.Site:                    
                    return filter.AppliesOnlyToSites();
                case EntityType.User:
                    return filter.AppliesOnlyToUsers();
            }
            return false;
        }

        /// <summary>
        /// Either side with a non-empty category list counts, and a null filter gives false. The
        /// sibling Applies checks below work the same way for their own lists.
        /// </summary>
        public static bool AppliesToCategories(this DataFilter filter)
        {
            return filter != null &&  
                (AppliesToCategories(filter.Include) || AppliesToCategories(filter.Exclude) );
        }

        /// <summary>
        /// Unlike AppliesToCategories, an empty exclude list counts here, because only null is
        /// tested.
        /// </summary>
        public static bool HasExcludedCategory(this DataFilter filter)
        {
            return filter != null && filter.Exclude != null && filter.Exclude.CategoryIds != null;
        }

        public static bool AppliesToDomains(this DataFilter filter)
        {
            return filter != null &&  
                (AppliesToDomains(filter.Include) || AppliesToDomains(filter.Exclude) );
        }

        public static bool AppliesToSites(this DataFilter filter)
        {
            return filter != null && 
                (AppliesToSites(filter.Include) || AppliesToSites(filter.Exclude));
        }

        public static bool AppliesToUsers(this DataFilter filter)
        {
            return filter != null && (AppliesToUsers(filter.Include) || AppliesToUsers(filter.Exclude));
        }

        public static bool AppliesToPolicies(this DataFilter filter)
        {
            return filter != null && (AppliesToPolicies(filter.Include) || AppliesToPolicies(filter.Exclude));
        }

        /// <summary>
        /// A side counts once its PolicyType is non-null, whatever the value.
        /// </summary>
        public static bool AppliesToPoliciesType(this DataFilter filter)
        {
            return filter != null && (AppliesToPolicyType(filter.Include) || AppliesToPolicyType(filter.Exclude));
        }

        public static bool AppliesToRealFileTypes(this DataFilter filter)
        {
            return filter != null && (AppliesToFileTypes(filter.Include) || AppliesToFileTypes(filter.Exclude));
        }

        public static bool AppliesToViruses(this DataFilter filter)
        {
            return filter != null && (AppliesToViruses(filter.Include) || AppliesToViruses(filter.Exclude));
        }

        /// <summary>
        /// The domain, user and site only-checks mirror the category one, each allowing just its
        /// own kind of id; a null filter passes all of them.
        /// </summary>
        public static bool AppliesOnlyToDomains(this DataFilter filter)
        {
            return filter == null ||
                   (!AppliesToSites(filter.Include) && !AppliesToSites(filter.Exclude) &&
                    !AppliesToCategories(filter.Include) && !AppliesToCategories(filter.Exclude) &&
                    !AppliesToUsers(filter.Include) && !AppliesToUsers(filter.Exclude) &&
                    filter.DoesNotApplyToPoliciesExceptAllBlock());
        }

        public static bool AppliesOnlyToUsers(this DataFilter filter)
        {
            return filter == null ||
                   (!AppliesToSites(filter.Include) && !AppliesToSites(filter.Exclude) &&
                    !AppliesToCategories(filter.Include) && !AppliesToCategories(filter.Exclude) &&
                    !AppliesToDomains(filter.Include) && !AppliesToDomains(filter.Exclude) &&
                    filter.DoesNotApplyToPoliciesExceptAllBlock());
        }

        public static bool AppliesOnlyToSites(this DataFilter filter)
        {
            return filter == null ||
                   (!AppliesToUsers(filter.Include) && !AppliesToUsers(filter.Exclude) &&
                    !AppliesToCategories(filter.Include) && !AppliesToCategories(filter.Exclude) &&
                    !AppliesToDomains(filter.Include) && !AppliesToDomains(filter.Exclude) &&
                    filter.DoesNotApplyToPoliciesExceptAllBlock());
        }

        /// <summary>
        /// Expects a non-null filter, since it reads Include and Exclude directly. It holds when
        /// neither side has policy ids or a policy type, Include is absent or its Action has every
        /// bit of All or of Allowed (per HasFlag), and Exclude is absent or its Action is None.
        /// </summary>
        public static bool DoesNotApplyToPolicies(this DataFilter filter)
        {
            return !AppliesToPolicies(filter.Include) 
                && !AppliesToPolicies(filter.Exclude)
                && !AppliesToPolicyType(filter.Include)
                && !AppliesToPolicyType(filter.Exclude)
                && (filter.Include == null || filter.Include.AppliesToAnyPolicyAction(ActionType.All, ActionType.Allowed))
                && (filter.Exclude == null || filter.Exclude.AppliesToPolicyActionNone());
        }

        /// <summary>
        /// Same test, except that an Include action holding every bit of AllBlocked also passes;
        /// the AppliesOnlyTo checks use this variant.
        /// </summary>
        public static bool DoesNotApplyToPoliciesExceptAllBlock(this DataFilter filter)
        {
            return !AppliesToPolicies(filter.Include)
                && !AppliesToPolicies(filter.Exclude)
                && !AppliesToPolicyType(filter.Include)
                && !AppliesToPolicyType(filter.Exclude)
                && (filter.Include == null || filter.Include.AppliesToAnyPolicyAction(ActionType.All, ActionType.Allowed, ActionType.AllBlocked))
                && (filter.Exclude == null || filter.Exclude.AppliesToPolicyActionNone());
        }

        /// <summary>
        /// Only the Include side's bandwidth constraint counts. A range from midnight to the next
        /// midnight is exactly 1.0 days and passes; one minute longer fails.
        /// </summary>
        public static bool AppliesOnlyToBandwidthEventLog(this DataFilter filter)
        {
            return filter != null && 
                   filter.Include != null && filter.Include.BandwidthConstraints != BandwidthConstraints.None &&
                   filter.DateRange != null && (filter.DateRange.End - filter.DateRange.Start).TotalDays <= 1.0;
        }
        public static bool AppliesToConstraintBandwidth(this DataFilter filter)
        {
            // && binds tighter than ||, so this reads as: Include has a constraint, or Exclude has
            // one.
            return filter != null && (filter.Include != null && filter.Include.BandwidthConstraints != BandwidthConstraints.None ||
                    (filter.Exclude != null && filter.Exclude.BandwidthConstraints != BandwidthConstraints.None));
        }

        /// <summary>
        /// Expects a non-null filter, and an absent side imposes nothing. Example: Include All with
        /// Exclude AllBlocked gives true, while Include Blocked or Exclude Allowed gives false.
        /// </summary>
        public static bool IsAllowedOnly(this DataFilter filter)
        {
            bool isAllowedOnly = true;
            if(filter.Include!=null && filter.Include.Action != ActionType.Allowed && filter.Include.Action!=ActionType.All)
            {
                isAllowedOnly = false;
            }
            if(filter.Exclude!=null && filter.Exclude.Action!=ActionType.AllBlocked && filter.Exclude.Action!=ActionType.None)
            {
                isAllowedOnly = false;
            }
            return isAllowedOnly;
        }
        #endregion 

        #region BasicDataFilter

        /// <summary>
        /// Covers six entity kinds; any other, such as DnsBlackList, yields false.
        /// </summary>
        public static bool AppliesToEntityType(this BasicDataFilter basicDataFilter, EntityType entityType)
        {
            switch (entityType)
            {
                case EntityType.Category: 
                    return basicDataFilter.AppliesToCategories();
                case (EntityType.Domain):
                    return basicDataFilter.AppliesToDomains();
                case (EntityType.FileType):
                    return basicDataFilter.AppliesToFileTypes();
                case (EntityType.Policy):
                    return basicDataFilter.AppliesToPolicies();
                case (EntityType.Site):
                    return basicDataFilter.AppliesToSites();
                case (EntityType.User):
                    return basicDataFilter.AppliesToUsers();
            }
            return false;
        }

        /// <summary>
        /// The BasicDataFilter checks treat a null filter, a null list and an empty list alike as
        /// not applying.
        /// </summary>
        public static bool AppliesToCategories(this BasicDataFilter basicDataFilter)
        {
            return basicDataFilter != null && 
                basicDataFilter.CategoryIds != null && basicDataFilter.CategoryIds.Count > 0;
        }

        public static bool AppliesToSites(this BasicDataFilter basicDataFilter)
        {
            return basicDataFilter != null && 
                basicDataFilter.SiteIds != null && basicDataFilter.SiteIds.Count > 0;
        }

        public static bool AppliesToDomains(this BasicDataFilter basicDataFilter)
        {
            return basicDataFilter != null && 
                basicDataFilter.DomainIds != null && basicDataFilter.DomainIds.Count > 0;
        }

        public static bool AppliesToUsers(this BasicDataFilter basicDataFilter)
        {
            return basicDataFilter != null && 
                basicDataFilter.UserIds != null && basicDataFilter.UserIds.Count > 0;
        }

        public static bool AppliesToPolicies(this BasicDataFilter basicDataFilter)
        {
            return basicDataFilter != null && 
                basicDataFilter.PolicyIds != null && basicDataFilter.PolicyIds.Count > 0;
        }

        /// <summary>
        /// Each id list is copied, so editing the clone's lists leaves the source untouched.
        /// DateRange and NameFilter are shared references.
        /// </summary>
        public static DataFilter CloneDataFilter(this DataFilter filter)
        {
            DataFilter f = new DataFilter();
            // Expects a non-null filter; a null Include or Exclude stays null on the clone.
            f.DateRange = filter.DateRange;
            if (filter.Include != null)
            {
                f.Include = filter.Include.CloneBasicDataFilter();
            }
            if (filter.Exclude != null)
            {
                f.Exclude = filter.Exclude.CloneBasicDataFilter();
            }
            f.NameFilter = filter.NameFilter;
            f.ShouldMatchNameFilterExactly = filter.ShouldMatchNameFilterExactly;

            return f;
        }

        /// <summary>
        /// Expects a non-null source. A null source list stays null instead of becoming empty, so
        /// HasExcludedCategory, which tells null from empty, gives the same answer on the clone.
        /// </summary>
        public static BasicDataFilter CloneBasicDataFilter(this BasicDataFilter basicDataFilter)
        {
            BasicDataFilter f = new BasicDataFilter();
            f.Action = basicDataFilter.Action;
            f.BandwidthConstraints = basicDataFilter.BandwidthConstraints;
            if (basicDataFilter.CategoryIds != null)
            {
                f.CategoryIds = new List<Int64>(basicDataFilter.CategoryIds);
            }
            if (basicDataFilter.DomainIds != null)
            {
                f.DomainIds = new List<Int64>(basicDataFilter.DomainIds);
            }
            if (basicDataFilter.FileTypeIds != null)
            {
                f.FileTypeIds = new List<Int64>(basicDataFilter.FileTypeIds);
            }
            if (basicDataFilter.PolicyIds != null)
            {
                f.PolicyIds = new List<Int64>(basicDataFilter.PolicyIds);
            }
            f.PolicyType = basicDataFilter.PolicyType;
            if (basicDataFilter.SiteIds != null)
            {
                f.SiteIds = new List<Int64>(basicDataFilter.SiteIds);
            }
            if (basicDataFilter.UserIds != null)
            {
                f.UserIds = new List<Int64>(basicDataFilter.UserIds);
            }
            if (basicDataFilter.VirusIds != null)
            {
                f.VirusIds = new List<Int64>(basicDataFilter.VirusIds);
            }

            return f;
        }

        /// <summary>
        /// Returns true on the first action whose bits are all present in Action, per HasFlag; a
        /// null filter or an empty action list gives false. Example: Action Allowed checked against
        /// (All, Allowed) passes no later than the Allowed step.
        /// </summary>
        public static bool AppliesToAnyPolicyAction(this BasicDataFilter basicDataFilter, params ActionType[] actions)
        {
            if (basicDataFilter == null)
            {
                return false;
            }
            foreach (var action in actions)
            {
                if (basicDataFilter.Action.HasFlag(action))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool AppliesToPolicyActionNone(this BasicDataFilter basicDataFilter)
        {
            // A missing side counts as None, so an absent Exclude satisfies the policy checks
            // above.
            if (basicDataFilter == null || basicDataFilter.Action == ActionType.None)
            {
                return true;
            }
            return false;
        }

        public static bool AppliesToPolicyType(this BasicDataFilter basicDataFilter)
        {
            return basicDataFilter != null && basicDataFilter.PolicyType != null;
        }

        public static bool AppliesToFileTypes(this BasicDataFilter basicDataFilter)
        {
            return basicDataFilter != null && 
                basicDataFilter.FileTypeIds != null && basicDataFilter.FileTypeIds.Count > 0;
        }

        /// <summary>
        /// Returns the matching id list property for six kinds. It returns null for a null filter,
        /// an unset list or any other kind.
        /// </summary>
        public static IList<long> GetIdsForEntity(this BasicDataFilter basicDataFilter, EntityType entityType)
        {
            if (basicDataFilter != null)
            {
                switch (entityType)
                {
                    case EntityType.Category:
                        return basicDataFilter.CategoryIds;
                    case EntityType.Domain:
                        return basicDataFilter.DomainIds;
                    case EntityType.FileType:
                        return basicDataFilter.FileTypeIds;
                    case EntityType.Policy:
                        return basicDataFilter.PolicyIds;
                    case EntityType.Site:
                        return basicDataFilter.SiteIds;
                    case EntityType.User:
                        return basicDataFilter.UserIds;
                }
            }
            return null;
        }
        #endregion

        #region DateRange
        public static bool IsMeasuringOneDay(this DateRange range)
        {
            // Days truncates toward zero, so any span shorter than 24 hours in either direction
            // counts. A span of 23:59 passes, while exactly 24:00 gives 1 and fails, unlike
            // AppliesOnlyToBandwidthEventLog, which accepts 1.0.
            return ((TimeSpan) (range.End - range.Start)).Days == 0;
        }
        #endregion        

        /// <summary>
        /// Changes the filter in place: an Include action of All or None becomes Allowed, while
        /// other actions and the Exclude side stay as they are. Nothing happens when Include is
        /// absent.
        /// </summary>
        public static void CompleteFilterWithAllowed(this DataFilter filter)
        {
            if (filter.Include != null)
            {
                if (filter.Include.Action == ActionType.All || filter.Include.Action == ActionType.None)
                {
                    filter.Include.Action = ActionType.Allowed;
                }
            }
        }

        /// <summary>
        /// Within this class, VirusIds is read only here and in CloneBasicDataFilter;
        /// GetIdsForEntity and AppliesToEntityType do not reach it.
        /// </summary>
        public static bool AppliesToViruses(this BasicDataFilter basicDataFilter)
        {
            return basicDataFilter != null &&
                basicDataFilter.VirusIds != null && basicDataFilter.VirusIds.Count > 0;
        }

        #region Search
        /// <summary>
        /// The search checks follow the same rule: a null filter, or a null or empty list, does not
        /// apply.
        /// </summary>
        public static bool AppliesToSearchEngines(this BasicSearchDataFilter basicSearchDataFilter)
        {
            return basicSearchDataFilter != null &&
                basicSearchDataFilter.EngineIDs != null && basicSearchDataFilter.EngineIDs.Count > 0;
        }

        public static bool AppliesToSearchTerms(this BasicSearchDataFilter basicSearchDataFilter)
        {
            return basicSearchDataFilter != null &&
                basicSearchDataFilter.SearchTerms != null && basicSearchDataFilter.SearchTerms.Count > 0;
        }

        public static bool AppliesToUsers(this BasicSearchDataFilter basicSearchDataFilter)
        {
            return basicSearchDataFilter != null &&
                basicSearchDataFilter.UserIDs != null && basicSearchDataFilter.UserIDs.Count > 0;
        }
        #endregion
    }
}
